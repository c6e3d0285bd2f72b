/*
 * Status bar control that shows slide info and canvas resolution and hosts a zoom control,
 * re-raising its fit-mode and value events as its own; resizing keeps the zoom control
 * right-aligned with the resolution label beside it.
 */
using System;
using System.Drawing;

namespace DalvoTro {
    // 右下角 Bar
    public partial class StatusBar : System.Windows.Forms.UserControl {
        public event EventHandler FitModeChange;
        /// <summary>
        /// Sender becomes this StatusBar, not the zoom control.
        /// </summary>
        private void OnFitModeChange(object sender, EventArgs e) { if (FitModeChange != null) FitModeChange(this, new EventArgs()); }

        public event EventHandler ValueChange;
        private void OnValueChange(object sender, EventArgs e) { if (ValueChange != null) ValueChange(this, new EventArgs()); }

        public StatusBar() {
            this.InitializeComponent();
        }

        private void StatusBar_Resize(object sender, EventArgs e) {
            // Runs before the label move, which reads the updated fsZoomCtrl.Left to sit 5 pixels
            // left of it.
            fsZoomCtrl.Location         = new Point(this.ClientRectangle.Width - fsZoomCtrl.Width, fsZoomCtrl.Location.Y);
            SlideResolutionInfoLbl.Location = new Point(fsZoomCtrl.Left - SlideResolutionInfoLbl.Width - 5, SlideResolutionInfoLbl.Location.Y);
        }

        public void UpdateResolution() {
            // For a 1366x768 canvas this yields the localized prefix plus "  1366 x 768".
            this.SlideResolutionInfoLbl.Text = Lang.GetResource("StatusBar", "SlideResolution", "") + "  " + Global.nSlideCanvasWidth + " x " + Global.nSlideCanvasHeight;
        }
    }
}
