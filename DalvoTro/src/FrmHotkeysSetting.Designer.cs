using System;
namespace DalvoTro {
    partial class FrmHotkeysSetting {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼
        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法中的內容。
        /// </summary>
        private void InitializeComponent() {
            this.fullScreenCaptureLbl = new System.Windows.Forms.Label();
            this.screenCaptureGroupBox = new System.Windows.Forms.GroupBox();
            this.repeatConflict = new System.Windows.Forms.Label();
            this.fixRegionConflict = new System.Windows.Forms.Label();
            this.regionConflict = new System.Windows.Forms.Label();
            this.windowConflict = new System.Windows.Forms.Label();
            this.fullScreenConflict = new System.Windows.Forms.Label();
            this.repeatLastScreenCaptureKey = new System.Windows.Forms.ComboBox();
            this.repeatLastScreenCaptureShift = new System.Windows.Forms.CheckBox();
            this.repeatLastScreenCaptureAlt = new System.Windows.Forms.CheckBox();
            this.repeatLastScreenCaptureCtrl = new System.Windows.Forms.CheckBox();
            this.repeatLastScreenCaptureLbl = new System.Windows.Forms.Label();
            this.fixedRegionScreenCaptureKey = new System.Windows.Forms.ComboBox();
            this.fixedRegionScreenCaptureShift = new System.Windows.Forms.CheckBox();
            this.fixedRegionScreenCaptureAlt = new System.Windows.Forms.CheckBox();
            this.fixedRegionScreenCaptureCtrl = new System.Windows.Forms.CheckBox();
            this.fixedRegionScreenCaptureLbl = new System.Windows.Forms.Label();
            this.regionScreenCaptureKey = new System.Windows.Forms.ComboBox();
            this.regionScreenCaptureShift = new System.Windows.Forms.CheckBox();
            this.regionScreenCaptureAlt = new System.Windows.Forms.CheckBox();
            this.regionScreenCaptureCtrl = new System.Windows.Forms.CheckBox();
            this.regionScreenCaptureLbl = new System.Windows.Forms.Label();
            this.windowScreenCaptureKey = new System.Windows.Forms.ComboBox();
            this.windowScreenCaptureShift = new System.Windows.Forms.CheckBox();
            this.windowScreenCaptureAlt = new System.Windows.Forms.CheckBox();
            this.windowScreenCaptureCtrl = new System.Windows.Forms.CheckBox();
            this.windowScreenCaptureLbl = new System.Windows.Forms.Label();
            this.fullScreenCaptureKey = new System.Windows.Forms.ComboBox();
            this.fullScreenCaptureShift = new System.Windows.Forms.CheckBox();
            this.fullScreenCaptureAlt = new System.Windows.Forms.CheckBox();
            this.fullScreenCaptureCtrl = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.RecordingGroupBox = new System.Windows.Forms.GroupBox();
            this.DalvoTroStartStopLbl = new System.Windows.Forms.Label();
            this.DalvoTroStartStopConflict = new System.Windows.Forms.Label();
            this.splitRecordLbl = new System.Windows.Forms.Label();
            this.splitRecordConflict = new System.Windows.Forms.Label();
            this.splitRecordKey = new System.Windows.Forms.ComboBox();
            this.splitRecordShift = new System.Windows.Forms.CheckBox();
            this.splitRecordAlt = new System.Windows.Forms.CheckBox();
            this.splitRecordCtrl = new System.Windows.Forms.CheckBox();
            this.DalvoTroStartStopKey = new System.Windows.Forms.ComboBox();
            this.DalvoTroStartStopShift = new System.Windows.Forms.CheckBox();
            this.DalvoTroStartStopAlt = new System.Windows.Forms.CheckBox();
            this.DalvoTroStartStopCtrl = new System.Windows.Forms.CheckBox();
            this.BtnOk = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.ChkEnableHotkeys = new System.Windows.Forms.CheckBox();
            this.screenCaptureGroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.RecordingGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // fullScreenCaptureLbl
            // 
            this.fullScreenCaptureLbl.AutoSize = true;
            this.fullScreenCaptureLbl.Location = new System.Drawing.Point(16, 27);
            this.fullScreenCaptureLbl.Name = "fullScreenCaptureLbl";
            this.fullScreenCaptureLbl.Size = new System.Drawing.Size(47, 17);
            this.fullScreenCaptureLbl.TabIndex = 0;
            this.fullScreenCaptureLbl.Tag = "";
            this.fullScreenCaptureLbl.Text = "全螢幕";
            // 
            // screenCaptureGroupBox
            // 
            this.screenCaptureGroupBox.Controls.Add(this.repeatConflict);
            this.screenCaptureGroupBox.Controls.Add(this.fixRegionConflict);
            this.screenCaptureGroupBox.Controls.Add(this.regionConflict);
            this.screenCaptureGroupBox.Controls.Add(this.windowConflict);
            this.screenCaptureGroupBox.Controls.Add(this.fullScreenConflict);
            this.screenCaptureGroupBox.Controls.Add(this.repeatLastScreenCaptureKey);
            this.screenCaptureGroupBox.Controls.Add(this.repeatLastScreenCaptureShift);
            this.screenCaptureGroupBox.Controls.Add(this.repeatLastScreenCaptureAlt);
            this.screenCaptureGroupBox.Controls.Add(this.repeatLastScreenCaptureCtrl);
            this.screenCaptureGroupBox.Controls.Add(this.repeatLastScreenCaptureLbl);
            this.screenCaptureGroupBox.Controls.Add(this.fixedRegionScreenCaptureKey);
            this.screenCaptureGroupBox.Controls.Add(this.fixedRegionScreenCaptureShift);
            this.screenCaptureGroupBox.Controls.Add(this.fixedRegionScreenCaptureAlt);
            this.screenCaptureGroupBox.Controls.Add(this.fixedRegionScreenCaptureCtrl);
            this.screenCaptureGroupBox.Controls.Add(this.fixedRegionScreenCaptureLbl);
            this.screenCaptureGroupBox.Controls.Add(this.regionScreenCaptureKey);
            this.screenCaptureGroupBox.Controls.Add(this.regionScreenCaptureShift);
            this.screenCaptureGroupBox.Controls.Add(this.regionScreenCaptureAlt);
            this.screenCaptureGroupBox.Controls.Add(this.regionScreenCaptureCtrl);
            this.screenCaptureGroupBox.Controls.Add(this.regionScreenCaptureLbl);
            this.screenCaptureGroupBox.Controls.Add(this.windowScreenCaptureKey);
            this.screenCaptureGroupBox.Controls.Add(this.windowScreenCaptureShift);
            this.screenCaptureGroupBox.Controls.Add(this.windowScreenCaptureAlt);
            this.screenCaptureGroupBox.Controls.Add(this.windowScreenCaptureCtrl);
            this.screenCaptureGroupBox.Controls.Add(this.windowScreenCaptureLbl);
            this.screenCaptureGroupBox.Controls.Add(this.fullScreenCaptureKey);
            this.screenCaptureGroupBox.Controls.Add(this.fullScreenCaptureShift);
            this.screenCaptureGroupBox.Controls.Add(this.fullScreenCaptureAlt);
            this.screenCaptureGroupBox.Controls.Add(this.fullScreenCaptureCtrl);
            this.screenCaptureGroupBox.Controls.Add(this.fullScreenCaptureLbl);
            this.screenCaptureGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.screenCaptureGroupBox.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.screenCaptureGroupBox.Location = new System.Drawing.Point(10, 3);
            this.screenCaptureGroupBox.Margin = new System.Windows.Forms.Padding(10, 3, 10, 5);
            this.screenCaptureGroupBox.Name = "screenCaptureGroupBox";
            this.screenCaptureGroupBox.Size = new System.Drawing.Size(559, 179);
            this.screenCaptureGroupBox.TabIndex = 6;
            this.screenCaptureGroupBox.TabStop = false;
            this.screenCaptureGroupBox.Text = "螢幕擷取";
            // 
            // repeatConflict
            // 
            this.repeatConflict.AutoSize = true;
            this.repeatConflict.ForeColor = System.Drawing.Color.Red;
            this.repeatConflict.Location = new System.Drawing.Point(195, 152);
            this.repeatConflict.Name = "repeatConflict";
            this.repeatConflict.Size = new System.Drawing.Size(47, 17);
            this.repeatConflict.TabIndex = 29;
            this.repeatConflict.Text = "有衝突";
            this.repeatConflict.Visible = false;
            // 
            // fixRegionConflict
            // 
            this.fixRegionConflict.AutoSize = true;
            this.fixRegionConflict.ForeColor = System.Drawing.Color.Red;
            this.fixRegionConflict.Location = new System.Drawing.Point(195, 121);
            this.fixRegionConflict.Name = "fixRegionConflict";
            this.fixRegionConflict.Size = new System.Drawing.Size(47, 17);
            this.fixRegionConflict.TabIndex = 28;
            this.fixRegionConflict.Text = "有衝突";
            this.fixRegionConflict.Visible = false;
            // 
            // regionConflict
            // 
            this.regionConflict.AutoSize = true;
            this.regionConflict.ForeColor = System.Drawing.Color.Red;
            this.regionConflict.Location = new System.Drawing.Point(195, 90);
            this.regionConflict.Name = "regionConflict";
            this.regionConflict.Size = new System.Drawing.Size(47, 17);
            this.regionConflict.TabIndex = 27;
            this.regionConflict.Text = "有衝突";
            this.regionConflict.Visible = false;
            // 
            // windowConflict
            // 
            this.windowConflict.AutoSize = true;
            this.windowConflict.ForeColor = System.Drawing.Color.Red;
            this.windowConflict.Location = new System.Drawing.Point(195, 58);
            this.windowConflict.Name = "windowConflict";
            this.windowConflict.Size = new System.Drawing.Size(47, 17);
            this.windowConflict.TabIndex = 26;
            this.windowConflict.Text = "有衝突";
            this.windowConflict.Visible = false;
            // 
            // fullScreenConflict
            // 
            this.fullScreenConflict.AutoSize = true;
            this.fullScreenConflict.ForeColor = System.Drawing.Color.Red;
            this.fullScreenConflict.Location = new System.Drawing.Point(195, 27);
            this.fullScreenConflict.Name = "fullScreenConflict";
            this.fullScreenConflict.Size = new System.Drawing.Size(47, 17);
            this.fullScreenConflict.TabIndex = 25;
            this.fullScreenConflict.Text = "有衝突";
            this.fullScreenConflict.Visible = false;
            // 
            // repeatLastScreenCaptureKey
            // 
            this.repeatLastScreenCaptureKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.repeatLastScreenCaptureKey.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.repeatLastScreenCaptureKey.FormattingEnabled = true;
            this.repeatLastScreenCaptureKey.Location = new System.Drawing.Point(429, 148);
            this.repeatLastScreenCaptureKey.Name = "repeatLastScreenCaptureKey";
            this.repeatLastScreenCaptureKey.Size = new System.Drawing.Size(121, 25);
            this.repeatLastScreenCaptureKey.TabIndex = 24;
            // 
            // repeatLastScreenCaptureShift
            // 
            this.repeatLastScreenCaptureShift.AutoSize = true;
            this.repeatLastScreenCaptureShift.Location = new System.Drawing.Point(367, 151);
            this.repeatLastScreenCaptureShift.Name = "repeatLastScreenCaptureShift";
            this.repeatLastScreenCaptureShift.Size = new System.Drawing.Size(57, 21);
            this.repeatLastScreenCaptureShift.TabIndex = 23;
            this.repeatLastScreenCaptureShift.Text = "Shift";
            this.repeatLastScreenCaptureShift.UseVisualStyleBackColor = true;
            // 
            // repeatLastScreenCaptureAlt
            // 
            this.repeatLastScreenCaptureAlt.AutoSize = true;
            this.repeatLastScreenCaptureAlt.Location = new System.Drawing.Point(312, 151);
            this.repeatLastScreenCaptureAlt.Name = "repeatLastScreenCaptureAlt";
            this.repeatLastScreenCaptureAlt.Size = new System.Drawing.Size(45, 21);
            this.repeatLastScreenCaptureAlt.TabIndex = 22;
            this.repeatLastScreenCaptureAlt.Text = "Alt";
            this.repeatLastScreenCaptureAlt.UseVisualStyleBackColor = true;
            // 
            // repeatLastScreenCaptureCtrl
            // 
            this.repeatLastScreenCaptureCtrl.AutoSize = true;
            this.repeatLastScreenCaptureCtrl.Location = new System.Drawing.Point(248, 151);
            this.repeatLastScreenCaptureCtrl.Name = "repeatLastScreenCaptureCtrl";
            this.repeatLastScreenCaptureCtrl.Size = new System.Drawing.Size(50, 21);
            this.repeatLastScreenCaptureCtrl.TabIndex = 21;
            this.repeatLastScreenCaptureCtrl.Text = "Ctrl";
            this.repeatLastScreenCaptureCtrl.UseVisualStyleBackColor = true;
            // 
            // repeatLastScreenCaptureLbl
            // 
            this.repeatLastScreenCaptureLbl.AutoSize = true;
            this.repeatLastScreenCaptureLbl.Location = new System.Drawing.Point(16, 151);
            this.repeatLastScreenCaptureLbl.Name = "repeatLastScreenCaptureLbl";
            this.repeatLastScreenCaptureLbl.Size = new System.Drawing.Size(86, 17);
            this.repeatLastScreenCaptureLbl.TabIndex = 20;
            this.repeatLastScreenCaptureLbl.Tag = "";
            this.repeatLastScreenCaptureLbl.Text = "重複上次擷取";
            // 
            // fixedRegionScreenCaptureKey
            // 
            this.fixedRegionScreenCaptureKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fixedRegionScreenCaptureKey.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.fixedRegionScreenCaptureKey.FormattingEnabled = true;
            this.fixedRegionScreenCaptureKey.Location = new System.Drawing.Point(429, 117);
            this.fixedRegionScreenCaptureKey.Name = "fixedRegionScreenCaptureKey";
            this.fixedRegionScreenCaptureKey.Size = new System.Drawing.Size(121, 25);
            this.fixedRegionScreenCaptureKey.TabIndex = 19;
            // 
            // fixedRegionScreenCaptureShift
            // 
            this.fixedRegionScreenCaptureShift.AutoSize = true;
            this.fixedRegionScreenCaptureShift.Location = new System.Drawing.Point(367, 120);
            this.fixedRegionScreenCaptureShift.Name = "fixedRegionScreenCaptureShift";
            this.fixedRegionScreenCaptureShift.Size = new System.Drawing.Size(57, 21);
            this.fixedRegionScreenCaptureShift.TabIndex = 18;
            this.fixedRegionScreenCaptureShift.Text = "Shift";
            this.fixedRegionScreenCaptureShift.UseVisualStyleBackColor = true;
            // 
            // fixedRegionScreenCaptureAlt
            // 
            this.fixedRegionScreenCaptureAlt.AutoSize = true;
            this.fixedRegionScreenCaptureAlt.Location = new System.Drawing.Point(312, 120);
            this.fixedRegionScreenCaptureAlt.Name = "fixedRegionScreenCaptureAlt";
            this.fixedRegionScreenCaptureAlt.Size = new System.Drawing.Size(45, 21);
            this.fixedRegionScreenCaptureAlt.TabIndex = 17;
            this.fixedRegionScreenCaptureAlt.Text = "Alt";
            this.fixedRegionScreenCaptureAlt.UseVisualStyleBackColor = true;
            // 
            // fixedRegionScreenCaptureCtrl
            // 
            this.fixedRegionScreenCaptureCtrl.AutoSize = true;
            this.fixedRegionScreenCaptureCtrl.Location = new System.Drawing.Point(248, 120);
            this.fixedRegionScreenCaptureCtrl.Name = "fixedRegionScreenCaptureCtrl";
            this.fixedRegionScreenCaptureCtrl.Size = new System.Drawing.Size(50, 21);
            this.fixedRegionScreenCaptureCtrl.TabIndex = 16;
            this.fixedRegionScreenCaptureCtrl.Text = "Ctrl";
            this.fixedRegionScreenCaptureCtrl.UseVisualStyleBackColor = true;
            // 
            // fixedRegionScreenCaptureLbl
            // 
            this.fixedRegionScreenCaptureLbl.AutoSize = true;
            this.fixedRegionScreenCaptureLbl.Location = new System.Drawing.Point(16, 120);
            this.fixedRegionScreenCaptureLbl.Name = "fixedRegionScreenCaptureLbl";
            this.fixedRegionScreenCaptureLbl.Size = new System.Drawing.Size(86, 17);
            this.fixedRegionScreenCaptureLbl.TabIndex = 15;
            this.fixedRegionScreenCaptureLbl.Tag = "";
            this.fixedRegionScreenCaptureLbl.Text = "固定大小區域";
            // 
            // regionScreenCaptureKey
            // 
            this.regionScreenCaptureKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.regionScreenCaptureKey.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.regionScreenCaptureKey.FormattingEnabled = true;
            this.regionScreenCaptureKey.Location = new System.Drawing.Point(429, 86);
            this.regionScreenCaptureKey.Name = "regionScreenCaptureKey";
            this.regionScreenCaptureKey.Size = new System.Drawing.Size(121, 25);
            this.regionScreenCaptureKey.TabIndex = 14;
            // 
            // regionScreenCaptureShift
            // 
            this.regionScreenCaptureShift.AutoSize = true;
            this.regionScreenCaptureShift.Location = new System.Drawing.Point(367, 89);
            this.regionScreenCaptureShift.Name = "regionScreenCaptureShift";
            this.regionScreenCaptureShift.Size = new System.Drawing.Size(57, 21);
            this.regionScreenCaptureShift.TabIndex = 13;
            this.regionScreenCaptureShift.Text = "Shift";
            this.regionScreenCaptureShift.UseVisualStyleBackColor = true;
            // 
            // regionScreenCaptureAlt
            // 
            this.regionScreenCaptureAlt.AutoSize = true;
            this.regionScreenCaptureAlt.Location = new System.Drawing.Point(312, 89);
            this.regionScreenCaptureAlt.Name = "regionScreenCaptureAlt";
            this.regionScreenCaptureAlt.Size = new System.Drawing.Size(45, 21);
            this.regionScreenCaptureAlt.TabIndex = 12;
            this.regionScreenCaptureAlt.Text = "Alt";
            this.regionScreenCaptureAlt.UseVisualStyleBackColor = true;
            // 
            // regionScreenCaptureCtrl
            // 
            this.regionScreenCaptureCtrl.AutoSize = true;
            this.regionScreenCaptureCtrl.Location = new System.Drawing.Point(248, 89);
            this.regionScreenCaptureCtrl.Name = "regionScreenCaptureCtrl";
            this.regionScreenCaptureCtrl.Size = new System.Drawing.Size(50, 21);
            this.regionScreenCaptureCtrl.TabIndex = 11;
            this.regionScreenCaptureCtrl.Text = "Ctrl";
            this.regionScreenCaptureCtrl.UseVisualStyleBackColor = true;
            // 
            // regionScreenCaptureLbl
            // 
            this.regionScreenCaptureLbl.AutoSize = true;
            this.regionScreenCaptureLbl.Location = new System.Drawing.Point(16, 89);
            this.regionScreenCaptureLbl.Name = "regionScreenCaptureLbl";
            this.regionScreenCaptureLbl.Size = new System.Drawing.Size(60, 17);
            this.regionScreenCaptureLbl.TabIndex = 10;
            this.regionScreenCaptureLbl.Tag = "";
            this.regionScreenCaptureLbl.Text = "矩形區域";
            // 
            // windowScreenCaptureKey
            // 
            this.windowScreenCaptureKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.windowScreenCaptureKey.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.windowScreenCaptureKey.FormattingEnabled = true;
            this.windowScreenCaptureKey.Location = new System.Drawing.Point(429, 55);
            this.windowScreenCaptureKey.Name = "windowScreenCaptureKey";
            this.windowScreenCaptureKey.Size = new System.Drawing.Size(121, 25);
            this.windowScreenCaptureKey.TabIndex = 9;
            // 
            // windowScreenCaptureShift
            // 
            this.windowScreenCaptureShift.AutoSize = true;
            this.windowScreenCaptureShift.Location = new System.Drawing.Point(367, 58);
            this.windowScreenCaptureShift.Name = "windowScreenCaptureShift";
            this.windowScreenCaptureShift.Size = new System.Drawing.Size(57, 21);
            this.windowScreenCaptureShift.TabIndex = 8;
            this.windowScreenCaptureShift.Text = "Shift";
            this.windowScreenCaptureShift.UseVisualStyleBackColor = true;
            // 
            // windowScreenCaptureAlt
            // 
            this.windowScreenCaptureAlt.AutoSize = true;
            this.windowScreenCaptureAlt.Location = new System.Drawing.Point(312, 58);
            this.windowScreenCaptureAlt.Name = "windowScreenCaptureAlt";
            this.windowScreenCaptureAlt.Size = new System.Drawing.Size(45, 21);
            this.windowScreenCaptureAlt.TabIndex = 7;
            this.windowScreenCaptureAlt.Text = "Alt";
            this.windowScreenCaptureAlt.UseVisualStyleBackColor = true;
            // 
            // windowScreenCaptureCtrl
            // 
            this.windowScreenCaptureCtrl.AutoSize = true;
            this.windowScreenCaptureCtrl.Location = new System.Drawing.Point(248, 58);
            this.windowScreenCaptureCtrl.Name = "windowScreenCaptureCtrl";
            this.windowScreenCaptureCtrl.Size = new System.Drawing.Size(50, 21);
            this.windowScreenCaptureCtrl.TabIndex = 6;
            this.windowScreenCaptureCtrl.Text = "Ctrl";
            this.windowScreenCaptureCtrl.UseVisualStyleBackColor = true;
            // 
            // windowScreenCaptureLbl
            // 
            this.windowScreenCaptureLbl.AutoSize = true;
            this.windowScreenCaptureLbl.Location = new System.Drawing.Point(16, 58);
            this.windowScreenCaptureLbl.Name = "windowScreenCaptureLbl";
            this.windowScreenCaptureLbl.Size = new System.Drawing.Size(34, 17);
            this.windowScreenCaptureLbl.TabIndex = 5;
            this.windowScreenCaptureLbl.Tag = "";
            this.windowScreenCaptureLbl.Text = "視窗";
            // 
            // fullScreenCaptureKey
            // 
            this.fullScreenCaptureKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fullScreenCaptureKey.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.fullScreenCaptureKey.FormattingEnabled = true;
            this.fullScreenCaptureKey.Location = new System.Drawing.Point(429, 24);
            this.fullScreenCaptureKey.Name = "fullScreenCaptureKey";
            this.fullScreenCaptureKey.Size = new System.Drawing.Size(121, 25);
            this.fullScreenCaptureKey.TabIndex = 4;
            // 
            // fullScreenCaptureShift
            // 
            this.fullScreenCaptureShift.AutoSize = true;
            this.fullScreenCaptureShift.Location = new System.Drawing.Point(367, 27);
            this.fullScreenCaptureShift.Name = "fullScreenCaptureShift";
            this.fullScreenCaptureShift.Size = new System.Drawing.Size(57, 21);
            this.fullScreenCaptureShift.TabIndex = 3;
            this.fullScreenCaptureShift.Text = "Shift";
            this.fullScreenCaptureShift.UseVisualStyleBackColor = true;
            // 
            // fullScreenCaptureAlt
            // 
            this.fullScreenCaptureAlt.AutoSize = true;
            this.fullScreenCaptureAlt.Location = new System.Drawing.Point(312, 27);
            this.fullScreenCaptureAlt.Name = "fullScreenCaptureAlt";
            this.fullScreenCaptureAlt.Size = new System.Drawing.Size(45, 21);
            this.fullScreenCaptureAlt.TabIndex = 2;
            this.fullScreenCaptureAlt.Text = "Alt";
            this.fullScreenCaptureAlt.UseVisualStyleBackColor = true;
            // 
            // fullScreenCaptureCtrl
            // 
            this.fullScreenCaptureCtrl.AutoSize = true;
            this.fullScreenCaptureCtrl.Location = new System.Drawing.Point(248, 27);
            this.fullScreenCaptureCtrl.Name = "fullScreenCaptureCtrl";
            this.fullScreenCaptureCtrl.Size = new System.Drawing.Size(50, 21);
            this.fullScreenCaptureCtrl.TabIndex = 1;
            this.fullScreenCaptureCtrl.Text = "Ctrl";
            this.fullScreenCaptureCtrl.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.screenCaptureGroupBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.RecordingGroupBox, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 187F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(579, 283);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // RecordingGroupBox
            // 
            this.RecordingGroupBox.Controls.Add(this.splitRecordKey);
            this.RecordingGroupBox.Controls.Add(this.splitRecordConflict);
            this.RecordingGroupBox.Controls.Add(this.splitRecordShift);
            this.RecordingGroupBox.Controls.Add(this.splitRecordLbl);
            this.RecordingGroupBox.Controls.Add(this.splitRecordAlt);
            this.RecordingGroupBox.Controls.Add(this.DalvoTroStartStopConflict);
            this.RecordingGroupBox.Controls.Add(this.splitRecordCtrl);
            this.RecordingGroupBox.Controls.Add(this.DalvoTroStartStopLbl);
            this.RecordingGroupBox.Controls.Add(this.DalvoTroStartStopKey);
            this.RecordingGroupBox.Controls.Add(this.DalvoTroStartStopCtrl);
            this.RecordingGroupBox.Controls.Add(this.DalvoTroStartStopShift);
            this.RecordingGroupBox.Controls.Add(this.DalvoTroStartStopAlt);
            this.RecordingGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RecordingGroupBox.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Bold);
            this.RecordingGroupBox.Location = new System.Drawing.Point(10, 190);
            this.RecordingGroupBox.Margin = new System.Windows.Forms.Padding(10, 3, 10, 5);
            this.RecordingGroupBox.Name = "RecordingGroupbox";
            this.RecordingGroupBox.Size = new System.Drawing.Size(559, 88);
            this.RecordingGroupBox.TabIndex = 7;
            this.RecordingGroupBox.TabStop = false;
            this.RecordingGroupBox.Text = "螢幕錄影";
            // 
            // DalvoTroStartStopLbl
            // 
            this.DalvoTroStartStopLbl.AutoSize = true;
            this.DalvoTroStartStopLbl.Location = new System.Drawing.Point(16, 27);
            this.DalvoTroStartStopLbl.Name = "DalvoTroStartStopLbl";
            this.DalvoTroStartStopLbl.Size = new System.Drawing.Size(98, 17);
            this.DalvoTroStartStopLbl.TabIndex = 30;
            this.DalvoTroStartStopLbl.Tag = "";
            this.DalvoTroStartStopLbl.Text = "開始 / 結束錄影";
            // 
            // DalvoTroStartStopConflict
            // 
            this.DalvoTroStartStopConflict.AutoSize = true;
            this.DalvoTroStartStopConflict.ForeColor = System.Drawing.Color.Red;
            this.DalvoTroStartStopConflict.Location = new System.Drawing.Point(195, 27);
            this.DalvoTroStartStopConflict.Name = "DalvoTroStartStopConflict";
            this.DalvoTroStartStopConflict.Size = new System.Drawing.Size(47, 17);
            this.DalvoTroStartStopConflict.TabIndex = 30;
            this.DalvoTroStartStopConflict.Text = "有衝突";
            this.DalvoTroStartStopConflict.Visible = false;
            // 
            // splitRecordLbl
            // 
            this.splitRecordLbl.AutoSize = true;
            this.splitRecordLbl.Location = new System.Drawing.Point(16, 58);
            this.splitRecordLbl.Name = "splitRecordLbl";
            this.splitRecordLbl.Size = new System.Drawing.Size(34, 17);
            this.splitRecordLbl.TabIndex = 30;
            this.splitRecordLbl.Tag = "";
            this.splitRecordLbl.Text = "分段";
            // 
            // splitRecordConflict
            // 
            this.splitRecordConflict.AutoSize = true;
            this.splitRecordConflict.ForeColor = System.Drawing.Color.Red;
            this.splitRecordConflict.Location = new System.Drawing.Point(195, 58);
            this.splitRecordConflict.Name = "splitRecordConflict";
            this.splitRecordConflict.Size = new System.Drawing.Size(47, 17);
            this.splitRecordConflict.TabIndex = 31;
            this.splitRecordConflict.Text = "有衝突";
            this.splitRecordConflict.Visible = false;
            // 
            // splitRecordKey
            // 
            this.splitRecordKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.splitRecordKey.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.splitRecordKey.FormattingEnabled = true;
            this.splitRecordKey.Location = new System.Drawing.Point(429, 54);
            this.splitRecordKey.Name = "splitRecordKey";
            this.splitRecordKey.Size = new System.Drawing.Size(121, 25);
            this.splitRecordKey.TabIndex = 37;
            // 
            // splitRecordShift
            // 
            this.splitRecordShift.AutoSize = true;
            this.splitRecordShift.Location = new System.Drawing.Point(367, 57);
            this.splitRecordShift.Name = "splitRecordShift";
            this.splitRecordShift.Size = new System.Drawing.Size(57, 21);
            this.splitRecordShift.TabIndex = 36;
            this.splitRecordShift.Text = "Shift";
            this.splitRecordShift.UseVisualStyleBackColor = true;
            // 
            // splitRecordAlt
            // 
            this.splitRecordAlt.AutoSize = true;
            this.splitRecordAlt.Location = new System.Drawing.Point(312, 57);
            this.splitRecordAlt.Name = "splitRecordAlt";
            this.splitRecordAlt.Size = new System.Drawing.Size(45, 21);
            this.splitRecordAlt.TabIndex = 35;
            this.splitRecordAlt.Text = "Alt";
            this.splitRecordAlt.UseVisualStyleBackColor = true;
            // 
            // splitRecordCtrl
            // 
            this.splitRecordCtrl.AutoSize = true;
            this.splitRecordCtrl.Location = new System.Drawing.Point(248, 57);
            this.splitRecordCtrl.Name = "splitRecordCtrl";
            this.splitRecordCtrl.Size = new System.Drawing.Size(50, 21);
            this.splitRecordCtrl.TabIndex = 34;
            this.splitRecordCtrl.Text = "Ctrl";
            this.splitRecordCtrl.UseVisualStyleBackColor = true;
            // 
            // DalvoTroStartStopKey
            // 
            this.DalvoTroStartStopKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DalvoTroStartStopKey.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.DalvoTroStartStopKey.FormattingEnabled = true;
            this.DalvoTroStartStopKey.Location = new System.Drawing.Point(429, 23);
            this.DalvoTroStartStopKey.Name = "DalvoTroStartStopKey";
            this.DalvoTroStartStopKey.Size = new System.Drawing.Size(121, 25);
            this.DalvoTroStartStopKey.TabIndex = 33;
            // 
            // DalvoTroStartStopShift
            // 
            this.DalvoTroStartStopShift.AutoSize = true;
            this.DalvoTroStartStopShift.Location = new System.Drawing.Point(367, 26);
            this.DalvoTroStartStopShift.Name = "DalvoTroStartStopShift";
            this.DalvoTroStartStopShift.Size = new System.Drawing.Size(57, 21);
            this.DalvoTroStartStopShift.TabIndex = 32;
            this.DalvoTroStartStopShift.Text = "Shift";
            this.DalvoTroStartStopShift.UseVisualStyleBackColor = true;
            // 
            // DalvoTroStartStopAlt
            // 
            this.DalvoTroStartStopAlt.AutoSize = true;
            this.DalvoTroStartStopAlt.Location = new System.Drawing.Point(312, 26);
            this.DalvoTroStartStopAlt.Name = "DalvoTroStartStopAlt";
            this.DalvoTroStartStopAlt.Size = new System.Drawing.Size(45, 21);
            this.DalvoTroStartStopAlt.TabIndex = 31;
            this.DalvoTroStartStopAlt.Text = "Alt";
            this.DalvoTroStartStopAlt.UseVisualStyleBackColor = true;
            // 
            // DalvoTroStartStopCtrl
            // 
            this.DalvoTroStartStopCtrl.AutoSize = true;
            this.DalvoTroStartStopCtrl.Location = new System.Drawing.Point(248, 26);
            this.DalvoTroStartStopCtrl.Name = "DalvoTroStartStopCtrl";
            this.DalvoTroStartStopCtrl.Size = new System.Drawing.Size(50, 21);
            this.DalvoTroStartStopCtrl.TabIndex = 30;
            this.DalvoTroStartStopCtrl.Text = "Ctrl";
            this.DalvoTroStartStopCtrl.UseVisualStyleBackColor = true;
            // 
            // BtnOk
            // 
            this.BtnOk.Location = new System.Drawing.Point(413, 289);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 8;
            this.BtnOk.Text = "確定";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Location = new System.Drawing.Point(494, 289);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 9;
            this.BtnCancel.Text = "取消";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // ChkEnableHotkeys
            // 
            this.ChkEnableHotkeys.AutoSize = true;
            this.ChkEnableHotkeys.Location = new System.Drawing.Point(12, 293);
            this.ChkEnableHotkeys.Name = "ChkEnableHotkeys";
            this.ChkEnableHotkeys.Size = new System.Drawing.Size(97, 16);
            this.ChkEnableHotkeys.TabIndex = 10;
            this.ChkEnableHotkeys.Text = "Enable Hotkeys";
            this.ChkEnableHotkeys.UseVisualStyleBackColor = true;
            // 
            // FrmHotkeysSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(579, 320);
            this.Controls.Add(this.ChkEnableHotkeys);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmScreenCaptureHotkeysSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "熱鍵設定";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmHotkeysSetting_FormClosing);
            this.Load += new System.EventHandler(this.CapScreenHotkeysSetting_Load);
            this.screenCaptureGroupBox.ResumeLayout(false);
            this.screenCaptureGroupBox.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.RecordingGroupBox.ResumeLayout(false);
            this.RecordingGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label fullScreenCaptureLbl;
        private System.Windows.Forms.GroupBox screenCaptureGroupBox;
        private System.Windows.Forms.ComboBox fullScreenCaptureKey;
        private System.Windows.Forms.CheckBox fullScreenCaptureShift;
        private System.Windows.Forms.CheckBox fullScreenCaptureAlt;
        private System.Windows.Forms.CheckBox fullScreenCaptureCtrl;
        private System.Windows.Forms.ComboBox repeatLastScreenCaptureKey;
        private System.Windows.Forms.CheckBox repeatLastScreenCaptureShift;
        private System.Windows.Forms.CheckBox repeatLastScreenCaptureAlt;
        private System.Windows.Forms.CheckBox repeatLastScreenCaptureCtrl;
        private System.Windows.Forms.Label repeatLastScreenCaptureLbl;
        private System.Windows.Forms.ComboBox fixedRegionScreenCaptureKey;
        private System.Windows.Forms.CheckBox fixedRegionScreenCaptureShift;
        private System.Windows.Forms.CheckBox fixedRegionScreenCaptureAlt;
        private System.Windows.Forms.CheckBox fixedRegionScreenCaptureCtrl;
        private System.Windows.Forms.Label fixedRegionScreenCaptureLbl;
        private System.Windows.Forms.ComboBox regionScreenCaptureKey;
        private System.Windows.Forms.CheckBox regionScreenCaptureShift;
        private System.Windows.Forms.CheckBox regionScreenCaptureAlt;
        private System.Windows.Forms.CheckBox regionScreenCaptureCtrl;
        private System.Windows.Forms.Label regionScreenCaptureLbl;
        private System.Windows.Forms.ComboBox windowScreenCaptureKey;
        private System.Windows.Forms.CheckBox windowScreenCaptureShift;
        private System.Windows.Forms.CheckBox windowScreenCaptureAlt;
        private System.Windows.Forms.CheckBox windowScreenCaptureCtrl;
        private System.Windows.Forms.Label windowScreenCaptureLbl;
        private System.Windows.Forms.Label repeatConflict;
        private System.Windows.Forms.Label fixRegionConflict;
        private System.Windows.Forms.Label regionConflict;
        private System.Windows.Forms.Label windowConflict;
        private System.Windows.Forms.Label fullScreenConflict;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox RecordingGroupBox;
        private System.Windows.Forms.ComboBox splitRecordKey;
        private System.Windows.Forms.Label splitRecordConflict;
        private System.Windows.Forms.CheckBox splitRecordShift;
        private System.Windows.Forms.Label splitRecordLbl;
        private System.Windows.Forms.CheckBox splitRecordAlt;
        private System.Windows.Forms.Label DalvoTroStartStopConflict;
        private System.Windows.Forms.CheckBox splitRecordCtrl;
        private System.Windows.Forms.Label DalvoTroStartStopLbl;
        private System.Windows.Forms.ComboBox DalvoTroStartStopKey;
        private System.Windows.Forms.CheckBox DalvoTroStartStopCtrl;
        private System.Windows.Forms.CheckBox DalvoTroStartStopShift;
        private System.Windows.Forms.CheckBox DalvoTroStartStopAlt;
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.CheckBox ChkEnableHotkeys;
    }
}
