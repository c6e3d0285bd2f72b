namespace DalvoTro
{
    partial class frmVolSetting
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
            this.components = new System.ComponentModel.Container();
            this.frameVolume = new System.Windows.Forms.GroupBox();
            this.panelVolume = new System.Windows.Forms.Panel();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.trackBarVolume = new System.Windows.Forms.TrackBar();
            this.lVolume = new System.Windows.Forms.Label();
            this.chkPrompt = new System.Windows.Forms.CheckBox();
            this.cmdRec = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.tmrInitDevice = new System.Windows.Forms.Timer(this.components);
            this.tmrGetVol = new System.Windows.Forms.Timer(this.components);
            this.lCheckDevice = new System.Windows.Forms.Label();
            this.frameVolume.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).BeginInit();
            this.SuspendLayout();
            // 
            // frameVolume
            // 
            this.frameVolume.Controls.Add(this.panelVolume);
            this.frameVolume.Controls.Add(this.checkBox2);
            this.frameVolume.Controls.Add(this.checkBox1);
            this.frameVolume.Controls.Add(this.trackBarVolume);
            this.frameVolume.Controls.Add(this.lVolume);
            this.frameVolume.Location = new System.Drawing.Point(12, 12);
            this.frameVolume.Name = "frameVolume";
            this.frameVolume.Size = new System.Drawing.Size(249, 185);
            this.frameVolume.TabIndex = 1;
            this.frameVolume.TabStop = false;
            this.frameVolume.Text = "Volume";
            // 
            // panelVolume
            // 
            this.panelVolume.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelVolume.Location = new System.Drawing.Point(19, 127);
            this.panelVolume.Name = "panelVolume";
            this.panelVolume.Size = new System.Drawing.Size(211, 17);
            this.panelVolume.TabIndex = 16;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.ForeColor = System.Drawing.Color.Teal;
            this.checkBox2.Location = new System.Drawing.Point(118, 157);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(77, 16);
            this.checkBox2.TabIndex = 15;
            this.checkBox2.Text = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.Visible = false;
            this.checkBox2.Click += new System.EventHandler(this.checkBox2_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.ForeColor = System.Drawing.Color.Teal;
            this.checkBox1.Location = new System.Drawing.Point(19, 157);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(77, 16);
            this.checkBox1.TabIndex = 14;
            this.checkBox1.Text = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            this.checkBox1.Click += new System.EventHandler(this.checkBox1_Click);
            // 
            // trackBarVolume
            // 
            this.trackBarVolume.Location = new System.Drawing.Point(11, 89);
            this.trackBarVolume.Name = "trackBarVolume";
            this.trackBarVolume.Size = new System.Drawing.Size(228, 45);
            this.trackBarVolume.TabIndex = 1;
            this.trackBarVolume.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarVolume.Scroll += new System.EventHandler(this.trackBarVolume_Scroll);
            // 
            // lVolume
            // 
            this.lVolume.AutoSize = true;
            this.lVolume.ForeColor = System.Drawing.Color.Teal;
            this.lVolume.Location = new System.Drawing.Point(16, 24);
            this.lVolume.Name = "lVolume";
            this.lVolume.Size = new System.Drawing.Size(144, 12);
            this.lVolume.TabIndex = 0;
            this.lVolume.Text = "1. using mic has better quality";
            // 
            // chkPrompt
            // 
            this.chkPrompt.AutoSize = true;
            this.chkPrompt.ForeColor = System.Drawing.Color.Teal;
            this.chkPrompt.Location = new System.Drawing.Point(17, 206);
            this.chkPrompt.Name = "chkPrompt";
            this.chkPrompt.Size = new System.Drawing.Size(244, 16);
            this.chkPrompt.TabIndex = 2;
            this.chkPrompt.Text = "Skip this step before recording of a new project";
            this.chkPrompt.UseVisualStyleBackColor = true;
            // 
            // cmdRec
            // 
            this.cmdRec.Location = new System.Drawing.Point(105, 232);
            this.cmdRec.Name = "cmdRec";
            this.cmdRec.Size = new System.Drawing.Size(75, 26);
            this.cmdRec.TabIndex = 5;
            this.cmdRec.Text = "Rec";
            this.cmdRec.UseVisualStyleBackColor = true;
            this.cmdRec.Click += new System.EventHandler(this.cmdRec_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(186, 232);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 26);
            this.cmdCancel.TabIndex = 6;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // tmrInitDevice
            // 
            this.tmrInitDevice.Interval = 50;
            this.tmrInitDevice.Tick += new System.EventHandler(this.tmrInitDevice_Tick);
            // 
            // tmrGetVol
            // 
            this.tmrGetVol.Tick += new System.EventHandler(this.tmrGetVol_Tick);
            // 
            // lCheckDevice
            // 
            this.lCheckDevice.BackColor = System.Drawing.Color.White;
            this.lCheckDevice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lCheckDevice.Location = new System.Drawing.Point(267, 88);
            this.lCheckDevice.Name = "lCheckDevice";
            this.lCheckDevice.Size = new System.Drawing.Size(195, 71);
            this.lCheckDevice.TabIndex = 7;
            this.lCheckDevice.Text = "Checking Audio Devices ...";
            this.lCheckDevice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmVolSetting
            // 
            this.AcceptButton = this.cmdRec;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(278, 267);
            this.Controls.Add(this.lCheckDevice);
            this.Controls.Add(this.cmdRec);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.chkPrompt);
            this.Controls.Add(this.frameVolume);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVolSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Volume Setting";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmVolSetting_FormClosing);
            this.Load += new System.EventHandler(this.frmVolSetting_Load);
            this.frameVolume.ResumeLayout(false);
            this.frameVolume.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox frameVolume;
        private System.Windows.Forms.TrackBar trackBarVolume;
        private System.Windows.Forms.Label lVolume;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox chkPrompt;
        private System.Windows.Forms.Button cmdRec;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Timer tmrInitDevice;
        private System.Windows.Forms.Timer tmrGetVol;
        private System.Windows.Forms.Panel panelVolume;
        private System.Windows.Forms.Label lCheckDevice;
    }
}
