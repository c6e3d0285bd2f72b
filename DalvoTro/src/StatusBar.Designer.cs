namespace DalvoTro
{
    partial class StatusBar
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

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SlideInfoLbl = new System.Windows.Forms.Label();
            this.SlideResolutionInfoLbl = new System.Windows.Forms.Label();
            this.fsZoomCtrl = new DalvoTro.ZoomCtrl();
            this.SuspendLayout();
            // 
            // SlideInfoLbl
            // 
            this.SlideInfoLbl.Location = new System.Drawing.Point(3, 0);
            this.SlideInfoLbl.Name = "SlideInfoLbl";
            this.SlideInfoLbl.Size = new System.Drawing.Size(112, 23);
            this.SlideInfoLbl.TabIndex = 1;
            this.SlideInfoLbl.Text = "段落 0/0";
            this.SlideInfoLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SlideResolutionInfoLbl
            // 
            this.SlideResolutionInfoLbl.Location = new System.Drawing.Point(666, 0);
            this.SlideResolutionInfoLbl.Name = "SlideResolutionInfoLbl";
            this.SlideResolutionInfoLbl.Size = new System.Drawing.Size(199, 23);
            this.SlideResolutionInfoLbl.TabIndex = 2;
            this.SlideResolutionInfoLbl.Text = "教材解析度 1366x768";
            this.SlideResolutionInfoLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // fsZoomCtrl
            // 
            this.fsZoomCtrl.BlockedMaxSize = 400;
            this.fsZoomCtrl.FitMode = true;
            this.fsZoomCtrl.Location = new System.Drawing.Point(878, 0);
            this.fsZoomCtrl.MaxPosition = 400;
            this.fsZoomCtrl.MinPosition = 10;
            this.fsZoomCtrl.Name = "fsZoomCtrl";
            this.fsZoomCtrl.Size = new System.Drawing.Size(278, 23);
            this.fsZoomCtrl.TabIndex = 0;
            this.fsZoomCtrl.Value = 100;
            this.fsZoomCtrl.FitModeChange += new System.EventHandler(this.OnFitModeChange);
            this.fsZoomCtrl.ValueChange += new System.EventHandler(this.OnValueChange);
            // 
            // StatusBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SlideResolutionInfoLbl);
            this.Controls.Add(this.SlideInfoLbl);
            this.Controls.Add(this.fsZoomCtrl);
            this.Name = "StatusBar";
            this.Size = new System.Drawing.Size(1159, 23);
            this.Resize += new System.EventHandler(this.StatusBar_Resize);
            this.ResumeLayout(false);

        }

        #endregion

        public ZoomCtrl fsZoomCtrl;
        public System.Windows.Forms.Label SlideInfoLbl;
        public System.Windows.Forms.Label SlideResolutionInfoLbl;
    }
}
