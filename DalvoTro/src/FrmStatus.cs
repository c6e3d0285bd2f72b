/*
 * Shows a borderless, topmost status box centered on screen, with the given caption centered in a
 * fixed 393 by 49 panel. The constructor sets the caption once. When animation is requested, it
 * starts a half-second timer whose ticks cycle dots after the caption.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace DalvoTro
{
	public class FrmStatus : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panelBg;
		private System.Windows.Forms.Label lStatus;
		private System.Windows.Forms.Timer TmrWaitAni;
		private int m_nWaitDotCount;

		public FrmStatus(string statusText, bool bWaitAnimate = false)
		{
			InitializeComponent();

			this.lStatus.Text = statusText;
			// Centers the auto-sized label in the form; a 145 pixel wide label gives (393 - 145) /
			// 2 = 124.
			int left = (this.Width - this.lStatus.Width) / 2;
			int top = (this.Height - this.lStatus.Height) / 2;
			this.lStatus.Location = new System.Drawing.Point(left, top);

			if (bWaitAnimate)
			{
				this.m_nWaitDotCount = 0;
				// The space keeps the dots apart from the caption; the tick handler removes only
				// the last three characters, so the space stays.
				this.lStatus.Text += " ";
				this.TmrWaitAni.Enabled = true;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			this.panelBg = new System.Windows.Forms.Panel();
			this.lStatus = new System.Windows.Forms.Label();
			this.TmrWaitAni = new System.Windows.Forms.Timer(this.components);
			this.panelBg.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelBg
			// 
			this.panelBg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.panelBg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelBg.Controls.Add(this.lStatus);
			this.panelBg.Location = new System.Drawing.Point(0, 0);
			this.panelBg.Name = "panelBg";
			this.panelBg.Size = new System.Drawing.Size(393, 49);
			this.panelBg.TabIndex = 0;
			// 
			// lStatus
			// 
			this.lStatus.AutoSize = true;
            this.lStatus.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.lStatus.Location = new System.Drawing.Point(1, 15);
			this.lStatus.Name = "lStatus";
			this.lStatus.Size = new System.Drawing.Size(145, 21);
			this.lStatus.TabIndex = 0;
			this.lStatus.Text = "Initializing Project";
			this.lStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// TmrWaitAni
			// 
			this.TmrWaitAni.Interval = 500;
			this.TmrWaitAni.Tick += new System.EventHandler(this.TmrWaitAni_Tick);
			// 
			// FrmStatus
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(393, 49);
			this.Controls.Add(this.panelBg);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FrmStatus";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmStatus";
			this.TopMost = true;
			this.panelBg.ResumeLayout(false);
			this.panelBg.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void TmrWaitAni_Tick(object sender, System.EventArgs e)
		{
			// The text goes from the bare caption to one, two and three dots, then back to the
			// bare caption, so one cycle takes four ticks, or two seconds.
			if (this.m_nWaitDotCount < 3)
			{
				this.lStatus.Text += ".";
				this.m_nWaitDotCount++;
			}
			else
			{
				this.lStatus.Text = this.lStatus.Text.Substring(0, this.lStatus.Text.Length - 3);
				this.m_nWaitDotCount = 0;
			}
		}
	}
}
