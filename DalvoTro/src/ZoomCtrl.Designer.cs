namespace DalvoTro
{
	partial class ZoomCtrl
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZoomCtrl));
			this.ZoomRatioLbl = new System.Windows.Forms.Label();
			this.ZoomSlider = new DalvoTro.ZoomSlider();
			this.ZoomFitBtn = new DalvoTro.ImageButton();
			this.ZoomInBtn = new DalvoTro.ImageButton();
			this.ZoomOutBtn = new DalvoTro.ImageButton();
			this.SuspendLayout();
			// 
			// ZoomRatioLbl
			// 
			this.ZoomRatioLbl.Location = new System.Drawing.Point(4, 0);
			this.ZoomRatioLbl.Name = "ZoomRatioLbl";
			this.ZoomRatioLbl.Size = new System.Drawing.Size(42, 23);
			this.ZoomRatioLbl.TabIndex = 0;
			this.ZoomRatioLbl.Text = "100%";
			this.ZoomRatioLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ZoomSlider
			// 
			this.ZoomSlider.BlockedMaxSize = 400;
			this.ZoomSlider.Location = new System.Drawing.Point(74, 0);
			this.ZoomSlider.MaxPosition = 400;
			this.ZoomSlider.MinPosition = 10;
			this.ZoomSlider.Name = "ZoomSlider";
			this.ZoomSlider.Size = new System.Drawing.Size(141, 23);
			this.ZoomSlider.TabIndex = 4;
			this.ZoomSlider.Value = 100;
			this.ZoomSlider.ValueChange += new System.EventHandler(this.zoomSlider_ValueChange);
			// 
			// ZoomFitBtn
			// 
			this.ZoomFitBtn.BmpDisable = null;
			this.ZoomFitBtn.BmpHover = ((System.Drawing.Bitmap)(resources.GetObject("ZoomFitBtn.BmpHover")));
			this.ZoomFitBtn.BmpNormal = ((System.Drawing.Bitmap)(resources.GetObject("ZoomFitBtn.BmpNormal")));
			this.ZoomFitBtn.BmpPress = ((System.Drawing.Bitmap)(resources.GetObject("ZoomFitBtn.BmpPress")));
			this.ZoomFitBtn.Location = new System.Drawing.Point(251, 3);
			this.ZoomFitBtn.Name = "ZoomFitBtn";
			this.ZoomFitBtn.Size = new System.Drawing.Size(16, 16);
			this.ZoomFitBtn.TabIndex = 3;
			this.ZoomFitBtn.Text = "Fit";
			this.ZoomFitBtn.UseVisualStyleBackColor = true;
			this.ZoomFitBtn.Click += new System.EventHandler(this.ZoomFitBtn_Click);
			// 
			// ZoomInBtn
			// 
			this.ZoomInBtn.BmpDisable = null;
			this.ZoomInBtn.BmpHover = ((System.Drawing.Bitmap)(resources.GetObject("ZoomInBtn.BmpHover")));
			this.ZoomInBtn.BmpNormal = ((System.Drawing.Bitmap)(resources.GetObject("ZoomInBtn.BmpNormal")));
			this.ZoomInBtn.BmpPress = ((System.Drawing.Bitmap)(resources.GetObject("ZoomInBtn.BmpPress")));
			this.ZoomInBtn.Location = new System.Drawing.Point(220, 3);
			this.ZoomInBtn.Name = "ZoomInBtn";
			this.ZoomInBtn.Size = new System.Drawing.Size(16, 16);
			this.ZoomInBtn.TabIndex = 2;
			this.ZoomInBtn.Text = "+";
			this.ZoomInBtn.UseVisualStyleBackColor = true;
			this.ZoomInBtn.Click += new System.EventHandler(this.ZoomInBtn_Click);
			// 
			// ZoomOutBtn
			// 
			this.ZoomOutBtn.BmpDisable = null;
			this.ZoomOutBtn.BmpHover = ((System.Drawing.Bitmap)(resources.GetObject("ZoomOutBtn.BmpHover")));
			this.ZoomOutBtn.BmpNormal = ((System.Drawing.Bitmap)(resources.GetObject("ZoomOutBtn.BmpNormal")));
			this.ZoomOutBtn.BmpPress = ((System.Drawing.Bitmap)(resources.GetObject("ZoomOutBtn.BmpPress")));
			this.ZoomOutBtn.Location = new System.Drawing.Point(53, 3);
			this.ZoomOutBtn.Name = "ZoomOutBtn";
			this.ZoomOutBtn.Size = new System.Drawing.Size(16, 16);
			this.ZoomOutBtn.TabIndex = 1;
			this.ZoomOutBtn.Text = "-";
			this.ZoomOutBtn.UseVisualStyleBackColor = true;
			this.ZoomOutBtn.Click += new System.EventHandler(this.ZoomOutBtn_Click);
			// 
			// ZoomCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ZoomSlider);
			this.Controls.Add(this.ZoomFitBtn);
			this.Controls.Add(this.ZoomInBtn);
			this.Controls.Add(this.ZoomOutBtn);
			this.Controls.Add(this.ZoomRatioLbl);
			this.Name = "ZoomCtrl";
			this.Size = new System.Drawing.Size(280, 23);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label ZoomRatioLbl;
		private ImageButton ZoomOutBtn;
		private ImageButton ZoomInBtn;
		private ImageButton ZoomFitBtn;
		private ZoomSlider ZoomSlider;
	}
}
