using System.Drawing;
using Xunit;

namespace DalvoTro.Tests
{
    // Serial capture keeps a block as a key frame when the screen stayed on it more than 2 s.
    public class CapturedBlockTests
    {
        [Fact]
        public void KeyFrameOnlyAfterMoreThanTwoSeconds()
        {
            using (Bitmap bmp = new Bitmap(4, 4))
            {
                CapturedBlock block = new CapturedBlock(0, 0, 0, bmp);
                Assert.False(block.DecideIfAKeyFrame(2000));
                Assert.False(block.IsKeyFrame);
                Assert.True(block.DecideIfAKeyFrame(2001));
                Assert.False(block.DecideIfAKeyFrame(10));
                Assert.True(block.IsKeyFrame);
            }
        }
    }
}
