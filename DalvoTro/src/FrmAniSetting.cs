/*
 * Edits one note's start or end animation: the effect kind, a direction option and a duration. The
 * constructor fills the lists, then selects values from the note's fields. It clamps the option to
 * 0 to 3 and the duration to the up-down's range. OK converts seconds back to milliseconds, writes
 * only the fields for the chosen end, marks the project dirty and closes with DialogResult.OK.
 * Cancel closes without writing anything.
 */
using System;
using System.Windows.Forms;
using DalvoTro.Notes;

namespace DalvoTro
{
    /// <summary>
    /// Start or end effect of one note: the effect, its direction (fly only) and its duration.
    /// OK writes them to the note; the caller has checked in the undo step before.
    /// </summary>
    public partial class FrmAniSetting : Form
    {
        private bool m_bStart;
        private CNoteObject m_note;

        public FrmAniSetting(bool bStart, CNoteObject note)
        {
            InitializeComponent();
            m_bStart = bStart;
            m_note = note;
            // Must run before the SelectedIndex assignments below, because the combo boxes have no
            // items until InitText adds them.
            InitText();

            // The effect list is in TypeOfNoteAni order, NoEffect to Zoom; other kinds (the
            // multi-position ones) select nothing and are kept on OK.
            TypeOfNoteAni ani = bStart ? note.m_StartAni : note.m_EndAni;
            CmbEffect.SelectedIndex = ani >= TypeOfNoteAni.NoEffect && ani < TypeOfNoteAni.LastOneEffect ? (int)ani : -1;
            // Options 0 to 3 are top, right, bottom and left, as CNoteObject moves the note.
            CmbOption.SelectedIndex = Math.Max(0, Math.Min(3, bStart ? note.m_nStartAniOption : note.m_nEndAniOption));
            int nDuration = bStart ? note.m_nStartAniDuration : note.m_nEndAniDuration;
            // The note stores milliseconds and the up-down shows seconds between 0.1 and 10. For
            // example, 2500 becomes 2.5, 50 is raised to 0.1 and 15000 is lowered to 10.
            NumDuration.Value = Math.Max(NumDuration.Minimum, Math.Min(NumDuration.Maximum, nDuration / 1000.0m));
            UpdateOptionEnabled();
        }

        private void InitText()
        {
            this.Text = m_bStart ? Lang.GetResource(this.Name, "StartAni", "Start Effect") : Lang.GetResource(this.Name, "EndAni", "End Effect");
            this.LblEffect.Text = Lang.GetResource(this.Name, "LblEffect", "Effect:");
            this.LblOption.Text = Lang.GetResource(this.Name, "LblOption", "Direction:");
            this.LblDuration.Text = Lang.GetResource(this.Name, "LblDuration", "Duration (s):");
            this.BtnOK.Text = Lang.GetResource(this.Name, "BtnOK", "OK");
            this.BtnCancel.Text = Lang.GetResource(this.Name, "BtnCancel", "Cancel");

            CmbEffect.Items.Add(Lang.GetResource(this.Name, "NoEffect", "No Effect"));
            if (m_bStart)
            {
                CmbEffect.Items.Add(Lang.GetResource(this.Name, "FadeIn", "Fade In"));
                CmbEffect.Items.Add(Lang.GetResource(this.Name, "FlyIn", "Fly In"));
                CmbEffect.Items.Add(Lang.GetResource(this.Name, "ZoomIn", "Zoom In"));
            }
            else
            {
                CmbEffect.Items.Add(Lang.GetResource(this.Name, "FadeOut", "Fade Out"));
                CmbEffect.Items.Add(Lang.GetResource(this.Name, "FlyOut", "Fly Out"));
                CmbEffect.Items.Add(Lang.GetResource(this.Name, "ZoomOut", "Zoom Out"));
            }
            CmbOption.Items.Add(Lang.GetResource(this.Name, "OptTop", "Top"));
            CmbOption.Items.Add(Lang.GetResource(this.Name, "OptRight", "Right"));
            CmbOption.Items.Add(Lang.GetResource(this.Name, "OptBottom", "Bottom"));
            CmbOption.Items.Add(Lang.GetResource(this.Name, "OptLeft", "Left"));
        }

        private void UpdateOptionEnabled()
        {
            // Comparing the index with TypeOfNoteAni.Fly works because both the start list and the
            // end list are added in enum order.
            CmbOption.Enabled = CmbEffect.SelectedIndex == (int)TypeOfNoteAni.Fly;
        }

        private void CmbEffect_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateOptionEnabled();
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Converts seconds back to milliseconds, so 2.5 becomes 2500.
            int nDuration = (int)(NumDuration.Value * 1000);
            if (m_bStart)
            {
                // A negative index means the note's kind had no entry in the list. Skipping the
                // write keeps that kind, while the option and duration are still stored.
                if (CmbEffect.SelectedIndex >= 0)
                    m_note.m_StartAni = (TypeOfNoteAni)CmbEffect.SelectedIndex;
                // Written even while the direction box is disabled, so it keeps the clamped or
                // last chosen value.
                m_note.m_nStartAniOption = CmbOption.SelectedIndex;
                m_note.m_nStartAniDuration = nDuration;
            }
            else
            {
                if (CmbEffect.SelectedIndex >= 0)
                    m_note.m_EndAni = (TypeOfNoteAni)CmbEffect.SelectedIndex;
                m_note.m_nEndAniOption = CmbOption.SelectedIndex;
                m_note.m_nEndAniDuration = nDuration;
            }
            FrmMain.ProjectDirty = true;

            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
