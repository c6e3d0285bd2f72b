using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DalvoTro.Tests
{
    // The time entry box holds hh:mm:ss.t: a value set in ms comes back cut to tenths.
    public class TimespanSelectorTests
    {
        [Fact]
        public void ValueKeepsTenthsOfASecond()
        {
            using (TimespanSelector sel = new TimespanSelector())
            {
                sel.Maximum = 359999900;
                sel.TimespanInMs = 3723456;
                Assert.Equal(3723400, sel.TimespanInMs);
                Assert.Equal("02", sel.Controls.Find("TextBoxMinutes", true)[0].Text);
            }
        }

        // Text pasted past the digit filter goes back to the last accepted value, and a Delete
        // that removes nothing leaves the next edit checked and reported.
        [Fact]
        public void PastedTextAndIdleDeleteLeaveEditsChecked()
        {
            using (TimespanSelector sel = new TimespanSelector())
            {
                int nChanges = 0;
                sel.ValueChange += delegate { nChanges++; };
                TextBox seconds = (TextBox)sel.Controls.Find("TextBoxSeconds", true)[0];
                seconds.Text = "ab";
                Assert.Equal("00", seconds.Text);
                seconds.Select(seconds.Text.Length, 0);
                typeof(TimespanSelector).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(sel, new object[] { new Message(), Keys.Delete });
                seconds.Text = "07";
                Assert.Equal(7000, sel.TimespanInMs);
                Assert.Equal(1, nChanges);
            }
        }
    }
}
