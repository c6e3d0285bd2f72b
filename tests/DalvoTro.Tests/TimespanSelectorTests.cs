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
    }
}
