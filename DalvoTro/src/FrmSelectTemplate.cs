using System;
using System.Windows.Forms;

namespace DalvoTro
{
    /// <summary>
    /// Picks one template of a theme. m_ThemeInfo is the theme given; m_TemplateInfo is set only
    /// when the dialog ends with DialogResult.OK.
    /// </summary>
    public partial class FrmSelectTemplate : Form
    {
        internal ThemeInfo m_ThemeInfo;
        internal TemplateInfo m_TemplateInfo;

        public FrmSelectTemplate(ThemeInfo themeInfo)
        {
            InitializeComponent();
            InitText();
            m_ThemeInfo = themeInfo;
            InitListCtrl();
        }

        private void InitText()
        {
            this.Text = Lang.GetResource(this.Name, "FrmSelectTemplate", "Select Template");
            OKBtn.Text = Lang.GetResource(this.Name, "OKBtn", "OK");
            CancelBtn.Text = Lang.GetResource(this.Name, "CancelBtn", "Cancel");
        }

        private void InitListCtrl()
        {
            // Rows are in m_listTemplateInfo order, so a row index is a template index.
            foreach (TemplateInfo templateInfo in m_ThemeInfo.m_listTemplateInfo)
            {
                ListViewItem lvi = TemplateListView.Items.Add(templateInfo.m_strAlias);
                // Tag holds the icon for the owner-drawn list.
                lvi.Tag = templateInfo.m_bmpIcon;
            }
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            // OK does nothing unless a template is selected.
            if (TemplateListView.SelectedIndices.Count == 1)
            {
                m_TemplateInfo = m_ThemeInfo.m_listTemplateInfo[TemplateListView.SelectedIndices[0]];
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void TemplateListView_DoubleClick(object sender, EventArgs e)
        {
            this.OKBtn.PerformClick();
        }
    }
}
