/*
 * Modal dialog that picks a zoom percent while keeping the percent, width and height boxes in
 * step, using the global slide canvas size as the 100% reference. HandleKeyPress filters typing in
 * all three boxes. Pressing Enter or leaving a box sends control to the matching Apply method.
 * That method parses the box and recomputes m_nZoomRatio, clamps it to the stored minimum and
 * maximum, and then rewrites the other two boxes. The OK and Cancel buttons close the dialog
 * through their DialogResult, and GetZoomRatio reads the stored percent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
    /// <summary>
    /// Dialog for one zoom percentage shown three ways: as a percent and as the slide canvas width
    /// and height in pixels. Applying any one field rewrites the other two from it.
    /// </summary>
    public class FrmDalvadexZoomSetting : Form
    {
        private IContainer components;
        private Label ZoomRatioLbl;
        private TextBox txtZoomRatio;
        private Label ZoomWidthLbl;
        private TextBox txtWidth;
        private Label ZoomHeightLbl;
        private TextBox txtHeight;
        private Button BtnOK;
        private Button BtnCancel;
        private Label PercentLbl;
        /// <summary>
        /// The single stored result: the constructor and every Apply method overwrite it, and
        /// GetZoomRatio returns it.
        /// </summary>
        private int m_nZoomRatio;
        /// <summary>
        /// The two bounds are read only inside the Apply methods and are never checked against each
        /// other.
        /// </summary>
        private int m_nMaxZoomRatio;
        private int m_nMinZoomRatio;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// MaxLength caps typed input at 3 digits for the percent and 4 for the sizes. All three
        /// boxes share one KeyPress handler but each has its own Leave handler. Because
        /// StartPosition is Manual, the dialog appears wherever its Location is set before showing.
        /// </summary>
        private void InitializeComponent()
        {
            this.ZoomRatioLbl = new System.Windows.Forms.Label();
            this.txtZoomRatio = new System.Windows.Forms.TextBox();
            this.ZoomWidthLbl = new System.Windows.Forms.Label();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.ZoomHeightLbl = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.BtnOK = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.PercentLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ZoomRatioLbl
            // 
            this.ZoomRatioLbl.AutoSize = true;
            this.ZoomRatioLbl.Location = new System.Drawing.Point(12, 9);
            this.ZoomRatioLbl.Name = "ZoomRatioLbl";
            this.ZoomRatioLbl.Size = new System.Drawing.Size(68, 12);
            this.ZoomRatioLbl.TabIndex = 0;
            this.ZoomRatioLbl.Text = "DisplayRatio:";
            // 
            // txtZoomRatio
            // 
            this.txtZoomRatio.Location = new System.Drawing.Point(86, 6);
            this.txtZoomRatio.MaxLength = 3;
            this.txtZoomRatio.Name = "txtZoomRatio";
            this.txtZoomRatio.Size = new System.Drawing.Size(31, 22);
            this.txtZoomRatio.TabIndex = 1;
            this.txtZoomRatio.Text = "100";
            this.txtZoomRatio.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleKeyPress);
            this.txtZoomRatio.Leave += new System.EventHandler(this.txtZoomRatio_Leave);
            // 
            // ZoomWidthLbl
            // 
            this.ZoomWidthLbl.AutoSize = true;
            this.ZoomWidthLbl.Location = new System.Drawing.Point(12, 41);
            this.ZoomWidthLbl.Name = "ZoomWidthLbl";
            this.ZoomWidthLbl.Size = new System.Drawing.Size(37, 12);
            this.ZoomWidthLbl.TabIndex = 2;
            this.ZoomWidthLbl.Text = "Width:";
            // 
            // txtWidth
            // 
            this.txtWidth.Location = new System.Drawing.Point(55, 38);
            this.txtWidth.MaxLength = 4;
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(35, 22);
            this.txtWidth.TabIndex = 3;
            this.txtWidth.Text = "1920";
            this.txtWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleKeyPress);
            this.txtWidth.Leave += new System.EventHandler(this.txtWidth_Leave);
            // 
            // ZoomHeightLbl
            // 
            this.ZoomHeightLbl.AutoSize = true;
            this.ZoomHeightLbl.Location = new System.Drawing.Point(96, 41);
            this.ZoomHeightLbl.Name = "ZoomHeightLbl";
            this.ZoomHeightLbl.Size = new System.Drawing.Size(39, 12);
            this.ZoomHeightLbl.TabIndex = 4;
            this.ZoomHeightLbl.Text = "Height:";
            // 
            // txtHeight
            // 
            this.txtHeight.Location = new System.Drawing.Point(141, 38);
            this.txtHeight.MaxLength = 4;
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(35, 22);
            this.txtHeight.TabIndex = 5;
            this.txtHeight.Text = "1080";
            this.txtHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleKeyPress);
            this.txtHeight.Leave += new System.EventHandler(this.txtHeight_Leave);
            // 
            // BtnOK
            // 
            this.BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnOK.Location = new System.Drawing.Point(42, 66);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(75, 23);
            this.BtnOK.TabIndex = 6;
            this.BtnOK.Text = "OK";
            this.BtnOK.UseVisualStyleBackColor = true;
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(123, 66);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 7;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            // 
            // PercentLbl
            // 
            this.PercentLbl.AutoSize = true;
            this.PercentLbl.Location = new System.Drawing.Point(123, 9);
            this.PercentLbl.Name = "PercentLbl";
            this.PercentLbl.Size = new System.Drawing.Size(14, 12);
            this.PercentLbl.TabIndex = 8;
            this.PercentLbl.Text = "%";
            // 
            // FrmDalvadexZoomSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(211, 96);
            this.Controls.Add(this.PercentLbl);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.txtHeight);
            this.Controls.Add(this.ZoomHeightLbl);
            this.Controls.Add(this.txtWidth);
            this.Controls.Add(this.ZoomWidthLbl);
            this.Controls.Add(this.txtZoomRatio);
            this.Controls.Add(this.ZoomRatioLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDalvadexZoomSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Zoom Setting";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The starting ratio is not clamped here; min and max apply only when a field is applied.
        /// With a 1920 x 1080 canvas, 150 shows as 2880 x 1620.
        /// </summary>
        public FrmDalvadexZoomSetting(int nZoomRatio, int nMaxZoomRatio, int nMinZoomRatio)
        {
            this.InitializeComponent();
            // Runs after InitializeComponent because it replaces the designer's default captions
            // with localized ones.
            this.InitialText();
            // No Apply method runs here, so a starting ratio outside the bounds stays visible
            // until a field is applied.
            this.m_nZoomRatio = nZoomRatio;
            this.m_nMaxZoomRatio = nMaxZoomRatio;
            this.m_nMinZoomRatio = nMinZoomRatio;
            this.txtZoomRatio.Text = this.m_nZoomRatio.ToString();
            float fScale = ((float)this.m_nZoomRatio) / 100f;
            // Math.Round rounds halves to even by default, so at 50% a 1921-pixel canvas shows
            // 960, not 961.
            this.txtWidth.Text = Math.Round((double)(Global.nSlideCanvasWidth * fScale)).ToString();
            this.txtHeight.Text = Math.Round((double)(Global.nSlideCanvasHeight * fScale)).ToString();
        }

        private void InitialText()
        {
            // Captions are looked up by this form's name and each control's name, while the two
            // buttons share the common form's entries.
            this.Text = Lang.GetResource(this.Name, "FrmDalvadexZoomSetting", "");
            this.ZoomRatioLbl.Text = Lang.GetResource(this.Name, "ZoomRatioLbl", "");
            this.ZoomWidthLbl.Text = Lang.GetResource(this.Name, "ZoomWidthLbl", "");
            this.ZoomHeightLbl.Text = Lang.GetResource(this.Name, "ZoomHeightLbl", "");
            this.BtnOK.Text = Lang.GetResource("frmCommon", "btnOK", "");
            this.BtnCancel.Text = Lang.GetResource("frmCommon", "btnCancel", "");
        }

        /// <summary>
        /// Enter applies the field it was typed in and is marked handled. Control keys such as
        /// Backspace pass through, and every other non-digit is dropped.
        /// </summary>
        private void HandleKeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter arrives as a carriage return in KeyPress, and marking it handled keeps it out
            // of the box.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                if (sender == this.txtZoomRatio)
                {
                    this.ApplyZoomRatio();
                    return;
                }
                else if (sender == this.txtWidth)
                {
                    this.ApplyZoomWidth();
                    return;
                }
                else if (sender == this.txtHeight)
                {
                    this.ApplyZoomHeight();
                }
            }
            else
            {
                // Control keys are left unhandled so editing keys still work; pasted text can
                // therefore contain non-digits, which the Apply methods parse as 0.
                if (char.IsControl(e.KeyChar))
                {
                    return;
                }
                if (char.IsDigit(e.KeyChar))
                {
                    int result = 0;
                    string value = Convert.ToString(e.KeyChar);
                    // char.IsDigit also accepts non-ASCII decimal digits, so parsing the single
                    // character lets through only the digits int.TryParse reads.
                    if (int.TryParse(value, out result))
                    {
                        return;
                    }
                    e.Handled = true;
                    return;
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Empty text counts as 0, which the clamp then raises to the minimum. Min is applied after
        /// max, so the minimum wins if the two cross. The text is rewritten only when clamping
        /// changed the value.
        /// </summary>
        private void ApplyZoomRatio()
        {
            int nRatio;
            // A pasted negative such as -5 parses and is then raised to the minimum.
            this.m_nZoomRatio = int.TryParse(this.txtZoomRatio.Text, out nRatio) ? nRatio : 0;
            // With max 400 and min 10, typing 500 gives Min 400, Max 400, and the box is rewritten
            // to 400.
            if (this.m_nZoomRatio > this.m_nMaxZoomRatio || this.m_nZoomRatio < this.m_nMinZoomRatio)
            {
                this.m_nZoomRatio = Math.Min(this.m_nZoomRatio, this.m_nMaxZoomRatio);
                this.m_nZoomRatio = Math.Max(this.m_nZoomRatio, this.m_nMinZoomRatio);
                this.txtZoomRatio.Text = this.m_nZoomRatio.ToString();
            }
            // Width and height are always recomputed from the final percent, even when no clamping
            // happened.
            float fScale = ((float)this.m_nZoomRatio) / 100f;
            this.txtWidth.Text = Math.Round((double)(Global.nSlideCanvasWidth * fScale)).ToString();
            this.txtHeight.Text = Math.Round((double)(Global.nSlideCanvasHeight * fScale)).ToString();
        }

        /// <summary>
        /// The width becomes a rounded percent; 960 on a 1920 canvas gives 50%. If the percent is
        /// in range, the typed width stays as entered and the height uses the unrounded fraction.
        /// If it is clamped, the width is recomputed from the clamped percent.
        /// </summary>
        private void ApplyZoomWidth()
        {
            int nWidth;
            if (!int.TryParse(this.txtWidth.Text, out nWidth)) nWidth = 0;
            float fScale = ((float)nWidth) / ((float)Global.nSlideCanvasWidth);
            // Width 1280 on a 1920 canvas gives 0.6667, which rounds to 67%. The height then uses
            // the 0.6667 fraction and becomes 720, rather than the 724 that 67% would give.
            this.m_nZoomRatio = (int)Math.Round((double)(fScale * 100f));
            if (this.m_nZoomRatio > this.m_nMaxZoomRatio || this.m_nZoomRatio < this.m_nMinZoomRatio)
            {
                this.m_nZoomRatio = Math.Min(this.m_nZoomRatio, this.m_nMaxZoomRatio);
                this.m_nZoomRatio = Math.Max(this.m_nZoomRatio, this.m_nMinZoomRatio);
                // After clamping, fScale is switched to the percent-based fraction so that the
                // height follows the clamped value. With max 200, width 5000 gives 260%, which is
                // clamped to 200, so the width becomes 3840 and the height 2160.
                fScale = ((float)this.m_nZoomRatio) / 100f;
                this.txtWidth.Text = Math.Round((double)(Global.nSlideCanvasWidth * fScale)).ToString();
            }
            this.txtZoomRatio.Text = this.m_nZoomRatio.ToString();
            this.txtHeight.Text = Math.Round((double)(Global.nSlideCanvasHeight * fScale)).ToString();
        }

        /// <summary>
        /// Mirrors ApplyZoomWidth with height as the source and width as the follower.
        /// </summary>
        private void ApplyZoomHeight()
        {
            int nHeight;
            if (!int.TryParse(this.txtHeight.Text, out nHeight)) nHeight = 0;
            // Height 540 on a 1080 canvas gives 50%, so the width becomes 960 on a 1920 canvas.
            float fScale = ((float)nHeight) / ((float)Global.nSlideCanvasHeight);
            this.m_nZoomRatio = (int)Math.Round((double)(fScale * 100f));
            if (this.m_nZoomRatio > this.m_nMaxZoomRatio || this.m_nZoomRatio < this.m_nMinZoomRatio)
            {
                this.m_nZoomRatio = Math.Min(this.m_nZoomRatio, this.m_nMaxZoomRatio);
                this.m_nZoomRatio = Math.Max(this.m_nZoomRatio, this.m_nMinZoomRatio);
                fScale = ((float)this.m_nZoomRatio) / 100f;
                this.txtHeight.Text = Math.Round((double)(Global.nSlideCanvasHeight * fScale)).ToString();
            }
            this.txtZoomRatio.Text = this.m_nZoomRatio.ToString();
            // The width comes from the unrounded height fraction, or from the clamped percent when
            // clamping occurred.
            this.txtWidth.Text = Math.Round((double)(Global.nSlideCanvasWidth * fScale)).ToString();
        }

        /// <summary>
        /// Leaving a field applies it too, so a value is taken even when the user tabs or clicks
        /// away without pressing Enter.
        /// </summary>
        private void txtZoomRatio_Leave(object sender, EventArgs e)
        {
            // Clicking OK moves focus to the button first, so the pending value is applied before
            // the dialog closes. Applying again after Enter leaves the same values.
            this.ApplyZoomRatio();
        }

        private void txtWidth_Leave(object sender, EventArgs e)
        {
            this.ApplyZoomWidth();
        }

        private void txtHeight_Leave(object sender, EventArgs e)
        {
            this.ApplyZoomHeight();
        }

        /// <summary>
        /// Returns the last applied percent; text typed but not yet applied is not reflected.
        /// </summary>
        public int GetZoomRatio()
        {
            // After Cancel this still returns whatever value was last applied.
            return this.m_nZoomRatio;
        }
    }
}
