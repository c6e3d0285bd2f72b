/*
 * Provides a topmost, borderless, maximized overlay whose purple background is keyed transparent,
 * so only a red 3-pixel frame around the region shows. Subclasses change the region and raise
 * RegionBondaryChanged through the protected virtual. An optional one-second timer blinks the
 * frame by toggling the pen between opaque and fully transparent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro {
    abstract class RegionIndicator : Form {
        protected Rectangle regionBondary;
        protected IntPtr windowsHandle;
        protected CaptureMethod captureMethod;
        protected Timer breathTimer;
        /// <summary>
        /// Setting this neither repaints nor raises RegionBondaryChanged.
        /// </summary>
        public virtual Rectangle RegionBondary {
            get { return regionBondary; }
            set { regionBondary = value; }
        }

        public event EventHandler<RegionBondaryChangedEventArgs> RegionBondaryChanged;

        protected Pen penForDrawing = new Pen(Color.Red, 3);
        public RegionIndicator() {
            TopMost = true;
            DoubleBuffered = true;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;
            BackColor = Color.Purple;
            TransparencyKey = Color.Purple;

            // With Inset alignment and the 3-pixel inflate in OnPaint, the stroke fills the band
            // just outside the region. For example, a region at (100,100,200,150) draws in
            // (97,97,206,156), covering x 97 to 99.
            penForDrawing.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
            regionBondary = Screen.PrimaryScreen.Bounds;
        }
        protected override void OnPaint(PaintEventArgs e) {
            Rectangle inRect = regionBondary;
            inRect.Inflate((int)penForDrawing.Width, (int)penForDrawing.Width);
            e.Graphics.DrawRectangle(penForDrawing, inRect);
        }
        protected virtual void OnRegionBondaryChanged(RegionBondaryChangedEventArgs e) {
            if (RegionBondaryChanged != null)
                RegionBondaryChanged(this, e);
        }

        /// <summary>
        /// The timer is stopped first so no tick touches the pen after it is disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (breathTimer != null) {
                breathTimer.Stop();
                breathTimer.Dispose();
                breathTimer = null;
            }
            if (penForDrawing != null)
                penForDrawing.Dispose();
            base.Dispose(disposing);
        }

        bool inhale;
        public void BreathToggle(bool switcher) {
            if (breathTimer == null) {
                breathTimer = new Timer();
                breathTimer.Interval = 1000; //1000 milliseconds -> 1 sec
                breathTimer.Tick += breathTimer_Tick;
            }
            // Turning it off leaves the pen at whichever alpha it last had, which may be fully
            // transparent.
            breathTimer.Enabled = switcher;
        }
        /// <summary>
        /// Each tick either changes alpha and repaints, or flips direction without repainting.
        /// Starting opaque with inhale false, tick 1 hides, tick 2 flips, tick 3 shows, tick 4
        /// flips, so the frame spends two seconds in each state.
        /// </summary>
        void breathTimer_Tick(object sender, EventArgs e) {
            if (inhale) {
                if (penForDrawing.Color.A != 255) {
                    penForDrawing.Color = Color.FromArgb(255, penForDrawing.Color);
                    this.Invalidate();
                    return;
                }
                inhale = false;
            }
            else {
                if (penForDrawing.Color.A != 0) {
                    penForDrawing.Color = Color.FromArgb(0, penForDrawing.Color);
                    this.Invalidate();
                    return;
                }
                inhale = true;
            }
        }
    }
}
