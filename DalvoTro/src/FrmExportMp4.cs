/*
 * Runs the MP4 export dialog, where the user picks an output folder and a bitrate mode: default,
 * high quality or a custom kbps value. The constructor stores the frame size and duration, works
 * out a per-duration kbps ceiling, localizes the captions, then restores the last saved
 * "VideoQuality" setting into the radio buttons. BtnOK_Click checks the choice against that
 * ceiling, saves it back under the same key in the same string form, and closes with OK. The
 * caller then reads ExportPath and CustomBitrate.
 */
using System;
using System.Windows.Forms;

namespace DalvoTro
{
    public partial class FrmExportMp4 : Form
    {
        /// <summary>
        /// Gives 0 for the default mode and the typed value for custom mode. Otherwise it gives the
        /// computed high-quality rate. int.Parse throws on empty text, so read this only after
        /// BtnOK_Click has accepted the value.
        /// </summary>
        public int CustomBitrate
        {
            get
            {
                if (RdoAuto.Checked)
                {
                    return 0;
                }
                else if (RdoCustom.Checked)
                {
                    return int.Parse(TxtCustomBitrate.Text);
                }
                else
                {
                    return GetHighQualityBitrate(m_nMp4Width, m_nMp4Height, m_nMp4TotalSeconds);
                }
            }
        }

        /// <summary>
        /// Holds the constructor's default path until the folder browser replaces it with the
        /// selected folder.
        /// </summary>
        public string ExportPath { get => LblExportPath.Text; }

        public const int CUSTOM_BITRATE_MIN = 300;
        public const int CUSTOM_BITRATE_MAX = 12000;
        public const double HIGH_QUALITY_BITRATE_FACTOR = 0.00282;
        /// <summary>
        /// Highest kbps allowed for this project's duration, set once in the constructor and used
        /// by both the restore and validate paths.
        /// </summary>
        private int m_nKbpsLimit;
        private int m_nMp4Width;
        private int m_nMp4Height;
        private int m_nMp4TotalSeconds;

        public FrmExportMp4(string strDefaultPath, int nTotalDuration, int nMp4Width, int nMp4Height, string strVideoQuality)
        {
            InitializeComponent();
            LblExportPath.Text = strDefaultPath;
            // Divides the fixed constant by 1000 and by the duration, then multiplies by 8. For
            // 600 seconds: 1932735283/1000/600*8 ≈ 25769 kbps. A zero duration throws
            // DivideByZeroException.
            m_nKbpsLimit = (int)((decimal)1932735283 / 1000 / nTotalDuration * 8);
            m_nMp4Width = nMp4Width;
            m_nMp4Height = nMp4Height;
            m_nMp4TotalSeconds = nTotalDuration;

            // Captions are localized before the quality options are applied; InitText never
            // touches Enabled, Visible or Checked.
            InitText();
            InitQualityOption(strVideoQuality);
        }

        private void InitText()
        {
            Text = Lang.GetResource(Name, "FrmExportMp4", "");
            LblExport.Text = Lang.GetResource(Name, "LblExport", "");
            BtnSetExportPath.Text = Lang.GetResource(Name, "BtnSetMp4Name", "");
            GrpBitrate.Text = Lang.GetResource(Name, "GrpBitrate", "");
            RdoAuto.Text = Lang.GetResource(Name, "RdoAuto", "");
            RdoHighQuality.Text = Lang.GetResource(Name, "RdoHighQuality", "");
            RdoCustom.Text = Lang.GetResource(Name, "RdoCustom", "");
            LblDescription.Text = Lang.GetResource(Name, "LblDescription", "");
            BtnOK.Text = Lang.GetResource(Name, "BtnOK", "");
            BtnCancel.Text = Lang.GetResource(Name, "BtnCancel", "");
        }

        private void InitQualityOption(string strVideoQuality)
        {
            // High quality is turned off, with the red notice shown, when its computed rate is
            // above the duration ceiling.
            if (GetHighQualityBitrate(m_nMp4Width, m_nMp4Height, m_nMp4TotalSeconds) > m_nKbpsLimit)
            {
                RdoHighQuality.Enabled = false;
                LblDescription.Visible = true;
            }
            switch (strVideoQuality)
            {
                case "Default":
                    RdoAuto.Checked = true;
                    break;
                case "HighQuality":
                    if (RdoHighQuality.Enabled)
                    {
                        RdoHighQuality.Checked = true;
                    }
                    else
                    {
                        RdoAuto.Enabled = true;
                    }
                    break;
                // Any other stored value is taken as a kbps number. Unparsable text becomes 300,
                // and the value is clamped to 300..12000, so "15000" becomes 12000. It is then
                // restored as custom only if it does not exceed m_nKbpsLimit; otherwise default is
                // selected.
                default:
                    int nBitrate;
                    if (!int.TryParse(strVideoQuality, out nBitrate))
                    {
                        nBitrate = CUSTOM_BITRATE_MIN;
                    }
                    if (nBitrate < CUSTOM_BITRATE_MIN)
                    {
                        nBitrate = CUSTOM_BITRATE_MIN;
                    }
                    if (nBitrate > CUSTOM_BITRATE_MAX)
                    {
                        nBitrate = CUSTOM_BITRATE_MAX;
                    }
                    if (nBitrate > m_nKbpsLimit)
                    {
                        RdoAuto.Checked = true;
                    }
                    else
                    {
                        RdoCustom.Checked = true;
                        // These are enabled here as well as by the CheckedChanged handler, so the
                        // field is editable right after restoring.
                        TxtCustomBitrate.Enabled = true;
                        LblBitrateUnit.Enabled = true;
                        TxtCustomBitrate.Text = nBitrate.ToString();
                    }
                    break;
            }
        }

        private void BtnSetExportPath_Click(object sender, EventArgs e)
        {
            FbdExportPath.Description = Lang.GetResource(Name, "ExportMp4Description", "");
            FbdExportPath.SelectedPath = LblExportPath.Text;
            if (FbdExportPath.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Only replaced when the dialog returns OK; on cancel the previous path stays.
            LblExportPath.Text = FbdExportPath.SelectedPath;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            string strVideoQuality = "Default";
            if (RdoHighQuality.Checked)
            {
                strVideoQuality = "HighQuality";
            }
            else
            {
                if (RdoCustom.Checked)
                {
                    int nQuality;
                    if (!int.TryParse(TxtCustomBitrate.Text, out nQuality))
                    {
                        nQuality = 0;
                    }
                    if (nQuality < CUSTOM_BITRATE_MIN)
                    {
                        MessageBox.Show(Lang.GetResource(Name, "msgBitrateTooSmall", "").Replace("%d", CUSTOM_BITRATE_MIN.ToString()));
                        return;
                    }
                    // The upper bound is the smaller of the duration ceiling and 12000. The
                    // message names whichever bound applied: with a ceiling of 8000, 9000 gets the
                    // duration message with 8000.
                    int nMaxBitrate = Math.Min(m_nKbpsLimit, CUSTOM_BITRATE_MAX);
                    if (nQuality > nMaxBitrate)
                    {
                        string strMessage = (nMaxBitrate == m_nKbpsLimit) ? Lang.GetResource(Name, "msgBitrate2GBLimit", "").Replace("%d", m_nKbpsLimit.ToString()) : Lang.GetResource(Name, "msgBitrateTooBig", "").Replace("%d", CUSTOM_BITRATE_MAX.ToString());
                        MessageBox.Show(strMessage);
                        return;
                    }
                    strVideoQuality = nQuality.ToString();
                }
            }
            // Saved as "Default", "HighQuality" or the digits of the bitrate, which are the three
            // forms InitQualityOption reads back.
            PointConfig.SaveUserConfig("VideoQuality", strVideoQuality);

            // Setting OK before Close is what tells the caller to export; BtnCancel_Click closes
            // without it.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void TxtCustomBitrate_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox txtSender = (TextBox)sender;
            // Only digits and control keys such as Backspace get through, and with the designer's
            // MaxLength of 5 a typed value is at most 99999.
            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void RdoCustom_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton RdoSender = (RadioButton)sender;
            TxtCustomBitrate.Enabled = RdoSender.Checked;
            // The handler runs on both check and uncheck, and it rewrites numeric text in normal
            // form, so "00500" becomes "500".
            if (int.TryParse(TxtCustomBitrate.Text, out int nParsed))
            {
                TxtCustomBitrate.Text = nParsed.ToString();
            }
            LblBitrateUnit.Enabled = RdoSender.Checked;
        }

        public static int GetHighQualityBitrate(int nWidth, int nHeight, int nTotalSeconds, bool bCheckLimit = false)
        {
            // The rate is width × height × 0.00282, truncated. 1920×1080 gives 5847, 1280×720
            // gives 2598, and the result is clamped to 300..12000.
            int nBitrate = (int)(nWidth * nHeight * HIGH_QUALITY_BITRATE_FACTOR);
            if (nBitrate < CUSTOM_BITRATE_MIN)
            {
                nBitrate = CUSTOM_BITRATE_MIN;
            }
            if (nBitrate > CUSTOM_BITRATE_MAX)
            {
                nBitrate = CUSTOM_BITRATE_MAX;
            }
            // When asked, the ceiling is worked out the same way as in the constructor, and -1
            // marks a rate above it.
            if (bCheckLimit)
            {
                int nKbpsLimit = (int)((decimal)1932735283 / 1000 / nTotalSeconds * 8);
                if (nBitrate > nKbpsLimit)
                {
                    nBitrate = -1;
                }
            }
            return nBitrate;
        }
    }
}
