using System;
using System.Windows.Forms;

namespace DalvoTro
{
    /// <summary>
    /// Modeless progress window for long jobs that poll their state. It cannot be closed by the
    /// user; a Cancel button, when asked for, only raises the Cancel flag for the caller's loop.
    /// </summary>
    public partial class FrmProgress : Form
    {
        private bool m_bCancel;

        public bool Cancel
        {
            get
            {
                return m_bCancel;
            }
        }

        public FrmProgress(bool bShowCancel)
        {
            InitializeComponent();
            InitText();
            // Set here and not in InitializeComponent: Mono shrinks the client area when the
            // control box goes before the form is scaled.
            this.ControlBox = false;

            m_bCancel = false;
            LblStatus.Text = "";
            BtnCancel.Visible = bShowCancel;
        }

        private void InitText()
        {
            this.Text = Lang.GetResource(this.Name, "FrmProgress", "Progress");
            this.BtnCancel.Text = Lang.GetResource(this.Name, "BtnCancel", "Cancel");
        }

        public void SetTitle(string strTitle)
        {
            this.Text = strTitle;
        }

        /// <summary>
        /// nPercent is 0 to 100; a value past either end shows as that end.
        /// </summary>
        public void SetProgress(int nPercent)
        {
            ProgressBarJob.Value = Math.Max(0, Math.Min(100, nPercent));
        }

        public void SetStatus(string strStatus)
        {
            LblStatus.Text = strStatus;
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            m_bCancel = true;
        }
    }
}
