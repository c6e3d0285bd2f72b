/*
 * A property dialog that edits one note object on the canvas in place: each control handler writes
 * its new value straight into the note held in m_curEditNote and then invalidates m_pParent so the
 * canvas repaints at once, and closing the dialog applies nothing more. The constructor builds the
 * controls and fills the localized texts and list items. FrmNoteProperty_Load then removes the tab
 * pages that do not fit the note's type and copies the note's values into the controls while
 * m_bInitialUIValue is true. Handlers that check that flag ignore those load-time changes. Colour
 * choices go through a non-modal PowerPointColorPickerDropDown whose FormClosed handler copies the
 * picked colour back, keeping the note's existing alpha.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
    /// <summary>
    /// 筆記畫布上的物件之屬性
    /// </summary>
    public class FrmNoteProperty : Form
    {
        #region UI Object

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Button ExitBtn;
        private TabPage BorderTab;
        private GroupBox BorderColorGrpBox;
        /// <summary>
        /// Read-only display of BorderTransSld's value followed by "%"; it is rewritten by the code
        /// and not read back.
        /// </summary>
        private TextBox BorderTransTxtBox;
        /// <summary>
        /// Transparency percent from 0 to 100, turned into the colour's alpha with
        /// Global.TransparentToAlpha and read back with Global.AlphaToTransparent.
        /// </summary>
        private TrackBar BorderTransSld;
        private Button BorderColorBtn;
        private Label BorderTransLbl;
        private Label BorderColorLbl;
        /// <summary>
        /// Together with NoBorderRadBtn it chooses between a border and none; the note stores "no
        /// border" as a width of 0.
        /// </summary>
        private RadioButton SolidBorderRadBtn;
        private RadioButton NoBorderRadBtn;
        private Label BorderLbl;
        private TabPage FillTab;
        private GroupBox FillColorGrpBox;
        private TextBox FillTransTxtBox;
        /// <summary>
        /// Shares one transparency value with FillGradientTransSld; each slider's Scroll handler
        /// copies its value to the other.
        /// </summary>
        private TrackBar FillTransSld;
        private Button FillColorBtn;
        private Label FillTransLbl;
        private Label FillColorLbl;
        /// <summary>
        /// With EmptyRadBtn and GradientRadBtn, picks no fill, solid fill or gradient fill; only
        /// one of FillColorGrpBox and FillGradientGrpBox is shown at a time.
        /// </summary>
        private RadioButton SolidRadBtn;
        private RadioButton EmptyRadBtn;
        private Label FillLbl;
        private TabControl ObjPropertyTabCtrl;      
        private GroupBox BorderStyleGrpBox;
        private NumericUpDown BorderWidthUpDown;
        private Label BorderWidthLbl;
        /// <summary>
        /// Owner-drawn list whose item index is cast straight to TypeOfPenCap, for the end of the
        /// line.
        /// </summary>
        private ComboBox EndCapCmb;
        /// <summary>
        /// Owner-drawn list whose item index is cast straight to TypeOfPenCap, for the start of the
        /// line.
        /// </summary>
        private ComboBox StartCapCmb;
        /// <summary>
        /// Hidden in the designer and shown only when the edited note is a CNoteLine, so the cap
        /// handlers only run for lines.
        /// </summary>
        private GroupBox ArrowStyleGrpBox;
        private Label EndCapLbl;
        private Label StartCapLbl;
        private TabPage ImageTab;
        private Label ImageTransLbl;
        private TextBox ImageTransTxtBox;
        private TrackBar ImageTransSld;
        private GroupBox ImageRatioGrpBox;
        /// <summary>
        /// When checked, a change to one image percentage is copied to the other, so both axes
        /// share the same percent of the source bitmap.
        /// </summary>
        private CheckBox ImageKeepRatiochkBox;
        /// <summary>
        /// Height as a percent of the source bitmap height, from 0 to 10000.
        /// </summary>
        private NumericUpDown ImageHeightRatioUpDown;
        /// <summary>
        /// Width as a percent of the source bitmap width, from 0 to 10000.
        /// </summary>
        private NumericUpDown ImageWidthRatioUpDown;
        private Label ImageWidthRatioLbl;
        private Label ImageHeightRatioLbl;
        private TabPage VideoRatioTab;
        private GroupBox RatioGrpBox;
        /// <summary>
        /// When checked, the video width and height percentages are kept equal, limited by
        /// whichever Maximum is smaller.
        /// </summary>
        private CheckBox KeepRatiochkBox;
        /// <summary>
        /// Height as a percent of the source size reported by GetSourceSize; Load may lower its
        /// Maximum for CNoteFsPlayer notes.
        /// </summary>
        private NumericUpDown HeightRatioUpDown;
        /// <summary>
        /// Width as a percent of the source size reported by GetSourceSize; Load may lower its
        /// Maximum for CNoteFsPlayer notes.
        /// </summary>
        private NumericUpDown WidthRatioUpDown;
        private Label WidthRatioLbl;
        private Label HeightRatioLbl;
        /// <summary>
        /// Owner-drawn list whose index is cast to NotePenDashType; InitialText adds five items in
        /// enum order.
        /// </summary>
        private ComboBox DashTypeCmb;
        private Label DashTypeLbl;
        private TabPage TestingTab;
        /// <summary>
        /// When this button is checked, UpdateDegree negates the angle before passing it to the
        /// note.
        /// </summary>
        private RadioButton ClockWiseBtn;
        private RadioButton CounterClockWiseBtn;
        /// <summary>
        /// Rotation angle from 0 to 90 that UpdateDegree passes to the note.
        /// </summary>
        private NumericUpDown rotateUpDown;
        private TabPage MosaicTab;
        private TextBox MosaicBlockWidthTxtBox;
        /// <summary>
        /// Block width in pixels, limited to 2 through 100 by the designer settings.
        /// </summary>
        private TrackBar MosaicBlockWidthSld;
        private Label MosaicBlockWidthbl;
        /// <summary>
        /// Placed over FillColorGrpBox by the constructor, so the two groups share one spot and
        /// only the visible one shows.
        /// </summary>
        private GroupBox FillGradientGrpBox;
        private Label GradientEndColorLbl;
        private Label GradientStartColorLbl;
        /// <summary>
        /// Its items depend on the note's gradient type: eight linear directions, five radius
        /// directions, or none.
        /// </summary>
        private ComboBox GradientDirectionCmb;
        private ComboBox GradientTypeCmb;
        private Label GradientDirectionLbl;
        private Label GradientTypeLbl;
        /// <summary>
        /// Shows a horizontal preview from the start colour to the end colour;
        /// GradientDisplayLbl_Paint draws it.
        /// </summary>
        private Label GradientDisplayLbl;
        private RadioButton GradientRadBtn;
        private TextBox FillGradientTransTxtBox;
        private TrackBar FillGradientTransSld;
        private Label FillGradientTransLbl;
        private TabPage TextPaddingTab;
        private GroupBox PaddingGrpBox;
        /// <summary>
        /// The four padding boxes accept -100 through 100: the designer Minimum uses the decimal
        /// bits constructor with the sign bit set, and the default Maximum is 100.
        /// </summary>
        private NumericUpDown BottomPaddingUpDown;
        private NumericUpDown RightPaddingUpDown;
        private NumericUpDown TopPaddingUpDown;
        private NumericUpDown LeftPaddingUpDown;
        private Label BottomPaddingLbl;
        private Label TopPaddingLbl;
        private Label RightPaddingLbl;
        private Label LeftPaddingLbl;

        #endregion

        /// <summary>
        /// 清除所有正在使用的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal: the component container is released only on an explicit
            // Dispose, not from the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmNoteProperty));
            this.ExitBtn = new System.Windows.Forms.Button();
            this.BorderTab = new System.Windows.Forms.TabPage();
            this.ArrowStyleGrpBox = new System.Windows.Forms.GroupBox();
            this.EndCapLbl = new System.Windows.Forms.Label();
            this.StartCapLbl = new System.Windows.Forms.Label();
            this.StartCapCmb = new System.Windows.Forms.ComboBox();
            this.EndCapCmb = new System.Windows.Forms.ComboBox();
            this.BorderStyleGrpBox = new System.Windows.Forms.GroupBox();
            this.DashTypeCmb = new System.Windows.Forms.ComboBox();
            this.DashTypeLbl = new System.Windows.Forms.Label();
            this.BorderWidthUpDown = new System.Windows.Forms.NumericUpDown();
            this.BorderWidthLbl = new System.Windows.Forms.Label();
            this.BorderColorGrpBox = new System.Windows.Forms.GroupBox();
            this.BorderTransTxtBox = new System.Windows.Forms.TextBox();
            this.BorderTransSld = new System.Windows.Forms.TrackBar();
            this.BorderColorBtn = new System.Windows.Forms.Button();
            this.BorderTransLbl = new System.Windows.Forms.Label();
            this.BorderColorLbl = new System.Windows.Forms.Label();
            this.SolidBorderRadBtn = new System.Windows.Forms.RadioButton();
            this.NoBorderRadBtn = new System.Windows.Forms.RadioButton();
            this.BorderLbl = new System.Windows.Forms.Label();
            this.FillTab = new System.Windows.Forms.TabPage();
            this.GradientRadBtn = new System.Windows.Forms.RadioButton();
            this.FillGradientGrpBox = new System.Windows.Forms.GroupBox();
            this.FillGradientTransTxtBox = new System.Windows.Forms.TextBox();
            this.GradientDisplayLbl = new System.Windows.Forms.Label();
            this.FillGradientTransSld = new System.Windows.Forms.TrackBar();
            this.FillGradientTransLbl = new System.Windows.Forms.Label();
            this.GradientEndColorLbl = new System.Windows.Forms.Label();
            this.GradientStartColorLbl = new System.Windows.Forms.Label();
            this.GradientDirectionCmb = new System.Windows.Forms.ComboBox();
            this.GradientTypeCmb = new System.Windows.Forms.ComboBox();
            this.GradientDirectionLbl = new System.Windows.Forms.Label();
            this.GradientTypeLbl = new System.Windows.Forms.Label();
            this.FillColorGrpBox = new System.Windows.Forms.GroupBox();
            this.FillTransTxtBox = new System.Windows.Forms.TextBox();
            this.FillTransSld = new System.Windows.Forms.TrackBar();
            this.FillColorBtn = new System.Windows.Forms.Button();
            this.FillTransLbl = new System.Windows.Forms.Label();
            this.FillColorLbl = new System.Windows.Forms.Label();
            this.SolidRadBtn = new System.Windows.Forms.RadioButton();
            this.EmptyRadBtn = new System.Windows.Forms.RadioButton();
            this.FillLbl = new System.Windows.Forms.Label();
            this.ObjPropertyTabCtrl = new System.Windows.Forms.TabControl();
            this.ImageTab = new System.Windows.Forms.TabPage();
            this.ImageTransTxtBox = new System.Windows.Forms.TextBox();
            this.ImageTransSld = new System.Windows.Forms.TrackBar();
            this.ImageTransLbl = new System.Windows.Forms.Label();
            this.ImageRatioGrpBox = new System.Windows.Forms.GroupBox();
            this.ImageWidthRatioLbl = new System.Windows.Forms.Label();
            this.ImageHeightRatioLbl = new System.Windows.Forms.Label();
            this.ImageKeepRatiochkBox = new System.Windows.Forms.CheckBox();
            this.ImageHeightRatioUpDown = new System.Windows.Forms.NumericUpDown();
            this.ImageWidthRatioUpDown = new System.Windows.Forms.NumericUpDown();
            this.MosaicTab = new System.Windows.Forms.TabPage();
            this.MosaicBlockWidthTxtBox = new System.Windows.Forms.TextBox();
            this.MosaicBlockWidthSld = new System.Windows.Forms.TrackBar();
            this.MosaicBlockWidthbl = new System.Windows.Forms.Label();
            this.VideoRatioTab = new System.Windows.Forms.TabPage();
            this.RatioGrpBox = new System.Windows.Forms.GroupBox();
            this.WidthRatioLbl = new System.Windows.Forms.Label();
            this.HeightRatioLbl = new System.Windows.Forms.Label();
            this.KeepRatiochkBox = new System.Windows.Forms.CheckBox();
            this.HeightRatioUpDown = new System.Windows.Forms.NumericUpDown();
            this.WidthRatioUpDown = new System.Windows.Forms.NumericUpDown();
            this.TestingTab = new System.Windows.Forms.TabPage();
            this.rotateUpDown = new System.Windows.Forms.NumericUpDown();
            this.ClockWiseBtn = new System.Windows.Forms.RadioButton();
            this.CounterClockWiseBtn = new System.Windows.Forms.RadioButton();
            this.TextPaddingTab = new System.Windows.Forms.TabPage();
            this.PaddingGrpBox = new System.Windows.Forms.GroupBox();
            this.BottomPaddingLbl = new System.Windows.Forms.Label();
            this.TopPaddingLbl = new System.Windows.Forms.Label();
            this.RightPaddingLbl = new System.Windows.Forms.Label();
            this.LeftPaddingLbl = new System.Windows.Forms.Label();
            this.BottomPaddingUpDown = new System.Windows.Forms.NumericUpDown();
            this.RightPaddingUpDown = new System.Windows.Forms.NumericUpDown();
            this.TopPaddingUpDown = new System.Windows.Forms.NumericUpDown();
            this.LeftPaddingUpDown = new System.Windows.Forms.NumericUpDown();
            this.BorderTab.SuspendLayout();
            this.ArrowStyleGrpBox.SuspendLayout();
            this.BorderStyleGrpBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BorderWidthUpDown)).BeginInit();
            this.BorderColorGrpBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BorderTransSld)).BeginInit();
            this.FillTab.SuspendLayout();
            this.FillGradientGrpBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FillGradientTransSld)).BeginInit();
            this.FillColorGrpBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FillTransSld)).BeginInit();
            this.ObjPropertyTabCtrl.SuspendLayout();
            this.ImageTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImageTransSld)).BeginInit();
            this.ImageRatioGrpBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImageHeightRatioUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImageWidthRatioUpDown)).BeginInit();
            this.MosaicTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MosaicBlockWidthSld)).BeginInit();
            this.VideoRatioTab.SuspendLayout();
            this.RatioGrpBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HeightRatioUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WidthRatioUpDown)).BeginInit();
            this.TestingTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rotateUpDown)).BeginInit();
            this.TextPaddingTab.SuspendLayout();
            this.PaddingGrpBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BottomPaddingUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightPaddingUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopPaddingUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaddingUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // ExitBtn
            // 
            this.ExitBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ExitBtn.Location = new System.Drawing.Point(292, 396);
            this.ExitBtn.Name = "ExitBtn";
            this.ExitBtn.Size = new System.Drawing.Size(88, 27);
            this.ExitBtn.TabIndex = 1;
            this.ExitBtn.Text = "關閉";
            this.ExitBtn.UseVisualStyleBackColor = true;
            this.ExitBtn.Click += new System.EventHandler(this.ExitBtn_Click);
            // 
            // BorderTab
            // 
            this.BorderTab.Controls.Add(this.ArrowStyleGrpBox);
            this.BorderTab.Controls.Add(this.BorderStyleGrpBox);
            this.BorderTab.Controls.Add(this.BorderColorGrpBox);
            this.BorderTab.Controls.Add(this.SolidBorderRadBtn);
            this.BorderTab.Controls.Add(this.NoBorderRadBtn);
            this.BorderTab.Controls.Add(this.BorderLbl);
            this.BorderTab.Location = new System.Drawing.Point(4, 22);
            this.BorderTab.Name = "BorderTab";
            this.BorderTab.Padding = new System.Windows.Forms.Padding(3);
            this.BorderTab.Size = new System.Drawing.Size(376, 364);
            this.BorderTab.TabIndex = 1;
            this.BorderTab.Text = "線條";
            this.BorderTab.UseVisualStyleBackColor = true;
            // 
            // ArrowStyleGrpBox
            // 
            this.ArrowStyleGrpBox.Controls.Add(this.EndCapLbl);
            this.ArrowStyleGrpBox.Controls.Add(this.StartCapLbl);
            this.ArrowStyleGrpBox.Controls.Add(this.StartCapCmb);
            this.ArrowStyleGrpBox.Controls.Add(this.EndCapCmb);
            this.ArrowStyleGrpBox.Location = new System.Drawing.Point(19, 275);
            this.ArrowStyleGrpBox.Name = "ArrowStyleGrpBox";
            this.ArrowStyleGrpBox.Size = new System.Drawing.Size(257, 77);
            this.ArrowStyleGrpBox.TabIndex = 13;
            this.ArrowStyleGrpBox.TabStop = false;
            this.ArrowStyleGrpBox.Text = "箭頭設定";
            this.ArrowStyleGrpBox.Visible = false;
            // 
            // EndCapLbl
            // 
            this.EndCapLbl.Location = new System.Drawing.Point(11, 46);
            this.EndCapLbl.Name = "EndCapLbl";
            this.EndCapLbl.Size = new System.Drawing.Size(100, 20);
            this.EndCapLbl.TabIndex = 14;
            this.EndCapLbl.Text = "終點類型:";
            this.EndCapLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StartCapLbl
            // 
            this.StartCapLbl.Location = new System.Drawing.Point(11, 21);
            this.StartCapLbl.Name = "StartCapLbl";
            this.StartCapLbl.Size = new System.Drawing.Size(100, 20);
            this.StartCapLbl.TabIndex = 13;
            this.StartCapLbl.Text = "起點類型:";
            this.StartCapLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StartCapCmb
            // 
            this.StartCapCmb.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.StartCapCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StartCapCmb.FormattingEnabled = true;
            this.StartCapCmb.Location = new System.Drawing.Point(117, 21);
            this.StartCapCmb.Name = "StartCapCmb";
            this.StartCapCmb.Size = new System.Drawing.Size(121, 23);
            this.StartCapCmb.TabIndex = 11;
            this.StartCapCmb.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.StartCapCmb_DrawItem);
            this.StartCapCmb.SelectedIndexChanged += new System.EventHandler(this.StartCapCmb_SelectedIndexChanged);
            // 
            // EndCapCmb
            // 
            this.EndCapCmb.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.EndCapCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EndCapCmb.FormattingEnabled = true;
            this.EndCapCmb.Location = new System.Drawing.Point(117, 47);
            this.EndCapCmb.Name = "EndCapCmb";
            this.EndCapCmb.Size = new System.Drawing.Size(121, 23);
            this.EndCapCmb.TabIndex = 12;
            this.EndCapCmb.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.EndCapCmb_DrawItem);
            this.EndCapCmb.SelectedIndexChanged += new System.EventHandler(this.EndCapCmb_SelectedIndexChanged);
            // 
            // BorderStyleGrpBox
            // 
            this.BorderStyleGrpBox.Controls.Add(this.DashTypeCmb);
            this.BorderStyleGrpBox.Controls.Add(this.DashTypeLbl);
            this.BorderStyleGrpBox.Controls.Add(this.BorderWidthUpDown);
            this.BorderStyleGrpBox.Controls.Add(this.BorderWidthLbl);
            this.BorderStyleGrpBox.Location = new System.Drawing.Point(19, 177);
            this.BorderStyleGrpBox.Name = "BorderStyleGrpBox";
            this.BorderStyleGrpBox.Size = new System.Drawing.Size(257, 92);
            this.BorderStyleGrpBox.TabIndex = 10;
            this.BorderStyleGrpBox.TabStop = false;
            this.BorderStyleGrpBox.Text = "線條樣式";
            // 
            // DashTypeCmb
            // 
            this.DashTypeCmb.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.DashTypeCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DashTypeCmb.FormattingEnabled = true;
            this.DashTypeCmb.Location = new System.Drawing.Point(90, 55);
            this.DashTypeCmb.Name = "DashTypeCmb";
            this.DashTypeCmb.Size = new System.Drawing.Size(121, 23);
            this.DashTypeCmb.TabIndex = 13;
            this.DashTypeCmb.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DashTypeCmb_DrawItem);
            this.DashTypeCmb.SelectedIndexChanged += new System.EventHandler(this.DashTypeCmb_SelectedIndexChanged);
            // 
            // DashTypeLbl
            // 
            this.DashTypeLbl.AutoSize = true;
            this.DashTypeLbl.Location = new System.Drawing.Point(19, 58);
            this.DashTypeLbl.Name = "DashTypeLbl";
            this.DashTypeLbl.Size = new System.Drawing.Size(65, 12);
            this.DashTypeLbl.TabIndex = 12;
            this.DashTypeLbl.Text = "虛線類型：";
            // 
            // BorderWidthUpDown
            // 
            this.BorderWidthUpDown.Location = new System.Drawing.Point(69, 21);
            this.BorderWidthUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.BorderWidthUpDown.Name = "BorderWidthUpDown";
            this.BorderWidthUpDown.Size = new System.Drawing.Size(69, 22);
            this.BorderWidthUpDown.TabIndex = 11;
            this.BorderWidthUpDown.Tag = "";
            this.BorderWidthUpDown.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.BorderWidthUpDown.ValueChanged += new System.EventHandler(this.BorderWidthUpDown_ValueChanged);
            // 
            // BorderWidthLbl
            // 
            this.BorderWidthLbl.AutoSize = true;
            this.BorderWidthLbl.Location = new System.Drawing.Point(19, 27);
            this.BorderWidthLbl.Name = "BorderWidthLbl";
            this.BorderWidthLbl.Size = new System.Drawing.Size(41, 12);
            this.BorderWidthLbl.TabIndex = 10;
            this.BorderWidthLbl.Text = "寬度：";
            // 
            // BorderColorGrpBox
            // 
            this.BorderColorGrpBox.Controls.Add(this.BorderTransTxtBox);
            this.BorderColorGrpBox.Controls.Add(this.BorderTransSld);
            this.BorderColorGrpBox.Controls.Add(this.BorderColorBtn);
            this.BorderColorGrpBox.Controls.Add(this.BorderTransLbl);
            this.BorderColorGrpBox.Controls.Add(this.BorderColorLbl);
            this.BorderColorGrpBox.Location = new System.Drawing.Point(19, 77);
            this.BorderColorGrpBox.Name = "BorderColorGrpBox";
            this.BorderColorGrpBox.Size = new System.Drawing.Size(257, 94);
            this.BorderColorGrpBox.TabIndex = 7;
            this.BorderColorGrpBox.TabStop = false;
            this.BorderColorGrpBox.Text = "線條顏色";
            // 
            // BorderTransTxtBox
            // 
            this.BorderTransTxtBox.Location = new System.Drawing.Point(187, 47);
            this.BorderTransTxtBox.Name = "BorderTransTxtBox";
            this.BorderTransTxtBox.ReadOnly = true;
            this.BorderTransTxtBox.Size = new System.Drawing.Size(51, 22);
            this.BorderTransTxtBox.TabIndex = 4;
            this.BorderTransTxtBox.Text = "0%";
            // 
            // BorderTransSld
            // 
            this.BorderTransSld.BackColor = System.Drawing.Color.White;
            this.BorderTransSld.Location = new System.Drawing.Point(69, 47);
            this.BorderTransSld.Maximum = 100;
            this.BorderTransSld.Name = "BorderTransSld";
            this.BorderTransSld.Size = new System.Drawing.Size(107, 45);
            this.BorderTransSld.TabIndex = 3;
            this.BorderTransSld.TickStyle = System.Windows.Forms.TickStyle.None;
            this.BorderTransSld.Scroll += new System.EventHandler(this.BorderTransSld_Scroll);
            // 
            // BorderColorBtn
            // 
            this.BorderColorBtn.Image = ((System.Drawing.Image)(resources.GetObject("BorderColorBtn.Image")));
            this.BorderColorBtn.Location = new System.Drawing.Point(69, 17);
            this.BorderColorBtn.Name = "BorderColorBtn";
            this.BorderColorBtn.Size = new System.Drawing.Size(39, 24);
            this.BorderColorBtn.TabIndex = 2;
            this.BorderColorBtn.UseVisualStyleBackColor = true;
            this.BorderColorBtn.Click += new System.EventHandler(this.BorderColorBtn_Click);
            // 
            // BorderTransLbl
            // 
            this.BorderTransLbl.AutoSize = true;
            this.BorderTransLbl.Location = new System.Drawing.Point(22, 51);
            this.BorderTransLbl.Name = "BorderTransLbl";
            this.BorderTransLbl.Size = new System.Drawing.Size(41, 12);
            this.BorderTransLbl.TabIndex = 1;
            this.BorderTransLbl.Text = "透明：";
            // 
            // BorderColorLbl
            // 
            this.BorderColorLbl.AutoSize = true;
            this.BorderColorLbl.Location = new System.Drawing.Point(22, 23);
            this.BorderColorLbl.Name = "BorderColorLbl";
            this.BorderColorLbl.Size = new System.Drawing.Size(41, 12);
            this.BorderColorLbl.TabIndex = 0;
            this.BorderColorLbl.Text = "色彩：";
            // 
            // SolidBorderRadBtn
            // 
            this.SolidBorderRadBtn.AutoSize = true;
            this.SolidBorderRadBtn.Location = new System.Drawing.Point(15, 55);
            this.SolidBorderRadBtn.Name = "SolidBorderRadBtn";
            this.SolidBorderRadBtn.Size = new System.Drawing.Size(71, 16);
            this.SolidBorderRadBtn.TabIndex = 6;
            this.SolidBorderRadBtn.Text = "實心線條";
            this.SolidBorderRadBtn.UseVisualStyleBackColor = true;
            this.SolidBorderRadBtn.Click += new System.EventHandler(this.SolidBorderRadBtn_Click);
            // 
            // NoBorderRadBtn
            // 
            this.NoBorderRadBtn.AutoSize = true;
            this.NoBorderRadBtn.Checked = true;
            this.NoBorderRadBtn.Location = new System.Drawing.Point(15, 33);
            this.NoBorderRadBtn.Name = "NoBorderRadBtn";
            this.NoBorderRadBtn.Size = new System.Drawing.Size(59, 16);
            this.NoBorderRadBtn.TabIndex = 5;
            this.NoBorderRadBtn.TabStop = true;
            this.NoBorderRadBtn.Text = "無線條";
            this.NoBorderRadBtn.UseVisualStyleBackColor = true;
            this.NoBorderRadBtn.Click += new System.EventHandler(this.NoBorderRadBtn_Click);
            // 
            // BorderLbl
            // 
            this.BorderLbl.AutoSize = true;
            this.BorderLbl.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.BorderLbl.Location = new System.Drawing.Point(12, 9);
            this.BorderLbl.Name = "BorderLbl";
            this.BorderLbl.Size = new System.Drawing.Size(40, 16);
            this.BorderLbl.TabIndex = 4;
            this.BorderLbl.Text = "線條";
            // 
            // FillTab
            // 
            this.FillTab.Controls.Add(this.GradientRadBtn);
            this.FillTab.Controls.Add(this.FillGradientGrpBox);
            this.FillTab.Controls.Add(this.FillColorGrpBox);
            this.FillTab.Controls.Add(this.SolidRadBtn);
            this.FillTab.Controls.Add(this.EmptyRadBtn);
            this.FillTab.Controls.Add(this.FillLbl);
            this.FillTab.Location = new System.Drawing.Point(4, 22);
            this.FillTab.Name = "FillTab";
            this.FillTab.Padding = new System.Windows.Forms.Padding(3);
            this.FillTab.Size = new System.Drawing.Size(376, 364);
            this.FillTab.TabIndex = 0;
            this.FillTab.Text = "填滿";
            this.FillTab.UseVisualStyleBackColor = true;
            // 
            // GradientRadBtn
            // 
            this.GradientRadBtn.AutoSize = true;
            this.GradientRadBtn.Location = new System.Drawing.Point(15, 77);
            this.GradientRadBtn.Name = "GradientRadBtn";
            this.GradientRadBtn.Size = new System.Drawing.Size(71, 16);
            this.GradientRadBtn.TabIndex = 5;
            this.GradientRadBtn.TabStop = true;
            this.GradientRadBtn.Text = "漸層填滿";
            this.GradientRadBtn.UseVisualStyleBackColor = true;
            this.GradientRadBtn.Click += new System.EventHandler(this.GradientRadBtn_Click);
            // 
            // FillGradientGrpBox
            // 
            this.FillGradientGrpBox.Controls.Add(this.FillGradientTransTxtBox);
            this.FillGradientGrpBox.Controls.Add(this.GradientDisplayLbl);
            this.FillGradientGrpBox.Controls.Add(this.FillGradientTransSld);
            this.FillGradientGrpBox.Controls.Add(this.FillGradientTransLbl);
            this.FillGradientGrpBox.Controls.Add(this.GradientEndColorLbl);
            this.FillGradientGrpBox.Controls.Add(this.GradientStartColorLbl);
            this.FillGradientGrpBox.Controls.Add(this.GradientDirectionCmb);
            this.FillGradientGrpBox.Controls.Add(this.GradientTypeCmb);
            this.FillGradientGrpBox.Controls.Add(this.GradientDirectionLbl);
            this.FillGradientGrpBox.Controls.Add(this.GradientTypeLbl);
            this.FillGradientGrpBox.Location = new System.Drawing.Point(19, 201);
            this.FillGradientGrpBox.Name = "FillGradientGrpBox";
            this.FillGradientGrpBox.Size = new System.Drawing.Size(257, 174);
            this.FillGradientGrpBox.TabIndex = 4;
            this.FillGradientGrpBox.TabStop = false;
            this.FillGradientGrpBox.Text = "填滿顏色";
            // 
            // FillGradientTransTxtBox
            // 
            this.FillGradientTransTxtBox.Location = new System.Drawing.Point(187, 129);
            this.FillGradientTransTxtBox.Name = "FillGradientTransTxtBox";
            this.FillGradientTransTxtBox.ReadOnly = true;
            this.FillGradientTransTxtBox.Size = new System.Drawing.Size(51, 22);
            this.FillGradientTransTxtBox.TabIndex = 7;
            this.FillGradientTransTxtBox.Text = "0%";
            // 
            // GradientDisplayLbl
            // 
            this.GradientDisplayLbl.BackColor = System.Drawing.Color.Fuchsia;
            this.GradientDisplayLbl.Location = new System.Drawing.Point(67, 101);
            this.GradientDisplayLbl.Name = "GradientDisplayLbl";
            this.GradientDisplayLbl.Size = new System.Drawing.Size(122, 20);
            this.GradientDisplayLbl.TabIndex = 6;
            this.GradientDisplayLbl.Paint += new System.Windows.Forms.PaintEventHandler(this.GradientDisplayLbl_Paint);
            // 
            // FillGradientTransSld
            // 
            this.FillGradientTransSld.BackColor = System.Drawing.Color.White;
            this.FillGradientTransSld.Location = new System.Drawing.Point(69, 129);
            this.FillGradientTransSld.Maximum = 100;
            this.FillGradientTransSld.Name = "FillGradientTransSld";
            this.FillGradientTransSld.Size = new System.Drawing.Size(107, 45);
            this.FillGradientTransSld.TabIndex = 6;
            this.FillGradientTransSld.TickStyle = System.Windows.Forms.TickStyle.None;
            this.FillGradientTransSld.Scroll += new System.EventHandler(this.FillGradientTransSld_Scroll);
            // 
            // FillGradientTransLbl
            // 
            this.FillGradientTransLbl.AutoSize = true;
            this.FillGradientTransLbl.Location = new System.Drawing.Point(22, 133);
            this.FillGradientTransLbl.Name = "FillGradientTransLbl";
            this.FillGradientTransLbl.Size = new System.Drawing.Size(41, 12);
            this.FillGradientTransLbl.TabIndex = 5;
            this.FillGradientTransLbl.Text = "透明：";
            // 
            // GradientEndColorLbl
            // 
            this.GradientEndColorLbl.BackColor = System.Drawing.Color.Red;
            this.GradientEndColorLbl.Location = new System.Drawing.Point(195, 101);
            this.GradientEndColorLbl.Name = "GradientEndColorLbl";
            this.GradientEndColorLbl.Size = new System.Drawing.Size(40, 20);
            this.GradientEndColorLbl.TabIndex = 5;
            this.GradientEndColorLbl.Click += new System.EventHandler(this.GradientEndColorLbl_Click);
            // 
            // GradientStartColorLbl
            // 
            this.GradientStartColorLbl.BackColor = System.Drawing.Color.Blue;
            this.GradientStartColorLbl.Location = new System.Drawing.Point(21, 101);
            this.GradientStartColorLbl.Name = "GradientStartColorLbl";
            this.GradientStartColorLbl.Size = new System.Drawing.Size(40, 20);
            this.GradientStartColorLbl.TabIndex = 4;
            this.GradientStartColorLbl.Click += new System.EventHandler(this.GradientStartColorLbl_Click);
            // 
            // GradientDirectionCmb
            // 
            this.GradientDirectionCmb.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.GradientDirectionCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GradientDirectionCmb.FormattingEnabled = true;
            this.GradientDirectionCmb.IntegralHeight = false;
            this.GradientDirectionCmb.ItemHeight = 40;
            this.GradientDirectionCmb.Location = new System.Drawing.Point(69, 47);
            this.GradientDirectionCmb.Name = "GradientDirectionCmb";
            this.GradientDirectionCmb.Size = new System.Drawing.Size(66, 46);
            this.GradientDirectionCmb.TabIndex = 3;
            this.GradientDirectionCmb.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.GradientDirectionCmb_DrawItem);
            this.GradientDirectionCmb.SelectedIndexChanged += new System.EventHandler(this.GradientDirectionCmb_SelectedIndexChanged);
            // 
            // GradientTypeCmb
            // 
            this.GradientTypeCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GradientTypeCmb.FormattingEnabled = true;
            this.GradientTypeCmb.Location = new System.Drawing.Point(69, 21);
            this.GradientTypeCmb.Name = "GradientTypeCmb";
            this.GradientTypeCmb.Size = new System.Drawing.Size(121, 20);
            this.GradientTypeCmb.TabIndex = 2;
            this.GradientTypeCmb.SelectedIndexChanged += new System.EventHandler(this.GradientTypeCmb_SelectedIndexChanged);
            // 
            // GradientDirectionLbl
            // 
            this.GradientDirectionLbl.Location = new System.Drawing.Point(22, 50);
            this.GradientDirectionLbl.Name = "GradientDirectionLbl";
            this.GradientDirectionLbl.Size = new System.Drawing.Size(41, 43);
            this.GradientDirectionLbl.TabIndex = 1;
            this.GradientDirectionLbl.Text = "方向：";
            this.GradientDirectionLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GradientTypeLbl
            // 
            this.GradientTypeLbl.AutoSize = true;
            this.GradientTypeLbl.Location = new System.Drawing.Point(22, 24);
            this.GradientTypeLbl.Name = "GradientTypeLbl";
            this.GradientTypeLbl.Size = new System.Drawing.Size(41, 12);
            this.GradientTypeLbl.TabIndex = 0;
            this.GradientTypeLbl.Text = "類型：";
            // 
            // FillColorGrpBox
            // 
            this.FillColorGrpBox.Controls.Add(this.FillTransTxtBox);
            this.FillColorGrpBox.Controls.Add(this.FillTransSld);
            this.FillColorGrpBox.Controls.Add(this.FillColorBtn);
            this.FillColorGrpBox.Controls.Add(this.FillTransLbl);
            this.FillColorGrpBox.Controls.Add(this.FillColorLbl);
            this.FillColorGrpBox.Location = new System.Drawing.Point(19, 101);
            this.FillColorGrpBox.Name = "FillColorGrpBox";
            this.FillColorGrpBox.Size = new System.Drawing.Size(257, 94);
            this.FillColorGrpBox.TabIndex = 3;
            this.FillColorGrpBox.TabStop = false;
            this.FillColorGrpBox.Text = "填滿顏色";
            // 
            // FillTransTxtBox
            // 
            this.FillTransTxtBox.Location = new System.Drawing.Point(187, 47);
            this.FillTransTxtBox.Name = "FillTransTxtBox";
            this.FillTransTxtBox.ReadOnly = true;
            this.FillTransTxtBox.Size = new System.Drawing.Size(51, 22);
            this.FillTransTxtBox.TabIndex = 4;
            this.FillTransTxtBox.Text = "0%";
            // 
            // FillTransSld
            // 
            this.FillTransSld.BackColor = System.Drawing.Color.White;
            this.FillTransSld.Location = new System.Drawing.Point(69, 47);
            this.FillTransSld.Maximum = 100;
            this.FillTransSld.Name = "FillTransSld";
            this.FillTransSld.Size = new System.Drawing.Size(107, 45);
            this.FillTransSld.TabIndex = 3;
            this.FillTransSld.TickStyle = System.Windows.Forms.TickStyle.None;
            this.FillTransSld.Scroll += new System.EventHandler(this.FillTransSld_Scroll);
            // 
            // FillColorBtn
            // 
            this.FillColorBtn.Image = ((System.Drawing.Image)(resources.GetObject("FillColorBtn.Image")));
            this.FillColorBtn.Location = new System.Drawing.Point(69, 17);
            this.FillColorBtn.Name = "FillColorBtn";
            this.FillColorBtn.Size = new System.Drawing.Size(39, 24);
            this.FillColorBtn.TabIndex = 2;
            this.FillColorBtn.UseVisualStyleBackColor = true;
            this.FillColorBtn.Click += new System.EventHandler(this.FillColorBtn_Click);
            // 
            // FillTransLbl
            // 
            this.FillTransLbl.AutoSize = true;
            this.FillTransLbl.Location = new System.Drawing.Point(22, 51);
            this.FillTransLbl.Name = "FillTransLbl";
            this.FillTransLbl.Size = new System.Drawing.Size(41, 12);
            this.FillTransLbl.TabIndex = 1;
            this.FillTransLbl.Text = "透明：";
            // 
            // FillColorLbl
            // 
            this.FillColorLbl.AutoSize = true;
            this.FillColorLbl.Location = new System.Drawing.Point(22, 23);
            this.FillColorLbl.Name = "FillColorLbl";
            this.FillColorLbl.Size = new System.Drawing.Size(41, 12);
            this.FillColorLbl.TabIndex = 0;
            this.FillColorLbl.Text = "色彩：";
            // 
            // SolidRadBtn
            // 
            this.SolidRadBtn.AutoSize = true;
            this.SolidRadBtn.Location = new System.Drawing.Point(15, 55);
            this.SolidRadBtn.Name = "SolidRadBtn";
            this.SolidRadBtn.Size = new System.Drawing.Size(71, 16);
            this.SolidRadBtn.TabIndex = 2;
            this.SolidRadBtn.Text = "實心填滿";
            this.SolidRadBtn.UseVisualStyleBackColor = true;
            this.SolidRadBtn.Click += new System.EventHandler(this.SolidRadBtn_Click);
            // 
            // EmptyRadBtn
            // 
            this.EmptyRadBtn.AutoSize = true;
            this.EmptyRadBtn.Checked = true;
            this.EmptyRadBtn.Location = new System.Drawing.Point(15, 33);
            this.EmptyRadBtn.Name = "EmptyRadBtn";
            this.EmptyRadBtn.Size = new System.Drawing.Size(59, 16);
            this.EmptyRadBtn.TabIndex = 1;
            this.EmptyRadBtn.TabStop = true;
            this.EmptyRadBtn.Text = "無填滿";
            this.EmptyRadBtn.UseVisualStyleBackColor = true;
            this.EmptyRadBtn.Click += new System.EventHandler(this.EmptyRadBtn_Click);
            // 
            // FillLbl
            // 
            this.FillLbl.AutoSize = true;
            this.FillLbl.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FillLbl.Location = new System.Drawing.Point(12, 9);
            this.FillLbl.Name = "FillLbl";
            this.FillLbl.Size = new System.Drawing.Size(40, 16);
            this.FillLbl.TabIndex = 0;
            this.FillLbl.Text = "填滿";
            // 
            // ObjPropertyTabCtrl
            // 
            this.ObjPropertyTabCtrl.Controls.Add(this.FillTab);
            this.ObjPropertyTabCtrl.Controls.Add(this.BorderTab);
            this.ObjPropertyTabCtrl.Controls.Add(this.ImageTab);
            this.ObjPropertyTabCtrl.Controls.Add(this.MosaicTab);
            this.ObjPropertyTabCtrl.Controls.Add(this.VideoRatioTab);
            this.ObjPropertyTabCtrl.Controls.Add(this.TestingTab);
            this.ObjPropertyTabCtrl.Controls.Add(this.TextPaddingTab);
            this.ObjPropertyTabCtrl.Dock = System.Windows.Forms.DockStyle.Top;
            this.ObjPropertyTabCtrl.Location = new System.Drawing.Point(0, 0);
            this.ObjPropertyTabCtrl.Name = "ObjPropertyTabCtrl";
            this.ObjPropertyTabCtrl.SelectedIndex = 0;
            this.ObjPropertyTabCtrl.Size = new System.Drawing.Size(384, 390);
            this.ObjPropertyTabCtrl.TabIndex = 0;
            // 
            // ImageTab
            // 
            this.ImageTab.Controls.Add(this.ImageTransTxtBox);
            this.ImageTab.Controls.Add(this.ImageTransSld);
            this.ImageTab.Controls.Add(this.ImageTransLbl);
            this.ImageTab.Controls.Add(this.ImageRatioGrpBox);
            this.ImageTab.Location = new System.Drawing.Point(4, 22);
            this.ImageTab.Name = "ImageTab";
            this.ImageTab.Padding = new System.Windows.Forms.Padding(3);
            this.ImageTab.Size = new System.Drawing.Size(376, 364);
            this.ImageTab.TabIndex = 2;
            this.ImageTab.Text = "圖片";
            this.ImageTab.UseVisualStyleBackColor = true;
            // 
            // ImageTransTxtBox
            // 
            this.ImageTransTxtBox.Location = new System.Drawing.Point(196, 101);
            this.ImageTransTxtBox.Name = "ImageTransTxtBox";
            this.ImageTransTxtBox.ReadOnly = true;
            this.ImageTransTxtBox.Size = new System.Drawing.Size(51, 22);
            this.ImageTransTxtBox.TabIndex = 5;
            this.ImageTransTxtBox.Text = "0%";
            // 
            // ImageTransSld
            // 
            this.ImageTransSld.BackColor = System.Drawing.Color.White;
            this.ImageTransSld.Location = new System.Drawing.Point(77, 101);
            this.ImageTransSld.Maximum = 100;
            this.ImageTransSld.Name = "ImageTransSld";
            this.ImageTransSld.Size = new System.Drawing.Size(107, 45);
            this.ImageTransSld.TabIndex = 4;
            this.ImageTransSld.TickStyle = System.Windows.Forms.TickStyle.None;
            this.ImageTransSld.Scroll += new System.EventHandler(this.ImageTransSld_Scroll);
            // 
            // ImageTransLbl
            // 
            this.ImageTransLbl.AutoSize = true;
            this.ImageTransLbl.Location = new System.Drawing.Point(30, 104);
            this.ImageTransLbl.Name = "ImageTransLbl";
            this.ImageTransLbl.Size = new System.Drawing.Size(41, 12);
            this.ImageTransLbl.TabIndex = 0;
            this.ImageTransLbl.Text = "透明：";
            // 
            // ImageRatioGrpBox
            // 
            this.ImageRatioGrpBox.Controls.Add(this.ImageWidthRatioLbl);
            this.ImageRatioGrpBox.Controls.Add(this.ImageHeightRatioLbl);
            this.ImageRatioGrpBox.Controls.Add(this.ImageKeepRatiochkBox);
            this.ImageRatioGrpBox.Controls.Add(this.ImageHeightRatioUpDown);
            this.ImageRatioGrpBox.Controls.Add(this.ImageWidthRatioUpDown);
            this.ImageRatioGrpBox.Location = new System.Drawing.Point(8, 6);
            this.ImageRatioGrpBox.Name = "ImageRatioGrpBox";
            this.ImageRatioGrpBox.Size = new System.Drawing.Size(360, 89);
            this.ImageRatioGrpBox.TabIndex = 0;
            this.ImageRatioGrpBox.TabStop = false;
            this.ImageRatioGrpBox.Text = "縮放比例";
            // 
            // ImageWidthRatioLbl
            // 
            this.ImageWidthRatioLbl.AutoSize = true;
            this.ImageWidthRatioLbl.Location = new System.Drawing.Point(153, 23);
            this.ImageWidthRatioLbl.Name = "ImageWidthRatioLbl";
            this.ImageWidthRatioLbl.Size = new System.Drawing.Size(58, 12);
            this.ImageWidthRatioLbl.TabIndex = 4;
            this.ImageWidthRatioLbl.Text = "寬度(%)：";
            // 
            // ImageHeightRatioLbl
            // 
            this.ImageHeightRatioLbl.AutoSize = true;
            this.ImageHeightRatioLbl.Location = new System.Drawing.Point(6, 23);
            this.ImageHeightRatioLbl.Name = "ImageHeightRatioLbl";
            this.ImageHeightRatioLbl.Size = new System.Drawing.Size(58, 12);
            this.ImageHeightRatioLbl.TabIndex = 3;
            this.ImageHeightRatioLbl.Text = "高度(%)：";
            // 
            // ImageKeepRatiochkBox
            // 
            this.ImageKeepRatiochkBox.AutoSize = true;
            this.ImageKeepRatiochkBox.Checked = true;
            this.ImageKeepRatiochkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ImageKeepRatiochkBox.Location = new System.Drawing.Point(6, 58);
            this.ImageKeepRatiochkBox.Name = "ImageKeepRatiochkBox";
            this.ImageKeepRatiochkBox.Size = new System.Drawing.Size(84, 16);
            this.ImageKeepRatiochkBox.TabIndex = 2;
            this.ImageKeepRatiochkBox.Text = "鎖定長寬比";
            this.ImageKeepRatiochkBox.UseVisualStyleBackColor = true;
            // 
            // ImageHeightRatioUpDown
            // 
            this.ImageHeightRatioUpDown.Location = new System.Drawing.Point(70, 21);
            this.ImageHeightRatioUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.ImageHeightRatioUpDown.Name = "ImageHeightRatioUpDown";
            this.ImageHeightRatioUpDown.Size = new System.Drawing.Size(70, 22);
            this.ImageHeightRatioUpDown.TabIndex = 1;
            this.ImageHeightRatioUpDown.ValueChanged += new System.EventHandler(this.ImageHeightRatioUpDown_ValueChanged);
            // 
            // ImageWidthRatioUpDown
            // 
            this.ImageWidthRatioUpDown.Location = new System.Drawing.Point(217, 21);
            this.ImageWidthRatioUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.ImageWidthRatioUpDown.Name = "ImageWidthRatioUpDown";
            this.ImageWidthRatioUpDown.Size = new System.Drawing.Size(70, 22);
            this.ImageWidthRatioUpDown.TabIndex = 0;
            this.ImageWidthRatioUpDown.ValueChanged += new System.EventHandler(this.ImageWidthRatioUpDown_ValueChanged);
            // 
            // MosaicTab
            // 
            this.MosaicTab.Controls.Add(this.MosaicBlockWidthTxtBox);
            this.MosaicTab.Controls.Add(this.MosaicBlockWidthSld);
            this.MosaicTab.Controls.Add(this.MosaicBlockWidthbl);
            this.MosaicTab.Location = new System.Drawing.Point(4, 22);
            this.MosaicTab.Name = "MosaicTab";
            this.MosaicTab.Padding = new System.Windows.Forms.Padding(3);
            this.MosaicTab.Size = new System.Drawing.Size(376, 364);
            this.MosaicTab.TabIndex = 5;
            this.MosaicTab.Text = "馬賽克";
            this.MosaicTab.UseVisualStyleBackColor = true;
            // 
            // MosaicBlockWidthTxtBox
            // 
            this.MosaicBlockWidthTxtBox.Location = new System.Drawing.Point(192, 24);
            this.MosaicBlockWidthTxtBox.Name = "MosaicBlockWidthTxtBox";
            this.MosaicBlockWidthTxtBox.ReadOnly = true;
            this.MosaicBlockWidthTxtBox.Size = new System.Drawing.Size(51, 22);
            this.MosaicBlockWidthTxtBox.TabIndex = 8;
            this.MosaicBlockWidthTxtBox.Text = "8 px";
            // 
            // MosaicBlockWidthSld
            // 
            this.MosaicBlockWidthSld.BackColor = System.Drawing.Color.White;
            this.MosaicBlockWidthSld.Location = new System.Drawing.Point(73, 24);
            this.MosaicBlockWidthSld.Maximum = 100;
            this.MosaicBlockWidthSld.Minimum = 2;
            this.MosaicBlockWidthSld.Name = "MosaicBlockWidthSld";
            this.MosaicBlockWidthSld.Size = new System.Drawing.Size(107, 45);
            this.MosaicBlockWidthSld.TabIndex = 7;
            this.MosaicBlockWidthSld.TickStyle = System.Windows.Forms.TickStyle.None;
            this.MosaicBlockWidthSld.Value = 2;
            this.MosaicBlockWidthSld.Scroll += new System.EventHandler(this.MosaicBlockWidthSld_Scroll);
            // 
            // MosaicBlockWidthbl
            // 
            this.MosaicBlockWidthbl.AutoSize = true;
            this.MosaicBlockWidthbl.Location = new System.Drawing.Point(2, 27);
            this.MosaicBlockWidthbl.Name = "MosaicBlockWidthbl";
            this.MosaicBlockWidthbl.Size = new System.Drawing.Size(65, 12);
            this.MosaicBlockWidthbl.TabIndex = 6;
            this.MosaicBlockWidthbl.Text = "格狀大小：";
            // 
            // VideoRatioTab
            // 
            this.VideoRatioTab.Controls.Add(this.RatioGrpBox);
            this.VideoRatioTab.Location = new System.Drawing.Point(4, 22);
            this.VideoRatioTab.Name = "VideoRatioTab";
            this.VideoRatioTab.Padding = new System.Windows.Forms.Padding(3);
            this.VideoRatioTab.Size = new System.Drawing.Size(376, 364);
            this.VideoRatioTab.TabIndex = 3;
            this.VideoRatioTab.Text = "縮放比例";
            this.VideoRatioTab.UseVisualStyleBackColor = true;
            // 
            // RatioGrpBox
            // 
            this.RatioGrpBox.Controls.Add(this.WidthRatioLbl);
            this.RatioGrpBox.Controls.Add(this.HeightRatioLbl);
            this.RatioGrpBox.Controls.Add(this.KeepRatiochkBox);
            this.RatioGrpBox.Controls.Add(this.HeightRatioUpDown);
            this.RatioGrpBox.Controls.Add(this.WidthRatioUpDown);
            this.RatioGrpBox.Location = new System.Drawing.Point(8, 6);
            this.RatioGrpBox.Name = "RatioGrpBox";
            this.RatioGrpBox.Size = new System.Drawing.Size(360, 89);
            this.RatioGrpBox.TabIndex = 0;
            this.RatioGrpBox.TabStop = false;
            this.RatioGrpBox.Text = "縮放比例";
            // 
            // WidthRatioLbl
            // 
            this.WidthRatioLbl.AutoSize = true;
            this.WidthRatioLbl.Location = new System.Drawing.Point(153, 23);
            this.WidthRatioLbl.Name = "WidthRatioLbl";
            this.WidthRatioLbl.Size = new System.Drawing.Size(58, 12);
            this.WidthRatioLbl.TabIndex = 4;
            this.WidthRatioLbl.Text = "寬度(%)：";
            // 
            // HeightRatioLbl
            // 
            this.HeightRatioLbl.AutoSize = true;
            this.HeightRatioLbl.Location = new System.Drawing.Point(6, 23);
            this.HeightRatioLbl.Name = "HeightRatioLbl";
            this.HeightRatioLbl.Size = new System.Drawing.Size(58, 12);
            this.HeightRatioLbl.TabIndex = 3;
            this.HeightRatioLbl.Text = "高度(%)：";
            // 
            // KeepRatiochkBox
            // 
            this.KeepRatiochkBox.AutoSize = true;
            this.KeepRatiochkBox.Checked = true;
            this.KeepRatiochkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.KeepRatiochkBox.Location = new System.Drawing.Point(6, 58);
            this.KeepRatiochkBox.Name = "KeepRatiochkBox";
            this.KeepRatiochkBox.Size = new System.Drawing.Size(84, 16);
            this.KeepRatiochkBox.TabIndex = 2;
            this.KeepRatiochkBox.Text = "鎖定長寬比";
            this.KeepRatiochkBox.UseVisualStyleBackColor = true;
            // 
            // HeightRatioUpDown
            // 
            this.HeightRatioUpDown.Location = new System.Drawing.Point(70, 21);
            this.HeightRatioUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.HeightRatioUpDown.Name = "HeightRatioUpDown";
            this.HeightRatioUpDown.Size = new System.Drawing.Size(70, 22);
            this.HeightRatioUpDown.TabIndex = 1;
            this.HeightRatioUpDown.ValueChanged += new System.EventHandler(this.HeightRatioUpDown_ValueChanged);
            // 
            // WidthRatioUpDown
            // 
            this.WidthRatioUpDown.Location = new System.Drawing.Point(217, 21);
            this.WidthRatioUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.WidthRatioUpDown.Name = "WidthRatioUpDown";
            this.WidthRatioUpDown.Size = new System.Drawing.Size(70, 22);
            this.WidthRatioUpDown.TabIndex = 0;
            this.WidthRatioUpDown.ValueChanged += new System.EventHandler(this.WidthRatioUpDown_ValueChanged);
            // 
            // TestingTab
            // 
            this.TestingTab.Controls.Add(this.rotateUpDown);
            this.TestingTab.Controls.Add(this.ClockWiseBtn);
            this.TestingTab.Controls.Add(this.CounterClockWiseBtn);
            this.TestingTab.Location = new System.Drawing.Point(4, 22);
            this.TestingTab.Name = "TestingTab";
            this.TestingTab.Padding = new System.Windows.Forms.Padding(3);
            this.TestingTab.Size = new System.Drawing.Size(376, 364);
            this.TestingTab.TabIndex = 4;
            this.TestingTab.Text = "測試用";
            this.TestingTab.UseVisualStyleBackColor = true;
            // 
            // rotateUpDown
            // 
            this.rotateUpDown.Location = new System.Drawing.Point(112, 52);
            this.rotateUpDown.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.rotateUpDown.Name = "rotateUpDown";
            this.rotateUpDown.Size = new System.Drawing.Size(120, 22);
            this.rotateUpDown.TabIndex = 2;
            this.rotateUpDown.ValueChanged += new System.EventHandler(this.rotateUpDown_ValueChanged);
            // 
            // ClockWiseBtn
            // 
            this.ClockWiseBtn.AutoSize = true;
            this.ClockWiseBtn.Location = new System.Drawing.Point(26, 58);
            this.ClockWiseBtn.Name = "ClockWiseBtn";
            this.ClockWiseBtn.Size = new System.Drawing.Size(47, 16);
            this.ClockWiseBtn.TabIndex = 1;
            this.ClockWiseBtn.Text = "左轉";
            this.ClockWiseBtn.UseVisualStyleBackColor = true;
            this.ClockWiseBtn.Click += new System.EventHandler(this.ClockWiseBtn_Click);
            // 
            // CounterClockWiseBtn
            // 
            this.CounterClockWiseBtn.AutoSize = true;
            this.CounterClockWiseBtn.Checked = true;
            this.CounterClockWiseBtn.Location = new System.Drawing.Point(26, 36);
            this.CounterClockWiseBtn.Name = "CounterClockWiseBtn";
            this.CounterClockWiseBtn.Size = new System.Drawing.Size(47, 16);
            this.CounterClockWiseBtn.TabIndex = 0;
            this.CounterClockWiseBtn.TabStop = true;
            this.CounterClockWiseBtn.Text = "右轉";
            this.CounterClockWiseBtn.UseVisualStyleBackColor = true;
            this.CounterClockWiseBtn.Click += new System.EventHandler(this.CounterClockWiseBtn_Click);
            // 
            // TextPaddingTab
            // 
            this.TextPaddingTab.Controls.Add(this.PaddingGrpBox);
            this.TextPaddingTab.Location = new System.Drawing.Point(4, 22);
            this.TextPaddingTab.Name = "TextPaddingTab";
            this.TextPaddingTab.Padding = new System.Windows.Forms.Padding(3);
            this.TextPaddingTab.Size = new System.Drawing.Size(376, 364);
            this.TextPaddingTab.TabIndex = 6;
            this.TextPaddingTab.Text = "文字內縮";
            this.TextPaddingTab.UseVisualStyleBackColor = true;
            // 
            // PaddingGrpBox
            // 
            this.PaddingGrpBox.Controls.Add(this.BottomPaddingLbl);
            this.PaddingGrpBox.Controls.Add(this.TopPaddingLbl);
            this.PaddingGrpBox.Controls.Add(this.RightPaddingLbl);
            this.PaddingGrpBox.Controls.Add(this.LeftPaddingLbl);
            this.PaddingGrpBox.Controls.Add(this.BottomPaddingUpDown);
            this.PaddingGrpBox.Controls.Add(this.RightPaddingUpDown);
            this.PaddingGrpBox.Controls.Add(this.TopPaddingUpDown);
            this.PaddingGrpBox.Controls.Add(this.LeftPaddingUpDown);
            this.PaddingGrpBox.Location = new System.Drawing.Point(8, 6);
            this.PaddingGrpBox.Name = "PaddingGrpBox";
            this.PaddingGrpBox.Size = new System.Drawing.Size(360, 90);
            this.PaddingGrpBox.TabIndex = 0;
            this.PaddingGrpBox.TabStop = false;
            this.PaddingGrpBox.Text = "內邊界";
            // 
            // BottomPaddingLbl
            // 
            this.BottomPaddingLbl.Location = new System.Drawing.Point(128, 49);
            this.BottomPaddingLbl.Name = "BottomPaddingLbl";
            this.BottomPaddingLbl.Size = new System.Drawing.Size(45, 22);
            this.BottomPaddingLbl.TabIndex = 6;
            this.BottomPaddingLbl.Text = "Bottom:";
            this.BottomPaddingLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TopPaddingLbl
            // 
            this.TopPaddingLbl.Location = new System.Drawing.Point(128, 21);
            this.TopPaddingLbl.Name = "TopPaddingLbl";
            this.TopPaddingLbl.Size = new System.Drawing.Size(45, 22);
            this.TopPaddingLbl.TabIndex = 5;
            this.TopPaddingLbl.Text = "Top:";
            this.TopPaddingLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // RightPaddingLbl
            // 
            this.RightPaddingLbl.Location = new System.Drawing.Point(6, 49);
            this.RightPaddingLbl.Name = "RightPaddingLbl";
            this.RightPaddingLbl.Size = new System.Drawing.Size(40, 22);
            this.RightPaddingLbl.TabIndex = 4;
            this.RightPaddingLbl.Text = "Right:";
            this.RightPaddingLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LeftPaddingLbl
            // 
            this.LeftPaddingLbl.Location = new System.Drawing.Point(6, 21);
            this.LeftPaddingLbl.Name = "LeftPaddingLbl";
            this.LeftPaddingLbl.Size = new System.Drawing.Size(40, 22);
            this.LeftPaddingLbl.TabIndex = 1;
            this.LeftPaddingLbl.Text = "Left:";
            this.LeftPaddingLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BottomPaddingUpDown
            // 
            this.BottomPaddingUpDown.Location = new System.Drawing.Point(179, 49);
            this.BottomPaddingUpDown.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.BottomPaddingUpDown.Name = "BottomPaddingUpDown";
            this.BottomPaddingUpDown.Size = new System.Drawing.Size(70, 22);
            this.BottomPaddingUpDown.TabIndex = 3;
            this.BottomPaddingUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.BottomPaddingUpDown.ValueChanged += new System.EventHandler(this.BottomPaddingUpDown_ValueChanged);
            // 
            // RightPaddingUpDown
            // 
            this.RightPaddingUpDown.Location = new System.Drawing.Point(52, 49);
            this.RightPaddingUpDown.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.RightPaddingUpDown.Name = "RightPaddingUpDown";
            this.RightPaddingUpDown.Size = new System.Drawing.Size(70, 22);
            this.RightPaddingUpDown.TabIndex = 2;
            this.RightPaddingUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.RightPaddingUpDown.ValueChanged += new System.EventHandler(this.RightPaddingUpDown_ValueChanged);
            // 
            // TopPaddingUpDown
            // 
            this.TopPaddingUpDown.Location = new System.Drawing.Point(179, 21);
            this.TopPaddingUpDown.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.TopPaddingUpDown.Name = "TopPaddingUpDown";
            this.TopPaddingUpDown.Size = new System.Drawing.Size(70, 22);
            this.TopPaddingUpDown.TabIndex = 1;
            this.TopPaddingUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TopPaddingUpDown.ValueChanged += new System.EventHandler(this.TopPaddingUpDown_ValueChanged);
            // 
            // LeftPaddingUpDown
            // 
            this.LeftPaddingUpDown.Location = new System.Drawing.Point(52, 21);
            this.LeftPaddingUpDown.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.LeftPaddingUpDown.Name = "LeftPaddingUpDown";
            this.LeftPaddingUpDown.Size = new System.Drawing.Size(70, 22);
            this.LeftPaddingUpDown.TabIndex = 0;
            this.LeftPaddingUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.LeftPaddingUpDown.ValueChanged += new System.EventHandler(this.LeftPaddingUpDown_ValueChanged);
            // 
            // FrmNoteProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ExitBtn;
            this.ClientSize = new System.Drawing.Size(384, 428);
            this.Controls.Add(this.ExitBtn);
            this.Controls.Add(this.ObjPropertyTabCtrl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmNoteProperty";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "物件格式";
            this.Load += new System.EventHandler(this.FrmNoteProperty_Load);
            this.BorderTab.ResumeLayout(false);
            this.BorderTab.PerformLayout();
            this.ArrowStyleGrpBox.ResumeLayout(false);
            this.BorderStyleGrpBox.ResumeLayout(false);
            this.BorderStyleGrpBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BorderWidthUpDown)).EndInit();
            this.BorderColorGrpBox.ResumeLayout(false);
            this.BorderColorGrpBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BorderTransSld)).EndInit();
            this.FillTab.ResumeLayout(false);
            this.FillTab.PerformLayout();
            this.FillGradientGrpBox.ResumeLayout(false);
            this.FillGradientGrpBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FillGradientTransSld)).EndInit();
            this.FillColorGrpBox.ResumeLayout(false);
            this.FillColorGrpBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FillTransSld)).EndInit();
            this.ObjPropertyTabCtrl.ResumeLayout(false);
            this.ImageTab.ResumeLayout(false);
            this.ImageTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImageTransSld)).EndInit();
            this.ImageRatioGrpBox.ResumeLayout(false);
            this.ImageRatioGrpBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImageHeightRatioUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImageWidthRatioUpDown)).EndInit();
            this.MosaicTab.ResumeLayout(false);
            this.MosaicTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MosaicBlockWidthSld)).EndInit();
            this.VideoRatioTab.ResumeLayout(false);
            this.RatioGrpBox.ResumeLayout(false);
            this.RatioGrpBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HeightRatioUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WidthRatioUpDown)).EndInit();
            this.TestingTab.ResumeLayout(false);
            this.TestingTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rotateUpDown)).EndInit();
            this.TextPaddingTab.ResumeLayout(false);
            this.PaddingGrpBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BottomPaddingUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightPaddingUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopPaddingUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaddingUpDown)).EndInit();
            this.ResumeLayout(false);

        } 

        #endregion

        #region UserControl Variables
        
        /// <summary>
        /// The canvas control; every handler that changes the note calls Invalidate on it so the
        /// change shows at once.
        /// </summary>
        UserControl m_pParent = null;
        /// <summary>
        /// The note being edited; handlers test its runtime type with "as" and cast it before
        /// writing fields directly, so there is no apply or undo step.
        /// </summary>
        CNoteObject m_curEditNote = null;
        /// <summary>
        /// Position index passed to GetObjPosition, ModifyPosition and ModifyDegree for notes that
        /// hold several positions.
        /// </summary>
        int m_nCurPos = 0;
        /// <summary>
        /// Tab index to select after Load has removed the tabs that do not fit; a negative value
        /// keeps the default selection.
        /// </summary>
        int m_nDefaultTab = -1;
        /// <summary>
        /// While true, the guarded handlers return at once, so values that Load or the sync code
        /// write into controls are not written back to the note.
        /// </summary>
        bool m_bInitialUIValue = false; // 初始UI值被設定後才可以動態修改物件值
        /// <summary>
        /// The one open colour picker; each button click creates a new one, and its FormClosed
        /// handler reads the colour, disposes it and sets this back to null.
        /// </summary>
        PowerPointColorPickerDropDown m_PPTColorPickerDropDown = null;
        
        #endregion

        /// <summary>
        /// 建構式。
        /// </summary>
        public FrmNoteProperty(UserControl pParent, CNoteObject curEditNote, int nCurPos, int nDefaultTab = -1)
        {
            // Must run first, since InitialText and the following lines use the controls it
            // creates.
            InitializeComponent();
            
            m_pParent = pParent;
            m_curEditNote = curEditNote;
            m_nCurPos = nCurPos;
            m_nDefaultTab = nDefaultTab;
            m_bInitialUIValue = false;

            // Replaces the designer texts with localized strings and fills the cap and dash lists
            // before Load picks items from them.
            InitialText();
            // Puts the gradient group exactly over the solid colour group so switching the fill
            // radio buttons just swaps which one is visible.
            FillGradientGrpBox.Location = FillColorGrpBox.Location;

            m_PPTColorPickerDropDown = null;
        }

        /// <summary>
        /// 初始化表單文字項目。
        /// </summary>
        private void InitialText()
        {
            // The title comes from the NoteEditor section; FrmNoteProperty_Load changes it again
            // for image notes.
            this.Text = Lang.GetResource("NoteEditor", "ObjPropertyItem", "");

            ExitBtn.Text = Lang.GetResource(this.Name, "ExitBtn", "");
            BorderTab.Text = Lang.GetResource(this.Name, "BorderTab", "");
            BorderColorGrpBox.Text = Lang.GetResource(this.Name, "BorderColorGrpBox", "");
            BorderTransLbl.Text = Lang.GetResource(this.Name, "BorderTransLbl", "");
            BorderColorLbl.Text = Lang.GetResource(this.Name, "BorderColorLbl", "");
            SolidBorderRadBtn.Text = Lang.GetResource(this.Name, "SolidBorderRadBtn", "");
            NoBorderRadBtn.Text = Lang.GetResource(this.Name, "NoBorderRadBtn", "");
            BorderLbl.Text = Lang.GetResource(this.Name, "BorderLbl", "");

            FillTab.Text = Lang.GetResource(this.Name, "FillTab", "");
            FillColorGrpBox.Text = Lang.GetResource(this.Name, "FillColorGrpBox", "");
            FillTransLbl.Text = Lang.GetResource(this.Name, "FillTransLbl", "");
            // The gradient group and its transparency label reuse the solid fill keys, so both
            // fill groups show the same captions.
            FillGradientGrpBox.Text = Lang.GetResource(this.Name, "FillColorGrpBox", "");
            FillGradientTransLbl.Text = Lang.GetResource(this.Name, "FillTransLbl", "");
            FillColorLbl.Text = Lang.GetResource(this.Name, "FillColorLbl", "");
            GradientRadBtn.Text = Lang.GetResource(this.Name, "GradientRadBtn", "");
            GradientTypeLbl.Text = Lang.GetResource(this.Name, "GradientTypeLbl", "");
            SolidRadBtn.Text = Lang.GetResource(this.Name, "SolidRadBtn", "");
            EmptyRadBtn.Text = Lang.GetResource(this.Name, "EmptyRadBtn", "");
            FillLbl.Text = Lang.GetResource(this.Name, "FillLbl", "");

            BorderStyleGrpBox.Text = Lang.GetResource(this.Name, "BorderStyleGrpBox", "");
            BorderWidthLbl.Text = Lang.GetResource(this.Name, "BorderWidthLbl", "");

            ArrowStyleGrpBox.Text = Lang.GetResource(this.Name, "ArrowStyleGrpBox", "");
            EndCapLbl.Text = Lang.GetResource(this.Name, "EndCapLbl", "");
            StartCapLbl.Text = Lang.GetResource(this.Name, "StartCapLbl", "");

            ImageTab.Text = Lang.GetResource(this.Name, "ImageTab", "");
            ImageTransLbl.Text = Lang.GetResource(this.Name, "ImageTransLbl", "");
            ImageRatioGrpBox.Text = Lang.GetResource(this.Name, "RatioGrpBox", "");
            ImageKeepRatiochkBox.Text = Lang.GetResource(this.Name, "KeepRatiochkBox", "");
            ImageWidthRatioLbl.Text = Lang.GetResource(this.Name, "WidthRatioLbl", "");
            ImageHeightRatioLbl.Text = Lang.GetResource(this.Name, "HeightRatioLbl", "");

            VideoRatioTab.Text = Lang.GetResource(this.Name, "VideoRatioTab", "");
            RatioGrpBox.Text = Lang.GetResource(this.Name, "RatioGrpBox", "");
            KeepRatiochkBox.Text = Lang.GetResource(this.Name, "KeepRatiochkBox", "");
            WidthRatioLbl.Text = Lang.GetResource(this.Name, "WidthRatioLbl", "");
            HeightRatioLbl.Text = Lang.GetResource(this.Name, "HeightRatioLbl", "");

            PaddingGrpBox.Text = Lang.GetResource(this.Name, "PaddingGrpBox", "");
            LeftPaddingLbl.Text = Lang.GetResource(this.Name, "LeftPaddingLbl", "");
            RightPaddingLbl.Text = Lang.GetResource(this.Name, "RightPaddingLbl", "");
            TopPaddingLbl.Text = Lang.GetResource(this.Name, "TopPaddingLbl", "");
            BottomPaddingLbl.Text = Lang.GetResource(this.Name, "BottomPaddingLbl", "");
            TextPaddingTab.Text = Lang.GetResource(this.Name, "TextPaddingTab", "");

            DashTypeLbl.Text = Lang.GetResource(this.Name, "DashTypeLbl", "");
            GradientDirectionLbl.Text = Lang.GetResource(this.Name, "GradientDirectionLbl", "");

            // The order of these four entries is used as the TypeOfPenCap value: Load sets
            // SelectedIndex from the cap, and the draw and selection handlers cast the index back,
            // so the list must keep the enum's order.
            List<string> strNoteCapItems = new List<string>();
            strNoteCapItems.Add(Lang.GetResource(this.Name, "NoArrow", ""));
            strNoteCapItems.Add(Lang.GetResource(this.Name, "Arrow", ""));
            strNoteCapItems.Add(Lang.GetResource(this.Name, "OpenArrow", ""));
            strNoteCapItems.Add(Lang.GetResource(this.Name, "OvalArrow", ""));

            // Both cap lists get identical items, so one index means the same cap at either end.
            foreach (string strCapItem in strNoteCapItems)
            {
                StartCapCmb.Items.Add(strCapItem);
                EndCapCmb.Items.Add(strCapItem);
            }

            // Adds one entry for each of the five NotePenDashType values from 0 to 4, using each
            // enum name as the resource key, so item index equals the enum value.
            for (int nType = 0; nType < 5; nType++) // NotePenDashType
            {
                DashTypeCmb.Items.Add(Lang.GetResource(this.Name, ((NotePenDashType)nType).ToString(), ""));
            }
        }

        /// <summary>
        /// 初始化色彩漸層方向下拉選單。
        /// </summary>
        private void InitialGradientDirectionCmb()
        {
            // Empties the list first, so a type change never leaves old directions behind; a note
            // with no gradient type ends up with an empty list.
            GradientDirectionCmb.Items.Clear();

            // Only shapes have gradients; for any other note the list just stays empty.
            if (m_curEditNote as CNoteShape != null)
            {
                CNoteShape curEditNote = (CNoteShape)m_curEditNote;

                switch (curEditNote.m_gtGradientType)
                {
                    case GradientType.Linear:
                        // Linear gradients offer eight directions, with the index cast to
                        // LineadGradientDirection both here and in GradientDirectionCmb_DrawItem.
                        for (int nType = 0; nType < 8; nType++)
                        {
                            GradientDirectionCmb.Items.Add(Lang.GetResource(this.Name, ((LineadGradientDirection)nType).ToString(), ""));
                        }
                        break;
                    case GradientType.Radius:
                        // Radius gradients offer five directions, with the index cast to
                        // RadiusGradientDirection.
                        for (int nType = 0; nType < 5; nType++)
                        {
                            GradientDirectionCmb.Items.Add(Lang.GetResource(this.Name, ((RadiusGradientDirection)nType).ToString(), ""));
                        }
                        break;
                }

                // The stored direction is selected only if it falls within the new list; otherwise
                // nothing is selected. When m_bInitialUIValue is false, this selection goes
                // through GradientDirectionCmb_SelectedIndexChanged, which writes the index back
                // and repaints the canvas.
                if (curEditNote.m_nGradientDirection < GradientDirectionCmb.Items.Count)
                    GradientDirectionCmb.SelectedIndex = curEditNote.m_nGradientDirection;
            }
        }

        /// <summary>
        /// 顯示表單時觸發。
        /// </summary>
        private void FrmNoteProperty_Load(object sender, EventArgs e)
        {
            // Turns on suppression so the guarded handlers that fire while controls are filled
            // below do not write back into the note.
            m_bInitialUIValue = true;

            if (m_curEditNote as CNoteShape != null)
            {
                CNoteShape curEditNote = (CNoteShape)m_curEditNote;

                // Shapes keep the fill, border and text padding tabs.
                ObjPropertyTabCtrl.TabPages.Remove(ImageTab);
                ObjPropertyTabCtrl.TabPages.Remove(MosaicTab);
                ObjPropertyTabCtrl.TabPages.Remove(TestingTab);
                ObjPropertyTabCtrl.TabPages.Remove(VideoRatioTab);
                // Setting one radio button checks it and clears the others in FillTab; if the
                // shape has no fill, both stay false and the designer's checked EmptyRadBtn
                // remains selected.
                SolidRadBtn.Checked = (curEditNote.m_bFillBackground && (curEditNote.m_gtGradientType == GradientType.None));
                GradientRadBtn.Checked = (curEditNote.m_bFillBackground && (curEditNote.m_gtGradientType != GradientType.None));
                FillColorGrpBox.Visible = SolidRadBtn.Checked;
                // Both transparency sliders show the alpha of the background colour;
                // SetBKColorTrans later writes one alpha to both gradient colours.
                FillTransSld.Value = Global.AlphaToTransparent(((CNoteShape)m_curEditNote).m_clrBKColor.A);
                FillTransTxtBox.Text = FillTransSld.Value.ToString() + "%";
                FillGradientTransSld.Value = Global.AlphaToTransparent(((CNoteShape)m_curEditNote).m_clrBKColor.A);
                FillGradientTransTxtBox.Text = FillGradientTransSld.Value.ToString() + "%";
                FillGradientGrpBox.Visible = GradientRadBtn.Checked;
                GradientStartColorLbl.BackColor = curEditNote.m_clrBKColor;
                GradientEndColorLbl.BackColor = curEditNote.m_clrGradientEnd;

                // Adds the names of GradientType values 1 and 2, so combo index = GradientType -
                // 1: a stored type of 2 selects index 1.
                for (int nType = 1; nType < 3; nType++) // GradientType 1~2
                    GradientTypeCmb.Items.Add(Lang.GetResource(this.Name, ((GradientType)nType).ToString(), ""));

                if (curEditNote.m_gtGradientType == GradientType.None)
                {
                    // A shape without a gradient still gets the first entry selected, so
                    // GradientRadBtn_Click has a type to start from.
                    GradientTypeCmb.SelectedIndex = 0;
                }
                else
                {
                    GradientTypeCmb.SelectedIndex = (int)curEditNote.m_gtGradientType - 1;
                }

                // Must come after the gradient type is known, since the direction list depends on
                // it.
                InitialGradientDirectionCmb();

                // A width of 0 means no border, so the border groups are shown only for a positive
                // width.
                SolidBorderRadBtn.Checked = (curEditNote.m_nBorderWidth > 0);
                BorderColorGrpBox.Visible = SolidBorderRadBtn.Checked;
                BorderStyleGrpBox.Visible = SolidBorderRadBtn.Checked;
                BorderTransSld.Value = Global.AlphaToTransparent(curEditNote.m_clrBorderColor.A);
                BorderTransTxtBox.Text = BorderTransSld.Value.ToString() + "%";
                // With no border the width box keeps its designer default of 12 and the width
                // stays 0 until SolidBorderRadBtn_Click sets a width.
                if (curEditNote.m_nBorderWidth > 0)
                {
                    BorderWidthUpDown.Value = Convert.ToDecimal(curEditNote.m_nBorderWidth);
                }
                // The dash type is stored as the enum value, which matches the item index added in
                // InitialText.
                DashTypeCmb.SelectedIndex = (int)curEditNote.m_BorderDashType;

                UpdateFillColorBtnImage();
                UpdateBorderColorBtnImage();
                // Padding values outside -100 through 100 make the NumericUpDown Value setter
                // throw ArgumentOutOfRangeException. These ValueChanged handlers do not check the
                // flag, so each one writes the value just read back to the note.
                LeftPaddingUpDown.Value = (decimal)curEditNote.m_ntNoteText.m_rcPadding.left;
                RightPaddingUpDown.Value = (decimal)curEditNote.m_ntNoteText.m_rcPadding.right;
                TopPaddingUpDown.Value = (decimal)curEditNote.m_ntNoteText.m_rcPadding.top;
                BottomPaddingUpDown.Value = (decimal)curEditNote.m_ntNoteText.m_rcPadding.bottom;
            }

            if (m_curEditNote as CNoteLine != null)
            {
                // A line keeps only the border tab, which is also where its caps are edited.
                ObjPropertyTabCtrl.TabPages.Remove(FillTab);
                ObjPropertyTabCtrl.TabPages.Remove(ImageTab);
                ObjPropertyTabCtrl.TabPages.Remove(MosaicTab);
                ObjPropertyTabCtrl.TabPages.Remove(TestingTab);
                ObjPropertyTabCtrl.TabPages.Remove(VideoRatioTab);
                ObjPropertyTabCtrl.TabPages.Remove(TextPaddingTab);

                CNoteLine curEditNote = (CNoteLine)m_curEditNote;

                // A line cannot be borderless, so "no border" is disabled and solid is forced.
                NoBorderRadBtn.Enabled = false;
                SolidBorderRadBtn.Checked = true;
                BorderTransSld.Value = Global.AlphaToTransparent(curEditNote.m_clrPenColor.A);
                BorderTransTxtBox.Text = BorderTransSld.Value.ToString() + "%";
                // The pen width must fit the width box's range of 1 through 100, or the setter
                // throws.
                BorderWidthUpDown.Value = Convert.ToDecimal(curEditNote.m_nPenWidth);
                DashTypeCmb.SelectedIndex = (int)curEditNote.m_nDashType;

                // Cap enums map one-to-one onto the list order built in InitialText.
                StartCapCmb.SelectedIndex = (int)curEditNote.m_penStartCap;
                EndCapCmb.SelectedIndex = (int)curEditNote.m_penEndCap;

                ArrowStyleGrpBox.Visible = true;

                UpdateBorderColorBtnImage();
            }

            // Image notes keep the border and image tabs and get their own window title.
            if (m_curEditNote as CNoteImage != null)
            {
                this.Text = Lang.GetResource("NoteEditor", "ImageProperty", "");

                ObjPropertyTabCtrl.TabPages.Remove(FillTab);
                ObjPropertyTabCtrl.TabPages.Remove(MosaicTab);
                ObjPropertyTabCtrl.TabPages.Remove(TestingTab);
                ObjPropertyTabCtrl.TabPages.Remove(VideoRatioTab);
                ObjPropertyTabCtrl.TabPages.Remove(TextPaddingTab);
                // The image's own alpha, separate from its border colour's alpha, drives the image
                // transparency slider.
                ImageTransSld.Value = Global.AlphaToTransparent(((CNoteImage)m_curEditNote).m_nAlpha);
                ImageTransTxtBox.Text = ImageTransSld.Value.ToString() + "%";

                SolidBorderRadBtn.Checked = (((CNoteImage)m_curEditNote).m_nBorderWidth > 0);
                BorderColorGrpBox.Visible = SolidBorderRadBtn.Checked;
                BorderStyleGrpBox.Visible = SolidBorderRadBtn.Checked;
                BorderTransSld.Value = Global.AlphaToTransparent(((CNoteImage)m_curEditNote).m_clrBorderColor.A);
                BorderTransTxtBox.Text = BorderTransSld.Value.ToString() + "%";
                if (((CNoteImage)m_curEditNote).m_nBorderWidth > 0)
                {
                    BorderWidthUpDown.Value = Convert.ToDecimal(((CNoteImage)m_curEditNote).m_nBorderWidth);
                }
                DashTypeCmb.SelectedIndex = (int)((CNoteImage)m_curEditNote).m_BorderDashType;

                // The percentages compare the note's rectangle to the source bitmap, rounded half
                // up: a 200 px bitmap shown 300 px wide gives floor(150 + 0.5) = 150.
                int nWidth = ((CNoteImage)m_curEditNote).m_bmpSrc.Width;
                int nHeight = ((CNoteImage)m_curEditNote).m_bmpSrc.Height;
                ImageWidthRatioUpDown.Value = Convert.ToDecimal(Math.Floor(100.0f * (m_curEditNote.m_rcRect.right - m_curEditNote.m_rcRect.left) / nWidth + 0.5f));
                ImageHeightRatioUpDown.Value = Convert.ToDecimal(Math.Floor(100.0f * (m_curEditNote.m_rcRect.bottom - m_curEditNote.m_rcRect.top) / nHeight + 0.5f));

                UpdateBorderColorBtnImage();
            }

            // All four types are then read as CNoteMultiPos; the casts below throw if one of them
            // does not derive from it.
            if (m_curEditNote as CNoteTeacher != null ||
                m_curEditNote as CNoteVideo != null ||
                m_curEditNote as CNoteVideoPlayer != null ||
                m_curEditNote as CNoteFsPlayer != null)
            {
                ObjPropertyTabCtrl.TabPages.Remove(FillTab);
                ObjPropertyTabCtrl.TabPages.Remove(ImageTab);
                ObjPropertyTabCtrl.TabPages.Remove(MosaicTab);
                ObjPropertyTabCtrl.TabPages.Remove(TestingTab);
                ObjPropertyTabCtrl.TabPages.Remove(TextPaddingTab);
                // Border settings are read the same way as for shapes, but through the
                // CNoteMultiPos fields.
                SolidBorderRadBtn.Checked = (((CNoteMultiPos)m_curEditNote).m_nBorderWidth > 0);
                BorderColorGrpBox.Visible = SolidBorderRadBtn.Checked;
                BorderStyleGrpBox.Visible = SolidBorderRadBtn.Checked;
                BorderTransSld.Value = Global.AlphaToTransparent(((CNoteMultiPos)m_curEditNote).m_clrBorderColor.A);
                BorderTransTxtBox.Text = BorderTransSld.Value.ToString() + "%";
                if (((CNoteMultiPos)m_curEditNote).m_nBorderWidth > 0)
                {
                    BorderWidthUpDown.Value = Convert.ToDecimal(((CNoteMultiPos)m_curEditNote).m_nBorderWidth);
                }
                DashTypeCmb.SelectedIndex = (int)((CNoteMultiPos)m_curEditNote).m_BorderDashType;

                int nWidth = 0;
                int nHeight = 0;
                // The source size comes back through the ref arguments; the current scale is
                // measured on the position at m_nCurPos, not on m_rcRect.
                m_curEditNote.GetSourceSize(ref nWidth, ref nHeight);
                Area area = m_curEditNote.GetObjPosition(m_nCurPos);
                // Example: a 640 px source shown 320 px wide at this position gives floor(50 +
                // 0.5) = 50 percent.
                WidthRatioUpDown.Value = Convert.ToDecimal(Math.Floor(100.0f * (area.right - area.left) / nWidth + 0.5f));
                HeightRatioUpDown.Value = Convert.ToDecimal(Math.Floor(100.0f * (area.bottom - area.top) / nHeight + 0.5f));

                if (m_curEditNote as CNoteFsPlayer != null)
                {
                    // The FS player gets smaller limits based on its source size using integer
                    // division: with a 640 x 480 source, width may reach 192000 / 640 = 300 and
                    // height 108000 / 480 = 225.
                    WidthRatioUpDown.Maximum = 192000 / nWidth;
                    HeightRatioUpDown.Maximum = 108000 / nHeight;
                }

                UpdateBorderColorBtnImage();
            }

            // From here on, control changes count as user edits.
            m_bInitialUIValue = false;

            // The index counts the tab pages left after the removals above, but before the text
            // box and mosaic removals below.
            if (m_nDefaultTab >= 0)
            {
                ObjPropertyTabCtrl.SelectTab(m_nDefaultTab);
            }

            // Text box notes drop the two scaling tabs as well; this runs after the default tab
            // has been selected.
            if (m_curEditNote as CNoteTextBox != null)
            {
                ObjPropertyTabCtrl.TabPages.Remove(VideoRatioTab);
                ObjPropertyTabCtrl.TabPages.Remove(ImageTab);
            }

            // A mosaic keeps only its own tab. Setting the TrackBar value in code does not raise
            // Scroll, so the block width is not written back. A BlockWidth outside 2 through 100
            // makes the setter throw.
            if (m_curEditNote as CNoteMosaic != null)
            {
                ObjPropertyTabCtrl.TabPages.Remove(FillTab);
                ObjPropertyTabCtrl.TabPages.Remove(BorderTab);
                ObjPropertyTabCtrl.TabPages.Remove(ImageTab);
                ObjPropertyTabCtrl.TabPages.Remove(TestingTab);
                ObjPropertyTabCtrl.TabPages.Remove(VideoRatioTab);
                ObjPropertyTabCtrl.TabPages.Remove(TextPaddingTab);

                MosaicBlockWidthSld.Value = ((CNoteMosaic)m_curEditNote).BlockWidth;
                MosaicBlockWidthTxtBox.Text = MosaicBlockWidthSld.Value.ToString() + " px";
            }
        }

        /// <summary>
        /// 關閉表單。
        /// </summary>
        private void ExitBtn_Click(object sender, EventArgs e)
        {
            // Every change has already been written to the note, so closing needs no further work;
            // the designer also makes this the Cancel button, so Esc closes too.
            Close();
        }

        #region 設定填滿格式

        /// <summary>
        /// 設定背景顏色透明度。
        /// </summary>
        private void SetBKColorTrans(int nValue)
        {
            // Keeps each colour's RGB and replaces only its alpha, applying the same transparency
            // to the solid colour and the gradient end.
            if (m_curEditNote as CNoteShape != null)
            {
                ((CNoteShape)m_curEditNote).m_clrBKColor =
                    Color.FromArgb(Global.TransparentToAlpha(nValue),
                                    ((CNoteShape)m_curEditNote).m_clrBKColor);
                ((CNoteShape)m_curEditNote).m_clrGradientEnd =
                    Color.FromArgb(Global.TransparentToAlpha(nValue),
                                    ((CNoteShape)m_curEditNote).m_clrGradientEnd);
                // Both read-only percent boxes are updated so the solid and gradient groups stay
                // in step whichever one is visible.
                FillTransTxtBox.Text = nValue.ToString() + "%";
                FillGradientTransTxtBox.Text = nValue.ToString() + "%";
                m_pParent.Invalidate();

                // The swatches and the preview take on the new alpha, so the preview shows the
                // transparency too.
                GradientStartColorLbl.BackColor = ((CNoteShape)m_curEditNote).m_clrBKColor;
                GradientEndColorLbl.BackColor = ((CNoteShape)m_curEditNote).m_clrGradientEnd;
                GradientDisplayLbl.Invalidate();
            }
        }
        private void FillTransSld_Scroll(object sender, EventArgs e)
        {
            // Scroll comes from user input; the check still skips it while a sync is in progress.
            if (m_bInitialUIValue)
                return;

            SetBKColorTrans(FillTransSld.Value);

            // The mirror update is wrapped in the flag so any guarded handler ignores it.
            m_bInitialUIValue = true;
            FillGradientTransSld.Value = FillTransSld.Value;
            m_bInitialUIValue = false;
        }
        /// <summary>
        /// Mirror of FillTransSld_Scroll for the slider in the gradient group.
        /// </summary>
        private void FillGradientTransSld_Scroll(object sender, EventArgs e)
        {
            if (m_bInitialUIValue)
                return;

            SetBKColorTrans(FillGradientTransSld.Value);

            // Same guarded mirror in the other direction.
            m_bInitialUIValue = true;
            FillTransSld.Value = FillGradientTransSld.Value;
            m_bInitialUIValue = false;
        }

        /// <summary>
        /// 設定填滿無。
        /// </summary>
        private void EmptyRadBtn_Click(object sender, EventArgs e)
        {
            if (m_bInitialUIValue)
                return;

            if (m_curEditNote as CNoteShape != null)
            {
                ((CNoteShape)m_curEditNote).m_bFillBackground = false;
                FillColorGrpBox.Visible = false;
                FillGradientGrpBox.Visible = false;

                m_pParent.Invalidate();
            }
        }

        /// <summary>
        /// 設定實心填滿。
        /// </summary>
        private void SolidRadBtn_Click(object sender, EventArgs e)
        {
            if (m_bInitialUIValue)
                return;

            if (m_curEditNote as CNoteShape != null)
            {
                ((CNoteShape)m_curEditNote).m_bFillBackground = true;
                ((CNoteShape)m_curEditNote).m_gtGradientType = GradientType.None;
                FillColorGrpBox.Visible = true;
                FillGradientGrpBox.Visible = false;

                m_pParent.Invalidate();
            }
        }

        /// <summary>
        /// 設定漸層填滿。
        /// </summary>
        private void GradientRadBtn_Click(object sender, EventArgs e)
        {
            if (m_bInitialUIValue)
                return;

            if (m_curEditNote as CNoteShape != null)
            {
                ((CNoteShape)m_curEditNote).m_bFillBackground = true;
                // An existing gradient type is kept. Otherwise the type combo's index + 1 is used,
                // which is type 1 after Load selected index 0. The direction list is rebuilt, and
                // the stored direction is selected only if it is still in range.
                if (((CNoteShape)m_curEditNote).m_gtGradientType == GradientType.None)
                {
                    ((CNoteShape)m_curEditNote).m_gtGradientType = (GradientType)GradientTypeCmb.SelectedIndex+1;
                    InitialGradientDirectionCmb();
                }

                FillColorGrpBox.Visible = false;
                FillGradientGrpBox.Visible = true;

                m_pParent.Invalidate();
            }
        }

        /// <summary>
        /// 設定實心背景色。
        /// </summary>
        private void FillColorBtn_Click(object sender, EventArgs e)
        {
            // The sender is used as the anchor, so this also works when
            // GradientStartColorLbl_Click forwards its own sender.
            Control c = (Control)sender;

            m_PPTColorPickerDropDown = new PowerPointColorPickerDropDown();
            Point loc = c.Location;
            // Places the picker just right of the control's top-right corner, changed from parent
            // to screen coordinates since the picker is a separate form.
            loc = new Point(loc.X + c.Width, c.Location.Y);
            loc = c.Parent.PointToScreen(loc);
            m_PPTColorPickerDropDown.Location = loc;
            // The picker is given the colour as fully opaque; the alpha is kept on the note and
            // put back when it closes.
            m_PPTColorPickerDropDown.SelectedColor = Color.FromArgb(255, ((CNoteShape)m_curEditNote).m_clrBKColor);
            // Show is non-modal, so the colour is applied later, in FillColor_DropDownClosed when
            // the picker closes.
            m_PPTColorPickerDropDown.FormClosed += new FormClosedEventHandler(FillColor_DropDownClosed);
            m_PPTColorPickerDropDown.Show();
        }

        /// <summary>
        /// 填滿色彩下拉視窗關閉時觸發。
        /// </summary>
        private void FillColor_DropDownClosed(object sender, FormClosedEventArgs e)
        {
            // Keeps the old alpha and takes the RGB from the picker: an alpha of 128 and a picked
            // red give (128, 255, 0, 0).
            if (m_PPTColorPickerDropDown != null)
            {
                ((CNoteShape)m_curEditNote).m_clrBKColor =
                    Color.FromArgb(((CNoteShape)m_curEditNote).m_clrBKColor.A,
                                    m_PPTColorPickerDropDown.SelectedColor);
                m_PPTColorPickerDropDown.Dispose();
                m_PPTColorPickerDropDown = null;
            }
            m_pParent.Invalidate();

            // The gradient start swatch is the background colour, so solid and gradient fills
            // share one start colour.
            GradientStartColorLbl.BackColor = ((CNoteShape)m_curEditNote).m_clrBKColor;
            GradientDisplayLbl.Invalidate();

            UpdateFillColorBtnImage();
            // The direction items are drawn from the note's colours, so the list is repainted to
            // show the new colour.
            GradientDirectionCmb.Invalidate();
        }

        /// <summary>
        /// 漸層配色類型下拉選單索引值被修改時觸發。
        /// </summary>
        private void GradientTypeCmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bInitialUIValue)
                return;

            // Returns when the type has not changed, so the stored direction is not reset.
            if (((CNoteShape)m_curEditNote).m_gtGradientType == (GradientType)GradientTypeCmb.SelectedIndex + 1)
                return;

            ((CNoteShape)m_curEditNote).m_gtGradientType = (GradientType)GradientTypeCmb.SelectedIndex + 1;
            ((CNoteShape)m_curEditNote).m_nGradientDirection = 0;
            // Rebuilding the list selects index 0 and raises
            // GradientDirectionCmb_SelectedIndexChanged, which repaints the canvas; this handler
            // does not invalidate it itself.
            InitialGradientDirectionCmb();
        }

        /// <summary>
        /// 漸層配色方向下拉選單索引值被修改時觸發。
        /// </summary>
        private void GradientDirectionCmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bInitialUIValue)
                return;

            ((CNoteShape)m_curEditNote).m_nGradientDirection = GradientDirectionCmb.SelectedIndex;

            // The list index is stored as is; the drawing code reads it as a
            // LineadGradientDirection or RadiusGradientDirection according to the gradient type.
            m_pParent.Invalidate();
        }

        /// <summary>
        /// 點選開始配色色彩方塊時觸發。
        /// </summary>
        private void GradientStartColorLbl_Click(object sender, EventArgs e)
        {
            // The start swatch is the background colour, so it reuses the fill colour picker
            // anchored to the swatch.
            FillColorBtn_Click(sender, e);
        }

        /// <summary>
        /// 點選結束配色色彩方塊時觸發。
        /// </summary>
        private void GradientEndColorLbl_Click(object sender, EventArgs e)
        {
            // Same picker flow as FillColorBtn_Click, but it edits the gradient end colour and is
            // anchored to the end swatch.
            m_PPTColorPickerDropDown = new PowerPointColorPickerDropDown();
            Point loc = GradientEndColorLbl.Location;
            loc = new Point(loc.X + GradientEndColorLbl.Width, GradientEndColorLbl.Location.Y);
            loc = GradientEndColorLbl.Parent.PointToScreen(loc);
            m_PPTColorPickerDropDown.Location = loc;
            m_PPTColorPickerDropDown.SelectedColor = Color.FromArgb(255, ((CNoteShape)m_curEditNote).m_clrGradientEnd);
            m_PPTColorPickerDropDown.FormClosed += new FormClosedEventHandler(GradientEnd_DropDownClosed);
            m_PPTColorPickerDropDown.Show();
        }

        /// <summary>
        /// 漸層結束色彩下拉視窗關閉時觸發。
        /// </summary>
        private void GradientEnd_DropDownClosed(object sender, FormClosedEventArgs e)
        {
            // Keeps the end colour's alpha and takes only the RGB from the picker.
            if (m_PPTColorPickerDropDown != null)
            {
                ((CNoteShape)m_curEditNote).m_clrGradientEnd =
                    Color.FromArgb(((CNoteShape)m_curEditNote).m_clrGradientEnd.A,
                                    m_PPTColorPickerDropDown.SelectedColor);
                m_PPTColorPickerDropDown.Dispose();
                m_PPTColorPickerDropDown = null;
            }
            m_pParent.Invalidate();

            GradientEndColorLbl.BackColor = ((CNoteShape)m_curEditNote).m_clrGradientEnd;
            GradientDisplayLbl.Invalidate();
        }

        #endregion

        #region 設定線條格式

        /// <summary>
        /// 設定線條無。
        /// </summary>
        private void NoBorderRadBtn_Click(object sender, EventArgs e)
        {
            if (m_bInitialUIValue)
                return;

            // Lines are left out because their "no border" button is disabled in Load.
            if (m_curEditNote as CNoteShape != null || m_curEditNote as CNoteImage != null || m_curEditNote as CNoteMultiPos != null)
            {
                // Width 0 is the stored form of "no border"; the first matching type wins.
                if (m_curEditNote as CNoteShape != null)
                {
                    ((CNoteShape)m_curEditNote).m_nBorderWidth = 0;
                }
                else if (m_curEditNote as CNoteImage != null)
                {
                    ((CNoteImage)m_curEditNote).m_nBorderWidth = 0;
                }
                else if (m_curEditNote as CNoteMultiPos != null)
                {
                    ((CNoteMultiPos)m_curEditNote).m_nBorderWidth = 0;
                }

                BorderColorGrpBox.Visible = false;
                BorderStyleGrpBox.Visible = false;
                m_pParent.Invalidate();
                // The direction list is repainted along with the canvas.
                GradientDirectionCmb.Invalidate();
            }
        }

        /// <summary>
        /// 設定實心線條。
        /// </summary>
        private void SolidBorderRadBtn_Click(object sender, EventArgs e)
        {
            if (m_bInitialUIValue)
                return;

            if (m_curEditNote as CNoteShape != null || m_curEditNote as CNoteImage != null || m_curEditNote as CNoteMultiPos != null)
            {
                if (m_curEditNote as CNoteShape != null)
                {
                    // A border turned back on keeps its last width; a width of 0 becomes 3.
                    if (((CNoteShape)m_curEditNote).m_nBorderWidth == 0)
                    {
                        ((CNoteShape)m_curEditNote).m_nBorderWidth = 3;
                    }
                    // Since m_bInitialUIValue is false here, setting the box raises
                    // BorderWidthUpDown_ValueChanged, which writes the same width back and
                    // repaints.
                    BorderWidthUpDown.Value = Convert.ToDecimal(((CNoteShape)m_curEditNote).m_nBorderWidth);
                }
                else if (m_curEditNote as CNoteImage != null)
                {
                    if (((CNoteImage)m_curEditNote).m_nBorderWidth == 0)
                    {
                        ((CNoteImage)m_curEditNote).m_nBorderWidth = 3;
                    }
                    BorderWidthUpDown.Value = Convert.ToDecimal(((CNoteImage)m_curEditNote).m_nBorderWidth);
                }
                else if (m_curEditNote as CNoteMultiPos != null)
                {
                    if (((CNoteMultiPos)m_curEditNote).m_nBorderWidth == 0)
                    {
                        ((CNoteMultiPos)m_curEditNote).m_nBorderWidth = 3;
                    }
                    BorderWidthUpDown.Value = Convert.ToDecimal(((CNoteMultiPos)m_curEditNote).m_nBorderWidth);
                }

                BorderColorGrpBox.Visible = true;
                BorderStyleGrpBox.Visible = true;
                m_pParent.Invalidate();
            }
        }

        /// <summary>
        /// 設定線條色彩。
        /// </summary>
        private void BorderColorBtn_Click(object sender, EventArgs e)
        {
            // Black is used when the note matches none of the types below.
            Color clrPen = Color.Black;

            if (m_curEditNote as CNoteShape != null)
            {
                clrPen = ((CNoteShape)m_curEditNote).m_clrBorderColor;
            }
            else if (m_curEditNote as CNoteLine != null)
            {
                clrPen = ((CNoteLine)m_curEditNote).m_clrPenColor;
            }
            else if (m_curEditNote as CNoteImage != null)
            {
                clrPen = ((CNoteImage)m_curEditNote).m_clrBorderColor;
            }
            else if (m_curEditNote as CNoteMultiPos != null)
            {
                clrPen = ((CNoteMultiPos)m_curEditNote).m_clrBorderColor;
            }

            m_PPTColorPickerDropDown = new PowerPointColorPickerDropDown();
            Point loc = BorderColorBtn.Location;
            loc = new Point(loc.X + BorderColorBtn.Width, BorderColorBtn.Location.Y);
            loc = BorderColorBtn.Parent.PointToScreen(loc);
            m_PPTColorPickerDropDown.Location = loc;
            // The picker shows the colour opaque; BorderColor_DropDownClosed puts the note's alpha
            // back.
            m_PPTColorPickerDropDown.SelectedColor = Color.FromArgb(255, clrPen);
            m_PPTColorPickerDropDown.FormClosed += new FormClosedEventHandler(BorderColor_DropDownClosed);
            m_PPTColorPickerDropDown.Show();
        }

        /// <summary>
        /// 線條色彩下拉視窗關閉時觸發。
        /// </summary>
        private void BorderColor_DropDownClosed(object sender, FormClosedEventArgs e)
        {
            if (m_PPTColorPickerDropDown != null)
            {
                // The order is shape, line, image, then CNoteMultiPos, and the first match is
                // updated, using the pen colour for lines and the border colour otherwise.
                if (m_curEditNote as CNoteShape != null)
                {
                    ((CNoteShape)m_curEditNote).m_clrBorderColor =
                        Color.FromArgb(((CNoteShape)m_curEditNote).m_clrBorderColor.A,
                                        m_PPTColorPickerDropDown.SelectedColor);
                }
                else if (m_curEditNote as CNoteLine != null)
                {
                    ((CNoteLine)m_curEditNote).m_clrPenColor =
                        Color.FromArgb(((CNoteLine)m_curEditNote).m_clrPenColor.A,
                                        m_PPTColorPickerDropDown.SelectedColor);
                }
                else if (m_curEditNote as CNoteImage != null)
                {
                    ((CNoteImage)m_curEditNote).m_clrBorderColor =
                        Color.FromArgb(((CNoteImage)m_curEditNote).m_clrBorderColor.A,
                                        m_PPTColorPickerDropDown.SelectedColor);
                }
                else if (m_curEditNote as CNoteMultiPos != null)
                {
                    ((CNoteMultiPos)m_curEditNote).m_clrBorderColor =
                        Color.FromArgb(((CNoteMultiPos)m_curEditNote).m_clrBorderColor.A,
                                        m_PPTColorPickerDropDown.SelectedColor);
                }

                m_PPTColorPickerDropDown.Dispose();
                m_PPTColorPickerDropDown = null;
            }
            // The canvas is repainted even if the picker was already gone.
            m_pParent.Invalidate();

            // Repaints the colour strip on the border button so it shows the new RGB.
            UpdateBorderColorBtnImage();
        }

        /// <summary>
        /// 設定線條透明度。
        /// </summary>
        private void BorderTransSld_Scroll(object sender, EventArgs e)
        {
            // Scroll is raised by user input, not by Load setting Value, so there is no flag check
            // here. Only alpha changes; the RGB is kept.
            if (m_curEditNote as CNoteShape != null)
            {
                ((CNoteShape)m_curEditNote).m_clrBorderColor =
                    Color.FromArgb(Global.TransparentToAlpha(BorderTransSld.Value),
                                    ((CNoteShape)m_curEditNote).m_clrBorderColor);
            }
            else if (m_curEditNote as CNoteLine != null)
            {
                ((CNoteLine)m_curEditNote).m_clrPenColor =
                    Color.FromArgb(Global.TransparentToAlpha(BorderTransSld.Value),
                                    ((CNoteLine)m_curEditNote).m_clrPenColor);
            }
            else if (m_curEditNote as CNoteImage != null)
            {
                ((CNoteImage)m_curEditNote).m_clrBorderColor =
                    Color.FromArgb(Global.TransparentToAlpha(BorderTransSld.Value),
                                    ((CNoteImage)m_curEditNote).m_clrBorderColor);
            }
            else if (m_curEditNote as CNoteMultiPos != null)
            {
                ((CNoteMultiPos)m_curEditNote).m_clrBorderColor =
                    Color.FromArgb(Global.TransparentToAlpha(BorderTransSld.Value),
                                    ((CNoteMultiPos)m_curEditNote).m_clrBorderColor);
            }
            BorderTransTxtBox.Text = BorderTransSld.Value.ToString() + "%";
            m_pParent.Invalidate();
        }

        /// <summary>
        /// 線條寬度改變時觸發。
        /// </summary>
        private void BorderWidthUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Suppressed while Load and the sync code set the box, so the note's stored 0 width is
            // not replaced by the designer default.
            if (m_bInitialUIValue)
                return;

            // The box has no decimal places, so the conversion gives the shown whole number from 1
            // through 100.
            int nWidth = Convert.ToInt32(BorderWidthUpDown.Value);

            // Lines store the value as pen width; the other types store it as border width.
            if (m_curEditNote as CNoteShape != null)
            {
                ((CNoteShape)m_curEditNote).m_nBorderWidth = nWidth;
            }
            else if (m_curEditNote as CNoteLine != null)
            {
                ((CNoteLine)m_curEditNote).m_nPenWidth = nWidth;
            }
            else if (m_curEditNote as CNoteImage != null)
            {
                ((CNoteImage)m_curEditNote).m_nBorderWidth = nWidth;
            }
            else if (m_curEditNote as CNoteMultiPos != null)
            {
                ((CNoteMultiPos)m_curEditNote).m_nBorderWidth = nWidth;
            }
            m_pParent.Invalidate();
        }

        /// <summary>
        /// 線條起點類型被改變時觸發。
        /// </summary>
        private void StartCapCmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list index is cast to TypeOfPenCap in the same order InitialText added the
            // items.
            if (m_bInitialUIValue)
                return;

            ((CNoteLine)m_curEditNote).m_penStartCap = (TypeOfPenCap)StartCapCmb.SelectedIndex;

            m_pParent.Invalidate();
        }

        /// <summary>
        /// 線條終點類型被改變時觸發。
        /// </summary>
        private void EndCapCmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bInitialUIValue)
                return;

            ((CNoteLine)m_curEditNote).m_penEndCap = (TypeOfPenCap)EndCapCmb.SelectedIndex;

            m_pParent.Invalidate();
        }

        #endregion

        #region 設定圖片格式

        /// <summary>
        /// 設定圖片透明度。
        /// </summary>
        private void ImageTransSld_Scroll(object sender, EventArgs e)
        {
            // The slider percent is turned back into an alpha and stored on the image itself,
            // apart from its border colour.
            if (m_curEditNote as CNoteImage != null)
            {
                ((CNoteImage)m_curEditNote).m_nAlpha =
                    Global.TransparentToAlpha(ImageTransSld.Value);
                ImageTransTxtBox.Text = ImageTransSld.Value.ToString() + "%";
                m_pParent.Invalidate();
            }
        }

        /// <summary>
        /// 更新圖片大小。
        /// </summary>
        private void UpdateImageSize()
        {
            // Resizes from the source bitmap, not the current rectangle, so repeated edits do not
            // add up rounding errors.
            int nOriWidth = ((CNoteImage)m_curEditNote).m_bmpSrc.Width;
            int nOriHeight = ((CNoteImage)m_curEditNote).m_bmpSrc.Height;
            // Left and top stay fixed and the right and bottom edges move; example: a 200 px wide
            // bitmap at 150 percent gives right = left + floor(300 + 0.5) = left + 300.
            m_curEditNote.m_rcRect.right = m_curEditNote.m_rcRect.left +
                (int)Math.Floor(nOriWidth * Convert.ToSingle(ImageWidthRatioUpDown.Value) / 100.0f + 0.5f);
            m_curEditNote.m_rcRect.bottom = m_curEditNote.m_rcRect.top +
                (int)Math.Floor(nOriHeight * Convert.ToSingle(ImageHeightRatioUpDown.Value) / 100.0f + 0.5f);

            m_pParent.Invalidate();
        }

        /// <summary>
        /// 圖片縮放比例-高度值改變時。
        /// </summary>
        private void ImageHeightRatioUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (m_bInitialUIValue)
                return;

            // "Keep ratio" here means equal percentages on both axes. Setting the width raises its
            // own handler, which sets the height to the same value; because the value does not
            // change, no further event follows.
            if (ImageKeepRatiochkBox.Checked)
                ImageWidthRatioUpDown.Value = ImageHeightRatioUpDown.Value;

            // Runs after the optional sync so both axes use the final percentages.
            UpdateImageSize();
        }

        /// <summary>
        /// 圖片縮放比例-寬度值改變時。
        /// </summary>
        private void ImageWidthRatioUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (m_bInitialUIValue)
                return;

            // Mirror of ImageHeightRatioUpDown_ValueChanged.
            if (ImageKeepRatiochkBox.Checked)
                ImageHeightRatioUpDown.Value = ImageWidthRatioUpDown.Value;

            UpdateImageSize();
        }

        #endregion

        #region 設定短片格式

        /// <summary>
        /// 更新短片大小。
        /// </summary>
        private void UpdateVideoSize()
        {
            int nOriWidth = 0;
            int nOriHeight = 0;
            // The source size comes from the note, and the area is the one at m_nCurPos, so only
            // that position is resized.
            m_curEditNote.GetSourceSize(ref nOriWidth, ref nOriHeight);
            Area area = m_curEditNote.GetObjPosition(m_nCurPos);
            // Left and top stay fixed; example: a 640 x 480 source at 50 percent gives a 320 x 240
            // area.
            area.right = area.left + (int)Math.Floor(nOriWidth * Convert.ToSingle(WidthRatioUpDown.Value) / 100.0f + 0.5f);
            area.bottom = area.top + (int)Math.Floor(nOriHeight * Convert.ToSingle(HeightRatioUpDown.Value) / 100.0f + 0.5f);
            ((CNoteMultiPos)m_curEditNote).ModifyPosition(area, m_nCurPos);
            m_pParent.Invalidate();
        }

        /// <summary>
        /// 短片縮放比例-高度值改變時。
        /// </summary>
        private void HeightRatioUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (m_bInitialUIValue)
                return;

            if (KeepRatiochkBox.Checked)
            {
                // The flag stops the width handler from reacting while the two boxes are synced.
                m_bInitialUIValue = true;
                // If the height exceeds the width's limit, it is lowered to that limit so both
                // values stay equal and in range.
                if (HeightRatioUpDown.Value > WidthRatioUpDown.Maximum)
                {
                    HeightRatioUpDown.Value = WidthRatioUpDown.Maximum;
                }
                WidthRatioUpDown.Value = HeightRatioUpDown.Value;
                m_bInitialUIValue = false;
            }

            // Runs after the optional sync so the area uses the final percentages.
            UpdateVideoSize();
        }

        /// <summary>
        /// 短片縮放比例-寬度值改變時。
        /// </summary>
        private void WidthRatioUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (m_bInitialUIValue)
                return;

            if (KeepRatiochkBox.Checked)
            {
                m_bInitialUIValue = true;
                // Example for a 640 x 480 FS player source: the limits are 300 and 225, so a width
                // of 280 is lowered to 225 and the height becomes 225.
                if (WidthRatioUpDown.Value > HeightRatioUpDown.Maximum)
                {
                    WidthRatioUpDown.Value = HeightRatioUpDown.Maximum;
                }
                HeightRatioUpDown.Value = WidthRatioUpDown.Value;
                m_bInitialUIValue = false;
            }

            UpdateVideoSize();
        }

        /// <summary>
        /// 虛線線條類型被改變時觸發。
        /// </summary>
        private void DashTypeCmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler does not check m_bInitialUIValue, so setting DashTypeCmb.SelectedIndex
            // in Load writes the loaded dash type back and repaints the canvas. As elsewhere, the
            // first matching type wins.
            if (m_curEditNote as CNoteShape != null)
            {
                ((CNoteShape)m_curEditNote).m_BorderDashType = (NotePenDashType)DashTypeCmb.SelectedIndex;
            }
            else if (m_curEditNote as CNoteLine != null)
            {
                ((CNoteLine)m_curEditNote).m_nDashType = (NotePenDashType)DashTypeCmb.SelectedIndex;
            }
            else if (m_curEditNote as CNoteImage != null)
            {
                ((CNoteImage)m_curEditNote).m_BorderDashType = (NotePenDashType)DashTypeCmb.SelectedIndex;
            }
            else if (m_curEditNote as CNoteMultiPos != null)
            {
                ((CNoteMultiPos)m_curEditNote).m_BorderDashType = (NotePenDashType)DashTypeCmb.SelectedIndex;
            }

            m_pParent.Invalidate();
        }

        #endregion

        #region 設定FS播放器格式

        /// <summary>
        /// 更新旋轉方向。
        /// </summary>
        private void UpdateDegree()
        {
            // Suppressed during Load and syncs, like the other guarded handlers.
            if (m_bInitialUIValue)
                return;

            Single fDegree = Convert.ToSingle(rotateUpDown.Value);
            // The angle is sent as a positive number when CounterClockWiseBtn is checked and
            // negated when ClockWiseBtn is checked.
            if (ClockWiseBtn.Checked)
                fDegree = -fDegree;
            ((CNoteFsPlayer)m_curEditNote).ModifyDegree(fDegree, m_nCurPos);
                
            m_pParent.Invalidate();
        }

        /// <summary>
        /// 旋轉角度改變時。
        /// </summary>
        private void rotateUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Any change to the angle or the direction goes through UpdateDegree, so the note
            // always gets the combined signed value.
            UpdateDegree();
        }

        /// <summary>
        /// 設定向右轉。
        /// </summary>
        private void CounterClockWiseBtn_Click(object sender, EventArgs e)
        {
            // A radio button Click comes after its Checked state changes, so UpdateDegree sees the
            // new direction.
            UpdateDegree();
        }

        /// <summary>
        /// 設定向左轉。
        /// </summary>
        private void ClockWiseBtn_Click(object sender, EventArgs e)
        {
            UpdateDegree();
        }

        #endregion

        #region 設定馬賽克格式

        /// <summary>
        /// 設定格狀大小。
        /// </summary>
        private void MosaicBlockWidthSld_Scroll(object sender, EventArgs e)
        {
            ((CNoteMosaic)m_curEditNote).BlockWidth = MosaicBlockWidthSld.Value;
            MosaicBlockWidthTxtBox.Text = MosaicBlockWidthSld.Value.ToString() + " px";
            m_pParent.Invalidate();
        }

        #endregion

        private void DashTypeCmb_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Draws each dash type as a 3 px black line across the item, 6 px in from each side,
            // using the same pen factory the notes use.
            e.DrawBackground();
            NotePenDashType type = (NotePenDashType)e.Index;
            Pen pen = CNoteObject.GiveMeAPen(Color.Black, 3.0f, type);
            Point startPoint = new Point(e.Bounds.X + 6, e.Bounds.Y + e.Bounds.Height / 2);
            Point endPoint = new Point(e.Bounds.Right - 6, e.Bounds.Y + e.Bounds.Height / 2);
            e.Graphics.DrawLine(pen, startPoint, endPoint);
            pen.Dispose();
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// 取出箭頭線條筆刷。
        /// </summary>
        private Pen GetMeLinePen(Color clr, float fWidth, TypeOfPenCap penCap, Boolean bStart)
        {
            // Builds a pen with a cap only at the requested end, for the cap previews.
            Pen pen = new Pen(clr, fWidth);

            // AdjustableArrowCap sizes are in multiples of the pen width, so with the 3 px preview
            // pen each arrow is about 15 px wide and long.
            float fArrowSize = 5.0f;
            float fDotSize = fArrowSize;
            System.Drawing.Drawing2D.CustomLineCap penCustomCap = null;
            // Any cap not listed, such as the no-arrow item, leaves penCustomCap null and returns
            // a plain pen.
            switch (penCap)
            {
                case TypeOfPenCap.OpenArrow:
                    penCustomCap = new System.Drawing.Drawing2D.AdjustableArrowCap(fArrowSize, fArrowSize, false);
                    break;
                case TypeOfPenCap.Arrow:
                    penCustomCap = new System.Drawing.Drawing2D.AdjustableArrowCap(fArrowSize, fArrowSize);
                    break;
                case TypeOfPenCap.OvalArrow:
                    {
                        var graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
                        // A circle of diameter 5 centred on the line end; as the fill path it
                        // makes a solid dot.
                        graphicsPath.AddEllipse(-fDotSize / 2.0f, -fDotSize / 2.0f, fDotSize, fDotSize);
                        penCustomCap = new System.Drawing.Drawing2D.CustomLineCap(graphicsPath, null);
                    }
                    break;
            }

            if (penCustomCap != null)
            {
                // bStart picks which end gets the cap, so one helper serves both cap lists.
                if (bStart)
                {
                    pen.CustomStartCap = penCustomCap;
                }
                else
                {
                    pen.CustomEndCap = penCustomCap;
                }
                // The cap object is disposed here, right after it is assigned to the pen.
                penCustomCap.Dispose();
                penCustomCap = null;
            }

            return pen;
        }

        private void StartCapCmb_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // The item index is cast to TypeOfPenCap, which depends on the order of the list built
            // in InitialText.
            TypeOfPenCap type = (TypeOfPenCap)e.Index;
            Pen pen = GetMeLinePen(Color.Black, 3.0f, type, true);
            Point startPoint = new Point(e.Bounds.X + 6, e.Bounds.Y + e.Bounds.Height / 2);
            Point endPoint = new Point(e.Bounds.Right - 6, e.Bounds.Y + e.Bounds.Height / 2);
            // The dot cap is centred on the line end, so the start is moved 5 px in to keep the
            // dot inside the item.
            if (type == TypeOfPenCap.OvalArrow)
            {
                startPoint.X += 5;
            }
            e.Graphics.DrawLine(pen, startPoint, endPoint);
            pen.Dispose();
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Same as StartCapCmb_DrawItem, but the cap goes on the right end.
        /// </summary>
        private void EndCapCmb_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            TypeOfPenCap type = (TypeOfPenCap)e.Index;
            Pen pen = GetMeLinePen(Color.Black, 3.0f, type, false);
            Point startPoint = new Point(e.Bounds.X + 6, e.Bounds.Y + e.Bounds.Height / 2);
            Point endPoint = new Point(e.Bounds.Right - 6, e.Bounds.Y + e.Bounds.Height / 2);
            if (type == TypeOfPenCap.OvalArrow)
            {
                // Moves the end 5 px in so the dot cap is not cut off by the item edge.
                endPoint.X -= 5;
            }
            e.Graphics.DrawLine(pen, startPoint, endPoint);
            pen.Dispose();
            e.DrawFocusRectangle();
        }

        private void GradientDisplayLbl_Paint(object sender, PaintEventArgs e)
        {
            if (m_curEditNote as CNoteShape != null)
            {
                // A white base first, so transparent gradient colours show as they would over
                // white.
                e.Graphics.FillRectangle(Brushes.White, GradientDisplayLbl.ClientRectangle);
                // A left-to-right gradient across the label's width, from the background colour to
                // the gradient end, alpha included.
                Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                    new Point(0, 0),
                    new Point(GradientDisplayLbl.ClientSize.Width, 0),
                    ((CNoteShape)m_curEditNote).m_clrBKColor,
                    ((CNoteShape)m_curEditNote).m_clrGradientEnd);
                e.Graphics.FillRectangle(brush, GradientDisplayLbl.ClientRectangle);
                brush.Dispose();
            }
        }

        /// <summary>
        /// 更新填滿色彩按鈕影象。
        /// </summary>
        private void UpdateFillColorBtnImage()
        {
            // Draws straight onto the button's image, so the colour strip lasts until the next
            // update.
            using(Graphics graph = Graphics.FromImage(FillColorBtn.Image))
            {
                // The strip is drawn opaque, showing the colour's RGB whatever its transparency.
                Brush b = new SolidBrush(Color.FromArgb(255, ((CNoteShape)m_curEditNote).m_clrBKColor));
                // A 16 x 4 strip at y = 12, along the bottom of the button's icon area.
                Rectangle rect = new Rectangle(0, 12, 16, 4);
                graph.FillRectangle(b, rect);
            }
            FillColorBtn.Invalidate();
        }

        /// <summary>
        /// 更新線條色彩按鈕影象。
        /// </summary>
        private void UpdateBorderColorBtnImage()
        {
            // Same as UpdateFillColorBtnImage, for the border or pen colour.
            using(Graphics graph = Graphics.FromImage(BorderColorBtn.Image))
            {
                Brush b = null;

                // CNoteMultiPos is checked before CNoteLine here, unlike the other border
                // handlers.
                if (m_curEditNote as CNoteShape != null)
                {
                    b = new SolidBrush(Color.FromArgb(255, ((CNoteShape)m_curEditNote).m_clrBorderColor));
                }
                else if (m_curEditNote as CNoteImage != null)
                {
                    b = new SolidBrush(Color.FromArgb(255, ((CNoteImage)m_curEditNote).m_clrBorderColor));
                }
                else if (m_curEditNote as CNoteMultiPos != null)
                {
                    b = new SolidBrush(Color.FromArgb(255, ((CNoteMultiPos)m_curEditNote).m_clrBorderColor));
                }
                else if (m_curEditNote as CNoteLine != null)
                {
                    b = new SolidBrush(Color.FromArgb(255, ((CNoteLine)m_curEditNote).m_clrPenColor));
                }

                Rectangle rect = new Rectangle(0, 12, 16, 4);
                graph.FillRectangle(b, rect);
            }
            BorderColorBtn.Invalidate();
        }

        /// <summary>
        /// 顯示漸層方向項目時觸發。
        /// </summary>
        private void GradientDirectionCmb_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Each item is a rounded square filled with a preview of one direction, in the shape's
            // own gradient type.
            if (m_curEditNote as CNoteShape != null)
            {
                e.DrawBackground();
                // The smoothing mode is saved and restored after drawing, since the Graphics
                // object belongs to the combo box.
                System.Drawing.Drawing2D.SmoothingMode bkSmoothingMode = e.Graphics.SmoothingMode;
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                CNoteShape curEditNote = (CNoteShape)m_curEditNote;
                Rectangle rect = e.Bounds;
                // With the designer item height of 40, the inset gives a 34 x 34 square (width set
                // equal to height) at the left of the item.
                rect.Inflate(-3, -3);
                rect.Width = rect.Height;
                var path = new System.Drawing.Drawing2D.GraphicsPath();

                // A corner radius of 4, so each corner arc uses an 8 x 8 box.
                int nCurve = 4;
                float fCurveSize = nCurve * 2.0f;

                path.StartFigure();
                path.AddArc(rect.Left, rect.Top, fCurveSize, fCurveSize, 180, 90);
                path.AddArc(rect.Right - fCurveSize, rect.Top, fCurveSize, fCurveSize, 270, 90);
                path.AddArc(rect.Right - fCurveSize, rect.Bottom - fCurveSize, fCurveSize, fCurveSize, 0, 90);
                path.AddArc(rect.Left, rect.Bottom - fCurveSize, fCurveSize, fCurveSize, 90, 90);
                path.CloseFigure();

                // The preview uses opaque colours so the direction is easy to see whatever the
                // transparency.
                Color clrStart = Color.FromArgb(255, curEditNote.m_clrBKColor);
                Color clrEnd = Color.FromArgb(255, curEditNote.m_clrGradientEnd);

                // The brush rectangle is grown 1 px each way (34 to 36) so the gradient covers the
                // path's anti-aliased edge.
                rect.Inflate(1, 1);

                Brush brush = null;
                if (curEditNote.m_gtGradientType == GradientType.Linear)
                {
                    // The item index is cast to a direction enum, matching the order
                    // InitialGradientDirectionCmb adds the items.
                    brush = CNoteShape.CreateLinearGradientBrush(rect, clrStart, clrEnd, (LineadGradientDirection)e.Index);
                }
                else if (curEditNote.m_gtGradientType == GradientType.Radius)
                {
                    brush = CNoteShape.CreateRadiusGradientBrush(rect, clrStart, clrEnd, (RadiusGradientDirection)e.Index);
                }

                // If the gradient type is neither linear nor radius, no brush is made and only the
                // background is drawn.
                if (brush != null)
                {
                    e.Graphics.FillPath(brush, path);
                    brush.Dispose();
                }

                path.Dispose();

                e.Graphics.SmoothingMode = bkSmoothingMode;
                e.DrawFocusRectangle();
            }
        }

        #region 設定文字內縮

        /// <summary>
        /// 設定左側內縮。
        /// </summary>
        private void LeftPaddingUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Not guarded by m_bInitialUIValue, so Load's own assignment also lands here and
            // writes the same value back.
            if (m_curEditNote as CNoteShape != null)
            {
                CNoteShape curNoteShape = (CNoteShape)m_curEditNote;
                // The box has no decimal places, so the value is a whole number from -100 through
                // 100.
                curNoteShape.m_ntNoteText.m_rcPadding.left = Convert.ToInt32(LeftPaddingUpDown.Value);
                m_pParent.Invalidate();
            }
        }

        /// <summary>
        /// 設定右側內縮。
        /// </summary>
        private void RightPaddingUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (m_curEditNote as CNoteShape != null)
            {
                CNoteShape curNoteShape = (CNoteShape)m_curEditNote;
                // Same as LeftPaddingUpDown_ValueChanged, for the right side.
                curNoteShape.m_ntNoteText.m_rcPadding.right = Convert.ToInt32(RightPaddingUpDown.Value);
                m_pParent.Invalidate();
            }
        }

        /// <summary>
        /// 設定頂端內縮。
        /// </summary>
        private void TopPaddingUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (m_curEditNote as CNoteShape != null)
            {
                CNoteShape curNoteShape = (CNoteShape)m_curEditNote;
                // Same as LeftPaddingUpDown_ValueChanged, for the top.
                curNoteShape.m_ntNoteText.m_rcPadding.top = Convert.ToInt32(TopPaddingUpDown.Value);
                m_pParent.Invalidate();
            }
        }

        /// <summary>
        /// 設定底部內縮。
        /// </summary>
        private void BottomPaddingUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (m_curEditNote as CNoteShape != null)
            {
                CNoteShape curNoteShape = (CNoteShape)m_curEditNote;
                // Same as LeftPaddingUpDown_ValueChanged, for the bottom.
                curNoteShape.m_ntNoteText.m_rcPadding.bottom = Convert.ToInt32(BottomPaddingUpDown.Value);
                m_pParent.Invalidate();
            }
        }
        #endregion
    }
}
