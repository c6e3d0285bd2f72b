namespace DalvoTro {
	partial class FrmQuizEditor {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.QuizTypeLbl = new System.Windows.Forms.Label();
			this.QuizTypeCmb = new System.Windows.Forms.ComboBox();
			this.ChkMultiLine = new System.Windows.Forms.CheckBox();
			this.QuizTitleLbl = new System.Windows.Forms.Label();
			this.TxtQuizTitle = new System.Windows.Forms.TextBox();
			this.OptionLbl = new System.Windows.Forms.Label();
			this.SetAnswerPromoteLbl = new System.Windows.Forms.Label();
			this.Rdo_A = new System.Windows.Forms.RadioButton();
			this.Txt_A = new System.Windows.Forms.TextBox();
			this.Txt_B = new System.Windows.Forms.TextBox();
			this.Rdo_B = new System.Windows.Forms.RadioButton();
			this.Txt_C = new System.Windows.Forms.TextBox();
			this.Rdo_C = new System.Windows.Forms.RadioButton();
			this.Txt_D = new System.Windows.Forms.TextBox();
			this.Rdo_D = new System.Windows.Forms.RadioButton();
			this.Txt_E = new System.Windows.Forms.TextBox();
			this.Rdo_E = new System.Windows.Forms.RadioButton();
			this.QuizCommentLbl = new System.Windows.Forms.Label();
			this.TxtQuizComment = new System.Windows.Forms.TextBox();
			this.LineLbl = new System.Windows.Forms.Label();
            this.ChkCanPass = new System.Windows.Forms.CheckBox();
			this.BtnOK = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.Chk_A = new System.Windows.Forms.CheckBox();
			this.Chk_B = new System.Windows.Forms.CheckBox();
			this.Chk_C = new System.Windows.Forms.CheckBox();
			this.Chk_D = new System.Windows.Forms.CheckBox();
			this.Chk_E = new System.Windows.Forms.CheckBox();
			this.BtnEdit = new System.Windows.Forms.Button();
			this.BtnDelete = new System.Windows.Forms.Button();
			this.QuizTitleImgPosCmb = new System.Windows.Forms.ComboBox();
			this.QuizCommentImgPosCmb = new System.Windows.Forms.ComboBox();
			this.QuizCommentImgPic = new System.Windows.Forms.PictureBox();
			this.QuizTitleImgPic = new System.Windows.Forms.PictureBox();
			this.QuizCommentImgRemoveBtn = new ImageButton();
			this.QuizTitleImgRemoveBtn = new ImageButton();
			this.QuizTimeSpinEdit = new TimespanSelector();
			this.LblQuizTime = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.QuizCommentImgPic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.QuizTitleImgPic)).BeginInit();
			this.SuspendLayout();
			// 
			// QuizTypeLbl
			// 
			this.QuizTypeLbl.AutoSize = true;
			this.QuizTypeLbl.Location = new System.Drawing.Point(12, 9);
			this.QuizTypeLbl.Name = "QuizTypeLbl";
			this.QuizTypeLbl.Size = new System.Drawing.Size(29, 12);
			this.QuizTypeLbl.TabIndex = 0;
			this.QuizTypeLbl.Text = "題型";
			// 
			// QuizTypeCmb
			// 
			this.QuizTypeCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.QuizTypeCmb.FormattingEnabled = true;
			this.QuizTypeCmb.Location = new System.Drawing.Point(14, 24);
			this.QuizTypeCmb.Name = "QuizTypeCmb";
			this.QuizTypeCmb.Size = new System.Drawing.Size(97, 20);
			this.QuizTypeCmb.TabIndex = 1;
			this.QuizTypeCmb.SelectedIndexChanged += new System.EventHandler(this.QuizTypeCmb_SelectedIndexChanged);
			// 
			// ChkMultiLine
			// 
			this.ChkMultiLine.AutoSize = true;
			this.ChkMultiLine.Location = new System.Drawing.Point(117, 26);
			this.ChkMultiLine.Name = "ChkMultiLine";
			this.ChkMultiLine.Size = new System.Drawing.Size(72, 16);
			this.ChkMultiLine.TabIndex = 2;
			this.ChkMultiLine.Text = "多行樣式";
			this.ChkMultiLine.UseVisualStyleBackColor = true;
			// 
			// QuizTitleLbl
			// 
			this.QuizTitleLbl.AutoSize = true;
			this.QuizTitleLbl.Location = new System.Drawing.Point(12, 56);
			this.QuizTitleLbl.Name = "QuizTitleLbl";
			this.QuizTitleLbl.Size = new System.Drawing.Size(53, 12);
			this.QuizTitleLbl.TabIndex = 3;
			this.QuizTitleLbl.Text = "題目設定";
			// 
			// TxtQuizTitle
			// 
			this.TxtQuizTitle.Location = new System.Drawing.Point(14, 71);
			this.TxtQuizTitle.Multiline = true;
			this.TxtQuizTitle.Name = "TxtQuizTitle";
			this.TxtQuizTitle.Size = new System.Drawing.Size(301, 103);
			this.TxtQuizTitle.TabIndex = 4;
			// 
			// OptionLbl
			// 
			this.OptionLbl.AutoSize = true;
			this.OptionLbl.Location = new System.Drawing.Point(12, 186);
			this.OptionLbl.Name = "OptionLbl";
			this.OptionLbl.Size = new System.Drawing.Size(29, 12);
			this.OptionLbl.TabIndex = 5;
			this.OptionLbl.Text = "選項";
			// 
			// SetAnswerPromoteLbl
			// 
			this.SetAnswerPromoteLbl.AutoSize = true;
			this.SetAnswerPromoteLbl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
			this.SetAnswerPromoteLbl.Location = new System.Drawing.Point(55, 186);
			this.SetAnswerPromoteLbl.Name = "SetAnswerPromoteLbl";
			this.SetAnswerPromoteLbl.Size = new System.Drawing.Size(73, 12);
			this.SetAnswerPromoteLbl.TabIndex = 6;
			this.SetAnswerPromoteLbl.Text = "(請設定答案)";
			// 
			// Rdo_A
			// 
			this.Rdo_A.AutoSize = true;
			this.Rdo_A.Location = new System.Drawing.Point(14, 210);
			this.Rdo_A.Name = "Rdo_A";
			this.Rdo_A.Size = new System.Drawing.Size(34, 16);
			this.Rdo_A.TabIndex = 7;
			this.Rdo_A.TabStop = true;
			this.Rdo_A.Text = "A.";
			this.Rdo_A.UseVisualStyleBackColor = true;
			// 
			// Txt_A
			// 
			this.Txt_A.Location = new System.Drawing.Point(54, 209);
			this.Txt_A.Name = "Txt_A";
			this.Txt_A.Size = new System.Drawing.Size(219, 22);
			this.Txt_A.TabIndex = 8;
			// 
			// Txt_B
			// 
			this.Txt_B.Location = new System.Drawing.Point(54, 237);
			this.Txt_B.Name = "Txt_B";
			this.Txt_B.Size = new System.Drawing.Size(219, 22);
			this.Txt_B.TabIndex = 10;
			// 
			// Rdo_B
			// 
			this.Rdo_B.AutoSize = true;
			this.Rdo_B.Location = new System.Drawing.Point(14, 238);
			this.Rdo_B.Name = "Rdo_B";
			this.Rdo_B.Size = new System.Drawing.Size(34, 16);
			this.Rdo_B.TabIndex = 9;
			this.Rdo_B.TabStop = true;
			this.Rdo_B.Text = "B.";
			this.Rdo_B.UseVisualStyleBackColor = true;
			// 
			// Txt_C
			// 
			this.Txt_C.Location = new System.Drawing.Point(54, 265);
			this.Txt_C.Name = "Txt_C";
			this.Txt_C.Size = new System.Drawing.Size(219, 22);
			this.Txt_C.TabIndex = 12;
			// 
			// Rdo_C
			// 
			this.Rdo_C.AutoSize = true;
			this.Rdo_C.Location = new System.Drawing.Point(14, 266);
			this.Rdo_C.Name = "Rdo_C";
			this.Rdo_C.Size = new System.Drawing.Size(34, 16);
			this.Rdo_C.TabIndex = 11;
			this.Rdo_C.TabStop = true;
			this.Rdo_C.Text = "C.";
			this.Rdo_C.UseVisualStyleBackColor = true;
			// 
			// Txt_D
			// 
			this.Txt_D.Location = new System.Drawing.Point(54, 293);
			this.Txt_D.Name = "Txt_D";
			this.Txt_D.Size = new System.Drawing.Size(219, 22);
			this.Txt_D.TabIndex = 14;
			// 
			// Rdo_D
			// 
			this.Rdo_D.AutoSize = true;
			this.Rdo_D.Location = new System.Drawing.Point(14, 294);
			this.Rdo_D.Name = "Rdo_D";
			this.Rdo_D.Size = new System.Drawing.Size(34, 16);
			this.Rdo_D.TabIndex = 13;
			this.Rdo_D.TabStop = true;
			this.Rdo_D.Text = "D.";
			this.Rdo_D.UseVisualStyleBackColor = true;
			// 
			// Txt_E
			// 
			this.Txt_E.Location = new System.Drawing.Point(54, 321);
			this.Txt_E.Name = "Txt_E";
			this.Txt_E.Size = new System.Drawing.Size(219, 22);
			this.Txt_E.TabIndex = 16;
			// 
			// Rdo_E
			// 
			this.Rdo_E.AutoSize = true;
			this.Rdo_E.Location = new System.Drawing.Point(14, 322);
			this.Rdo_E.Name = "Rdo_E";
			this.Rdo_E.Size = new System.Drawing.Size(33, 16);
			this.Rdo_E.TabIndex = 15;
			this.Rdo_E.TabStop = true;
			this.Rdo_E.Text = "E.";
			this.Rdo_E.UseVisualStyleBackColor = true;
			// 
			// QuizCommentLbl
			// 
			this.QuizCommentLbl.AutoSize = true;
			this.QuizCommentLbl.Location = new System.Drawing.Point(12, 360);
			this.QuizCommentLbl.Name = "QuizCommentLbl";
			this.QuizCommentLbl.Size = new System.Drawing.Size(29, 12);
			this.QuizCommentLbl.TabIndex = 17;
			this.QuizCommentLbl.Text = "解說";
			// 
			// TxtQuizComment
			// 
			this.TxtQuizComment.Location = new System.Drawing.Point(14, 375);
			this.TxtQuizComment.Multiline = true;
			this.TxtQuizComment.Name = "TxtQuizComment";
			this.TxtQuizComment.Size = new System.Drawing.Size(301, 103);
			this.TxtQuizComment.TabIndex = 18;
			// 
			// LineLbl
			// 
			this.LineLbl.BackColor = System.Drawing.Color.LightGray;
			this.LineLbl.Location = new System.Drawing.Point(12, 490);
			this.LineLbl.Name = "LineLbl";
			this.LineLbl.Size = new System.Drawing.Size(409, 1);
			this.LineLbl.TabIndex = 19;
			// 
			// ChkCanPass
			// 
            this.ChkCanPass.AutoSize = true;
			this.ChkCanPass.Location = new System.Drawing.Point(14, 529);
            this.ChkCanPass.Name = "ChkCanPass";
            this.ChkCanPass.Size = new System.Drawing.Size(108, 16);
			this.ChkCanPass.TabIndex = 20;
            this.ChkCanPass.Text = "可以略過此題目";
            this.ChkCanPass.UseVisualStyleBackColor = true;
			// 
			// BtnOK
			// 
			this.BtnOK.Location = new System.Drawing.Point(265, 549);
			this.BtnOK.Name = "BtnOK";
			this.BtnOK.Size = new System.Drawing.Size(75, 23);
			this.BtnOK.TabIndex = 21;
			this.BtnOK.Text = "OK";
			this.BtnOK.UseVisualStyleBackColor = true;
			this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BtnCancel.Location = new System.Drawing.Point(346, 549);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.TabIndex = 22;
			this.BtnCancel.Text = "Cancel";
			this.BtnCancel.UseVisualStyleBackColor = true;
			// 
			// Chk_A
			// 
			this.Chk_A.AutoSize = true;
			this.Chk_A.Location = new System.Drawing.Point(283, 211);
			this.Chk_A.Name = "Chk_A";
			this.Chk_A.Size = new System.Drawing.Size(35, 16);
			this.Chk_A.TabIndex = 27;
			this.Chk_A.Text = "A.";
			this.Chk_A.UseVisualStyleBackColor = true;
			// 
			// Chk_B
			// 
			this.Chk_B.AutoSize = true;
			this.Chk_B.Location = new System.Drawing.Point(283, 239);
			this.Chk_B.Name = "Chk_B";
			this.Chk_B.Size = new System.Drawing.Size(35, 16);
			this.Chk_B.TabIndex = 28;
			this.Chk_B.Text = "B.";
			this.Chk_B.UseVisualStyleBackColor = true;
			// 
			// Chk_C
			// 
			this.Chk_C.AutoSize = true;
			this.Chk_C.Location = new System.Drawing.Point(283, 267);
			this.Chk_C.Name = "Chk_C";
			this.Chk_C.Size = new System.Drawing.Size(35, 16);
			this.Chk_C.TabIndex = 29;
			this.Chk_C.Text = "C.";
			this.Chk_C.UseVisualStyleBackColor = true;
			// 
			// Chk_D
			// 
			this.Chk_D.AutoSize = true;
			this.Chk_D.Location = new System.Drawing.Point(283, 295);
			this.Chk_D.Name = "Chk_D";
			this.Chk_D.Size = new System.Drawing.Size(35, 16);
			this.Chk_D.TabIndex = 30;
			this.Chk_D.Text = "D.";
			this.Chk_D.UseVisualStyleBackColor = true;
			// 
			// Chk_E
			// 
			this.Chk_E.AutoSize = true;
			this.Chk_E.Location = new System.Drawing.Point(283, 323);
			this.Chk_E.Name = "Chk_E";
			this.Chk_E.Size = new System.Drawing.Size(34, 16);
			this.Chk_E.TabIndex = 31;
			this.Chk_E.Text = "E.";
			this.Chk_E.UseVisualStyleBackColor = true;
			// 
			// BtnEdit
			// 
			this.BtnEdit.Location = new System.Drawing.Point(14, 549);
			this.BtnEdit.Name = "BtnEdit";
			this.BtnEdit.Size = new System.Drawing.Size(75, 23);
			this.BtnEdit.TabIndex = 32;
			this.BtnEdit.Text = "Edit";
			this.BtnEdit.UseVisualStyleBackColor = true;
			this.BtnEdit.Visible = false;
			this.BtnEdit.Click += new System.EventHandler(this.BtnEdit_Click);
			// 
			// BtnDelete
			// 
			this.BtnDelete.Location = new System.Drawing.Point(95, 549);
			this.BtnDelete.Name = "BtnDelete";
			this.BtnDelete.Size = new System.Drawing.Size(75, 23);
			this.BtnDelete.TabIndex = 33;
			this.BtnDelete.Text = "Delete";
			this.BtnDelete.UseVisualStyleBackColor = true;
			this.BtnDelete.Visible = false;
			this.BtnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
			// 
			// QuizTitleImgPosCmb
			// 
			this.QuizTitleImgPosCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.QuizTitleImgPosCmb.FormattingEnabled = true;
			this.QuizTitleImgPosCmb.Location = new System.Drawing.Point(321, 154);
			this.QuizTitleImgPosCmb.Name = "QuizTitleImgPosCmb";
			this.QuizTitleImgPosCmb.Size = new System.Drawing.Size(100, 20);
			this.QuizTitleImgPosCmb.TabIndex = 34;
			// 
			// QuizCommentImgPosCmb
			// 
			this.QuizCommentImgPosCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.QuizCommentImgPosCmb.FormattingEnabled = true;
			this.QuizCommentImgPosCmb.Location = new System.Drawing.Point(321, 458);
			this.QuizCommentImgPosCmb.Name = "QuizCommentImgPosCmb";
			this.QuizCommentImgPosCmb.Size = new System.Drawing.Size(100, 20);
			this.QuizCommentImgPosCmb.TabIndex = 35;
			// 
			// QuizCommentImgPic
			// 
			this.QuizCommentImgPic.BackgroundImage = global::DalvoTro.Properties.Resources.choose_image;
			this.QuizCommentImgPic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.QuizCommentImgPic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.QuizCommentImgPic.Location = new System.Drawing.Point(321, 375);
			this.QuizCommentImgPic.Name = "QuizCommentImgPic";
			this.QuizCommentImgPic.Size = new System.Drawing.Size(100, 80);
			this.QuizCommentImgPic.TabIndex = 37;
			this.QuizCommentImgPic.TabStop = false;
			this.QuizCommentImgPic.Click += new System.EventHandler(this.QuizCommentImgPic_Click);
			// 
			// QuizTitleImgPic
			// 
			this.QuizTitleImgPic.BackgroundImage = global::DalvoTro.Properties.Resources.choose_image;
			this.QuizTitleImgPic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.QuizTitleImgPic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.QuizTitleImgPic.Location = new System.Drawing.Point(321, 71);
			this.QuizTitleImgPic.Name = "QuizTitleImgPic";
			this.QuizTitleImgPic.Size = new System.Drawing.Size(100, 80);
			this.QuizTitleImgPic.TabIndex = 36;
			this.QuizTitleImgPic.TabStop = false;
			this.QuizTitleImgPic.Click += new System.EventHandler(this.QuizTitleImgPic_Click);
			// 
			// QuizCommentImgRemoveBtn
			// 
            this.QuizCommentImgRemoveBtn.BmpDisable = null;
			this.QuizCommentImgRemoveBtn.BmpHover = global::DalvoTro.Properties.Resources.close_hover;
			this.QuizCommentImgRemoveBtn.BmpNormal = global::DalvoTro.Properties.Resources.close_normal;
			this.QuizCommentImgRemoveBtn.BmpPress = global::DalvoTro.Properties.Resources.close_hover;
			this.QuizCommentImgRemoveBtn.Location = new System.Drawing.Point(406, 376);
			this.QuizCommentImgRemoveBtn.Name = "QuizCommentImgRemoveBtn";
			this.QuizCommentImgRemoveBtn.Size = new System.Drawing.Size(14, 14);
			this.QuizCommentImgRemoveBtn.TabIndex = 39;
			this.QuizCommentImgRemoveBtn.UseVisualStyleBackColor = true;
			this.QuizCommentImgRemoveBtn.Visible = false;
			this.QuizCommentImgRemoveBtn.Click += new System.EventHandler(this.QuizCommentImgRemoveBtn_Click);
			// 
			// QuizTitleImgRemoveBtn
			// 
            this.QuizTitleImgRemoveBtn.BmpDisable = null;
			this.QuizTitleImgRemoveBtn.BmpHover = global::DalvoTro.Properties.Resources.close_hover;
			this.QuizTitleImgRemoveBtn.BmpNormal = global::DalvoTro.Properties.Resources.close_normal;
			this.QuizTitleImgRemoveBtn.BmpPress = global::DalvoTro.Properties.Resources.close_hover;
			this.QuizTitleImgRemoveBtn.Location = new System.Drawing.Point(406, 72);
			this.QuizTitleImgRemoveBtn.Name = "QuizTitleImgRemoveBtn";
			this.QuizTitleImgRemoveBtn.Size = new System.Drawing.Size(14, 14);
			this.QuizTitleImgRemoveBtn.TabIndex = 38;
			this.QuizTitleImgRemoveBtn.UseVisualStyleBackColor = true;
			this.QuizTitleImgRemoveBtn.Visible = false;
			this.QuizTitleImgRemoveBtn.Click += new System.EventHandler(this.QuizTitleImgRemoveBtn_Click);
			// 
			// QuizTimeSpinEdit
			// 
			this.QuizTimeSpinEdit.ChangeUnit = 1;
			this.QuizTimeSpinEdit.Location = new System.Drawing.Point(130, 500);
			this.QuizTimeSpinEdit.Margin = new System.Windows.Forms.Padding(0);
			this.QuizTimeSpinEdit.Maximum = 359999900;
			this.QuizTimeSpinEdit.Minimum = 0;
			this.QuizTimeSpinEdit.Name = "QuizTimeSpinEdit";
			this.QuizTimeSpinEdit.Size = new System.Drawing.Size(96, 22);
			this.QuizTimeSpinEdit.TabIndex = 40;
			this.QuizTimeSpinEdit.TimespanInMs = 0;
			// 
			// LblQuizTime
			// 
			this.LblQuizTime.AutoSize = true;
			this.LblQuizTime.Location = new System.Drawing.Point(12, 503);
			this.LblQuizTime.Name = "LblQuizTime";
			this.LblQuizTime.Size = new System.Drawing.Size(65, 12);
			this.LblQuizTime.TabIndex = 41;
			this.LblQuizTime.Text = "出現時間：";
			// 
			// FrmQuizEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(430, 584);
			this.Controls.Add(this.LblQuizTime);
			this.Controls.Add(this.QuizTimeSpinEdit);
			this.Controls.Add(this.QuizCommentImgRemoveBtn);
			this.Controls.Add(this.QuizTitleImgRemoveBtn);
			this.Controls.Add(this.QuizCommentImgPic);
			this.Controls.Add(this.QuizTitleImgPic);
			this.Controls.Add(this.QuizCommentImgPosCmb);
			this.Controls.Add(this.QuizTitleImgPosCmb);
			this.Controls.Add(this.BtnDelete);
			this.Controls.Add(this.BtnEdit);
			this.Controls.Add(this.Chk_E);
			this.Controls.Add(this.Chk_D);
			this.Controls.Add(this.Chk_C);
			this.Controls.Add(this.Chk_B);
			this.Controls.Add(this.Chk_A);
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.ChkCanPass);
			this.Controls.Add(this.LineLbl);
			this.Controls.Add(this.TxtQuizComment);
			this.Controls.Add(this.QuizCommentLbl);
			this.Controls.Add(this.Txt_E);
			this.Controls.Add(this.Rdo_E);
			this.Controls.Add(this.Txt_D);
			this.Controls.Add(this.Rdo_D);
			this.Controls.Add(this.Txt_C);
			this.Controls.Add(this.Rdo_C);
			this.Controls.Add(this.Txt_B);
			this.Controls.Add(this.Rdo_B);
			this.Controls.Add(this.Txt_A);
			this.Controls.Add(this.Rdo_A);
			this.Controls.Add(this.SetAnswerPromoteLbl);
			this.Controls.Add(this.OptionLbl);
			this.Controls.Add(this.TxtQuizTitle);
			this.Controls.Add(this.QuizTitleLbl);
			this.Controls.Add(this.ChkMultiLine);
			this.Controls.Add(this.QuizTypeCmb);
			this.Controls.Add(this.QuizTypeLbl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmQuizEditor";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FrmQuizEditor";
			((System.ComponentModel.ISupportInitialize)(this.QuizCommentImgPic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.QuizTitleImgPic)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label QuizTypeLbl;
		private System.Windows.Forms.ComboBox QuizTypeCmb;
		private System.Windows.Forms.CheckBox ChkMultiLine;
		private System.Windows.Forms.Label QuizTitleLbl;
		private System.Windows.Forms.TextBox TxtQuizTitle;
		private System.Windows.Forms.Label OptionLbl;
		private System.Windows.Forms.Label SetAnswerPromoteLbl;
		private System.Windows.Forms.RadioButton Rdo_A;
		private System.Windows.Forms.TextBox Txt_A;
		private System.Windows.Forms.TextBox Txt_B;
		private System.Windows.Forms.RadioButton Rdo_B;
		private System.Windows.Forms.TextBox Txt_C;
		private System.Windows.Forms.RadioButton Rdo_C;
		private System.Windows.Forms.TextBox Txt_D;
		private System.Windows.Forms.RadioButton Rdo_D;
		private System.Windows.Forms.TextBox Txt_E;
		private System.Windows.Forms.RadioButton Rdo_E;
		private System.Windows.Forms.Label QuizCommentLbl;
		private System.Windows.Forms.TextBox TxtQuizComment;
		private System.Windows.Forms.Label LineLbl;
        private System.Windows.Forms.CheckBox ChkCanPass;
		private System.Windows.Forms.Button BtnOK;
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.CheckBox Chk_A;
		private System.Windows.Forms.CheckBox Chk_B;
		private System.Windows.Forms.CheckBox Chk_C;
		private System.Windows.Forms.CheckBox Chk_D;
		private System.Windows.Forms.CheckBox Chk_E;
		private System.Windows.Forms.Button BtnEdit;
		private System.Windows.Forms.Button BtnDelete;
		private System.Windows.Forms.ComboBox QuizTitleImgPosCmb;
		private System.Windows.Forms.ComboBox QuizCommentImgPosCmb;
		private System.Windows.Forms.PictureBox QuizTitleImgPic;
		private System.Windows.Forms.PictureBox QuizCommentImgPic;
		private ImageButton QuizTitleImgRemoveBtn;
		private ImageButton QuizCommentImgRemoveBtn;
		private TimespanSelector QuizTimeSpinEdit;
		private System.Windows.Forms.Label LblQuizTime;

	}
}
