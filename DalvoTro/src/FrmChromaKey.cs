/*
 * Edits the chroma key stored on an image or multi-position note. The caller sets the source
 * bitmap and the note (and the undo manager, if any) before showing the form. SetNote fills the
 * controls from the note's first key, and a click on the picture samples a pixel into the colour
 * panel. OK builds a new key array from the controls and assigns it to the note; Cancel only
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DalvoTro.Notes;

namespace DalvoTro
{
    /// <summary>
    /// Chroma key of an image or video object: a click on the source picks the key colour, the
    /// tolerances say how near a pixel must be to turn transparent. OK writes one key to the note
    /// (or none when the box is cleared) as one undo step.
    /// </summary>
    public partial class FrmChromaKey : Form
    {
        /// <summary>
        /// May stay null; then OK changes the note without an undo step.
        /// </summary>
        public CUndoMgr m_curUndoMgr;
        private CNoteObject m_note;
        /// <summary>
        /// Both shown and sampled, so clicks map onto this bitmap; while it is null, clicks are
        /// ignored.
        /// </summary>
        private Bitmap m_bmpSource;

        public FrmChromaKey()
        {
            InitializeComponent();
            InitText();
        }

        private void InitText()
        {
            this.Text = Lang.GetResource(this.Name, "FrmChromaKey", "Chroma Key");
            this.ChkChromaKey.Text = Lang.GetResource(this.Name, "ChkChromaKey", "Make the key colour transparent");
            this.LblPick.Text = Lang.GetResource(this.Name, "LblPick", "Click the picture to pick the key colour.");
            this.LblKeyColor.Text = Lang.GetResource(this.Name, "LblKeyColor", "Key colour:");
            this.LblTolerance.Text = Lang.GetResource(this.Name, "LblTolerance", "Tolerance:");
            this.LblHueTolerance.Text = Lang.GetResource(this.Name, "LblHueTolerance", "Hue tolerance:");
            this.BtnOK.Text = Lang.GetResource(this.Name, "BtnOK", "OK");
            this.BtnCancel.Text = Lang.GetResource(this.Name, "BtnCancel", "Cancel");
        }

        public void SetSourceBitmap(Bitmap bmpSource)
        {
            m_bmpSource = bmpSource;
            PicSource.Image = bmpSource;
        }

        /// <summary>
        /// Shows the note's first key, if it has one.
        /// </summary>
        public void SetNote(CNoteObject note)
        {
            m_note = note;
            // Only these two note types carry keys; any other note leaves the array null and the
            // box unticked.
            FsApi.ChromaKeyInfo[] arrayChromaKeyInfo = null;
            if (note is CNoteMultiPos)
                arrayChromaKeyInfo = ((CNoteMultiPos)note).m_arrayChromaKeyInfo;
            else if (note is CNoteImage)
                arrayChromaKeyInfo = ((CNoteImage)note).m_arrayChromaKeyInfo;

            ChkChromaKey.Checked = arrayChromaKeyInfo != null && arrayChromaKeyInfo.Length > 0;
            if (ChkChromaKey.Checked)
            {
                // The key is 0xRRGGBB.
                PnlKeyColor.BackColor = Color.FromArgb(unchecked((int)0xFF000000) | arrayChromaKeyInfo[0].nChromaKey);
                // Stored tolerances are clamped into the spin box range, since setting Value
                // outside Minimum..Maximum throws; a stored 150 with a maximum of 100 shows 100.
                NumTolerance.Value = Math.Max(NumTolerance.Minimum, Math.Min(NumTolerance.Maximum, arrayChromaKeyInfo[0].nTolerance));
                NumHueTolerance.Value = Math.Max(NumHueTolerance.Minimum, Math.Min(NumHueTolerance.Maximum, arrayChromaKeyInfo[0].nHueTolerance));
            }
        }

        private void PicSource_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_bmpSource == null)
                return;

            // The picture is zoomed to fit, so the click is mapped back to a source pixel.
            Rectangle rcImage = Global.ComputeFitRect(PicSource.ClientRectangle, m_bmpSource.Width, m_bmpSource.Height);
            // Clicks on the margins around the fitted image pick nothing.
            if (!rcImage.Contains(e.Location))
                return;
            // For a 400-pixel-wide bitmap fitted to 200 pixels at X 10, a click at X 110 gives
            // (110-10)*400/200 = 200; Min keeps x at most Width-1.
            int x = Math.Min(m_bmpSource.Width - 1, (e.X - rcImage.X) * m_bmpSource.Width / rcImage.Width);
            int y = Math.Min(m_bmpSource.Height - 1, (e.Y - rcImage.Y) * m_bmpSource.Height / rcImage.Height);
            // Alpha is forced to 255 so the panel shows the colour opaque; OK keeps only the RGB
            // part.
            PnlKeyColor.BackColor = Color.FromArgb(255, m_bmpSource.GetPixel(x, y));
            // Picking a colour also ticks the box, so one click enables the key.
            ChkChromaKey.Checked = true;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Checked in before the note changes, so the step holds the old keys.
            if (m_curUndoMgr != null)
                m_curUndoMgr.CheckInUndo(1, null);

            FsApi.ChromaKeyInfo[] arrayChromaKeyInfo = null;
            if (ChkChromaKey.Checked)
            {
                arrayChromaKeyInfo = new FsApi.ChromaKeyInfo[1];
                // Masks off alpha: opaque red, ToArgb 0xFFFF0000, is stored as 0xFF0000, and
                // SetNote adds the alpha back.
                arrayChromaKeyInfo[0].nChromaKey = PnlKeyColor.BackColor.ToArgb() & 0xFFFFFF;
                arrayChromaKeyInfo[0].nTolerance = (int)NumTolerance.Value;
                arrayChromaKeyInfo[0].nHueTolerance = (int)NumHueTolerance.Value;
            }

            if (m_note is CNoteMultiPos)
                ((CNoteMultiPos)m_note).m_arrayChromaKeyInfo = arrayChromaKeyInfo;
            else if (m_note is CNoteImage)
                ((CNoteImage)m_note).m_arrayChromaKeyInfo = arrayChromaKeyInfo;
            // Set on every OK, even when nothing changed.
            FrmMain.ProjectDirty = true;

            // Cancel closes without this result, leaving the note and undo history as they were.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
