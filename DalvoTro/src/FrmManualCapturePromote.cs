/*
 * Provides a borderless, topmost capture toolbar: the snapshot button calls the handler's
 * CaptureScreen, the settings button edits hotkeys, and the exit button closes with Cancel. On
 * load it sits at the top-right of the primary screen. It can be dragged only sideways, by its
 * painted grip, and stays on screen. Any close raises CaptureCancel. The snapshot tooltip shows
 * the hotkey named "Manual Capture" from the handler's dictionary, or a localized not-assigned
 * text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalvoTro.Properties;

namespace DalvoTro
{    
    class FrmManualCapturePromote : Form
    {
        /// <summary>
        /// Raised from FormClosed, so it fires however the form closes, including the exit button.
        /// </summary>
        public event System.EventHandler CaptureCancel; 
        private DalvadexManualSerialCaptureHandler m_SerialScreenCap;

        /// <summary>
        /// The drag state is set on a mouse-down inside the grip, read by MouseMove, and cleared on
        /// any mouse-up.
        /// </summary>
        private bool m_bFrmMoving = false;
        private Point m_ptMouseDownPosition;
        private Point m_ptOldFrmPosition;

        private System.ComponentModel.IContainer components = null;
        private ImageButton BtnSnapShot;
        private ImageButton BtnSetting;
        private ImageButton BtnExit;
        private System.Windows.Forms.ToolTip BtnToolTip;

        internal FrmManualCapturePromote(DalvadexManualSerialCaptureHandler serialScreenCap)
        {
            this.InitializeComponent();
            // Sets the not-assigned tooltip first; the loop below replaces it if a matching hotkey
            // exists, and with several matches the last one wins.
            InitialText();
            m_SerialScreenCap = serialScreenCap;
            foreach (GlobalHotkeys gfk in m_SerialScreenCap.m_HotKeysDict.Values)
            {
                if (gfk.HotkeyName == "Manual Capture")
                {
                    BtnToolTip.SetToolTip(BtnSnapShot, gfk.ToString());
                }
            }
        }

        void InitialText()
        {
            BtnToolTip.SetToolTip(BtnSnapShot, Lang.GetResource("frmCommon", "NotAssigned"));
        }

        private void FrmManualCapturePromote_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.CaptureCancel?.Invoke(this, new System.EventArgs());
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void BtnSetting_Click(object sender, EventArgs e)
        {
            FrmManualCaptureHotKeySetting dlg = new FrmManualCaptureHotKeySetting(m_SerialScreenCap);
            DialogResult dgsr = dlg.ShowDialog(this);
            if (dgsr == DialogResult.OK)
            {
                // After OK the hotkeys are re-registered, and the tooltip is reset before
                // searching so a removed hotkey leaves no stale text.
                m_SerialScreenCap.InitialManualSerialHotkey();
                BtnToolTip.SetToolTip(BtnSnapShot, Lang.GetResource("frmCommon", "NotAssigned"));
                foreach (GlobalHotkeys gfk in m_SerialScreenCap.m_HotKeysDict.Values)
                {
                    if (gfk.HotkeyName == "Manual Capture")
                    {
                        BtnToolTip.SetToolTip(BtnSnapShot, gfk.ToString());
                    }
                }
            }
        }

        private void FrmManualCapturePromote_Paint(object sender, PaintEventArgs e)
        {
            // Separators are drawn at x 18, 62 and 106, 3 pixels left of the buttons at 21, 65 and
            // 109, each 44 apart.
            Global.DrawNineGrid(e.Graphics, ClientRectangle, Resources.ManualCapture_bg, 2, 2, 2, 2);
            e.Graphics.DrawImage(Resources.ManualCapture_drag, 5, 6);
            e.Graphics.DrawImage(Resources.ManualCapture_line, 18+0, 3);
            e.Graphics.DrawImage(Resources.ManualCapture_line, 18+44, 3);
            e.Graphics.DrawImage(Resources.ManualCapture_line, 18 + 44*2, 3);
        }

        private void FrmManualCapturePromote_Load(object sender, EventArgs e)
        {
            // Height is forced to 36 and X set flush right: a 135-wide strip on a 1920-wide screen
            // lands at X 1785.
            ClientSize = new Size(ClientSize.Width, 36);
            Location = new Point(Screen.PrimaryScreen.Bounds.Width - ClientSize.Width, 0);
        }

        private void BtnSnapShot_Click(object sender, EventArgs e)
        {
            m_SerialScreenCap.CaptureScreen();
        }        

        bool PtInDrag(Point pt)
        {
            // Must match where Paint draws the drag image, at (5,6) with the image's size.
            Rectangle rc = new Rectangle(5,6,Resources.ManualCapture_drag.Width,Resources.ManualCapture_drag.Height);
            return rc.Contains(pt);
        }

        private void FrmManualCapturePromote_MouseDown(object sender, MouseEventArgs e)
        {
            if (PtInDrag(e.Location))
            {                
                m_bFrmMoving = true;
                // Stored in screen coordinates because the form moves during the drag, which would
                // shift client coordinates.
                m_ptMouseDownPosition = PointToScreen(e.Location);
                m_ptOldFrmPosition = Location;
            }
        }

        private void FrmManualCapturePromote_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bFrmMoving)
            {
                Point newMousePos = this.PointToScreen(e.Location);
                int nXto = newMousePos.X - m_ptMouseDownPosition.X;
                // X is clamped between 0 and the screen's right edge minus the width, and Y never
                // changes. From 1785, a 200-pixel move right on a 1920 screen gives 1985, which is
                // clamped back to 1785.
                int nValueTo = Math.Max(m_ptOldFrmPosition.X + nXto, 0);
                nValueTo = Math.Min(nValueTo, Screen.PrimaryScreen.Bounds.Right-Width);
                Location = new Point(nValueTo, Location.Y);                                
            }
            else
            {
                // When not dragging, the cursor changes over the grip to show where a drag can
                // start.
                if (PtInDrag(e.Location))
                    Cursor = Cursors.SizeAll;
                else
                    Cursor = Cursors.Default;
            }
        }

        private void FrmManualCapturePromote_MouseUp(object sender, MouseEventArgs e)
        {
            m_bFrmMoving = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BtnSnapShot = new ImageButton();
            this.BtnSetting = new ImageButton();
            this.BtnExit = new ImageButton();
            this.BtnToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // BtnSnapShot
            // 
            this.BtnSnapShot.BmpDisable = null;
            this.BtnSnapShot.BmpHover = Resources.ManualCapture_hover;
            this.BtnSnapShot.BmpNormal = Resources.ManualCapture_normal;
            this.BtnSnapShot.BmpPress = Resources.ManualCapture_hover;
            this.BtnSnapShot.Image = Resources.ManualCapture_screenshot;
            this.BtnSnapShot.Location = new System.Drawing.Point(21, 2);
            this.BtnSnapShot.Name = "BtnSnapShot";
            this.BtnSnapShot.Size = new System.Drawing.Size(41, 32);
            this.BtnSnapShot.TabIndex = 0;
            this.BtnSnapShot.UseVisualStyleBackColor = true;
            this.BtnSnapShot.Click += new System.EventHandler(this.BtnSnapShot_Click);
            // 
            // BtnSetting
            // 
            this.BtnSetting.BmpDisable = null;
            this.BtnSetting.BmpHover = Resources.ManualCapture_hover;
            this.BtnSetting.BmpNormal = Resources.ManualCapture_normal;
            this.BtnSetting.BmpPress = Resources.ManualCapture_hover;
            this.BtnSetting.Image = Resources.ManualCapture_setting;
            this.BtnSetting.Location = new System.Drawing.Point(65, 2);
            this.BtnSetting.Name = "BtnSetting";
            this.BtnSetting.Size = new System.Drawing.Size(41, 32);
            this.BtnSetting.TabIndex = 1;
            this.BtnSetting.UseVisualStyleBackColor = true;
            this.BtnSetting.Click += new System.EventHandler(this.BtnSetting_Click);
            // 
            // BtnExit
            // 
            this.BtnExit.BmpDisable = null;
            this.BtnExit.BmpHover = Resources.ManualCapture_hover;
            this.BtnExit.BmpNormal = Resources.ManualCapture_normal;
            this.BtnExit.BmpPress = Resources.ManualCapture_hover;
            this.BtnExit.Image = Resources.ManualCapture_close;
            this.BtnExit.Location = new System.Drawing.Point(109, 2);
            this.BtnExit.Name = "BtnExit";
            this.BtnExit.Size = new System.Drawing.Size(24, 32);
            this.BtnExit.TabIndex = 2;
            this.BtnExit.UseVisualStyleBackColor = true;
            this.BtnExit.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // FrmManualCapturePromote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(135, 36);
            this.Controls.Add(this.BtnExit);
            this.Controls.Add(this.BtnSetting);
            this.Controls.Add(this.BtnSnapShot);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmManualCapturePromote";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FrmManualCapturePromote";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmManualCapturePromote_FormClosed);
            this.Load += new System.EventHandler(this.FrmManualCapturePromote_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmManualCapturePromote_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmManualCapturePromote_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FrmManualCapturePromote_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FrmManualCapturePromote_MouseUp);
            this.ResumeLayout(false);
        }

    }
}
