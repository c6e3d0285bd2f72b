/*
 * Records a screen region with the encoder, then splits the recording into a list of image blocks
 * and rebuilds full frames on demand. The constructor makes a temporary project folder holding
 * project.fsp and hands StartEncoder to the toolbox as its start callback. While recording, a
 * global mouse hook queues click times measured from when encoding began. EndSerialScreenCapture
 * stops the encoder and converts media.fs into frame images plus a media.txt index, which
 * LoadBlocks reads into CapturedBlocks. GetBitmap rebuilds a frame by drawing partial blocks over
 * earlier frames, and Dispose deletes the temporary folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Media;
using System.Diagnostics;
using Gma.UserActivityMonitor;

namespace DalvoTro
{
    public class SerialScreenCapture : IDisposable
    {
        // *FsEncoder related
        private ProjectFsp m_Fsp = null;
        protected string m_strProjectPath;
        private AVDevice m_avCurVideoDevice;
        private AVDevice m_avCurAudioDevice;
        private string m_fsPath, m_txtPath;
        // Mouse click handling
        private static Stopwatch mouseClickWatch = null;
        /// <summary>
        /// Click times in milliseconds from mouseClickWatch, oldest first. LoadBlocks consumes them
        /// in order.
        /// </summary>
        private Queue<long> mouseClickTime = null;
        // Cached images by index
        private Dictionary<int, Bitmap> imageCaches = null;
        /// <summary>
        /// The cache owns its bitmaps; RemoveFromCaches and Dispose dispose them.
        /// </summary>
        public Dictionary<int, Bitmap> ImageCaches { get { return imageCaches; } }
        // List for CapturedBlock
        protected List<CapturedBlock> blocksList = new List<CapturedBlock>();
        public List<CapturedBlock> BlocksList { get { return blocksList; } }
        /// <summary>
        /// Builds a new list on each read, holding the blocks marked as key frames in their
        /// original order.
        /// </summary>
        public List<CapturedBlock> KeyBlocks
        {
            get
            {
                List<CapturedBlock> keyBlock = new List<CapturedBlock>();
                foreach (CapturedBlock cb in blocksList)
                {
                    if (cb.IsKeyFrame)
                    {
                        keyBlock.Add(cb);
                    }
                }
                return keyBlock;
            }
        }
        /// <summary>
        /// Defaults to the primary screen's bounds, read when the object is created.
        /// </summary>
        private Rectangle captureBoundary = new Rectangle(new Point(0, 0), Screen.PrimaryScreen.Bounds.Size);
        public Rectangle CaptureBoundary { get { return captureBoundary; } set { captureBoundary = value; } }
        /// <summary>
        /// Size of the first block's image, set by LoadBlocks. Any block image of this size counts
        /// as a full frame.
        /// </summary>
        private Size baseImageSize;
        private bool m_bLoadCapturedResult = false, m_bSaveCapturedResult = false;

        protected FrmSerialScrnCapToolBox frmSerialScrnCapToolBox;

        public SerialScreenCapture()
        {
            m_strProjectPath = CreateProjectPath();
            imageCaches = new Dictionary<int, Bitmap>();
            // ToolBox
            frmSerialScrnCapToolBox = new FrmSerialScrnCapToolBox(this, new FrmSerialScrnCapToolBox.SerialCaptureCallBack(StartEncoder));
        }

        private void HookManager_MouseClick(object sender, MouseEventArgs e)
        {
            // Times come from mouseClickWatch, which starts right after EncoderStart, so they are
            // relative to the start of recording.
            mouseClickTime.Enqueue(mouseClickWatch.ElapsedMilliseconds);
        }

        /// <summary>
        /// Returns a new folder path under the system temp directory with a random name. If
        /// CheckProjectFolder reports a problem, it shows a message and returns an empty string
        /// instead. m_Fsp is replaced first because the check loads project.fsp into it.
        /// </summary>
        protected string CreateProjectPath()
        {
            int nTestPrjFolderRes;
            string prjFolderPath = Path.GetTempPath() + "Ept_Fs_" + Path.GetRandomFileName();

            this.m_Fsp = new ProjectFsp();

            nTestPrjFolderRes = CheckProjectFolder(prjFolderPath);

            switch (nTestPrjFolderRes)
            {
                case -1:
                    MessageBox.Show("Network device!?");
                    break;
                case -2:
                    MessageBox.Show("Not enough disk space!! (Need " + 200 + " MB)");
                    break;
                case -3:
                    MessageBox.Show("Create project folder error!!");
                    break;
                case -4:
                    MessageBox.Show("No write permission to project folder!!");
                    break;
                case -5:
                    MessageBox.Show("project.fsp (default.fsp) error!!");
                    break;
            }

            if (nTestPrjFolderRes < 0)
                return "";

            return prjFolderPath;
        }

        /// <summary>
        /// Returns 0 when the folder is ready, or a negative code for the first check that fails:
        /// -1 for a UNC path, -2 for under 200 MB free, -3 when the folder cannot be created, -4
        /// when it is not writable, -5 when project.fsp cannot be loaded.
        /// </summary>
        private int CheckProjectFolder(string prjFolderPath)
        {
            // Is UNC path?
            if (prjFolderPath.StartsWith("\\\\"))
                return -1;

            // Disk space enough?
            if (Global.GetFreeSpaceInMBytes(prjFolderPath) < 200)
                return -2;

            // Exists folder?
            if (!Directory.Exists(prjFolderPath))
            {
                // If NOT, try to create folder
                try
                {
                    Directory.CreateDirectory(prjFolderPath);
                }
                catch
                {
                    return -3;
                }
            }
          

            // Folder writable?
            if (Global.FolderWritable(prjFolderPath) < 0)
                return -4;

            Global.DelFolderReadOnly(prjFolderPath);

            // Project file exists?
            if (!File.Exists(prjFolderPath + "\\project.fsp"))
            {
                // A missing project file is seeded from default.fsp in the application folder.
                File.Copy(Global.AppPath + "\\default.fsp", prjFolderPath + "\\project.fsp");
            }

            if (!m_Fsp.Load(prjFolderPath + "\\project.fsp"))
                return -5;

            return 0;
        }

        /// <summary>
        /// Prepares the devices, starts the encoder writing into the project folder, then installs
        /// the mouse hook. On any failure it shows a message and returns false. The status window
        /// is closed on every path.
        /// </summary>
        private bool StartEncoder()
        {
            FrmStatus frmStatus1 = new FrmStatus("Preparing recording...", false);
            frmStatus1.Show();
            frmStatus1.Refresh();

            try
            {
                // A zero result means the device reset failed.
                if (FsApi.fsResetAVDevice() == 0)
                {
                    if (frmStatus1 != null)
                    {
                        frmStatus1.Close();
                        frmStatus1 = null;
                    }

                    MessageBox.Show("ResetAVDevice Error!!");

                    return false;
                }

                AVDevice[] audioDevice = null;
                AVDevice[] videoDevice = null;

                Global.GetDeviceAry(ref audioDevice, "audio");
                Global.GetDeviceAry(ref videoDevice, "video");


                Global.SetCurDevice(true, true, ref m_avCurVideoDevice, ref m_avCurAudioDevice,
                    videoDevice, audioDevice);

                // Waits for the encoder to leave state -1, polling every 100 ms. The i >= 50 check
                // comes after the sleep, so it gives up after 51 sleeps, about 5.1 seconds.
                if (FsApi.EncoderState() == -1)
                {
                    for (int i = 0; FsApi.EncoderState() == -1; i++)
                    {
                        System.Threading.Thread.Sleep(100);

                        if (i >= 50)
                        {
                            MessageBox.Show("Can not start recording!!");

                            if (frmStatus1 != null)
                            {
                                frmStatus1.Close();
                                frmStatus1 = null;
                            }

                            return false;
                        }

                    }
                }

                // Set file path
                this.m_fsPath = m_strProjectPath + "\\media.fs";
                string strPrjFilename = m_strProjectPath + "\\project.fsp";
                string strIntelliFilename = m_strProjectPath + "\\inteIndex.txt";

                FsApi.EncoderSetFilename(this.m_fsPath, strPrjFilename, strIntelliFilename);

                Rectangle captureArea = CaptureBoundary;
                // The encoder is given inclusive corners, so one is taken off Right and Bottom.
                // For example, a 1920x1080 area at the origin becomes 0,0 to 1919,1079.
                FsApi.SetCaptureArea(captureArea.Left, captureArea.Top, captureArea.Right - 1, captureArea.Bottom - 1);

                FsApi.SetCaptureFrameRate(10);

                // Init Device and check some error
                FsApi.EncoderInitDevice();

                // A result of 0 is treated as a device error, and the device is closed before
                // returning.
                int nQdRes = FsApi.EncoderQueryDevice();
                if (nQdRes == 0)
                {
                    if (frmStatus1 != null)
                    {
                        frmStatus1.Close();
                        frmStatus1 = null;
                    }

                    MessageBox.Show("device get some error!?");

                    FsApi.EncoderCloseDevice();

                    return false;
                }

                if (frmStatus1 != null)
                {
                    frmStatus1.Close();
                    frmStatus1 = null;
                }

                // Lets pending UI messages, such as the status window closing, be processed before
                // recording begins.
                Application.DoEvents();
                System.Threading.Thread.Sleep(200);
                // Start
                FsApi.EncoderStart(0);
                // we need MouseClick
                HookManager.MouseClick += new MouseEventHandler(HookManager_MouseClick);
                // EndSerialScreenCapture stops mouseClickWatch. In recording mode it can therefore
                // only run after StartEncoder has reached this point.
                mouseClickWatch = new Stopwatch();
                mouseClickWatch.Start();
                mouseClickTime = new Queue<long>();

                return true;
            }
            catch (Exception ex)
            {
                if (frmStatus1 != null)
                {
                    frmStatus1.Close();
                    frmStatus1 = null;
                }

                MessageBox.Show("Exception: " + ex.Message);

                return false;
            }
        }

        /// <summary>
        /// After EncoderStop(400), state 3 is reported as a write error, but the method still
        /// returns true. It returns false only when an exception is caught.
        /// </summary>
        private bool StopEncoder()
        {
            FrmStatus frmStatus1 = new FrmStatus("Stop recording...", false);
            frmStatus1.Show();
            frmStatus1.Refresh();

            try
            {
                FsApi.EncoderStop(400);

                if (frmStatus1 != null)
                {
                    frmStatus1.Close();
                    frmStatus1 = null;
                }

                int nState = FsApi.EncoderState();
                if (nState == 3)
                    MessageBox.Show("write file error!");

                return true;
            }
            catch (Exception ex)
            {
                if (frmStatus1 != null)
                {
                    frmStatus1.Close();
                    frmStatus1 = null;
                }

                MessageBox.Show("Exception: " + ex.Message);

                return false;
            }
        }

        /// <summary>
        /// In load mode the recording step is skipped and saved results are loaded straight away.
        /// Otherwise the toolbox runs as a modal dialog whose callback starts the encoder, and the
        /// capture is finished only if the dialog returns OK.
        /// </summary>
        public virtual bool StartSerialScreenCapture()
        {
            if (m_bLoadCapturedResult)
            {
                if (EndSerialScreenCapture())
                {
                    return true;
                }
                return false;
            }
            else
            {
                if (frmSerialScrnCapToolBox.ShowDialog() == DialogResult.OK)
                {
                    if (EndSerialScreenCapture())
                    {
                        return true;
                    }
                    return false;
                    
                }
                return false;
            }
        }

        /// <summary>
        /// Sets the area and starts the encoder without showing the toolbox, then returns while
        /// recording continues. The caller must later call EndSerialScreenCapture to stop and load
        /// the frames.
        /// </summary>
        public virtual bool StartSerialScreenCapture(Rectangle captureBoundary)
        {
            CaptureBoundary = captureBoundary;

            if (m_bLoadCapturedResult)
            {
                if (EndSerialScreenCapture())
                {
                    return true;
                }
                return false;
            }
            else
            {
                if (StartEncoder())
                {
                    return true;
                }
                return false;
                
            }
        }

        /// <summary>
        /// In recording mode, stops the click timer, hook and encoder, and may offer to save
        /// media.fs and the click list to a chosen folder. In load mode, copies them from a chosen
        /// folder. Both paths then convert media.fs into frames and build the block list. Returns
        /// false if stopping fails or the user cancels the progress window.
        /// </summary>
        public virtual bool EndSerialScreenCapture()
        {
            if (!m_bLoadCapturedResult)
            {
                mouseClickWatch.Stop();
                // Removing a newly built delegate works because delegates with the same target and
                // method compare equal.
                HookManager.MouseClick -= new MouseEventHandler(HookManager_MouseClick);
                if (!StopEncoder())
                {
                    return false;
                }

                if (m_bSaveCapturedResult)
                {
                    FolderBrowserDialog fbSelectFolder = new FolderBrowserDialog();
                    fbSelectFolder.Description = "select folder to save result";

                    if (fbSelectFolder.ShowDialog() == DialogResult.OK)
                    {
                        File.Copy(m_strProjectPath+ "\\media.fs", fbSelectFolder.SelectedPath + "\\media.fs", true);
                        Global.QueueToTxt(mouseClickTime, fbSelectFolder.SelectedPath + "\\mouseclick.txt");
                    }
                }
            }
            else
            {
                mouseClickTime = new Queue<long>();
                FolderBrowserDialog fbSelectFolder = new FolderBrowserDialog();
                fbSelectFolder.Description = "select folder to load result";

                if (fbSelectFolder.ShowDialog() == DialogResult.OK)
                {
                    // File.Copy is called here without overwrite, unlike the save path.
                    File.Copy(fbSelectFolder.SelectedPath + "\\media.fs", m_strProjectPath + "\\media.fs");
                    Global.TxtToQueue(fbSelectFolder.SelectedPath + "\\mouseclick.txt", mouseClickTime);
                }
                else
                {
                    MessageBox.Show("這是debug用的，你選取消會出事喔");
                }
            }

            m_fsPath = m_strProjectPath + "\\media.fs";
            m_txtPath = m_strProjectPath + "\\media.txt";

            // The loop below polls GetFrameProcessing after this call and treats a negative index
            // as finished.
            FsApi.FsToFrame(m_fsPath, m_txtPath);

            int totalfs = FsApi.GetTotalFrames();

            FrmProgress frmProgress = new FrmProgress(true);
            frmProgress.TopMost = true;
            frmProgress.Show();
            Application.DoEvents();

            int nIndex = 0;
            while (true)
            {
                if (frmProgress.Cancel)
                {
                    FsApi.StopFsToFrame();
                    frmProgress.Close();

                    return false;
                }
                nIndex = FsApi.GetFrameProcessing();
                if (nIndex < 0)
                    break;

                // For example, index 49 of 200 frames gives 24.5, shown as 24 percent. The status
                // text shows the 1-based frame number over the total.
                float dPercent = (((float)nIndex) * 100) / totalfs;

                int nPercent = (int)dPercent;

                frmProgress.SetProgress(nPercent);



                String str = "正在解出第" + (nIndex + 1) + " / " + totalfs + "張";

                frmProgress.SetStatus(str);
                
                // Sleeping and pumping messages keeps the progress window responsive and lets the
                // Cancel check above see a click.
                System.Threading.Thread.Sleep(300);
                Application.DoEvents();
            }

            frmProgress.SetStatus("建立縮圖中...");
            Application.DoEvents();

            LoadBlocks();

            frmProgress.Close();

            return true;
        }

        /// <summary>
        /// Each line of media.txt is split on whitespace into time, X, Y and image path. A block
        /// becomes a key frame when the oldest queued click is earlier than its time, and only one
        /// click is consumed per block. For example, clicks at 120 and 130 with blocks at 100, 200
        /// and 300 mark the blocks at 200 and 300. Each block also gets DecideIfAKeyFrame with the
        /// gap to the next block, so the last block never gets that call.
        /// </summary>
        private void LoadBlocks()
        {
            using (StreamReader sr = new StreamReader(m_txtPath))
            {
                blocksList = new List<CapturedBlock>();
                while (!sr.EndOfStream)
                {
                    CapturedBlock tempBlock;
                    string content = sr.ReadLine();
                    string[] param = content.Split();
	            	tempBlock = new CapturedBlock(Convert.ToInt64(param[0]), Convert.ToInt32(param[1]), Convert.ToInt32(param[2]), param[3]);

                    blocksList.Add(tempBlock);

                    if (mouseClickTime.Count > 0 && mouseClickTime.Peek() < blocksList[blocksList.Count - 1].Time)
                    {
                        blocksList[blocksList.Count - 1].SetAsKeyFrame(true);
                        mouseClickTime.Dequeue();
                    }

                    if (blocksList.Count > 1)
                    {
                        long span = blocksList[blocksList.Count - 1].Time - blocksList[blocksList.Count - 2].Time;
                        blocksList[blocksList.Count - 2].DecideIfAKeyFrame(span);
                    }
                }
                    
                // The first block's image size defines what a full frame is. Backslashes are
                // replaced so the path uses the platform's separator.
                using (Image img = Image.FromFile(blocksList[0].ImgPath.Replace('\\', Path.DirectorySeparatorChar)))
                {
                    baseImageSize = img.Size;
                }
            }
        }

        /// <summary>
        /// Returns false and leaves the cache unchanged when the index is already cached. On
        /// success the cache takes ownership of bmp.
        /// </summary>
        public bool AddToCaches(int index, Bitmap bmp)
        {
            if (!imageCaches.ContainsKey(index))
            {
                imageCaches.Add(index, bmp);
                return true;
            }

            return false;
        }

        public void RemoveFromCaches(int index)
        {
            if (imageCaches.ContainsKey(index))
            {
                imageCaches[index].Dispose();
                imageCaches.Remove(index);
            }
        }

        /// <summary>
        /// Returns -1 when the block is not in the list.
        /// </summary>
        public int GetIndex(CapturedBlock block)
        {
            return blocksList.IndexOf(block);
        }

        /// <summary>
        /// Opens the image file on every call just to compare its size with baseImageSize.
        /// </summary>
        private bool IsBaseImage(CapturedBlock block)
        {
            using (Image srcBmp = Image.FromFile(block.ImgPath.Replace('\\', Path.DirectorySeparatorChar)))
            {
                if (srcBmp.Size == baseImageSize)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// A cache hit returns a copy so the caller can dispose it. Otherwise a base-size image is
        /// loaded as a full frame, and a smaller block is drawn at its X,Y onto the rebuilt
        /// previous frame, recursing backwards until a base image or cache hit. For example, with
        /// block 1 a base image and blocks 2 and 3 partial, GetBitmap(3) loads 1, draws 2 over it,
        /// then draws 3.
        /// </summary>
        virtual public Bitmap GetBitmap(int index)
        {

            if (imageCaches.ContainsKey(index))
            {
                return new Bitmap(imageCaches[index]);
            }
            else
            {
                if (string.IsNullOrEmpty(blocksList[index].ImgPath))
                    return null;
                if (IsBaseImage(blocksList[index]))
                {
                    // Copying into a new Bitmap lets the stream close; an Image made from a stream
                    // needs that stream open for its whole lifetime.
                    using (FileStream fs = System.IO.File.OpenRead(blocksList[index].ImgPath))
                    using (Image img = Image.FromStream(fs))
                        return new Bitmap(img);
                }

                Bitmap prevousImage = GetBitmap(index - 1);
                using (Graphics g = Graphics.FromImage(prevousImage))
                {
                    using (FileStream fs = System.IO.File.OpenRead(blocksList[index].ImgPath))
                    {
                        using (Image img = Image.FromStream(fs))
                        {
                            g.DrawImage(img, blocksList[index].X, blocksList[index].Y);
                        }
                    }
                }

                return prevousImage;
            }
        }

        /// <summary>
        /// Releases the toolbox, cached frames and block images, then deletes the temporary project
        /// folder. A NullReferenceException or IOException is swallowed, and that also skips any
        /// later steps.
        /// </summary>
        public void Dispose()
        {
            try
            {
                frmSerialScrnCapToolBox.Dispose();
                foreach (Image img in ImageCaches.Values)
                {
                    if (img != null)
                    {
                        img.Dispose();
                    }
                }
                foreach (CapturedBlock block in blocksList)
                {
                    if (block.BlockImage != null)
                    {
                        block.BlockImage.Dispose();
                    }
                }

                Global.DelFolderRecursive(m_strProjectPath, true);
            }
            catch (NullReferenceException)
            {
            }
            catch (IOException)
            {
            }
        }
    }
}
