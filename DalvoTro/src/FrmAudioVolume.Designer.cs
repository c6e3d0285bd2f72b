namespace DalvoTro
{
    partial class FrmAudioVolume
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TrackBar TrackVolume;
        private System.Windows.Forms.Label LblVolume;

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
            this.TrackVolume = new System.Windows.Forms.TrackBar();
            this.LblVolume = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.TrackVolume)).BeginInit();
            this.SuspendLayout();
            // 
            // TrackVolume
            // 
            this.TrackVolume.LargeChange = 25;
            this.TrackVolume.Location = new System.Drawing.Point(4, 6);
            this.TrackVolume.Maximum = 400;
            this.TrackVolume.Name = "TrackVolume";
            this.TrackVolume.Size = new System.Drawing.Size(200, 45);
            this.TrackVolume.SmallChange = 5;
            this.TrackVolume.TabIndex = 0;
            this.TrackVolume.TickFrequency = 50;
            this.TrackVolume.Value = 100;
            this.TrackVolume.Scroll += new System.EventHandler(this.TrackVolume_Scroll);
            // 
            // LblVolume
            // 
            this.LblVolume.Location = new System.Drawing.Point(206, 10);
            this.LblVolume.Name = "LblVolume";
            this.LblVolume.Size = new System.Drawing.Size(40, 16);
            this.LblVolume.TabIndex = 1;
            this.LblVolume.Text = "100%";
            this.LblVolume.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FrmAudioVolume
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(252, 50);
            this.Controls.Add(this.LblVolume);
            this.Controls.Add(this.TrackVolume);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmAudioVolume";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FrmAudioVolume";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.TrackVolume)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
