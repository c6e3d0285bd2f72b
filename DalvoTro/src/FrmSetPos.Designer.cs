namespace DalvoTro
{
    partial class FrmSetPos
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TimespanSelector TimespanSelect;
        private System.Windows.Forms.Button BtnSet;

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
            this.TimespanSelect = new DalvoTro.TimespanSelector();
            this.BtnSet = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // TimespanSelect
            // 
            this.TimespanSelect.ChangeUnit = 1;
            this.TimespanSelect.Location = new System.Drawing.Point(4, 5);
            this.TimespanSelect.Margin = new System.Windows.Forms.Padding(0);
            this.TimespanSelect.Maximum = 359999900;
            this.TimespanSelect.Minimum = 0;
            this.TimespanSelect.Name = "TimespanSelect";
            this.TimespanSelect.Size = new System.Drawing.Size(96, 22);
            this.TimespanSelect.TabIndex = 0;
            this.TimespanSelect.TimespanInMs = 0;
            // 
            // BtnSet
            // 
            this.BtnSet.Location = new System.Drawing.Point(103, 4);
            this.BtnSet.Name = "BtnSet";
            this.BtnSet.Size = new System.Drawing.Size(53, 23);
            this.BtnSet.TabIndex = 1;
            this.BtnSet.Text = "設定";
            this.BtnSet.UseVisualStyleBackColor = true;
            this.BtnSet.Click += new System.EventHandler(this.BtnSet_Click);
            // 
            // FrmSetPos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(161, 33);
            this.Controls.Add(this.BtnSet);
            this.Controls.Add(this.TimespanSelect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmSetPos";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmSetPos";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
