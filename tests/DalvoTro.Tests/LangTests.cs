/*
 * Reads texts from the language file shipped with the program. A present key yields its text, with
 * list values separated by newlines. A missing key or section yields the default passed in, or ""
 * when none is given. FormCultureLanguage is applied to a form: it sets the caption and the text
 * of a button nested inside a panel from the form's section, while a control with no entry keeps
 * its text.
 */
using System.Windows.Forms;
using Xunit;

namespace DalvoTro.Tests
{
    // Lang's lookup rules, with the language file shipped beside the program.
    public class LangTests
    {
        [Fact]
        public void KeyPresentGivesShippedText()
        {
            Assert.StartsWith("There is not enough free disk space", Lang.GetResource("Global", "msgNotEnoughSpace", ""));
            Assert.Equal(new[] { "high", "medium", "low" }, Lang.GetResource("frmConfig", "frameRateList", "").Split('\n'));
        }

        [Fact]
        public void KeyOrSectionAbsentGivesDefault()
        {
            Assert.Equal("Refresh", Lang.GetResource("FrmYtUpload", "noSuchKey", "Refresh"));
            Assert.Equal("x", Lang.GetResource("NoSuchForm", "msgNotEnoughSpace", "x"));
            Assert.Equal("", Lang.GetResource("NoSuchForm", "okBtn"));
        }

        [Fact]
        public void FormCultureLanguageSetsCaptionAndNamedControls()
        {
            using (Form frm = new Form { Name = "frmVolSetting", Text = "x" })
            {
                Panel panel = new Panel { Name = "panelVolume" };
                Button btnRec = new Button { Name = "cmdRec", Text = "x" };
                Label lblOther = new Label { Name = "lblOther", Text = "kept" };
                panel.Controls.Add(btnRec);
                frm.Controls.Add(panel);
                frm.Controls.Add(lblOther);
                Lang.FormCultureLanguage(frm);
                Assert.Equal("Volume Setting", frm.Text);
                Assert.Equal("Rec", btnRec.Text);
                // lblOther has no entry in the frmVolSetting section, so its text is left
                // untouched.
                Assert.Equal("kept", lblOther.Text);
            }
        }
    }
}
