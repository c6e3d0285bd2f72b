using System.Windows.Forms;
namespace DalvoTro
{
	public partial class FrmTransSetting
	{
		/// <summary>
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private ImageList SlideImgList;
		private SlideListView ListViewTransType;
		private Button BtnTransParam0;
		private Button BtnOk;
		private Button BtnCancel;
		private ContextMenuStrip Param0MenuStrip;
		private ToolStripMenuItem Param0ToolStripMenuItem0;
		private ToolStripMenuItem Param0ToolStripMenuItem1;
		private ToolStripMenuItem Param0ToolStripMenuItem2;
		private ToolStripMenuItem Param0ToolStripMenuItem3;

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		/// <param name="disposing">如果應該公開受控資源則為 true，否則為 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// 此為 [設計工具] 支援所需的方法 - 請勿使用程式碼編輯器修改這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SlideImgList = new System.Windows.Forms.ImageList(this.components);
			this.BtnTransParam0 = new System.Windows.Forms.Button();
			this.BtnOk = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.ListViewTransType = new DalvoTro.SlideListView();
			this.Param0MenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.Param0ToolStripMenuItem0 = new System.Windows.Forms.ToolStripMenuItem();
			this.Param0ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.Param0ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.Param0ToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.Param0MenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// SlideImgList
			// 
			this.SlideImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.SlideImgList.ImageSize = new System.Drawing.Size(32, 32);
			this.SlideImgList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// BtnTransParam0
			// 
			this.BtnTransParam0.Location = new System.Drawing.Point(12, 150);
			this.BtnTransParam0.Name = "BtnTransParam0";
			this.BtnTransParam0.Size = new System.Drawing.Size(119, 23);
			this.BtnTransParam0.TabIndex = 1;
			this.BtnTransParam0.Text = "button1";
			this.BtnTransParam0.UseVisualStyleBackColor = true;
			this.BtnTransParam0.Visible = false;
			this.BtnTransParam0.Click += new System.EventHandler(this.BtnTransParam0_Click);
			// 
			// BtnOk
			// 
			this.BtnOk.Location = new System.Drawing.Point(106, 194);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(75, 23);
			this.BtnOk.TabIndex = 2;
			this.BtnOk.Text = "OK";
			this.BtnOk.UseVisualStyleBackColor = true;
			this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BtnCancel.Location = new System.Drawing.Point(187, 194);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.TabIndex = 3;
			this.BtnCancel.Text = "Cancel";
			this.BtnCancel.UseVisualStyleBackColor = true;
			// 
			// ListViewTransType
			// 
			this.ListViewTransType.HideSelection = false;
			this.ListViewTransType.LargeImageList = this.SlideImgList;
			this.ListViewTransType.Location = new System.Drawing.Point(12, 12);
			this.ListViewTransType.m_nDropIndex = 0;
			this.ListViewTransType.MultiSelect = false;
			this.ListViewTransType.Name = "ListViewTransType";
			this.ListViewTransType.Size = new System.Drawing.Size(250, 132);
			this.ListViewTransType.TabIndex = 0;
			this.ListViewTransType.UseCompatibleStateImageBehavior = false;
			this.ListViewTransType.SelectedIndexChanged += new System.EventHandler(this.ListViewTransType_SelectedIndexChanged);
			// 
			// Param0MenuStrip
			// 
			this.Param0MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Param0ToolStripMenuItem0,
            this.Param0ToolStripMenuItem1,
            this.Param0ToolStripMenuItem2,
            this.Param0ToolStripMenuItem3});
			this.Param0MenuStrip.Name = "Param0MenuStrip";
			this.Param0MenuStrip.Size = new System.Drawing.Size(86, 92);
			// 
			// Param0ToolStripMenuItem0
			// 
			this.Param0ToolStripMenuItem0.Name = "Param0ToolStripMenuItem0";
			this.Param0ToolStripMenuItem0.Size = new System.Drawing.Size(85, 22);
			this.Param0ToolStripMenuItem0.Text = "A";
			// 
			// Param0ToolStripMenuItem1
			// 
			this.Param0ToolStripMenuItem1.Name = "Param0ToolStripMenuItem1";
			this.Param0ToolStripMenuItem1.Size = new System.Drawing.Size(85, 22);
			this.Param0ToolStripMenuItem1.Text = "B";
			// 
			// Param0ToolStripMenuItem2
			// 
			this.Param0ToolStripMenuItem2.Name = "Param0ToolStripMenuItem2";
			this.Param0ToolStripMenuItem2.Size = new System.Drawing.Size(85, 22);
			this.Param0ToolStripMenuItem2.Text = "C";
			// 
			// Param0ToolStripMenuItem3
			// 
			this.Param0ToolStripMenuItem3.Name = "Param0ToolStripMenuItem3";
			this.Param0ToolStripMenuItem3.Size = new System.Drawing.Size(85, 22);
			this.Param0ToolStripMenuItem3.Text = "D";
			// 
			// FrmTransSetting
			// 
			this.AcceptButton = this.BtnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.BtnCancel;
			this.ClientSize = new System.Drawing.Size(274, 229);
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.BtnOk);
			this.Controls.Add(this.BtnTransParam0);
			this.Controls.Add(this.ListViewTransType);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmTransSetting";
			this.Text = "FrmTransSetting";
			this.Load += new System.EventHandler(this.FrmTransSetting_Load);
			this.Param0MenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
