using System;
using System.Windows.Forms;

namespace DalvoTro
{
    /// <summary>
    /// A message with an optional link under it and an optional "don't show again" box. It only
    /// shows them; callers decide what the box means.
    /// </summary>
    public partial class FrmMsgLink : Form
    {
        /// <summary>
        /// The state of the "don't show again" box; it stays false when the box is hidden.
        /// </summary>
        public bool NotShowNextTime
        {
            get
            {
                return ChkNotShow.Checked;
            }
            set
            {
                ChkNotShow.Checked = value;
            }
        }

        public FrmMsgLink(string strMsg, string strLink, bool bShowCheck)
        {
            InitializeComponent();
            InitText();

            LblMsg.Text = strMsg;
            LnkUrl.Text = strLink;
            // An empty link hides the link line, and the box shows only when asked for.
            LnkUrl.Visible = strLink != "";
            ChkNotShow.Visible = bShowCheck;

            // The message wraps at the label's width and the label grows downwards with it; the
            // lines under it follow.
            LblMsg.Height = TextRenderer.MeasureText(strMsg, LblMsg.Font, new System.Drawing.Size(LblMsg.Width, int.MaxValue), TextFormatFlags.WordBreak).Height;
            int nTop = LblMsg.Bottom + 12;
            if (strLink != "")
            {
                LnkUrl.Top = nTop;
                nTop = LnkUrl.Bottom + 12;
            }
            ChkNotShow.Top = nTop + 4;
            BtnOK.Top = nTop;
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, BtnOK.Bottom + 10);
        }

        private void InitText()
        {
            this.Text = Lang.GetResource(this.Name, "FrmMsgLink", "DalvoTro Point");
            this.ChkNotShow.Text = Lang.GetResource(this.Name, "ChkNotShow", "Don't show this message again");
            this.BtnOK.Text = Lang.GetResource(this.Name, "BtnOK", "OK");
        }

        private void LnkUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(LnkUrl.Text);
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
