/*
 * Loads the stored "VideoQuality" value into a group of three radio buttons, lets the user change
 * it, and saves it back on OK. The constructor must build the controls before InitText sets their
 * localized captions and InitSetting checks a radio, because checking RdoCustom raises
 * RdoCustom_CheckedChanged, which toggles the text box and unit label. On OK a custom value is
 * checked against the FrmExportMp4 bitrate bounds before it is saved. The KeyPress filter keeps
 * typed input to digits, and the CheckedChanged handler normalizes the text whenever the custom
 * option is toggled.
 */
namespace DalvoTro
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Edits the "VideoQuality" user setting: "Default", "HighQuality", or a custom bitrate in kbps
    /// stored as its decimal text.
    /// </summary>
    public class FrmSetting : Form
    {
        private IContainer components = null;
        private GroupBox GrpBitrate;
        private RadioButton RdoHighQuality;
        private Label LblBitrateUnit;
        private TextBox TxtCustomBitrate;
        private RadioButton RdoCustom;
        private RadioButton RdoAuto;
        private Button BtnCancel;
        private Button BtnOK;

        public FrmSetting()
        {
            this.InitializeComponent();
            this.InitText();
            // Must follow InitializeComponent, since it sets Checked on radio buttons and relies
            // on the CheckedChanged handler already being wired.
            this.InitSetting();
        }

        private void InitText()
        {
            // Every lookup uses base.Name, which InitializeComponent sets to "FrmSetting", so
            // renaming the form changes the resource keys.
            this.Text = Lang.GetResource(base.Name, "FrmSetting", "");
            this.GrpBitrate.Text = Lang.GetResource(base.Name, "GrpBitrate", "");
            this.RdoAuto.Text = Lang.GetResource(base.Name, "RdoAuto", "");
            this.RdoHighQuality.Text = Lang.GetResource(base.Name, "RdoHighQuality", "");
            this.RdoCustom.Text = Lang.GetResource(base.Name, "RdoCustom", "");
            this.BtnOK.Text = Lang.GetResource(base.Name, "BtnOK", "");
            this.BtnCancel.Text = Lang.GetResource(base.Name, "BtnCancel", "");
        }

        private void InitSetting()
        {
            string userConfig = PointConfig.GetUserConfig("VideoQuality", "Default");
            string str = userConfig;
            if (str != null)
            {
                // For either keyword the method returns early, so the text box and unit label stay
                // disabled as InitializeComponent left them.
                if (str == "Default")
                {
                    this.RdoAuto.Checked = true;
                    return;
                }
                if (str == "HighQuality")
                {
                    this.RdoHighQuality.Checked = true;
                    return;
                }
            }
            // Any stored value other than the two keywords selects Custom, including text that is
            // not a number.
            this.RdoCustom.Checked = true;
            this.TxtCustomBitrate.Enabled = true;
            this.LblBitrateUnit.Enabled = true;
            // The parsed number is written back rather than the raw text, so a stored "0800" is
            // shown as "800".
            int result = -1;
            // Text that does not parse shows the lowest value BtnOK_Click accepts.
            this.TxtCustomBitrate.Text = int.TryParse(userConfig, out result) ? result.ToString() : FrmExportMp4.CUSTOM_BITRATE_MIN.ToString();
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Remains "Default" when RdoAuto is the checked option, since the group has no other
            // radio buttons.
            string strVideoQuality = "Default";
            if (this.RdoHighQuality.Checked)
            {
                strVideoQuality = "HighQuality";
            }
            else if (this.RdoCustom.Checked)
            {
                // Empty or non-numeric text counts as 0, so it fails the lower bound instead of
                // throwing.
                int nBitrate;
                if (!int.TryParse(this.TxtCustomBitrate.Text, out nBitrate))
                {
                    nBitrate = 0;
                }
                if (nBitrate < FrmExportMp4.CUSTOM_BITRATE_MIN)
                {
                    // The localized message holds a "%d" placeholder that is replaced with the
                    // bound's value.
                    MessageBox.Show(Lang.GetResource("FrmExportMp4", "msgBitrateTooSmall", "").Replace("%d", FrmExportMp4.CUSTOM_BITRATE_MIN.ToString()));
                    return;
                }
                // The accepted range is 300 to 12000 inclusive.
                if (nBitrate > FrmExportMp4.CUSTOM_BITRATE_MAX)
                {
                    MessageBox.Show(Lang.GetResource("FrmExportMp4", "msgBitrateTooBig", "").Replace("%d", FrmExportMp4.CUSTOM_BITRATE_MAX.ToString()));
                    return;
                }
                // The text is saved as typed; InitSetting reads it back with int.TryParse.
                strVideoQuality = this.TxtCustomBitrate.Text;
            }
            // Reached only after both bound checks pass. A rejected bitrate returns earlier,
            // leaving the dialog open and the stored setting unchanged.
            PointConfig.SaveUserConfig("VideoQuality", strVideoQuality);
            // Only this path sets DialogResult to OK; Cancel closes without saving.
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Lets through only digits and control keys such as Backspace; with MaxLength 5 a typed
        /// value stays below 100000.
        /// </summary>
        private void TxtCustomBitrate_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox box = (TextBox) sender;
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                // Marking the key as handled stops it from reaching the text box, so the character
                // is never inserted.
                e.Handled = true;
            }
        }

        private void RdoCustom_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = (RadioButton) sender;
            this.TxtCustomBitrate.Enabled = button.Checked;
            // Empty text fails to parse and is left unchanged.
            if (int.TryParse(this.TxtCustomBitrate.Text, out int nParsed))
            {
                // Re-parsing drops leading zeros, so "00500" becomes "500". This runs on both
                // check and uncheck.
                this.TxtCustomBitrate.Text = nParsed.ToString();
            }
            // The unit label mirrors the text box's enabled state, so both grey out together when
            // another option is chosen.
            this.LblBitrateUnit.Enabled = button.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The captions set here are replaced by InitText, and the default check on RdoAuto is
        /// overridden by InitSetting.
        /// </summary>
        private void InitializeComponent()
        {
            this.GrpBitrate = new GroupBox();
            this.RdoHighQuality = new RadioButton();
            this.LblBitrateUnit = new Label();
            this.TxtCustomBitrate = new TextBox();
            this.RdoCustom = new RadioButton();
            this.RdoAuto = new RadioButton();
            this.BtnCancel = new Button();
            this.BtnOK = new Button();
            this.GrpBitrate.SuspendLayout();
            base.SuspendLayout();
            this.GrpBitrate.Controls.Add(this.RdoHighQuality);
            this.GrpBitrate.Controls.Add(this.LblBitrateUnit);
            this.GrpBitrate.Controls.Add(this.TxtCustomBitrate);
            this.GrpBitrate.Controls.Add(this.RdoCustom);
            this.GrpBitrate.Controls.Add(this.RdoAuto);
            this.GrpBitrate.Location = new Point(12, 12);
            this.GrpBitrate.Name = "GrpBitrate";
            this.GrpBitrate.Size = new Size(0x17b, 0x3d);
            this.GrpBitrate.TabIndex = 1;
            this.GrpBitrate.TabStop = false;
            this.GrpBitrate.Text = "匯出頻寬設定";
            this.RdoHighQuality.AutoSize = true;
            this.RdoHighQuality.Location = new Point(99, 0x1d);
            this.RdoHighQuality.Name = "RdoHighQuality";
            this.RdoHighQuality.Size = new Size(0x3b, 0x10);
            this.RdoHighQuality.TabIndex = 4;
            this.RdoHighQuality.TabStop = true;
            this.RdoHighQuality.Text = "高品質";
            this.RdoHighQuality.UseVisualStyleBackColor = true;
            this.LblBitrateUnit.AutoSize = true;
            this.LblBitrateUnit.Enabled = false;
            this.LblBitrateUnit.Location = new Point(0x128, 30);
            this.LblBitrateUnit.Name = "LblBitrateUnit";
            this.LblBitrateUnit.Size = new Size(0x1b, 12);
            this.LblBitrateUnit.TabIndex = 3;
            this.LblBitrateUnit.Text = "kbps";
            this.TxtCustomBitrate.Enabled = false;
            this.TxtCustomBitrate.Location = new Point(0xf7, 0x1b);
            this.TxtCustomBitrate.MaxLength = 5;
            this.TxtCustomBitrate.Name = "TxtCustomBitrate";
            this.TxtCustomBitrate.Size = new Size(0x2c, 0x16);
            this.TxtCustomBitrate.TabIndex = 2;
            this.TxtCustomBitrate.TextAlign = HorizontalAlignment.Right;
            this.TxtCustomBitrate.KeyPress += new KeyPressEventHandler(this.TxtCustomBitrate_KeyPress);
            this.RdoCustom.AutoSize = true;
            this.RdoCustom.Location = new Point(0xbd, 0x1d);
            this.RdoCustom.Name = "RdoCustom";
            this.RdoCustom.Size = new Size(0x2f, 0x10);
            this.RdoCustom.TabIndex = 1;
            this.RdoCustom.Text = "自訂";
            this.RdoCustom.UseVisualStyleBackColor = true;
            this.RdoCustom.CheckedChanged += new EventHandler(this.RdoCustom_CheckedChanged);
            this.RdoAuto.AutoSize = true;
            this.RdoAuto.Checked = true;
            this.RdoAuto.Location = new Point(0x1b, 0x1d);
            this.RdoAuto.Name = "RdoAuto";
            this.RdoAuto.Size = new Size(0x2f, 0x10);
            this.RdoAuto.TabIndex = 0;
            this.RdoAuto.TabStop = true;
            this.RdoAuto.Text = "預設";
            this.RdoAuto.UseVisualStyleBackColor = true;
            this.BtnCancel.Location = new Point(0x150, 0x51);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new Size(0x38, 0x17);
            this.BtnCancel.TabIndex = 7;
            this.BtnCancel.Text = "取消";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new EventHandler(this.BtnCancel_Click);
            this.BtnOK.Location = new Point(0x112, 0x51);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new Size(0x38, 0x17);
            this.BtnOK.TabIndex = 6;
            this.BtnOK.Text = "確定";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new EventHandler(this.BtnOK_Click);
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x193, 0x70);
            base.Controls.Add(this.BtnCancel);
            base.Controls.Add(this.BtnOK);
            base.Controls.Add(this.GrpBitrate);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmSetting";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "選項設定";
            this.GrpBitrate.ResumeLayout(false);
            this.GrpBitrate.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
