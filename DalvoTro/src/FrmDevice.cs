/*
 * Implements a dialog for choosing and testing the audio and video capture devices, then saving
 * the choice to the registry and the project object. Load starts a one-shot timer whose tick reads
 * the stored names and size, fills the size list and calls SetDevice. SetDevice resets the native
 * device layer, lists the devices, probes the chosen pair into picVideo and sets the volume and
 * mixer controls from the probe result. Changing a device or pressing Refresh goes through
 * ResetDevice, which closes the device before calling SetDevice again. Save writes the choice, and
 * closing always stops volume polling and closes the device.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
	public class FrmDevice : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox frameVideoDevice;
		private System.Windows.Forms.PictureBox picVideo;
		private System.Windows.Forms.Label lCamera;
		private System.Windows.Forms.ComboBox cmbVideoDevice;
		private System.Windows.Forms.Label lVideoSize;
		private System.Windows.Forms.ComboBox cmbVideoSize;
		private System.Windows.Forms.CheckBox chkVideo;
		private System.Windows.Forms.GroupBox frameAudioDevice;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Label lMicrophone;
		private System.Windows.Forms.ComboBox cmbAudioDevice;
		private System.Windows.Forms.TrackBar trackBarVolume;
		private System.Windows.Forms.Timer tmrInitDevice;
		private System.Windows.Forms.Panel panelVideo;
		private System.Windows.Forms.Label lVolumeLevel;
		private System.Windows.Forms.Button cmdRefresh;
		private System.Windows.Forms.Button cmdSave;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Label lDeviceChecking;
		private System.Windows.Forms.Timer tmrGetVol;
		private System.Windows.Forms.Label lVideoMsg;
		private System.Windows.Forms.Panel panelVolume;

		/// <summary>
		/// Makes sure the DV notice box appears at most once per dialog.
		/// </summary>
		private bool _hasShownDvMsg;
		/// <summary>
		/// Becomes true the first time SetDevice runs with video enabled; chkVideo_Click checks it
		/// to decide whether enabling video needs a full device probe.
		/// </summary>
		private bool _hasSetVidDevice;
		private AVDevice _curAudioDevice = new AVDevice();
		private AVDevice _curVideoDevice = new AVDevice();
		/// <summary>
		/// Size string as "WxH"; an empty value means video is off in the project.
		/// </summary>
		private string _curVideoSize = "";
		private VolumeBar _volBar;
		/// <summary>
		/// True only while ResetDevice runs after an audio device change, so SetDevice probes with
		/// CheckAVDevice instead of DoubleCheckAVDevice.
		/// </summary>
		private bool _changeAudioDev;
        private ProjectFsp _Fsp = null;

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.frameVideoDevice = new System.Windows.Forms.GroupBox();
			this.lCamera = new System.Windows.Forms.Label();
			this.cmbVideoDevice = new System.Windows.Forms.ComboBox();
			this.lVideoSize = new System.Windows.Forms.Label();
			this.cmbVideoSize = new System.Windows.Forms.ComboBox();
			this.chkVideo = new System.Windows.Forms.CheckBox();
			this.panelVideo = new System.Windows.Forms.Panel();
			this.lDeviceChecking = new System.Windows.Forms.Label();
			this.picVideo = new System.Windows.Forms.PictureBox();
			this.lVideoMsg = new System.Windows.Forms.Label();
			this.frameAudioDevice = new System.Windows.Forms.GroupBox();
			this.panelVolume = new System.Windows.Forms.Panel();
			this.lVolumeLevel = new System.Windows.Forms.Label();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.lMicrophone = new System.Windows.Forms.Label();
			this.cmbAudioDevice = new System.Windows.Forms.ComboBox();
			this.trackBarVolume = new System.Windows.Forms.TrackBar();
			this.tmrInitDevice = new System.Windows.Forms.Timer(this.components);
			this.cmdRefresh = new System.Windows.Forms.Button();
			this.cmdSave = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.tmrGetVol = new System.Windows.Forms.Timer(this.components);
			this.frameVideoDevice.SuspendLayout();
			this.panelVideo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picVideo)).BeginInit();
			this.frameAudioDevice.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).BeginInit();
			this.SuspendLayout();
			// 
			// frameVideoDevice
			// 
			this.frameVideoDevice.Controls.Add(this.lCamera);
			this.frameVideoDevice.Controls.Add(this.cmbVideoDevice);
			this.frameVideoDevice.Controls.Add(this.lVideoSize);
			this.frameVideoDevice.Controls.Add(this.cmbVideoSize);
			this.frameVideoDevice.Controls.Add(this.chkVideo);
			this.frameVideoDevice.Controls.Add(this.panelVideo);
			this.frameVideoDevice.Location = new System.Drawing.Point(16, 8);
			this.frameVideoDevice.Name = "frameVideoDevice";
			this.frameVideoDevice.Size = new System.Drawing.Size(297, 281);
			this.frameVideoDevice.TabIndex = 0;
			this.frameVideoDevice.TabStop = false;
			this.frameVideoDevice.Text = "Video Device";
			// 
			// lCamera
			// 
			this.lCamera.ForeColor = System.Drawing.Color.Teal;
			this.lCamera.Location = new System.Drawing.Point(2, 243);
			this.lCamera.Name = "lCamera";
			this.lCamera.Size = new System.Drawing.Size(55, 12);
			this.lCamera.TabIndex = 8;
			this.lCamera.Text = "Device:";
			this.lCamera.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cmbVideoDevice
			// 
			this.cmbVideoDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbVideoDevice.FormattingEnabled = true;
			this.cmbVideoDevice.Location = new System.Drawing.Point(62, 240);
			this.cmbVideoDevice.Name = "cmbVideoDevice";
			this.cmbVideoDevice.Size = new System.Drawing.Size(211, 20);
			this.cmbVideoDevice.TabIndex = 7;
			this.cmbVideoDevice.DropDownClosed += new System.EventHandler(this.cmbVideoDevice_DropDownClosed);
			// 
			// lVideoSize
			// 
			this.lVideoSize.AutoSize = true;
			this.lVideoSize.ForeColor = System.Drawing.Color.Teal;
			this.lVideoSize.Location = new System.Drawing.Point(131, 22);
			this.lVideoSize.Name = "lVideoSize";
			this.lVideoSize.Size = new System.Drawing.Size(58, 12);
			this.lVideoSize.TabIndex = 6;
			this.lVideoSize.Text = "Video Size:";
			// 
			// cmbVideoSize
			// 
			this.cmbVideoSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbVideoSize.FormattingEnabled = true;
			this.cmbVideoSize.Location = new System.Drawing.Point(195, 17);
			this.cmbVideoSize.Name = "cmbVideoSize";
			this.cmbVideoSize.Size = new System.Drawing.Size(78, 20);
			this.cmbVideoSize.TabIndex = 5;
			this.cmbVideoSize.DropDownClosed += new System.EventHandler(this.cmbVideoSize_DropDownClosed);
			// 
			// chkVideo
			// 
			this.chkVideo.AutoSize = true;
			this.chkVideo.ForeColor = System.Drawing.Color.Teal;
			this.chkVideo.Location = new System.Drawing.Point(29, 22);
			this.chkVideo.Name = "chkVideo";
			this.chkVideo.Size = new System.Drawing.Size(52, 16);
			this.chkVideo.TabIndex = 4;
			this.chkVideo.Text = "Video";
			this.chkVideo.UseVisualStyleBackColor = true;
			this.chkVideo.Click += new System.EventHandler(this.chkVideo_Click);
			// 
			// panelVideo
			// 
			this.panelVideo.BackColor = System.Drawing.Color.Black;
			this.panelVideo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelVideo.Controls.Add(this.lDeviceChecking);
			this.panelVideo.Controls.Add(this.picVideo);
			this.panelVideo.Controls.Add(this.lVideoMsg);
			this.panelVideo.Location = new System.Drawing.Point(29, 46);
			this.panelVideo.Name = "panelVideo";
			this.panelVideo.Size = new System.Drawing.Size(244, 184);
			this.panelVideo.TabIndex = 9;
			// 
			// lDeviceChecking
			// 
			this.lDeviceChecking.BackColor = System.Drawing.Color.White;
			this.lDeviceChecking.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lDeviceChecking.Location = new System.Drawing.Point(27, 68);
			this.lDeviceChecking.Name = "lDeviceChecking";
			this.lDeviceChecking.Size = new System.Drawing.Size(186, 36);
			this.lDeviceChecking.TabIndex = 1;
			this.lDeviceChecking.Text = "Checking audio / video device ...";
			this.lDeviceChecking.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// picVideo
			// 
			this.picVideo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.picVideo.Location = new System.Drawing.Point(24, 16);
			this.picVideo.Name = "picVideo";
			this.picVideo.Size = new System.Drawing.Size(192, 144);
			this.picVideo.TabIndex = 0;
			this.picVideo.TabStop = false;
			// 
			// lVideoMsg
			// 
			this.lVideoMsg.ForeColor = System.Drawing.Color.White;
			this.lVideoMsg.Location = new System.Drawing.Point(16, 80);
			this.lVideoMsg.Name = "lVideoMsg";
			this.lVideoMsg.Size = new System.Drawing.Size(209, 33);
			this.lVideoMsg.TabIndex = 2;
			this.lVideoMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// frameAudioDevice
			// 
			this.frameAudioDevice.Controls.Add(this.panelVolume);
			this.frameAudioDevice.Controls.Add(this.lVolumeLevel);
			this.frameAudioDevice.Controls.Add(this.checkBox2);
			this.frameAudioDevice.Controls.Add(this.checkBox1);
			this.frameAudioDevice.Controls.Add(this.lMicrophone);
			this.frameAudioDevice.Controls.Add(this.cmbAudioDevice);
			this.frameAudioDevice.Controls.Add(this.trackBarVolume);
			this.frameAudioDevice.Location = new System.Drawing.Point(16, 296);
			this.frameAudioDevice.Name = "frameAudioDevice";
			this.frameAudioDevice.Size = new System.Drawing.Size(297, 140);
			this.frameAudioDevice.TabIndex = 1;
			this.frameAudioDevice.TabStop = false;
			this.frameAudioDevice.Text = "Audio Device";
			// 
			// panelVolume
			// 
			this.panelVolume.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelVolume.Location = new System.Drawing.Point(62, 52);
			this.panelVolume.Name = "panelVolume";
			this.panelVolume.Size = new System.Drawing.Size(211, 18);
			this.panelVolume.TabIndex = 15;
			// 
			// lVolumeLevel
			// 
			this.lVolumeLevel.ForeColor = System.Drawing.Color.Teal;
			this.lVolumeLevel.Location = new System.Drawing.Point(2, 25);
			this.lVolumeLevel.Name = "lVolumeLevel";
			this.lVolumeLevel.Size = new System.Drawing.Size(55, 18);
			this.lVolumeLevel.TabIndex = 14;
			this.lVolumeLevel.Text = "Level:";
			this.lVolumeLevel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.ForeColor = System.Drawing.Color.Teal;
			this.checkBox2.Location = new System.Drawing.Point(163, 115);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(77, 16);
			this.checkBox2.TabIndex = 13;
			this.checkBox2.Text = "checkBox2";
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox2.Visible = false;
			this.checkBox2.Click += new System.EventHandler(this.checkBox2_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.ForeColor = System.Drawing.Color.Teal;
			this.checkBox1.Location = new System.Drawing.Point(62, 115);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(77, 16);
			this.checkBox1.TabIndex = 12;
			this.checkBox1.Text = "checkBox1";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.Visible = false;
			this.checkBox1.Click += new System.EventHandler(this.checkBox1_Click);
			// 
			// lMicrophone
			// 
			this.lMicrophone.ForeColor = System.Drawing.Color.Teal;
			this.lMicrophone.Location = new System.Drawing.Point(2, 89);
			this.lMicrophone.Name = "lMicrophone";
			this.lMicrophone.Size = new System.Drawing.Size(55, 12);
			this.lMicrophone.TabIndex = 11;
			this.lMicrophone.Text = "Device:";
			this.lMicrophone.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cmbAudioDevice
			// 
			this.cmbAudioDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAudioDevice.FormattingEnabled = true;
			this.cmbAudioDevice.Location = new System.Drawing.Point(62, 86);
			this.cmbAudioDevice.Name = "cmbAudioDevice";
			this.cmbAudioDevice.Size = new System.Drawing.Size(211, 20);
			this.cmbAudioDevice.TabIndex = 10;
			this.cmbAudioDevice.DropDownClosed += new System.EventHandler(this.cmbAudioDevice_DropDownClosed);
			// 
			// trackBarVolume
			// 
			this.trackBarVolume.LargeChange = 1;
			this.trackBarVolume.Location = new System.Drawing.Point(54, 14);
			this.trackBarVolume.Name = "trackBarVolume";
			this.trackBarVolume.Size = new System.Drawing.Size(227, 45);
			this.trackBarVolume.TabIndex = 8;
			this.trackBarVolume.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.trackBarVolume.Scroll += new System.EventHandler(this.trackBarVolume_Scroll);
			// 
			// tmrInitDevice
			// 
			this.tmrInitDevice.Tick += new System.EventHandler(this.tmrInitDevice_Tick);
			// 
			// cmdRefresh
			// 
			this.cmdRefresh.Location = new System.Drawing.Point(88, 448);
			this.cmdRefresh.Name = "cmdRefresh";
			this.cmdRefresh.Size = new System.Drawing.Size(71, 29);
			this.cmdRefresh.TabIndex = 2;
			this.cmdRefresh.Text = "Refresh";
			this.cmdRefresh.UseVisualStyleBackColor = true;
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			// 
			// cmdSave
			// 
			this.cmdSave.Location = new System.Drawing.Point(165, 448);
			this.cmdSave.Name = "cmdSave";
			this.cmdSave.Size = new System.Drawing.Size(71, 29);
			this.cmdSave.TabIndex = 3;
			this.cmdSave.Text = "Save";
			this.cmdSave.UseVisualStyleBackColor = true;
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(242, 447);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(71, 29);
			this.cmdCancel.TabIndex = 4;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// tmrGetVol
			// 
			this.tmrGetVol.Interval = 200;
			this.tmrGetVol.Tick += new System.EventHandler(this.tmrGetVol_Tick);
			// 
			// FrmDevice
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(330, 488);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdSave);
			this.Controls.Add(this.cmdRefresh);
			this.Controls.Add(this.frameAudioDevice);
			this.Controls.Add(this.frameVideoDevice);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDevice";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Device Setting";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDevice_FormClosing);
			this.Load += new System.EventHandler(this.frmDevice_Load);
			this.frameVideoDevice.ResumeLayout(false);
			this.frameVideoDevice.PerformLayout();
			this.panelVideo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picVideo)).EndInit();
			this.frameAudioDevice.ResumeLayout(false);
			this.frameAudioDevice.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Device names start as empty strings so the name comparisons in SetDevice and the
		/// drop-down handlers have a value before LoadDevice runs.
		/// </summary>
		public FrmDevice(ProjectFsp fsp)
		{
			//
			// Windows Form 設計工具支援所必須的
			//
			InitializeComponent();

			Lang.FormCultureLanguage(this);
			_Fsp = fsp;
			picVideo.BackColor = Color.Black;
			lDeviceChecking.Visible = false;
			_volBar = new VolumeBar(panelVolume);
			_curAudioDevice.Category = "";
			_curAudioDevice.Name = "";
			_curVideoDevice.Category = "";
			_curVideoDevice.Name = "";
		}

		private void frmDevice_Load(object sender, System.EventArgs e)
		{
			// Device setup is left to the timer so it runs after Load has returned instead of
			// inside it.
			tmrInitDevice.Enabled = true;
		}

		private void tmrInitDevice_Tick(object sender, System.EventArgs e)
		{
			// The timer is switched off first so the setup runs only once.
			tmrInitDevice.Enabled = false;

			LoadDevice();
			cmbVideoSize.Items.Add("160x120");
			cmbVideoSize.Items.Add("240x180");
			cmbVideoSize.Items.Add("320x240");
			cmbVideoSize.SelectedIndex = 0;
			// Selects the stored size if it is in the list; otherwise index 0 ("160x120") stays
			// selected.
			for (int no=0; no<cmbVideoSize.Items.Count; no++)
			{
				if (cmbVideoSize.Items[no].ToString() == _curVideoSize)
				{
					cmbVideoSize.SelectedIndex = no;
					break;
				}
			}
			// An empty stored size turns video off, while the working size falls back to "160x120"
			// so Save has a valid value if video is turned on later.
			if (_curVideoSize == "")
			{
				chkVideo.Checked = false;
				_curVideoSize = "160x120";
			}
			else
			{
				chkVideo.Checked = true;
			}
			// The preview is always laid out at 240x180, whatever size is selected.
			SetPicVideoSize("240x180");

			lDeviceChecking.Visible = true;
			lDeviceChecking.Refresh();

			SetDevice();

			lDeviceChecking.Visible = false;
			lDeviceChecking.Refresh();
		}

		private void LoadDevice()
		{
			// audio
            _curAudioDevice.Name = FsReg.GetRegValue("DalvoTroConfig", "audioDevice", "");
            _curVideoDevice.Name = FsReg.GetRegValue("DalvoTroConfig", "videoDevice", "");
			_curVideoSize = _Fsp.VideoSize;
		}

		/// <summary>
		/// Registry names are always written; the project's size and bitrate only reflect a video
		/// choice when video is checked and a device name is set.
		/// </summary>
		private void SaveDevice()
		{
			try
			{
                FsReg.SetRegValue("DalvoTroConfig", "audioDevice", _curAudioDevice.Name);
                FsReg.SetRegValue("DalvoTroConfig", "videoDevice", _curVideoDevice.Name);

				if ((chkVideo.Checked) && (_curVideoDevice.Name != ""))
				{
					_Fsp.VideoSize = _curVideoSize;
                    FsReg.SetRegValue("DalvoTroConfig", "videoSize", _curVideoSize);
					// Bitrate follows the size, for example "240x180" gives "192"; a size outside
					// the three listed leaves the earlier bitrate.
					if (_curVideoSize == "160x120")
						_Fsp.VideoBitrate = "96";
					else if (_curVideoSize == "240x180")
						_Fsp.VideoBitrate = "192";
					else if (_curVideoSize == "320x240")
						_Fsp.VideoBitrate = "320";
				}
				else
				{
                    // Without video the project gets an empty size and the lowest bitrate.
                    _Fsp.VideoBitrate = "96";
                    _Fsp.VideoSize = "";
                    FsReg.SetRegValue("DalvoTroConfig", "videoSize", "");
				}
                _Fsp.Save("");
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Device Save Error!");
			}
		}

		/// <summary>
		/// Takes a "WxH" string and centres picVideo in the panel's client area; for example, a
		/// 160-wide picture in a 240-wide client area gets Left = (240 - 160) / 2 = 40.
		/// </summary>
		private void SetPicVideoSize(string videoSize)
		{
			string[] strSize = videoSize.Split('x');
			picVideo.Width = Convert.ToInt32(strSize[0]);
			picVideo.Height = Convert.ToInt32(strSize[1]);
			picVideo.Left = (panelVideo.ClientSize.Width - picVideo.Width)/2;
			picVideo.Top =  (panelVideo.ClientSize.Height - picVideo.Height)/2;
			picVideo.Refresh();
		}
		private void ResetDevice()
		{
			lDeviceChecking.Text = Lang.GetResource("frmDevice", "lDeviceRefresh", "Refreshing Device ...");
			lDeviceChecking.Visible = true;
			lDeviceChecking.Refresh();

			// The open device is closed before SetDevice probes again.
			FsApi.CloseAVDevice();
			SetDevice();

			lDeviceChecking.Visible = false;
			lDeviceChecking.Refresh();
		}

		/// <summary>
		/// Resets every control to a neutral state, resets the native layer, picks the current
		/// devices, fills both lists, probes the pair into picVideo and uses the result code to
		/// enable the volume, message and mixer controls.
		/// </summary>
		private void SetDevice()
		{
			// Buffer the probe fills with mixer names; its contents are read below only up to the
			// first '\0'.
			char[]	mix = new char[1024];
			string	mixStr;
			string[] mix2;
			bool	isVodCam = false;
			int		result;
			int		scale;
			int		i;

			trackBarVolume.Enabled = false;
			lVideoMsg.Visible = false;
			tmrGetVol.Enabled = false;
			checkBox1.Visible = false;
			checkBox2.Visible = false;
			lVolumeLevel.Enabled = true;
			cmdSave.Enabled = true;
			cmbAudioDevice.Enabled = true;
			chkVideo.Enabled = true;

			if (!chkVideo.Checked)
			{
				// With video unchecked the video controls are disabled here; isVodCam then chooses
				// the first argument of SetCurDevice and the messages chosen after the probe.
				isVodCam = true;
				picVideo.Visible = false;
				lCamera.Enabled = false;
				lVideoSize.Enabled = false;
				cmbVideoSize.Enabled = false;
				cmbVideoDevice.Enabled = false;
			}
			else
			{
				isVodCam = false;
				picVideo.Visible = true;
				lCamera.Enabled = true;
				lVideoSize.Enabled = true;
				cmbVideoSize.Enabled = true;
				cmbVideoDevice.Enabled = true;
			}

			result = FsApi.fsResetAVDevice();
			if (result == 0)
			{
				MessageBox.Show("ResetAVDevice Error!", Global.MsgTitle);
				return;
			}
			AVDevice[] audioDevices = null;
			AVDevice[] videoDevices = null;
			bool hasAudio = Global.GetDeviceAry(ref audioDevices, "audio");
			bool hasVideo = Global.GetDeviceAry(ref videoDevices, "video");

            // The first call passes true until video has been enabled once; after that the flag
            // stays set and every later call passes false.
            if ((isVodCam) && (!_hasSetVidDevice))
            {
            	Global.SetCurDevice(true, false, ref _curVideoDevice, ref _curAudioDevice, videoDevices, audioDevices);
            }
            else
            {
            	_hasSetVidDevice = true;
            	Global.SetCurDevice(false, false, ref _curVideoDevice, ref _curAudioDevice, videoDevices, audioDevices);
            }

			cmbAudioDevice.Items.Clear();
			cmbVideoDevice.Items.Clear();

			// Video Device
			if (hasVideo)
			{
				// A DV device is shown alone and locked, and it also fills the audio list below.
				if (_curVideoDevice.Category == "DV")
				{
					cmbVideoDevice.Items.Add(_curVideoDevice.Name);
					cmbVideoDevice.SelectedIndex = 0;
					cmbVideoDevice.Enabled = false;

					if (!_hasShownDvMsg)
					{
						_hasShownDvMsg = true;
						MessageBox.Show(Lang.GetResource("frmDevice", "msgDvExists", ""), Global.MsgTitle);
					}
				}
				else
				{
					for (i=0; i<videoDevices.Length; i++)
					{
						cmbVideoDevice.Items.Add(videoDevices[i].Name);
					}
					// Index 0 is selected first so the list has a selection even when the stored
					// name is not found.
					cmbVideoDevice.SelectedIndex = 0;
					for (i=0; i<cmbVideoDevice.Items.Count; i++)
					{
						if (cmbVideoDevice.Items[i].ToString() == _curVideoDevice.Name)
						{
							cmbVideoDevice.SelectedIndex = i;
							break;
						}
					}	
				}
			}
			else
			{
				// With no video device, video is forced off and the message label explains why.
				cmbVideoDevice.Items.Add("(None)");
				cmbVideoDevice.SelectedIndex = 0;
				cmbVideoDevice.Enabled = false;
				cmbVideoSize.Enabled = false;
				chkVideo.Enabled = false;
				chkVideo.Checked = false;

				picVideo.Visible = false;
				lCamera.Enabled = false;
				lVideoSize.Enabled = false;
				lVideoMsg.Text = Lang.GetResource("frmDevice", "msgNoVideoDevice", "No video device");
				lVideoMsg.Visible = true;
			}
			
			// Audio Device
			if (_curVideoDevice.Category != "DV")
			{
				if (hasAudio)
				{
					for (i=0; i<audioDevices.Length; i++)
					{
						cmbAudioDevice.Items.Add(audioDevices[i].Name);
					}
					cmbAudioDevice.SelectedIndex = 0;
					for (i=0; i<cmbAudioDevice.Items.Count; i++)
					{
						if (cmbAudioDevice.Items[i].ToString() == _curAudioDevice.Name)
						{
							cmbAudioDevice.SelectedIndex = i;
							break;
						}
					}
				}
				else
				{
					cmbAudioDevice.Items.Add("(None)");
					cmbAudioDevice.SelectedIndex = 0;
					cmbAudioDevice.Enabled = false;
				}	
			}
			else
			{
				cmbAudioDevice.Items.Add(_curVideoDevice.Name);
				cmbAudioDevice.SelectedIndex = 0;
				cmbAudioDevice.Enabled = false;
			}

			// Fills the buffer with spaces so that any '\0' found later must have come from the
			// probe.
			for (int j=0; j<mix.Length; j++)
			{
				mix[j] = ' ';
			}

			if (_changeAudioDev)
			{
				result = FsApi.CheckAVDevice(picVideo.Handle, picVideo.Width, picVideo.Height, mix);
				// A -1 from the direct check after an audio change closes the whole dialog.
				if (result == -1)
				{
					Close();
					return;
				}
			}
			else
			{
				result = Global.DoubleCheckAVDevice(picVideo.Handle, picVideo.Width, picVideo.Height, mix, _curAudioDevice.Name);
			}

			// Reached only when DoubleCheckAVDevice returned -1; Save is disabled so an unusable
			// choice cannot be stored.
			if (result == -1)
			{
				MessageBox.Show(Lang.GetResource("frmDevice", "msgNoAudio", ""), Global.MsgTitle);
				cmdSave.Enabled = false;
				return;
			}

			if (result == 1)
			{
				trackBarVolume.Enabled = true;
				if (hasVideo)
				{
					if (isVodCam)
						lVideoMsg.Text = Lang.GetResource("frmDevice", "msgVideoDeviceNotEnabled", "Video device not enabled");
					else
						lVideoMsg.Text = Lang.GetResource("frmDevice", "msgFailToOpenVideoDevice", "Fail to open video device");
				}
				lVideoMsg.Visible = true;
			}
			else if (result == 2)
			{
				// For result 2 the slider is set to its maximum while still disabled, and only the
				// level meter is polled.
				trackBarVolume.Value = trackBarVolume.Maximum;
				lVolumeLevel.Enabled =false;
				tmrGetVol.Enabled = true;

				if (isVodCam)
				{
					cmbVideoDevice.Enabled = false;
					cmbVideoSize.Enabled = false;
					lVideoMsg.Text = Lang.GetResource("frmDevice", "msgVideoDeviceNotEnabled", "Video device not enabled");
					lVideoMsg.Visible = true;
				}
				else
				{
					cmbAudioDevice.Enabled = false;
				}
			}
			else if (result == 3)
			{
				trackBarVolume.Enabled = true;
				if (isVodCam)
				{
					lVideoMsg.Text = Lang.GetResource("frmDevice", "msgVideoDeviceNotEnabled", "Video device not enabled");
					lVideoMsg.Visible = true;
				}
			}

			// Results 1 and 3 may offer a volume slider and mixer switches, but only when the
			// probe wrote a '\0' into the buffer.
			if ((result == 1) || (result == 3))
			{
				// check audio mixer missing
				bool hasMix = false;
				for (i=0; i<mix.Length; i++)
				{	
					if (mix[i] == 0)
					{
						hasMix = true;
						break;
					}
				}

				if (!hasMix)
				{
					trackBarVolume.Enabled = false;
					trackBarVolume.Value = 0;
					return;
				}

				// init volume
				scale = FsApi.GetVolumeScale();
				if (scale <0)
				{
					MessageBox.Show(Lang.GetResource("frmDevice", "msgGetVolumeError", ""), Global.MsgTitle);
					trackBarVolume.Enabled = false;
					trackBarVolume.Value = 0;
					tmrGetVol.Enabled = true;
					return;
				}

				trackBarVolume.Value = scale;
				tmrGetVol.Enabled = true;

			// setup mixer
				mixStr = new string(mix);
				// Keeps the text before the first '\0' and splits it on ';'; for example
				// "Mic;Line" gives two switches labelled "Mic" and "Line", each set from MixerGet
				// at its index.
				mixStr = mixStr.Substring(0, mixStr.IndexOf('\0'));
				mix2 = mixStr.Split(';');
				if(mix2.Length > 0 && mix2[0].Length > 0)
				{
					checkBox1.Text = mix2[0];
					checkBox1.Checked = (FsApi.MixerGet(0) == 0 ? false : true);
					checkBox1.Visible = true;
				}
				if(mix2.Length > 1 && mix2[1].Length > 0)
				{
					checkBox2.Text = mix2[1];
					checkBox2.Checked = (FsApi.MixerGet(1) == 0 ? false : true);
					checkBox2.Visible = true;
				}
			}
		}

		/// <summary>
		/// Every 200 ms passes the level read from the device to the volume bar.
		/// </summary>
		private void tmrGetVol_Tick(object sender, System.EventArgs e)
		{
			int	power;

			power = FsApi.GetAudioVolume();
			_volBar.SetVolume(power);
		}

		private void chkVideo_Click(object sender, System.EventArgs e)
		{
			if (!chkVideo.Checked)
			{
				picVideo.Visible = false;
				lCamera.Enabled = false;
				lVideoSize.Enabled = false;
				cmbVideoSize.Enabled = false;
				cmbVideoDevice.Enabled = false;
				lVideoMsg.Text = Lang.GetResource("frmDevice", "msgVideoDeviceNotEnabled", "Video device not enabled");
				lVideoMsg.Visible = true;
			}
			else
			{
				// The first time video is turned on, a full probe runs; after that only the
				// controls are shown again, and the device list stays locked for DV.
				if (!_hasSetVidDevice)
				{
					lDeviceChecking.Text = Lang.GetResource("frmDevice", "lInitVideo", "Initializing video device ...");
					lDeviceChecking.Visible = true;
					lDeviceChecking.Refresh();					
					SetDevice();
					lDeviceChecking.Visible = false;
					lDeviceChecking.Refresh();
				}
				else
				{
					picVideo.Visible = true;
					lCamera.Enabled = true;
					lVideoSize.Enabled = true;
					cmbVideoSize.Enabled = true;
					if (_curVideoDevice.Category != "DV")
					{
						cmbVideoDevice.Enabled = true;
					}
					lVideoMsg.Visible = false;
				}
			}
		}
		/// <summary>
		/// Only records the size; the device is not reset, and the size is used by Save.
		/// </summary>
		private void cmbVideoSize_DropDownClosed(object sender, System.EventArgs e)
		{
			cmbVideoSize.Text = cmbVideoSize.Items[cmbVideoSize.SelectedIndex].ToString();

			if (cmbVideoSize.Text == _curVideoSize)
				return;
			_curVideoSize = cmbVideoSize.Text;
		}

		private void cmbVideoDevice_DropDownClosed(object sender, System.EventArgs e)
		{
			cmbVideoDevice.Text = cmbVideoDevice.Items[cmbVideoDevice.SelectedIndex].ToString();

			// Picking the same device again returns before ResetDevice, so no new probe runs.
			if (cmbVideoDevice.Text == _curVideoDevice.Name)
				return;
			_curVideoDevice.Name = cmbVideoDevice.Text;
			ResetDevice();
		}

		private void cmbAudioDevice_DropDownClosed(object sender, System.EventArgs e)
		{
			cmbAudioDevice.Text = cmbAudioDevice.Items[cmbAudioDevice.SelectedIndex].ToString();

			if (cmbAudioDevice.Text == _curAudioDevice.Name)
				return;
			_curAudioDevice.Name = cmbAudioDevice.Text;
			// The flag is set only around this ResetDevice call so the next refresh uses the
			// normal check again.
			_changeAudioDev = true;
			ResetDevice();
			_changeAudioDev = false;
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			ResetDevice();
		}

		private void trackBarVolume_Scroll(object sender, System.EventArgs e)
		{
			// Sends the slider position straight to the device each time it moves.
			FsApi.SetVolumeScale(trackBarVolume.Value);
		}

		private void checkBox1_Click(object sender, System.EventArgs e)
		{
			FsApi.MixerSet(0, (checkBox1.Checked ? 1 : 0));
		}

		private void checkBox2_Click(object sender, System.EventArgs e)
		{
			FsApi.MixerSet(1, (checkBox2.Checked ? 1 : 0));
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			SaveDevice();
			Close();
		}

		/// <summary>
		/// Polling stops before the device is closed, so no later tick reads from a closed device;
		/// this runs for Save, Cancel and the window's own close button alike.
		/// </summary>
		private void frmDevice_FormClosing(object sender, FormClosingEventArgs e)
		{
			tmrGetVol.Enabled = false;
			FsApi.CloseAVDevice();
		}
	}
}
