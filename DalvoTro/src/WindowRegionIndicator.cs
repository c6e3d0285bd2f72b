/*
 * Lets the user pick a window on screen by pointing at it. Global mouse and keyboard hooks are
 * attached when the form loads. Each mouse move over a new window stores that window's rectangle,
 * cut to the primary screen, and repaints. A mouse release ends the pick with OK for the left
 * button or Cancel for any other. A key press cancels. Both remove the hooks and close the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Gma.UserActivityMonitor;
using PLAYERLib;

namespace DalvoTro
{
    class WindowRegionIndicator : RegionIndicator
    {
        /// <summary>
        /// Minimum width and height for the picked region; with the default of 0 the yellow case
        /// never occurs for a region of non-negative size.
        /// </summary>
        readonly int MINVALUE;

        public WindowRegionIndicator(int MINVALUE = 0)
		{
            this.MINVALUE = MINVALUE;

            penForDrawing.Color = Color.LawnGreen;
            penForDrawing.Width = 2;

            // Hooks are subscribed on Load, so global input is captured only once the form loads,
            // not when it is constructed.
            this.Load += new System.EventHandler(WindowRegionIndicator_Load);
        }
        private void WindowRegionIndicator_Load(object sender, System.EventArgs e)
        {
            HookManager.MouseMove += new System.Windows.Forms.MouseEventHandler(HookManager_MouseMove);
            HookManager.MouseUp += new System.Windows.Forms.MouseEventHandler(HookManager_MouseUp);
            HookManager.MouseDown += new System.Windows.Forms.MouseEventHandler(HookManager_MouseDown);
            HookManager.KeyDown += new System.Windows.Forms.KeyEventHandler(HookManager_KeyDown);
        }

        private void HookManager_MouseMove(object sender, MouseEventArgs e)
        {
            // Only a change of window under the pointer recomputes the rectangle and repaints;
            // moves within the same window do nothing.
            IntPtr pat = Win32API.WindowFromPoint(e.Location);
            if (pat != windowsHandle)
            {
                Win32API.RECT rc;
                // On failure the previous region and handle are kept, so the same window is tried
                // again on the next move.
                if (!Win32API.GetWindowRect(pat, out rc))
                {
                    return;
                }
                // Clamped to the primary screen: a window spanning Left -8 to Right 1928 on a
                // screen from 0 to 1920 becomes 0 to 1920, width 1920.
                rc.Left = System.Math.Max(rc.Left, Screen.PrimaryScreen.Bounds.Left);
                rc.Right = System.Math.Min(rc.Right, Screen.PrimaryScreen.Bounds.Right);
                rc.Top = System.Math.Max(rc.Top, Screen.PrimaryScreen.Bounds.Top);
                rc.Bottom = System.Math.Min(rc.Bottom, Screen.PrimaryScreen.Bounds.Bottom);
                regionBondary = new Rectangle(rc.Left, rc.Top, rc.Right - rc.Left, rc.Bottom - rc.Top);
                windowsHandle = pat;
                Refresh();
            }
        }

        /// <summary>
        /// Marking the press handled keeps the click from reaching the window underneath.
        /// </summary>
        private void HookManager_MouseDown(object sender, MouseEventArgs e)
        {
            (e as MouseEventExtArgs).Handled = true;
        }

        /// <summary>
        /// All four hooks are removed before closing, so no handler runs on a closed form.
        /// </summary>
        private void HookManager_MouseUp(object sender, MouseEventArgs e)
        {
            (e as MouseEventExtArgs).Handled = true;
            //Remove hooks
            HookManager.MouseMove -= new System.Windows.Forms.MouseEventHandler(HookManager_MouseMove);
            HookManager.MouseUp -= new System.Windows.Forms.MouseEventHandler(HookManager_MouseUp);
            HookManager.MouseDown -= new System.Windows.Forms.MouseEventHandler(HookManager_MouseDown);
            HookManager.KeyDown -= new System.Windows.Forms.KeyEventHandler(HookManager_KeyDown);
            if (e.Button == MouseButtons.Left)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }

            this.Close();
        }

        private void HookManager_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
            //Remove hooks
            HookManager.MouseMove -= new System.Windows.Forms.MouseEventHandler(HookManager_MouseMove);
            HookManager.MouseUp -= new System.Windows.Forms.MouseEventHandler(HookManager_MouseUp);
            HookManager.MouseDown -= new System.Windows.Forms.MouseEventHandler(HookManager_MouseDown);
            HookManager.KeyDown -= new System.Windows.Forms.KeyEventHandler(HookManager_KeyDown);
            DialogResult = DialogResult.Cancel;

            this.Close();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The slide canvas outline is drawn only when the canvas is smaller than the form in
            // width or height; inflating by half the 4-pixel pen width places the stroke just
            // outside the canvas edge.
            if(Global.nSlideCanvasWidth < this.Width || Global.nSlideCanvasHeight < this.Height)
            {

                Rectangle rc = new Rectangle(0, 0, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);

                Pen pen = new Pen(Color.Red, 4);
                rc.Inflate((int)pen.Width / 2, (int)pen.Width / 2);
                e.Graphics.DrawRectangle(pen, rc);

                pen.Dispose();
            }
            Rectangle rect = RegionBondary;
            // The colour is set before base.OnPaint runs: yellow when the region is narrower or
            // shorter than MINVALUE, green otherwise.
            if(rect.Width < MINVALUE || RegionBondary.Height < MINVALUE)
            {
                penForDrawing.Color = Color.Yellow;
            }
            else
            {
                penForDrawing.Color = Color.Green;
            }
            base.OnPaint(e);
        }
    }
}
