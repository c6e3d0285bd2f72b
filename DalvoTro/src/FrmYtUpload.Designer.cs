namespace DalvoTro
{
    partial class FrmYtUpload
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmYtUpload));
            this.GrpInfo = new System.Windows.Forms.GroupBox();
            this.TxtDescription = new System.Windows.Forms.TextBox();
            this.TxtKeyword = new System.Windows.Forms.TextBox();
            this.TxtTitle = new System.Windows.Forms.TextBox();
            this.LblDescription = new System.Windows.Forms.Label();
            this.LblKeyword = new System.Windows.Forms.Label();
            this.LblTitle = new System.Windows.Forms.Label();
            this.GrpServer = new System.Windows.Forms.GroupBox();
            this.LblRefresh = new System.Windows.Forms.Label();
            this.Line1 = new System.Windows.Forms.Label();
            this.RdoPrivate = new System.Windows.Forms.RadioButton();
            this.RdoPublic = new System.Windows.Forms.RadioButton();
            this.LblPrivacy = new System.Windows.Forms.Label();
            this.LblServer = new System.Windows.Forms.Label();
            this.BtnRefresh = new System.Windows.Forms.Button();
            this.CmbCategory = new System.Windows.Forms.ComboBox();
            this.LblCategory = new System.Windows.Forms.Label();
            this.TxtPassword = new System.Windows.Forms.TextBox();
            this.LblPassword = new System.Windows.Forms.Label();
            this.TxtAccount = new System.Windows.Forms.TextBox();
            this.LblAccount = new System.Windows.Forms.Label();
            this.ChkRemUser = new System.Windows.Forms.CheckBox();
            this.TxtServerIP = new System.Windows.Forms.TextBox();
            this.LblUrl = new System.Windows.Forms.Label();
            this.BtnStartUpload = new System.Windows.Forms.Button();
            this.BtnExit = new System.Windows.Forms.Button();
            this.PanelStatus = new System.Windows.Forms.Panel();
            this.LblStatus = new System.Windows.Forms.Label();
            this.PBarStatus = new System.Windows.Forms.ProgressBar();
            this.axscip21 = new AxFSSCIP2Lib.Axscip2();
            this.GrpInfo.SuspendLayout();
            this.GrpServer.SuspendLayout();
            this.PanelStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axscip21)).BeginInit();
            this.SuspendLayout();
            // 
            // GrpInfo
            // 
            this.GrpInfo.Controls.Add(this.TxtDescription);
            this.GrpInfo.Controls.Add(this.TxtKeyword);
            this.GrpInfo.Controls.Add(this.TxtTitle);
            this.GrpInfo.Controls.Add(this.LblDescription);
            this.GrpInfo.Controls.Add(this.LblKeyword);
            this.GrpInfo.Controls.Add(this.LblTitle);
            this.GrpInfo.Location = new System.Drawing.Point(16, 8);
            this.GrpInfo.Name = "GrpInfo";
            this.GrpInfo.Size = new System.Drawing.Size(449, 137);
            this.GrpInfo.TabIndex = 0;
            this.GrpInfo.TabStop = false;
            this.GrpInfo.Text = "Metadata";
            // 
            // TxtDescription
            // 
            this.TxtDescription.Location = new System.Drawing.Point(73, 87);
            this.TxtDescription.Multiline = true;
            this.TxtDescription.Name = "TxtDescription";
            this.TxtDescription.Size = new System.Drawing.Size(360, 37);
            this.TxtDescription.TabIndex = 5;
            // 
            // TxtKeyword
            // 
            this.TxtKeyword.Location = new System.Drawing.Point(73, 55);
            this.TxtKeyword.Name = "TxtKeyword";
            this.TxtKeyword.Size = new System.Drawing.Size(360, 22);
            this.TxtKeyword.TabIndex = 4;
            // 
            // TxtTitle
            // 
            this.TxtTitle.Location = new System.Drawing.Point(73, 23);
            this.TxtTitle.Name = "TxtTitle";
            this.TxtTitle.Size = new System.Drawing.Size(360, 22);
            this.TxtTitle.TabIndex = 3;
            // 
            // LblDescription
            // 
            this.LblDescription.ForeColor = System.Drawing.Color.Teal;
            this.LblDescription.Location = new System.Drawing.Point(8, 88);
            this.LblDescription.Name = "LblDescription";
            this.LblDescription.Size = new System.Drawing.Size(59, 17);
            this.LblDescription.TabIndex = 2;
            this.LblDescription.Text = "Description";
            this.LblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblKeyword
            // 
            this.LblKeyword.ForeColor = System.Drawing.Color.Teal;
            this.LblKeyword.Location = new System.Drawing.Point(8, 56);
            this.LblKeyword.Name = "LblKeyword";
            this.LblKeyword.Size = new System.Drawing.Size(59, 17);
            this.LblKeyword.TabIndex = 1;
            this.LblKeyword.Text = "Keyword";
            this.LblKeyword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblTitle
            // 
            this.LblTitle.ForeColor = System.Drawing.Color.Teal;
            this.LblTitle.Location = new System.Drawing.Point(24, 24);
            this.LblTitle.Name = "LblTitle";
            this.LblTitle.Size = new System.Drawing.Size(43, 17);
            this.LblTitle.TabIndex = 0;
            this.LblTitle.Text = "Title";
            this.LblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // GrpServer
            // 
            this.GrpServer.Controls.Add(this.LblRefresh);
            this.GrpServer.Controls.Add(this.Line1);
            this.GrpServer.Controls.Add(this.RdoPrivate);
            this.GrpServer.Controls.Add(this.RdoPublic);
            this.GrpServer.Controls.Add(this.LblPrivacy);
            this.GrpServer.Controls.Add(this.LblServer);
            this.GrpServer.Controls.Add(this.BtnRefresh);
            this.GrpServer.Controls.Add(this.CmbCategory);
            this.GrpServer.Controls.Add(this.LblCategory);
            this.GrpServer.Controls.Add(this.TxtPassword);
            this.GrpServer.Controls.Add(this.LblPassword);
            this.GrpServer.Controls.Add(this.TxtAccount);
            this.GrpServer.Controls.Add(this.LblAccount);
            this.GrpServer.Controls.Add(this.ChkRemUser);
            this.GrpServer.Controls.Add(this.TxtServerIP);
            this.GrpServer.Controls.Add(this.LblUrl);
            this.GrpServer.Location = new System.Drawing.Point(16, 152);
            this.GrpServer.Name = "GrpServer";
            this.GrpServer.Size = new System.Drawing.Size(449, 242);
            this.GrpServer.TabIndex = 1;
            this.GrpServer.TabStop = false;
            this.GrpServer.Text = "Information";
            // 
            // LblRefresh
            // 
            this.LblRefresh.AutoSize = true;
            this.LblRefresh.Location = new System.Drawing.Point(24, 112);
            this.LblRefresh.Name = "LblRefresh";
            this.LblRefresh.Size = new System.Drawing.Size(0, 12);
            this.LblRefresh.TabIndex = 15;
            // 
            // Line1
            // 
            this.Line1.BackColor = System.Drawing.Color.Gray;
            this.Line1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Line1.Location = new System.Drawing.Point(8, 136);
            this.Line1.Name = "Line1";
            this.Line1.Size = new System.Drawing.Size(432, 1);
            this.Line1.TabIndex = 14;
            // 
            // RdoPrivate
            // 
            this.RdoPrivate.AutoSize = true;
            this.RdoPrivate.Location = new System.Drawing.Point(160, 142);
            this.RdoPrivate.Name = "RdoPrivate";
            this.RdoPrivate.Size = new System.Drawing.Size(55, 16);
            this.RdoPrivate.TabIndex = 13;
            this.RdoPrivate.TabStop = true;
            this.RdoPrivate.Text = "Private";
            this.RdoPrivate.UseVisualStyleBackColor = true;
            // 
            // RdoPublic
            // 
            this.RdoPublic.AutoSize = true;
            this.RdoPublic.Checked = true;
            this.RdoPublic.Location = new System.Drawing.Point(64, 142);
            this.RdoPublic.Name = "RdoPublic";
            this.RdoPublic.Size = new System.Drawing.Size(52, 16);
            this.RdoPublic.TabIndex = 12;
            this.RdoPublic.TabStop = true;
            this.RdoPublic.Text = "Public";
            this.RdoPublic.UseVisualStyleBackColor = true;
            // 
            // LblPrivacy
            // 
            this.LblPrivacy.AutoSize = true;
            this.LblPrivacy.Location = new System.Drawing.Point(16, 144);
            this.LblPrivacy.Name = "LblPrivacy";
            this.LblPrivacy.Size = new System.Drawing.Size(40, 12);
            this.LblPrivacy.TabIndex = 11;
            this.LblPrivacy.Text = "Privacy";
            // 
            // LblServer
            // 
            this.LblServer.ForeColor = System.Drawing.Color.Teal;
            this.LblServer.Location = new System.Drawing.Point(16, 161);
            this.LblServer.Name = "LblServer";
            this.LblServer.Size = new System.Drawing.Size(409, 65);
            this.LblServer.TabIndex = 10;
            this.LblServer.Text = "1. fill URL, account, password";
            // 
            // BtnRefresh
            // 
            this.BtnRefresh.Location = new System.Drawing.Point(384, 85);
            this.BtnRefresh.Name = "BtnRefresh";
            this.BtnRefresh.Size = new System.Drawing.Size(49, 23);
            this.BtnRefresh.TabIndex = 9;
            this.BtnRefresh.Text = "Refresh";
            this.BtnRefresh.UseVisualStyleBackColor = true;
            this.BtnRefresh.Click += new System.EventHandler(this.BtnRefresh_Click);
            // 
            // CmbCategory
            // 
            this.CmbCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbCategory.FormattingEnabled = true;
            this.CmbCategory.Location = new System.Drawing.Point(73, 87);
            this.CmbCategory.Name = "CmbCategory";
            this.CmbCategory.Size = new System.Drawing.Size(305, 20);
            this.CmbCategory.TabIndex = 8;
            // 
            // LblCategory
            // 
            this.LblCategory.ForeColor = System.Drawing.Color.Teal;
            this.LblCategory.Location = new System.Drawing.Point(18, 88);
            this.LblCategory.Name = "LblCategory";
            this.LblCategory.Size = new System.Drawing.Size(49, 17);
            this.LblCategory.TabIndex = 7;
            this.LblCategory.Text = "Category";
            this.LblCategory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TxtPassword
            // 
            this.TxtPassword.Location = new System.Drawing.Point(293, 55);
            this.TxtPassword.Name = "TxtPassword";
            this.TxtPassword.Size = new System.Drawing.Size(140, 22);
            this.TxtPassword.TabIndex = 6;
            this.TxtPassword.UseSystemPasswordChar = true;
            this.TxtPassword.TextChanged += new System.EventHandler(this.TxtAccount_TextChanged);
            this.TxtPassword.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TxtAccount_PreviewKeyDown);
            // 
            // LblPassword
            // 
            this.LblPassword.ForeColor = System.Drawing.Color.Teal;
            this.LblPassword.Location = new System.Drawing.Point(238, 56);
            this.LblPassword.Name = "LblPassword";
            this.LblPassword.Size = new System.Drawing.Size(49, 17);
            this.LblPassword.TabIndex = 5;
            this.LblPassword.Text = "Password";
            this.LblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TxtAccount
            // 
            this.TxtAccount.Location = new System.Drawing.Point(73, 55);
            this.TxtAccount.Name = "TxtAccount";
            this.TxtAccount.Size = new System.Drawing.Size(153, 22);
            this.TxtAccount.TabIndex = 4;
            this.TxtAccount.TextChanged += new System.EventHandler(this.TxtAccount_TextChanged);
            this.TxtAccount.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TxtAccount_PreviewKeyDown);
            // 
            // LblAccount
            // 
            this.LblAccount.ForeColor = System.Drawing.Color.Teal;
            this.LblAccount.Location = new System.Drawing.Point(18, 56);
            this.LblAccount.Name = "LblAccount";
            this.LblAccount.Size = new System.Drawing.Size(49, 17);
            this.LblAccount.TabIndex = 3;
            this.LblAccount.Text = "Account";
            this.LblAccount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ChkRemUser
            // 
            this.ChkRemUser.AutoSize = true;
            this.ChkRemUser.Location = new System.Drawing.Point(240, 25);
            this.ChkRemUser.Name = "ChkRemUser";
            this.ChkRemUser.Size = new System.Drawing.Size(180, 16);
            this.ChkRemUser.TabIndex = 2;
            this.ChkRemUser.Text = "Remember account and password";
            this.ChkRemUser.UseVisualStyleBackColor = true;
            // 
            // TxtServerIP
            // 
            this.TxtServerIP.Enabled = false;
            this.TxtServerIP.Location = new System.Drawing.Point(73, 23);
            this.TxtServerIP.Name = "TxtServerIP";
            this.TxtServerIP.Size = new System.Drawing.Size(153, 22);
            this.TxtServerIP.TabIndex = 1;
            this.TxtServerIP.Text = "www.youtube.com";
            // 
            // LblUrl
            // 
            this.LblUrl.ForeColor = System.Drawing.Color.Teal;
            this.LblUrl.Location = new System.Drawing.Point(24, 24);
            this.LblUrl.Name = "LblUrl";
            this.LblUrl.Size = new System.Drawing.Size(43, 17);
            this.LblUrl.TabIndex = 0;
            this.LblUrl.Text = "URL";
            this.LblUrl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BtnStartUpload
            // 
            this.BtnStartUpload.Location = new System.Drawing.Point(312, 401);
            this.BtnStartUpload.Name = "BtnStartUpload";
            this.BtnStartUpload.Size = new System.Drawing.Size(81, 25);
            this.BtnStartUpload.TabIndex = 2;
            this.BtnStartUpload.Text = "Start Upload";
            this.BtnStartUpload.UseVisualStyleBackColor = true;
            this.BtnStartUpload.Click += new System.EventHandler(this.BtnStartUpload_Click);
            // 
            // BtnExit
            // 
            this.BtnExit.Location = new System.Drawing.Point(400, 401);
            this.BtnExit.Name = "BtnExit";
            this.BtnExit.Size = new System.Drawing.Size(65, 25);
            this.BtnExit.TabIndex = 3;
            this.BtnExit.Text = "Exit";
            this.BtnExit.UseVisualStyleBackColor = true;
            this.BtnExit.Click += new System.EventHandler(this.BtnExit_Click);
            // 
            // PanelStatus
            // 
            this.PanelStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelStatus.Controls.Add(this.LblStatus);
            this.PanelStatus.Controls.Add(this.PBarStatus);
            this.PanelStatus.Location = new System.Drawing.Point(16, 432);
            this.PanelStatus.Name = "PanelStatus";
            this.PanelStatus.Size = new System.Drawing.Size(449, 70);
            this.PanelStatus.TabIndex = 6;
            // 
            // LblStatus
            // 
            this.LblStatus.AutoSize = true;
            this.LblStatus.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.LblStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LblStatus.Location = new System.Drawing.Point(8, 15);
            this.LblStatus.Name = "LblStatus";
            this.LblStatus.Size = new System.Drawing.Size(71, 13);
            this.LblStatus.TabIndex = 1;
            this.LblStatus.Text = "Packing Files";
            // 
            // PBarStatus
            // 
            this.PBarStatus.Location = new System.Drawing.Point(9, 39);
            this.PBarStatus.Name = "PBarStatus";
            this.PBarStatus.Size = new System.Drawing.Size(423, 14);
            this.PBarStatus.TabIndex = 0;
            // 
            // axscip21
            // 
            this.axscip21.Enabled = true;
            this.axscip21.Location = new System.Drawing.Point(600, 200);
            this.axscip21.Name = "axscip21";
            this.axscip21.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axscip21.OcxState")));
            this.axscip21.Size = new System.Drawing.Size(192, 192);
            this.axscip21.TabIndex = 7;
            this.axscip21.Visible = false;
            this.axscip21.OnPutFileFinished += new System.EventHandler(this.axscip21_OnPutFileFinished);
            // 
            // FrmYtUpload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(481, 514);
            this.Controls.Add(this.axscip21);
            this.Controls.Add(this.PanelStatus);
            this.Controls.Add(this.BtnExit);
            this.Controls.Add(this.BtnStartUpload);
            this.Controls.Add(this.GrpServer);
            this.Controls.Add(this.GrpInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmYtUpload";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmYtUpload";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmYtUpload_FormClosing);
            this.Load += new System.EventHandler(this.FrmYtUpload_Load);
            this.GrpInfo.ResumeLayout(false);
            this.GrpInfo.PerformLayout();
            this.GrpServer.ResumeLayout(false);
            this.GrpServer.PerformLayout();
            this.PanelStatus.ResumeLayout(false);
            this.PanelStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axscip21)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox GrpInfo;
        private System.Windows.Forms.Label LblTitle;
        private System.Windows.Forms.Label LblDescription;
        private System.Windows.Forms.Label LblKeyword;
        private System.Windows.Forms.TextBox TxtTitle;
        private System.Windows.Forms.TextBox TxtKeyword;
        private System.Windows.Forms.TextBox TxtDescription;
        private System.Windows.Forms.GroupBox GrpServer;
        private System.Windows.Forms.Label LblUrl;
        private System.Windows.Forms.TextBox TxtServerIP;
        private System.Windows.Forms.CheckBox ChkRemUser;
        private System.Windows.Forms.Label LblAccount;
        private System.Windows.Forms.TextBox TxtAccount;
        private System.Windows.Forms.TextBox TxtPassword;
        private System.Windows.Forms.Label LblPassword;
        private System.Windows.Forms.Label LblCategory;
        private System.Windows.Forms.ComboBox CmbCategory;
        private System.Windows.Forms.Button BtnRefresh;
        private System.Windows.Forms.Label LblServer;
        private System.Windows.Forms.Label LblPrivacy;
        private System.Windows.Forms.RadioButton RdoPrivate;
        private System.Windows.Forms.RadioButton RdoPublic;
        private System.Windows.Forms.Button BtnStartUpload;
        private System.Windows.Forms.Button BtnExit;
        private System.Windows.Forms.Panel PanelStatus;
        private System.Windows.Forms.Label LblStatus;
        private System.Windows.Forms.ProgressBar PBarStatus;
        private AxFSSCIP2Lib.Axscip2 axscip21;
        private System.Windows.Forms.Label Line1;
        private System.Windows.Forms.Label LblRefresh;

    }
}
