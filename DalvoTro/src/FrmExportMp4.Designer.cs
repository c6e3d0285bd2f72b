namespace DalvoTro
{
    partial class FrmExportMp4
    {
        private System.ComponentModel.IContainer components = null;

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
            this.GrpBitrate = new System.Windows.Forms.GroupBox();
            this.RdoHighQuality = new System.Windows.Forms.RadioButton();
            this.LblBitrateUnit = new System.Windows.Forms.Label();
            this.TxtCustomBitrate = new System.Windows.Forms.TextBox();
            this.RdoCustom = new System.Windows.Forms.RadioButton();
            this.RdoAuto = new System.Windows.Forms.RadioButton();
            this.BtnSetExportPath = new System.Windows.Forms.Button();
            this.LblExport = new System.Windows.Forms.Label();
            this.LblExportPath = new System.Windows.Forms.Label();
            this.BtnOK = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.LblDescription = new System.Windows.Forms.Label();
            this.FbdExportPath = new System.Windows.Forms.FolderBrowserDialog();
            this.GrpBitrate.SuspendLayout();
            this.SuspendLayout();
            // 
            // GrpBitrate
            // 
            this.GrpBitrate.Controls.Add(this.RdoHighQuality);
            this.GrpBitrate.Controls.Add(this.LblBitrateUnit);
            this.GrpBitrate.Controls.Add(this.TxtCustomBitrate);
            this.GrpBitrate.Controls.Add(this.RdoCustom);
            this.GrpBitrate.Controls.Add(this.RdoAuto);
            this.GrpBitrate.Location = new System.Drawing.Point(14, 49);
            this.GrpBitrate.Name = "GrpBitrate";
            this.GrpBitrate.Size = new System.Drawing.Size(379, 61);
            this.GrpBitrate.TabIndex = 0;
            this.GrpBitrate.TabStop = false;
            this.GrpBitrate.Text = "頻寬";
            // 
            // RdoHighQuality
            // 
            this.RdoHighQuality.AutoSize = true;
            this.RdoHighQuality.Location = new System.Drawing.Point(99, 29);
            this.RdoHighQuality.Name = "RdoHighQuality";
            this.RdoHighQuality.Size = new System.Drawing.Size(59, 16);
            this.RdoHighQuality.TabIndex = 4;
            this.RdoHighQuality.TabStop = true;
            this.RdoHighQuality.Text = "高品質";
            this.RdoHighQuality.UseVisualStyleBackColor = true;
            // 
            // LblBitrateUnit
            // 
            this.LblBitrateUnit.AutoSize = true;
            this.LblBitrateUnit.Enabled = false;
            this.LblBitrateUnit.Location = new System.Drawing.Point(296, 30);
            this.LblBitrateUnit.Name = "LblBitrateUnit";
            this.LblBitrateUnit.Size = new System.Drawing.Size(27, 12);
            this.LblBitrateUnit.TabIndex = 3;
            this.LblBitrateUnit.Text = "kbps";
            // 
            // TxtCustomBitrate
            // 
            this.TxtCustomBitrate.Enabled = false;
            this.TxtCustomBitrate.Location = new System.Drawing.Point(247, 27);
            this.TxtCustomBitrate.MaxLength = 5;
            this.TxtCustomBitrate.Name = "TxtCustomBitrate";
            this.TxtCustomBitrate.Size = new System.Drawing.Size(44, 22);
            this.TxtCustomBitrate.TabIndex = 2;
            this.TxtCustomBitrate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TxtCustomBitrate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtCustomBitrate_KeyPress);
            // 
            // RdoCustom
            // 
            this.RdoCustom.AutoSize = true;
            this.RdoCustom.Location = new System.Drawing.Point(189, 29);
            this.RdoCustom.Name = "RdoCustom";
            this.RdoCustom.Size = new System.Drawing.Size(47, 16);
            this.RdoCustom.TabIndex = 1;
            this.RdoCustom.Text = "自訂";
            this.RdoCustom.UseVisualStyleBackColor = true;
            this.RdoCustom.CheckedChanged += new System.EventHandler(this.RdoCustom_CheckedChanged);
            // 
            // RdoAuto
            // 
            this.RdoAuto.AutoSize = true;
            this.RdoAuto.Checked = true;
            this.RdoAuto.Location = new System.Drawing.Point(27, 29);
            this.RdoAuto.Name = "RdoAuto";
            this.RdoAuto.Size = new System.Drawing.Size(47, 16);
            this.RdoAuto.TabIndex = 0;
            this.RdoAuto.TabStop = true;
            this.RdoAuto.Text = "預設";
            this.RdoAuto.UseVisualStyleBackColor = true;
            // 
            // BtnSetExportPath
            // 
            this.BtnSetExportPath.Location = new System.Drawing.Point(339, 11);
            this.BtnSetExportPath.Name = "BtnSetExportPath";
            this.BtnSetExportPath.Size = new System.Drawing.Size(54, 23);
            this.BtnSetExportPath.TabIndex = 1;
            this.BtnSetExportPath.Text = "瀏覽";
            this.BtnSetExportPath.UseVisualStyleBackColor = true;
            this.BtnSetExportPath.Click += new System.EventHandler(this.BtnSetExportPath_Click);
            // 
            // LblExport
            // 
            this.LblExport.Location = new System.Drawing.Point(14, 12);
            this.LblExport.Name = "LblExport";
            this.LblExport.Size = new System.Drawing.Size(55, 23);
            this.LblExport.TabIndex = 2;
            this.LblExport.Text = "匯出至";
            this.LblExport.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LblExportPath
            // 
            this.LblExportPath.AutoEllipsis = true;
            this.LblExportPath.Location = new System.Drawing.Point(67, 16);
            this.LblExportPath.Name = "LblExportPath";
            this.LblExportPath.Size = new System.Drawing.Size(265, 15);
            this.LblExportPath.TabIndex = 3;
            this.LblExportPath.Text = "C:\\\\media.mp4";
            this.LblExportPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BtnOK
            // 
            this.BtnOK.Location = new System.Drawing.Point(275, 120);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(56, 23);
            this.BtnOK.TabIndex = 4;
            this.BtnOK.Text = "確定";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Location = new System.Drawing.Point(337, 120);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(56, 23);
            this.BtnCancel.TabIndex = 5;
            this.BtnCancel.Text = "取消";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // LblDescription
            // 
            this.LblDescription.ForeColor = System.Drawing.Color.Red;
            this.LblDescription.Location = new System.Drawing.Point(16, 122);
            this.LblDescription.Name = "LblDescription";
            this.LblDescription.Size = new System.Drawing.Size(242, 21);
            this.LblDescription.TabIndex = 6;
            this.LblDescription.Text = "因專案長度過長，故無法選擇高品質匯出";
            this.LblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LblDescription.Visible = false;
            // 
            // FrmExportMp4
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(409, 152);
            this.Controls.Add(this.LblDescription);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.LblExportPath);
            this.Controls.Add(this.LblExport);
            this.Controls.Add(this.BtnSetExportPath);
            this.Controls.Add(this.GrpBitrate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmExportMp4";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmExportMp4";
            this.GrpBitrate.ResumeLayout(false);
            this.GrpBitrate.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox GrpBitrate;
        private System.Windows.Forms.Label LblBitrateUnit;
        private System.Windows.Forms.TextBox TxtCustomBitrate;
        private System.Windows.Forms.RadioButton RdoCustom;
        private System.Windows.Forms.RadioButton RdoAuto;
        private System.Windows.Forms.Button BtnSetExportPath;
        private System.Windows.Forms.Label LblExport;
        private System.Windows.Forms.Label LblExportPath;
        private System.Windows.Forms.Button BtnOK;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.RadioButton RdoHighQuality;
        private System.Windows.Forms.Label LblDescription;
        private System.Windows.Forms.FolderBrowserDialog FbdExportPath;
    }
}
