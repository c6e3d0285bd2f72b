/*
 * A modal dialog for choosing a width and height, in pixels, for a fixed capture region. The
 * caller passes the current size to the constructor, shows the dialog, and reads FixedRegionSize
 * back after an OK result. FixedRegionSize keeps the passed-in size until the OK button copies the
 * two spinner values into it. Localized captions replace the designer text before the spinner
 * limits are applied.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
    public class FrmFixedRegionSetting : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.GroupBox fixedRegionSettingGroupBox;
        private System.Windows.Forms.NumericUpDown fixedRegionHeight;
        private System.Windows.Forms.Label fixedRegionHeightLbl;
        private System.Windows.Forms.Label fixedRegionWidthLbl;
        private System.Windows.Forms.NumericUpDown fixedRegionWidth;

        public Size FixedRegionSize { get; set; }
        public FrmFixedRegionSetting(Size fixedRegionSize)
        {
            InitializeComponent();
            InitialText();

            // The primary screen's pixel size replaces the designer maximums of 1920 and 1080. It
            // has to be set before Value is assigned, because the clamp below reads these maximums
            // and NumericUpDown rejects a Value above Maximum.
            fixedRegionWidth.Maximum = Screen.PrimaryScreen.Bounds.Width;
            fixedRegionHeight.Maximum = Screen.PrimaryScreen.Bounds.Height;
            FixedRegionSize = fixedRegionSize;
            // A width or height outside 1 to the screen size is clamped here. Examples are a zero
            // size or one taken from a larger secondary monitor.
            fixedRegionWidth.Value = Math.Max(fixedRegionWidth.Minimum, Math.Min(fixedRegionWidth.Maximum, FixedRegionSize.Width));
            fixedRegionHeight.Value = Math.Max(fixedRegionHeight.Minimum, Math.Min(fixedRegionHeight.Maximum, FixedRegionSize.Height));
        }

        private void InitialText()
        {
            // Each lookup uses the form's Name with a key. Most keys are control names, but
            // CancelBtn uses the key "CancelButton".
            this.Text = Lang.GetResource(this.Name, "FrmFixedRegionSetting", this.Text);
            fixedRegionSettingGroupBox.Text = Lang.GetResource(this.Name, "fixedRegionSettingGroupBox", fixedRegionSettingGroupBox.Text);
            fixedRegionWidthLbl.Text = Lang.GetResource(this.Name, "fixedRegionWidthLbl", fixedRegionWidthLbl.Text);
            fixedRegionHeightLbl.Text = Lang.GetResource(this.Name, "fixedRegionHeightLbl", fixedRegionHeightLbl.Text);

            OKButton.Text = Lang.GetResource(this.Name, "OKButton", OKButton.Text);
            CancelBtn.Text = Lang.GetResource(this.Name, "CancelButton", CancelBtn.Text);

        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            // The spinners are whole-number values, so the int casts keep them as set. Only this
            // handler overwrites FixedRegionSize, so after Cancel it still holds the constructor's
            // size.
            FixedRegionSize = new Size((int)fixedRegionWidth.Value, (int)fixedRegionHeight.Value);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            // CancelBtn is also the form's CancelButton and carries DialogResult.Cancel from the
            // designer, so Escape closes the dialog with the same result as this click.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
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
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.fixedRegionSettingGroupBox = new System.Windows.Forms.GroupBox();
            this.fixedRegionHeight = new System.Windows.Forms.NumericUpDown();
            this.fixedRegionHeightLbl = new System.Windows.Forms.Label();
            this.fixedRegionWidthLbl = new System.Windows.Forms.Label();
            this.fixedRegionWidth = new System.Windows.Forms.NumericUpDown();
            this.fixedRegionSettingGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fixedRegionHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedRegionWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(247, 35);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(88, 37);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "確定";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(247, 94);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(88, 37);
            this.CancelBtn.TabIndex = 1;
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // fixedRegionSettingGroupBox
            // 
            this.fixedRegionSettingGroupBox.Controls.Add(this.fixedRegionHeight);
            this.fixedRegionSettingGroupBox.Controls.Add(this.fixedRegionHeightLbl);
            this.fixedRegionSettingGroupBox.Controls.Add(this.fixedRegionWidthLbl);
            this.fixedRegionSettingGroupBox.Controls.Add(this.fixedRegionWidth);
            this.fixedRegionSettingGroupBox.Location = new System.Drawing.Point(13, 13);
            this.fixedRegionSettingGroupBox.Name = "fixedRegionSettingGroupBox";
            this.fixedRegionSettingGroupBox.Size = new System.Drawing.Size(200, 132);
            this.fixedRegionSettingGroupBox.TabIndex = 2;
            this.fixedRegionSettingGroupBox.TabStop = false;
            this.fixedRegionSettingGroupBox.Text = "擷取大小";
            // 
            // fixedRegionHeight
            // 
            this.fixedRegionHeight.Location = new System.Drawing.Point(76, 81);
            this.fixedRegionHeight.Maximum = new decimal(new int[] { 1080, 0, 0, 0 });
            this.fixedRegionHeight.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.fixedRegionHeight.Name = "fixedRegionHeight";
            this.fixedRegionHeight.Size = new System.Drawing.Size(83, 22);
            this.fixedRegionHeight.TabIndex = 3;
            this.fixedRegionHeight.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // fixedRegionHeightLbl
            // 
            this.fixedRegionHeightLbl.AutoSize = true;
            this.fixedRegionHeightLbl.Location = new System.Drawing.Point(6, 81);
            this.fixedRegionHeightLbl.Name = "fixedRegionHeightLbl";
            this.fixedRegionHeightLbl.Size = new System.Drawing.Size(29, 12);
            this.fixedRegionHeightLbl.TabIndex = 2;
            this.fixedRegionHeightLbl.Text = "長度";
            // 
            // fixedRegionWidthLbl
            // 
            this.fixedRegionWidthLbl.AutoSize = true;
            this.fixedRegionWidthLbl.Location = new System.Drawing.Point(6, 37);
            this.fixedRegionWidthLbl.Name = "fixedRegionWidthLbl";
            this.fixedRegionWidthLbl.Size = new System.Drawing.Size(29, 12);
            this.fixedRegionWidthLbl.TabIndex = 1;
            this.fixedRegionWidthLbl.Text = "寬度";
            // 
            // fixedRegionWidth
            // 
            this.fixedRegionWidth.Location = new System.Drawing.Point(76, 37);
            this.fixedRegionWidth.Maximum = new decimal(new int[] { 1920, 0, 0, 0 });
            this.fixedRegionWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.fixedRegionWidth.Name = "fixedRegionWidth";
            this.fixedRegionWidth.Size = new System.Drawing.Size(83, 22);
            this.fixedRegionWidth.TabIndex = 0;
            this.fixedRegionWidth.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // FrmFixedRegionSetting
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(365, 163);
            this.Controls.Add(this.fixedRegionSettingGroupBox);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmFixedRegionSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "設定擷取固定區域尺寸";
            this.TopMost = true;
            this.fixedRegionSettingGroupBox.ResumeLayout(false);
            this.fixedRegionSettingGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fixedRegionHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedRegionWidth)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
