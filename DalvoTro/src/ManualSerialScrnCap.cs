/*
 * Lets the user take single screenshots while a modal toolbox is open, saving each one as a full
 * PNG in the temporary project folder and recording it as a key-frame block.
 * StartSerialScreenCapture starts a static stopwatch and shows the toolbox, which calls
 * CaptureScreen for each shot. CaptureScreen hides the toolbox, grabs a bitmap through
 * ScreenCaptureHelper, saves it and appends a CapturedBlock stamped with the stopwatch time.
 * Because every saved image is a whole screenshot, GetBitmap loads files directly instead of
 * rebuilding frames from earlier blocks.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Media;
using System.Runtime.InteropServices;
using Gma.UserActivityMonitor;

namespace DalvoTro
{
    class ManualSerialScrnCap : SerialScreenCapture
    {
        /// <summary>
        /// Shared by all instances. It is created in StartSerialScreenCapture and read by
        /// CaptureScreen for each block's timestamp, so CaptureScreen depends on
        /// StartSerialScreenCapture having run first.
        /// </summary>
        private static Stopwatch captureWatch = null;

        private ScreenCaptureHelper m_screenCaptureHelper = null;
        public ScreenCaptureHelper m_ScreenCaptureHelper { get { return m_screenCaptureHelper; } }

        /// <summary>
        /// True only while the toolbox dialog is open. It is static, so it reflects whichever
        /// instance is running.
        /// </summary>
        public static bool m_bCapturing { get; private set; }

        /// <summary>
        /// Suffix number for file names. It is kept between captures, so the search for a free name
        /// resumes from the last number used.
        /// </summary>
        private int imageCounter = 0;

        private SoundPlayer m_shutterSound = new SoundPlayer(DalvoTro.Properties.Resources.camera_shutter_click_01);

        public ManualSerialScrnCap(ScreenCaptureHelper screenCaptureHelper)
        {
            m_strProjectPath = CreateProjectPath();

            m_screenCaptureHelper = new ScreenCaptureHelper();
            blocksList = new List<CapturedBlock>();
            m_bCapturing = false;
        }

        public override bool StartSerialScreenCapture()
        {
            captureWatch = new Stopwatch();
            captureWatch.Start();

            m_bCapturing = true;

            // ShowDialog blocks until the toolbox closes. All captures happen through
            // CaptureScreen calls made while it is open.
            using (this.frmSerialScrnCapToolBox = new FrmSerialScrnCapToolBox(this))
            {
                frmSerialScrnCapToolBox.ShowDialog();
            }

            m_bCapturing = false;

            captureWatch.Stop();

            // Success means at least one screenshot was recorded.
            if (blocksList.Count > 0)
            {
                return true;
            }

            return false;
        }

        public void CaptureScreen(CaptureMethod captureMethod)
        {
            try
            {
                // The toolbox is taken off the top and hidden so it does not appear in the
                // screenshot. The finally block restores it, including after the early returns
                // below.
                frmSerialScrnCapToolBox.TopMost = false;

                // When GetWinVersion reports 60 or more, DWM window transitions are switched off
                // so the window hides without a fade animation still on screen during the grab.
                if (PointConfig.GetWinVersion() >= 60)
                {
                    int on = 2;
                    Win32API.DwmSetWindowAttribute(
                            frmSerialScrnCapToolBox.Handle,
                            (int)Win32API.DWMWINDOWATTRIBUTE.DWMWA_TRANSITIONS_FORCEDISABLED,
                            ref on,
                            Marshal.SizeOf((int)0)
                        );
                }

                frmSerialScrnCapToolBox.Visible = false;

                if (m_screenCaptureHelper == null || captureMethod == CaptureMethod.None)
                    return;

                // check free space
                if (Global.GetFreeSpaceInMBytes(Global.strWorkingPath) < 200)
                {
                    MessageBox.Show(Lang.GetResource("Global", "msgNotEnoughImageSpace"));
                    return;
                }

                Global.WriteLog("Act: Serial Screen Capture by using " + captureMethod.ToString());

                using (Bitmap captureBitmap = m_screenCaptureHelper.CaptureABitmap(captureMethod))
                {
                    if (captureBitmap == null)
                        return;

                    // Names start at captured.png. While a name exists the counter grows, giving
                    // captured(1).png, captured(2).png and so on until a free name is found.
                    string str = imageCounter == 0 ? "" : "(" + imageCounter + ")";
                    string path = m_strProjectPath + "\\captured" + str + ".png";

                    while (File.Exists(path))
                    {
                        imageCounter++;
                        str = imageCounter == 0 ? "" : "(" + imageCounter + ")";
                        path = m_strProjectPath + "\\captured" + str + ".png";
                    }

                    captureBitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);

                    if (captureBitmap != null)
                    {
                        // The block keeps the elapsed time and the capture region's top-left
                        // corner, and it is always marked as a key frame.
                        CapturedBlock capturedBlock =
                           new CapturedBlock(captureWatch.ElapsedMilliseconds, m_screenCaptureHelper.RegionBondary.X, m_screenCaptureHelper.RegionBondary.Y, path);
                        capturedBlock.SetAsKeyFrame(true);
                        blocksList.Add(capturedBlock);
                        m_shutterSound.Play();
                    }
                }
            }
            finally
            {
                if (PointConfig.GetWinVersion() >= 60)
                {
                    int off = 0;
                    Win32API.DwmSetWindowAttribute(
                            frmSerialScrnCapToolBox.Handle,
                            (int)Win32API.DWMWINDOWATTRIBUTE.DWMWA_TRANSITIONS_FORCEDISABLED,
                            ref off,
                            Marshal.SizeOf((int)0)
                        );
                }

                frmSerialScrnCapToolBox.Visible = true;
                frmSerialScrnCapToolBox.TopMost = true;
            }
        }

        public override Bitmap GetBitmap(int index)
        {
            // Every stored image is a full screenshot, so no frame rebuilding is needed. The image
            // is copied into a new Bitmap so the file stream can be closed.
            if (string.IsNullOrEmpty(blocksList[index].ImgPath))
                return null;

            // Load image directly(no matter if this is a base image)
            using (FileStream fs = System.IO.File.OpenRead(blocksList[index].ImgPath))
            using (Image img = Image.FromStream(fs))
                return new Bitmap(img);
        }
    }
}
