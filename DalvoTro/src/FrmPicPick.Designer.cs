namespace DalvoTro
{
    partial class FrmPicPick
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
            this.CancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(-90, 12);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 0;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // FrmPicPick
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.CancelBtn);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmPicPick";
            this.Text = "FrmPicPick";
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmPicPick_FormClosed);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmPicPick_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmPicPick_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FrmPicPick_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FrmPicPick_MouseUp);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button CancelBtn;
    }
}
