namespace DalvoTro
{
    partial class FrmSelectTemplate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private SlideListView TemplateListView;
        private System.Windows.Forms.ImageList TemplateImageList;
        private System.Windows.Forms.Button OKBtn;
        private System.Windows.Forms.Button CancelBtn;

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
            this.components = new System.ComponentModel.Container();
            this.TemplateImageList = new System.Windows.Forms.ImageList(this.components);
            this.TemplateListView = new SlideListView();
            this.OKBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // TemplateImageList
            // 
            this.TemplateImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.TemplateImageList.ImageSize = new System.Drawing.Size(240, 135);
            this.TemplateImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // TemplateListView
            // 
            this.TemplateListView.LargeImageList = this.TemplateImageList;
            this.TemplateListView.Location = new System.Drawing.Point(12, 12);
            this.TemplateListView.MultiSelect = false;
            this.TemplateListView.Name = "TemplateListView";
            this.TemplateListView.OwnerDraw = true;
            this.TemplateListView.Size = new System.Drawing.Size(873, 338);
            this.TemplateListView.TabIndex = 0;
            this.TemplateListView.UseCompatibleStateImageBehavior = false;
            this.TemplateListView.DoubleClick += new System.EventHandler(this.TemplateListView_DoubleClick);
            // 
            // OKBtn
            // 
            this.OKBtn.Location = new System.Drawing.Point(730, 360);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(75, 23);
            this.OKBtn.TabIndex = 1;
            this.OKBtn.Text = "OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(810, 360);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 2;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // FrmSelectTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(899, 391);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.TemplateListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSelectTemplate";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmSelectTemplate";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
