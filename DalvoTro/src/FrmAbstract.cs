/*
 * Edits the project summary held in Global.PrjAbs. On load it replaces the designer captions with
 * localized strings and copies the seven Global.PrjAbs fields into the text boxes. Saving requires
 * a non-empty title: if the title is empty, a red warning appears and focus returns to the title
 * box. Only a valid save writes all fields back and closes the form. Cancel leaves Global.PrjAbs
 * untouched.
 */
using System;
using System.Windows.Forms;

namespace DalvoTro
{
    /// <summary>
    /// 編輯專案的專案摘要
    /// </summary>
	public class FrmAbstract : Form
	{
        #region Designer
        /// <summary>
        /// Stays null because InitializeComponent never creates it, so Dispose skips the
        /// components.Dispose call.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label TitleLbl;
        private System.Windows.Forms.Label AuthorLbl;
        private System.Windows.Forms.Label ManagerLbl;
        private System.Windows.Forms.Label CompanyLbl;
        private System.Windows.Forms.Label CategoryLbl;
        private System.Windows.Forms.Label KeywordsLbl;
        private System.Windows.Forms.Label CommentsLbl;
        private System.Windows.Forms.TextBox TitleTxt;
        private System.Windows.Forms.TextBox AuthorTxt;
        private System.Windows.Forms.TextBox CompanyTxt;
        private System.Windows.Forms.TextBox ManagerTxt;
        private System.Windows.Forms.TextBox CategoryTxt;
        private System.Windows.Forms.TextBox KeywordsTxt;
        private System.Windows.Forms.TextBox CommentsTxt;
        private System.Windows.Forms.Button SaveBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Label TitleWarningLbl;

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
            this.TitleLbl = new System.Windows.Forms.Label();
            this.AuthorLbl = new System.Windows.Forms.Label();
            this.ManagerLbl = new System.Windows.Forms.Label();
            this.CompanyLbl = new System.Windows.Forms.Label();
            this.CategoryLbl = new System.Windows.Forms.Label();
            this.KeywordsLbl = new System.Windows.Forms.Label();
            this.CommentsLbl = new System.Windows.Forms.Label();
            this.TitleTxt = new System.Windows.Forms.TextBox();
            this.AuthorTxt = new System.Windows.Forms.TextBox();
            this.CompanyTxt = new System.Windows.Forms.TextBox();
            this.ManagerTxt = new System.Windows.Forms.TextBox();
            this.CategoryTxt = new System.Windows.Forms.TextBox();
            this.KeywordsTxt = new System.Windows.Forms.TextBox();
            this.CommentsTxt = new System.Windows.Forms.TextBox();
            this.SaveBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.TitleWarningLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // TitleLbl
            // 
            this.TitleLbl.ForeColor = System.Drawing.Color.LightSeaGreen;
            this.TitleLbl.Location = new System.Drawing.Point(7, 21);
            this.TitleLbl.Name = "TitleLbl";
            this.TitleLbl.Size = new System.Drawing.Size(58, 19);
            this.TitleLbl.TabIndex = 0;
            this.TitleLbl.Text = "標題";
            this.TitleLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // AuthorLbl
            // 
            this.AuthorLbl.ForeColor = System.Drawing.Color.LightSeaGreen;
            this.AuthorLbl.Location = new System.Drawing.Point(7, 59);
            this.AuthorLbl.Name = "AuthorLbl";
            this.AuthorLbl.Size = new System.Drawing.Size(58, 19);
            this.AuthorLbl.TabIndex = 1;
            this.AuthorLbl.Text = "作者";
            this.AuthorLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ManagerLbl
            // 
            this.ManagerLbl.ForeColor = System.Drawing.Color.LightSeaGreen;
            this.ManagerLbl.Location = new System.Drawing.Point(7, 97);
            this.ManagerLbl.Name = "ManagerLbl";
            this.ManagerLbl.Size = new System.Drawing.Size(58, 19);
            this.ManagerLbl.TabIndex = 2;
            this.ManagerLbl.Text = "主管";
            this.ManagerLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CompanyLbl
            // 
            this.CompanyLbl.ForeColor = System.Drawing.Color.LightSeaGreen;
            this.CompanyLbl.Location = new System.Drawing.Point(7, 135);
            this.CompanyLbl.Name = "CompanyLbl";
            this.CompanyLbl.Size = new System.Drawing.Size(58, 19);
            this.CompanyLbl.TabIndex = 3;
            this.CompanyLbl.Text = "公司";
            this.CompanyLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CategoryLbl
            // 
            this.CategoryLbl.ForeColor = System.Drawing.Color.LightSeaGreen;
            this.CategoryLbl.Location = new System.Drawing.Point(3, 196);
            this.CategoryLbl.Name = "CategoryLbl";
            this.CategoryLbl.Size = new System.Drawing.Size(62, 19);
            this.CategoryLbl.TabIndex = 4;
            this.CategoryLbl.Text = "類別";
            this.CategoryLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // KeywordsLbl
            // 
            this.KeywordsLbl.ForeColor = System.Drawing.Color.LightSeaGreen;
            this.KeywordsLbl.Location = new System.Drawing.Point(1, 228);
            this.KeywordsLbl.Name = "KeywordsLbl";
            this.KeywordsLbl.Size = new System.Drawing.Size(64, 19);
            this.KeywordsLbl.TabIndex = 5;
            this.KeywordsLbl.Text = "關鍵字";
            this.KeywordsLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CommentsLbl
            // 
            this.CommentsLbl.ForeColor = System.Drawing.Color.LightSeaGreen;
            this.CommentsLbl.Location = new System.Drawing.Point(5, 260);
            this.CommentsLbl.Name = "CommentsLbl";
            this.CommentsLbl.Size = new System.Drawing.Size(60, 16);
            this.CommentsLbl.TabIndex = 6;
            this.CommentsLbl.Text = "註解";
            this.CommentsLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TitleTxt
            // 
            this.TitleTxt.Location = new System.Drawing.Point(73, 18);
            this.TitleTxt.Name = "TitleTxt";
            this.TitleTxt.Size = new System.Drawing.Size(307, 22);
            this.TitleTxt.TabIndex = 7;
            this.TitleTxt.TextChanged += new System.EventHandler(this.TitleTxt_TextChanged);
            // 
            // AuthorTxt
            // 
            this.AuthorTxt.Location = new System.Drawing.Point(73, 56);
            this.AuthorTxt.Name = "AuthorTxt";
            this.AuthorTxt.Size = new System.Drawing.Size(307, 22);
            this.AuthorTxt.TabIndex = 8;
            // 
            // CompanyTxt
            // 
            this.CompanyTxt.Location = new System.Drawing.Point(73, 132);
            this.CompanyTxt.Name = "CompanyTxt";
            this.CompanyTxt.Size = new System.Drawing.Size(307, 22);
            this.CompanyTxt.TabIndex = 9;
            // 
            // ManagerTxt
            // 
            this.ManagerTxt.Location = new System.Drawing.Point(73, 94);
            this.ManagerTxt.Name = "ManagerTxt";
            this.ManagerTxt.Size = new System.Drawing.Size(307, 22);
            this.ManagerTxt.TabIndex = 10;
            // 
            // CategoryTxt
            // 
            this.CategoryTxt.Location = new System.Drawing.Point(73, 193);
            this.CategoryTxt.Name = "CategoryTxt";
            this.CategoryTxt.Size = new System.Drawing.Size(307, 22);
            this.CategoryTxt.TabIndex = 11;
            // 
            // KeywordsTxt
            // 
            this.KeywordsTxt.Location = new System.Drawing.Point(73, 225);
            this.KeywordsTxt.Name = "KeywordsTxt";
            this.KeywordsTxt.Size = new System.Drawing.Size(307, 22);
            this.KeywordsTxt.TabIndex = 12;
            // 
            // CommentsTxt
            // 
            this.CommentsTxt.Location = new System.Drawing.Point(73, 257);
            this.CommentsTxt.Multiline = true;
            this.CommentsTxt.Name = "CommentsTxt";
            this.CommentsTxt.Size = new System.Drawing.Size(307, 149);
            this.CommentsTxt.TabIndex = 13;
            // 
            // SaveBtn
            // 
            this.SaveBtn.Location = new System.Drawing.Point(210, 422);
            this.SaveBtn.Name = "SaveBtn";
            this.SaveBtn.Size = new System.Drawing.Size(84, 25);
            this.SaveBtn.TabIndex = 14;
            this.SaveBtn.Text = "儲存";
            this.SaveBtn.UseVisualStyleBackColor = true;
            this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(296, 422);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(84, 25);
            this.CancelBtn.TabIndex = 15;
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // TitleWarningLbl
            // 
            this.TitleWarningLbl.AutoSize = true;
            this.TitleWarningLbl.ForeColor = System.Drawing.Color.Red;
            this.TitleWarningLbl.Location = new System.Drawing.Point(78, 41);
            this.TitleWarningLbl.Name = "TitleWarningLbl";
            this.TitleWarningLbl.Size = new System.Drawing.Size(33, 12);
            this.TitleWarningLbl.TabIndex = 16;
            this.TitleWarningLbl.Text = "label1";
            this.TitleWarningLbl.Visible = false;
            // 
            // FrmAbstract
            // 
            this.AcceptButton = this.SaveBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(392, 455);
            this.Controls.Add(this.TitleWarningLbl);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.SaveBtn);
            this.Controls.Add(this.CommentsTxt);
            this.Controls.Add(this.KeywordsTxt);
            this.Controls.Add(this.CategoryTxt);
            this.Controls.Add(this.ManagerTxt);
            this.Controls.Add(this.CompanyTxt);
            this.Controls.Add(this.AuthorTxt);
            this.Controls.Add(this.TitleTxt);
            this.Controls.Add(this.CommentsLbl);
            this.Controls.Add(this.KeywordsLbl);
            this.Controls.Add(this.CategoryLbl);
            this.Controls.Add(this.CompanyLbl);
            this.Controls.Add(this.ManagerLbl);
            this.Controls.Add(this.AuthorLbl);
            this.Controls.Add(this.TitleLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAbstract";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "專案摘要";
            this.Load += new System.EventHandler(this.FrmFileInfo_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        /// <summary>
        /// 建構子
        /// </summary>
        public FrmAbstract() {
            InitializeComponent();
            // All seven text boxes get ImeMode.OnHalf, so the input method editor starts on in
            // half-width mode whenever a box takes focus.
            this.TitleTxt.ImeMode = ImeMode.OnHalf;
            this.AuthorTxt.ImeMode = ImeMode.OnHalf;
            this.ManagerTxt.ImeMode = ImeMode.OnHalf;
            this.CompanyTxt.ImeMode = ImeMode.OnHalf;
            this.CategoryTxt.ImeMode = ImeMode.OnHalf;
            this.KeywordsTxt.ImeMode = ImeMode.OnHalf;
            this.CommentsTxt.ImeMode = ImeMode.OnHalf;
        }
        /// <summary>
        /// 設定語言介面
        /// </summary>
        private void Initial_Text() {
            // Each caption is overwritten with the resource under the FrmAbstract section.
            // TitleWarningLbl keeps its designer text "label1" until this runs, so it must be
            // called before the warning can appear.
            this.Text = Lang.GetResource("FrmAbstract", "FrmAbstract", "");
            this.TitleLbl.Text = Lang.GetResource("FrmAbstract", "Title", "");
            this.AuthorLbl.Text = Lang.GetResource("FrmAbstract", "Author", "");
            this.ManagerLbl.Text = Lang.GetResource("FrmAbstract", "Manager", "");
            this.CompanyLbl.Text = Lang.GetResource("FrmAbstract", "Company", "");
            this.CategoryLbl.Text = Lang.GetResource("FrmAbstract", "Category", "");
            this.KeywordsLbl.Text = Lang.GetResource("FrmAbstract", "Keywords", "");
            this.CommentsLbl.Text = Lang.GetResource("FrmAbstract", "Comments", "");
            this.SaveBtn.Text = Lang.GetResource("FrmAbstract", "SaveBtn", "");
            this.CancelBtn.Text = Lang.GetResource("FrmAbstract", "CancelBtn", "");
            this.TitleWarningLbl.Text = Lang.GetResource("FrmAbstract", "TitleEmptyWarning", "");
        }
        /// <summary>
        /// 視窗程式啟動
        /// </summary>
        private void FrmFileInfo_Load(object sender, EventArgs e) {
            // Captions are set first, then the current summary values are copied in. Each box
            // shows what Global.PrjAbs holds at the moment the form loads.
            this.Initial_Text();
            this.TitleTxt.Text = Global.PrjAbs.Title;
            this.AuthorTxt.Text = Global.PrjAbs.Author;
            this.ManagerTxt.Text = Global.PrjAbs.Manager;
            this.CompanyTxt.Text = Global.PrjAbs.Company;
            this.CategoryTxt.Text = Global.PrjAbs.Category;
            this.KeywordsTxt.Text = Global.PrjAbs.Keywords;
            this.CommentsTxt.Text = Global.PrjAbs.Comments;
        }
        /// <summary>
        /// 儲存按鈕
        /// </summary>
        private void SaveBtn_Click(object sender, EventArgs e) {
            // Only an exact empty string is rejected, so a title made only of spaces is accepted.
            if (TitleTxt.Text == "") {
                TitleWarningLbl.Visible = true;
                TitleTxt.Focus();
                return;
            }
            // Fields are written only after the title check passes, so a failed save never leaves
            // Global.PrjAbs partly updated.
            Global.PrjAbs.Title = TitleTxt.Text;
            Global.PrjAbs.Author = AuthorTxt.Text;
            Global.PrjAbs.Manager = ManagerTxt.Text;
            Global.PrjAbs.Company = CompanyTxt.Text;
            Global.PrjAbs.Category = CategoryTxt.Text;
            Global.PrjAbs.Keywords = KeywordsTxt.Text;
            Global.PrjAbs.Comments = CommentsTxt.Text;
            this.Close();
        }
        /// <summary>
        /// 標題文字修改
        /// </summary>
        private void TitleTxt_TextChanged(object sender, EventArgs e) {
            // This only hides the warning. Clearing the title again does not show it; only
            // SaveBtn_Click does that.
            if (TitleTxt.Text != "")
                TitleWarningLbl.Visible = false;
        }
    }
}
