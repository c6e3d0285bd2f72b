/*
 * Edits one quiz question in a dialog, working on a QuizInfo built from the caller's object, which
 * GetResult returns. Five answer rows each pair a check box, a radio button and a text box. The
 * type combo shows radio buttons for a single answer or check boxes for several, and carries the
 * checked marks across when it changes. OK trims every field, validates with CanSave, writes the
 * controls back through SaveInfo and closes with DialogResult.OK. In view-only mode the inputs are
 * locked and Edit/Delete are shown, so callers read m_ExitType together with the dialog result.
 * Chosen images are held as full paths until save, when CopyImageToProject moves them into the
 * exam folder and keeps only the file name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace DalvoTro {
	public partial class FrmQuizEditor : Form {
		/// <summary>
		/// Largest width and height stored unchanged; bigger images only draw a warning when
		/// chosen, and are scaled down to fit inside this box when saved.
		/// </summary>
		static Size IMAGE_MAX_SIZE = new Size(640, 480);

		/// <summary>
		/// One entry per answer letter A to E, in order, so a list index is the answer index stored
		/// in QuizInfo.m_listAnswer (0 = A, 4 = E).
		/// </summary>
		List<QuizAnswerCtrlSet> m_listAnswerCtrl = new List<QuizAnswerCtrlSet>();
        private bool m_bViewOnly;
        private QuizInfo m_quizInfo;
        /// <summary>
        /// Set to Modify by Edit and Delete by Delete; both exits report DialogResult.OK, so the
        /// caller tells a deletion from a save by this field.
        /// </summary>
        public FrmQuizExitType m_ExitType;

		/// <summary>
		/// The answer rows must be registered before InitialLayout, which indexes m_listAnswerCtrl.
		/// The time maximum is applied only after InitialLayout has already assigned the stored
		/// time.
		/// </summary>
		public FrmQuizEditor(bool bViewOnly, QuizInfo quizInfo, int nMaxTime) {
			InitializeComponent();
			m_bViewOnly = bViewOnly;
            m_quizInfo = new QuizInfo(quizInfo);
			m_listAnswerCtrl.Add(new QuizAnswerCtrlSet(Chk_A, Rdo_A, Txt_A));
			m_listAnswerCtrl.Add(new QuizAnswerCtrlSet(Chk_B, Rdo_B, Txt_B));
			m_listAnswerCtrl.Add(new QuizAnswerCtrlSet(Chk_C, Rdo_C, Txt_C));
			m_listAnswerCtrl.Add(new QuizAnswerCtrlSet(Chk_D, Rdo_D, Txt_D));
			m_listAnswerCtrl.Add(new QuizAnswerCtrlSet(Chk_E, Rdo_E, Txt_E));
			InitialText();
			InitialLayout();
			QuizTimeSpinEdit.Maximum = nMaxTime;
		}
		/// <summary>
		/// Replaces the designer's literal texts with localized strings; OK and Cancel share the
		/// "frmCommon" section with other forms.
		/// </summary>
		private void InitialText() {
            Text = Lang.GetResource(Name, "FrmQuizEditor", "");

            QuizTypeLbl.Text = Lang.GetResource(Name, "QuizTypeLbl", "");
            
            ChkMultiLine.Text = Lang.GetResource(Name, "ChkMultiLine", "");
            
            QuizTitleLbl.Text = Lang.GetResource(Name, "QuizTitleLbl", "");
            
            OptionLbl.Text = Lang.GetResource(Name, "OptionLbl", "");

            SetAnswerPromoteLbl.Text = Lang.GetResource(Name, "SetAnswerPromoteLbl", "");
            
            QuizCommentLbl.Text = Lang.GetResource(Name, "QuizCommentLbl", "");
            
            ChkCanPass.Text = Lang.GetResource(Name, "ChkCanPass", "");

            BtnEdit.Text = Lang.GetResource(Name, "BtnEdit", "");
            
            BtnDelete.Text = Lang.GetResource(Name, "BtnDelete", "");

            BtnOK.Text = Lang.GetResource("frmCommon", "btnOK", "");
            
            BtnCancel.Text = Lang.GetResource("frmCommon", "btnCancel", "");

            LblQuizTime.Text = Lang.GetResource(Name, "LblQuizTime", "");
		}
		/// <summary>
		/// Selecting the type index here raises QuizTypeCmb_SelectedIndexChanged before any answer
		/// is checked, so only the radio/check box visibility is set at that point. If the type is
		/// neither Single nor Multiple, no index is selected and nothing is hidden.
		/// </summary>
		private void InitialLayout() {
            QuizTypeCmb.Items.Add(Lang.GetResource(Name, "Single", ""));
            QuizTypeCmb.Items.Add(Lang.GetResource(Name, "Multiple", ""));
			if (m_quizInfo.m_qtQuizType == QuizType.Single) {
				QuizTypeCmb.SelectedIndex = 0;
			} else if (m_quizInfo.m_qtQuizType == QuizType.Multiple) {
				QuizTypeCmb.SelectedIndex = 1;
			}
			// Each check box is moved onto its row's radio button, one pixel lower, so both modes
			// show the answer mark in the same column.
			for (int i = 0; i < m_listAnswerCtrl.Count; i++) {
				m_listAnswerCtrl[i].m_CheckBox.Location = new Point(m_listAnswerCtrl[i].m_RadioButton.Location.X, m_listAnswerCtrl[i].m_RadioButton.Location.Y + 1);
			}
			// Stored answer indices of 5 or more have no row and are skipped.
			foreach (int nAnswer in m_quizInfo.m_listAnswer) {
				if (m_quizInfo.m_qtQuizType == QuizType.Single) {
					if (nAnswer < m_listAnswerCtrl.Count) {
						m_listAnswerCtrl[nAnswer].m_RadioButton.Checked = true;
					}
				} else if (m_quizInfo.m_qtQuizType == QuizType.Multiple) {
					if (nAnswer < m_listAnswerCtrl.Count) {
						m_listAnswerCtrl[nAnswer].m_CheckBox.Checked = true;
					}
				}
			}
			// Text is loaded only as far as both lists reach; stored answers beyond five are not
			// shown, and rows without a stored answer keep their empty text.
			for (int i = 0; i < m_listAnswerCtrl.Count && i < m_quizInfo.m_listStrAnswer.Count; i++ ) {
				m_listAnswerCtrl[i].m_TextBox.Text = m_quizInfo.m_listStrAnswer[i];
			}
			ChkMultiLine.Checked = m_quizInfo.m_bMultiLine;
			ChkCanPass.Checked = m_quizInfo.m_bCanPass;
			TxtQuizTitle.Text = m_quizInfo.m_strQuizTitle;
			SetDirectionText(QuizTitleImgPosCmb, m_quizInfo.m_idQuizImgDirection);
			TxtQuizComment.Text = m_quizInfo.m_strQuizComment;
			SetDirectionText(QuizCommentImgPosCmb, m_quizInfo.m_idCommentImgDirection);
			// Image fields hold bare file names relative to the exam folder under the working
			// path, as written by CopyImageToProject; the remove button is shown only when that
			// file exists.
			if (System.IO.File.Exists(Global.strWorkingPath + "\\exam\\" + m_quizInfo.m_strQuizImage)) {
                QuizTitleImgPic.BackgroundImage = Global.LoadUnlockedBitmap(Global.strWorkingPath + "\\exam\\" + m_quizInfo.m_strQuizImage);
				QuizTitleImgRemoveBtn.Visible = true;
			}
			if (System.IO.File.Exists(Global.strWorkingPath + "\\exam\\" + m_quizInfo.m_strCommentImage)) {
                QuizCommentImgPic.BackgroundImage = Global.LoadUnlockedBitmap(Global.strWorkingPath + "\\exam\\" + m_quizInfo.m_strCommentImage);
				QuizCommentImgRemoveBtn.Visible = true;
			}
			// The time selector is placed 5 pixels right of its label, whose localized text can
			// change the label's width.
			QuizTimeSpinEdit.Location = new Point(LblQuizTime.Right + 5, QuizTimeSpinEdit.Top);
			QuizTimeSpinEdit.TimespanInMs = m_quizInfo.m_nQuizTime;
			if (m_bViewOnly) {
				SwitchToViewMode();
			}
		}
		/// <summary>
		/// Locks every input. Cancel stays visible and is relabeled as close; it carries
		/// DialogResult.Cancel from the designer, so it still closes the dialog.
		/// </summary>
		private void SwitchToViewMode() {
			BtnOK.Visible = false;
			BtnCancel.Visible = true;
            BtnCancel.Text = Lang.GetResource(Name, "BtnClose", "");
			BtnEdit.Visible = true;
			BtnDelete.Visible = true;
			QuizTypeCmb.Enabled = false;
			ChkMultiLine.Enabled = false;
			TxtQuizTitle.Enabled = false;
			QuizTitleImgPic.Enabled = false;
			QuizTitleImgPosCmb.Enabled = false;
			QuizTitleImgRemoveBtn.Enabled = false;
			foreach (QuizAnswerCtrlSet setCtrl in m_listAnswerCtrl) {
				setCtrl.m_CheckBox.Enabled = false;
				setCtrl.m_RadioButton.Enabled = false;
				setCtrl.m_TextBox.Enabled = false;
			}
			TxtQuizComment.Enabled = false;
			QuizCommentImgPic.Enabled = false;
			QuizCommentImgPosCmb.Enabled = false;
			QuizCommentImgRemoveBtn.Enabled = false;
			ChkCanPass.Enabled = false;
			QuizTimeSpinEdit.Enabled = false;
		}
		/// <summary>
		/// Inverse of SwitchToViewMode: unlocks every control that mode disabled and restores OK
		/// and the Cancel caption.
		/// </summary>
		private void SwitchToEditMode() {
			BtnOK.Visible = true;
			BtnCancel.Visible = true;
            BtnCancel.Text = Lang.GetResource("frmCommon", "btnCancel", "");
			BtnEdit.Visible = false;
			BtnDelete.Visible = false;
			QuizTypeCmb.Enabled = true;
			ChkMultiLine.Enabled = true;
			TxtQuizTitle.Enabled = true;
			QuizTitleImgPic.Enabled = true;
			QuizTitleImgPosCmb.Enabled = true;
			QuizTitleImgRemoveBtn.Enabled = true;
			foreach (QuizAnswerCtrlSet setCtrl in m_listAnswerCtrl) {
				setCtrl.m_CheckBox.Enabled = true;
				setCtrl.m_RadioButton.Enabled = true;
				setCtrl.m_TextBox.Enabled = true;
			}
			TxtQuizComment.Enabled = true;
			QuizCommentImgPic.Enabled = true;
			QuizCommentImgPosCmb.Enabled = true;
			QuizCommentImgRemoveBtn.Enabled = true;
			ChkCanPass.Enabled = true;
			QuizTimeSpinEdit.Enabled = true;
		}
		/// <summary>
		/// The four items are added only on the first call for a combo. The enum's numeric value is
		/// used directly as the item index, so the item order Top, Bottom, Left, Right must match
		/// ImageDirection's values.
		/// </summary>
		private void SetDirectionText(ComboBox cmbDirection, ImageDirection imgDirection) {
			if (cmbDirection.Items.Count == 0) {
                cmbDirection.Items.Add(Lang.GetResource(Name, "ImagePos_Top", ""));
                cmbDirection.Items.Add(Lang.GetResource(Name, "ImagePos_Bottom", ""));
                cmbDirection.Items.Add(Lang.GetResource(Name, "ImagePos_Left", ""));
                cmbDirection.Items.Add(Lang.GetResource(Name, "ImagePos_Right", ""));
			}
			cmbDirection.SelectedIndex = (int)imgDirection;
		}
		/// <summary>
		/// Reverse of SetDirectionText: the selected index is cast straight back to ImageDirection.
		/// </summary>
		private void SetDirection(ComboBox cmbDirection, ref ImageDirection imgDirection) {
			imgDirection = (ImageDirection)cmbDirection.SelectedIndex;
		}
		/// <summary>
		/// Copies each row's mark from the control being hidden to the one being shown. Going to
		/// single, setting a radio button to checked unchecks its siblings on the form. With A and
		/// C ticked, C is set last, so only C stays checked.
		/// </summary>
		private void QuizTypeCmb_SelectedIndexChanged(object sender, EventArgs e) {
			if (QuizTypeCmb.SelectedIndex == 0) {
				for (int i = 0; i < m_listAnswerCtrl.Count; i++) {
					m_listAnswerCtrl[i].m_RadioButton.Visible = true;
					m_listAnswerCtrl[i].m_CheckBox.Visible = false;
					m_listAnswerCtrl[i].m_RadioButton.Checked = m_listAnswerCtrl[i].m_CheckBox.Checked;
				}
			} else if (QuizTypeCmb.SelectedIndex == 1) {
				for (int i = 0; i < m_listAnswerCtrl.Count; i++) {
					m_listAnswerCtrl[i].m_RadioButton.Visible = false;
					m_listAnswerCtrl[i].m_CheckBox.Visible = true;
					m_listAnswerCtrl[i].m_CheckBox.Checked = m_listAnswerCtrl[i].m_RadioButton.Checked;
				}
			}
		}
		/// <summary>
		/// Checks the rules in order and shows a message at the first failure: the question needs
		/// text or an image, at least two answers need text, and at least one checked row of the
		/// current type needs text.
		/// </summary>
		private bool CanSave() {
			if (TxtQuizTitle.Text == "" && m_quizInfo.m_strQuizImage == "") {
                MessageBox.Show(Lang.GetResource(Name, "msgTitleNeedTextOrImg", ""));
				return false;
			}
			int nAnswerCount = 0;
			foreach (QuizAnswerCtrlSet setCtrl in m_listAnswerCtrl) {
				if (setCtrl.m_TextBox.Text.Trim() != "") {
					nAnswerCount++;
				}
			}
			if (nAnswerCount < 2) {
                MessageBox.Show(Lang.GetResource(Name, "msgNeed2Answers", ""));
				return false;
			}
			bool bNoAnswer = true;
			foreach (QuizAnswerCtrlSet setCtrl in m_listAnswerCtrl) {
				if (QuizTypeCmb.SelectedIndex == 0 && setCtrl.m_RadioButton.Checked == true && setCtrl.m_TextBox.Text.Trim() != "") {
					bNoAnswer = false;
					break;
				} else if (QuizTypeCmb.SelectedIndex == 1 && setCtrl.m_CheckBox.Checked == true && setCtrl.m_TextBox.Text.Trim() != "") {
					bNoAnswer = false;
					break;
				}
			}
			if (bNoAnswer) {
                MessageBox.Show(Lang.GetResource(Name, "msgPleaseEnterAns", ""));
				return false;
			}
			// Flags a gap: any filled answer after an empty one, such as A filled, B empty, C
			// filled.
			bool bEmptyAnswer = false;
			bool bEmptyFlag = false;
			foreach (QuizAnswerCtrlSet setCtrl in m_listAnswerCtrl) {
				if (setCtrl.m_TextBox.Text.Trim() == "") {
					bEmptyFlag = true;
				} else {
					if (bEmptyFlag) {
						bEmptyAnswer = true;
						break;
					}
				}
			}
			// On a gap the filled answers are shifted up with their marks, and false is returned
			// so the user sees the result before pressing OK again. Count-1 passes of adjacent
			// swaps move every filled row past all empty ones, e.g. "", "x", "", "y", "" becomes
			// "x", "y", "", "", "".
			if (bEmptyAnswer) {
                MessageBox.Show(Lang.GetResource(Name, "msgEmptyAnswer", ""));
				for (int i = 0; i < m_listAnswerCtrl.Count - 1; i++) {
					for (int j = 0; j < m_listAnswerCtrl.Count - 1; j++) {
						if (m_listAnswerCtrl[j].m_TextBox.Text.Trim() == "" && m_listAnswerCtrl[j + 1].m_TextBox.Text.Trim() != "") {
							m_listAnswerCtrl[j].m_TextBox.Text = m_listAnswerCtrl[j + 1].m_TextBox.Text.Trim();
							m_listAnswerCtrl[j + 1].m_TextBox.Text = "";
							m_listAnswerCtrl[j].m_CheckBox.Checked = m_listAnswerCtrl[j + 1].m_CheckBox.Checked;
							m_listAnswerCtrl[j + 1].m_CheckBox.Checked = false;
							m_listAnswerCtrl[j].m_RadioButton.Checked = m_listAnswerCtrl[j + 1].m_RadioButton.Checked;
							m_listAnswerCtrl[j + 1].m_RadioButton.Checked = false;
						}
					}
				}
				return false;
			} else {
				return true;
			}
		}
		/// <summary>
		/// Relies on CanSave having removed gaps: saving stops at the first empty answer text, so
		/// the stored answers are the leading filled rows, and the answer indices point into them.
		/// </summary>
		private void SaveInfo() {
			if (QuizTypeCmb.SelectedIndex == 0) {
				m_quizInfo.m_qtQuizType = QuizType.Single;
			} else if (QuizTypeCmb.SelectedIndex == 1) {
				m_quizInfo.m_qtQuizType = QuizType.Multiple;
			}
			m_quizInfo.m_listAnswer.Clear();
			m_quizInfo.m_listStrAnswer.Clear();
			for (int i = 0; i < m_listAnswerCtrl.Count; i++) {
				if (m_listAnswerCtrl[i].m_TextBox.Text.Trim() == "")
					break;
				m_quizInfo.m_listStrAnswer.Add(m_listAnswerCtrl[i].m_TextBox.Text);
				if (m_quizInfo.m_qtQuizType == QuizType.Single) {
					if (m_listAnswerCtrl[i].m_RadioButton.Checked) {
						m_quizInfo.m_listAnswer.Add(i);
					}
				} else if (m_quizInfo.m_qtQuizType == QuizType.Multiple) {
					if (m_listAnswerCtrl[i].m_CheckBox.Checked) {
						m_quizInfo.m_listAnswer.Add(i);
					}
				}
			}
			m_quizInfo.m_bMultiLine = ChkMultiLine.Checked;
			m_quizInfo.m_bCanPass = ChkCanPass.Checked;
			m_quizInfo.m_strQuizTitle = TxtQuizTitle.Text;
			SetDirection(QuizTitleImgPosCmb, ref m_quizInfo.m_idQuizImgDirection);
			m_quizInfo.m_strQuizComment = TxtQuizComment.Text;
			SetDirection(QuizCommentImgPosCmb, ref m_quizInfo.m_idCommentImgDirection);
			// Replaces the held full paths with the file names of the copies in the exam folder.
			CopyImageToProject(ref m_quizInfo.m_strQuizImage);
			CopyImageToProject(ref m_quizInfo.m_strCommentImage);
			m_quizInfo.m_nQuizTime = QuizTimeSpinEdit.TimespanInMs;
		}
		/// <summary>
		/// When strImageFile names no existing file, it is left unchanged. Otherwise the exam
		/// folder is created if needed, and the image is stored there under a free name;
		/// strImageFile is replaced by that bare file name.
		/// </summary>
		public static void CopyImageToProject(ref string strImageFile) {
			if (System.IO.File.Exists(strImageFile)) {
				string strExamPath = Global.strWorkingPath + "\\exam";
				if (System.IO.Directory.Exists(strExamPath) == false) {
					System.IO.Directory.CreateDirectory(strExamPath);
				}
                Bitmap bmpOriImage = new Bitmap(strImageFile.Replace('\\', System.IO.Path.DirectorySeparatorChar));
				// Oversized images are scaled with Global.ComputeFitRect into the 640x480 box and
				// always saved as PNG.
				if (bmpOriImage.Width > IMAGE_MAX_SIZE.Width || bmpOriImage.Height > IMAGE_MAX_SIZE.Height) {
                    Rectangle rectBox = new Rectangle(0, 0, IMAGE_MAX_SIZE.Width, IMAGE_MAX_SIZE.Height);
                    Rectangle rectTarget = Global.ComputeFitRect(rectBox, bmpOriImage.Width, bmpOriImage.Height);
                    Bitmap bmpTargetImg = new Bitmap(rectTarget.Width, rectTarget.Height);
                    using (Graphics g = Graphics.FromImage(bmpTargetImg)) {
                        g.DrawImage(bmpOriImage, new Rectangle(0, 0, bmpTargetImg.Width, bmpTargetImg.Height),
                                    new Rectangle(0, 0, bmpOriImage.Width, bmpOriImage.Height), GraphicsUnit.Pixel);
                    }
                    string strFileName = "image";
                    string strFile = strExamPath + "\\" + strFileName + ".png";
					// Candidate names run image.png, image(0).png, image(1).png and so on, until
					// one does not exist.
					int i = 0;
					while (System.IO.File.Exists(strFile)) {
						strFile = strExamPath + "\\" + strFileName + "(" + i + ").png";
						i++;
					}
                    bmpTargetImg.Save(strFile.Replace('\\', System.IO.Path.DirectorySeparatorChar), System.Drawing.Imaging.ImageFormat.Png);
                    bmpTargetImg.Dispose();
					strImageFile = System.IO.Path.GetFileName(strFile);
				} else {
					System.IO.FileInfo finfo = new System.IO.FileInfo(strImageFile);
					string strFileName = "image";
					string strFile = strExamPath + "\\" + strFileName + finfo.Extension;
					int i = 0;
					while (System.IO.File.Exists(strFile)) {
						strFile = strExamPath + "\\" + strFileName + "(" + i + ")" + finfo.Extension;
						i++;
					}
					System.IO.File.Copy(strImageFile, strFile);
					strImageFile = System.IO.Path.GetFileName(strFile);
				}
				bmpOriImage.Dispose();
			}
		}
		/// <summary>
		/// Trimming happens before validation, so spaces-only entries count as empty in CanSave and
		/// are stored trimmed by SaveInfo.
		/// </summary>
		private void BtnOK_Click(object sender, EventArgs e) {
			TxtQuizTitle.Text = TxtQuizTitle.Text.Trim();
			TxtQuizComment.Text = TxtQuizComment.Text.Trim();
			foreach (QuizAnswerCtrlSet setCtrl in m_listAnswerCtrl) {
				setCtrl.m_TextBox.Text = setCtrl.m_TextBox.Text.Trim();
			}
			if (CanSave() == false) {
				return;
			}
			SaveInfo();
			DialogResult = DialogResult.OK;
			Close();
		}
        public QuizInfo GetResult() {
            return m_quizInfo;
        }
        /// <summary>
        /// Nothing is saved; the caller is told to delete the question through m_ExitType.
        /// </summary>
        private void BtnDelete_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.OK;
			this.m_ExitType = FrmQuizExitType.Delete;
            Close();
        }
        /// <summary>
        /// Switches the open dialog into editing; OK then saves as usual, with m_ExitType left as
        /// Modify.
        /// </summary>
        private void BtnEdit_Click(object sender, EventArgs e) {
			this.m_ExitType = FrmQuizExitType.Modify;
			m_bViewOnly = false;
			SwitchToEditMode();
		}
		/// <summary>
		/// Shared by both image boxes. The chosen full path goes straight into the referenced
		/// QuizInfo field and is copied into the exam folder only on save. A cancelled dialog
		/// changes nothing, and a file that fails to load as a bitmap shows the error and leaves
		/// the field as it was.
		/// </summary>
		private void ChooseImg(ref string strImageFilePath, PictureBox PicImage, ImageButton BtnRemove) {
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.FileName = "";
            dlg.Title = Lang.GetResource("FrmMedia", "ImageToolDialogTitle", "");
            dlg.Filter = "Image File (*.png;*.bmp;*.jpg;*.jpeg)|*.png;*.bmp;*.jpg;*.jpeg";
			if (dlg.ShowDialog() == DialogResult.OK) {
                Bitmap bmpTemp;
                try
                {
                    bmpTemp = new Bitmap(dlg.FileName);
                }
                catch (Exception ex) when (ex is ArgumentException || ex is OutOfMemoryException)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
				if (bmpTemp != null) {
					// An oversized image is still accepted after the warning; CopyImageToProject
					// scales it down on save.
					if (bmpTemp.Width > IMAGE_MAX_SIZE.Width || bmpTemp.Height > IMAGE_MAX_SIZE.Height) {
                        MessageBox.Show(Lang.GetResource(Name, "msgImgMax640x480", ""));
					}
					PicImage.BackgroundImage = bmpTemp;
					strImageFilePath = dlg.FileName;
					BtnRemove.Visible = true;
				}
			}
		}
		private void QuizTitleImgPic_Click(object sender, EventArgs e) {
			ChooseImg(ref m_quizInfo.m_strQuizImage, QuizTitleImgPic, QuizTitleImgRemoveBtn);
		}
		private void QuizCommentImgPic_Click(object sender, EventArgs e) {
			ChooseImg(ref m_quizInfo.m_strCommentImage, QuizCommentImgPic, QuizCommentImgRemoveBtn);
		}
		/// <summary>
		/// Clearing the name makes CanSave treat the question as having no image and makes
		/// CopyImageToProject skip it.
		/// </summary>
		private void QuizTitleImgRemoveBtn_Click(object sender, EventArgs e) {
			QuizTitleImgPic.BackgroundImage = DalvoTro.Properties.Resources.choose_image;
			QuizTitleImgRemoveBtn.Visible = false;
			m_quizInfo.m_strQuizImage = "";
		}
		/// <summary>
		/// Same as the title image removal, for the explanation image.
		/// </summary>
		private void QuizCommentImgRemoveBtn_Click(object sender, EventArgs e) {
			QuizCommentImgPic.BackgroundImage = DalvoTro.Properties.Resources.choose_image;
			QuizCommentImgRemoveBtn.Visible = false;
			m_quizInfo.m_strCommentImage = "";
        }
	}
}
