using System;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
    /// <summary>
    /// Borderless pop-up holding a PowerPointColorPicker at Location. It closes itself as soon as
    /// a colour is picked or when it loses the focus to another window; the opener reads
    /// SelectedColor in its FormClosed handler.
    /// </summary>
    public class PowerPointColorPickerDropDown : Form
    {
        private PowerPointColorPicker m_ColorPicker;
        private Form m_frmOpener;

        public PowerPointColorPickerDropDown()
        {
            InitializeComponent();
            m_frmOpener = Form.ActiveForm;
        }

        public Color SelectedColor
        {
            get { return m_ColorPicker.SelectedColor; }
            set { m_ColorPicker.SelectedColor = value; }
        }

        private void ColorPicker_OnColorSelected(object sender, EventArgs e)
        {
            Close();
        }

        private void PowerPointColorPickerDropDown_Deactivate(object sender, EventArgs e)
        {
            // The picker's other-colour dialog takes the focus while the choice goes on, so the
            // check waits until the newly active window is known.
            BeginInvoke(new MethodInvoker(CloseIfLeft));
        }

        private void CloseIfLeft()
        {
            Form frmActive = Form.ActiveForm;
            if (IsDisposed || frmActive == this || (frmActive != null && frmActive != m_frmOpener && frmActive.Modal))
                return;

            Close();
        }

        private void InitializeComponent()
        {
            m_ColorPicker = new PowerPointColorPicker();
            SuspendLayout();

            m_ColorPicker.Location = new Point(1, 1);
            m_ColorPicker.Name = "PowerPointColorPicker";
            m_ColorPicker.TabIndex = 0;
            m_ColorPicker.OnColorSelected += new EventHandler(ColorPicker_OnColorSelected);

            AutoScaleMode = AutoScaleMode.None;
            BackColor = SystemColors.ControlDark;
            ClientSize = new Size(m_ColorPicker.Width + 2, m_ColorPicker.Height + 2);
            Controls.Add(m_ColorPicker);
            FormBorderStyle = FormBorderStyle.None;
            Name = "PowerPointColorPickerDropDown";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            Deactivate += new EventHandler(PowerPointColorPickerDropDown_Deactivate);
            ResumeLayout(false);
        }
    }
}
