using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
    public class FrmAniSlider : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel BottomAniPanel;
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
        public AnimationSlider m_AniSlider;
        private void InitializeComponent()
        {
            this.BottomAniPanel = new System.Windows.Forms.Panel();
            this.m_AniSlider = new AnimationSlider();
            this.BottomAniPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BottomAniPanel
            // 
            this.BottomAniPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.BottomAniPanel.Controls.Add(this.m_AniSlider);
            this.BottomAniPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BottomAniPanel.Location = new System.Drawing.Point(0, 0);
            this.BottomAniPanel.Name = "BottomAniPanel";
            this.BottomAniPanel.Size = new System.Drawing.Size(492, 26);
            this.BottomAniPanel.TabIndex = 11;
            this.BottomAniPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BottomAniPanel_MouseDown);
            // 
            // m_AniSlider
            // 
            this.m_AniSlider.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_AniSlider.BlockCount = 1;
            this.m_AniSlider.Location = new System.Drawing.Point(11, 5);
            this.m_AniSlider.Name = "m_AniSlider";
            this.m_AniSlider.SelectedIndex = -1;
            this.m_AniSlider.Size = new System.Drawing.Size(477, 16);
            this.m_AniSlider.TabIndex = 0;
            this.m_AniSlider.SelectedIndexChange += new System.EventHandler(this.m_AniSlider_SelectedIndexChange);
            this.m_AniSlider.MouseLeave += new System.EventHandler(this.m_AniSlider_MouseLeave);
            this.m_AniSlider.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_AniSlider_MouseMove);
            // 
            // FrmAniSlider
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 26);
            this.Controls.Add(this.BottomAniPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAniSlider";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "動畫過濾";
            this.TopMost = true;
            this.BottomAniPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public FrmAniSlider()
        {
            InitializeComponent();
            Text = Lang.GetResource(Name, "FrmAniSlider");
        }

        private void BottomAniPanel_MouseDown(object sender, MouseEventArgs e)
        {
            m_AniSlider.SelectedIndex = -1;
            Text = Lang.GetResource(Name, "FrmAniSlider");
        }

        private void m_AniSlider_MouseLeave(object sender, EventArgs e)
        {
            Text = Lang.GetResource(Name, "FrmAniSlider");
            if (m_AniSlider.SelectedIndex > 0)
                Text += " - "  + Lang.GetResource(Name, "strAnimation") + (m_AniSlider.SelectedIndex) + " " + Lang.GetResource(Name, "strEnd");
            else if (m_AniSlider.SelectedIndex == 0)
                Text += " - " + Lang.GetResource(Name, "strNoAni");
        }

        private void m_AniSlider_SelectedIndexChange(object sender, EventArgs e)
        {
            Text = Lang.GetResource(Name, "FrmAniSlider");
            if (m_AniSlider.SelectedIndex > 0)
                Text += " - " + Lang.GetResource(Name, "strAnimation") + (m_AniSlider.SelectedIndex) + " " + Lang.GetResource(Name, "strEnd");
            else if (m_AniSlider.SelectedIndex == 0)
                Text += " - " + Lang.GetResource(Name, "strNoAni");
        }

        private void m_AniSlider_MouseMove(object sender, MouseEventArgs e)
        {
            Text = Lang.GetResource(Name, "FrmAniSlider");
            if (m_AniSlider.HoverIndex > 0)
                Text += " - " + Lang.GetResource(Name, "strAnimation") + (m_AniSlider.HoverIndex) + " " + Lang.GetResource(Name, "strEnd");
            else if (m_AniSlider.HoverIndex == 0)
                Text += " - " + Lang.GetResource(Name, "strNoAni");
        }
    }
}
