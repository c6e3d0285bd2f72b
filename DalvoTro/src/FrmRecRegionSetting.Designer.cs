namespace DalvoTro
{
    partial class FrmRecRegionSetting
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ModeGroupBox = new System.Windows.Forms.GroupBox();
            this.windowRadio = new System.Windows.Forms.RadioButton();
            this.regionRadio = new System.Windows.Forms.RadioButton();
            this.fullScreenRadio = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.RegionGroupBox = new System.Windows.Forms.GroupBox();
            this.HeightValue = new System.Windows.Forms.NumericUpDown();
            this.WidthValue = new System.Windows.Forms.NumericUpDown();
            this.YValue = new System.Windows.Forms.NumericUpDown();
            this.XValue = new System.Windows.Forms.NumericUpDown();
            this.defaultLink = new System.Windows.Forms.LinkLabel();
            this.label7 = new System.Windows.Forms.Label();
            this.HeightLabel = new System.Windows.Forms.Label();
            this.WidthLabel = new System.Windows.Forms.Label();
            this.YLabel = new System.Windows.Forms.Label();
            this.XLabel = new System.Windows.Forms.Label();
            this.boundsLbl = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.ModeGroupBox.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.RegionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HeightValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WidthValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.YValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.XValue)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.ModeGroupBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.RegionGroupBox, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(270, 286);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // ModeGroupBox
            // 
            this.ModeGroupBox.Controls.Add(this.windowRadio);
            this.ModeGroupBox.Controls.Add(this.regionRadio);
            this.ModeGroupBox.Controls.Add(this.fullScreenRadio);
            this.ModeGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ModeGroupBox.Location = new System.Drawing.Point(13, 8);
            this.ModeGroupBox.Name = "ModeGroupBox";
            this.ModeGroupBox.Size = new System.Drawing.Size(244, 92);
            this.ModeGroupBox.TabIndex = 2;
            this.ModeGroupBox.TabStop = false;
            this.ModeGroupBox.Text = "錄影模式";
            // 
            // windowRadio
            // 
            this.windowRadio.AutoSize = true;
            this.windowRadio.Location = new System.Drawing.Point(17, 65);
            this.windowRadio.Name = "windowRadio";
            this.windowRadio.Size = new System.Drawing.Size(187, 16);
            this.windowRadio.TabIndex = 2;
            this.windowRadio.Text = "視窗錄影(請點選欲錄影的視窗)";
            this.windowRadio.UseVisualStyleBackColor = true;
            this.windowRadio.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
            // 
            // regionRadio
            // 
            this.regionRadio.AutoSize = true;
            this.regionRadio.Location = new System.Drawing.Point(17, 43);
            this.regionRadio.Name = "regionRadio";
            this.regionRadio.Size = new System.Drawing.Size(71, 16);
            this.regionRadio.TabIndex = 1;
            this.regionRadio.Text = "區域錄影";
            this.regionRadio.UseVisualStyleBackColor = true;
            this.regionRadio.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
            // 
            // fullScreenRadio
            // 
            this.fullScreenRadio.AutoSize = true;
            this.fullScreenRadio.Location = new System.Drawing.Point(17, 21);
            this.fullScreenRadio.Name = "fullScreenRadio";
            this.fullScreenRadio.Size = new System.Drawing.Size(83, 16);
            this.fullScreenRadio.TabIndex = 0;
            this.fullScreenRadio.Text = "全螢幕錄影";
            this.fullScreenRadio.UseVisualStyleBackColor = true;
            this.fullScreenRadio.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.buttonCancel);
            this.flowLayoutPanel1.Controls.Add(this.buttonOk);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(13, 247);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(244, 31);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(176, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(65, 25);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(103, 3);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(67, 25);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "確定";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // RegionGroupBox
            // 
            this.RegionGroupBox.Controls.Add(this.HeightValue);
            this.RegionGroupBox.Controls.Add(this.WidthValue);
            this.RegionGroupBox.Controls.Add(this.YValue);
            this.RegionGroupBox.Controls.Add(this.XValue);
            this.RegionGroupBox.Controls.Add(this.defaultLink);
            this.RegionGroupBox.Controls.Add(this.label7);
            this.RegionGroupBox.Controls.Add(this.HeightLabel);
            this.RegionGroupBox.Controls.Add(this.WidthLabel);
            this.RegionGroupBox.Controls.Add(this.YLabel);
            this.RegionGroupBox.Controls.Add(this.XLabel);
            this.RegionGroupBox.Controls.Add(this.boundsLbl);
            this.RegionGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RegionGroupBox.Location = new System.Drawing.Point(13, 106);
            this.RegionGroupBox.Name = "RegionGroupBox";
            this.RegionGroupBox.Size = new System.Drawing.Size(244, 135);
            this.RegionGroupBox.TabIndex = 1;
            this.RegionGroupBox.TabStop = false;
            this.RegionGroupBox.Text = "區域大小";
            // 
            // HeightValue
            // 
            this.HeightValue.Increment = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.HeightValue.Location = new System.Drawing.Point(151, 65);
            this.HeightValue.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.HeightValue.Name = "HeightValue";
            this.HeightValue.Size = new System.Drawing.Size(63, 22);
            this.HeightValue.TabIndex = 15;
            this.HeightValue.Value = new decimal(new int[] {
            48,
            0,
            0,
            0});
            // 
            // WidthValue
            // 
            this.WidthValue.Increment = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.WidthValue.Location = new System.Drawing.Point(151, 38);
            this.WidthValue.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.WidthValue.Name = "WidthValue";
            this.WidthValue.Size = new System.Drawing.Size(63, 22);
            this.WidthValue.TabIndex = 14;
            this.WidthValue.Value = new decimal(new int[] {
            48,
            0,
            0,
            0});
            // 
            // YValue
            // 
            this.YValue.Location = new System.Drawing.Point(37, 65);
            this.YValue.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.YValue.Name = "YValue";
            this.YValue.Size = new System.Drawing.Size(63, 22);
            this.YValue.TabIndex = 13;
            this.YValue.Value = new decimal(new int[] {
            48,
            0,
            0,
            0});
            // 
            // XValue
            // 
            this.XValue.Location = new System.Drawing.Point(37, 38);
            this.XValue.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.XValue.Name = "XValue";
            this.XValue.Size = new System.Drawing.Size(63, 22);
            this.XValue.TabIndex = 12;
            this.XValue.Value = new decimal(new int[] {
            48,
            0,
            0,
            0});
            // 
            // defaultLink
            // 
            this.defaultLink.AutoSize = true;
            this.defaultLink.LinkColor = System.Drawing.Color.DeepSkyBlue;
            this.defaultLink.Location = new System.Drawing.Point(16, 115);
            this.defaultLink.Name = "defaultLink";
            this.defaultLink.Size = new System.Drawing.Size(101, 12);
            this.defaultLink.TabIndex = 7;
            this.defaultLink.TabStop = true;
            this.defaultLink.Text = "使用專案預設寬高";
            this.defaultLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.defaultLink_LinkClicked);
            // 
            // label7
            // 
            this.label7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label7.Location = new System.Drawing.Point(13, 103);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(232, 1);
            this.label7.TabIndex = 6;
            // 
            // HeightLabel
            // 
            this.HeightLabel.AutoSize = true;
            this.HeightLabel.Location = new System.Drawing.Point(113, 68);
            this.HeightLabel.Name = "HeightLabel";
            this.HeightLabel.Size = new System.Drawing.Size(32, 12);
            this.HeightLabel.TabIndex = 5;
            this.HeightLabel.Text = "高度:";
            // 
            // WidthLabel
            // 
            this.WidthLabel.AutoSize = true;
            this.WidthLabel.Location = new System.Drawing.Point(113, 42);
            this.WidthLabel.Name = "WidthLabel";
            this.WidthLabel.Size = new System.Drawing.Size(32, 12);
            this.WidthLabel.TabIndex = 4;
            this.WidthLabel.Text = "寬度:";
            // 
            // YLabel
            // 
            this.YLabel.AutoSize = true;
            this.YLabel.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.YLabel.Location = new System.Drawing.Point(16, 65);
            this.YLabel.Name = "YLabel";
            this.YLabel.Size = new System.Drawing.Size(18, 18);
            this.YLabel.TabIndex = 3;
            this.YLabel.Text = "Y:";
            // 
            // XLabel
            // 
            this.XLabel.AutoSize = true;
            this.XLabel.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.XLabel.Location = new System.Drawing.Point(15, 39);
            this.XLabel.Name = "XLabel";
            this.XLabel.Size = new System.Drawing.Size(20, 18);
            this.XLabel.TabIndex = 2;
            this.XLabel.Text = "X:";
            // 
            // boundsLbl
            // 
            this.boundsLbl.AutoSize = true;
            this.boundsLbl.ForeColor = System.Drawing.Color.DarkCyan;
            this.boundsLbl.Location = new System.Drawing.Point(15, 18);
            this.boundsLbl.Name = "boundsLbl";
            this.boundsLbl.Size = new System.Drawing.Size(125, 12);
            this.boundsLbl.TabIndex = 1;
            this.boundsLbl.Text = "錄影區域的最大範圍為";
            // 
            // FrmRecRegionSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(270, 286);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRecRegionSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "錄影範圍設定";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmRecRegionSetting_FormClosing);
            this.Shown += new System.EventHandler(this.FrmRecRegionSetting_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ModeGroupBox.ResumeLayout(false);
            this.ModeGroupBox.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.RegionGroupBox.ResumeLayout(false);
            this.RegionGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HeightValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WidthValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.YValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.XValue)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox ModeGroupBox;
        private System.Windows.Forms.RadioButton windowRadio;
        private System.Windows.Forms.RadioButton regionRadio;
        private System.Windows.Forms.RadioButton fullScreenRadio;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.GroupBox RegionGroupBox;
        private System.Windows.Forms.Label HeightLabel;
        private System.Windows.Forms.Label WidthLabel;
        private System.Windows.Forms.Label YLabel;
        private System.Windows.Forms.Label XLabel;
        private System.Windows.Forms.Label boundsLbl;
        private System.Windows.Forms.LinkLabel defaultLink;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown HeightValue;
        private System.Windows.Forms.NumericUpDown WidthValue;
        private System.Windows.Forms.NumericUpDown YValue;
        private System.Windows.Forms.NumericUpDown XValue;
    }
}
