using System;
using System.Windows.Forms;

namespace DalvoTro
{
    /// <summary>
    /// Modeless volume slider for the selected video object. Volume runs 0.0 to 4.0 (1.0 is the
    /// source level); the slider holds it in percent.
    /// </summary>
    public partial class FrmAudioVolume : Form
    {
        /// <summary>
        /// Raised only when the user moves the slider, not when Volume is set by code.
        /// </summary>
        public event EventHandler OnVolumeChanged;

        public float Volume
        {
            get
            {
                return TrackVolume.Value / 100.0f;
            }
            set
            {
                TrackVolume.Value = (int)Math.Round(value * 100);
                UpdateVolumeText();
            }
        }

        public FrmAudioVolume()
        {
            InitializeComponent();
            InitText();
            UpdateVolumeText();
        }

        private void InitText()
        {
            this.Text = Lang.GetResource(this.Name, "FrmAudioVolume", "Volume");
        }

        public void EnableControl(bool bEnable)
        {
            TrackVolume.Enabled = bEnable;
        }

        private void UpdateVolumeText()
        {
            LblVolume.Text = TrackVolume.Value + "%";
        }

        private void TrackVolume_Scroll(object sender, EventArgs e)
        {
            UpdateVolumeText();
            if (OnVolumeChanged != null)
            {
                OnVolumeChanged(this, new EventArgs());
            }
        }
    }
}
