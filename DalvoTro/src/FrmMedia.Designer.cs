using System.ComponentModel;

namespace DalvoTro
{
  partial class FrmMedia
  {
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMedia));
      this.MainRibbon = new System.Windows.Forms.Ribbon();
      this.NewProjectItem = new System.Windows.Forms.RibbonOrbMenuItem();
      this.LoadProjectItem = new System.Windows.Forms.RibbonOrbMenuItem();
      this.SaveProjectItem = new System.Windows.Forms.RibbonOrbMenuItem();
      this.SaveAsProjectItem = new System.Windows.Forms.RibbonOrbMenuItem();
      this.SaveEptToThemeItem = new System.Windows.Forms.RibbonOrbMenuItem();
      this.ThemeItem = new System.Windows.Forms.RibbonOrbMenuItem();
      this.SelectThemeItem = new System.Windows.Forms.RibbonDescriptionMenuItem();
      this.EditThemeItem = new System.Windows.Forms.RibbonDescriptionMenuItem();
      this.NewThemeItem = new System.Windows.Forms.RibbonDescriptionMenuItem();
      this.ExportToMP4Item = new System.Windows.Forms.RibbonOrbMenuItem();
      this.UploadItem = new System.Windows.Forms.RibbonOrbMenuItem();
      this.SettingItem = new System.Windows.Forms.RibbonOrbMenuItem();
      this.AboutItem = new System.Windows.Forms.RibbonButton();
      this.ExitItem = new System.Windows.Forms.RibbonOrbMenuItem();
      this.CommonTab = new System.Windows.Forms.RibbonTab();
      this.ModePanel = new System.Windows.Forms.RibbonPanel();
      this.MainModeBtn = new System.Windows.Forms.RibbonButton();
      this.ThemePanel = new System.Windows.Forms.RibbonPanel();
      this.ThemeMenuBtn = new System.Windows.Forms.RibbonButton();
      this.NewThemeBtn = new System.Windows.Forms.RibbonButton();
      this.OpenThemeBtn = new System.Windows.Forms.RibbonButton();
      this.SaveThemeBtn = new System.Windows.Forms.RibbonButton();
      this.SaveAsThemeBtn = new System.Windows.Forms.RibbonButton();
      this.SlidePanel = new System.Windows.Forms.RibbonPanel();
      this.ImportDalvoTroBtn = new System.Windows.Forms.RibbonButton();
      this.AddSlideBtn = new System.Windows.Forms.RibbonButton();
      this.ImportVideoBtn = new System.Windows.Forms.RibbonButton();
      this.DelSlideBtn = new System.Windows.Forms.RibbonButton();
      this.SplitBtn = new System.Windows.Forms.RibbonButton();
      this.MergeBtn = new System.Windows.Forms.RibbonButton();
      this.InwardsBtn = new System.Windows.Forms.RibbonButton();
      this.OutwardsBtn = new System.Windows.Forms.RibbonButton();
      this.MoveSlideUpBtn = new System.Windows.Forms.RibbonButton();
      this.MoveSlideDownBtn = new System.Windows.Forms.RibbonButton();
      this.EditPanel = new System.Windows.Forms.RibbonPanel();
      this.PasteBtn = new System.Windows.Forms.RibbonButton();
      this.CutBtn = new System.Windows.Forms.RibbonButton();
      this.CopyBtn = new System.Windows.Forms.RibbonButton();
      this.DeleteBtn = new System.Windows.Forms.RibbonButton();
      this.FontPanel = new System.Windows.Forms.RibbonPanel();
      this.ribbonItemGroup1 = new System.Windows.Forms.RibbonItemGroup();
      this.FontNameCmb = new System.Windows.Forms.RibbonComboBox();
      this.FontSizeCmb = new System.Windows.Forms.RibbonComboBox();
      this.ribbonItemGroup2 = new System.Windows.Forms.RibbonItemGroup();
      this.BoldBtn = new System.Windows.Forms.RibbonButton();
      this.ItalicBtn = new System.Windows.Forms.RibbonButton();
      this.UnderlineBtn = new System.Windows.Forms.RibbonButton();
      this.ribbonItemGroup3 = new System.Windows.Forms.RibbonItemGroup();
      this.FontColorBtn = new System.Windows.Forms.RibbonButton();
      this.ColorPickerHost = new System.Windows.Forms.RibbonHost();
      this.PPColorPicker = new DalvoTro.PowerPointColorPicker();
      this.ribbonItemGroup4 = new System.Windows.Forms.RibbonItemGroup();
      this.AlignLeftBtn = new System.Windows.Forms.RibbonButton();
      this.AlignCenterBtn = new System.Windows.Forms.RibbonButton();
      this.AlignRightBtn = new System.Windows.Forms.RibbonButton();
      this.ribbonItemGroup5 = new System.Windows.Forms.RibbonItemGroup();
      this.FontSizeIncreaseBtn = new System.Windows.Forms.RibbonButton();
      this.FontSizeDecreaseBtn = new System.Windows.Forms.RibbonButton();
      this.ObjPanel = new System.Windows.Forms.RibbonPanel();
      this.ObjBtnList = new System.Windows.Forms.RibbonButtonList();
      this.TextToolBtn = new System.Windows.Forms.RibbonButton();
      this.LineToolBtn = new System.Windows.Forms.RibbonButton();
      this.ArrowToolBtn = new System.Windows.Forms.RibbonButton();
      this.RectToolBtn = new System.Windows.Forms.RibbonButton();
      this.CircleToolBtn = new System.Windows.Forms.RibbonButton();
      this.RoundedRectToolBtn = new System.Windows.Forms.RibbonButton();
      this.RectCalloutToolBtn = new System.Windows.Forms.RibbonButton();
      this.RoundedRectCalloutToolBtn = new System.Windows.Forms.RibbonButton();
      this.EllipseCalloutToolBtn = new System.Windows.Forms.RibbonButton();
      this.MosaicToolBtn = new System.Windows.Forms.RibbonButton();
      this.ImageToolBtn = new System.Windows.Forms.RibbonButton();
      this.CapScreenBtn = new System.Windows.Forms.RibbonButton();
      this.VideoToolBtn = new System.Windows.Forms.RibbonButton();
      this.TriangleToolBtn = new System.Windows.Forms.RibbonButton();
      this.BezierToolBtn = new System.Windows.Forms.RibbonButton();
      this.LayoutObjBtn = new System.Windows.Forms.RibbonButton();
      this.AddLayoutSeparator = new System.Windows.Forms.RibbonSeparator();
      this.TextBoxBtn = new System.Windows.Forms.RibbonButton();
      this.GridBtn = new System.Windows.Forms.RibbonButton();
      this.ArrangeBtn = new System.Windows.Forms.RibbonButton();
      this.ArrangeSeparator = new System.Windows.Forms.RibbonSeparator();
      this.BringToFrontBtn = new System.Windows.Forms.RibbonButton();
      this.SendToBackBtn = new System.Windows.Forms.RibbonButton();
      this.BringForwardBtn = new System.Windows.Forms.RibbonButton();
      this.SendBackwardBtn = new System.Windows.Forms.RibbonButton();
      this.PropertyBtn = new System.Windows.Forms.RibbonButton();
      this.ObjectListBtn = new System.Windows.Forms.RibbonButton();
      this.ExitPanel = new System.Windows.Forms.RibbonPanel();
      this.ExitBtn = new System.Windows.Forms.RibbonButton();
      this.AnimationTab = new System.Windows.Forms.RibbonTab();
      this.StartAniPanel = new System.Windows.Forms.RibbonPanel();
      this.StartAniCmb = new System.Windows.Forms.RibbonComboBox();
      this.StartAniOptionCmb = new System.Windows.Forms.RibbonComboBox();
      this.ribbonSeparator1 = new System.Windows.Forms.RibbonSeparator();
      this.StartAniBeginTimeUpDown = new System.Windows.Forms.RibbonUpDown();
      this.StartAniDurUpDown = new System.Windows.Forms.RibbonUpDown();
      this.EndAniPanel = new System.Windows.Forms.RibbonPanel();
      this.EndAniCmb = new System.Windows.Forms.RibbonComboBox();
      this.EndAniOptionCmb = new System.Windows.Forms.RibbonComboBox();
      this.ribbonSeparator2 = new System.Windows.Forms.RibbonSeparator();
      this.EndAniBeginTimeUpDown = new System.Windows.Forms.RibbonUpDown();
      this.EndAniDurUpDown = new System.Windows.Forms.RibbonUpDown();
      this.ribbonSeparatorTheme = new System.Windows.Forms.RibbonSeparator();
      this.SlideImgList = new System.Windows.Forms.ImageList(this.components);
      this.dlgOpenProj = new System.Windows.Forms.OpenFileDialog();
      this.RightPanel = new System.Windows.Forms.Panel();
      this.ThemeBKObjListView = new DalvoTro.FixedColumnWidthListView();
      this.ThemeBKHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.EndTimeSpinEdit = new DalvoTro.TimespanSelector();
      this.StartTimeSpinEdit = new DalvoTro.TimespanSelector();
      this.EndAniLbl = new System.Windows.Forms.Label();
      this.StartAniLbl = new System.Windows.Forms.Label();
      this.EndAniSettingBtn = new System.Windows.Forms.Button();
      this.StartAniSettingBtn = new System.Windows.Forms.Button();
      this.NoteObjListView = new DalvoTro.FixedColumnWidthListView();
      this.columnHeaderObject = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.StagePanel = new System.Windows.Forms.Panel();
      this.m_VideoPlayerWnd = new DalvoTro.VideoPlayerWnd();
      this.hScrollBar = new System.Windows.Forms.HScrollBar();
      this.vScrollBar = new System.Windows.Forms.VScrollBar();
      this.fsplayer = new AxPLAYERLib.AxocxPlayer();
      this.BottomPanel = new System.Windows.Forms.Panel();
      this.progressSlider = new DalvoTro.CustomSlider();
      this.VCRPanel = new System.Windows.Forms.Panel();
      this.ChangeCursorLbl = new System.Windows.Forms.Label();
      this.UseDefaultCursorChk = new System.Windows.Forms.CheckBox();
      this.btnNextSlide = new DalvoTro.ImageButton();
      this.btnPrevSlide = new DalvoTro.ImageButton();
      this.btnNextframe = new DalvoTro.ImageButton();
      this.btnPrevframe = new DalvoTro.ImageButton();
      this.labelTime = new System.Windows.Forms.Label();
      this.btnStop = new DalvoTro.ImageButton();
      this.btnPlay = new DalvoTro.ImageButton();
      this.TmrPlayback = new System.Timers.Timer();
      this.StatusPanel = new System.Windows.Forms.Panel();
      this.m_StatusBar = new DalvoTro.StatusBar();
      this.VCRToolTip = new System.Windows.Forms.ToolTip(this.components);
      this.RedoBtn = new DalvoTro.ImageButton();
      this.UndoBtn = new DalvoTro.ImageButton();
      this.m_SlideListView = new DalvoTro.SlideListView();
      this.m_LayerEditWnd = new DalvoTro.LayerWnd();
      this.RightPanel.SuspendLayout();
      this.StagePanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.fsplayer)).BeginInit();
      this.BottomPanel.SuspendLayout();
      this.VCRPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.TmrPlayback)).BeginInit();
      this.StatusPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // MainRibbon
      // 
      this.MainRibbon.CaptionBarVisible = false;
      this.MainRibbon.Font = new System.Drawing.Font("Microsoft JhengHei", 9F);
      this.MainRibbon.Location = new System.Drawing.Point(0, 0);
      this.MainRibbon.Minimized = false;
      this.MainRibbon.Name = "MainRibbon";
      this.MainRibbon.OrbDropDown.BorderRoundness = 8;
      this.MainRibbon.OrbDropDown.Location = new System.Drawing.Point(0, 0);
      this.MainRibbon.OrbDropDown.MenuItems.Add(this.NewProjectItem);
      this.MainRibbon.OrbDropDown.MenuItems.Add(this.LoadProjectItem);
      this.MainRibbon.OrbDropDown.MenuItems.Add(this.SaveProjectItem);
      this.MainRibbon.OrbDropDown.MenuItems.Add(this.SaveAsProjectItem);
      this.MainRibbon.OrbDropDown.MenuItems.Add(this.SaveEptToThemeItem);
      this.MainRibbon.OrbDropDown.MenuItems.Add(this.ThemeItem);
      this.MainRibbon.OrbDropDown.MenuItems.Add(this.ExportToMP4Item);
      this.MainRibbon.OrbDropDown.MenuItems.Add(this.UploadItem);
      this.MainRibbon.OrbDropDown.MenuItems.Add(this.SettingItem);
      this.MainRibbon.OrbDropDown.MenuItems.Add(this.AboutItem);
      this.MainRibbon.OrbDropDown.MenuItems.Add(this.ExitItem);
      this.MainRibbon.OrbDropDown.Name = "";
      this.MainRibbon.OrbDropDown.Size = new System.Drawing.Size(527, 556);
      this.MainRibbon.OrbDropDown.TabIndex = 0;
      this.MainRibbon.OrbImage = null;
      this.MainRibbon.OrbStyle = System.Windows.Forms.RibbonOrbStyle.Office_2010;
      this.MainRibbon.OrbText = "檔案";
      this.MainRibbon.Size = new System.Drawing.Size(1332, 115);
      this.MainRibbon.TabIndex = 0;
      this.MainRibbon.Tabs.Add(this.CommonTab);
      this.MainRibbon.Tabs.Add(this.AnimationTab);
      this.MainRibbon.TabsMargin = new System.Windows.Forms.Padding(12, 2, 20, 0);
      this.MainRibbon.TextMargin = new System.Windows.Forms.Padding(0);
      // 
      // NewProjectItem
      // 
      this.NewProjectItem.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.NewProjectItem.Image = ((System.Drawing.Image)(resources.GetObject("NewProjectItem.Image")));
      this.NewProjectItem.SmallImage = ((System.Drawing.Image)(resources.GetObject("NewProjectItem.SmallImage")));
      this.NewProjectItem.Text = "New Project";
      this.NewProjectItem.Click += new System.EventHandler(this.NewProjectItem_Click);
      // 
      // LoadProjectItem
      // 
      this.LoadProjectItem.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.LoadProjectItem.Image = ((System.Drawing.Image)(resources.GetObject("LoadProjectItem.Image")));
      this.LoadProjectItem.SmallImage = ((System.Drawing.Image)(resources.GetObject("LoadProjectItem.SmallImage")));
      this.LoadProjectItem.Text = "LoadProject";
      this.LoadProjectItem.Click += new System.EventHandler(this.LoadProjectItem_Click);
      // 
      // SaveProjectItem
      // 
      this.SaveProjectItem.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.SaveProjectItem.Enabled = false;
      this.SaveProjectItem.Image = ((System.Drawing.Image)(resources.GetObject("SaveProjectItem.Image")));
      this.SaveProjectItem.SmallImage = ((System.Drawing.Image)(resources.GetObject("SaveProjectItem.SmallImage")));
      this.SaveProjectItem.Text = "SaveProject";
      this.SaveProjectItem.Click += new System.EventHandler(this.SaveProjectItem_Click);
      // 
      // SaveAsProjectItem
      // 
      this.SaveAsProjectItem.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.SaveAsProjectItem.Enabled = false;
      this.SaveAsProjectItem.Image = ((System.Drawing.Image)(resources.GetObject("SaveAsProjectItem.Image")));
      this.SaveAsProjectItem.SmallImage = ((System.Drawing.Image)(resources.GetObject("SaveAsProjectItem.SmallImage")));
      this.SaveAsProjectItem.Text = "SaveAsProject";
      this.SaveAsProjectItem.Click += new System.EventHandler(this.SaveAsProjectItem_Click);
      // 
      // SaveEptToThemeItem
      // 
      this.SaveEptToThemeItem.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.SaveEptToThemeItem.Enabled = false;
      this.SaveEptToThemeItem.Image = ((System.Drawing.Image)(resources.GetObject("SaveEptToThemeItem.Image")));
      this.SaveEptToThemeItem.SmallImage = ((System.Drawing.Image)(resources.GetObject("SaveEptToThemeItem.SmallImage")));
      this.SaveEptToThemeItem.Text = "SaveEptToTheme";
      this.SaveEptToThemeItem.Click += new System.EventHandler(this.SaveEptToThemeItem_Click);
      // 
      // ThemeItem
      // 
      this.ThemeItem.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.ThemeItem.DropDownItems.Add(this.SelectThemeItem);
      this.ThemeItem.DropDownItems.Add(this.EditThemeItem);
      this.ThemeItem.DropDownItems.Add(this.NewThemeItem);
      this.ThemeItem.Image = ((System.Drawing.Image)(resources.GetObject("ThemeItem.Image")));
      this.ThemeItem.SmallImage = ((System.Drawing.Image)(resources.GetObject("ThemeItem.SmallImage")));
      this.ThemeItem.Style = System.Windows.Forms.RibbonButtonStyle.DropDown;
      this.ThemeItem.Text = "Theme";
      // 
      // SelectThemeItem
      // 
      this.SelectThemeItem.DescriptionBounds = new System.Drawing.Rectangle(27, 25, 322, 28);
      this.SelectThemeItem.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.SelectThemeItem.Enabled = false;
      this.SelectThemeItem.Image = ((System.Drawing.Image)(resources.GetObject("SelectThemeItem.Image")));
      this.SelectThemeItem.SmallImage = ((System.Drawing.Image)(resources.GetObject("SelectThemeItem.SmallImage")));
      this.SelectThemeItem.Text = "SelectTheme";
      this.SelectThemeItem.Click += new System.EventHandler(this.SelectThemeItem_Click);
      // 
      // EditThemeItem
      // 
      this.EditThemeItem.DescriptionBounds = new System.Drawing.Rectangle(27, 78, 322, 28);
      this.EditThemeItem.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.EditThemeItem.Image = ((System.Drawing.Image)(resources.GetObject("EditThemeItem.Image")));
      this.EditThemeItem.SmallImage = ((System.Drawing.Image)(resources.GetObject("EditThemeItem.SmallImage")));
      this.EditThemeItem.Text = "EditTheme";
      this.EditThemeItem.Click += new System.EventHandler(this.EditThemeItem_Click);
      // 
      // NewThemeItem
      // 
      this.NewThemeItem.DescriptionBounds = new System.Drawing.Rectangle(27, 131, 322, 28);
      this.NewThemeItem.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.NewThemeItem.Image = ((System.Drawing.Image)(resources.GetObject("NewThemeItem.Image")));
      this.NewThemeItem.SmallImage = ((System.Drawing.Image)(resources.GetObject("NewThemeItem.SmallImage")));
      this.NewThemeItem.Text = "NewTheme";
      this.NewThemeItem.Click += new System.EventHandler(this.NewThemeItem_Click);
      // 
      // ExportToMP4Item
      // 
      this.ExportToMP4Item.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.ExportToMP4Item.Enabled = false;
      this.ExportToMP4Item.Image = ((System.Drawing.Image)(resources.GetObject("ExportToMP4Item.Image")));
      this.ExportToMP4Item.SmallImage = ((System.Drawing.Image)(resources.GetObject("ExportToMP4Item.SmallImage")));
      this.ExportToMP4Item.Text = "ExportToMP4";
      this.ExportToMP4Item.Click += new System.EventHandler(this.ExportToMP4Item_Click);
      // 
      // UploadItem
      // 
      this.UploadItem.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.UploadItem.Enabled = false;
      this.UploadItem.Image = ((System.Drawing.Image)(resources.GetObject("UploadItem.Image")));
      this.UploadItem.SmallImage = ((System.Drawing.Image)(resources.GetObject("UploadItem.SmallImage")));
      this.UploadItem.Text = "Upload";
      this.UploadItem.Click += new System.EventHandler(this.UploadItem_Click);
      // 
      // SettingItem
      // 
      this.SettingItem.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.SettingItem.Image = ((System.Drawing.Image)(resources.GetObject("SettingItem.Image")));
      this.SettingItem.SmallImage = ((System.Drawing.Image)(resources.GetObject("SettingItem.SmallImage")));
      this.SettingItem.Text = "Setting";
      this.SettingItem.Click += new System.EventHandler(this.SettingItem_Click);
      // 
      // AboutItem
      // 
      this.AboutItem.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.AboutItem.Image = ((System.Drawing.Image)(resources.GetObject("AboutItem.Image")));
      this.AboutItem.SmallImage = ((System.Drawing.Image)(resources.GetObject("AboutItem.SmallImage")));
      this.AboutItem.Text = "About";
      this.AboutItem.Click += new System.EventHandler(this.AboutItem_Click);
      // 
      // ExitItem
      // 
      this.ExitItem.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.ExitItem.Image = ((System.Drawing.Image)(resources.GetObject("ExitItem.Image")));
      this.ExitItem.SmallImage = ((System.Drawing.Image)(resources.GetObject("ExitItem.SmallImage")));
      this.ExitItem.Text = "Exit";
      this.ExitItem.Click += new System.EventHandler(this.ExitItem_Click);
      // 
      // CommonTab
      // 
      this.CommonTab.Panels.Add(this.ModePanel);
      this.CommonTab.Panels.Add(this.ThemePanel);
      this.CommonTab.Panels.Add(this.SlidePanel);
      this.CommonTab.Panels.Add(this.EditPanel);
      this.CommonTab.Panels.Add(this.FontPanel);
      this.CommonTab.Panels.Add(this.ObjPanel);
      this.CommonTab.Panels.Add(this.ExitPanel);
      this.CommonTab.Text = "影片後製";
      // 
      // ModePanel
      // 
      this.ModePanel.ButtonMoreVisible = false;
      this.ModePanel.Items.Add(this.MainModeBtn);
      this.ModePanel.Text = "模式";
      // 
      // MainModeBtn
      // 
      this.MainModeBtn.Enabled = false;
      this.MainModeBtn.Image = ((System.Drawing.Image)(resources.GetObject("MainModeBtn.Image")));
      this.MainModeBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
      this.MainModeBtn.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
      this.MainModeBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("MainModeBtn.SmallImage")));
      this.MainModeBtn.Text = "教材設計";
      this.MainModeBtn.Click += new System.EventHandler(this.MainModeBtn_Click);
      // 
      // ThemePanel
      // 
      this.ThemePanel.ButtonMoreVisible = false;
      this.ThemePanel.Items.Add(this.ThemeMenuBtn);
      this.ThemePanel.Text = "佈景主題";
      // 
      // ThemeMenuBtn
      // 
      this.ThemeMenuBtn.DropDownItems.Add(this.NewThemeBtn);
      this.ThemeMenuBtn.DropDownItems.Add(this.OpenThemeBtn);
      this.ThemeMenuBtn.DropDownItems.Add(this.SaveThemeBtn);
      this.ThemeMenuBtn.DropDownItems.Add(this.SaveAsThemeBtn);
      this.ThemeMenuBtn.Image = ((System.Drawing.Image)(resources.GetObject("ThemeMenuBtn.Image")));
      this.ThemeMenuBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("ThemeMenuBtn.SmallImage")));
      this.ThemeMenuBtn.Style = System.Windows.Forms.RibbonButtonStyle.DropDown;
      this.ThemeMenuBtn.Text = "檔案";
      // 
      // NewThemeBtn
      // 
      this.NewThemeBtn.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.NewThemeBtn.Image = ((System.Drawing.Image)(resources.GetObject("NewThemeBtn.Image")));
      this.NewThemeBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("NewThemeBtn.SmallImage")));
      this.NewThemeBtn.Text = "新增主題";
      this.NewThemeBtn.Click += new System.EventHandler(this.NewThemeBtn_Click);
      // 
      // OpenThemeBtn
      // 
      this.OpenThemeBtn.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.OpenThemeBtn.Image = ((System.Drawing.Image)(resources.GetObject("OpenThemeBtn.Image")));
      this.OpenThemeBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("OpenThemeBtn.SmallImage")));
      this.OpenThemeBtn.Text = "開啟主題";
      this.OpenThemeBtn.Click += new System.EventHandler(this.EditThemeItem_Click);
      // 
      // SaveThemeBtn
      // 
      this.SaveThemeBtn.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.SaveThemeBtn.Image = ((System.Drawing.Image)(resources.GetObject("SaveThemeBtn.Image")));
      this.SaveThemeBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("SaveThemeBtn.SmallImage")));
      this.SaveThemeBtn.Text = "儲存主題";
      this.SaveThemeBtn.Click += new System.EventHandler(this.SaveThemeBtn_Click);
      // 
      // SaveAsThemeBtn
      // 
      this.SaveAsThemeBtn.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.SaveAsThemeBtn.Image = ((System.Drawing.Image)(resources.GetObject("SaveAsThemeBtn.Image")));
      this.SaveAsThemeBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("SaveAsThemeBtn.SmallImage")));
      this.SaveAsThemeBtn.Text = "另存主題";
      this.SaveAsThemeBtn.Click += new System.EventHandler(this.SaveAsThemeBtn_Click);
      // 
      // SlidePanel
      // 
      this.SlidePanel.ButtonMoreVisible = false;
      this.SlidePanel.Items.Add(this.ImportDalvoTroBtn);
      this.SlidePanel.Items.Add(this.AddSlideBtn);
      this.SlidePanel.Items.Add(this.ImportVideoBtn);
      this.SlidePanel.Items.Add(this.DelSlideBtn);
      this.SlidePanel.Items.Add(this.SplitBtn);
      this.SlidePanel.Items.Add(this.MergeBtn);
      this.SlidePanel.Items.Add(this.InwardsBtn);
      this.SlidePanel.Items.Add(this.OutwardsBtn);
      this.SlidePanel.Items.Add(this.MoveSlideUpBtn);
      this.SlidePanel.Items.Add(this.MoveSlideDownBtn);
      this.SlidePanel.Text = "段落";
      // 
      // ImportDalvoTroBtn
      // 
      this.ImportDalvoTroBtn.Image = ((System.Drawing.Image)(resources.GetObject("ImportDalvoTroBtn.Image")));
      this.ImportDalvoTroBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
      this.ImportDalvoTroBtn.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
      this.ImportDalvoTroBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("ImportDalvoTroBtn.SmallImage")));
      this.ImportDalvoTroBtn.Text = "匯入 DalvoTro";
      this.ImportDalvoTroBtn.Click += new System.EventHandler(this.ImportDalvoTroBtn_Click);
      // 
      // AddSlideBtn
      // 
      this.AddSlideBtn.Image = ((System.Drawing.Image)(resources.GetObject("AddSlideBtn.Image")));
      this.AddSlideBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.AddSlideBtn.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.AddSlideBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("AddSlideBtn.SmallImage")));
      this.AddSlideBtn.Text = "新增";
      this.AddSlideBtn.Visible = false;
      this.AddSlideBtn.Click += new System.EventHandler(this.AddSlideBtn_Click);
      // 
      // ImportVideoBtn
      // 
      this.ImportVideoBtn.Image = ((System.Drawing.Image)(resources.GetObject("ImportVideoBtn.Image")));
      this.ImportVideoBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.ImportVideoBtn.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.ImportVideoBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("ImportVideoBtn.SmallImage")));
      this.ImportVideoBtn.Text = "匯入影片";
      this.ImportVideoBtn.Click += new System.EventHandler(this.ImportVideoBtn_Click);
      // 
      // DelSlideBtn
      // 
      this.DelSlideBtn.Enabled = false;
      this.DelSlideBtn.Image = ((System.Drawing.Image)(resources.GetObject("DelSlideBtn.Image")));
      this.DelSlideBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.DelSlideBtn.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.DelSlideBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("DelSlideBtn.SmallImage")));
      this.DelSlideBtn.Text = "刪除";
      this.DelSlideBtn.Click += new System.EventHandler(this.DelSlideBtn_Click);
      // 
      // SplitBtn
      // 
      this.SplitBtn.Image = ((System.Drawing.Image)(resources.GetObject("SplitBtn.Image")));
      this.SplitBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.SplitBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("SplitBtn.SmallImage")));
      this.SplitBtn.Text = "分割段落";
      this.SplitBtn.Visible = false;
      this.SplitBtn.Click += new System.EventHandler(this.SplitBtn_Click);
      // 
      // MergeBtn
      // 
      this.MergeBtn.Image = ((System.Drawing.Image)(resources.GetObject("MergeBtn.Image")));
      this.MergeBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.MergeBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("MergeBtn.SmallImage")));
      this.MergeBtn.Text = "向上合併";
      this.MergeBtn.Visible = false;
      this.MergeBtn.Click += new System.EventHandler(this.MergeBtn_Click);
      // 
      // InwardsBtn
      // 
      this.InwardsBtn.Enabled = false;
      this.InwardsBtn.Image = ((System.Drawing.Image)(resources.GetObject("InwardsBtn.Image")));
      this.InwardsBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.InwardsBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("InwardsBtn.SmallImage")));
      this.InwardsBtn.Text = "內縮";
      this.InwardsBtn.Click += new System.EventHandler(this.InwardsBtn_Click);
      // 
      // OutwardsBtn
      // 
      this.OutwardsBtn.Enabled = false;
      this.OutwardsBtn.Image = ((System.Drawing.Image)(resources.GetObject("OutwardsBtn.Image")));
      this.OutwardsBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.OutwardsBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("OutwardsBtn.SmallImage")));
      this.OutwardsBtn.Text = "取消內縮";
      this.OutwardsBtn.Click += new System.EventHandler(this.OutwardsBtn_Click);
      // 
      // MoveSlideUpBtn
      // 
      this.MoveSlideUpBtn.Enabled = false;
      this.MoveSlideUpBtn.Image = ((System.Drawing.Image)(resources.GetObject("MoveSlideUpBtn.Image")));
      this.MoveSlideUpBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.MoveSlideUpBtn.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.MoveSlideUpBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("MoveSlideUpBtn.SmallImage")));
      this.MoveSlideUpBtn.Text = "MoveUp";
      this.MoveSlideUpBtn.Click += new System.EventHandler(this.MoveSlideUpBtn_Click);
      // 
      // MoveSlideDownBtn
      // 
      this.MoveSlideDownBtn.Enabled = false;
      this.MoveSlideDownBtn.Image = ((System.Drawing.Image)(resources.GetObject("MoveSlideDownBtn.Image")));
      this.MoveSlideDownBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.MoveSlideDownBtn.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.MoveSlideDownBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("MoveSlideDownBtn.SmallImage")));
      this.MoveSlideDownBtn.Text = "MoveDown";
      this.MoveSlideDownBtn.Click += new System.EventHandler(this.MoveSlideDownBtn_Click);
      // 
      // EditPanel
      // 
      this.EditPanel.ButtonMoreVisible = false;
      this.EditPanel.Items.Add(this.PasteBtn);
      this.EditPanel.Items.Add(this.CutBtn);
      this.EditPanel.Items.Add(this.CopyBtn);
      this.EditPanel.Items.Add(this.DeleteBtn);
      this.EditPanel.Text = "編輯";
      // 
      // PasteBtn
      // 
      this.PasteBtn.Enabled = false;
      this.PasteBtn.Image = ((System.Drawing.Image)(resources.GetObject("PasteBtn.Image")));
      this.PasteBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("PasteBtn.SmallImage")));
      this.PasteBtn.Text = "貼上";
      this.PasteBtn.Click += new System.EventHandler(this.PasteBtn_Click);
      // 
      // CutBtn
      // 
      this.CutBtn.Enabled = false;
      this.CutBtn.Image = ((System.Drawing.Image)(resources.GetObject("CutBtn.Image")));
      this.CutBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.CutBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("CutBtn.SmallImage")));
      this.CutBtn.Text = "剪下";
      this.CutBtn.Click += new System.EventHandler(this.CutBtn_Click);
      // 
      // CopyBtn
      // 
      this.CopyBtn.Enabled = false;
      this.CopyBtn.Image = ((System.Drawing.Image)(resources.GetObject("CopyBtn.Image")));
      this.CopyBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.CopyBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("CopyBtn.SmallImage")));
      this.CopyBtn.Text = "複製";
      this.CopyBtn.Click += new System.EventHandler(this.CopyBtn_Click);
      // 
      // DeleteBtn
      // 
      this.DeleteBtn.Enabled = false;
      this.DeleteBtn.Image = ((System.Drawing.Image)(resources.GetObject("DeleteBtn.Image")));
      this.DeleteBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Medium;
      this.DeleteBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("DeleteBtn.SmallImage")));
      this.DeleteBtn.Text = "刪除";
      this.DeleteBtn.Click += new System.EventHandler(this.DeleteBtn_Click);
      //
      // FontPanel
      // 
      this.FontPanel.ButtonMoreVisible = false;
      this.FontPanel.Enabled = false;
      this.FontPanel.FlowsTo = System.Windows.Forms.RibbonPanelFlowDirection.Right;
      this.FontPanel.Items.Add(this.ribbonItemGroup1);
      this.FontPanel.Items.Add(this.ribbonItemGroup2);
      this.FontPanel.Items.Add(this.ribbonItemGroup3);
      this.FontPanel.Items.Add(this.ribbonItemGroup4);
      this.FontPanel.Items.Add(this.ribbonItemGroup5);
      this.FontPanel.Text = "字型";
      // 
      // ribbonItemGroup1
      // 
      this.ribbonItemGroup1.Enabled = false;
      this.ribbonItemGroup1.Items.Add(this.FontNameCmb);
      this.ribbonItemGroup1.Items.Add(this.FontSizeCmb);
      this.ribbonItemGroup1.Text = "ribbonItemGroup1";
      // 
      // FontNameCmb
      // 
      this.FontNameCmb.AllowTextEdit = false;
      this.FontNameCmb.Enabled = false;
      this.FontNameCmb.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
      this.FontNameCmb.Text = "ribbonComboBox1";
      this.FontNameCmb.TextBoxText = "";
      this.FontNameCmb.TextBoxWidth = 95;
      this.FontNameCmb.DropDownItemClicked += new System.Windows.Forms.RibbonComboBox.RibbonItemEventHandler(this.FontNameCmb_DropDownItemClicked);
      // 
      // FontSizeCmb
      // 
      this.FontSizeCmb.Enabled = false;
      this.FontSizeCmb.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
      this.FontSizeCmb.Text = "ribbonComboBox2";
      this.FontSizeCmb.TextBoxText = "18";
      this.FontSizeCmb.TextBoxWidth = 36;
      this.FontSizeCmb.Value = "";
      this.FontSizeCmb.DropDownItemClicked += new System.Windows.Forms.RibbonComboBox.RibbonItemEventHandler(this.FontSizeCmb_DropDownItemClicked);
      this.FontSizeCmb.TextBoxTextChanged += new System.EventHandler(this.FontSizeCmb_TextBoxTextChanged);
      // 
      // ribbonItemGroup2
      // 
      this.ribbonItemGroup2.Enabled = false;
      this.ribbonItemGroup2.Items.Add(this.BoldBtn);
      this.ribbonItemGroup2.Items.Add(this.ItalicBtn);
      this.ribbonItemGroup2.Items.Add(this.UnderlineBtn);
      this.ribbonItemGroup2.Text = "ribbonItemGroup2";
      // 
      // BoldBtn
      // 
      this.BoldBtn.CheckOnClick = true;
      this.BoldBtn.Enabled = false;
      this.BoldBtn.Image = ((System.Drawing.Image)(resources.GetObject("BoldBtn.Image")));
      this.BoldBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
      this.BoldBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("BoldBtn.SmallImage")));
      this.BoldBtn.Text = "ribbonButton10";
      this.BoldBtn.Click += new System.EventHandler(this.BoldBtn_Click);
      // 
      // ItalicBtn
      // 
      this.ItalicBtn.CheckOnClick = true;
      this.ItalicBtn.Enabled = false;
      this.ItalicBtn.Image = ((System.Drawing.Image)(resources.GetObject("ItalicBtn.Image")));
      this.ItalicBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
      this.ItalicBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("ItalicBtn.SmallImage")));
      this.ItalicBtn.Text = "ribbonButton21";
      this.ItalicBtn.Click += new System.EventHandler(this.ItalicBtn_Click);
      // 
      // UnderlineBtn
      // 
      this.UnderlineBtn.CheckOnClick = true;
      this.UnderlineBtn.Enabled = false;
      this.UnderlineBtn.Image = ((System.Drawing.Image)(resources.GetObject("UnderlineBtn.Image")));
      this.UnderlineBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
      this.UnderlineBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("UnderlineBtn.SmallImage")));
      this.UnderlineBtn.Text = "ribbonButton22";
      this.UnderlineBtn.Click += new System.EventHandler(this.UnderlineBtn_Click);
      // 
      // ribbonItemGroup3
      // 
      this.ribbonItemGroup3.Enabled = false;
      this.ribbonItemGroup3.Items.Add(this.FontColorBtn);
      this.ribbonItemGroup3.Text = "ribbonItemGroup3";
      // 
      // FontColorBtn
      // 
      this.FontColorBtn.DropDownItems.Add(this.ColorPickerHost);
      this.FontColorBtn.Enabled = false;
      this.FontColorBtn.Image = ((System.Drawing.Image)(resources.GetObject("FontColorBtn.Image")));
      this.FontColorBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
      this.FontColorBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("FontColorBtn.SmallImage")));
      this.FontColorBtn.Style = System.Windows.Forms.RibbonButtonStyle.SplitDropDown;
      this.FontColorBtn.Text = "ribbonButton1";
      this.FontColorBtn.Click += new System.EventHandler(this.FontColorBtn_Click);
      // 
      // ColorPickerHost
      // 
      this.ColorPickerHost.HostedControl = this.PPColorPicker;
      // 
      // PPColorPicker
      // 
      this.PPColorPicker.BackColor = System.Drawing.Color.White;
      this.PPColorPicker.Location = new System.Drawing.Point(549, 92);
      this.PPColorPicker.MaximumSize = new System.Drawing.Size(172, 175);
      this.PPColorPicker.MinimumSize = new System.Drawing.Size(172, 175);
      this.PPColorPicker.Name = "PPColorPicker";
      this.PPColorPicker.SelectedColor = System.Drawing.Color.Empty;
      this.PPColorPicker.Size = new System.Drawing.Size(172, 175);
      this.PPColorPicker.TabIndex = 5;
      this.PPColorPicker.OnColorSelected += new System.EventHandler(this.PPColorPicker_OnColorSelected);
      //
      // ribbonItemGroup4
      // 
      this.ribbonItemGroup4.Enabled = false;
      this.ribbonItemGroup4.Items.Add(this.AlignLeftBtn);
      this.ribbonItemGroup4.Items.Add(this.AlignCenterBtn);
      this.ribbonItemGroup4.Items.Add(this.AlignRightBtn);
      this.ribbonItemGroup4.Text = "ribbonItemGroup4";
      // 
      // AlignLeftBtn
      // 
      this.AlignLeftBtn.CheckOnClick = true;
      this.AlignLeftBtn.Enabled = false;
      this.AlignLeftBtn.Image = ((System.Drawing.Image)(resources.GetObject("AlignLeftBtn.Image")));
      this.AlignLeftBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
      this.AlignLeftBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("AlignLeftBtn.SmallImage")));
      this.AlignLeftBtn.Text = "ribbonButton1";
      this.AlignLeftBtn.Click += new System.EventHandler(this.AlignLeftBtn_Click);
      // 
      // AlignCenterBtn
      // 
      this.AlignCenterBtn.CheckOnClick = true;
      this.AlignCenterBtn.Enabled = false;
      this.AlignCenterBtn.Image = ((System.Drawing.Image)(resources.GetObject("AlignCenterBtn.Image")));
      this.AlignCenterBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
      this.AlignCenterBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("AlignCenterBtn.SmallImage")));
      this.AlignCenterBtn.Text = "ribbonButton2";
      this.AlignCenterBtn.Click += new System.EventHandler(this.AlignCenterBtn_Click);
      // 
      // AlignRightBtn
      // 
      this.AlignRightBtn.CheckOnClick = true;
      this.AlignRightBtn.Enabled = false;
      this.AlignRightBtn.Image = ((System.Drawing.Image)(resources.GetObject("AlignRightBtn.Image")));
      this.AlignRightBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
      this.AlignRightBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("AlignRightBtn.SmallImage")));
      this.AlignRightBtn.Text = "ribbonButton3";
      this.AlignRightBtn.Click += new System.EventHandler(this.AlignRightBtn_Click);
      // 
      // ribbonItemGroup5
      // 
      this.ribbonItemGroup5.Enabled = false;
      this.ribbonItemGroup5.Items.Add(this.FontSizeIncreaseBtn);
      this.ribbonItemGroup5.Items.Add(this.FontSizeDecreaseBtn);
      this.ribbonItemGroup5.Text = "ribbonItemGroup5";
      // 
      // FontSizeIncreaseBtn
      // 
      this.FontSizeIncreaseBtn.Enabled = false;
      this.FontSizeIncreaseBtn.Image = ((System.Drawing.Image)(resources.GetObject("FontSizeIncreaseBtn.Image")));
      this.FontSizeIncreaseBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
      this.FontSizeIncreaseBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("FontSizeIncreaseBtn.SmallImage")));
      this.FontSizeIncreaseBtn.Text = "ribbonButton1";
      this.FontSizeIncreaseBtn.Click += new System.EventHandler(this.FontSizeIncreaseBtn_Click);
      // 
      // FontSizeDecreaseBtn
      // 
      this.FontSizeDecreaseBtn.Enabled = false;
      this.FontSizeDecreaseBtn.Image = ((System.Drawing.Image)(resources.GetObject("FontSizeDecreaseBtn.Image")));
      this.FontSizeDecreaseBtn.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
      this.FontSizeDecreaseBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("FontSizeDecreaseBtn.SmallImage")));
      this.FontSizeDecreaseBtn.Text = "ribbonButton2";
      this.FontSizeDecreaseBtn.Click += new System.EventHandler(this.FontSizeDecreaseBtn_Click);
      // 
      // ObjPanel
      // 
      this.ObjPanel.ButtonMoreVisible = false;
      this.ObjPanel.Items.Add(this.ObjBtnList);
      this.ObjPanel.Items.Add(this.LayoutObjBtn);
      this.ObjPanel.Items.Add(this.ArrangeBtn);
      this.ObjPanel.Items.Add(this.PropertyBtn);
      this.ObjPanel.Items.Add(this.ObjectListBtn);
      this.ObjPanel.Text = "物件";
      // 
      // ObjBtnList
      // 
      this.ObjBtnList.Buttons.Add(this.TextToolBtn);
      this.ObjBtnList.Buttons.Add(this.LineToolBtn);
      this.ObjBtnList.Buttons.Add(this.ArrowToolBtn);
      this.ObjBtnList.Buttons.Add(this.RectToolBtn);
      this.ObjBtnList.Buttons.Add(this.CircleToolBtn);
      this.ObjBtnList.Buttons.Add(this.RoundedRectToolBtn);
      this.ObjBtnList.Buttons.Add(this.RectCalloutToolBtn);
      this.ObjBtnList.Buttons.Add(this.RoundedRectCalloutToolBtn);
      this.ObjBtnList.Buttons.Add(this.EllipseCalloutToolBtn);
      this.ObjBtnList.Buttons.Add(this.MosaicToolBtn);
      this.ObjBtnList.Buttons.Add(this.ImageToolBtn);
      this.ObjBtnList.Buttons.Add(this.CapScreenBtn);
      this.ObjBtnList.Buttons.Add(this.VideoToolBtn);
      this.ObjBtnList.Buttons.Add(this.TriangleToolBtn);
      this.ObjBtnList.Buttons.Add(this.BezierToolBtn);
      this.ObjBtnList.ButtonsSizeMode = System.Windows.Forms.RibbonElementSizeMode.Compact;
      this.ObjBtnList.Enabled = false;
      this.ObjBtnList.FlowToBottom = false;
      this.ObjBtnList.ItemsSizeInDropwDownMode = new System.Drawing.Size(5, 5);
      this.ObjBtnList.ItemsWideInLargeMode = 5;
      this.ObjBtnList.Text = "ribbonButtonList1";
      this.ObjBtnList.ButtonItemClicked += new System.Windows.Forms.RibbonButtonList.RibbonItemEventHandler(this.ObjBtnList_ButtonItemClicked);
      // 
      // TextToolBtn
      // 
      this.TextToolBtn.CheckOnClick = true;
      this.TextToolBtn.Enabled = false;
      this.TextToolBtn.Image = ((System.Drawing.Image)(resources.GetObject("TextToolBtn.Image")));
      this.TextToolBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("TextToolBtn.SmallImage")));
      this.TextToolBtn.Text = "ribbonButton8";
      this.TextToolBtn.Click += new System.EventHandler(this.TextToolBtn_Click);
      // 
      // LineToolBtn
      // 
      this.LineToolBtn.CheckOnClick = true;
      this.LineToolBtn.Enabled = false;
      this.LineToolBtn.Image = ((System.Drawing.Image)(resources.GetObject("LineToolBtn.Image")));
      this.LineToolBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("LineToolBtn.SmallImage")));
      this.LineToolBtn.Text = "ribbonButton11";
      this.LineToolBtn.Click += new System.EventHandler(this.LineToolBtn_Click);
      // 
      // ArrowToolBtn
      // 
      this.ArrowToolBtn.CheckOnClick = true;
      this.ArrowToolBtn.Enabled = false;
      this.ArrowToolBtn.Image = ((System.Drawing.Image)(resources.GetObject("ArrowToolBtn.Image")));
      this.ArrowToolBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("ArrowToolBtn.SmallImage")));
      this.ArrowToolBtn.Text = "ribbonButton2";
      this.ArrowToolBtn.Click += new System.EventHandler(this.ArrowToolBtn_Click);
      // 
      // RectToolBtn
      // 
      this.RectToolBtn.CheckOnClick = true;
      this.RectToolBtn.Enabled = false;
      this.RectToolBtn.Image = ((System.Drawing.Image)(resources.GetObject("RectToolBtn.Image")));
      this.RectToolBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("RectToolBtn.SmallImage")));
      this.RectToolBtn.Text = "ribbonButton12";
      this.RectToolBtn.Click += new System.EventHandler(this.RectToolBtn_Click);
      // 
      // CircleToolBtn
      // 
      this.CircleToolBtn.CheckOnClick = true;
      this.CircleToolBtn.Enabled = false;
      this.CircleToolBtn.Image = ((System.Drawing.Image)(resources.GetObject("CircleToolBtn.Image")));
      this.CircleToolBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("CircleToolBtn.SmallImage")));
      this.CircleToolBtn.Text = "ribbonButton13";
      this.CircleToolBtn.Click += new System.EventHandler(this.CircleToolBtn_Click);
      // 
      // RoundedRectToolBtn
      // 
      this.RoundedRectToolBtn.CheckOnClick = true;
      this.RoundedRectToolBtn.Enabled = false;
      this.RoundedRectToolBtn.Image = ((System.Drawing.Image)(resources.GetObject("RoundedRectToolBtn.Image")));
      this.RoundedRectToolBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("RoundedRectToolBtn.SmallImage")));
      this.RoundedRectToolBtn.Text = "RoundedRectToolBtn";
      this.RoundedRectToolBtn.Click += new System.EventHandler(this.RoundedRectToolBtn_Click);
      // 
      // RectCalloutToolBtn
      // 
      this.RectCalloutToolBtn.CheckOnClick = true;
      this.RectCalloutToolBtn.Enabled = false;
      this.RectCalloutToolBtn.Image = ((System.Drawing.Image)(resources.GetObject("RectCalloutToolBtn.Image")));
      this.RectCalloutToolBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("RectCalloutToolBtn.SmallImage")));
      this.RectCalloutToolBtn.Text = "RectCalloutToolBtn";
      this.RectCalloutToolBtn.Click += new System.EventHandler(this.RectCalloutToolBtn_Click);
      //
      // RoundedRectCalloutToolBtn
      // 
      this.RoundedRectCalloutToolBtn.CheckOnClick = true;
      this.RoundedRectCalloutToolBtn.Enabled = false;
      this.RoundedRectCalloutToolBtn.Image = ((System.Drawing.Image)(resources.GetObject("RoundedRectCalloutToolBtn.Image")));
      this.RoundedRectCalloutToolBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("RoundedRectCalloutToolBtn.SmallImage")));
      this.RoundedRectCalloutToolBtn.Text = "RoundedRectCalloutToolBtn";
      this.RoundedRectCalloutToolBtn.Click += new System.EventHandler(this.RoundedRectCalloutToolBtn_Click);
      // 
      // EllipseCalloutToolBtn
      // 
      this.EllipseCalloutToolBtn.CheckOnClick = true;
      this.EllipseCalloutToolBtn.Enabled = false;
      this.EllipseCalloutToolBtn.Image = ((System.Drawing.Image)(resources.GetObject("EllipseCalloutToolBtn.Image")));
      this.EllipseCalloutToolBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("EllipseCalloutToolBtn.SmallImage")));
      this.EllipseCalloutToolBtn.Text = "EllipseCalloutToolBtn";
      this.EllipseCalloutToolBtn.Click += new System.EventHandler(this.EllipseCalloutToolBtn_Click);
      // 
      // MosaicToolBtn
      // 
      this.MosaicToolBtn.CheckOnClick = true;
      this.MosaicToolBtn.Enabled = false;
      this.MosaicToolBtn.Image = ((System.Drawing.Image)(resources.GetObject("MosaicToolBtn.Image")));
      this.MosaicToolBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("MosaicToolBtn.SmallImage")));
      this.MosaicToolBtn.Text = "MosaicToolBtn";
      this.MosaicToolBtn.Click += new System.EventHandler(this.MosaicToolBtn_Click);
      // 
      // ImageToolBtn
      // 
      this.ImageToolBtn.Enabled = false;
      this.ImageToolBtn.Image = ((System.Drawing.Image)(resources.GetObject("ImageToolBtn.Image")));
      this.ImageToolBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("ImageToolBtn.SmallImage")));
      this.ImageToolBtn.Text = "ImageToolBtn";
      this.ImageToolBtn.Click += new System.EventHandler(this.ImageToolBtn_Click);
      // 
      // CapScreenBtn
      // 
      this.CapScreenBtn.Enabled = false;
      this.CapScreenBtn.Image = ((System.Drawing.Image)(resources.GetObject("CapScreenBtn.Image")));
      this.CapScreenBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("CapScreenBtn.SmallImage")));
      this.CapScreenBtn.Text = "ribbonButton1";
      this.CapScreenBtn.Click += new System.EventHandler(this.CapScreenBtn_Click);
      // 
      // VideoToolBtn
      // 
      this.VideoToolBtn.Enabled = false;
      this.VideoToolBtn.Image = ((System.Drawing.Image)(resources.GetObject("VideoToolBtn.Image")));
      this.VideoToolBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("VideoToolBtn.SmallImage")));
      this.VideoToolBtn.Text = "VideoToolBtn";
      this.VideoToolBtn.Click += new System.EventHandler(this.VideoToolBtn_Click);
      // 
      // TriangleToolBtn
      // 
      this.TriangleToolBtn.CheckOnClick = true;
      this.TriangleToolBtn.Enabled = false;
      this.TriangleToolBtn.Image = ((System.Drawing.Image)(resources.GetObject("TriangleToolBtn.Image")));
      this.TriangleToolBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("TriangleToolBtn.SmallImage")));
      this.TriangleToolBtn.Text = "ribbonButton1";
      this.TriangleToolBtn.Click += new System.EventHandler(this.TriangleToolBtn_Click);
      // 
      // BezierToolBtn
      // 
      this.BezierToolBtn.CheckOnClick = true;
      this.BezierToolBtn.Enabled = false;
      this.BezierToolBtn.Image = ((System.Drawing.Image)(resources.GetObject("BezierToolBtn.Image")));
      this.BezierToolBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("BezierToolBtn.SmallImage")));
      this.BezierToolBtn.Text = "";
      this.BezierToolBtn.Click += new System.EventHandler(this.BezierToolBtn_Click);
      //
      // LayoutObjBtn
      // 
      this.LayoutObjBtn.DropDownItems.Add(this.AddLayoutSeparator);
      this.LayoutObjBtn.DropDownItems.Add(this.TextBoxBtn);
      this.LayoutObjBtn.DropDownItems.Add(this.GridBtn);
      this.LayoutObjBtn.Image = ((System.Drawing.Image)(resources.GetObject("LayoutObjBtn.Image")));
      this.LayoutObjBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("LayoutObjBtn.SmallImage")));
      this.LayoutObjBtn.Style = System.Windows.Forms.RibbonButtonStyle.DropDown;
      this.LayoutObjBtn.Text = "版面配置";
      this.LayoutObjBtn.Visible = false;
      // 
      // AddLayoutSeparator
      // 
      this.AddLayoutSeparator.Text = "新增版面物件";
      // 
      // TextBoxBtn
      // 
      this.TextBoxBtn.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.TextBoxBtn.Image = ((System.Drawing.Image)(resources.GetObject("TextBoxBtn.Image")));
      this.TextBoxBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("TextBoxBtn.SmallImage")));
      this.TextBoxBtn.Text = "文字方塊";
      this.TextBoxBtn.Click += new System.EventHandler(this.TextBoxBtn_Click);
      // 
      // GridBtn
      // 
      this.GridBtn.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.GridBtn.Image = ((System.Drawing.Image)(resources.GetObject("GridBtn.Image")));
      this.GridBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("GridBtn.SmallImage")));
      this.GridBtn.Text = "輔助線";
      this.GridBtn.Click += new System.EventHandler(this.GridBtn_Click);
      // 
      // ArrangeBtn
      // 
      this.ArrangeBtn.DropDownItems.Add(this.ArrangeSeparator);
      this.ArrangeBtn.DropDownItems.Add(this.BringToFrontBtn);
      this.ArrangeBtn.DropDownItems.Add(this.SendToBackBtn);
      this.ArrangeBtn.DropDownItems.Add(this.BringForwardBtn);
      this.ArrangeBtn.DropDownItems.Add(this.SendBackwardBtn);
      this.ArrangeBtn.Enabled = false;
      this.ArrangeBtn.Image = ((System.Drawing.Image)(resources.GetObject("ArrangeBtn.Image")));
      this.ArrangeBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("ArrangeBtn.SmallImage")));
      this.ArrangeBtn.Style = System.Windows.Forms.RibbonButtonStyle.DropDown;
      this.ArrangeBtn.Text = "排列";
      this.ArrangeBtn.DropDownShowing += new System.EventHandler(this.ArrangeBtn_DropDownShowing);
      // 
      // ArrangeSeparator
      // 
      this.ArrangeSeparator.Text = "排序物件";
      // 
      // BringToFrontBtn
      // 
      this.BringToFrontBtn.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.BringToFrontBtn.Image = ((System.Drawing.Image)(resources.GetObject("BringToFrontBtn.Image")));
      this.BringToFrontBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("BringToFrontBtn.SmallImage")));
      this.BringToFrontBtn.Text = "移到最上層";
      this.BringToFrontBtn.Click += new System.EventHandler(this.BringToFrontBtn_Click);
      // 
      // SendToBackBtn
      // 
      this.SendToBackBtn.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.SendToBackBtn.Image = ((System.Drawing.Image)(resources.GetObject("SendToBackBtn.Image")));
      this.SendToBackBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("SendToBackBtn.SmallImage")));
      this.SendToBackBtn.Text = "移到最下層";
      this.SendToBackBtn.Click += new System.EventHandler(this.SendToBackBtn_Click);
      // 
      // BringForwardBtn
      // 
      this.BringForwardBtn.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.BringForwardBtn.Image = ((System.Drawing.Image)(resources.GetObject("BringForwardBtn.Image")));
      this.BringForwardBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("BringForwardBtn.SmallImage")));
      this.BringForwardBtn.Text = "上移一層";
      this.BringForwardBtn.Click += new System.EventHandler(this.BringForwardBtn_Click);
      // 
      // SendBackwardBtn
      // 
      this.SendBackwardBtn.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
      this.SendBackwardBtn.Image = ((System.Drawing.Image)(resources.GetObject("SendBackwardBtn.Image")));
      this.SendBackwardBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("SendBackwardBtn.SmallImage")));
      this.SendBackwardBtn.Text = "下移一層";
      this.SendBackwardBtn.Click += new System.EventHandler(this.SendBackwardBtn_Click);
      //
      // PropertyBtn
      // 
      this.PropertyBtn.Enabled = false;
      this.PropertyBtn.Image = ((System.Drawing.Image)(resources.GetObject("PropertyBtn.Image")));
      this.PropertyBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("PropertyBtn.SmallImage")));
      this.PropertyBtn.Text = "物件格式";
      this.PropertyBtn.Click += new System.EventHandler(this.PropertyBtn_Click);
      // 
      // ObjectListBtn
      // 
      this.ObjectListBtn.Checked = true;
      this.ObjectListBtn.CheckOnClick = true;
      this.ObjectListBtn.Image = ((System.Drawing.Image)(resources.GetObject("ObjectListBtn.Image")));
      this.ObjectListBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("ObjectListBtn.SmallImage")));
      this.ObjectListBtn.Text = "物件列表";
      this.ObjectListBtn.Click += new System.EventHandler(this.ObjectListBtn_Click);
      // 
      // ExitPanel
      // 
      this.ExitPanel.ButtonMoreVisible = false;
      this.ExitPanel.Items.Add(this.ExitBtn);
      this.ExitPanel.Text = "關閉";
      // 
      // ExitBtn
      // 
      this.ExitBtn.Image = ((System.Drawing.Image)(resources.GetObject("ExitBtn.Image")));
      this.ExitBtn.SmallImage = ((System.Drawing.Image)(resources.GetObject("ExitBtn.SmallImage")));
      this.ExitBtn.Text = "關閉編輯器";
      this.ExitBtn.Click += new System.EventHandler(this.ExitBtn_Click);
      // 
      // AnimationTab
      // 
      this.AnimationTab.Panels.Add(this.StartAniPanel);
      this.AnimationTab.Panels.Add(this.EndAniPanel);
      this.AnimationTab.Text = "動畫";
      // 
      // StartAniPanel
      // 
      this.StartAniPanel.Items.Add(this.StartAniCmb);
      this.StartAniPanel.Items.Add(this.StartAniOptionCmb);
      this.StartAniPanel.Items.Add(this.ribbonSeparator1);
      this.StartAniPanel.Items.Add(this.StartAniBeginTimeUpDown);
      this.StartAniPanel.Items.Add(this.StartAniDurUpDown);
      this.StartAniPanel.Text = "開始動畫";
      // 
      // StartAniCmb
      // 
      this.StartAniCmb.Text = "開始動畫:";
      this.StartAniCmb.TextBoxText = "";
      this.StartAniCmb.DropDownItemClicked += new System.Windows.Forms.RibbonComboBox.RibbonItemEventHandler(this.StartAniCmb_DropDownItemClicked);
      // 
      // StartAniOptionCmb
      // 
      this.StartAniOptionCmb.Text = "效果選項:";
      this.StartAniOptionCmb.TextBoxText = "";
      this.StartAniOptionCmb.DropDownItemClicked += new System.Windows.Forms.RibbonComboBox.RibbonItemEventHandler(this.StartAniOptionCmb_DropDownItemClicked);
      // 
      // StartAniBeginTimeUpDown
      // 
      this.StartAniBeginTimeUpDown.AllowTextEdit = false;
      this.StartAniBeginTimeUpDown.Text = "開始時間:";
      this.StartAniBeginTimeUpDown.TextBoxText = "00:00:00:000";
      this.StartAniBeginTimeUpDown.TextBoxWidth = 80;
      this.StartAniBeginTimeUpDown.UpButtonClicked += new System.Windows.Forms.MouseEventHandler(this.StartAniBeginTimeUpDown_UpButtonClicked);
      this.StartAniBeginTimeUpDown.DownButtonClicked += new System.Windows.Forms.MouseEventHandler(this.StartAniBeginTimeUpDown_DownButtonClicked);
      // 
      // StartAniDurUpDown
      // 
      this.StartAniDurUpDown.AllowTextEdit = false;
      this.StartAniDurUpDown.Text = "持續時間:";
      this.StartAniDurUpDown.TextBoxText = "00:00:00:000";
      this.StartAniDurUpDown.TextBoxWidth = 80;
      this.StartAniDurUpDown.UpButtonClicked += new System.Windows.Forms.MouseEventHandler(this.StartAniDurUpDown_UpButtonClicked);
      this.StartAniDurUpDown.DownButtonClicked += new System.Windows.Forms.MouseEventHandler(this.StartAniDurUpDown_DownButtonClicked);
      //
      // EndAniPanel
      // 
      this.EndAniPanel.Items.Add(this.EndAniCmb);
      this.EndAniPanel.Items.Add(this.EndAniOptionCmb);
      this.EndAniPanel.Items.Add(this.ribbonSeparator2);
      this.EndAniPanel.Items.Add(this.EndAniBeginTimeUpDown);
      this.EndAniPanel.Items.Add(this.EndAniDurUpDown);
      this.EndAniPanel.Text = "結束動畫";
      // 
      // EndAniCmb
      // 
      this.EndAniCmb.Text = "結束動畫:";
      this.EndAniCmb.TextBoxText = "";
      this.EndAniCmb.DropDownItemClicked += new System.Windows.Forms.RibbonComboBox.RibbonItemEventHandler(this.EndAniCmb_DropDownItemClicked);
      // 
      // EndAniOptionCmb
      // 
      this.EndAniOptionCmb.Text = "效果選項:";
      this.EndAniOptionCmb.TextBoxText = "";
      this.EndAniOptionCmb.DropDownItemClicked += new System.Windows.Forms.RibbonComboBox.RibbonItemEventHandler(this.EndAniOptionCmb_DropDownItemClicked);
      // 
      // EndAniBeginTimeUpDown
      // 
      this.EndAniBeginTimeUpDown.AllowTextEdit = false;
      this.EndAniBeginTimeUpDown.Text = "開始時間:";
      this.EndAniBeginTimeUpDown.TextBoxText = "00:00:00:000";
      this.EndAniBeginTimeUpDown.TextBoxWidth = 80;
      this.EndAniBeginTimeUpDown.UpButtonClicked += new System.Windows.Forms.MouseEventHandler(this.EndAniBeginTimeUpDown_UpButtonClicked);
      this.EndAniBeginTimeUpDown.DownButtonClicked += new System.Windows.Forms.MouseEventHandler(this.EndAniBeginTimeUpDown_DownButtonClicked);
      // 
      // EndAniDurUpDown
      // 
      this.EndAniDurUpDown.AllowTextEdit = false;
      this.EndAniDurUpDown.Text = "持續時間:";
      this.EndAniDurUpDown.TextBoxText = "00:00:00:000";
      this.EndAniDurUpDown.TextBoxWidth = 80;
      this.EndAniDurUpDown.UpButtonClicked += new System.Windows.Forms.MouseEventHandler(this.EndAniDurUpDown_UpButtonClicked);
      this.EndAniDurUpDown.DownButtonClicked += new System.Windows.Forms.MouseEventHandler(this.EndAniDurUpDown_DownButtonClicked);
      // 
      // ribbonSeparatorTheme
      // 
      this.ribbonSeparatorTheme.Text = "Theme";
      // 
      // SlideImgList
      // 
      this.SlideImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.SlideImgList.ImageSize = new System.Drawing.Size(172, 102);
      this.SlideImgList.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // dlgOpenProj
      // 
      this.dlgOpenProj.FileName = "openFileDialog1";
      // 
      // RightPanel
      // 
      this.RightPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.RightPanel.Controls.Add(this.ThemeBKObjListView);
      this.RightPanel.Controls.Add(this.EndTimeSpinEdit);
      this.RightPanel.Controls.Add(this.StartTimeSpinEdit);
      this.RightPanel.Controls.Add(this.EndAniLbl);
      this.RightPanel.Controls.Add(this.StartAniLbl);
      this.RightPanel.Controls.Add(this.EndAniSettingBtn);
      this.RightPanel.Controls.Add(this.StartAniSettingBtn);
      this.RightPanel.Controls.Add(this.NoteObjListView);
      this.RightPanel.Dock = System.Windows.Forms.DockStyle.Right;
      this.RightPanel.Location = new System.Drawing.Point(1113, 115);
      this.RightPanel.Name = "RightPanel";
      this.RightPanel.Size = new System.Drawing.Size(219, 417);
      this.RightPanel.TabIndex = 4;
      // 
      // ThemeBKObjListView
      // 
      this.ThemeBKObjListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ThemeBKHeader
        });
      this.ThemeBKObjListView.FullRowSelect = true;
      this.ThemeBKObjListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.ThemeBKObjListView.HideSelection = false;
      this.ThemeBKObjListView.Location = new System.Drawing.Point(10, 220);
      this.ThemeBKObjListView.Name = "ThemeBKObjListView";
      this.ThemeBKObjListView.Size = new System.Drawing.Size(196, 187);
      this.ThemeBKObjListView.TabIndex = 19;
      this.ThemeBKObjListView.UseCompatibleStateImageBehavior = false;
      this.ThemeBKObjListView.View = System.Windows.Forms.View.Details;
      this.ThemeBKObjListView.Visible = false;
      this.ThemeBKObjListView.SelectedIndexChanged += new System.EventHandler(this.NoteObjListView_SelectedIndexChanged);
      // 
      // ThemeBKHeader
      // 
      this.ThemeBKHeader.Text = "NoteObject";
      this.ThemeBKHeader.Width = 174;
      // 
      // EndTimeSpinEdit
      // 
      this.EndTimeSpinEdit.ChangeUnit = 1;
      this.EndTimeSpinEdit.Enabled = false;
      this.EndTimeSpinEdit.Location = new System.Drawing.Point(40, 47);
      this.EndTimeSpinEdit.Margin = new System.Windows.Forms.Padding(0);
      this.EndTimeSpinEdit.Maximum = 359999900;
      this.EndTimeSpinEdit.Minimum = 0;
      this.EndTimeSpinEdit.Name = "EndTimeSpinEdit";
      this.EndTimeSpinEdit.Size = new System.Drawing.Size(96, 22);
      this.EndTimeSpinEdit.TabIndex = 18;
      this.EndTimeSpinEdit.TimespanInMs = 0;
      this.EndTimeSpinEdit.ValueChange += new System.EventHandler(this.EndTimeSpinEdit_ValueChanged);
      // 
      // StartTimeSpinEdit
      // 
      this.StartTimeSpinEdit.ChangeUnit = 1;
      this.StartTimeSpinEdit.Enabled = false;
      this.StartTimeSpinEdit.Location = new System.Drawing.Point(40, 19);
      this.StartTimeSpinEdit.Margin = new System.Windows.Forms.Padding(0);
      this.StartTimeSpinEdit.Maximum = 359999900;
      this.StartTimeSpinEdit.Minimum = 0;
      this.StartTimeSpinEdit.Name = "StartTimeSpinEdit";
      this.StartTimeSpinEdit.Size = new System.Drawing.Size(96, 22);
      this.StartTimeSpinEdit.TabIndex = 17;
      this.StartTimeSpinEdit.TimespanInMs = 0;
      this.StartTimeSpinEdit.ValueChange += new System.EventHandler(this.StartTimeSpinEdit_ValueChanged);
      // 
      // EndAniLbl
      // 
      this.EndAniLbl.Location = new System.Drawing.Point(8, 47);
      this.EndAniLbl.Name = "EndAniLbl";
      this.EndAniLbl.Size = new System.Drawing.Size(38, 22);
      this.EndAniLbl.TabIndex = 16;
      this.EndAniLbl.Text = "消失";
      this.EndAniLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // StartAniLbl
      // 
      this.StartAniLbl.Location = new System.Drawing.Point(8, 19);
      this.StartAniLbl.Name = "StartAniLbl";
      this.StartAniLbl.Size = new System.Drawing.Size(38, 22);
      this.StartAniLbl.TabIndex = 15;
      this.StartAniLbl.Text = "出現";
      this.StartAniLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // EndAniSettingBtn
      // 
      this.EndAniSettingBtn.Enabled = false;
      this.EndAniSettingBtn.Location = new System.Drawing.Point(146, 47);
      this.EndAniSettingBtn.Name = "EndAniSettingBtn";
      this.EndAniSettingBtn.Size = new System.Drawing.Size(60, 22);
      this.EndAniSettingBtn.TabIndex = 12;
      this.EndAniSettingBtn.Text = "無效果";
      this.EndAniSettingBtn.UseVisualStyleBackColor = true;
      this.EndAniSettingBtn.Click += new System.EventHandler(this.EndAniSettingBtn_Click);
      // 
      // StartAniSettingBtn
      // 
      this.StartAniSettingBtn.Enabled = false;
      this.StartAniSettingBtn.Location = new System.Drawing.Point(146, 19);
      this.StartAniSettingBtn.Name = "StartAniSettingBtn";
      this.StartAniSettingBtn.Size = new System.Drawing.Size(60, 22);
      this.StartAniSettingBtn.TabIndex = 11;
      this.StartAniSettingBtn.Text = "無效果";
      this.StartAniSettingBtn.UseVisualStyleBackColor = true;
      this.StartAniSettingBtn.Click += new System.EventHandler(this.StartAniSettingBtn_Click);
      // 
      // NoteObjListView
      // 
      this.NoteObjListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderObject});
      this.NoteObjListView.FullRowSelect = true;
      this.NoteObjListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.NoteObjListView.HideSelection = false;
      this.NoteObjListView.Location = new System.Drawing.Point(10, 78);
      this.NoteObjListView.Name = "NoteObjListView";
      this.NoteObjListView.Size = new System.Drawing.Size(196, 329);
      this.NoteObjListView.TabIndex = 10;
      this.NoteObjListView.UseCompatibleStateImageBehavior = false;
      this.NoteObjListView.View = System.Windows.Forms.View.Details;
      this.NoteObjListView.SelectedIndexChanged += new System.EventHandler(this.NoteObjListView_SelectedIndexChanged);
      this.NoteObjListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NoteObjListView_MouseDoubleClick);
      // 
      // columnHeaderObject
      // 
      this.columnHeaderObject.Text = "NoteObject";
      this.columnHeaderObject.Width = 174;
      // 
      // StagePanel
      // 
      this.StagePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
      this.StagePanel.Controls.Add(this.PPColorPicker);
      this.StagePanel.Controls.Add(this.m_VideoPlayerWnd);
      this.StagePanel.Controls.Add(this.hScrollBar);
      this.StagePanel.Controls.Add(this.vScrollBar);
      this.StagePanel.Controls.Add(this.fsplayer);
      this.StagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.StagePanel.Location = new System.Drawing.Point(218, 115);
      this.StagePanel.Name = "StagePanel";
      this.StagePanel.Size = new System.Drawing.Size(895, 345);
      this.StagePanel.TabIndex = 10;
      // 
      // m_VideoPlayerWnd
      // 
      this.m_VideoPlayerWnd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
      this.m_VideoPlayerWnd.ImgReferencePath = "\\video\\video";
      this.m_VideoPlayerWnd.Location = new System.Drawing.Point(443, 79);
      this.m_VideoPlayerWnd.Name = "m_VideoPlayerWnd";
      this.m_VideoPlayerWnd.Size = new System.Drawing.Size(150, 150);
      this.m_VideoPlayerWnd.SlideDisplayPadding = new System.Windows.Forms.Padding(0);
      this.m_VideoPlayerWnd.TabIndex = 4;
      this.m_VideoPlayerWnd.OnCurPosChange += new System.EventHandler(this.OnVideoCurPosChange);
      this.m_VideoPlayerWnd.Enter += new System.EventHandler(this.m_LayerWnd_Enter);
      // 
      // hScrollBar
      // 
      this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.hScrollBar.Location = new System.Drawing.Point(0, 328);
      this.hScrollBar.Maximum = 1920;
      this.hScrollBar.Name = "hScrollBar";
      this.hScrollBar.Size = new System.Drawing.Size(878, 17);
      this.hScrollBar.TabIndex = 3;
      this.hScrollBar.Visible = false;
      this.hScrollBar.ValueChanged += new System.EventHandler(this.hScrollBar_ValueChanged);
      // 
      // vScrollBar
      // 
      this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
      this.vScrollBar.Location = new System.Drawing.Point(878, 0);
      this.vScrollBar.Maximum = 1080;
      this.vScrollBar.Name = "vScrollBar";
      this.vScrollBar.Size = new System.Drawing.Size(17, 345);
      this.vScrollBar.TabIndex = 2;
      this.vScrollBar.Visible = false;
      this.vScrollBar.ValueChanged += new System.EventHandler(this.vScrollBar_ValueChanged);
      // 
      // fsplayer
      // 
      this.fsplayer.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.fsplayer.Enabled = true;
      this.fsplayer.Location = new System.Drawing.Point(189, 84);
      this.fsplayer.Name = "fsplayer";
      this.fsplayer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("fsplayer.OcxState")));
      this.fsplayer.Size = new System.Drawing.Size(313, 126);
      this.fsplayer.TabIndex = 0;
      this.fsplayer.Visible = false;
      this.fsplayer.OnSeekFinish += new System.EventHandler(this.fsplayer_OnSeekFinish);
      // 
      // BottomPanel
      // 
      this.BottomPanel.Controls.Add(this.progressSlider);
      this.BottomPanel.Controls.Add(this.VCRPanel);
      this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.BottomPanel.Location = new System.Drawing.Point(218, 460);
      this.BottomPanel.Name = "BottomPanel";
      this.BottomPanel.Size = new System.Drawing.Size(895, 72);
      this.BottomPanel.TabIndex = 9;
      // 
      // progressSlider
      // 
      this.progressSlider.Dock = System.Windows.Forms.DockStyle.Top;
      this.progressSlider.Location = new System.Drawing.Point(0, 0);
      this.progressSlider.MaxValue = 10000;
      this.progressSlider.MinValue = 0;
      this.progressSlider.Name = "progressSlider";
      this.progressSlider.Size = new System.Drawing.Size(895, 35);
      this.progressSlider.TabIndex = 2;
      this.progressSlider.Value = 0;
      this.progressSlider.BeginValueChange += new System.EventHandler(this.progressSlider_BeginValueChange);
      this.progressSlider.ValueChange += new System.EventHandler(this.progressSlider_ValueChange);
      this.progressSlider.EndValueChange += new System.EventHandler(this.progressSlider_EndValueChange);
      this.progressSlider.ObjPosChange += new System.EventHandler(this.progressSlider_ObjPosChange);
      this.progressSlider.MoveObjPos += new System.EventHandler(this.progressSlider_MoveObjPos);
      this.progressSlider.MoveObjPosEndChange += new System.EventHandler(this.progressSlider_MoveObjPosEndChange);
      this.progressSlider.MarkerDeleted += new System.EventHandler(this.progressSlider_MarkerDeleted);
      this.progressSlider.MarkerPosChange += new System.EventHandler(this.progressSlider_MarkerPosChange);
      // 
      // VCRPanel
      // 
      this.VCRPanel.Controls.Add(this.ChangeCursorLbl);
      this.VCRPanel.Controls.Add(this.UseDefaultCursorChk);
      this.VCRPanel.Controls.Add(this.btnNextSlide);
      this.VCRPanel.Controls.Add(this.btnPrevSlide);
      this.VCRPanel.Controls.Add(this.btnNextframe);
      this.VCRPanel.Controls.Add(this.btnPrevframe);
      this.VCRPanel.Controls.Add(this.labelTime);
      this.VCRPanel.Controls.Add(this.btnStop);
      this.VCRPanel.Controls.Add(this.btnPlay);
      this.VCRPanel.Location = new System.Drawing.Point(0, 35);
      this.VCRPanel.Name = "VCRPanel";
      this.VCRPanel.Size = new System.Drawing.Size(571, 37);
      this.VCRPanel.TabIndex = 4;
      // 
      // ChangeCursorLbl
      // 
      this.ChangeCursorLbl.Cursor = System.Windows.Forms.Cursors.Hand;
      this.ChangeCursorLbl.Image = ((System.Drawing.Image)(resources.GetObject("ChangeCursorLbl.Image")));
      this.ChangeCursorLbl.Location = new System.Drawing.Point(542, 10);
      this.ChangeCursorLbl.Name = "ChangeCursorLbl";
      this.ChangeCursorLbl.Size = new System.Drawing.Size(16, 19);
      this.ChangeCursorLbl.TabIndex = 9;
      this.ChangeCursorLbl.Click += new System.EventHandler(this.ChangeCursorLbl_Click);
      // 
      // UseDefaultCursorChk
      // 
      this.UseDefaultCursorChk.Checked = true;
      this.UseDefaultCursorChk.CheckState = System.Windows.Forms.CheckState.Checked;
      this.UseDefaultCursorChk.Location = new System.Drawing.Point(523, 6);
      this.UseDefaultCursorChk.Name = "UseDefaultCursorChk";
      this.UseDefaultCursorChk.Size = new System.Drawing.Size(14, 30);
      this.UseDefaultCursorChk.TabIndex = 8;
      this.UseDefaultCursorChk.UseVisualStyleBackColor = true;
      this.UseDefaultCursorChk.Click += new System.EventHandler(this.UseDefaultCursorChk_Click);
      // 
      // btnNextSlide
      // 
      this.btnNextSlide.BmpDisable = ((System.Drawing.Bitmap)(resources.GetObject("btnNextSlide.BmpDisable")));
      this.btnNextSlide.BmpHover = ((System.Drawing.Bitmap)(resources.GetObject("btnNextSlide.BmpHover")));
      this.btnNextSlide.BmpNormal = ((System.Drawing.Bitmap)(resources.GetObject("btnNextSlide.BmpNormal")));
      this.btnNextSlide.BmpPress = ((System.Drawing.Bitmap)(resources.GetObject("btnNextSlide.BmpPress")));
      this.btnNextSlide.Location = new System.Drawing.Point(476, 10);
      this.btnNextSlide.Name = "btnNextSlide";
      this.btnNextSlide.Size = new System.Drawing.Size(41, 21);
      this.btnNextSlide.TabIndex = 7;
      this.btnNextSlide.Text = "NextSlide";
      this.btnNextSlide.UseVisualStyleBackColor = true;
      this.btnNextSlide.Click += new System.EventHandler(this.btnNextSlide_Click);
      // 
      // btnPrevSlide
      // 
      this.btnPrevSlide.BmpDisable = ((System.Drawing.Bitmap)(resources.GetObject("btnPrevSlide.BmpDisable")));
      this.btnPrevSlide.BmpHover = ((System.Drawing.Bitmap)(resources.GetObject("btnPrevSlide.BmpHover")));
      this.btnPrevSlide.BmpNormal = ((System.Drawing.Bitmap)(resources.GetObject("btnPrevSlide.BmpNormal")));
      this.btnPrevSlide.BmpPress = ((System.Drawing.Bitmap)(resources.GetObject("btnPrevSlide.BmpPress")));
      this.btnPrevSlide.Location = new System.Drawing.Point(429, 10);
      this.btnPrevSlide.Name = "btnPrevSlide";
      this.btnPrevSlide.Size = new System.Drawing.Size(41, 21);
      this.btnPrevSlide.TabIndex = 6;
      this.btnPrevSlide.Text = "PrevSlide";
      this.btnPrevSlide.UseVisualStyleBackColor = true;
      this.btnPrevSlide.Click += new System.EventHandler(this.btnPrevSlide_Click);
      // 
      // btnNextframe
      // 
      this.btnNextframe.BmpDisable = ((System.Drawing.Bitmap)(resources.GetObject("btnNextframe.BmpDisable")));
      this.btnNextframe.BmpHover = ((System.Drawing.Bitmap)(resources.GetObject("btnNextframe.BmpHover")));
      this.btnNextframe.BmpNormal = ((System.Drawing.Bitmap)(resources.GetObject("btnNextframe.BmpNormal")));
      this.btnNextframe.BmpPress = ((System.Drawing.Bitmap)(resources.GetObject("btnNextframe.BmpPress")));
      this.btnNextframe.Location = new System.Drawing.Point(382, 10);
      this.btnNextframe.Name = "btnNextframe";
      this.btnNextframe.Size = new System.Drawing.Size(41, 21);
      this.btnNextframe.TabIndex = 5;
      this.btnNextframe.Text = "NextFrame";
      this.btnNextframe.UseVisualStyleBackColor = true;
      this.btnNextframe.Click += new System.EventHandler(this.btnNextframe_Click);
      // 
      // btnPrevframe
      // 
      this.btnPrevframe.BmpDisable = ((System.Drawing.Bitmap)(resources.GetObject("btnPrevframe.BmpDisable")));
      this.btnPrevframe.BmpHover = ((System.Drawing.Bitmap)(resources.GetObject("btnPrevframe.BmpHover")));
      this.btnPrevframe.BmpNormal = ((System.Drawing.Bitmap)(resources.GetObject("btnPrevframe.BmpNormal")));
      this.btnPrevframe.BmpPress = ((System.Drawing.Bitmap)(resources.GetObject("btnPrevframe.BmpPress")));
      this.btnPrevframe.Location = new System.Drawing.Point(335, 10);
      this.btnPrevframe.Name = "btnPrevframe";
      this.btnPrevframe.Size = new System.Drawing.Size(41, 21);
      this.btnPrevframe.TabIndex = 4;
      this.btnPrevframe.Text = "PrevFrame";
      this.btnPrevframe.UseVisualStyleBackColor = true;
      this.btnPrevframe.Click += new System.EventHandler(this.btnPrevframe_Click);
      // 
      // labelTime
      // 
      this.labelTime.BackColor = System.Drawing.Color.Black;
      this.labelTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.labelTime.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelTime.ForeColor = System.Drawing.Color.Yellow;
      this.labelTime.Location = new System.Drawing.Point(6, 12);
      this.labelTime.Name = "labelTime";
      this.labelTime.Size = new System.Drawing.Size(229, 17);
      this.labelTime.TabIndex = 3;
      this.labelTime.Text = " 0:00:00.0 / 0:00:00.0";
      this.labelTime.Click += new System.EventHandler(this.labelTime_Click);
      // 
      // btnStop
      // 
      this.btnStop.BmpDisable = ((System.Drawing.Bitmap)(resources.GetObject("btnStop.BmpDisable")));
      this.btnStop.BmpHover = ((System.Drawing.Bitmap)(resources.GetObject("btnStop.BmpHover")));
      this.btnStop.BmpNormal = ((System.Drawing.Bitmap)(resources.GetObject("btnStop.BmpNormal")));
      this.btnStop.BmpPress = ((System.Drawing.Bitmap)(resources.GetObject("btnStop.BmpPress")));
      this.btnStop.Location = new System.Drawing.Point(288, 10);
      this.btnStop.Name = "btnStop";
      this.btnStop.Size = new System.Drawing.Size(41, 21);
      this.btnStop.TabIndex = 2;
      this.btnStop.Text = "Stop";
      this.btnStop.UseVisualStyleBackColor = true;
      this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
      // 
      // btnPlay
      // 
      this.btnPlay.BmpDisable = ((System.Drawing.Bitmap)(resources.GetObject("btnPlay.BmpDisable")));
      this.btnPlay.BmpHover = ((System.Drawing.Bitmap)(resources.GetObject("btnPlay.BmpHover")));
      this.btnPlay.BmpNormal = ((System.Drawing.Bitmap)(resources.GetObject("btnPlay.BmpNormal")));
      this.btnPlay.BmpPress = ((System.Drawing.Bitmap)(resources.GetObject("btnPlay.BmpPress")));
      this.btnPlay.Location = new System.Drawing.Point(241, 10);
      this.btnPlay.Name = "btnPlay";
      this.btnPlay.Size = new System.Drawing.Size(41, 21);
      this.btnPlay.TabIndex = 1;
      this.btnPlay.Text = "Play";
      this.btnPlay.UseVisualStyleBackColor = true;
      this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
      // 
      // TmrPlayback
      // 
      this.TmrPlayback.SynchronizingObject = this;
      this.TmrPlayback.Elapsed += new System.Timers.ElapsedEventHandler(this.TmrPlayback_Elapsed);
      // 
      // StatusPanel
      // 
      this.StatusPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.StatusPanel.Controls.Add(this.m_StatusBar);
      this.StatusPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.StatusPanel.Location = new System.Drawing.Point(0, 532);
      this.StatusPanel.Name = "StatusPanel";
      this.StatusPanel.Size = new System.Drawing.Size(1332, 25);
      this.StatusPanel.TabIndex = 2;
      // 
      // m_StatusBar
      // 
      this.m_StatusBar.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_StatusBar.Location = new System.Drawing.Point(0, 0);
      this.m_StatusBar.Name = "m_StatusBar";
      this.m_StatusBar.Size = new System.Drawing.Size(1330, 23);
      this.m_StatusBar.TabIndex = 0;
      this.m_StatusBar.FitModeChange += new System.EventHandler(this.fsZoomCtrl_FitModeChange);
      this.m_StatusBar.ValueChange += new System.EventHandler(this.fsZoomCtrl_ValueChange);
      // 
      // RedoBtn
      // 
      this.RedoBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this.RedoBtn.BmpDisable = ((System.Drawing.Bitmap)(resources.GetObject("RedoBtn.BmpDisable")));
      this.RedoBtn.BmpHover = null;
      this.RedoBtn.BmpNormal = ((System.Drawing.Bitmap)(resources.GetObject("RedoBtn.BmpNormal")));
      this.RedoBtn.BmpPress = null;
      this.RedoBtn.Enabled = false;
      this.RedoBtn.Location = new System.Drawing.Point(179, 2);
      this.RedoBtn.Name = "RedoBtn";
      this.RedoBtn.Size = new System.Drawing.Size(24, 24);
      this.RedoBtn.TabIndex = 5;
      this.RedoBtn.Text = "imageButton1";
      this.RedoBtn.UseVisualStyleBackColor = false;
      this.RedoBtn.Click += new System.EventHandler(this.RedoBtn_Click);
      // 
      // UndoBtn
      // 
      this.UndoBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this.UndoBtn.BmpDisable = ((System.Drawing.Bitmap)(resources.GetObject("UndoBtn.BmpDisable")));
      this.UndoBtn.BmpHover = null;
      this.UndoBtn.BmpNormal = ((System.Drawing.Bitmap)(resources.GetObject("UndoBtn.BmpNormal")));
      this.UndoBtn.BmpPress = null;
      this.UndoBtn.Enabled = false;
      this.UndoBtn.Location = new System.Drawing.Point(149, 2);
      this.UndoBtn.Name = "UndoBtn";
      this.UndoBtn.Size = new System.Drawing.Size(24, 24);
      this.UndoBtn.TabIndex = 5;
      this.UndoBtn.Text = "imageButton1";
      this.UndoBtn.UseVisualStyleBackColor = false;
      this.UndoBtn.Click += new System.EventHandler(this.UndoBtn_Click);
      // 
      // m_SlideListView
      // 
      this.m_SlideListView.BackColor = System.Drawing.SystemColors.Window;
      this.m_SlideListView.Dock = System.Windows.Forms.DockStyle.Left;
      this.m_SlideListView.LabelEdit = true;
      this.m_SlideListView.LargeImageList = this.SlideImgList;
      this.m_SlideListView.Location = new System.Drawing.Point(0, 115);
      this.m_SlideListView.Name = "m_SlideListView";
      this.m_SlideListView.OwnerDraw = true;
      this.m_SlideListView.Size = new System.Drawing.Size(218, 417);
      this.m_SlideListView.TabIndex = 8;
      this.m_SlideListView.UseCompatibleStateImageBehavior = false;
      this.m_SlideListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.SlideListView_AfterLabelEdit);
      this.m_SlideListView.SelectedIndexChanged += new System.EventHandler(this.SlideListView_SelectedIndexChanged);
      // 
      // m_LayerEditWnd
      // 
      this.m_LayerEditWnd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
      this.m_LayerEditWnd.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_LayerEditWnd.ImgReferencePath = "\\video\\fs";
      this.m_LayerEditWnd.Location = new System.Drawing.Point(125, 125);
      this.m_LayerEditWnd.Name = "m_LayerEditWnd";
      this.m_LayerEditWnd.Size = new System.Drawing.Size(300, 300);
      this.m_LayerEditWnd.SlideDisplayPadding = new System.Windows.Forms.Padding(0);
      this.m_LayerEditWnd.TabIndex = 0;
      this.m_LayerEditWnd.Enter += new System.EventHandler(this.m_LayerWnd_Enter);
      // 
      // FrmMedia
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1332, 557);
      this.Controls.Add(this.RedoBtn);
      this.Controls.Add(this.UndoBtn);
      this.Controls.Add(this.StagePanel);
      this.Controls.Add(this.BottomPanel);
      this.Controls.Add(this.m_SlideListView);
      this.Controls.Add(this.RightPanel);
      this.Controls.Add(this.MainRibbon);
      this.Controls.Add(this.StatusPanel);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.Name = "FrmMedia";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "DalvoTro Point";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMedia_FormClosing);
      this.Load += new System.EventHandler(this.FrmMedia_Load);
      this.RightPanel.ResumeLayout(false);
      this.StagePanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.fsplayer)).EndInit();
      this.BottomPanel.ResumeLayout(false);
      this.VCRPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.TmrPlayback)).EndInit();
      this.StatusPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
  }
}
