/*
 * Lets the user pick full screen, a fixed region or a chosen window as the recording area, and
 * keeps four numeric boxes in step with the RegionBondary of the indicator passed in. The
 * constructor takes limits from the primary screen, loads localized text, seeds the boxes from the
 * indicator and only then hooks their ValueChanged handlers. Edits in the boxes push a clamped
 * rectangle to the indicator, and the indicator's RegionBondaryChanged event writes new bounds
 * back into the boxes. One CheckedChanged handler serves all three radios: it enables or disables
 * the boxes and shows or hides the indicators. Window mode opens a WindowRegionIndicator whose
 * closing either applies its bounds or falls back to full screen.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;


namespace DalvoTro
{
    partial class FrmRecRegionSetting : Form
    {
        /// <summary>
        /// Smallest width and height allowed, in pixels; it is also subtracted from the X and Y
        /// maxima so that a region of this size still fits on screen.
        /// </summary>
        private readonly int MinValue;
        private readonly int MaxWidth;
        private readonly int MaxHeight;
        private RecordRegionIndicator regionIndicator;
        private WindowRegionIndicator windowRegionIndicator;

        public FrmRecRegionSetting(RecordRegionIndicator regionIndicator)
        {
            this.MinValue = 50;
            // The primary screen size is read once here, so these limits do not follow a later
            // change of resolution.
            this.MaxWidth = Screen.PrimaryScreen.Bounds.Width;
            this.MaxHeight = Screen.PrimaryScreen.Bounds.Height;

            InitializeComponent();
            InitialText();
            // Must come after InitialText, which replaces the label text; on a 1920x1080 screen
            // the localized label ends in " 1920x1080".
            boundsLbl.Text = boundsLbl.Text + " " + Screen.PrimaryScreen.Bounds.Width + "x" + Screen.PrimaryScreen.Bounds.Height;
            defaultLink.Text = defaultLink.Text + " (" + Global.nSlideCanvasWidth + "x" + Global.nSlideCanvasHeight + ")";

            // X may go no further than the screen width minus MinValue, e.g. 1920 − 50 = 1870,
            // leaving room for the minimum width.
            this.XValue.Maximum = this.MaxWidth - this.MinValue;
            this.YValue.Maximum = this.MaxHeight - this.MinValue;
            this.WidthValue.Maximum = this.MaxWidth;
            this.WidthValue.Minimum = this.MinValue;
            this.HeightValue.Maximum = this.MaxHeight;
            this.HeightValue.Minimum = this.MinValue;


            this.regionIndicator = regionIndicator;
            this.regionIndicator.RegionBondaryChanged += new EventHandler<RegionBondaryChangedEventArgs>(recordRegionIndicator_RegionBondayChanged);
            // The indicator's rectangle must lie within the limits set above, since NumericUpDown
            // throws when Value is outside Minimum and Maximum; these assignments come before the
            // ValueChanged hooks, so seeding does not write back into the indicator.
            this.XValue.Value = this.regionIndicator.RegionBondary.X;
            this.YValue.Value = this.regionIndicator.RegionBondary.Y;
            this.WidthValue.Value = this.regionIndicator.RegionBondary.Width;
            this.HeightValue.Value = this.regionIndicator.RegionBondary.Height;

            this.XValue.ValueChanged += new EventHandler(RegionValueChanged);
            this.YValue.ValueChanged += new EventHandler(RegionValueChanged);
            this.WidthValue.ValueChanged += new EventHandler(RegionValueChanged);
            this.HeightValue.ValueChanged += new EventHandler(RegionValueChanged);
        }

        private void InitialText()
        {
            this.Text = Lang.GetResource(this.Name, "FrmRecRegionSetting", "");
            this.ModeGroupBox.Text = Lang.GetResource(this.Name, "ModeGroupBox", "");
            this.fullScreenRadio.Text = Lang.GetResource(this.Name, "fullScreenRadio", "");
            this.regionRadio.Text = Lang.GetResource(this.Name, "regionRadio", "");
            this.windowRadio.Text = Lang.GetResource(this.Name, "windowRadio", "");
            this.RegionGroupBox.Text = Lang.GetResource(this.Name, "RegionGroupBox", "");
            this.boundsLbl.Text = Lang.GetResource(this.Name, "boundsLbl", "");
            this.WidthLabel.Text = Lang.GetResource(this.Name, "WidthLabel", "");
            this.HeightLabel.Text = Lang.GetResource(this.Name, "HeightLabel", "");
            this.defaultLink.Text = Lang.GetResource(this.Name, "defaultLink", "");
            this.buttonOk.Text = Lang.GetResource(this.Name, "buttonOk", "");
            this.buttonCancel.Text = Lang.GetResource(this.Name, "buttonCancel", "");
        }



        /// <summary>
        /// Selecting region mode on first show runs RadioButtons_CheckedChanged, which enables the
        /// boxes and shows the indicator.
        /// </summary>
        private void FrmRecRegionSetting_Shown(object sender, EventArgs e)
        {
            this.regionRadio.Checked = true;
        }

        /// <summary>
        /// A cancelled change switches to full screen; otherwise each box assignment raises
        /// RegionValueChanged, which writes a clamped rectangle back to the indicator.
        /// </summary>
        private void recordRegionIndicator_RegionBondayChanged(object sender, RegionBondaryChangedEventArgs e)
        {
            if (e.Cancel)
                fullScreenRadio.Checked = true;
            else
            {
                this.XValue.Value = e.NewRegion.X;
                this.YValue.Value = e.NewRegion.Y;
                this.WidthValue.Value = e.NewRegion.Width;
                this.HeightValue.Value = e.NewRegion.Height;
            }
            this.Refresh();
        }

        private void windowRegionIndicator_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A window narrower or shorter than MinValue falls back to full screen; otherwise its
            // bounds become the region, and selecting region mode shows regionIndicator again.
            if (this.windowRegionIndicator.RegionBondary.Width < MinValue || this.windowRegionIndicator.RegionBondary.Height < MinValue)
                fullScreenRadio.Checked = true;
            else
            {
                this.regionIndicator.RegionBondary = this.windowRegionIndicator.RegionBondary;
                this.regionRadio.Checked = true;
            }
        }


        private void RegionValueChanged(object sender, EventArgs e)
        {
            int x = (int)this.XValue.Value;
            int y = (int)this.YValue.Value;
            // Clamps the size to what is left of the screen past the origin: with a 1920 wide
            // screen, x = 1800 and a width box of 300, the width becomes 120, while the box still
            // reads 300.
            int width = Math.Min((int)this.WidthValue.Value, this.MaxWidth - x);
            int height = Math.Min((int)this.HeightValue.Value, this.MaxHeight - y);
            this.regionIndicator.RegionBondary = new Rectangle(x, y, width, height);
            this.regionIndicator.Invalidate();
        }

        private void FrmRecRegionSetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close other than OK, whether Cancel, Escape or the title bar, hides the
            // indicator; after OK it is left as it is.
            if (this.DialogResult != DialogResult.OK)
                regionIndicator.Hide();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// The branch depends on which radio is checked now, not on the sender, so the same outcome
        /// follows however often the event fires during a switch.
        /// </summary>
        private void RadioButtons_CheckedChanged(object sender, EventArgs e)
        {
            if (this.fullScreenRadio.Checked)
            {
                this.XValue.Enabled = false;
                this.YValue.Enabled = false;
                this.WidthValue.Enabled = false;
                this.HeightValue.Enabled = false;
                // Full screen covers the whole primary screen from origin (0,0).
                this.regionIndicator.RegionBondary = new Rectangle(0, 0, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                this.regionIndicator.Hide();
            }
            else
            {
                this.XValue.Enabled = true;
                this.YValue.Enabled = true;
                this.WidthValue.Enabled = true;
                this.HeightValue.Enabled = true;
                if (this.regionRadio.Checked)
                {
                    // A region that still equals the whole screen is replaced by a centred
                    // half-size one, e.g. 1920x1080 gives (480, 270, 960, 540).
                    if (this.regionIndicator.RegionBondary == Screen.PrimaryScreen.Bounds)
                        this.regionIndicator.RegionBondary = new Rectangle(Screen.PrimaryScreen.Bounds.Width / 4, Screen.PrimaryScreen.Bounds.Height / 4, Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
                    this.regionIndicator.Show();
                }
                else if (this.windowRadio.Checked)
                {
                    this.regionIndicator.Hide();
                    // A new picker is built each time window mode is chosen, and the field then
                    // points to the newest one; its closing handler decides the outcome.
                    this.windowRegionIndicator = new WindowRegionIndicator(MinValue);
                    this.windowRegionIndicator.FormClosing += new FormClosingEventHandler(windowRegionIndicator_FormClosing);
                    this.windowRegionIndicator.Show();
                }
            }
        }

        private void defaultLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            int width = Global.nSlideCanvasWidth;
            int height = Global.nSlideCanvasHeight;
            // Centres the project canvas on the primary screen: a 1280x720 canvas on 1920x1080
            // gives origin (320, 180).
            this.regionIndicator.RegionBondary = new Rectangle((Screen.PrimaryScreen.Bounds.Width - width) / 2, (Screen.PrimaryScreen.Bounds.Height - height) / 2, width, height);
            this.regionRadio.Checked = true;
        }
    }
}
