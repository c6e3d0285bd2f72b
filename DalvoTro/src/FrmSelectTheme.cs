/*
 * Shows the themes held by the global theme manager as thumbnails and lets the user pick one,
 * optionally as the default, or delete one. The constructor localises the captions and decides
 * whether the default-theme checkbox is shown. Load fills the list from
 * Global.m_ThemeMgr.m_listThemeInfo, skipping themes that belong to a project, labelling the
 * default theme and preselecting the current one. OK stores the chosen ThemeInfo and the checkbox
 * state in fields for the caller, then closes with OK. The Delete key and the context menu share
 * one routine, which refuses preset, in-use or in-project themes, removes the theme's folder and
 * list entry, and assigns a new default when needed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalvoTro
{
	/// <summary>
	/// Summary description for FrmSelectTheme.
	/// </summary>
    public class FrmSelectTheme : System.Windows.Forms.Form
    {
        private SlideListView ThemeListView;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button OKBtn;
        private System.Windows.Forms.ImageList ThemeImageList;
        private System.Windows.Forms.CheckBox ChkSetDefaultTheme;
        private System.Windows.Forms.Label PromoteLbl;
        private System.Windows.Forms.ContextMenuStrip mnuContextMenu;
        private System.Windows.Forms.ToolStripMenuItem DeleteThemeItem;
        /// <summary>
        /// Set only by a successful OK; if the dialog is cancelled it keeps its previous value.
        /// </summary>
        internal ThemeInfo m_ThemeInfo;
        /// <summary>
        /// Starts false and becomes true only when OK is accepted with the checkbox ticked.
        /// </summary>
        internal bool m_bSetDefaultTheme;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ThemeImageList = new System.Windows.Forms.ImageList(this.components);
            this.CancelBtn = new System.Windows.Forms.Button();
            this.OKBtn = new System.Windows.Forms.Button();
            this.ChkSetDefaultTheme = new System.Windows.Forms.CheckBox();
            this.PromoteLbl = new System.Windows.Forms.Label();
            this.mnuContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DeleteThemeItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ThemeListView = new SlideListView();
            this.mnuContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ThemeImageList
            // 
            this.ThemeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ThemeImageList.ImageSize = new System.Drawing.Size(240, 135);
            this.ThemeImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(810, 360);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 5;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // OKBtn
            // 
            this.OKBtn.Location = new System.Drawing.Point(730, 360);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(75, 23);
            this.OKBtn.TabIndex = 4;
            this.OKBtn.Text = "OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // ChkSetDefaultTheme
            // 
            this.ChkSetDefaultTheme.AutoSize = true;
            this.ChkSetDefaultTheme.Location = new System.Drawing.Point(600, 364);
            this.ChkSetDefaultTheme.Name = "ChkSetDefaultTheme";
            this.ChkSetDefaultTheme.Size = new System.Drawing.Size(120, 16);
            this.ChkSetDefaultTheme.TabIndex = 6;
            this.ChkSetDefaultTheme.Text = "設為預設佈景主題";
            this.ChkSetDefaultTheme.UseVisualStyleBackColor = true;
            this.ChkSetDefaultTheme.Visible = false;
            // 
            // PromoteLbl
            // 
            this.PromoteLbl.AutoSize = true;
            this.PromoteLbl.Location = new System.Drawing.Point(12, 364);
            this.PromoteLbl.Name = "PromoteLbl";
            this.PromoteLbl.Size = new System.Drawing.Size(221, 12);
            this.PromoteLbl.TabIndex = 7;
            this.PromoteLbl.Text = "您可以使用刪除鍵或按右鍵刪除佈景主題";
            // 
            // mnuContextMenu
            // 
            this.mnuContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DeleteThemeItem});
            this.mnuContextMenu.Name = "mnuContextMenu";
            this.mnuContextMenu.Size = new System.Drawing.Size(125, 26);
            // 
            // DeleteThemeItem
            // 
            this.DeleteThemeItem.Name = "DeleteThemeItem";
            this.DeleteThemeItem.Size = new System.Drawing.Size(124, 22);
            this.DeleteThemeItem.Text = "刪除主題";
            this.DeleteThemeItem.Click += new System.EventHandler(this.DeleteThemeItem_Click);
            // 
            // ThemeListView
            // 
            this.ThemeListView.LargeImageList = this.ThemeImageList;
            this.ThemeListView.Location = new System.Drawing.Point(12, 12);
            this.ThemeListView.MultiSelect = false;
            this.ThemeListView.Name = "ThemeListView";
            this.ThemeListView.OwnerDraw = true;
            this.ThemeListView.Size = new System.Drawing.Size(873, 338);
            this.ThemeListView.TabIndex = 2;
            this.ThemeListView.UseCompatibleStateImageBehavior = false;
            this.ThemeListView.DoubleClick += new System.EventHandler(this.ThemeListView_DoubleClick);
            this.ThemeListView.KeyDown += new KeyEventHandler(ThemeListView_KeyDown);
            this.ThemeListView.MouseClick += new MouseEventHandler(ThemeListView_MouseClick);
            // 
            // FrmSelectTheme
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(899, 391);
            this.Controls.Add(this.PromoteLbl);
            this.Controls.Add(this.ChkSetDefaultTheme);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.ThemeListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSelectTheme";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmSelectTheme";
            this.Load += new System.EventHandler(this.FrmSelectTheme_Load);
            this.mnuContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
        /// <summary>
        /// The designer hides the checkbox; passing false keeps it hidden and unticked, so
        /// m_bSetDefaultTheme stays false after OK.
        /// </summary>
        public FrmSelectTheme(bool bShowSetDefaultTheme = true)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            InitText();
            m_bSetDefaultTheme = false;
            if (bShowSetDefaultTheme == true)       //如果當前狀態不允許設為默認佈景，則隱藏
                ChkSetDefaultTheme.Visible = true;
        }
        private void InitText()
        {
            // Captions are looked up with the form's Name as the resource section, so renaming the
            // form changes which entries are read.
            this.Text = Lang.GetResource(this.Name, "FrmSelectTheme", "");
            OKBtn.Text = Lang.GetResource(this.Name, "OKBtn", "");
            CancelBtn.Text = Lang.GetResource(this.Name, "CancelBtn", "");
            ChkSetDefaultTheme.Text = Lang.GetResource(this.Name, "ChkSetDefaultTheme", "");
            PromoteLbl.Text = Lang.GetResource(this.Name, "PromoteLbl", "");
        }

        private void FrmSelectTheme_Load(object sender, System.EventArgs e)
        {
            InitListCtrl();
        }
        private void InitListCtrl()
        {
            for (int i = 0; i < Global.m_ThemeMgr.m_listThemeInfo.Count; i++)
            {
                ThemeInfo themeinfo = Global.m_ThemeMgr.m_listThemeInfo[i];
                if (themeinfo.m_bThemeInProject == false)//在工程中的主題不能廢除和設為初始默認，因此不添加到列表中
                {
                    string strLabelTemp = themeinfo.m_strAlias;
                    // The default-theme GUID is stored separately, so the row is labelled by
                    // comparing GUIDs, e.g. an alias followed by the localised Default word in
                    // brackets.
                    if (themeinfo.m_strGuid == Global.m_ThemeMgr.m_strDefaultThemeGuid && themeinfo.m_bThemeInProject == false)
                        strLabelTemp += " (" + Lang.GetResource(this.Name, "Default", "") + ")";
                    ListViewItem lvi = ThemeListView.Items.Add(strLabelTemp);
                    // Compares references, so only the exact ThemeInfo object that is current is
                    // preselected.
                    if (themeinfo == Global.m_ThemeMgr.m_CurrThemeInfo)
                        lvi.Selected = true;
                    // The row's Tag holds the theme's thumbnail bitmap, not its ThemeInfo.
                    lvi.Tag = Global.m_ThemeMgr.m_listThemeInfo[i].m_bmpThumb;
                }
            }
        }

        private void OKBtn_Click(object sender, System.EventArgs e)
        {
            // Does nothing unless exactly one row is selected. MultiSelect is off, so this is true
            // whenever anything is selected.
            if (ThemeListView.SelectedIndices.Count == 1)
            {
                // Asking for an in-project theme to become the default is refused, and the dialog
                // stays open.
                if (Global.m_ThemeMgr.m_listThemeInfo[ThemeListView.SelectedIndices[0]].m_bThemeInProject && ChkSetDefaultTheme.Checked)
                {
                    MessageBox.Show(Lang.GetResource(this.Name, "CannotSetDefaultTheme", ""));//主題工程中的主題不能刪除也不能設為默認方案
                    return;
                }
                m_ThemeInfo = Global.m_ThemeMgr.m_listThemeInfo[ThemeListView.SelectedIndices[0]];
                m_bSetDefaultTheme = ChkSetDefaultTheme.Checked;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void CancelBtn_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void ThemeListView_DoubleClick(object sender, System.EventArgs e)
        {
            // Going through PerformClick applies the same checks as pressing OK, so a double-click
            // that fails them leaves the dialog open.
            this.OKBtn.PerformClick();
        }

        /// <summary>
        /// Checks run in order: preset theme, then the theme now in use, then a theme in a project.
        /// Each refusal shows a message and changes nothing.
        /// </summary>
        private void DeleteSelectedTheme()
        {
            if (ThemeListView.SelectedIndices.Count == 1)
            {
                ThemeInfo themeinfo = Global.m_ThemeMgr.m_listThemeInfo[ThemeListView.SelectedIndices[0]];
                if (themeinfo.IsPresetTheme())
                {
                    MessageBox.Show(Lang.GetResource(this.Name, "msgCannotDelete", ""));
                    return;
                }
                if (themeinfo == Global.m_ThemeMgr.m_CurrThemeInfo)
                {
                    MessageBox.Show(Lang.GetResource(this.Name, "msgCannotDeleteUsing", ""));
                    return;
                }
                if (themeinfo.m_bThemeInProject == true)
                {
                    MessageBox.Show(Lang.GetResource(this.Name, "msgCannotDeleteInProject", ""));
                    return;
                }
                bool bDefaultTheme = false;
                if (themeinfo.m_strGuid == Global.m_ThemeMgr.m_strDefaultThemeGuid)
                {
                    // Deleting the default theme needs confirmation, and answering Cancel returns
                    // before anything is removed.
                    if (MessageBox.Show(Lang.GetResource(this.Name, "msgCheckDelete", ""), Global.MsgTitle, MessageBoxButtons.OKCancel) != DialogResult.OK)
                        return;
                    bDefaultTheme = true;
                }
                // Removes the list row, the theme folder on disk, and the manager's entry, in that
                // order.
                ThemeListView.Items.RemoveAt(ThemeListView.SelectedIndices[0]);
                Global.DelFolderRecursive(themeinfo.m_strThemeDirPath, true);
                Global.m_ThemeMgr.m_listThemeInfo.Remove(themeinfo);
                if (bDefaultTheme)      //如果刪除了初始的默認方案，則要將默認方案GUID改寫為另一個佈景主題
                {
                    // The first remaining entry in the manager's list becomes the new default,
                    // both in memory and through SaveDefaultThemeGuid.
                    Global.m_ThemeMgr.m_strDefaultThemeGuid = Global.m_ThemeMgr.m_listThemeInfo[0].m_strGuid;
                    ThemeMgr.SaveDefaultThemeGuid(Global.m_ThemeMgr.m_listThemeInfo[0].m_strGuid);
                }
            }
        }
        private void ThemeListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedTheme();
            }
        }

        private void ThemeListView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // e.X and e.Y are relative to the list view, so they are turned into screen
                // coordinates before the menu is shown.
                System.Drawing.Point pt = new System.Drawing.Point(e.X, e.Y);
                pt = ThemeListView.PointToScreen(pt);
                mnuContextMenu.Show(pt);
            }
        }

        private void DeleteThemeItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedTheme();
        }
	}
}
