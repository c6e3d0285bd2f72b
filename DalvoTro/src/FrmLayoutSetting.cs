/*
 * A dialog that picks the slide canvas size in two steps: an aspect ratio, then a resolution
 * matching that ratio. The constructor builds the ratio list and the resolution list from fixed
 * presets plus the current Global size, and finds the ratio that matches that size. Load fills the
 * ratio combo and selects that ratio, which fires the handler that fills the resolution combo. OK
 * copies the chosen size into the public m_sizeLayout, which the caller reads after an OK result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
    public class FrmLayoutSetting : System.Windows.Forms.Form
    {
        //投影片大小
        public Size m_sizeLayout;

        //常見的長寬比列表
        public Size[] m_listAspectRatio;

        //常見的解析度列表
        public List<Size> m_listResolution;

        //常見長寬解析度中，和m_sizeLayout長寬比最接近的index
        public int m_nDefaultAspectIndex;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label SlideAspectRatioLbl;
        private System.Windows.Forms.ComboBox SlideAspectRatioCmb;
        private System.Windows.Forms.Label SlideResolutionLbl;
        private System.Windows.Forms.ComboBox SlideResolutionCmb;
        private System.Windows.Forms.Button OKBtn;
        private System.Windows.Forms.Button CancelBtn;

        public FrmLayoutSetting()
        {
            InitializeComponent();
            InitialText();

            //目前的長寬
            m_sizeLayout = new Size(Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);

            //設定常見長寬比
            m_listAspectRatio = new Size[3] { 
                new Size(16, 9), 
                new Size(4, 3), 
                new Size(16, 10) 
            };

            //常見的長寬解析度列表
            m_listResolution = new List<Size>();
            // Stays 0, meaning 16:9, when no preset ratio is within 0.01 of the current size. For
            // example, 1000x700 has a ratio of about 1.43 and matches none.
            m_nDefaultAspectIndex = 0;
            
            // 1364x768 has a ratio of 1.7760 against 1.7778 for 16:9. The difference of 0.0017 is
            // under the 0.01 tolerance, so it is listed as 16:9.
            Size[] listResolutionBasic = new Size[11]{ 
                new Size(1280,720),                 
                new Size(1024,576),                 
                new Size(640,360),
                new Size(1364,768),                 
                new Size(1920,1080),
                new Size(1280,960),
                new Size(1024,768),
                new Size(800,600),
                new Size(640,480),
                new Size(1280,800),
                new Size(1024,640)
            };

            // The current size is appended last, and only when it is not already a preset, so the
            // list never holds it twice. For example, 1000x700 becomes index 11.
            bool bHasLayout = false;
            foreach (Size sizeResolution in listResolutionBasic)
            {
                if (sizeResolution == m_sizeLayout)
                {
                    bHasLayout = true;
                }
                m_listResolution.Add( sizeResolution );
            }

            if (!bHasLayout)
            {
                m_listResolution.Add(m_sizeLayout);
            }

            int nDefaultAspectIndex = 0;
            // With a zero height, the float division gives infinity or NaN instead of throwing. No
            // ratio then matches, and the index stays 0.
            float fOriRatio = (float)m_sizeLayout.Width / (float)m_sizeLayout.Height;
            foreach (Size sizeData in m_listAspectRatio)
            {
                // For example, 1280x800 gives 1.6, which equals 16/10 exactly, so the index
                // becomes 2.
                if (Math.Abs((float)sizeData.Width / (float)sizeData.Height - fOriRatio) < 0.01)
                {
                    m_nDefaultAspectIndex = nDefaultAspectIndex;
                    break;
                }
                nDefaultAspectIndex++;
            }
        }

        private void InitialText()
        {
            this.Text = Lang.GetResource(this.Name, this.Name, this.Text);
            SlideAspectRatioLbl.Text = Lang.GetResource(this.Name, "SlideAspectRatioLbl", SlideAspectRatioLbl.Text);
            SlideResolutionLbl.Text = Lang.GetResource(this.Name, "SlideResolutionLbl", SlideResolutionLbl.Text);
            OKBtn.Text = Lang.GetResource(this.Name, "OKBtn", OKBtn.Text);
            CancelBtn.Text = Lang.GetResource(this.Name, "CancelBtn", CancelBtn.Text);
        }

        /// <summary>
        /// The combo starts at index -1, so setting SelectedIndex here fires
        /// SlideAspectRatioCmb_SelectedIndexChanged even for index 0. That fills the resolution
        /// list before the dialog appears.
        /// </summary>
        private void FrmLayoutSetting_Load(object sender, EventArgs e)
        {
            foreach (Size sizeData in m_listAspectRatio)
            {
                SlideAspectRatioCmb.Items.Add(sizeData.Width.ToString() + " x " + sizeData.Height.ToString());
            }
            SlideAspectRatioCmb.SelectedIndex = m_nDefaultAspectIndex;
        }  

        /// <summary>
        /// Each item wraps the Size itself. The combo shows ToString, for example "1280 x 720", and
        /// OKBtn_Click casts the item back to read sizeResolution.
        /// </summary>
        public class ComboboxItem
        {
            public Size sizeResolution { get; set; }
            public override string ToString()
            {
                return sizeResolution.Width.ToString() + " x " + sizeResolution.Height.ToString();
            }
        }

        private void SlideAspectRatioCmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            Size sizeRatio = m_listAspectRatio[SlideAspectRatioCmb.SelectedIndex];
            float fRatio = (float)sizeRatio.Width / (float)sizeRatio.Height;

            SlideResolutionCmb.Items.Clear();
            // If the current size is not in this ratio, the first match stays selected. A 1000x700
            // canvas is never listed, because its ratio matches no preset.
            int nSelectIndex = 0;
            foreach (Size sizeResolution in m_listResolution)
            {
                if (Math.Abs((float)sizeResolution.Width / (float)sizeResolution.Height - fRatio) < 0.01)
                {
                    ComboboxItem item = new ComboboxItem();
                    item.sizeResolution = sizeResolution;
                    SlideResolutionCmb.Items.Add(item);
                    if (m_sizeLayout == sizeResolution)
                    {
                        nSelectIndex = SlideResolutionCmb.Items.Count - 1;
                    }
                }
            }
            // Every preset ratio has at least one preset resolution within tolerance (16:9 has
            // 1280x720, 4:3 has 1024x768, 16:10 has 1280x800). So index 0 always exists here.
            SlideResolutionCmb.SelectedIndex = nSelectIndex;
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            // If nothing is selected, m_sizeLayout keeps the size taken from Global in the
            // constructor.
            if (SlideResolutionCmb.SelectedItem != null)
            {
                m_sizeLayout = ((ComboboxItem)SlideResolutionCmb.SelectedItem).sizeResolution;
            }
            // The OK button has no designer DialogResult, so the result is set here. Cancel relies
            // on CancelBtn's designer DialogResult.Cancel and leaves m_sizeLayout unchanged.
            this.DialogResult = DialogResult.OK;
            this.Close();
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
            this.SlideAspectRatioLbl = new System.Windows.Forms.Label();
            this.SlideAspectRatioCmb = new System.Windows.Forms.ComboBox();
            this.SlideResolutionLbl = new System.Windows.Forms.Label();
            this.SlideResolutionCmb = new System.Windows.Forms.ComboBox();
            this.OKBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SlideAspectRatioLbl
            // 
            this.SlideAspectRatioLbl.AutoSize = true;
            this.SlideAspectRatioLbl.Location = new System.Drawing.Point(12, 9);
            this.SlideAspectRatioLbl.Name = "SlideAspectRatioLbl";
            this.SlideAspectRatioLbl.Size = new System.Drawing.Size(65, 12);
            this.SlideAspectRatioLbl.TabIndex = 0;
            this.SlideAspectRatioLbl.Text = "投影片比例";
            // 
            // SlideAspectRatioCmb
            // 
            this.SlideAspectRatioCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SlideAspectRatioCmb.FormattingEnabled = true;
            this.SlideAspectRatioCmb.Location = new System.Drawing.Point(14, 24);
            this.SlideAspectRatioCmb.Name = "SlideAspectRatioCmb";
            this.SlideAspectRatioCmb.Size = new System.Drawing.Size(156, 20);
            this.SlideAspectRatioCmb.TabIndex = 1;
            this.SlideAspectRatioCmb.SelectedIndexChanged += new System.EventHandler(this.SlideAspectRatioCmb_SelectedIndexChanged);
            // 
            // SlideResolutionLbl
            // 
            this.SlideResolutionLbl.AutoSize = true;
            this.SlideResolutionLbl.Location = new System.Drawing.Point(12, 60);
            this.SlideResolutionLbl.Name = "SlideResolutionLbl";
            this.SlideResolutionLbl.Size = new System.Drawing.Size(77, 12);
            this.SlideResolutionLbl.TabIndex = 2;
            this.SlideResolutionLbl.Text = "投影片解析度";
            // 
            // SlideResolutionCmb
            // 
            this.SlideResolutionCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SlideResolutionCmb.FormattingEnabled = true;
            this.SlideResolutionCmb.Location = new System.Drawing.Point(14, 75);
            this.SlideResolutionCmb.Name = "SlideResolutionCmb";
            this.SlideResolutionCmb.Size = new System.Drawing.Size(156, 20);
            this.SlideResolutionCmb.TabIndex = 3;
            // 
            // OKBtn
            // 
            this.OKBtn.Location = new System.Drawing.Point(12, 116);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(75, 23);
            this.OKBtn.TabIndex = 4;
            this.OKBtn.Text = "OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(93, 116);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 5;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // FrmLayoutSetting
            // 
            this.AcceptButton = this.OKBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(184, 151);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.SlideResolutionCmb);
            this.Controls.Add(this.SlideResolutionLbl);
            this.Controls.Add(this.SlideAspectRatioCmb);
            this.Controls.Add(this.SlideAspectRatioLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLayoutSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "版面設定";
            this.Load += new System.EventHandler(this.FrmLayoutSetting_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
