/*
 * Makes one note the snap reference, asks for the horizontal and vertical snap distances of a
 * moved area, then draws the guide lines into a bitmap and looks for them pixel by pixel.
 */
using System.Drawing;
using System.Linq;
using DalvoTro.Notes;
using Xunit;

namespace DalvoTro.Tests
{
    // A note dragged near another snaps by the nearest edge within 8 px, and a guide line is
    // drawn only where edges meet.
    public class CNoteSnapHelperTests
    {
        /// <summary>
        /// Scans column x over rows 92 to 257 (166 rows from 92) for a pixel exactly OrangeRed,
        /// which is how a guide line is detected.
        /// </summary>
        private static bool HasLine(Bitmap bmp, int x)
        {
            return Enumerable.Range(92, 166).Any(y => bmp.GetPixel(x, y).ToArgb() == Color.OrangeRed.ToArgb());
        }

        [Fact]
        public void SnapAndGuideLines()
        {
            CNoteRect note = new CNoteRect();
            note.m_rcRect = new Area(100, 100, 200, 150);
            CNoteSnapHelper snap = new CNoteSnapHelper();
            snap.SetSnapReference(note, 0);
            Area moved = new Area(103, 200, 163, 250);
            // The moved area's left, 103, is 3 px right of the reference's left, 100, so moving it
            // by -3 lands it on that edge.
            Assert.Equal(-3, snap.GetHorizontalSnapDistance(moved, 400, 400, TypeOfHandle.All));
            // The nearest vertical edges are 50 px apart (the moved top 200 and the reference
            // bottom 150), so no snap applies and the default distance comes back.
            Assert.Equal(CNoteSnapHelper.DEFAULTDISTANCE, snap.GetVerticalSnapDistance(moved, 300, 300, TypeOfHandle.All));
            using (Bitmap bmp = new Bitmap(400, 300))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // This area's left, 100, equals the reference's left, while its right, 160,
                // matches neither 100 nor 200, so only column 100 should get a line.
                snap.DrawSnapGuildLine(g, new Area(100, 200, 160, 250), 400, 300, 400, 300, TypeOfHandle.All);
                Assert.True(HasLine(bmp, 100));
                Assert.False(HasLine(bmp, 160));
            }
        }
    }
}
