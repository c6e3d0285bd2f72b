/*
 * Plays one slide full screen on a Stage control and, in record mode, captures the screen and
 * audio into an fs file through FsApi while it plays. The caller sets the slide with SetSlide, and
 * may set the mode with SetStageMode, before showing the form. Load gives the slide to the stage,
 * turns note animation on, starts recording in record mode, and starts playback for video and
 * dalvotro slides. The show ends on Esc, when the stage raises SlideShowFinish, or on an encoder
 * error, and StopSlideShow stops any recording before closing. A successful stop writes the
 * recorded span into the slide's DalvoTroItem, shifts the note times into that span and raises
 * OnRecordFinish.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalvoTro
{
	public class FrmSlideShow : System.Windows.Forms.Form
	{
        private Stage ucStage;
        private Slide currSlide;
        /// <summary>
        /// Length of the existing fs file before this recording, used as the begin time of the new
        /// footage; it is 0 for a new file.
        /// </summary>
        private int m_nRecordBeginFsTime;
        private AVDevice m_avCurVideoDevice, m_avCurAudioDevice;
        /// <summary>
        /// True only when StartRecord succeeded, so StopSlideShow stops the encoder only if it was
        /// actually started.
        /// </summary>
        private bool m_bRecording = false;
        /// <summary>
        /// Raised only after StopRecord has written the slide's media range and note times.
        /// </summary>
        internal event EventHandler OnRecordFinish;
        
		public FrmSlideShow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            ucStage = new Stage(true);
            this.Controls.Add(ucStage);
            ucStage.Dock = DockStyle.Fill;
            ucStage.BackColor = Color.Black;
            ucStage.SlideDisplayPadding = new Padding(0);
            // Slideshow is the default mode; SetStageMode can switch it, for example to record, as
            // long as it is called before Load.
            ucStage.Mode = StageMode.slideshow;
            ucStage.SlideShowFinish += new EventHandler<EventArgs>(ucStage_SlideShowFinish);
            
            m_nRecordBeginFsTime = 0;
		}

        void ucStage_SlideShowFinish(object sender, EventArgs e)
        {
            Global.WriteLog("Event: FrmSlideShow SlideShowFinish");
            StopSlideShow();
        }

        private void FrmSlideShow_Load(object sender, System.EventArgs e)
        {
            ucStage.CurrSlide = currSlide;
            ucStage.UpdatePreviewRect();
            // CNoteObject.m_bAnimation is a static flag shared by all notes. It is set here and
            // cleared in StopSlideShow after Close.
            CNoteObject.m_bAnimation = true;
            ucStage.Refresh();
            // Recording is started before the stage starts playing.
            if (ucStage.Mode == StageMode.record)
                m_bRecording = StartRecord();
            if (ucStage.CurrSlide.SlideType == TypeOfSlide.video || ucStage.CurrSlide.SlideType == TypeOfSlide.dalvotro)
                ucStage.Start();
        }
        internal void SetStageMode(StageMode stageMode)
        {
            ucStage.Mode = stageMode;
        }
        /// <summary>
        /// Load reads this slide, so it must be set before the form is shown.
        /// </summary>
        internal void SetSlide(Slide currSlide)
        {
            this.currSlide = currSlide;
        }
        private void FrmSlideShow_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // KeyPreview is on, so Esc (character 27) reaches the form even while the stage has
            // focus.
            if (e.KeyChar == (char)(27))
            {
                Global.WriteLog("Event: FrmSlideShow Esc");
                StopSlideShow();
            }
        }

        private void StopSlideShow()
        {
            // Recording is stopped before Close so that StopRecord can still update the current
            // slide.
            if (ucStage.Mode == StageMode.record && m_bRecording)
                StopRecord();
            Close();
            CNoteObject.m_bAnimation = false;
        }

        /// <summary>
        /// Returns true only when the encoder was started. Every failure shows a message and
        /// returns false, and the status form is closed on each path.
        /// </summary>
        private bool StartRecord()
        {
            m_nRecordBeginFsTime = 0;
            // 如果是對fs進行修改，則把新錄製的fs append到后面，這里的pos是fs最后的長度，后面會把這個pos作為begintime
            if (FrmMedia.m_strGolbalFsFileName != null && System.IO.File.Exists(FrmMedia.m_strGolbalFsFileName))
                m_nRecordBeginFsTime = FsApi.GetLength(FrmMedia.m_strGolbalFsFileName);
            else
            {
                // With no existing fs file, recording goes to media.fs in the video\fs folder
                // under the working path, which is created if missing, and the begin time stays 0.
                if (!System.IO.Directory.Exists(Global.strWorkingPath + @"\video\fs\"))
                    System.IO.Directory.CreateDirectory(Global.strWorkingPath + @"\video\fs\");
                FrmMedia.m_strGolbalFsFileName = Global.strWorkingPath + @"\video\fs\media.fs";
            }
            FrmStatus frm = new FrmStatus(Lang.GetResource("frmCommon", "msgPrepareRecord", ""), false);
            frm.Show();
            frm.Refresh();
            try
            {
                bool bRet = false;
                // A zero result from fsResetAVDevice is treated as failure.
                if (FsApi.fsResetAVDevice() == 0)
                {
                    MessageBox.Show("ResetAVDevice Error!!");
                }
                else
                {
                    AVDevice[] audioArr = null, videoArr = null;
                    Global.GetDeviceAry(ref audioArr, "audio");
                    Global.GetDeviceAry(ref videoArr, "video");
                    Global.SetCurDevice(true, true, ref m_avCurVideoDevice, ref m_avCurAudioDevice, videoArr, audioArr);
                    // Only the audio device is checked, and recording does not go ahead without
                    // one.
                    if (String.IsNullOrEmpty(m_avCurAudioDevice.Name))
                        MessageBox.Show("No audio device!!");
                    else
                    {
                        // Waits while the encoder reports the crash state, sleeping 100 ms per
                        // check. After 51 sleeps (about 5 s) nCount is 51, and the check below
                        // gives up.
                        int nCount = 0;
                        while (FsApi.EncoderState() == (int)FsEncState.fsEvErrCrash)
                        {
                            System.Threading.Thread.Sleep(100);
                            nCount++;
                            if (nCount > 50)
                                break;
                        }
                        if (nCount > 50)
                            MessageBox.Show("Can't  start recording!!");
                        else
                        {
                            FsApi.EncoderSetFilename(FrmMedia.m_strGolbalFsFileName);
                            Rectangle screenRect = Screen.PrimaryScreen.Bounds;
                            // For example, a width of 1366 becomes 1364.
                            if (screenRect.Width % 4 != 0)      //螢幕寬度必須是4的倍數，否則錄製出來的是花屏
                                screenRect.Width -= screenRect.Width % 4;
                            // The trimmed width is the one tested, so a 1922-pixel width becomes
                            // 1920 and passes.
                            if (screenRect.Width > 1920 || screenRect.Height > 1080)    //1920*1080以上的螢幕不支持
                                MessageBox.Show("your screen is too big");
                            else
                            {
                                // Right and Bottom lie one past the last pixel, so a 1920x1080
                                // screen at the origin is captured from 0,0 to 1919,1079.
                                FsApi.SetCaptureArea(screenRect.Left, screenRect.Top, screenRect.Right - 1, screenRect.Bottom - 1);
                                FsApi.SetCaptureFrameRate(10);
                                FsApi.EncoderSetAllWhiteFrameMode(true);
                                FsApi.EncoderInitDevice();
                                // A zero result means the device did not come up, so it is closed
                                // again and the method returns false.
                                int res = FsApi.EncoderQueryDevice();
                                if (res == 0)
                                {
                                    MessageBox.Show("device get some error!?");
                                    FsApi.EncoderCloseDevice();
                                }
                                else
                                {
                                    // The status form is closed and messages are pumped, with a
                                    // 200 ms pause, so the window is gone from the screen before
                                    // capture starts.
                                    if (frm != null)    //關閉設備未就緒信息
                                    {
                                        frm.Close();
                                        frm = null;
                                    }
                                    Application.DoEvents();
                                    System.Threading.Thread.Sleep(200);
                                    FsApi.EncoderStart(m_nRecordBeginFsTime);
                                    // The poll timer runs only once the encoder has started.
                                    tmrSendNoop.Enabled = true;
                                    bRet = true;
                                }
                            }
                        }
                    }
                }
                // Reached on every path without an exception; after a successful start, frm is
                // already null.
                if (frm != null)    //關閉設備未就緒信息
                {
                    frm.Close();
                    frm = null;
                }
                return bRet;
            }
            catch (Exception ex)
            {
                if (frm != null)    //關閉設備未就緒信息
                {
                    frm.Close();
                    frm = null;
                }
                MessageBox.Show("Exception: " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// On an exception, only white-frame mode is reset, and the slide and OnRecordFinish are
        /// left untouched. Otherwise the recorded span is mapped onto the slide.
        /// </summary>
        private void StopRecord()
        {
            FrmStatus frm = new FrmStatus(Lang.GetResource("frmCommon", "msgEncoderStop", ""), false);
            frm.Show();
            frm.Refresh();
            try
            {
                tmrSendNoop.Enabled = false;
                FsApi.EncoderStop(400);
                if (frm != null)    //Encoder未就緒信息
                {
                    frm.Close();
                    frm = null;
                }
                int EncoderState = FsApi.EncoderState();
                // A write-file state after stopping is reported, but the slide is still updated
                // below.
                if (EncoderState == (int)FsEncState.fsEvWriteFile)
                    MessageBox.Show("write file error!");
            }
            catch (Exception ex)
            {
                if (frm != null)    //Encoder未就緒信息
                {
                    frm.Close();
                    frm = null;
                }
                MessageBox.Show("Exception: " + ex.Message);
                FsApi.EncoderSetAllWhiteFrameMode(false);
                return;
            }
            FsApi.EncoderSetAllWhiteFrameMode(false);
            // The slide's media range runs from the old fs length to the new one. For example, a
            // file that grows from 5000 to 8000 gives pos 5000 and PosEnd 8000.
            ucStage.CurrSlide.DalvoTroItem.pos = m_nRecordBeginFsTime;
            ucStage.CurrSlide.DalvoTroItem.PosEnd = FsApi.GetLength(FrmMedia.m_strGolbalFsFileName);
            ucStage.CurrSlide.DalvoTroItem.mediaFileName = FrmMedia.m_strGolbalFsFileName;
            // Note times are shifted by the begin offset into fs-file time, and an end time of
            // int.MaxValue becomes PosEnd. For example, with offset 5000, a note from 1200 to
            // int.MaxValue becomes 6200 to 8000.
            foreach (CNoteObject co in ucStage.CurrSlide.NoteList)
            {
                co.m_nStartTime += m_nRecordBeginFsTime;
                if (co.m_nEndTime == int.MaxValue)
                    co.m_nEndTime = ucStage.CurrSlide.DalvoTroItem.PosEnd;
                else
                    co.m_nEndTime += m_nRecordBeginFsTime;
            }
            if (OnRecordFinish != null)
                OnRecordFinish(this, new EventArgs());
        }
        /// <summary>
        /// Runs every 3000 ms, from a successful StartRecord until StopRecord turns the timer off.
        /// </summary>
        private void tmrSendNoop_Tick(object sender, EventArgs e)
        {
            int EncoderStat = FsApi.EncoderState();
            // States numerically above fsEvWriteFile, and the crash state, end the show and the
            // recording before the message appears. fsEvWriteFile itself only shows its message,
            // and the show carries on.
            if (EncoderStat > (int)FsEncState.fsEvWriteFile || EncoderStat == (int)FsEncState.fsEvErrCrash)
                StopSlideShow();
            switch (EncoderStat)
            {
                case (int)FsEncState.fsEvErrCrash:
                    MessageBox.Show("recording crash!");
                    break;
                case (int)FsEncState.fsEvWriteFile:
                    MessageBox.Show("write, create or open file error!");
                    break;
                case (int)FsEncState.fsEvWaveBufOverflow:
                    MessageBox.Show("WAVE buffer overlow!");
                    break;
                case (int)FsEncState.fsEvVideoBufOverflow:
                    MessageBox.Show("VIDEO buffer overlow!");
                    break;
                case (int)FsEncState.fsEvAudioBufOverflow:
                    MessageBox.Show("AUDIO buffer overlow!");
                    break;
                case (int)FsEncState.fsEvCursorBufOverflow:
                    MessageBox.Show("CURSOR buffer overlow!");
                    break;
                case (int)FsEncState.fsEvScreenBufOverflow:
                    MessageBox.Show("SCREEN buffer overlow!");
                    break;
                case (int)FsEncState.fsEvErrAlloc:
                    MessageBox.Show("MEMORY allocation error!");
                    break;
                case (int)FsEncState.fsEvFSTooBig:
                    MessageBox.Show("Fs file size is too big! (1.8G)");
                    break;
                case (int)FsEncState.fsEvErrCursorIcon:
                    MessageBox.Show("Get cursor icon error!");
                    break;
                case (int)FsEncState.fsEvDeviceLost:
                    MessageBox.Show("DalvoTro Point does not have support for changing screen resolution!");
                    break;
                case (int)FsEncState.fsEvSpaceLow:
                    MessageBox.Show("There is not enough free disk space! (free disk space < 100MB)");
                    break;
            }
        }

        /// <summary>
        ///        Clean up any resources being used.
        ///</summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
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
            this.tmrSendNoop = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tmrSendNoop
            // 
            this.tmrSendNoop.Interval = 3000;
            this.tmrSendNoop.Tick += new System.EventHandler(this.tmrSendNoop_Tick);
            // 
            // FrmSlideShow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(966, 587);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "FrmSlideShow";
            this.Text = "FrmSlideShow";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmSlideShow_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmSlideShow_KeyPress);
            this.ResumeLayout(false);

        }
        private Timer tmrSendNoop;
        private IContainer components;
		#endregion
	}
}
