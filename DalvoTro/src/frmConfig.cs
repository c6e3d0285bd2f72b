/*
 * Shows and edits the recorder's general settings. Values come from the "DalvoTroConfig" registry
 * area through FsReg and from the project's ProjectFsp object, and are written back when the user
 * saves. Load disables every group and starts a 500 ms timer. Its single tick loads the settings,
 * probes the audio and video devices with SetDevice, and re-enables the form on success; if device
 * setup fails, the form closes. While the form is open, a 200 ms timer feeds microphone levels
 * into a VolumeBar drawn in panelVolume, and closing the form stops that timer and closes the AV
 * device. The video, Aero and layered-window checkboxes each finish by calling SetChkPreview,
 * which keeps the preview option consistent with them.
 */
namespace DalvoTro
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.IO;

    //*********************************************************************************************
    /// <summary>
    /// This class controls operations relative to the general configuration settings.
    /// </summary>
    /// 
    public class frmConfig : Form
    {
        /// <summary>
        /// Container that owns tmrInitDevice and tmrGetVol, so Dispose releases both timers.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private GroupBox frameEXE;
        private CheckBox chkHardware;
        private CheckBox chkLayeredWin;
        private CheckBox chkPreview;
        private CheckBox chkCloseAero;
        private CheckBox chkHideTool;
        private CheckBox chkEditTitle;
        private GroupBox framePhoto;
        private ComboBox cmbVideoSize;
        private CheckBox chkVideo;
        private PictureBox picPhoto;
        private Label lPhoto;
        private GroupBox frameVolume;
        private CheckBox chkLowVolDetect;
        private TrackBar trackBarVolume;
        private Label lVolume;
        private Button cmdSave;
        private Button cmdCancel;
        private Timer tmrInitDevice;
        private PictureBox picVideo;
        private Timer tmrGetVol;
        private OpenFileDialog dlgPhoto;
        /// <summary>
        /// Becomes true the first time SetDevice selects devices with video in use. chkVideo_Click
        /// reruns the device probe only while this is still false.
        /// </summary>
        private bool _hasSetVidDevice = false;
        private CheckBox chkSetVolBefRec;
        private Panel panelVolume;
        private Label lCheckVideo;
        private ComboBox cmbAudioQuality;
        private Label lAudioQuality;
        private LinkLabel llAudioQualityHelp;
        private ComboBox cmbFrameRate;
        private Label lFrameRate;

        /// <summary>
        /// Draws the live input level inside panelVolume; tmrGetVol_Tick updates it.
        /// </summary>
        private VolumeBar _volBar;

        /// <summary>
        /// Project settings. LoadConfigure reads video size, preview and audio bitrate from it.
        /// SaveConfigure changes and saves it only when project.fsp exists in _projectFolder.
        /// </summary>
        private readonly ProjectFsp _fsp;
        private readonly string _projectFolder;
        private readonly FrmScreenRecord _frmScreenRecord;

        /// <summary>
        /// Disposes the components container, which holds the timers, before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.frameEXE = new System.Windows.Forms.GroupBox();
            this.chkSetVolBefRec = new System.Windows.Forms.CheckBox();
            this.chkHardware = new System.Windows.Forms.CheckBox();
            this.chkLayeredWin = new System.Windows.Forms.CheckBox();
            this.chkPreview = new System.Windows.Forms.CheckBox();
            this.chkCloseAero = new System.Windows.Forms.CheckBox();
            this.chkHideTool = new System.Windows.Forms.CheckBox();
            this.chkEditTitle = new System.Windows.Forms.CheckBox();
            this.framePhoto = new System.Windows.Forms.GroupBox();
            this.picPhoto = new System.Windows.Forms.PictureBox();
            this.picVideo = new System.Windows.Forms.PictureBox();
            this.cmbVideoSize = new System.Windows.Forms.ComboBox();
            this.chkVideo = new System.Windows.Forms.CheckBox();
            this.lPhoto = new System.Windows.Forms.Label();
            this.frameVolume = new System.Windows.Forms.GroupBox();
            this.panelVolume = new System.Windows.Forms.Panel();
            this.chkLowVolDetect = new System.Windows.Forms.CheckBox();
            this.trackBarVolume = new System.Windows.Forms.TrackBar();
            this.lVolume = new System.Windows.Forms.Label();
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.lFrameRate = new System.Windows.Forms.Label();
            this.cmbFrameRate = new System.Windows.Forms.ComboBox();
            this.tmrInitDevice = new System.Windows.Forms.Timer(this.components);
            this.tmrGetVol = new System.Windows.Forms.Timer(this.components);
            this.dlgPhoto = new System.Windows.Forms.OpenFileDialog();
            this.lCheckVideo = new System.Windows.Forms.Label();
            this.cmbAudioQuality = new System.Windows.Forms.ComboBox();
            this.lAudioQuality = new System.Windows.Forms.Label();
            this.llAudioQualityHelp = new System.Windows.Forms.LinkLabel();
            this.frameEXE.SuspendLayout();
            this.framePhoto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picVideo)).BeginInit();
            this.frameVolume.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).BeginInit();
            this.SuspendLayout();
            // 
            // frameEXE
            // 
            this.frameEXE.Controls.Add(this.chkSetVolBefRec);
            this.frameEXE.Controls.Add(this.chkHardware);
            this.frameEXE.Controls.Add(this.chkLayeredWin);
            this.frameEXE.Controls.Add(this.chkPreview);
            this.frameEXE.Controls.Add(this.chkCloseAero);
            this.frameEXE.Controls.Add(this.chkHideTool);
            this.frameEXE.Controls.Add(this.chkEditTitle);
            this.frameEXE.Location = new System.Drawing.Point(12, 250);
            this.frameEXE.Name = "frameEXE";
            this.frameEXE.Size = new System.Drawing.Size(446, 176);
            this.frameEXE.TabIndex = 0;
            this.frameEXE.TabStop = false;
            this.frameEXE.Text = "Program";
            // 
            // chkSetVolBefRec
            // 
            this.chkSetVolBefRec.AutoSize = true;
            this.chkSetVolBefRec.ForeColor = System.Drawing.Color.Teal;
            this.chkSetVolBefRec.Location = new System.Drawing.Point(15, 67);
            this.chkSetVolBefRec.Name = "chkSetVolBefRec";
            this.chkSetVolBefRec.Size = new System.Drawing.Size(280, 16);
            this.chkSetVolBefRec.TabIndex = 9;
            this.chkSetVolBefRec.Text = "Show volume setting before recording of a new project";
            this.chkSetVolBefRec.UseVisualStyleBackColor = true;
            // 
            // chkHardware
            // 
            this.chkHardware.AutoSize = true;
            this.chkHardware.ForeColor = System.Drawing.Color.Teal;
            this.chkHardware.Location = new System.Drawing.Point(15, 155);
            this.chkHardware.Name = "chkHardware";
            this.chkHardware.Size = new System.Drawing.Size(338, 16);
            this.chkHardware.TabIndex = 7;
            this.chkHardware.Text = "Disabled hardware acceleration to record movie (win2000/XP only)";
            this.chkHardware.UseVisualStyleBackColor = true;
            // 
            // chkLayeredWin
            // 
            this.chkLayeredWin.AutoSize = true;
            this.chkLayeredWin.ForeColor = System.Drawing.Color.Teal;
            this.chkLayeredWin.Location = new System.Drawing.Point(33, 111);
            this.chkLayeredWin.Name = "chkLayeredWin";
            this.chkLayeredWin.Size = new System.Drawing.Size(142, 16);
            this.chkLayeredWin.TabIndex = 5;
            this.chkLayeredWin.Text = "Capture layered windows";
            this.chkLayeredWin.UseVisualStyleBackColor = true;
            this.chkLayeredWin.Click += new System.EventHandler(this.chkLayeredWin_Click);
            // 
            // chkPreview
            // 
            this.chkPreview.AutoSize = true;
            this.chkPreview.ForeColor = System.Drawing.Color.Teal;
            this.chkPreview.Location = new System.Drawing.Point(33, 133);
            this.chkPreview.Name = "chkPreview";
            this.chkPreview.Size = new System.Drawing.Size(188, 16);
            this.chkPreview.TabIndex = 6;
            this.chkPreview.Text = "Preview video when starting record";
            this.chkPreview.UseVisualStyleBackColor = true;
            // 
            // chkCloseAero
            // 
            this.chkCloseAero.AutoSize = true;
            this.chkCloseAero.ForeColor = System.Drawing.Color.Teal;
            this.chkCloseAero.Location = new System.Drawing.Point(15, 89);
            this.chkCloseAero.Name = "chkCloseAero";
            this.chkCloseAero.Size = new System.Drawing.Size(174, 16);
            this.chkCloseAero.TabIndex = 4;
            this.chkCloseAero.Text = "Close Aero effect (Vista / Win7)";
            this.chkCloseAero.UseVisualStyleBackColor = true;
            this.chkCloseAero.Click += new System.EventHandler(this.chkCloseAero_Click);
            // 
            // chkHideTool
            // 
            this.chkHideTool.AutoSize = true;
            this.chkHideTool.ForeColor = System.Drawing.Color.Teal;
            this.chkHideTool.Location = new System.Drawing.Point(15, 45);
            this.chkHideTool.Name = "chkHideTool";
            this.chkHideTool.Size = new System.Drawing.Size(359, 16);
            this.chkHideTool.TabIndex = 3;
            this.chkHideTool.Text = "Hide toolbar when recording (reappear when pointer moving to the top)";
            this.chkHideTool.UseVisualStyleBackColor = true;
            // 
            // chkEditTitle
            // 
            this.chkEditTitle.AutoSize = true;
            this.chkEditTitle.ForeColor = System.Drawing.Color.Teal;
            this.chkEditTitle.Location = new System.Drawing.Point(15, 23);
            this.chkEditTitle.Name = "chkEditTitle";
            this.chkEditTitle.Size = new System.Drawing.Size(190, 16);
            this.chkEditTitle.TabIndex = 1;
            this.chkEditTitle.Text = "Input title after recording is stopped";
            this.chkEditTitle.UseVisualStyleBackColor = true;
            // 
            // framePhoto
            // 
            this.framePhoto.Controls.Add(this.cmbFrameRate);
            this.framePhoto.Controls.Add(this.lFrameRate);
            this.framePhoto.Controls.Add(this.picPhoto);
            this.framePhoto.Controls.Add(this.picVideo);
            this.framePhoto.Controls.Add(this.cmbVideoSize);
            this.framePhoto.Controls.Add(this.chkVideo);
            this.framePhoto.Controls.Add(this.lPhoto);
            this.framePhoto.Location = new System.Drawing.Point(12, 13);
            this.framePhoto.Name = "framePhoto";
            this.framePhoto.Size = new System.Drawing.Size(216, 231);
            this.framePhoto.TabIndex = 2;
            this.framePhoto.TabStop = false;
            this.framePhoto.Text = "Photo / Video Setting";
            // 
            // cmbFrameRate
            // 
            this.cmbFrameRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFrameRate.FormattingEnabled = true;
            this.cmbFrameRate.Location = new System.Drawing.Point(111, 199);
            this.cmbFrameRate.Name = "cmbFrameRate";
            this.cmbFrameRate.Size = new System.Drawing.Size(78, 20);
            this.cmbFrameRate.TabIndex = 8;
            // 
            // lFrameRate
            // 
            this.lFrameRate.AutoSize = true;
            this.lFrameRate.ForeColor = System.Drawing.Color.Teal;
            this.lFrameRate.Location = new System.Drawing.Point(41, 202);
            this.lFrameRate.Name = "lFrameRate";
            this.lFrameRate.Size = new System.Drawing.Size(57, 12);
            this.lFrameRate.TabIndex = 7;
            this.lFrameRate.Text = "Frame rate:";
            // 
            // picPhoto
            // 
            this.picPhoto.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.picPhoto.Location = new System.Drawing.Point(25, 42);
            this.picPhoto.Name = "picPhoto";
            this.picPhoto.Size = new System.Drawing.Size(164, 124);
            this.picPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPhoto.TabIndex = 1;
            this.picPhoto.TabStop = false;
            // 
            // picVideo
            // 
            this.picVideo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.picVideo.Location = new System.Drawing.Point(25, 42);
            this.picVideo.Name = "picVideo";
            this.picVideo.Size = new System.Drawing.Size(164, 124);
            this.picVideo.TabIndex = 4;
            this.picVideo.TabStop = false;
            // 
            // cmbVideoSize
            // 
            this.cmbVideoSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVideoSize.FormattingEnabled = true;
            this.cmbVideoSize.Items.AddRange(new object[] {
            "160x120"});
            this.cmbVideoSize.Location = new System.Drawing.Point(111, 174);
            this.cmbVideoSize.Name = "cmbVideoSize";
            this.cmbVideoSize.Size = new System.Drawing.Size(78, 20);
            this.cmbVideoSize.TabIndex = 3;
            // 
            // chkVideo
            // 
            this.chkVideo.AutoSize = true;
            this.chkVideo.ForeColor = System.Drawing.Color.Teal;
            this.chkVideo.Location = new System.Drawing.Point(25, 176);
            this.chkVideo.Name = "chkVideo";
            this.chkVideo.Size = new System.Drawing.Size(52, 16);
            this.chkVideo.TabIndex = 2;
            this.chkVideo.Text = "Video";
            this.chkVideo.UseVisualStyleBackColor = true;
            this.chkVideo.Click += new System.EventHandler(this.chkVideo_Click);
            // 
            // lPhoto
            // 
            this.lPhoto.AutoSize = true;
            this.lPhoto.ForeColor = System.Drawing.Color.Teal;
            this.lPhoto.Location = new System.Drawing.Point(23, 23);
            this.lPhoto.Name = "lPhoto";
            this.lPhoto.Size = new System.Drawing.Size(143, 12);
            this.lPhoto.TabIndex = 0;
            this.lPhoto.Text = "Click to change photo picture";
            this.lPhoto.Visible = false;
            // 
            // frameVolume
            // 
            this.frameVolume.Controls.Add(this.llAudioQualityHelp);
            this.frameVolume.Controls.Add(this.panelVolume);
            this.frameVolume.Controls.Add(this.cmbAudioQuality);
            this.frameVolume.Controls.Add(this.chkLowVolDetect);
            this.frameVolume.Controls.Add(this.lAudioQuality);
            this.frameVolume.Controls.Add(this.trackBarVolume);
            this.frameVolume.Controls.Add(this.lVolume);
            this.frameVolume.Location = new System.Drawing.Point(242, 13);
            this.frameVolume.Name = "frameVolume";
            this.frameVolume.Size = new System.Drawing.Size(216, 231);
            this.frameVolume.TabIndex = 0;
            this.frameVolume.TabStop = false;
            this.frameVolume.Text = "Volume";
            // 
            // llAudioQualityHelp
            // 
            this.llAudioQualityHelp.AutoSize = true;
            this.llAudioQualityHelp.Location = new System.Drawing.Point(153, 200);
            this.llAudioQualityHelp.Name = "llAudioQualityHelp";
            this.llAudioQualityHelp.Size = new System.Drawing.Size(43, 12);
            this.llAudioQualityHelp.TabIndex = 11;
            this.llAudioQualityHelp.TabStop = true;
            this.llAudioQualityHelp.Text = "( 說明 )";
            this.llAudioQualityHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llAudioQualityHelp_LinkClicked);
            // 
            // panelVolume
            // 
            this.panelVolume.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelVolume.Location = new System.Drawing.Point(22, 117);
            this.panelVolume.Name = "panelVolume";
            this.panelVolume.Size = new System.Drawing.Size(169, 17);
            this.panelVolume.TabIndex = 8;
            // 
            // cmbAudioQuality
            // 
            this.cmbAudioQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAudioQuality.FormattingEnabled = true;
            this.cmbAudioQuality.Location = new System.Drawing.Point(80, 199);
            this.cmbAudioQuality.Name = "cmbAudioQuality";
            this.cmbAudioQuality.Size = new System.Drawing.Size(69, 20);
            this.cmbAudioQuality.TabIndex = 10;
            // 
            // chkLowVolDetect
            // 
            this.chkLowVolDetect.AutoSize = true;
            this.chkLowVolDetect.ForeColor = System.Drawing.Color.Teal;
            this.chkLowVolDetect.Location = new System.Drawing.Point(19, 176);
            this.chkLowVolDetect.Name = "chkLowVolDetect";
            this.chkLowVolDetect.Size = new System.Drawing.Size(159, 16);
            this.chkLowVolDetect.TabIndex = 2;
            this.chkLowVolDetect.Text = "Enable low volume detection";
            this.chkLowVolDetect.UseVisualStyleBackColor = true;
            // 
            // lAudioQuality
            // 
            this.lAudioQuality.AutoSize = true;
            this.lAudioQuality.ForeColor = System.Drawing.Color.Teal;
            this.lAudioQuality.Location = new System.Drawing.Point(17, 202);
            this.lAudioQuality.Name = "lAudioQuality";
            this.lAudioQuality.Size = new System.Drawing.Size(57, 12);
            this.lAudioQuality.TabIndex = 9;
            this.lAudioQuality.Text = "Frame rate:";
            // 
            // trackBarVolume
            // 
            this.trackBarVolume.Location = new System.Drawing.Point(15, 79);
            this.trackBarVolume.Name = "trackBarVolume";
            this.trackBarVolume.Size = new System.Drawing.Size(184, 45);
            this.trackBarVolume.TabIndex = 1;
            this.trackBarVolume.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarVolume.Scroll += new System.EventHandler(this.trackBarVolume_Scroll);
            // 
            // lVolume
            // 
            this.lVolume.AutoSize = true;
            this.lVolume.ForeColor = System.Drawing.Color.Teal;
            this.lVolume.Location = new System.Drawing.Point(5, 19);
            this.lVolume.Name = "lVolume";
            this.lVolume.Size = new System.Drawing.Size(144, 12);
            this.lVolume.TabIndex = 0;
            this.lVolume.Text = "1. using mic has better quality";
            // 
            // cmdSave
            // 
            this.cmdSave.Location = new System.Drawing.Point(318, 432);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(67, 22);
            this.cmdSave.TabIndex = 3;
            this.cmdSave.Text = "Save";
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(391, 432);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(67, 22);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // tmrInitDevice
            // 
            this.tmrInitDevice.Interval = 500;
            this.tmrInitDevice.Tick += new System.EventHandler(this.tmrInitDevice_Tick);
            // 
            // tmrGetVol
            // 
            this.tmrGetVol.Interval = 200;
            this.tmrGetVol.Tick += new System.EventHandler(this.tmrGetVol_Tick);
            // 
            // lCheckVideo
            // 
            this.lCheckVideo.BackColor = System.Drawing.Color.White;
            this.lCheckVideo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lCheckVideo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lCheckVideo.Location = new System.Drawing.Point(464, 140);
            this.lCheckVideo.Name = "lCheckVideo";
            this.lCheckVideo.Size = new System.Drawing.Size(393, 113);
            this.lCheckVideo.TabIndex = 8;
            this.lCheckVideo.Text = "Checking Audio / Video Devices ...";
            this.lCheckVideo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(467, 461);
            this.Controls.Add(this.lCheckVideo);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.frameVolume);
            this.Controls.Add(this.framePhoto);
            this.Controls.Add(this.frameEXE);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configure General";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmConfig_FormClosing);
            this.Load += new System.EventHandler(this.frmConfig_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmConfig_KeyUp);
            this.frameEXE.ResumeLayout(false);
            this.frameEXE.PerformLayout();
            this.framePhoto.ResumeLayout(false);
            this.framePhoto.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picVideo)).EndInit();
            this.frameVolume.ResumeLayout(false);
            this.frameVolume.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Only Name is persisted: LoadConfigure fills it from the registry, Global.SetCurDevice
        /// may replace it, and SaveConfigure writes it back.
        /// </summary>
        private AVDevice _curAudioDevice = default(AVDevice);
        private AVDevice _curVideoDevice = default(AVDevice);

        public frmConfig(ProjectFsp fsp, string ProjectPath, FrmScreenRecord frmScreenRecord)
        {
            this.InitializeComponent();
            this._fsp = fsp;
            this._projectFolder = ProjectPath;
            this._frmScreenRecord = frmScreenRecord;
            // The bar paints inside panelVolume, so the panel must already exist, which
            // InitializeComponent guarantees.
            this._volBar  = new VolumeBar(this.panelVolume);

            // Centres the "Checking devices" label horizontally, since the designer places it at
            // x=464, outside the client area. With the designer sizes, (467 - 393) / 2 = 37.
            this.lCheckVideo.Left = (this.ClientSize.Width - this.lCheckVideo.Width) / 2;

            // Empty names make sure the device names are never null before LoadConfigure replaces
            // them from the registry.
            _curAudioDevice.Category = "";
            _curAudioDevice.Name = "";
            _curVideoDevice.Category = "";
            _curVideoDevice.Name = "";
        }

        private void frmConfig_Load(object sender, EventArgs e)
        {
            Lang.FormCultureLanguage(this);

            // 多語言化下拉式清單
            string frameRateList = Lang.GetResource(Name, "frameRateList", "high\nmedium\nlow");
            // The localized list must split into exactly three entries, because indices 0–2 map to
            // high/medium/low when loading and saving. For example, "high\n\nlow" drops the empty
            // entry, yields two items and falls back to the English names.
            string[] frameRateArr = frameRateList.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (frameRateArr.Length != 3)
                frameRateArr = new string[] { "high", "medium", "low" };
            cmbFrameRate.Items.AddRange(frameRateArr);  // http://msdn.microsoft.com/en-us/library/y2cxts33%28v=vs.80%29.aspx

            // Same three-entry rule: audio quality indices 0, 1 and 2 stand for bitrates 96, 64
            // and 32.
            string audioQualityList = Lang.GetResource(this.Name, "audioQualityList", "best\ngood\nnormal");
            string[] audioQualityArr = audioQualityList.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (audioQualityArr.Length != 3)
                audioQualityArr = new string[] { "best", "good", "normal" };
            cmbAudioQuality.Items.AddRange(audioQualityArr);

            // For version values below 60, the two indented sub-options are moved left (x 33 → 15)
            // to line up with chkCloseAero.
            if (PointConfig.GetWinVersion() < 60)   // http://stackoverflow.com/questions/9445537/how-to-get-correct-windows-version-from-environment-osversion
            {
                chkLayeredWin.Left = chkCloseAero.Left; // Win XP的畫面效果較佳 (不需check chkLayeredWin)
                chkPreview.Left = chkCloseAero.Left;
            }

            // 等 SetDevice 完成後再解除disable
            framePhoto.Enabled = false;
            // Everything stays disabled until tmrInitDevice_Tick finishes device setup, so no
            // setting can change or be saved half-initialized.
            frameVolume.Enabled = false;
            frameEXE.Enabled = false;
            cmdSave.Enabled = false;
            cmdCancel.Enabled = false;
            this.Enabled = false;

            // Runs the slow device probe from a timer 500 ms later, after Load has returned and
            // the form can be shown.
            tmrInitDevice.Enabled = true; // 等form表單跳出來
        }

        private void tmrInitDevice_Tick(object sender, EventArgs e)
        {
            // Turning the timer off first makes this handler run once.
            tmrInitDevice.Enabled = false;
            try
            {
                LoadConfigure();

                // Refresh paints the label immediately, because SetDevice blocks the UI thread and
                // no normal repaint would happen until it returns.
                lCheckVideo.Visible = true;
                lCheckVideo.Refresh();
                if (SetDevice() == false)
                {
                    // Closing raises FormClosing, which stops volume polling and closes the AV
                    // device.
                    Close();
                    return;
                }

                lCheckVideo.Visible = false;
                lCheckVideo.Refresh();

                // Must run after SetDevice, which may uncheck or disable chkVideo.
                SetChkPreview();

                // 解除 disable
                framePhoto.Enabled = true;
                frameVolume.Enabled = true;
                frameEXE.Enabled = true;
                cmdSave.Enabled = true;
                cmdCancel.Enabled = true;
                this.Enabled = true;
            }
            catch (Exception ex)
            {
                // On an exception only Save, Cancel and the form are re-enabled. The group boxes
                // stay disabled, but Save still writes whatever values were loaded.
                MessageBox.Show(ex.Message, "tmrInitDevice_Tick");
                // 解除 disable
                cmdSave.Enabled = true;
                cmdCancel.Enabled = true;
                this.Enabled = true;
            }
        }

        private void LoadConfigure()
        {
            // Missing registry values give empty device names.
            _curAudioDevice.Name = FsReg.GetRegValue("DalvoTroConfig", "audioDevice", "");
            _curVideoDevice.Name = FsReg.GetRegValue("DalvoTroConfig", "videoDevice", "");

            // The list is rebuilt so indices 0–2 match the size strings in the switch below and in
            // SaveConfigure.
            cmbVideoSize.Items.Clear();
            cmbVideoSize.Items.Add("160x120");
            cmbVideoSize.Items.Add("240x180");
            cmbVideoSize.Items.Add("320x240");
            cmbVideoSize.SelectedIndex = 0;

            chkVideo.Checked = true;
            
            // Video counts as on only when the project size is exactly one of the three strings.
            // Any other value, such as "", clears video and preview.
            switch (_fsp.VideoSize)
            {
                case "160x120":
                    cmbVideoSize.SelectedIndex = 0;
                    break;
                case "240x180":
                    cmbVideoSize.SelectedIndex = 1;
                    break;
                case "320x240":
                    cmbVideoSize.SelectedIndex = 2;
                    break;
                default:
                    chkVideo.Checked = false;
                    chkPreview.Checked = false;
                    cmbVideoSize.Enabled = false;
                    break;
            }

            // Both stay locked here; SetDevice re-enables chkVideo and sets cmbVideoSize from
            // chkVideo's state.
            chkVideo.Enabled = false;
            cmbVideoSize.Enabled = false;

            // Only the exact string "1" reads as checked. Defaults: the first four options are on,
            // hardware and layered capture are off.
            chkLowVolDetect.Checked = (FsReg.GetRegValue("DalvoTroConfig", "chkLowVolDetect", "1") == "1") ? true : false;
            chkEditTitle.Checked = (FsReg.GetRegValue("DalvoTroConfig", "chkEditTitle", "1") == "1") ? true : false;
            chkHideTool.Checked = (FsReg.GetRegValue("DalvoTroConfig", "chkHideTool", "1") == "1") ? true : false;
            chkSetVolBefRec.Checked = (FsReg.GetRegValue("DalvoTroConfig", "chkSetVolBefRec", "1") == "1") ? true : false;
            chkHardware.Checked = (FsReg.GetRegValue("DalvoTroConfig", "chkHardware", "0") == "1") ? true : false;
            chkLayeredWin.Checked = (FsReg.GetRegValue("DalvoTroConfig", "chkLayeredWin", "0") == "1") ? true : false;
            // Preview is read from the project, not from the registry key that SaveConfigure also
            // writes.
            chkPreview.Checked = (_fsp.VideoPreview == "1") ? true : false;

            // The Aero box stays disabled unless the version value is 60 or 61.
            chkCloseAero.Enabled = false;
            if (PointConfig.GetWinVersion() == 60 || PointConfig.GetWinVersion() == 61)  // http://stackoverflow.com/questions/9445537/how-to-get-correct-windows-version-from-environment-osversion
            {
                // Windows Vista / Win 7
                chkHardware.Enabled = false; // Vista, Win7 不能設定 Hardware 錄影
                chkHardware.Checked = false;

                chkCloseAero.Enabled = true;

                bool result;
                Win32API.DwmIsCompositionEnabled(out result);
                // The box shows checked when DWM composition is currently off.
                chkCloseAero.Checked = !result;

                // http://support.microsoft.com/kb/975923/zh-tw
                if (chkCloseAero.Checked == false)
                {
                    // While composition is on, layered-window capture is forced on and locked.
                    // chkCloseAero_Click applies the same rule when the user toggles Aero.
                    chkLayeredWin.Checked = true;
                    chkLayeredWin.Enabled = false; 
                }
            }

            // For version values of 62 or more, hardware acceleration is forced off, and the Aero
            // and layered boxes are locked in the checked state.
            if (PointConfig.GetWinVersion() >= 62)  // http://stackoverflow.com/questions/9445537/how-to-get-correct-windows-version-from-environment-osversion
            {
                // Win 8
                chkHardware.Checked = false;
                chkHardware.Enabled = false;

                chkCloseAero.Checked = true;
                chkCloseAero.Enabled = false;// Win2012Server 無 Aero 效果

                chkLayeredWin.Checked = true;
                chkLayeredWin.Enabled = false;
            }

            // An unknown stored value leaves SelectedIndex at -1, and then SaveConfigure writes no
            // frameRateLevel.
            switch(FsReg.GetRegValue("DalvoTroConfig", "frameRateLevel", "medium"))
            {
                case "high":
                    cmbFrameRate.SelectedIndex = 0;
                    break;
                case "medium":
                    cmbFrameRate.SelectedIndex = 1;
                    break;
                case "low":
                    cmbFrameRate.SelectedIndex = 2;
                    break;
            }

            // Audio quality
            llAudioQualityHelp.Visible = false;
            // Non-numeric text throws here, and tmrInitDevice_Tick catches it.
            int AudioBitrate = Convert.ToInt32(_fsp.AudioBitrate);
            switch (AudioBitrate)
            {
                case 96:
                    cmbAudioQuality.SelectedIndex = 0;
                    break;
                case 64:
                    cmbAudioQuality.SelectedIndex = 1;
                    break;
                case 32:
                    cmbAudioQuality.SelectedIndex = 2;
                    break;
                // Any other bitrate, for example 128, is shown as index 2 and becomes 32 if the
                // user saves with a project file present.
                default:
                    cmbAudioQuality.SelectedIndex = 2;
                    break;
            }
        }

        private void SaveConfigure()
        {
            // Project FSP

            if (File.Exists(_projectFolder + "\\project.fsp"))
            {
                // Without project.fsp, none of the project fields change and only the registry is
                // written.
                _fsp.VideoPreview = (chkPreview.Checked) ? "1" : "0";
                if (chkVideo.Checked == false)
                {
                    // An empty size is the value LoadConfigure reads back as "no video".
                    _fsp.VideoSize = "";
                    FsReg.SetRegValue("DalvoTroConfig", "videoSize", "");
                }
                else
                {
                    // The size index also sets the video bitrate: 0 → 96, 1 → 192, 2 → 320. Index
                    // -1 changes nothing.
                    switch (cmbVideoSize.SelectedIndex)
                    {
                        case 0:
                            _fsp.VideoSize = "160x120";
                            FsReg.SetRegValue("DalvoTroConfig", "videoSize", "160x120");
                            _fsp.VideoBitrate = "96";
                            break;
                        case 1:
                            _fsp.VideoSize = "240x180";
                            FsReg.SetRegValue("DalvoTroConfig", "videoSize", "240x180");
                            _fsp.VideoBitrate = "192";
                            break;
                        case 2:
                            _fsp.VideoSize = "320x240";
                            FsReg.SetRegValue("DalvoTroConfig", "videoSize", "320x240");
                            _fsp.VideoBitrate = "320";
                            break;
                    }
                }

                // Audio Quality
                switch (cmbAudioQuality.SelectedIndex)
                {
                    case 0:
                        _fsp.AudioBitrate = "96";
                        break;
                    case 1:
                        _fsp.AudioBitrate = "64";
                        break;
                    case 2:
                        _fsp.AudioBitrate = "32";
                        break;
                }

                _fsp.Save("");
            }

            // The audio device is saved every time. The video device is saved only while video is
            // checked, so otherwise the earlier registry value stays.
            FsReg.SetRegValue("DalvoTroConfig", "audioDevice", _curAudioDevice.Name);

            if (chkVideo.Checked)
            {
                FsReg.SetRegValue("DalvoTroConfig", "videoDevice", _curVideoDevice.Name);
            }

            FsReg.SetRegValue("DalvoTroConfig", "chkLowVolDetect", (chkLowVolDetect.Checked) ? "1" : "0");
            FsReg.SetRegValue("DalvoTroConfig", "chkEditTitle", (chkEditTitle.Checked) ? "1" : "0");
            FsReg.SetRegValue("DalvoTroConfig", "chkHideTool", (chkHideTool.Checked) ? "1" : "0");
            FsReg.SetRegValue("DalvoTroConfig", "chkSetVolBefRec", (chkSetVolBefRec.Checked) ? "1" : "0");
            FsReg.SetRegValue("DalvoTroConfig", "chkHardware", (chkHardware.Checked) ? "1" : "0");
            // The acceleration level is applied to the system on every save, not only when the box
            // changed.
            if (chkHardware.Checked)
                FsApi.SetHardAcceleration(5);   // 5 : All of scheme
            else
                FsApi.SetHardAcceleration(0);   // 0 : No acceleration
            FsReg.SetRegValue("DalvoTroConfig", "chkLayeredWin", (chkLayeredWin.Checked) ? "1" : "0");
            // Written to the registry even though LoadConfigure takes preview from the project.
            FsReg.SetRegValue("DalvoTroConfig", "chkPreview", (chkPreview.Checked) ? "1" : "0");
            // An index of -1 writes nothing and keeps the stored level.
            switch (cmbFrameRate.SelectedIndex)
            {
                case 0:
                    FsReg.SetRegValue("DalvoTroConfig", "frameRateLevel", "high");
                    break;
                case 1:
                    FsReg.SetRegValue("DalvoTroConfig", "frameRateLevel", "medium");
                    break;
                case 2:
                    FsReg.SetRegValue("DalvoTroConfig", "frameRateLevel", "low");
                    break;
            }

            // Audio Quality
            switch (cmbAudioQuality.SelectedIndex)
            {
                case 0:
                    FsReg.SetRegValue("DalvoTroConfig", "audioBitrate", "96");
                    break;
                case 1:
                    FsReg.SetRegValue("DalvoTroConfig", "audioBitrate", "64");
                    break;
                case 2:
                    FsReg.SetRegValue("DalvoTroConfig", "audioBitrate", "32");
                    break;
            }
        }

        /// <summary>
        /// Resets the device layer, selects current devices and probes them, then sets up the video
        /// and volume controls from the result. It returns false only when the reset fails or the
        /// probe returns -1, and the caller then closes the form.
        /// </summary>
        private bool SetDevice()
        {
            trackBarVolume.Enabled = true;
            chkVideo.Enabled = true;
            // Polling stops before the devices are reset and set again; later branches restart it.
            tmrGetVol.Enabled = false;

            if (chkVideo.Checked)
            {
                picPhoto.Visible = false;
                cmbVideoSize.Enabled = true;
            }
            else
            {
                picPhoto.Visible = true;
                cmbVideoSize.Enabled = false;
            }

            // A return value of 0 from the reset counts as failure.
            if (FsApi.fsResetAVDevice() == 0)
            {
                MessageBox.Show("ResetAVDevice Error!");
                return false;
            }

            // Get AV devices in the system
            AVDevice[] audioDevice = null;
            AVDevice[] videoDevice = null;
            // The audio result is ignored; only the presence of a video device changes the UI.
            Global.GetDeviceAry(ref audioDevice, "audio");
            bool bHaveVideoDevice = Global.GetDeviceAry(ref videoDevice, "video");

            // 如果系統沒有video device(driver)
            if (bHaveVideoDevice == false)
            {
                // With no video device, the video option is forced off and locked, and the photo
                // box is shown instead.
                chkVideo.Enabled = false;
                chkVideo.Checked = false;
                picPhoto.Visible = true;
                cmbVideoSize.Enabled = false;
            }

            //Set AV device
            if (chkVideo.Checked == false && _hasSetVidDevice == false)
            {
                // 未使用 video 且是第一次設定設備
                Global.SetCurDevice(true, false, ref _curVideoDevice, ref _curAudioDevice, videoDevice, audioDevice);
            }
            else
            {
                // SetCurDevice gets true as its first argument only on a first call with video
                // off. Once any call has run with video, later calls pass false.
                _hasSetVidDevice = true;
                Global.SetCurDevice(false, false, ref _curVideoDevice, ref _curAudioDevice, videoDevice, audioDevice);
            }

            // A 1024-character buffer filled with spaces is passed to the probe. Afterwards, a
            // zero character anywhere in it is taken to mean that an audio device opened.
            char[] channelName = new char[1024];
            for (int i = 0; i < channelName.Length; ++i)
                channelName[i] = ' ';

            // Probes at 160x120 into picVideo's window handle, using the current audio device
            // name.
            int checkResult = Global.DoubleCheckAVDevice(picVideo.Handle, 160, 120, channelName, _curAudioDevice.Name);
            switch (checkResult)
            {
                // -1 is fatal: the checking label is hidden, a message is shown, and SetDevice
                // returns false.
                case -1:
                    lCheckVideo.Visible = false;
                    lCheckVideo.Refresh();
                    MessageBox.Show(Lang.GetResource("frmConfig", "msgNoAudio", ""), Global.MsgTitle);
                    return false;

                // 1 turns video off, with a message if it was on, and still goes on to the volume
                // check below.
                case 1:
                    if (chkVideo.Checked)
                    {
                        MessageBox.Show(Lang.GetResource("frmDevice", "msgFailToOpenVideoDevice", "Fail to open video device"), Global.MsgTitle);
                        chkVideo.Checked = false;
                        picPhoto.Visible = true;
                        cmbVideoSize.Enabled = false;
                    }
                    break;

                // 2 locks the slider at its maximum, starts level polling, and skips the volume
                // read below.
                case 2:
                    trackBarVolume.Enabled = false;
                    trackBarVolume.Value = trackBarVolume.Maximum;
                    tmrGetVol.Enabled = true;
                    break;
                
                // 3 needs no change here and goes on to the volume check. Other values return true
                // with the slider enabled and no polling.
                case 3:
                    break;
            }

            if (checkResult == 1 || checkResult == 3)
            {
                bool areOpenedAudioDevices = false;

                for (int i = 0; i < channelName.Length; ++i)
                {
                    if (channelName[i] == 0)
                    {
                        areOpenedAudioDevices = true;
                        break;
                    }
                }
                // 假如沒有任何audio device成功開啟
                if (areOpenedAudioDevices == false)
                {
                    // 設定 lVolume 文字訊息 和 trackBarVolume 為致灰
                    lVolume.Text = Lang.GetResource("frmConfig", "msgGetVolumeError", "");
                    // No device opened: red error text, slider locked at 0, and no polling. This
                    // still returns true, so the form stays open.
                    lVolume.ForeColor = Color.Red;
                    lVolume.Left = panelVolume.Left;
                    trackBarVolume.Enabled = false;
                    trackBarVolume.Value = 0;
                    
                    return true;
                    
                }

                // A negative scale means the volume could not be read. The same error UI is shown,
                // but level polling still starts.
                int num = FsApi.GetVolumeScale();
                if (num < 0)
                {
                    // 設定 lVolume 文字訊息 和 trackBarVolume 為致灰
                    lVolume.Text = Lang.GetResource("frmConfig", "msgGetVolumeError", "");
                    lVolume.ForeColor = Color.Red;
                    lVolume.Left = panelVolume.Left;

                    trackBarVolume.Enabled = false;
                    trackBarVolume.Value = 0;
                    tmrGetVol.Enabled = true;
                    return true;
                }
                // The slider keeps the TrackBar default range of 0–10, so the scale must lie
                // within it or setting Value throws.
                trackBarVolume.Value = num;
                tmrGetVol.Enabled = true;
            }

            return true;
        }

        private void SetChkPreview()
        {
            // Preview is enabled only when Aero is closed, layered capture is off, and video is
            // both enabled and checked. Otherwise it is unchecked, so a save stores "0". Because
            // layered capture is locked checked for version values of 62 or more, preview is
            // always off there.
            if (chkCloseAero.Checked && !chkLayeredWin.Checked && chkVideo.Enabled && chkVideo.Checked)
                chkPreview.Enabled = true;
            else
            {
                chkPreview.Enabled = false;
                chkPreview.Checked = false;
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                // A failed save is reported, and the form closes either way.
                SaveConfigure();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Save configure error!");
            }
            this.Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void trackBarVolume_Scroll(object sender, EventArgs e)
        {
            // Each slider move goes straight to the device; Cancel does not undo it.
            FsApi.SetVolumeScale(trackBarVolume.Value);
        }

        /// <summary>
        /// Every way of closing (Save, Cancel, Escape, or a failed setup) comes through here.
        /// Polling stops before the device closes so no tick reads a closed device.
        /// </summary>
        private void frmConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            tmrGetVol.Enabled = false;
            FsApi.CloseAVDevice();
        }

        private void tmrGetVol_Tick(object sender, EventArgs e)
        {
            // Runs every 200 ms while polling is on.
            int volume = FsApi.GetAudioVolume();
            _volBar.SetVolume(volume);
        }

        private void chkVideo_Click(object sender, EventArgs e)
        {
            // Click arrives after Checked has toggled. The first time video is turned on, the full
            // device probe reruns, and SetDevice may turn video off again.
            if (chkVideo.Checked && !_hasSetVidDevice)    // 若chkVideo這項目開啟(打勾), 並且尚未設定视讯装置
            {
                lCheckVideo.Visible = true;
                lCheckVideo.Refresh();
                // 重做receive & audio object 設定
                SetDevice();
                lCheckVideo.Visible = false;
                lCheckVideo.Refresh();
            }
            else if (chkVideo.Checked)
            {
                picPhoto.Visible = false;
                cmbVideoSize.Enabled = true;
            }
            else
            {
                picPhoto.Visible = true;
                cmbVideoSize.Enabled = false;
            }

            SetChkPreview();
        }

        private void chkCloseAero_Click(object sender, EventArgs e)
        {
            if (chkCloseAero.Checked)
            {
                // Asks DWM to turn composition off, then re-reads the real state. If it is still
                // on, the checkbox is reverted and a failure message is shown.
                Win32API.DwmEnableComposition(Win32API.CompositionAction.DWM_EC_DISABLECOMPOSITION);
                bool AeroState;
                Win32API.DwmIsCompositionEnabled(out AeroState);
                if (AeroState == false)
                {
                    // With composition off, layered capture is unlocked and cleared, which may
                    // allow preview.
                    chkLayeredWin.Enabled = true;
                    chkLayeredWin.Checked = false;
                    MessageBox.Show(Lang.GetResource(this.Name, "msgAeroChanged", "Change Aero State successfully!"));
                }
                else
                {
                    chkCloseAero.Checked = false;
                    MessageBox.Show(Lang.GetResource(this.Name, "msgCloseAeroFail", "Aero failed to stop"));
                }
            }
            else
            {
                // Turning Aero back on is checked the same way. On success, layered capture is
                // locked on again, as in LoadConfigure.
                Win32API.DwmEnableComposition(Win32API.CompositionAction.DWM_EC_ENABLECOMPOSITION);
                bool AeroState;
                Win32API.DwmIsCompositionEnabled(out AeroState);
                if (AeroState == true)
                {
                    chkLayeredWin.Enabled = false;
                    chkLayeredWin.Checked = true;
                    MessageBox.Show(Lang.GetResource(this.Name, "msgAeroChanged", "Change Aero State successfully!"));
                }
                else
                {
                    chkCloseAero.Checked = true;
                    MessageBox.Show(Lang.GetResource(this.Name, "msgStartAeroFail", "Aero failed to start"));
                }
            }

            SetChkPreview();
        }

        private void chkLayeredWin_Click(object sender, EventArgs e)
        {
            // Only the preview option depends on this box.
            SetChkPreview();
        }

        private void frmConfig_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape closes without saving, just like Cancel.
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }

        private void llAudioQualityHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The message text comes from resources, with an English fallback.
            MessageBox.Show(Lang.GetResource("frmConfig", "msglAudioQualityHelp", "Cannot set audio quality if project is not empty."));
        }

    }
}
