/*
 * A modal dialog that collects a theme name and a thumbnail no larger than 240x135. The
 * constructor shows a copy of the caller's current thumbnail and a name, and in non-overwrite mode
 * hides the description and shrinks the layout. Picking an image file loads it, scales it to fit
 * 240x135, shows it and enables the restore button, which puts back a fresh copy of the default
 * bitmap. Save refuses a blank name and otherwise closes with OK, after which the caller reads
 * ThemeThumb and ThemeName.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security;


namespace DalvoTro
{
    public class FrmSetThemeInfo : Form
    {
        private System.ComponentModel.IContainer components;
        private OpenFileDialog OfdThemeThumb;
        private Panel PanelThemeInfo;
        private Label LblPath;
        private Label LblThemeThumb;
        private Label LblThemeName;
        private TextBox TxtThemeName;
        private Button BtnSelectThumb;
        private PictureBox PicThemeThumb;
        private Button BtnSave;
        private Button BtnCancel;
        private Label LblThumbSize;
        private Button BtnDefaultThumb;
        private Label LblDescription;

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
            this.OfdThemeThumb = new System.Windows.Forms.OpenFileDialog();
            this.PanelThemeInfo = new System.Windows.Forms.Panel();
            this.BtnDefaultThumb = new System.Windows.Forms.Button();
            this.LblThumbSize = new System.Windows.Forms.Label();
            this.LblPath = new System.Windows.Forms.Label();
            this.LblThemeThumb = new System.Windows.Forms.Label();
            this.LblThemeName = new System.Windows.Forms.Label();
            this.TxtThemeName = new System.Windows.Forms.TextBox();
            this.BtnSelectThumb = new System.Windows.Forms.Button();
            this.PicThemeThumb = new System.Windows.Forms.PictureBox();
            this.BtnSave = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.LblDescription = new System.Windows.Forms.Label();
            this.PanelThemeInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicThemeThumb)).BeginInit();
            this.SuspendLayout();
            // 
            // OfdThemeThumb
            // 
            this.OfdThemeThumb.FileName = "openFileDialog1";
            // 
            // PanelThemeInfo
            // 
            this.PanelThemeInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelThemeInfo.Controls.Add(this.BtnDefaultThumb);
            this.PanelThemeInfo.Controls.Add(this.LblThumbSize);
            this.PanelThemeInfo.Controls.Add(this.LblPath);
            this.PanelThemeInfo.Controls.Add(this.LblThemeThumb);
            this.PanelThemeInfo.Controls.Add(this.LblThemeName);
            this.PanelThemeInfo.Controls.Add(this.TxtThemeName);
            this.PanelThemeInfo.Controls.Add(this.BtnSelectThumb);
            this.PanelThemeInfo.Controls.Add(this.PicThemeThumb);
            this.PanelThemeInfo.Location = new System.Drawing.Point(10, 42);
            this.PanelThemeInfo.Name = "PanelThemeInfo";
            this.PanelThemeInfo.Size = new System.Drawing.Size(331, 221);
            this.PanelThemeInfo.TabIndex = 0;
            // 
            // BtnDefaultThumb
            // 
            this.BtnDefaultThumb.Location = new System.Drawing.Point(16, 118);
            this.BtnDefaultThumb.Name = "BtnDefaultThumb";
            this.BtnDefaultThumb.Size = new System.Drawing.Size(59, 25);
            this.BtnDefaultThumb.TabIndex = 13;
            this.BtnDefaultThumb.Text = "預設值";
            this.BtnDefaultThumb.UseVisualStyleBackColor = true;
            this.BtnDefaultThumb.Click += new System.EventHandler(this.BtnDefaultThumb_Click);
            // 
            // LblThumbSize
            // 
            this.LblThumbSize.Location = new System.Drawing.Point(3, 60);
            this.LblThumbSize.Name = "LblThumbSize";
            this.LblThumbSize.Size = new System.Drawing.Size(74, 24);
            this.LblThumbSize.TabIndex = 12;
            this.LblThumbSize.Text = "(240 x 135)";
            this.LblThumbSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblPath
            // 
            this.LblPath.AutoEllipsis = true;
            this.LblPath.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.LblPath.Location = new System.Drawing.Point(79, 189);
            this.LblPath.Name = "LblPath";
            this.LblPath.Size = new System.Drawing.Size(242, 18);
            this.LblPath.TabIndex = 11;
            this.LblPath.Text = "預設";
            this.LblPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LblThemeThumb
            // 
            this.LblThemeThumb.Location = new System.Drawing.Point(1, 43);
            this.LblThemeThumb.Name = "LblThemeThumb";
            this.LblThemeThumb.Size = new System.Drawing.Size(74, 24);
            this.LblThemeThumb.TabIndex = 10;
            this.LblThemeThumb.Text = "佈景縮圖";
            this.LblThemeThumb.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblThemeName
            // 
            this.LblThemeName.Location = new System.Drawing.Point(1, 10);
            this.LblThemeName.Name = "LblThemeName";
            this.LblThemeName.Size = new System.Drawing.Size(74, 24);
            this.LblThemeName.TabIndex = 9;
            this.LblThemeName.Text = "佈景名稱";
            this.LblThemeName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TxtThemeName
            // 
            this.TxtThemeName.Location = new System.Drawing.Point(81, 10);
            this.TxtThemeName.Name = "TxtThemeName";
            this.TxtThemeName.Size = new System.Drawing.Size(240, 22);
            this.TxtThemeName.TabIndex = 8;
            // 
            // BtnSelectThumb
            // 
            this.BtnSelectThumb.Location = new System.Drawing.Point(16, 87);
            this.BtnSelectThumb.Name = "BtnSelectThumb";
            this.BtnSelectThumb.Size = new System.Drawing.Size(59, 25);
            this.BtnSelectThumb.TabIndex = 7;
            this.BtnSelectThumb.Text = "變更";
            this.BtnSelectThumb.UseVisualStyleBackColor = true;
            this.BtnSelectThumb.Click += new System.EventHandler(this.BtnSelectThumb_Click);
            // 
            // PicThemeThumb
            // 
            this.PicThemeThumb.Location = new System.Drawing.Point(81, 43);
            this.PicThemeThumb.Name = "PicThemeThumb";
            this.PicThemeThumb.Size = new System.Drawing.Size(240, 135);
            this.PicThemeThumb.TabIndex = 6;
            this.PicThemeThumb.TabStop = false;
            // 
            // BtnSave
            // 
            this.BtnSave.Location = new System.Drawing.Point(216, 269);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new System.Drawing.Size(59, 25);
            this.BtnSave.TabIndex = 1;
            this.BtnSave.Text = "儲存";
            this.BtnSave.UseVisualStyleBackColor = true;
            this.BtnSave.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Location = new System.Drawing.Point(281, 269);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(59, 25);
            this.BtnCancel.TabIndex = 2;
            this.BtnCancel.Text = "取消";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // LblDescription
            // 
            this.LblDescription.Location = new System.Drawing.Point(10, 7);
            this.LblDescription.Name = "LblDescription";
            this.LblDescription.Size = new System.Drawing.Size(330, 30);
            this.LblDescription.TabIndex = 3;
            this.LblDescription.Text = "Description";
            this.LblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FrmSetThemeInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 299);
            this.Controls.Add(this.LblDescription);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnSave);
            this.Controls.Add(this.PanelThemeInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSetThemeInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "另存為佈景主題";
            this.PanelThemeInfo.ResumeLayout(false);
            this.PanelThemeInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicThemeThumb)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Kept by reference and copied on each restore, so the caller must keep it alive while the
        /// dialog is open.
        /// </summary>
        private Bitmap m_bmpDefaultThemeThumb;
        /// <summary>
        /// True shows the description text and leaves the restore button enabled from the start.
        /// </summary>
        private bool m_bOverwrite;

        /// <summary>
        /// Returns the picture box's own image, not a copy, so it is whatever was last picked or
        /// restored.
        /// </summary>
        public Bitmap ThemeThumb
        {
            get { return (Bitmap)PicThemeThumb.Image; }
        }

        public string ThemeName
        {
            // Trims and then XML-escapes the name, so it can differ from what was typed (e.g. "&"
            // becomes "&amp;").
            get { return SecurityElement.Escape(TxtThemeName.Text.Trim()); }
        }

        public FrmSetThemeInfo(Bitmap bmpDefaultThumb, Bitmap bmpOriginalThumb, bool bOverwrite, String strThemeName = "")
        {
            InitializeComponent();
            m_bmpDefaultThemeThumb = bmpDefaultThumb;
            // Shows a copy, so disposing the shown image later never disposes the caller's bitmap.
            PicThemeThumb.Image = new Bitmap(bmpOriginalThumb);
            // An empty name falls back to the localized default name.
            TxtThemeName.Text = (strThemeName == "" ? Lang.GetResource(this.Name, "CustomTheme") : strThemeName);
            m_bOverwrite = bOverwrite;
            if (!bOverwrite)
            {
                SetDescriptionDisappear();
                // Stays disabled until a custom image is picked.
                BtnDefaultThumb.Enabled = false;
            }
            InitText();
        }

        /// <summary>
        /// Must run after InitializeComponent because it reads designer sizes. With the
        /// description's height of 30, the panel moves from Y 42 to 12 and both buttons from 269 to
        /// 239.
        /// </summary>
        private void SetDescriptionDisappear()
        {
            // Removes the description's height and moves the panel and buttons up by the same
            // amount.
            this.Height -= LblDescription.Height;
            PanelThemeInfo.Location = new Point(PanelThemeInfo.Location.X, PanelThemeInfo.Location.Y - LblDescription.Height);
            BtnSave.Location = new Point(BtnSave.Location.X, BtnSave.Location.Y - LblDescription.Height);
            BtnCancel.Location = new Point(BtnCancel.Location.X, BtnCancel.Location.Y - LblDescription.Height);
            LblDescription.Visible = false;
        }

        /// <summary>
        /// Runs after m_bOverwrite is set, because only overwrite mode loads the description text;
        /// it replaces the designer's placeholder texts.
        /// </summary>
        private void InitText()
        {
            this.Text = Lang.GetResource(this.Name, "FrmSetThemeInfo");
            LblThemeName.Text = Lang.GetResource(this.Name, "LblThemeName");
            LblThemeThumb.Text = Lang.GetResource(this.Name, "LblThemeThumb");
            LblThumbSize.Text = "(" + 240 + "x" + 135 + ")";
            // An empty path label means no custom file is in use; the restore handler clears it
            // again.
            LblPath.Text = "";
            BtnCancel.Text = Lang.GetResource(this.Name, "BtnCancel");
            BtnSave.Text = Lang.GetResource(this.Name, "BtnSave");
            BtnSelectThumb.Text = Lang.GetResource(this.Name, "BtnSelectThumb");
            BtnDefaultThumb.Text = Lang.GetResource(this.Name, "BtnDefaultThumb");
            if (m_bOverwrite)
                LblDescription.Text = Lang.GetResource(this.Name, "LblDescription");
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only name keeps the dialog open.
            if(TxtThemeName.Text.Trim() == "")
            {
                MessageBox.Show(Lang.GetResource(this.Name, "msgThemeNameCannotBeBlank"));
                return;
            }
            // Closing with OK ends the caller's ShowDialog, which can then read the two
            // properties.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void BtnSelectThumb_Click(object sender, EventArgs e)
        {
            // Clearing the name stops the designer's placeholder or the previous pick from being
            // prefilled.
            OfdThemeThumb.FileName = "";
            OfdThemeThumb.Filter = "Image File (*.bmp, *.gif, *.jpg, *.png, *.tiff)|*.bmp;*.gif;*.jpg;*.png;*.tiff";
            OfdThemeThumb.Title = "Open Image File";
            if (OfdThemeThumb.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            Bitmap bmpSrc;
            try
            {
                // Unreadable or unsupported images raise ArgumentException or
                // OutOfMemoryException, shown as a message; any other exception is not caught
                // here.
                bmpSrc = new Bitmap(OfdThemeThumb.FileName);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is OutOfMemoryException)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            // The box matches the picture box size, so the scaled image always fits inside it,
            // though one side may fall short.
            Rectangle rc = GetFitRect(bmpSrc.Width, bmpSrc.Height, 240, 135);

            // The target bitmap has exactly the fitted size, so DrawImage stretches the whole
            // source into it without cropping.
            Bitmap bmpDst = new Bitmap(rc.Width, rc.Height);
            using (Graphics graphics = Graphics.FromImage(bmpDst))
            {
                graphics.DrawImage(bmpSrc, 0, 0, bmpDst.Width, bmpDst.Height);
            }
            // The source bitmap comes from a file, so it is disposed once drawn; the file stays
            // locked until then.
            bmpSrc.Dispose();
            PicThemeThumb.Image = bmpDst;
            LblPath.Text = OfdThemeThumb.FileName;
            BtnDefaultThumb.Enabled = true;
        }

        /// <summary>
        /// Reachable once a custom image has been picked, or from the start in overwrite mode; it
        /// disables itself until the next pick.
        /// </summary>
        private void BtnDefaultThumb_Click(object sender, EventArgs e)
        {
            BtnDefaultThumb.Enabled = false;
            // The current image is always a copy owned by this form, so disposing it here is
            // local.
            PicThemeThumb.Image.Dispose();
            PicThemeThumb.Image = new Bitmap(m_bmpDefaultThemeThumb);
            LblPath.Text = "";
        }

        /// <summary>
        /// Scales to fit inside the target box while keeping the aspect ratio, using the smaller of
        /// the two ratios. Small images are scaled up too. Only Width and Height are set; X and Y
        /// stay 0. Example: 480x135 into 240x135 gives ratios 0.5 and 1.0, so the result is 240x67
        /// (33.75 truncated to 33.75→67 after the int cast).
        /// </summary>
        private Rectangle GetFitRect(int nSrcWidth, int nSrcHeight, int nDstWidth, int nDstHeight)
        {
            // Float division keeps fractional ratios; integer division would give 0 for most
            // downsizing cases.
            float fRatioX = (float)nDstWidth / nSrcWidth;
            float fRatioY = (float)nDstHeight / nSrcHeight;
            Rectangle rc = new Rectangle();
            // Both sides use the same smaller ratio, so proportions hold. Example: 120x270 into
            // 240x135 gives ratios 2.0 and 0.5; 0.5 is used, giving 60x135.
            rc.Width = (fRatioX < fRatioY ? (int)(nSrcWidth * fRatioX) : (int)(nSrcWidth * fRatioY));
            rc.Height = (fRatioX < fRatioY ? (int)(nSrcHeight * fRatioX) : (int)(nSrcHeight * fRatioY));
            return rc;
        }

    }
}
