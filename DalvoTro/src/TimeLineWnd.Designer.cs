namespace DalvoTro
{
    public partial class TimeLineWnd
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.HScrollBar hScrollBar;
        private System.Windows.Forms.Button VolumeUpBtn;
        private System.Windows.Forms.Button VolumeDownBtn;
        private System.Windows.Forms.Button ZoomInBtn;
        private System.Windows.Forms.Button ZoomOutBtn;


        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeLineWnd));
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.VolumeUpBtn = new System.Windows.Forms.Button();
            this.VolumeDownBtn = new System.Windows.Forms.Button();
            this.ZoomInBtn = new System.Windows.Forms.Button();
            this.ZoomOutBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // hScrollBar
            // 
            this.hScrollBar.Location = new System.Drawing.Point(218, 100);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(783, 17);
            this.hScrollBar.TabIndex = 0;
            this.hScrollBar.ValueChanged +=
        new System.EventHandler(this.hScrollBar_ValueChanged);
            // 
            // VolumeUpBtn
            // 
            this.VolumeUpBtn.Image = ((System.Drawing.Image)(resources.GetObject("VolumeUpBtn.Image")));
            this.VolumeUpBtn.Location = new System.Drawing.Point(1, 1);
            this.VolumeUpBtn.Margin = new System.Windows.Forms.Padding(1);
            this.VolumeUpBtn.Name = "VolumeUpBtn";
            this.VolumeUpBtn.Size = new System.Drawing.Size(34, 25);
            this.VolumeUpBtn.TabIndex = 1;
            this.VolumeUpBtn.UseVisualStyleBackColor = true;
            this.VolumeUpBtn.Click += new System.EventHandler(this.VolumeUpBtn_Click);
            // 
            // VolumeDownBtn
            // 
            this.VolumeDownBtn.Image = ((System.Drawing.Image)(resources.GetObject("VolumeDownBtn.Image")));
            this.VolumeDownBtn.Location = new System.Drawing.Point(35, 1);
            this.VolumeDownBtn.Margin = new System.Windows.Forms.Padding(1);
            this.VolumeDownBtn.Name = "VolumeDownBtn";
            this.VolumeDownBtn.Size = new System.Drawing.Size(34, 25);
            this.VolumeDownBtn.TabIndex = 2;
            this.VolumeDownBtn.UseVisualStyleBackColor = true;
            this.VolumeDownBtn.Click += new System.EventHandler(this.VolumeDownBtn_Click);
            // 
            // ZoomInBtn
            // 
            this.ZoomInBtn.Image = ((System.Drawing.Image)(resources.GetObject("ZoomInBtn.Image")));
            this.ZoomInBtn.Location = new System.Drawing.Point(69, 1);
            this.ZoomInBtn.Margin = new System.Windows.Forms.Padding(1);
            this.ZoomInBtn.Name = "ZoomInBtn";
            this.ZoomInBtn.Size = new System.Drawing.Size(34, 25);
            this.ZoomInBtn.TabIndex = 3;
            this.ZoomInBtn.UseVisualStyleBackColor = true;
            this.ZoomInBtn.Click += new System.EventHandler(this.ZoomInBtn_Click);
            // 
            // ZoomOutBtn
            // 
            this.ZoomOutBtn.Image = ((System.Drawing.Image)(resources.GetObject("ZoomOutBtn.Image")));
            this.ZoomOutBtn.Location = new System.Drawing.Point(103, 1);
            this.ZoomOutBtn.Margin = new System.Windows.Forms.Padding(1);
            this.ZoomOutBtn.Name = "ZoomOutBtn";
            this.ZoomOutBtn.Size = new System.Drawing.Size(34, 25);
            this.ZoomOutBtn.TabIndex = 4;
            this.ZoomOutBtn.UseVisualStyleBackColor = true;
            this.ZoomOutBtn.Click += new System.EventHandler(this.ZoomOutBtn_Click);
            // 
            // TimeLineWnd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ZoomOutBtn);
            this.Controls.Add(this.ZoomInBtn);
            this.Controls.Add(this.VolumeDownBtn);
            this.Controls.Add(this.VolumeUpBtn);
            this.Controls.Add(this.hScrollBar);
            this.DoubleBuffered = true;
            this.Name = "TimeLineWnd";
            this.Size = new System.Drawing.Size(1001, 117);
            this.Load += new System.EventHandler(this.TimeLineWnd_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TimeLineWnd_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TimeLineWnd_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TimeLineWnd_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TimeLineWnd_MouseUp);
            this.Resize += new System.EventHandler(this.TimeLineWnd_Resize);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
