/*
 * Shows a fixed, centred dialog with localized text and a picture, and records whether it should
 * be shown again. The constructor sets the texts, places the checkbox beside the OK button, then
 * starts a timer whose first tick repaints the form once and stops; each activation repaints the
 * same way. OK writes the choice to a configuration value and closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
    public class FrmExplainAutoHide : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox NeverMindCheckbox;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.Timer tmrRefresh;

        public FrmExplainAutoHide()
        {
            InitializeComponent();
            InitialText();
            // The checkbox is AutoSize, so its width follows the localized text set just before;
            // its right edge ends 6 pixels left of the button, e.g. button X 251 and width 96 give
            // X 149.
            NeverMindCheckbox.Location = new Point(okBtn.Location.X - 6 - NeverMindCheckbox.ClientSize.Width, NeverMindCheckbox.Location.Y);
            // The tick handler turns the timer off again, so this gives a single repaint shortly
            // after the form appears.
            tmrRefresh.Enabled = true;
        }

        void InitialText()
        {
            this.Text = Lang.GetResource(this.Name, "FrmExplainAutoHide");
            Label1.Text = Lang.GetResource(this.Name, "Label1");
            NeverMindCheckbox.Text = Lang.GetResource(this.Name, "NeverMindCheckbox");
            okBtn.Text = Lang.GetResource(this.Name, "okBtn");
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            // A ticked box stores "false", meaning no further explanation; an unticked box stores
            // "true".
            if (NeverMindCheckbox.Checked)
            {
                FsReg.SetRegValue("DalvoTroConfig", "NeedExplainAutoHide", "false");
            }
            else
            {
                FsReg.SetRegValue("DalvoTroConfig", "NeedExplainAutoHide", "true");
            }

            this.Close();
        }

        /// <summary>
        /// Forces each direct child and then the form to invalidate and repaint at once rather than
        /// waiting for queued paint messages.
        /// </summary>
        void RefreshMe()
        {
            foreach (Control control in Controls)
            {
                control.Invalidate();
                control.Refresh();
            }

            Invalidate();
            Refresh();
        }

        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            RefreshMe();
            // Disabled after the first tick so the repaint runs only once.
            tmrRefresh.Enabled = false;
        }

        private void FrmExplainAutoHide_Activated(object sender, EventArgs e)
        {
            RefreshMe();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmExplainAutoHide));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.NeverMindCheckbox = new System.Windows.Forms.CheckBox();
            this.okBtn = new System.Windows.Forms.Button();
            this.Label1 = new System.Windows.Forms.Label();
            this.tmrRefresh = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 46);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(350, 90);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // NeverMindCheckbox
            // 
            this.NeverMindCheckbox.AutoSize = true;
            this.NeverMindCheckbox.ForeColor = System.Drawing.Color.Teal;
            this.NeverMindCheckbox.Location = new System.Drawing.Point(149, 157);
            this.NeverMindCheckbox.Name = "NeverMindCheckbox";
            this.NeverMindCheckbox.Size = new System.Drawing.Size(96, 16);
            this.NeverMindCheckbox.TabIndex = 2;
            this.NeverMindCheckbox.Text = "下次不再提醒";
            this.NeverMindCheckbox.UseVisualStyleBackColor = true;
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point(251, 151);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(107, 26);
            this.okBtn.TabIndex = 3;
            this.okBtn.Text = "確定";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.ForeColor = System.Drawing.Color.Teal;
            this.Label1.Location = new System.Drawing.Point(10, 19);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(341, 12);
            this.Label1.TabIndex = 4;
            this.Label1.Text = "工具列隱藏後，只要將滑鼠移到螢幕上方，工具列就會再次出現";
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // FrmExplainAutoHide
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(370, 189);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.NeverMindCheckbox);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmExplainAutoHide";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自動隱藏";
            this.Activated += new System.EventHandler(this.FrmExplainAutoHide_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
