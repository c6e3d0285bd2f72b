/*
 * Records the screen and audio into a temporary project folder from a small borderless toolbar
 * window that stays on top. Load creates a random folder under the temp path, prepares project.fsp
 * through InitProjectFolder and starts the audio level preview; any failure sets
 * m_bErrorOnFormLoad, and Shown then closes the form. RecBtn_Click runs its checks, starts the
 * encoder on the primary screen or on the chosen area, and adds an index at the current media
 * length. StopBtn_Click stops encoding, restarts the preview and saves the duration and frame size
 * to project.fsp. Timers keep the window on top, poll the encoder and update the time label. On
 * close, the media form imports the project if media was recorded, the temp folder is deleted, and
 * the form picked in the menu is shown again.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;

namespace DalvoTro
{
    public partial class FrmScreenRecord : Form
    {
        /// <summary>
        /// Shown again when MainModeItem is chosen; set from outside through MainForm.
        /// </summary>
        private FrmMain mainForm;
        /// <summary>
        /// Shown and maximized when MediaModeItem is chosen, and imports project.fsp if media.fs
        /// exists.
        /// </summary>
        private FrmMedia mediaForm;
        private ProjectFsp m_Fsp;
        /// <summary>
        /// Set by Load when folder setup or device detection fails; Shown reads it and closes the
        /// form.
        /// </summary>
        private bool m_bErrorOnFormLoad;
        /// <summary>
        /// Assigned only after InitProjectFolder succeeds, so it stays null when Load stops early.
        /// </summary>
        private string m_strProjectPath;
        /// <summary>
        /// Filled by Global.SetCurDevice; StartShowVolume and StartEncoder refuse to go on when the
        /// audio device's Name is empty.
        /// </summary>
        private AVDevice m_avCurVideoDevice;
        private AVDevice m_avCurAudioDevice;
        /// <summary>
        /// Set by the mode menu items just before Close; FormClosed makes it visible. It stays null
        /// if the form closes any other way, and then no form is shown.
        /// </summary>
        private Form m_frmTargetForm;
        /// <summary>
        /// Media length before the current take starts, stored as the new index's position.
        /// </summary>
        private int m_encStartPos;
        /// <summary>
        /// Exists only while recording. TmrRecTime reads it, so StopBtn_Click disables that timer
        /// before setting it to null.
        /// </summary>
        private Stopwatch m_swRecTime;
        /// <summary>
        /// The frame of the area to record, made by SetRecAreaItem. While it is shown that area is
        /// recorded, otherwise the full primary screen.
        /// </summary>
        private RecordRegionIndicator m_recRegionIndicator;

        public FrmScreenRecord()
        {
            InitializeComponent();
        }

        public FrmMain MainForm { get { return mainForm; } set { mainForm = value; } }
        public FrmMedia MediaForm { get { return mediaForm; } set { mediaForm = value; } }

        private void FrmScreenRecord_Load(object sender, EventArgs e)
        {
            m_bErrorOnFormLoad = false;

            string strProjectPath;
            // temp path + Ept_Fs_ + random file name
            strProjectPath = Path.GetTempPath() + "Ept_Fs_" + Path.GetRandomFileName();

            // Must exist before InitProjectFolder, which loads project.fsp into it.
            m_Fsp = new ProjectFsp();

            // Returns 0 on success or the negative code of the first check that failed; each code
            // gets its own message below.
            int iInitResult = InitProjectFolder(strProjectPath);
            switch (iInitResult)
            {
                case -1:
                    MessageBox.Show("Network device!?");
                    break;
                case -2:
                    MessageBox.Show("Not enough disk space!! (Need " + 200.ToString() + " MB)"); // 路徑可用空間不低於 200MB
                    break;
                case -3:
                    MessageBox.Show("Create project folder error!!"); // 路徑不能建立
                    break;
                case -4:
                    MessageBox.Show("No write permission to project folder!!");
                    break;
                case -5:
                    MessageBox.Show("project.fsp (default.fsp) error!!"); // 檔案損毀
                    break;
            }

            // Any negative code ends Load with the error flag set and m_strProjectPath left unset.
            if (iInitResult < 0)
            {
                m_bErrorOnFormLoad = true;
                return;
            }
            this.m_strProjectPath = strProjectPath;

            FrmStatus frmStatus = new FrmStatus("detecting device....", false);
            frmStatus.Show(this);
            frmStatus.Refresh();
            // On failure the flag is set, and Shown reports it as a missing audio device.
            if (StartShowVolume() == false)
            {
                frmStatus.Close();
                frmStatus = null;
                m_bErrorOnFormLoad = true;
                return;
            }
            frmStatus.Close();
            frmStatus = null;

            SetToolbarInfo();
            // The top-most check starts only after setup has succeeded.
            TmrCheckTopmost.Enabled = true;
        }

        private void MainModeItem_Click(object sender, EventArgs e)
        {
            // FormClosed shows this form after the recorder's cleanup.
            m_frmTargetForm = mainForm;
            Close();
        }

        private void MediaModeItem_Click(object sender, EventArgs e)
        {
            m_frmTargetForm = mediaForm;
            Close();
        }

        private void SetRecAreaItem_Click(object sender, EventArgs e)
        {
            if (m_recRegionIndicator == null)
            {
                // Created once and reused afterwards, so the dialog edits the same frame every
                // time.
                m_recRegionIndicator = new RecordRegionIndicator(50, Screen.PrimaryScreen.Bounds.Width, 50, Screen.PrimaryScreen.Bounds.Height);
            }
            using (FrmRecRegionSetting dlg = new FrmRecRegionSetting(m_recRegionIndicator))
            {
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// Fires every 2000 ms. It asks which window is at screen point (form X, 10) and reads this
        /// window's extended style. It sets TopMost again if another window is there or the
        /// WS_EX_TOPMOST bit has been cleared. With y fixed at 10, the probe only finds this form
        /// while the form spans that row.
        /// </summary>
        private void TmrCheckTopmost_Tick(object sender, EventArgs e)
        {
            Point checkPoint = new Point(this.Location.X, 10);
            IntPtr checkHandle;

            checkHandle = Win32API.WindowFromPoint(checkPoint);
            int check = Win32API.GetWindowLong(this.Handle, Win32API.GWL_EXSTYLE);
            if (checkHandle != this.Handle || ((check & Win32API.WS_EX_TOPMOST) != Win32API.WS_EX_TOPMOST))
            {
                this.TopMost = true;
            }
        }

        private void FrmScreenRecord_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the preview device before the folder is deleted.
            StopShowVolume();
            if (m_recRegionIndicator != null)
            {
                m_recRegionIndicator.Close();
            }
            if (m_frmTargetForm == mediaForm)
            {
                // The import runs before DelFolderRecursive below, which removes the project
                // files.
                if (File.Exists(m_strProjectPath + "\\media.fs"))
                {
                    mediaForm.ImportDalvoTro(m_strProjectPath + "\\project.fsp");
                }
                mediaForm.WindowState = FormWindowState.Maximized;
            }

            Global.DelFolderRecursive(m_strProjectPath, true);
            if (m_frmTargetForm != null)
            {
                m_frmTargetForm.Visible = true;
            }
        }

        private void FrmScreenRecord_Shown(object sender, EventArgs e)
        {
            if(m_bErrorOnFormLoad == true)
            {
                MessageBox.Show("No audio device!!");
                Close();
            }
        }

        private void TmrShowVolume_Tick(object sender, EventArgs e)
        {
            // The progress bar keeps its default 0 to 100 range, so a value outside it would
            // throw. The timer keeps its default 100 ms interval.
            WaveInVol.Value = FsApi.GetAudioVolume();
        }

        /// <summary>
        /// Both buttons are disabled at once so a second click can't start another run during the
        /// checks; each failed check enables them again before it returns.
        /// </summary>
        private void RecBtn_Click(object sender, EventArgs e)
        {
            //判斷project的目標路徑是否為本機硬碟
            RecBtn.Enabled = false;
            DropDownMenu.Enabled = false;

            if (!Global.CheckDriveType(m_strProjectPath))
            {
                MessageBox.Show("'" + m_strProjectPath + "' is not on local disk!!");
                RecBtn.Enabled = true;
                DropDownMenu.Enabled = true;

                return;
            }

            // Blocks recording when the existing media.fs is already at the size limit named in
            // the message.
            if (!Global.CheckMediaSize(m_strProjectPath + "\\media.fs", 0))
            {
                MessageBox.Show("media.fs is too big!! (1.8 GB)");
                RecBtn.Enabled = true;
                DropDownMenu.Enabled = true;

                return;
            }

            if (!Global.CheckColorDepth())
            {
                MessageBox.Show("DalvoTro Point just support 16, 24 or 32 bits color depth!!");
                RecBtn.Enabled = true;
                DropDownMenu.Enabled = true;

                return;
            }

            // For a first take there is no media.fs, so the position stays 0; later takes start at
            // the end of the existing media.
            m_encStartPos = 0;
            if (File.Exists(m_strProjectPath + "\\media.fs"))
            {
                m_encStartPos = FsApi.GetLength(m_strProjectPath + "\\media.fs");
            }

            if (!StartEncoder())
            {
                RecBtn.Enabled = true;
                DropDownMenu.Enabled = true;

                return;
            }

            m_swRecTime = new Stopwatch();
            m_swRecTime.Start();
            if (m_recRegionIndicator != null)
            {
                // The frame can't be moved or closed while its area is being recorded.
                m_recRegionIndicator.m_bRecording = true;
                m_recRegionIndicator.Invalidate();
            }

            // The preview releases the device, and the encoder's meter is pointed at this window;
            // WndProc handles message 1143 to update WaveInVol while recording.
            StopShowVolume();
            FsApi.SetVolumeMeter(this.Handle);

            // The name uses the count before this add, so a third take is named "index 2".
            FspIndex newFspIndex = new FspIndex("index " + m_Fsp.IndexList.Count.ToString(), m_encStartPos,
                DateTime.Now.ToString(), "", "");
            m_Fsp.IndexList.Add(newFspIndex);

            // The record and menu buttons are swapped for StopBtn only after the encoder has
            // started.
            TmrRecTime.Enabled = true; // Start Counting Rec Time
            RecBtn.Visible = false;
            DropDownMenu.Visible = false;
            StopBtn.Visible = true;
        }

        private void StopBtn_Click(object sender, EventArgs e)
        {
            StopBtn.Enabled = false;
            InfoLabel.Text = " Stopping....";

            // The timer is stopped before the stopwatch is set to null, so no tick reads a null
            // stopwatch.
            TmrRecTime.Enabled = false; // Stop Counting Rec Time
            m_swRecTime.Stop();
            m_swRecTime = null;
            if (m_recRegionIndicator != null)
            {
                m_recRegionIndicator.m_bRecording = false;
                m_recRegionIndicator.Invalidate();
            }
            StopBtn.Visible = false;
            // Everything stays disabled while StopEncoder blocks the thread, and is enabled again
            // afterwards.
            RecBtn.Enabled = false;
            RecBtn.Visible = true;
            DropDownMenu.Enabled = false;
            DropDownMenu.Visible = true;

            StopEncoder();

            StopBtn.Enabled = true;
            RecBtn.Enabled = true;
            DropDownMenu.Enabled = true;
            // The encoder's meter is detached before the preview device is opened again.
            FsApi.SetVolumeMeter((IntPtr)0);
            StartShowVolume();

            // Total length of media.fs over all takes, not only the take just stopped.
            m_Fsp.Duration = FsApi.GetLength(m_strProjectPath + "\\media.fs");

            int iWidth = 0, iHeight = 0;
            FsApi.GetFileHeaderDim(m_strProjectPath + "\\media.fs", ref iWidth, ref iHeight);
            // Stored as "WxH" from the media header, e.g. width 1364 and height 768 give
            // "1364x768".
            m_Fsp.MaxScreenSize = iWidth.ToString() + "x" + iHeight.ToString();

            m_Fsp.Save("");

            SetToolbarInfo();
        }

        /// <summary>
        /// Fires every 3000 ms and is enabled in the designer, so it polls even before the first
        /// recording. A state above 3 or equal to -1 stops recording through StopBtn before the
        /// message is shown. State 3 shows its message but does not stop.
        /// </summary>
        private void TmrSendNoop_Tick(object sender, EventArgs e)
        {
            int state = FsApi.EncoderState();
            if (state > 3 || state == -1)
            {
                StopBtn.PerformClick();
            }
            switch (state)
            {
                case -1:
                    MessageBox.Show("recording crash!");
                    break;
                case 3:
                    MessageBox.Show("write, create or open file error!");
                    break;
                case 4:
                    MessageBox.Show("WAVE buffer overlow!");
                    break;
                case 5:
                    MessageBox.Show("VIDEO buffer overlow!");
                    break;
                case 6:
                    MessageBox.Show("AUDIO buffer overlow!");
                    break;
                case 7:
                    MessageBox.Show("CURSOR buffer overlow!");
                    break;
                case 8:
                    MessageBox.Show("SCREEN buffer overlow!");
                    break;
                case 9:
                    MessageBox.Show("MEMORY allocation error!");
                    break;
                case 10:
                    MessageBox.Show("Fs file size is too big! (1.8G)");
                    break;
                case 11:
                    MessageBox.Show("Get cursor icon error!");
                    break;
                case 12:
                    MessageBox.Show("DalvoTro Point does not have support for changing screen resolution!");
                    break;
                default:
                    break;
            }
        }

        private void TmrRecTime_Tick(object sender, EventArgs e)
        {
            // Ticks every 200 ms while recording; the elapsed milliseconds are formatted by
            // FsTime.
            InfoLabel.Text = " Rec " + FsTime.GetInfoTimeStr((int)m_swRecTime.ElapsedMilliseconds);
        }

        protected override void WndProc(ref Message m)
        {
            Win32API.WINDOWPOS wp;
            
            switch (m.Msg)
            {
                // Any z-order change is rewritten to HWND_TOPMOST and the struct is copied back
                // into LParam before the base handler runs, so other windows can't be placed above
                // this one.
                case Win32API.WM_WINDOWPOSCHANGING:
                    wp = (Win32API.WINDOWPOS)Marshal.PtrToStructure(m.LParam, typeof(Win32API.WINDOWPOS));
                    wp.hWndInsertAfter = Win32API.HWND_TOPMOST;
                    Marshal.StructureToPtr(wp, m.LParam, true);
                    break;
                case 1143:
                    // WParam is used as the meter value; this arrives once SetVolumeMeter has been
                    // given this window's handle.
                    WaveInVol.Value = m.WParam.ToInt32();
                    break;
                default:
                    break;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// The checks run in this order and stop at the first failure: UNC path (-1), under 200 MB
        /// free (-2), folder creation (-3), not writable (-4), project.fsp fails to load (-5).
        /// File.Copy is outside any try, so an exception from it propagates to Load.
        /// </summary>
        private int InitProjectFolder(string prjFolderPath)
        {   
            // 不允許 Network device
            if (prjFolderPath.StartsWith("\\\\"))
            {
                return -1;
            }

            // 檢查可用的磁碟空間
            if (Global.GetFreeSpaceInMBytes(prjFolderPath) < 200)
            {
                return -2; // Not enough free space
            }

            // create proj folder
            if (!Directory.Exists(prjFolderPath))
            {
                try
                {
                    Directory.CreateDirectory(prjFolderPath);
                }
                catch (System.Exception)
                {
                    return -3; // create proj folder error
                }
            }

            // check folder writeable
            if (Global.FolderWritable(prjFolderPath) < 0)
            {
                return -4;
            }

            // clear the property "readonly"
            Global.DelFolderReadOnly(prjFolderPath);

            // check project file exist
            if ( !File.Exists(prjFolderPath + "\\project.fsp") )
            {
                // if not exist, copy a default to working folder
                File.Copy(Global.AppPath + "\\default.fsp", prjFolderPath + "\\project.fsp");
            }

            //  load fsp file
            if (m_Fsp.Load(prjFolderPath + "\\project.fsp") == false)
            {
                return -5; // project file error
            }

            return 0;
        }

        /// <summary>
        /// Shows the index count and the media length, e.g. two takes give " 2 / " plus the
        /// formatted length; without media.fs the length is 0.
        /// </summary>
        private void SetToolbarInfo()
        {
            int m_iLastPos = 0;
            if (File.Exists(m_strProjectPath + "\\media.fs"))
            {
                m_iLastPos = FsApi.GetLength(m_strProjectPath + "\\media.fs");
            }
            InfoLabel.Text = " " + m_Fsp.IndexList.Count.ToString() + " / " + FsTime.GetInfoTimeStr(m_iLastPos);
        }

        /// <summary>
        /// Resets the device layer (0 means failure) and takes the first audio device when one
        /// exists. SetCurDevice then settles both devices, and an empty audio name aborts.
        /// CheckAVDevice is given a 1024-char buffer of spaces and returns -1 on failure. The
        /// preview timer starts only after all of these pass.
        /// </summary>
        private bool StartShowVolume()
        {
            //---Reset AVDevice
            if (FsApi.fsResetAVDevice() == 0)
            {
                MessageBox.Show("ResetAVDevice Error!");
                return false;
            }
            //---

            //----Get Audio&Video Device----
            AVDevice[] aryAudioDevice = null;
            AVDevice[] aryVideoDevice = null;
            bool bHasAudioDevice = Global.GetDeviceAry(ref aryAudioDevice, "audio");
            Global.GetDeviceAry(ref aryVideoDevice, "video");
            if (bHasAudioDevice == true)
            {
                m_avCurAudioDevice = aryAudioDevice[0];
            }
            Global.SetCurDevice(true, true,
                ref m_avCurVideoDevice, ref m_avCurAudioDevice, aryVideoDevice, aryAudioDevice);
            if (String.IsNullOrEmpty(m_avCurAudioDevice.Name))
            {
                MessageBox.Show("ResetAVDevice Error!");
                return false;
            }
            //----end Get Audio&Video Device----
            char[] label = new char[1024];
            for (int i = 0; i < label.Length; i++)
            {
                label[i] = ' ';
            }
            if (FsApi.CheckAVDevice(
                IntPtr.Zero, 160, 120,
                label) == -1)
            {
                return false;
            }

            TmrShowVolume.Enabled = true;
            return true;
        }

        private void StopShowVolume()
        {
            // The timer is stopped before the device closes, so no tick reads the volume from a
            // closed device; the sleeps block the UI thread for about 150 ms.
            TmrShowVolume.Enabled = false;
            Thread.Sleep(100);
            FsApi.CloseAVDevice();
            Thread.Sleep(50);
        }

        /// <summary>
        /// Shows a status window and closes it on every exit path, including the catch. Returns
        /// false after showing its own message, and the caller then enables the buttons again.
        /// </summary>
        private Boolean StartEncoder()
        {
            FrmStatus frmStatus = new FrmStatus("Preparing recording...", false); // Loading 畫面
            frmStatus.Show();
            frmStatus.Refresh();

            try
            {
                // Reset AVDevice
                if (FsApi.fsResetAVDevice() == 0)
                {
                    if (frmStatus != null)
                    {
                        frmStatus.Close();
                        frmStatus = null;
                    }
                    MessageBox.Show("ResetAVDevice Error!!");
                    return false;
                }

                AVDevice[] aryAudioDevice = null;
                AVDevice[] aryVideoDevice = null;

                Global.GetDeviceAry(ref aryAudioDevice, "audio");
                Global.GetDeviceAry(ref aryVideoDevice, "video");
                Global.SetCurDevice(true, true,
                    ref m_avCurVideoDevice, ref m_avCurAudioDevice, aryVideoDevice, aryAudioDevice);

                if (String.IsNullOrEmpty(m_avCurAudioDevice.Name))
                {
                    if (frmStatus != null)
                    {
                        frmStatus.Close();
                        frmStatus = null;
                    }
                    MessageBox.Show("No audio device!!");
                    return false;
                }

                // If media.fs has vanished but indexes remain, every index is dropped and
                // recording goes on as a first take.
                if (!File.Exists(m_strProjectPath + "\\media.fs") && m_Fsp.IndexList.Count>0)
                {
                    if (frmStatus != null)
                    {
                        frmStatus.Close();
                        frmStatus = null;
                    }
                    MessageBox.Show("media.fs is disappear!!");
                    m_Fsp.IndexList.RemoveRange(0, m_Fsp.IndexList.Count);
                }

                // While the state is -1 it polls every 100 ms and gives up on the 51st wait, about
                // 5.1 s.
                if (FsApi.EncoderState() == -1)
                {
                    int waitCount = 0;
                    while (FsApi.EncoderState() == -1)
                    {
                        Thread.Sleep(100);
                        waitCount++;
                        if (waitCount > 50)
                        {
                            MessageBox.Show("Can not start recording!!");
                            if (frmStatus != null)
                            {
                                frmStatus.Close();
                                frmStatus = null;
                            }
                            return false;
                        }
                    }
                }

                String mediaFile = m_strProjectPath + "\\media.fs";
                FsApi.EncoderSetFilename(mediaFile);

                // The frame's area is used only while the frame is visible; otherwise the whole
                // primary screen is recorded.
                Rectangle bound = (m_recRegionIndicator != null && m_recRegionIndicator.Visible) ? m_recRegionIndicator.RegionBondary : Screen.PrimaryScreen.Bounds;

                // Width is rounded down to a multiple of 4, e.g. 1366 becomes 1364.
                if (bound.Width % 4 != 0)
                {
                    bound.Width = bound.Width - bound.Width % 4;
                }

                // Areas wider than 1920 or taller than 1080 are rejected.
                if (bound.Width > 1920 || bound.Height > 1080)
                {
                    if (frmStatus != null)
                    {
                        frmStatus.Close();
                        frmStatus = null;
                    }
                    MessageBox.Show("No audio device!!");
                    return false;
                }

                // use monitor resolution or the chosen area
                FsApi.SetCaptureArea(bound.Left, bound.Top, bound.Right - 1, bound.Bottom - 1);

                // 設定 Frame Rate
                FsApi.SetCaptureFrameRate(10);

                // 開啟 AV & Audio Device
                FsApi.EncoderInitDevice();

                // A result of 0 closes the device that EncoderInitDevice opened before returning.
                int avQuery = FsApi.EncoderQueryDevice();
                if (avQuery == 0)
                {
                    if (frmStatus != null)
                    {
                        frmStatus.Close();
                        frmStatus = null;
                    }
                    MessageBox.Show("device get some error!?");
                    FsApi.EncoderCloseDevice();
                    return false;
                }

                // Close dialog
                if (frmStatus != null)
                {
                    frmStatus.Close();
                    frmStatus = null;
                }
                // Pending messages are handled so the closed status window is removed from the
                // screen before EncoderStart begins capturing.
                Application.DoEvents();
                Thread.Sleep(200);

                FsApi.EncoderStart(0);
                // Polling resumes so encoder errors during recording stop it.
                TmrSendNoop.Enabled = true;

                return true;
            }
            catch (Exception ex)
            {
                if (frmStatus != null)
                {
                    frmStatus.Close();
                    frmStatus = null;
                }
                MessageBox.Show("Exception: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Turns off polling first so the stop isn't reported as an error, then calls
        /// EncoderStop(400). Write errors (state 3) are checked after the stop; the return value is
        /// ignored by StopBtn_Click.
        /// </summary>
        private Boolean StopEncoder()
        {
            FrmStatus frmStatus = new FrmStatus("Stop recording...", false);
            frmStatus.Show();
            frmStatus.Refresh();

            try
            {
                TmrSendNoop.Enabled = false;
                FsApi.EncoderStop(400);

                // Close dialog
                if (frmStatus != null)
                {
                    frmStatus.Close();
                    frmStatus = null;
                }

                int iState = FsApi.EncoderState();
                if (iState == 3)
                {
                    MessageBox.Show("write file error!");
                }

                return true;
            }
            catch (Exception ex)
            {
                if (frmStatus != null)
                {
                    frmStatus.Close();
                    frmStatus = null;
                }
                MessageBox.Show("Exception: " + ex.Message);
                return false;
            }
        }
    }
}
