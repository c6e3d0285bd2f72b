namespace DalvoTro
{
    partial class FrmMsgLink
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label LblMsg;
        private System.Windows.Forms.LinkLabel LnkUrl;
        private System.Windows.Forms.CheckBox ChkNotShow;
        private System.Windows.Forms.Button BtnOK;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.LblMsg = new System.Windows.Forms.Label();
            this.LnkUrl = new System.Windows.Forms.LinkLabel();
            this.ChkNotShow = new System.Windows.Forms.CheckBox();
            this.BtnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LblMsg
            // 
            this.LblMsg.Location = new System.Drawing.Point(12, 12);
            this.LblMsg.Name = "LblMsg";
            this.LblMsg.Size = new System.Drawing.Size(376, 12);
            this.LblMsg.TabIndex = 0;
            this.LblMsg.Text = "LblMsg";
            // 
            // LnkUrl
            // 
            this.LnkUrl.AutoEllipsis = true;
            this.LnkUrl.Location = new System.Drawing.Point(12, 88);
            this.LnkUrl.Name = "LnkUrl";
            this.LnkUrl.Size = new System.Drawing.Size(376, 16);
            this.LnkUrl.TabIndex = 1;
            this.LnkUrl.TabStop = true;
            this.LnkUrl.Text = "LnkUrl";
            this.LnkUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkUrl_LinkClicked);
            // 
            // ChkNotShow
            // 
            this.ChkNotShow.AutoSize = true;
            this.ChkNotShow.Location = new System.Drawing.Point(12, 118);
            this.ChkNotShow.Name = "ChkNotShow";
            this.ChkNotShow.Size = new System.Drawing.Size(180, 16);
            this.ChkNotShow.TabIndex = 2;
            this.ChkNotShow.Text = "ChkNotShow";
            this.ChkNotShow.UseVisualStyleBackColor = true;
            // 
            // BtnOK
            // 
            this.BtnOK.Location = new System.Drawing.Point(313, 114);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(75, 23);
            this.BtnOK.TabIndex = 3;
            this.BtnOK.Text = "OK";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // FrmMsgLink
            // 
            this.AcceptButton = this.BtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 147);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.ChkNotShow);
            this.Controls.Add(this.LnkUrl);
            this.Controls.Add(this.LblMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMsgLink";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmMsgLink";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
