/*
 * Shows a small always-on-top tool window where the user picks a time span in milliseconds and
 * confirms it with a button. The three properties pass straight through to the embedded selector
 * control. Subscribers to TimespanChanged hear about a change only when the button is clicked, and
 * then read Timespan themselves.
 */
using System;
using System.Windows.Forms;

namespace DalvoTro
{
    public partial class FrmSetPos : Form
    {
        public event EventHandler TimespanChanged;

        public int Timespan
        {
            get
            {
                return TimespanSelect.TimespanInMs;
            }
            set
            {
                TimespanSelect.TimespanInMs = value;
            }
        }
        public int MaxTimespan
        {
            get
            {
                return TimespanSelect.Maximum;
            }
            set
            {
                TimespanSelect.Maximum = value;
            }
        }
        public int MinTimespan
        {
            get
            {
                return TimespanSelect.Minimum;
            }
            set
            {
                TimespanSelect.Minimum = value;
            }
        }

        public FrmSetPos(int nMinTimespan, int nMaxTimespan, int nTimespanInMs)
        {
            InitializeComponent();
            InitText();

            TimespanSelect.Minimum = nMinTimespan;
            TimespanSelect.Maximum = nMaxTimespan;
            TimespanSelect.TimespanInMs = nTimespanInMs;
        }

        /// <summary>
        /// Changing the selector alone raises nothing, and with no subscribers the click has no
        /// effect.
        /// </summary>
        private void BtnSet_Click(object sender, EventArgs e)
        {
            if (TimespanChanged != null)
            {
                TimespanChanged.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Runs after InitializeComponent, so the looked-up captions replace the designer's text.
        /// </summary>
        private void InitText()
        {
            this.Text = Lang.GetResource(this.Name, "FrmSetPos", "");
            this.BtnSet.Text = Lang.GetResource(this.Name, "BtnSet", "");
        }
    }
}
