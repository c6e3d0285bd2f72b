/*
 * Lets the user pick entries from a project file to import. The caller sets the file name with
 * setFspFileName before showing the form. Load reads the file into a CProjectFile and lists every
 * index entry whose pos is not negative, showing its title and length and keeping the entry in the
 * row's Tag. Import sets Selected on each chosen entry and returns OK, and the caller then reads
 * the entries back through getFsp. Double-clicking a row does the same as Import.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalvoTro
{
	/// <summary>
	/// FrmImportFsp 的摘要说明。
	/// </summary>
	public class FrmImportFsp : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ListView listView1;
        private string fspFileName;
		private CProjectFile fsp;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.btnImport = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnImport
            // 
            this.btnImport.Enabled = false;
            this.btnImport.Location = new System.Drawing.Point(208, 250);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 21);
            this.btnImport.TabIndex = 0;
            this.btnImport.Text = "匯入";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(289, 250);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 21);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // listView1
            // 
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(10, 36);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(354, 203);
            this.listView1.TabIndex = 2;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(216, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "Shift/Ctrl + 滑鼠左鍵可同時選擇多個主題";
            // 
            // FrmImportFsp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(376, 283);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnImport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmImportFsp";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DalvoTro講解";
            this.Load += new System.EventHandler(this.Form_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		public FrmImportFsp()
		{
			InitializeComponent();
			this.fsp=new CProjectFile();
            listView1.Columns.Add(Lang.GetResource("frmCommon", "title", ""), 250, HorizontalAlignment.Left);
            listView1.Columns.Add(Lang.GetResource("frmCommon", "duration", ""), 100, HorizontalAlignment.Left);
			// Cancel is the starting result, so the form reports Cancel unless Import runs with at
			// least one row selected.
			DialogResult=DialogResult.Cancel;
            this.Text = Lang.GetResource("frmImport", "frmImport", "");
            label1.Text = Lang.GetResource("frmImport", "lTips", "");
            btnImport.Text = Lang.GetResource("frmImport", "cmdImport", "");
            btnCancel.Text = Lang.GetResource("frmImport", "cmdExit", "");
		}

		public void setFspFileName(string filename)
		{
			this.fspFileName=filename;
		}
		public CProjectFile getFsp()
		{
			return this.fsp;
		}
		private void Form_Load(object sender, EventArgs e)
		{			
			// fspFileName must already be set, because loading happens here rather than in the
			// constructor.
			this.fsp.Load(fspFileName);
			for(int i=0; i<fsp.IndexItem.Count; i++)
			{	
				// Entries with a negative pos get no row, so the user can never mark them.
				if (fsp.IndexItem[i].pos >= 0)
				{
					ListViewItem item=new ListViewItem(fsp.IndexItem[i].title);				
					item.SubItems.Add(fsp.IndexItem[i].Length);
					item.Tag=fsp.IndexItem[i];
					listView1.Items.Add(item);
				}
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnImport_Click(object sender, EventArgs e)
		{
			for(int i=0;i<listView1.Items.Count;i++)
			{
				if (listView1.Items[i].Selected)
				{
					// Marks the entry object kept in this row's Tag, the same one added from
					// fsp.IndexItem in Load.
					CItemIndex item=(CItemIndex)listView1.Items[i].Tag;
					item.Selected=true;
					DialogResult = DialogResult.OK;
				}
			}
			Close();
		}

		private void listView1_DoubleClick(object sender, EventArgs e)
		{
			// Double-clicking reuses Import. With no row selected, the form closes with the Cancel
			// result.
			btnImport_Click(sender,e);
		}

		private void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{
			btnImport.Enabled=listView1.SelectedItems.Count>0;
		}
	}
}
