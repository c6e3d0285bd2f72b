/*
 * Hosts the slide editor window: a ribbon, a stage for the current slide, a slide list, a
 * note-object list, and playback controls around the fsplayer ActiveX control. The constructor
 * connects the note events of three editing surfaces (m_LayerEditWnd, m_VideoPlayerWnd and the
 * code-built ucStage) to one shared set of handlers. It also gives all three the same player, the
 * same undo manager and the same copy-buffer list. Two mode routines switch the window between
 * theme editing and media editing. Each toggles the same group of ribbon items and panels and
 * records the mode in the static m_FormType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Media;
using System.Windows.Forms;
using AxPLAYERLib;

namespace DalvoTro
{
    public partial class FrmMedia : Form
    {

        private const int BEGINTIME_SPIN_STEP = 1000;

        private const int ANI_DURATION_SPIN_STEP = 250;

        private FrmMain mainForm;

        private List<Slide> slideList = new List<Slide>();

        /// <summary>
        /// Static, so it holds one mode for the whole process. The constructor sets it to
        /// EditMedia, and InitialEditThemeUI or InitialEditMediaUI overwrite it, so readers of
        /// FrmMedia.m_FormType see whichever form set it last.
        /// </summary>
        public static TypeOfMediaForm m_FormType;

        internal Stage ucStage;

        private SlideMaster slideMaster;

        private Color m_clrCurTextBtn = Color.Red;

        private bool bPlaying;

        private bool bDragSeeking;

        private bool m_bNeedContinuePlay;

        private bool m_bUseRealCursor;

        private LayerWnd m_LayerEditWnd;

        private LayerWnd m_CurEditWnd;

        private bool m_bUpdatingNoteObjListView;

        private bool m_bUpdatingSpinTime;

        private bool m_bUpdatingFontSize;

        private bool m_bUpdatingSlideListView;

        private Point m_ptSlideLocation;

        private string m_strFsThumbPath;

        /// <summary>
        /// Created once in the constructor and passed to each of the three editing surfaces through
        /// SetCopyBuffList, so copy and paste work on one list owned by this form.
        /// </summary>
        private List<CNoteObject> m_listCopiedNote;

        public static string m_strGolbalFsFileName;

        public Padding m_PreDrawPadding;

        internal CFrmMediaUndoHandler m_UndoHandler;

        /// <summary>
        /// Starts at -1 in the constructor.
        /// </summary>
        private int m_nNextCurPos;// We need set player to this position during canceling playing, because in certain position, control would act abnormally. (ex, 304)

        /// <summary>
        /// Captured at the end of the constructor from the designer layout as the gap between
        /// NoteObjListView's bottom and RightPanel's bottom; for example, a 600-pixel panel whose
        /// list ends at 560 gives 40.
        /// </summary>
        private int m_nNoteListViewBottomOffset;

        /// <summary>
        /// Captured together with the bottom offset, as the list's designer top edge within
        /// RightPanel.
        /// </summary>
        private int m_nNoteListViewTopOffset;

        private IContainer components;
        private Ribbon MainRibbon;
        private RibbonTab CommonTab;
        private RibbonPanel EditPanel;
        private RibbonButton PasteBtn;
        private RibbonButton CutBtn;
        private RibbonButton CopyBtn;
        private RibbonPanel SlidePanel;
        private RibbonButton DeleteBtn;
        private RibbonButton DelSlideBtn;
        private RibbonPanel FontPanel;
        private RibbonItemGroup ribbonItemGroup1;
        private RibbonComboBox FontNameCmb;
        private RibbonComboBox FontSizeCmb;
        private RibbonPanel ObjPanel;
        private RibbonButtonList ObjBtnList;
        private RibbonButton TextToolBtn;
        private RibbonButton LineToolBtn;
        private RibbonButton ArrowToolBtn;
        private RibbonButton RectToolBtn;
        private RibbonButton CircleToolBtn;
        private RibbonButton RoundedRectToolBtn;
        private RibbonButton RectCalloutToolBtn;
        private RibbonButton RoundedRectCalloutToolBtn;
        private RibbonButton EllipseCalloutToolBtn;
        private RibbonButton MosaicToolBtn;
        private RibbonButton ImageToolBtn;
        private RibbonButton VideoToolBtn;
        private RibbonButton ArrangeBtn;
        private RibbonButton BringToFrontBtn;
        private RibbonButton SendToBackBtn;
        private RibbonButton BringForwardBtn;
        private RibbonButton SendBackwardBtn;
        private RibbonSeparator ArrangeSeparator;
        private RibbonItemGroup ribbonItemGroup2;
        private RibbonButton BoldBtn;
        private RibbonButton ItalicBtn;
        private RibbonButton UnderlineBtn;
        private RibbonButton ImportDalvoTroBtn;
        private RibbonButton ImportVideoBtn;
        private ImageList SlideImgList;
        private OpenFileDialog dlgOpenProj;
        private RibbonButton CapScreenBtn;
        private Panel RightPanel;
        private SlideListView m_SlideListView;
        private Panel StagePanel;
        private AxocxPlayer fsplayer;
        private RibbonItemGroup ribbonItemGroup3;
        private RibbonButton FontColorBtn;
        private Panel BottomPanel;
        private ImageButton btnStop;
        private ImageButton btnPlay;
        private System.Timers.Timer TmrPlayback;
        private Label labelTime;
        private RibbonPanel ModePanel;
        private RibbonButton MainModeBtn;
        private CustomSlider progressSlider;
        private RibbonOrbMenuItem LoadProjectItem;
        private RibbonOrbMenuItem SaveProjectItem;
        private RibbonOrbMenuItem SaveAsProjectItem;
        private RibbonButton MoveSlideUpBtn;
        private RibbonButton MoveSlideDownBtn;
        private FixedColumnWidthListView NoteObjListView;
        private ColumnHeader columnHeaderObject;
        private RibbonOrbMenuItem ExportToMP4Item;
        private RibbonItemGroup ribbonItemGroup4;
        private RibbonButton AlignLeftBtn;
        private RibbonButton AlignCenterBtn;
        private RibbonButton AlignRightBtn;
        private RibbonButton ObjectListBtn;
        private RibbonTab AnimationTab;
        private RibbonPanel StartAniPanel;
        private RibbonPanel EndAniPanel;
        private RibbonComboBox StartAniCmb;
        private RibbonComboBox StartAniOptionCmb;
        private RibbonSeparator ribbonSeparator1;
        private RibbonUpDown StartAniBeginTimeUpDown;
        private RibbonUpDown StartAniDurUpDown;
        private RibbonComboBox EndAniCmb;
        private RibbonComboBox EndAniOptionCmb;
        private RibbonSeparator ribbonSeparator2;
        private RibbonUpDown EndAniBeginTimeUpDown;
        private RibbonUpDown EndAniDurUpDown;
        private Panel StatusPanel;
        private HScrollBar hScrollBar;
        private VScrollBar vScrollBar;
        private Panel VCRPanel;
        private ImageButton btnNextframe;
        private ImageButton btnPrevframe;
        private ImageButton btnNextSlide;
        private ImageButton btnPrevSlide;
        private RibbonButton SplitBtn;
        private RibbonButton MergeBtn;
        private RibbonButton InwardsBtn;
        private RibbonButton OutwardsBtn;
        private VideoPlayerWnd m_VideoPlayerWnd;
        private RibbonItemGroup ribbonItemGroup5;
        private RibbonButton FontSizeIncreaseBtn;
        private RibbonButton FontSizeDecreaseBtn;
        private Label StartAniLbl;
        private Button EndAniSettingBtn;
        private Button StartAniSettingBtn;
        private Label EndAniLbl;
        private ImageButton UndoBtn;
        private ImageButton RedoBtn;
        private StatusBar m_StatusBar;
        private RibbonOrbMenuItem UploadItem;
        private RibbonButton PropertyBtn;
        private RibbonOrbMenuItem NewProjectItem;
        private ToolTip VCRToolTip;
        private CheckBox UseDefaultCursorChk;
        private RibbonOrbMenuItem ExitItem;
        private RibbonHost ColorPickerHost;
        private PowerPointColorPicker PPColorPicker;
        private TimespanSelector EndTimeSpinEdit;
        private TimespanSelector StartTimeSpinEdit;
        private RibbonButton AboutItem;
        private RibbonSeparator ribbonSeparatorTheme;
        private RibbonOrbMenuItem ThemeItem;
        private RibbonDescriptionMenuItem SelectThemeItem;
        private RibbonButton TriangleToolBtn;
        private RibbonButton BezierToolBtn;
        private Label ChangeCursorLbl;
        private RibbonDescriptionMenuItem EditThemeItem;
        private RibbonButton LayoutObjBtn;
        private RibbonSeparator AddLayoutSeparator;
        private RibbonButton TextBoxBtn;
        private RibbonButton GridBtn;
        private RibbonPanel ExitPanel;
        private RibbonButton ExitBtn;
        private RibbonButton AddSlideBtn;
        private RibbonPanel ThemePanel;
        private RibbonButton ThemeMenuBtn;
        private RibbonOrbMenuItem SaveEptToThemeItem;
        private RibbonButton NewThemeBtn;
        private RibbonButton OpenThemeBtn;
        private RibbonButton SaveThemeBtn;
        private RibbonButton SaveAsThemeBtn;
        private RibbonDescriptionMenuItem NewThemeItem;
        private FixedColumnWidthListView ThemeBKObjListView;
        private ColumnHeader ThemeBKHeader;
        private RibbonOrbMenuItem SettingItem;

        /// <summary>
        /// InitializeComponent must run first: the event subscriptions below dereference designer
        /// fields such as m_LayerEditWnd and m_VideoPlayerWnd, which are still null until it
        /// assigns them.
        /// </summary>
        public FrmMedia()
        {
            this.InitializeComponent();
            this.MouseWheel += new MouseEventHandler(FrmMedia_MouseWheel);

            #region Event Handling

            // OnCurNoteChanged is routed to OnNoteAdd as well, so a change of current note runs
            // the same handling as an added note. The same pairing is repeated for the other two
            // surfaces.
            m_LayerEditWnd.OnNoteAdd += OnNoteAdd;
            m_LayerEditWnd.OnCurNoteChanged += OnNoteAdd;
            m_LayerEditWnd.OnNoteAddCancel += OnNoteAddCancel;
            m_LayerEditWnd.OnNoteRemove += OnNoteRemove;
            m_LayerEditWnd.OnNoteSelectChange += OnNoteSelectChange;
            m_LayerEditWnd.OnNoteAdjusting += OnNoteAdjusting;
            m_LayerEditWnd.OnNoteAdjustFinished += OnNoteAdjustFinished;
            // Only m_LayerEditWnd has its OnNoteFsObjEdited event subscribed here.
            m_LayerEditWnd.OnNoteFsObjEdited += OnNoteFsObjEdited;
            m_LayerEditWnd.OnNoteVideoAdd += OnNoteVideoAdd;
            m_LayerEditWnd.OnTemplateChanged += OnTemplateChanged;
            m_LayerEditWnd.OnNoteZOrderChanged += OnNoteZOrderChanged;

            // The video player window gets the same handlers as the layer window, except that its
            // OnNoteFsObjEdited event is not subscribed.
            m_VideoPlayerWnd.OnNoteAdd += OnNoteAdd;
            m_VideoPlayerWnd.OnCurNoteChanged += OnNoteAdd;
            m_VideoPlayerWnd.OnNoteAddCancel += OnNoteAddCancel;
            m_VideoPlayerWnd.OnNoteRemove += OnNoteRemove;
            m_VideoPlayerWnd.OnNoteSelectChange += OnNoteSelectChange;
            m_VideoPlayerWnd.OnNoteAdjusting += OnNoteAdjusting;
            m_VideoPlayerWnd.OnNoteAdjustFinished += OnNoteAdjustFinished;
            m_VideoPlayerWnd.OnNoteVideoAdd += OnNoteVideoAdd;
            m_VideoPlayerWnd.OnTemplateChanged += OnTemplateChanged;
            m_VideoPlayerWnd.OnNoteZOrderChanged += OnNoteZOrderChanged;

            // The stage is built in code instead of by the designer, then docked to fill
            // StagePanel, with a 20-pixel padding around the displayed slide and a light grey
            // backdrop.
            ucStage = new Stage(false);
            StagePanel.Controls.Add(ucStage);
            ucStage.Parent = StagePanel;
            ucStage.Dock = DockStyle.Fill;
            ucStage.SlideDisplayPadding = new Padding(20);
            ucStage.BackColor = Color.FromArgb(221, 221, 221);
            // Unlike the other two surfaces, the stage has no OnNoteAddCancel subscription. It is
            // the only one whose SlideDisplayRatioChanged event is handled.
            ucStage.OnNoteAdd += OnNoteAdd;
            ucStage.OnCurNoteChanged += OnNoteAdd;
            ucStage.OnNoteRemove += OnNoteRemove;
            ucStage.OnNoteSelectChange += OnNoteSelectChange;
            ucStage.OnNoteAdjusting += OnNoteAdjusting;
            ucStage.OnNoteAdjustFinished += OnNoteAdjustFinished;
            ucStage.OnNoteVideoAdd += OnNoteVideoAdd;
            ucStage.SlideDisplayRatioChanged += ucStage_SlideDisplayRatioChanged;
            ucStage.OnTemplateChanged += OnTemplateChanged;
            ucStage.OnNoteZOrderChanged += OnNoteZOrderChanged;

            // Resize handlers for the right-hand and stage panels, attached after the stage has
            // been added to StagePanel.
            RightPanel.Resize += new EventHandler(RightPanel_Resize);
            StagePanel.Resize += new System.EventHandler(StagePanel_Resize);
            #endregion

            FrmMedia.m_FormType = TypeOfMediaForm.EditMedia;

            this.bPlaying = false;
            this.bDragSeeking = false;

            // The layer window gets this form's player instance through its own fsplayer field.
            m_LayerEditWnd.fsplayer = this.fsplayer;

            m_VideoPlayerWnd.Dock = DockStyle.Fill;
            
            //Set fsplayer as an static member in some classes.
            CNoteTeacher.fsplayer = this.fsplayer;
            // These are static fields, so every CNoteTeacher, CNoteFsPlayer and CNoteVideo in the
            // process shares this player. A second FrmMedia would replace it for all of them.
            CNoteFsPlayer.fsplayer = this.fsplayer;
            CNoteVideo.fsplayer = this.fsplayer;

            // Assigning a sorter makes the list view order its items through NoteTimeComparer
            // rather than by item text.
            NoteObjListView.ListViewItemSorter = new NoteTimeComparer();

            m_bUpdatingNoteObjListView = false;
            this.fsplayer.uiMode = 6;
            // The animation tab and the mode, exit and theme panels start hidden. Of these, only
            // ThemePanel and ExitPanel are made visible again, by InitialEditThemeUI.
            AnimationTab.Visible = false;
            ModePanel.Visible = false;
            ExitPanel.Visible = false;
            ThemePanel.Visible = false;

            m_bUseRealCursor = false;

            InitialText();

            UpdateSlideInfo();

            // One undo handler wrapping this form backs a single CUndoMgr, kept in
            // Global.FrmMediaUndoMgr. All three surfaces receive that same manager, so their edits
            // land in one shared undo history.
            m_UndoHandler = new CFrmMediaUndoHandler(this);
            Global.FrmMediaUndoMgr = new CUndoMgr(m_UndoHandler);
            m_LayerEditWnd.m_curUndoMgr = Global.FrmMediaUndoMgr;
            m_VideoPlayerWnd.m_curUndoMgr = Global.FrmMediaUndoMgr;
            ucStage.m_curUndoMgr = Global.FrmMediaUndoMgr;

            m_listCopiedNote = new List<CNoteObject>();
            m_LayerEditWnd.SetCopyBuffList(m_listCopiedNote);
            m_VideoPlayerWnd.SetCopyBuffList(m_listCopiedNote);
            ucStage.SetCopyBuffList(m_listCopiedNote);

            // -1 is the starting value of the pending playback position.
            this.m_nNextCurPos = -1;

            // Computed last, after all layout changes above, so the offsets reflect
            // NoteObjListView's position inside RightPanel as the designer placed it.
            m_nNoteListViewBottomOffset = RightPanel.Height - NoteObjListView.Bottom;
            m_nNoteListViewTopOffset = NoteObjListView.Top;
        }

        /// <summary>
        /// Shared by all three surfaces. It expects e to be a TemplateIndexEventArgs; any other
        /// EventArgs makes the direct cast throw InvalidCastException. Whichever surface raised it,
        /// the index is written to the stage's current slide.
        /// </summary>
        void OnTemplateChanged(object sender, EventArgs e)
        {
            TemplateIndexEventArgs tIndexEArgs = (TemplateIndexEventArgs)e;

            ucStage.CurrSlide.CurrTemplateIndex = tIndexEArgs.TemplateIndex;
        }

        /// <summary>
        /// A z-order change on any surface rebuilds the note list, so the list's contents follow
        /// the new stacking order.
        /// </summary>
        void OnNoteZOrderChanged(object sender, EventArgs e)
        {
            UpdateNoteList();
        }

        /// <summary>
        /// Refreshes the ribbon to match the changed text attributes, then runs the thumbnail check
        /// on the resulting state.
        /// </summary>
        void OnNoteTextAttributeChanged(object sender, EventArgs e)
        {
            UpdateRibbon();
            CheckNeedGenerateThumbnail();
        }

        /// <summary>
        /// Runs when any of the three surfaces finishes moving or resizing a note.
        /// </summary>
        void OnNoteAdjustFinished(object sender, EventArgs e)
        {
            UpdatePreviewCanvasSize(); // Objects size may have been changed by user, so do this again.
            // Forces the progress slider to repaint after the adjustment.
            progressSlider.Invalidate();
        }

        /// <summary>
        /// Switches the window into theme editing. The title is the localized theme-editing title
        /// alone when strThemeName is empty; for "Blue" it becomes "Blue - " followed by that
        /// title. This routine and InitialEditMediaUI set exactly the same controls to opposite
        /// visibility, so a control added to one mode needs a matching line in the other.
        /// </summary>
        private void InitialEditThemeUI(string strThemeName = "")
        {
            m_FormType = TypeOfMediaForm.EditTheme;

            string strTitle = Lang.GetResource(this.Name, "FrmMediaForEditTheme", "");

            this.Text = strThemeName == "" ? strTitle : strThemeName + " - " + strTitle;
            this.CommonTab.Text = Lang.GetResource(this.Name, "CommonTabForEditTheme", "");
            // Hides the ribbon orb and the import, inwards/outwards and video tools, and shows the
            // layout-object and add-slide buttons plus the theme and exit panels.
            this.MainRibbon.OrbVisible = false;
            this.ImportDalvoTroBtn.Visible = false;
            this.ImportVideoBtn.Visible = false;
            this.InwardsBtn.Visible = false;
            this.OutwardsBtn.Visible = false;
            this.VideoToolBtn.Visible = false;
            this.LayoutObjBtn.Visible = true;
            this.AddSlideBtn.Visible = true;
            this.ThemePanel.Visible = true;
            this.ExitPanel.Visible = true;

            // Hiding BottomPanel removes the playback controls while a theme is being edited.
            this.BottomPanel.Visible = false;

            // The object list header is relabelled for layout objects before the right panel's
            // items are repositioned.
            columnHeaderObject.Text = Lang.GetResource(this.Name, "LayoutObjHeader", "");

            UpdateRightPanelItemPos();

            // The start and end animation labels, time selectors and setting buttons are all
            // hidden; ThemeBKObjListView is shown in their place.
            this.StartAniLbl.Visible = false;
            this.StartTimeSpinEdit.Visible = false;
            this.StartAniSettingBtn.Visible = false;

            this.EndAniLbl.Visible = false;
            this.EndTimeSpinEdit.Visible = false;
            this.EndAniSettingBtn.Visible = false;

            this.ThemeBKObjListView.Visible = true;
        }

        /// <summary>
        /// Switches back to media editing and undoes every visibility change made by
        /// InitialEditThemeUI. mainForm must already be assigned, because the title is read from
        /// mainForm.StrProjectPath. An empty path gives the fixed application title alone. A path
        /// whose file name is Lesson1 with any extension gives "Lesson1 - " followed by that title.
        /// </summary>
        private void InitialEditMediaUI()
        {
            m_FormType = TypeOfMediaForm.EditMedia;

            this.Text = (mainForm.StrProjectPath == "" ? "DalvoTro Point" : Path.GetFileNameWithoutExtension(mainForm.StrProjectPath) + " - DalvoTro Point");
            this.CommonTab.Text = Lang.GetResource(this.Name, "CommonTab", "");
            // Restores the ribbon orb, import, inwards/outwards and video tools, and hides the
            // layout-object and add-slide buttons along with the theme and exit panels.
            this.MainRibbon.OrbVisible = true;
            this.ImportDalvoTroBtn.Visible = true;
            this.ImportVideoBtn.Visible = true;
            this.InwardsBtn.Visible = true;
            this.OutwardsBtn.Visible = true;
            this.VideoToolBtn.Visible = true;
            this.LayoutObjBtn.Visible = false;
            this.AddSlideBtn.Visible = false;
            this.ThemePanel.Visible = false;
            this.ExitPanel.Visible = false;

            // BottomPanel is shown again, bringing the playback controls back for media editing.
            this.BottomPanel.Visible = true;

            columnHeaderObject.Text = Lang.GetResource(this.Name, "columnHeaderObject", "");

            UpdateRightPanelItemPos();

            // The start and end animation controls are shown again; ThemeBKObjListView is hidden.
            this.StartAniLbl.Visible = true;
            this.StartTimeSpinEdit.Visible = true;
            this.StartAniSettingBtn.Visible = true;

            this.EndAniLbl.Visible = true;
            this.EndTimeSpinEdit.Visible = true;
            this.EndAniSettingBtn.Visible = true;

            this.ThemeBKObjListView.Visible = false;
        }

    }
}
