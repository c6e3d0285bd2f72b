using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DalvoTro.Tests
{
    // The editor's time line slider: a press in the channel seeks to the time under the pointer.
    public class CustomSliderTests
    {
        [Fact]
        public void PressNearTheEndOfAnHourSeeksThere()
        {
            using (CustomSlider slider = new CustomSlider())
            {
                slider.Size = new Size(1000, 40);
                slider.MaxValue = 3600000;
                typeof(CustomSlider).GetMethod("CustomSlider_MouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(slider, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 900, 30, 0) });
                Assert.InRange(slider.Value, 3200000, 3300000);
            }
        }
    }
}
