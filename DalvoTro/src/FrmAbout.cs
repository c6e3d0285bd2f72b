/*
 * Shows the product name and the running version in a fixed dialog, and OK closes it.
 */
using System;
using System.Windows.Forms;

namespace DalvoTro
{
    /// <summary>
    /// Program name and version.
    /// </summary>
    public partial class FrmAbout : Form
    {
        public FrmAbout()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the looked-up texts replace the designer's
            // placeholder texts.
            InitText();
        }

        private void InitText()
        {
            this.Text = Lang.GetResource(this.Name, "FrmAbout", "About");
            this.LblProduct.Text = Lang.GetResource(this.Name, "LblProduct", "DalvoTro Point");
            this.LblVersion.Text = Lang.GetResource(this.Name, "LblVersion", "Version") + " " + Application.ProductVersion;
            this.BtnOK.Text = Lang.GetResource(this.Name, "BtnOK", "OK");
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
