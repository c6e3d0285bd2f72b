namespace DalvoTro
{
    partial class FrmScreenRecord
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmScreenRecord));
            this.RecBtn = new System.Windows.Forms.ToolStripButton();
            this.DropDownMenu = new System.Windows.Forms.ToolStripSplitButton();
            this.ChangeModeItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MainModeItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MediaModeItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SetRecAreaItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolBarStrip = new System.Windows.Forms.ToolStrip();
            this.InfoLabel = new System.Windows.Forms.Label();
            this.WaveInVol = new System.Windows.Forms.ProgressBar();
            this.ScrnRecPanel = new System.Windows.Forms.Panel();
            this.TmrCheckTopmost = new System.Windows.Forms.Timer(this.components);
            this.TmrShowVolume = new System.Windows.Forms.Timer(this.components);
            this.TmrSendNoop = new System.Windows.Forms.Timer(this.components);
            this.TmrRecTime = new System.Windows.Forms.Timer(this.components);
            this.StopBtn = new System.Windows.Forms.ToolStripButton();
            this.ToolBarStrip.SuspendLayout();
            this.ScrnRecPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // RecBtn
            // 
            this.RecBtn.BackColor = System.Drawing.SystemColors.Control;
            this.RecBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RecBtn.Image = ((System.Drawing.Image)(resources.GetObject("RecBtn.Image")));
            this.RecBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RecBtn.Margin = new System.Windows.Forms.Padding(0);
            this.RecBtn.Name = "RecBtn";
            this.RecBtn.Size = new System.Drawing.Size(23, 25);
            this.RecBtn.Text = "RecBtn";
            this.RecBtn.ToolTipText = "Rec";
            this.RecBtn.Click += new System.EventHandler(this.RecBtn_Click);
            // 
            // DropDownMenu
            // 
            this.DropDownMenu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.DropDownMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ChangeModeItem,
            this.SetRecAreaItem});
            this.DropDownMenu.Image = ((System.Drawing.Image)(resources.GetObject("DropDownMenu.Image")));
            this.DropDownMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DropDownMenu.Margin = new System.Windows.Forms.Padding(-4, 0, 0, 0);
            this.DropDownMenu.Name = "DropDownMenu";
            this.DropDownMenu.Size = new System.Drawing.Size(16, 25);
            this.DropDownMenu.Text = "DropDownMenu";
            // 
            // ChangeModeItem
            // 
            this.ChangeModeItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MainModeItem,
            this.MediaModeItem});
            this.ChangeModeItem.Name = "ChangeModeItem";
            this.ChangeModeItem.Size = new System.Drawing.Size(148, 22);
            this.ChangeModeItem.Text = "切換模式";
            // 
            // MainModeItem
            // 
            this.MainModeItem.Name = "MainModeItem";
            this.MainModeItem.Size = new System.Drawing.Size(124, 22);
            this.MainModeItem.Text = "教材設計";
            this.MainModeItem.Click += new System.EventHandler(this.MainModeItem_Click);
            // 
            // MediaModeItem
            // 
            this.MediaModeItem.Name = "MediaModeItem";
            this.MediaModeItem.Size = new System.Drawing.Size(124, 22);
            this.MediaModeItem.Text = "影片後製";
            this.MediaModeItem.Click += new System.EventHandler(this.MediaModeItem_Click);
            // 
            // SetRecAreaItem
            // 
            this.SetRecAreaItem.Name = "SetRecAreaItem";
            this.SetRecAreaItem.Size = new System.Drawing.Size(148, 22);
            this.SetRecAreaItem.Text = "錄影範圍設定";
            this.SetRecAreaItem.Click += new System.EventHandler(this.SetRecAreaItem_Click);
            // 
            // ToolBarStrip
            // 
            this.ToolBarStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.ToolBarStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolBarStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RecBtn,
            this.StopBtn,
            this.DropDownMenu});
            this.ToolBarStrip.Location = new System.Drawing.Point(92, -2);
            this.ToolBarStrip.Name = "ToolBarStrip";
            this.ToolBarStrip.Padding = new System.Windows.Forms.Padding(0);
            this.ToolBarStrip.Size = new System.Drawing.Size(91, 25);
            this.ToolBarStrip.TabIndex = 0;
            this.ToolBarStrip.Text = "toolStrip1";
            // 
            // InfoLabel
            // 
            this.InfoLabel.BackColor = System.Drawing.SystemColors.MenuText;
            this.InfoLabel.ForeColor = System.Drawing.Color.Yellow;
            this.InfoLabel.Location = new System.Drawing.Point(2, 2);
            this.InfoLabel.Margin = new System.Windows.Forms.Padding(0);
            this.InfoLabel.Name = "InfoLabel";
            this.InfoLabel.Size = new System.Drawing.Size(89, 19);
            this.InfoLabel.TabIndex = 1;
            this.InfoLabel.Text = "0 / 0:00:00";
            // 
            // WaveInVol
            // 
            this.WaveInVol.BackColor = System.Drawing.SystemColors.MenuText;
            this.WaveInVol.Location = new System.Drawing.Point(2, 19);
            this.WaveInVol.Margin = new System.Windows.Forms.Padding(0);
            this.WaveInVol.Name = "WaveInVol";
            this.WaveInVol.Size = new System.Drawing.Size(89, 4);
            this.WaveInVol.TabIndex = 2;
            // 
            // ScrnRecPanel
            // 
            this.ScrnRecPanel.BackColor = System.Drawing.SystemColors.Control;
            this.ScrnRecPanel.Controls.Add(this.WaveInVol);
            this.ScrnRecPanel.Controls.Add(this.InfoLabel);
            this.ScrnRecPanel.Controls.Add(this.ToolBarStrip);
            this.ScrnRecPanel.Location = new System.Drawing.Point(1, 1);
            this.ScrnRecPanel.Margin = new System.Windows.Forms.Padding(0);
            this.ScrnRecPanel.Name = "ScrnRecPanel";
            this.ScrnRecPanel.Size = new System.Drawing.Size(128, 23);
            this.ScrnRecPanel.TabIndex = 3;
            // 
            // TmrCheckTopmost
            // 
            this.TmrCheckTopmost.Interval = 2000;
            this.TmrCheckTopmost.Tick += new System.EventHandler(this.TmrCheckTopmost_Tick);
            // 
            // TmrShowVolume
            // 
            this.TmrShowVolume.Tick += new System.EventHandler(this.TmrShowVolume_Tick);
            // 
            // TmrSendNoop
            // 
            this.TmrSendNoop.Enabled = true;
            this.TmrSendNoop.Interval = 3000;
            this.TmrSendNoop.Tick += new System.EventHandler(this.TmrSendNoop_Tick);
            // 
            // TmrRecTime
            // 
            this.TmrRecTime.Interval = 200;
            this.TmrRecTime.Tick += new System.EventHandler(this.TmrRecTime_Tick);
            // 
            // StopBtn
            // 
            this.StopBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.StopBtn.Image = ((System.Drawing.Image)(resources.GetObject("StopBtn.Image")));
            this.StopBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.StopBtn.Margin = new System.Windows.Forms.Padding(0);
            this.StopBtn.Name = "StopBtn";
            this.StopBtn.Size = new System.Drawing.Size(23, 25);
            this.StopBtn.Text = "StopBtn";
            this.StopBtn.Visible = false;
            this.StopBtn.Click += new System.EventHandler(this.StopBtn_Click);
            // 
            // FrmScreenRecord
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.WindowText;
            this.ClientSize = new System.Drawing.Size(130, 25);
            this.ControlBox = false;
            this.Controls.Add(this.ScrnRecPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1, 1);
            this.Name = "FrmScreenRecord";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FrmScreenRecord";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmScreenRecord_FormClosed);
            this.Load += new System.EventHandler(this.FrmScreenRecord_Load);
            this.Shown += new System.EventHandler(this.FrmScreenRecord_Shown);
            this.ToolBarStrip.ResumeLayout(false);
            this.ToolBarStrip.PerformLayout();
            this.ScrnRecPanel.ResumeLayout(false);
            this.ScrnRecPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripButton RecBtn;
        private System.Windows.Forms.ToolStripSplitButton DropDownMenu;
        private System.Windows.Forms.ToolStripMenuItem ChangeModeItem;
        private System.Windows.Forms.ToolStripMenuItem MainModeItem;
        private System.Windows.Forms.ToolStripMenuItem MediaModeItem;
        private System.Windows.Forms.ToolStripMenuItem SetRecAreaItem;
        private System.Windows.Forms.ToolStrip ToolBarStrip;
        private System.Windows.Forms.Label InfoLabel;
        private System.Windows.Forms.ProgressBar WaveInVol;
        private System.Windows.Forms.Panel ScrnRecPanel;
        private System.Windows.Forms.Timer TmrCheckTopmost;
        private System.Windows.Forms.Timer TmrShowVolume;
        private System.Windows.Forms.Timer TmrSendNoop;
        private System.Windows.Forms.Timer TmrRecTime;
        private System.Windows.Forms.ToolStripButton StopBtn;
    }
}
