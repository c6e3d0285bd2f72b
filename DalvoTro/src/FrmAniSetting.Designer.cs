namespace DalvoTro
{
    partial class FrmAniSetting
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label LblEffect;
        private System.Windows.Forms.ComboBox CmbEffect;
        private System.Windows.Forms.Label LblOption;
        private System.Windows.Forms.ComboBox CmbOption;
        private System.Windows.Forms.Label LblDuration;
        private System.Windows.Forms.NumericUpDown NumDuration;
        private System.Windows.Forms.Button BtnOK;
        private System.Windows.Forms.Button BtnCancel;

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
            this.LblEffect = new System.Windows.Forms.Label();
            this.CmbEffect = new System.Windows.Forms.ComboBox();
            this.LblOption = new System.Windows.Forms.Label();
            this.CmbOption = new System.Windows.Forms.ComboBox();
            this.LblDuration = new System.Windows.Forms.Label();
            this.NumDuration = new System.Windows.Forms.NumericUpDown();
            this.BtnOK = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.NumDuration)).BeginInit();
            this.SuspendLayout();
            // 
            // LblEffect
            // 
            this.LblEffect.AutoSize = true;
            this.LblEffect.Location = new System.Drawing.Point(10, 14);
            this.LblEffect.Name = "LblEffect";
            this.LblEffect.Size = new System.Drawing.Size(41, 12);
            this.LblEffect.TabIndex = 0;
            this.LblEffect.Text = "LblEffect";
            // 
            // CmbEffect
            // 
            this.CmbEffect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbEffect.Location = new System.Drawing.Point(96, 10);
            this.CmbEffect.Name = "CmbEffect";
            this.CmbEffect.Size = new System.Drawing.Size(120, 20);
            this.CmbEffect.TabIndex = 1;
            this.CmbEffect.SelectedIndexChanged += new System.EventHandler(this.CmbEffect_SelectedIndexChanged);
            // 
            // LblOption
            // 
            this.LblOption.AutoSize = true;
            this.LblOption.Location = new System.Drawing.Point(10, 42);
            this.LblOption.Name = "LblOption";
            this.LblOption.Size = new System.Drawing.Size(41, 12);
            this.LblOption.TabIndex = 2;
            this.LblOption.Text = "LblOption";
            // 
            // CmbOption
            // 
            this.CmbOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbOption.Location = new System.Drawing.Point(96, 38);
            this.CmbOption.Name = "CmbOption";
            this.CmbOption.Size = new System.Drawing.Size(120, 20);
            this.CmbOption.TabIndex = 3;
            // 
            // LblDuration
            // 
            this.LblDuration.AutoSize = true;
            this.LblDuration.Location = new System.Drawing.Point(10, 70);
            this.LblDuration.Name = "LblDuration";
            this.LblDuration.Size = new System.Drawing.Size(41, 12);
            this.LblDuration.TabIndex = 4;
            this.LblDuration.Text = "LblDuration";
            // 
            // NumDuration
            // 
            this.NumDuration.DecimalPlaces = 1;
            this.NumDuration.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.NumDuration.Location = new System.Drawing.Point(96, 66);
            this.NumDuration.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.NumDuration.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.NumDuration.Name = "NumDuration";
            this.NumDuration.Size = new System.Drawing.Size(120, 22);
            this.NumDuration.TabIndex = 5;
            this.NumDuration.Value = new decimal(new int[] { 7, 0, 0, 65536 });
            // 
            // BtnOK
            // 
            this.BtnOK.Location = new System.Drawing.Point(60, 100);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(75, 23);
            this.BtnOK.TabIndex = 6;
            this.BtnOK.Text = "OK";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(141, 100);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 7;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // FrmAniSetting
            // 
            this.AcceptButton = this.BtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(228, 133);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.NumDuration);
            this.Controls.Add(this.LblDuration);
            this.Controls.Add(this.CmbOption);
            this.Controls.Add(this.LblOption);
            this.Controls.Add(this.CmbEffect);
            this.Controls.Add(this.LblEffect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmAniSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FrmAniSetting";
            ((System.ComponentModel.ISupportInitialize)(this.NumDuration)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
