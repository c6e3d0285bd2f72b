/*
 * Runs a manual series of screen captures: the constructor registers a global hotkey and shows a
 * prompt form, and each CaptureScreen call takes one image. The first capture uses the chosen
 * CaptureMethod (full screen, a picked window, a drawn region or a fixed region). Once a capture
 * succeeds, the method switches to Repeat, so later captures copy the same rectangle kept in
 * m_rcRegion. Each image is stored with its rectangle in m_listCapturedData and published through
 * ScreenCaptured. A cancel from the prompt form is forwarded as CaptureCancel, and Dispose closes
 * the form and unregisters the hotkey.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace DalvoTro
{
    internal class DalvadexManualSerialCaptureHandler : IDisposable
    {
        /// <summary>
        /// Name looked up in Global.m_listManualCaptureHotkey to find the key binding, and also
        /// passed as the hotkey's name when registering.
        /// </summary>
        public const string MANUAL_CAPTURE = "Manual Capture";
        private CaptureMethod m_captureMethod;
        private System.Media.SoundPlayer m_shutterSound = new System.Media.SoundPlayer(DalvoTro.Properties.Resources.camera_shutter_click_01);
        public List<CapturedData> m_listCapturedData = new List<CapturedData>();
        private FrmManualCapturePromote m_frmPromote;
        /// <summary>
        /// Rectangle of the last capture; the first successful capture fills it and every Repeat
        /// capture reuses it unchanged.
        /// </summary>
        private Rectangle m_rcRegion;
        /// <summary>
        /// Registered hotkeys keyed by HotkeyID; InitialManualSerialHotkey leaves at most one entry
        /// in it.
        /// </summary>
        public Dictionary<short, GlobalHotkeys> m_HotKeysDict;
        public IntPtr m_HandleForHotKey;

        public event EventHandler CaptureCancel;

        /// <summary>
        /// Raised after each successful capture with the same Bitmap instance that was added to
        /// m_listCapturedData.
        /// </summary>
        public event EventHandler<BitmapEventArgs> ScreenCaptured;

        internal DalvadexManualSerialCaptureHandler(DalvoTro.CaptureMethod captureMethod, IntPtr HandleForHotKey)
        {
            this.m_captureMethod = captureMethod;
            this.m_HotKeysDict = new Dictionary<short, GlobalHotkeys>();
            this.m_HandleForHotKey = HandleForHotKey;
            // The hotkey is registered before the prompt form is created; the form receives this
            // handler and its cancel is routed through OnCaptureCancel.
            InitialManualSerialHotkey();

            m_frmPromote = new FrmManualCapturePromote(this);
            m_frmPromote.CaptureCancel += OnCaptureCancel;
            m_frmPromote.Show();
        }

        #region 全局热键

        /// <summary>
        /// Unregisters and clears earlier hotkeys, then registers one that defaults to
        /// Keys.Snapshot with no modifiers unless the user list supplies another binding. Returns
        /// true when registration failed (HotkeyID stayed 0) and false on success; a failed hotkey
        /// is not stored.
        /// </summary>
        public bool InitialManualSerialHotkey()
        {
            foreach (var Hotkey in this.m_HotKeysDict.Values)
                Hotkey.UnregisterGlobalHotKey();

            this.m_HotKeysDict.Clear();

            var ghkSwitchDraw = new GlobalHotkeys();
            Keys Keys = Keys.Snapshot;
            int fsModifiers = 0;
            FindKeysToRegisterHotKey(MANUAL_CAPTURE, ref Keys, ref fsModifiers);
            ghkSwitchDraw.RegisterGlobalHotKey((int)Keys, fsModifiers, MANUAL_CAPTURE, m_HandleForHotKey, true);
            if (ghkSwitchDraw.HotkeyID != 0)
                this.m_HotKeysDict.Add(ghkSwitchDraw.HotkeyID, ghkSwitchDraw);

            return (ghkSwitchDraw.HotkeyID == 0);
        }

        /// <summary>
        /// Copies keys and modifiers from the first entry whose name matches and returns true; with
        /// no match the ref values keep the caller's defaults and it returns false.
        /// </summary>
        private bool FindKeysToRegisterHotKey(string strHotKeyName, ref Keys keys, ref int nModifiers)
        {
            foreach (var Hotkey in Global.m_listManualCaptureHotkey)
            {
                if (Hotkey.m_strHotkeyName == strHotKeyName)
                {
                    keys = Hotkey.m_nKeys;
                    nModifiers = Hotkey.m_nModifiers;
                    return true;
                }
            }
            return false;
        }
        #endregion

        public void Dispose()
        {
            // The form is disposed and nulled first, so a later CaptureScreen treats it as absent
            // and skips hiding or showing it.
            if (m_frmPromote != null)
            {
                m_frmPromote.Dispose();
                m_frmPromote = null;
            }
            RemoveHotkey();
        }
        private void RemoveHotkey()
        {
            foreach (var Hotkey in this.m_HotKeysDict.Values)
                Hotkey.UnregisterGlobalHotKey();
            this.m_HotKeysDict.Clear();
        }

        /// <summary>
        /// Hides the prompt form if it is showing, takes one capture, then shows the form again. A
        /// null result (a cancelled selection or an empty region) changes no state, but the form is
        /// still restored.
        /// </summary>
        public void CaptureScreen()
        {
            bool promoteVisible = (m_frmPromote != null && !m_frmPromote.IsDisposed && m_frmPromote.Visible);
            if (promoteVisible)
            {
                // When PointConfig.GetWinVersion reports 60 or more, a DWM attribute on the form
                // is set to 2 before hiding and back to 0 before showing.
                if (PointConfig.GetWinVersion() >= 60)
                {
                    int val = 2;
                    Win32API.DwmSetWindowAttribute(m_frmPromote.Handle, 3, ref val, 4);
                }
                m_frmPromote.Visible = false;
            }

            Bitmap bmp = CaptureScreen(m_captureMethod, ref m_rcRegion);
            if (bmp != null)
            {
                this.m_shutterSound.Play();
                // From now on captures skip the selection step and copy m_rcRegion again.
                this.m_captureMethod = CaptureMethod.Repeat;

                this.m_listCapturedData.Add(new CapturedData(bmp, m_rcRegion));
                if (this.ScreenCaptured != null)
                {
                    this.ScreenCaptured(this, new BitmapEventArgs(bmp));
                }
            }

            if (promoteVisible)
            {
                if (PointConfig.GetWinVersion() >= 60)
                {
                    int val = 0;
                    Win32API.DwmSetWindowAttribute(m_frmPromote.Handle, 3, ref val, 4);
                }
                m_frmPromote.Visible = true;
            }
        }

        /// <summary>
        /// Sets rcRegion according to the method and returns a new bitmap, or null when the region
        /// ends up empty. Region and FixedRegion crop from a frozen snapshot and return early;
        /// FullScreen, Window and Repeat fall through to a live copy of rcRegion.
        /// </summary>
        private static Bitmap CaptureScreen(CaptureMethod captureMethod, ref Rectangle rcRegion)
        {
            Bitmap bmp = null;

            // Waits 100 ms before any screen read, after the caller has hidden the prompt form.
            Thread.Sleep(100);

            switch (captureMethod)
            {
                case CaptureMethod.FullScreen:
                    // Primary screen only: for example, a 1920x1080 primary screen gives a
                    // 1920x1080 bitmap that is copied below starting at the bounds' location.
                    rcRegion = Screen.PrimaryScreen.Bounds;
                    break;

                case CaptureMethod.Window:
                    using (WindowRegionIndicator wri = new WindowRegionIndicator(0))
                    {
                        if (wri.ShowDialog() == DialogResult.OK)
                        {
                            rcRegion = wri.RegionBondary;
                        }
                        else
                        {
                            // Cancelling empties the size, so the method returns null. Because
                            // callers pass m_rcRegion by ref, this also clears the stored region.
                            rcRegion.Size = Size.Empty;
                        }
                    }
                    break;

                case CaptureMethod.Region:
                    // Snapshots the whole primary screen first, so the picker works on a still
                    // image and the crop is taken from that image rather than from the live
                    // screen.
                    using (Bitmap bmpTemp = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height))    //暫存窗體
                    using (Graphics gp = Graphics.FromImage(bmpTemp))
                    {
                        gp.CopyFromScreen(new Point(0, 0), new Point(0, 0), Screen.PrimaryScreen.Bounds.Size);
                        using (FrmPicPick fpp = new FrmPicPick(bmpTemp, true))
                        {
                            if (fpp.ShowDialog() == DialogResult.OK)
                            {
                                rcRegion = fpp.GetResultRect();
                                bmp = new Bitmap(rcRegion.Width, rcRegion.Height);
                                using (Graphics gp2 = Graphics.FromImage(bmp))
                                {
                                    // Copies the chosen rectangle of the snapshot to the origin of
                                    // a bitmap of the same size: region (100,50,300,200) gives a
                                    // 300x200 image of snapshot pixels 100..399 by 50..249.
                                    gp2.DrawImage(bmpTemp, new Rectangle(0, 0, rcRegion.Width, rcRegion.Height), rcRegion, GraphicsUnit.Pixel);
                                }
                                return bmp;
                            }
                            else
                            {
                                rcRegion.Size = Size.Empty;
                            }
                        }
                    }
                    break;

                case CaptureMethod.FixedRegion:
                    // Same snapshot-then-crop path as Region, but using the fixed-region picker.
                    using (Bitmap bmpTemp = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height))    //暫存窗體
                    using (Graphics gp = Graphics.FromImage(bmpTemp))
                    {
                        gp.CopyFromScreen(new Point(0, 0), new Point(0, 0), Screen.PrimaryScreen.Bounds.Size);
                        using (FrmPicPickFixedRegion fpp = new FrmPicPickFixedRegion(bmpTemp))
                        {
                            if (fpp.ShowDialog() == DialogResult.OK)
                            {
                                rcRegion = fpp.GetResultRect();
                                bmp = new Bitmap(rcRegion.Width, rcRegion.Height);
                                using (Graphics gp2 = Graphics.FromImage(bmp))
                                {
                                    gp2.DrawImage(bmpTemp, new Rectangle(0, 0, rcRegion.Width, rcRegion.Height), rcRegion, GraphicsUnit.Pixel);
                                }
                                return bmp;
                            }
                            else
                            {
                                rcRegion.Size = Size.Empty;
                            }
                        }
                    }
                    break;

                // Repeat leaves rcRegion as the previous capture set it.
                case CaptureMethod.Repeat:
                default:
                    break;
            }

            // FullScreen, Window, Repeat and the cancelled pickers all reach this check; an empty
            // size means there is nothing to capture.
            if (rcRegion.Size.IsEmpty)
            {
                return null;
            }
            bmp = new Bitmap(rcRegion.Width, rcRegion.Height);
            using (Graphics gp = Graphics.FromImage(bmp))
            {
                // copy area
                gp.CopyFromScreen(rcRegion.Location, new Point(0, 0), rcRegion.Size);
            }

            return bmp;
        }

        /// <summary>
        /// Re-raises the form's cancel as this handler's CaptureCancel, with this handler as the
        /// sender.
        /// </summary>
        private void OnCaptureCancel(object sender, EventArgs e)
        {
            if (this.CaptureCancel != null)
            {
                this.CaptureCancel(this, new EventArgs());
            }
        }

    }
}
