namespace DalvoTro
{
    partial class FrmChromaKey
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox PicSource;
        private System.Windows.Forms.Label LblPick;
        private System.Windows.Forms.CheckBox ChkChromaKey;
        private System.Windows.Forms.Label LblKeyColor;
        private System.Windows.Forms.Panel PnlKeyColor;
        private System.Windows.Forms.Label LblTolerance;
        private System.Windows.Forms.NumericUpDown NumTolerance;
        private System.Windows.Forms.Label LblHueTolerance;
        private System.Windows.Forms.NumericUpDown NumHueTolerance;
        private System.Windows.Forms.Button BtnOK;
        private System.Windows.Forms.Button BtnCancel;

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
            this.PicSource = new System.Windows.Forms.PictureBox();
            this.LblPick = new System.Windows.Forms.Label();
            this.ChkChromaKey = new System.Windows.Forms.CheckBox();
            this.LblKeyColor = new System.Windows.Forms.Label();
            this.PnlKeyColor = new System.Windows.Forms.Panel();
            this.LblTolerance = new System.Windows.Forms.Label();
            this.NumTolerance = new System.Windows.Forms.NumericUpDown();
            this.LblHueTolerance = new System.Windows.Forms.Label();
            this.NumHueTolerance = new System.Windows.Forms.NumericUpDown();
            this.BtnOK = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.PicSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumTolerance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumHueTolerance)).BeginInit();
            this.SuspendLayout();
            // 
            // PicSource
            // 
            this.PicSource.BackColor = System.Drawing.Color.Gray;
            this.PicSource.Cursor = System.Windows.Forms.Cursors.Cross;
            this.PicSource.Location = new System.Drawing.Point(12, 12);
            this.PicSource.Name = "PicSource";
            this.PicSource.Size = new System.Drawing.Size(320, 180);
            this.PicSource.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicSource.TabIndex = 0;
            this.PicSource.TabStop = false;
            this.PicSource.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PicSource_MouseClick);
            // 
            // LblPick
            // 
            this.LblPick.AutoSize = true;
            this.LblPick.Location = new System.Drawing.Point(12, 198);
            this.LblPick.Name = "LblPick";
            this.LblPick.Size = new System.Drawing.Size(41, 12);
            this.LblPick.TabIndex = 1;
            this.LblPick.Text = "LblPick";
            // 
            // ChkChromaKey
            // 
            this.ChkChromaKey.AutoSize = true;
            this.ChkChromaKey.Location = new System.Drawing.Point(12, 220);
            this.ChkChromaKey.Name = "ChkChromaKey";
            this.ChkChromaKey.Size = new System.Drawing.Size(180, 16);
            this.ChkChromaKey.TabIndex = 2;
            this.ChkChromaKey.Text = "ChkChromaKey";
            this.ChkChromaKey.UseVisualStyleBackColor = true;
            // 
            // LblKeyColor
            // 
            this.LblKeyColor.AutoSize = true;
            this.LblKeyColor.Location = new System.Drawing.Point(12, 248);
            this.LblKeyColor.Name = "LblKeyColor";
            this.LblKeyColor.Size = new System.Drawing.Size(41, 12);
            this.LblKeyColor.TabIndex = 3;
            this.LblKeyColor.Text = "LblKeyColor";
            // 
            // PnlKeyColor
            // 
            this.PnlKeyColor.BackColor = System.Drawing.Color.Lime;
            this.PnlKeyColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlKeyColor.Location = new System.Drawing.Point(120, 244);
            this.PnlKeyColor.Name = "PnlKeyColor";
            this.PnlKeyColor.Size = new System.Drawing.Size(60, 20);
            this.PnlKeyColor.TabIndex = 4;
            // 
            // LblTolerance
            // 
            this.LblTolerance.AutoSize = true;
            this.LblTolerance.Location = new System.Drawing.Point(12, 276);
            this.LblTolerance.Name = "LblTolerance";
            this.LblTolerance.Size = new System.Drawing.Size(41, 12);
            this.LblTolerance.TabIndex = 5;
            this.LblTolerance.Text = "LblTolerance";
            // 
            // NumTolerance
            // 
            this.NumTolerance.Location = new System.Drawing.Point(120, 272);
            this.NumTolerance.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.NumTolerance.Name = "NumTolerance";
            this.NumTolerance.Size = new System.Drawing.Size(60, 22);
            this.NumTolerance.TabIndex = 6;
            this.NumTolerance.Value = new decimal(new int[] { 40, 0, 0, 0 });
            // 
            // LblHueTolerance
            // 
            this.LblHueTolerance.AutoSize = true;
            this.LblHueTolerance.Location = new System.Drawing.Point(12, 304);
            this.LblHueTolerance.Name = "LblHueTolerance";
            this.LblHueTolerance.Size = new System.Drawing.Size(41, 12);
            this.LblHueTolerance.TabIndex = 7;
            this.LblHueTolerance.Text = "LblHueTolerance";
            // 
            // NumHueTolerance
            // 
            this.NumHueTolerance.Location = new System.Drawing.Point(120, 300);
            this.NumHueTolerance.Maximum = new decimal(new int[] { 180, 0, 0, 0 });
            this.NumHueTolerance.Name = "NumHueTolerance";
            this.NumHueTolerance.Size = new System.Drawing.Size(60, 22);
            this.NumHueTolerance.TabIndex = 8;
            // 
            // BtnOK
            // 
            this.BtnOK.Location = new System.Drawing.Point(176, 334);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(75, 23);
            this.BtnOK.TabIndex = 9;
            this.BtnOK.Text = "OK";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(257, 334);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 10;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // FrmChromaKey
            // 
            this.AcceptButton = this.BtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(344, 367);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.NumHueTolerance);
            this.Controls.Add(this.LblHueTolerance);
            this.Controls.Add(this.NumTolerance);
            this.Controls.Add(this.LblTolerance);
            this.Controls.Add(this.PnlKeyColor);
            this.Controls.Add(this.LblKeyColor);
            this.Controls.Add(this.ChkChromaKey);
            this.Controls.Add(this.LblPick);
            this.Controls.Add(this.PicSource);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmChromaKey";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmChromaKey";
            ((System.ComponentModel.ISupportInitialize)(this.PicSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumTolerance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumHueTolerance)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
