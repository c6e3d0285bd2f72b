/*
 * A dialog for the grid spacing (1 to 10 pixels) and grid visibility, both loaded from Global
 * fields. OK writes the spinner value to Global.nGridSize. The check box never writes
 * Global.m_bGridVisible itself; each change instead raises CallGridVisibleBtnClick for subscribers
 * to act on. Cancel only closes the dialog, so the spacing is left as it was.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DalvoTro;

namespace DalvoTro
{
    public class FrmGridOption : System.Windows.Forms.Form
    {
        /// <summary>
        /// This event can only be subscribed after the constructor returns. So the CheckedChanged
        /// caused by loading Global.m_bGridVisible in the constructor finds no handler and is
        /// skipped.
        /// </summary>
        public event EventHandler CallGridVisibleBtnClick;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox GridOptionGroupBox;
        private System.Windows.Forms.Label GridUnitLbl;
        private System.Windows.Forms.Label GridOptionLbl;
        private System.Windows.Forms.NumericUpDown GridSizeUpDown;
        private System.Windows.Forms.CheckBox GridVisibleCheckBox;
        private System.Windows.Forms.Button GridOptionOkBtn;
        private System.Windows.Forms.Button GridOptionCancelBtn;

        public FrmGridOption()
        {
            InitializeComponent();

            this.Text = Lang.GetResource(this.Name, "FrmGridOption", this.Text);
            GridOptionGroupBox.Text = Lang.GetResource(this.Name, "GridOptionGroupBox", GridOptionGroupBox.Text);
            GridOptionLbl.Text = Lang.GetResource(this.Name, "GridOptionLbl", GridOptionLbl.Text);
            GridUnitLbl.Text = Lang.GetResource(this.Name, "GridUnitLbl", GridUnitLbl.Text);
            GridVisibleCheckBox.Text = Lang.GetResource(this.Name, "GridVisibleCheckBox", GridVisibleCheckBox.Text);
            GridOptionOkBtn.Text = Lang.GetResource(this.Name, "GridOptionOkBtn", GridOptionOkBtn.Text);
            GridOptionCancelBtn.Text = Lang.GetResource(this.Name, "GridOptionCancelBtn", GridOptionCancelBtn.Text);

            // The limits are set here rather than in the designer, and before Value. A
            // Global.nGridSize outside 1 to 10 makes the Value assignment throw.
            GridSizeUpDown.Minimum = 1;
            GridSizeUpDown.Maximum = 10;
            GridSizeUpDown.Value = Global.nGridSize;
            GridVisibleCheckBox.Checked = Global.m_bGridVisible;
        }

        private void GridOptionOkBtn_Click(object sender, EventArgs e)
        {           
            // The designer gives this button DialogResult.OK, so after Close the caller's
            // ShowDialog returns OK.
            Global.nGridSize = Convert.ToInt32(GridSizeUpDown.Value);
            this.Close();
        }

        private void GridVisibleCheckBox_CheckedChanged(object sender, EventArgs e)
        {        
            if (this.CallGridVisibleBtnClick != null) this.CallGridVisibleBtnClick(this, new EventArgs());            
        }

        private void GridOptionCancelBtn_Click(object sender, EventArgs e)
        {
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
            this.GridOptionGroupBox = new System.Windows.Forms.GroupBox();
            this.GridVisibleCheckBox = new System.Windows.Forms.CheckBox();
            this.GridUnitLbl = new System.Windows.Forms.Label();
            this.GridOptionLbl = new System.Windows.Forms.Label();
            this.GridSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.GridOptionOkBtn = new System.Windows.Forms.Button();
            this.GridOptionCancelBtn = new System.Windows.Forms.Button();
            this.GridOptionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridSizeUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // GridOptionGroupBox
            // 
            this.GridOptionGroupBox.Controls.Add(this.GridVisibleCheckBox);
            this.GridOptionGroupBox.Controls.Add(this.GridUnitLbl);
            this.GridOptionGroupBox.Controls.Add(this.GridOptionLbl);
            this.GridOptionGroupBox.Controls.Add(this.GridSizeUpDown);
            this.GridOptionGroupBox.Location = new System.Drawing.Point(12, 12);
            this.GridOptionGroupBox.Name = "GridOptionGroupBox";
            this.GridOptionGroupBox.Size = new System.Drawing.Size(260, 71);
            this.GridOptionGroupBox.TabIndex = 0;
            this.GridOptionGroupBox.TabStop = false;
            this.GridOptionGroupBox.Text = "格線設定";
            // 
            // GridVisibleCheckBox
            // 
            this.GridVisibleCheckBox.AutoSize = true;
            this.GridVisibleCheckBox.Location = new System.Drawing.Point(8, 49);
            this.GridVisibleCheckBox.Name = "GridVisibleCheckBox";
            this.GridVisibleCheckBox.Size = new System.Drawing.Size(120, 16);
            this.GridVisibleCheckBox.TabIndex = 3;
            this.GridVisibleCheckBox.Text = "在螢幕上顯示格線";
            this.GridVisibleCheckBox.UseVisualStyleBackColor = true;
            this.GridVisibleCheckBox.CheckedChanged += new System.EventHandler(this.GridVisibleCheckBox_CheckedChanged);
            // 
            // GridUnitLbl
            // 
            this.GridUnitLbl.AutoSize = true;
            this.GridUnitLbl.Location = new System.Drawing.Point(161, 23);
            this.GridUnitLbl.Name = "GridUnitLbl";
            this.GridUnitLbl.Size = new System.Drawing.Size(60, 12);
            this.GridUnitLbl.TabIndex = 2;
            this.GridUnitLbl.Text = "像素(Pixel)";
            // 
            // GridOptionLbl
            // 
            this.GridOptionLbl.Location = new System.Drawing.Point(6, 23);
            this.GridOptionLbl.Name = "GridOptionLbl";
            this.GridOptionLbl.Size = new System.Drawing.Size(61, 12);
            this.GridOptionLbl.TabIndex = 1;
            this.GridOptionLbl.Text = "間距：";
            this.GridOptionLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // GridSizeUpDown
            // 
            this.GridSizeUpDown.Location = new System.Drawing.Point(71, 21);
            this.GridSizeUpDown.Name = "GridSizeUpDown";
            this.GridSizeUpDown.Size = new System.Drawing.Size(74, 22);
            this.GridSizeUpDown.TabIndex = 0;
            // 
            // GridOptionOkBtn
            // 
            this.GridOptionOkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.GridOptionOkBtn.Location = new System.Drawing.Point(116, 89);
            this.GridOptionOkBtn.Name = "GridOptionOkBtn";
            this.GridOptionOkBtn.Size = new System.Drawing.Size(75, 23);
            this.GridOptionOkBtn.TabIndex = 1;
            this.GridOptionOkBtn.Text = "確定";
            this.GridOptionOkBtn.UseVisualStyleBackColor = true;
            this.GridOptionOkBtn.Click += new System.EventHandler(this.GridOptionOkBtn_Click);
            // 
            // GridOptionCancelBtn
            // 
            this.GridOptionCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.GridOptionCancelBtn.Location = new System.Drawing.Point(197, 89);
            this.GridOptionCancelBtn.Name = "GridOptionCancelBtn";
            this.GridOptionCancelBtn.Size = new System.Drawing.Size(75, 23);
            this.GridOptionCancelBtn.TabIndex = 2;
            this.GridOptionCancelBtn.Text = "取消";
            this.GridOptionCancelBtn.UseVisualStyleBackColor = true;
            this.GridOptionCancelBtn.Click += new System.EventHandler(this.GridOptionCancelBtn_Click);
            // 
            // FrmGridOption
            // 
            this.AcceptButton = this.GridOptionOkBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.GridOptionCancelBtn;
            this.ClientSize = new System.Drawing.Size(284, 117);
            this.Controls.Add(this.GridOptionCancelBtn);
            this.Controls.Add(this.GridOptionOkBtn);
            this.Controls.Add(this.GridOptionGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmGridOption";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "格線設定";
            this.GridOptionGroupBox.ResumeLayout(false);
            this.GridOptionGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridSizeUpDown)).EndInit();
            this.ResumeLayout(false);
        }
     
    }
}
