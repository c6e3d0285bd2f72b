/*
 * Drives the note classes directly, without the editor window, through hit testing, copying,
 * drawing and per-time keyframes. Every hit test and draw call passes the slide at the origin with
 * display size equal to slide size, so pixel positions and note coordinates line up one to one.
 * Drawing checks read single pixels from a fresh 400x300 bitmap whose pixels start fully
 * transparent.
 */
using System.Collections.Generic;
using System.Drawing;
using DalvoTro.Notes;
using Xunit;

namespace DalvoTro.Tests
{
    // The note model as the editor uses it, on a 400x300 slide shown at its own size.
    public class NoteTests
    {
        private static TypeOfHandle Hit(CNoteObject note, int x, int y)
        {
            // Draws at offset 0,0 with a 400x300 display of a 400x300 slide, so the point needs no
            // scaling; the last argument is passed as -1 unchanged.
            return note.HitTest(new Point(x, y), 0, 0, 400, 300, 400, 300, -1);
        }

        [Fact]
        public void ShapeHitTest()
        {
            CNoteRect note = new CNoteRect();
            note.m_rcRect = new Area(100, 100, 200, 150);
            Assert.Equal(TypeOfHandle.All, Hit(note, 150, 120));
            Assert.Equal(TypeOfHandle.None, Hit(note, 300, 250));
            // The corner (200,150) lies on the edge of the area from (100,100) to (200,150).
            // Unselected, it still counts as the body; once selected, the same point hits the
            // south-east resize handle instead.
            Assert.Equal(TypeOfHandle.All, Hit(note, 200, 150));
            note.m_bSelected = true;
            Assert.Equal(TypeOfHandle.SE, Hit(note, 200, 150));
        }

        [Fact]
        public void LineHitTest()
        {
            CNoteLine line = new CNoteLine();
            line.m_rcRect = new Area(0, 0, 100, 100);
            // The line runs from (0,0) to (100,100). The point (52,50) is two pixels off that
            // diagonal and still hits, while (50,80) is thirty pixels off and misses.
            Assert.Equal(TypeOfHandle.All, Hit(line, 52, 50));
            Assert.Equal(TypeOfHandle.None, Hit(line, 50, 80));
            line.m_bSelected = true;
            // (101,99) is within a pixel of the end point, so a selected line reports its end
            // handle there.
            Assert.Equal(TypeOfHandle.SE, Hit(line, 101, 99));
        }

        [Fact]
        public void DuplicateKeepsData()
        {
            CNoteEllipseCallout note = new CNoteEllipseCallout();
            note.m_nStartTime = 1000;
            note.m_nEndTime = 4000;
            note.m_clrBKColor = Color.Blue;
            note.m_ntNoteText.m_strText = "Hello";
            note.m_ntNoteText.m_TextShadow.m_BlurRadius = 7;
            note.m_Shadow.Visible = true;
            note.m_fCallOutX = 0.7f;

            CNoteEllipseCallout copy = (CNoteEllipseCallout)note.Duplicate();
            Assert.Equal(4000, copy.m_nEndTime);
            Assert.Equal(Color.Blue, copy.m_clrBKColor);
            Assert.Equal("Hello", copy.m_ntNoteText.m_strText);
            Assert.Equal(0.7f, copy.m_fCallOutX);
            Assert.True(copy.m_Shadow.Visible);
            // The shadow and text-shadow objects must be new instances, so editing the copy's
            // shadow cannot change the original.
            Assert.NotSame(note.m_Shadow, copy.m_Shadow);
            Assert.Equal(7, copy.m_ntNoteText.m_TextShadow.m_BlurRadius);
            Assert.NotSame(note.m_ntNoteText.m_TextShadow, copy.m_ntNoteText.m_TextShadow);

            // Applying attributes keeps the target's own text and times.
            CNoteRect rect = new CNoteRect();
            // With the flag set, only attributes such as colours come across; the rectangle keeps
            // its empty text and zero start time.
            rect.CopyData(note, true);
            Assert.Equal("", rect.m_ntNoteText.m_strText);
            Assert.Equal(0, rect.m_nStartTime);
            Assert.Equal(Color.Blue, rect.m_clrBKColor);
        }

        [Fact]
        public void DrawnOnlyBetweenStartAndEnd()
        {
            CNoteRect note = new CNoteRect();
            note.m_rcRect = new Area(10, 10, 60, 60);
            note.m_nStartTime = 1000;
            note.m_nEndTime = 2000;
            // The note is shown for 1000 <= t < 2000: 1000 and 1999 are drawn, while 999 and the
            // end time 2000 are not.
            foreach (int t in new[] { 999, 1000, 1999, 2000 })
            {
                using (Bitmap bmp = new Bitmap(400, 300))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    note.DrawNote(g, 0, 0, 400, 300, 400, 300, t);
                    // (35,35) is the centre of the 10..60 area; an alpha of 255 there means the
                    // note painted over the transparent bitmap.
                    Assert.Equal(t == 1000 || t == 1999, bmp.GetPixel(35, 35).A == 255);
                }
            }
        }

        // A click without a drag leaves a pen stroke of one point, or a curve of fewer than four;
        // with the shadow on, both still draw.
        [Fact]
        public void ShadowedStrokeWithoutSegmentDraws()
        {
            CNotePen pen = new CNotePen();
            pen.m_listPoint.Add(new List<Point> { new Point(5, 5) });
            CNoteBezier curve = new CNoteBezier();
            curve.m_listBezierPoint.Add(new Point(5, 5));
            // No assertion follows, so each case passes when DrawNote returns without throwing.
            // The time 500 falls inside the note's 0..1000 span.
            foreach (CNoteObject note in new CNoteObject[] { pen, curve })
            {
                note.m_rcRect = new Area(10, 10, 60, 60);
                note.m_nEndTime = 1000;
                note.m_Shadow.Visible = true;
                using (Bitmap bmp = new Bitmap(400, 300))
                using (Graphics g = Graphics.FromImage(bmp))
                    note.DrawNote(g, 0, 0, 400, 300, 400, 300, 500);
            }
        }

        // While an image is being cropped, the other images stay drawn.
        [Fact]
        public void UnselectedImageDrawnWhileCropping()
        {
            CNoteImage note = new CNoteImage("");
            note.m_bmpSrc = new Bitmap(20, 20);
            using (Graphics g = Graphics.FromImage(note.m_bmpSrc))
                g.Clear(Color.Red);
            note.SetSavedCrop(0, 0, 20, 20);
            note.m_rcRect = new Area(10, 10, 60, 60);
            note.m_nEndTime = 1000;
            NoteDrawMode oldDrawMode = LayerWnd.m_DrawMode;
            // The draw mode is static and shared by every note. It is restored in the finally
            // block so later tests do not draw in crop mode.
            LayerWnd.m_DrawMode = NoteDrawMode.Draw_CropImage;
            try
            {
                using (Bitmap bmp = new Bitmap(400, 300))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    note.DrawNote(g, 0, 0, 400, 300, 400, 300, 500);
                    // A red pixel at the centre shows that the unselected image was drawn from its
                    // saved full 20x20 crop.
                    Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(35, 35).ToArgb());
                }
            }
            finally
            {
                LayerWnd.m_DrawMode = oldDrawMode;
            }
        }

        [Fact]
        public void MultiPosPositionAtTime()
        {
            CNoteFsPlayer note = new CNoteFsPlayer();
            note.m_nEndTime = 10000;
            note.m_rcRect = new Area(0, 0, 100, 100);
            note.ModifyPosition(new Area(50, 50, 150, 150), 3000);
            note.ModifyStatus(PosStatus.Hide, 6000);
            // Before the keyframe at 3000 the base area applies (left 0). From 3000 on, the new
            // area holds (left 50, still at 9000), and the status flips to Hide from 6000.
            Assert.Equal(0, note.GetObjPosition(2999).left);
            Assert.Equal(50, note.GetObjPosition(3000).left);
            Assert.Equal(50, note.GetObjPosition(9000).left);
            Assert.Equal(PosStatus.Show, note.GetStatus(5999));
            Assert.Equal(PosStatus.Hide, note.GetStatus(6000));

            // At the start the note's own position changes; no keyframe is added.
            note.ModifyPosition(new Area(5, 5, 105, 105), 0);
            // The two keyframes are the position at 3000 and the status at 6000; the change at
            // time 0 rewrote the base area instead of adding a third.
            Assert.Equal(2, note.m_listPosInfo.Count);
            int nMin = 0, nMax = 0;
            note.GetTrimTailBoundPos(ref nMin, ref nMax);
            // The lower bound reported for trimming the tail is 6000, the time of the latest
            // keyframe.
            Assert.Equal(6000, nMin);

            // The copy is taken before the deletion so the two keyframe lists can be compared
            // afterwards.
            CNoteFsPlayer copy = (CNoteFsPlayer)note.Duplicate();
            note.DeleteKeyFrame(7000);
            // Deleting at 7000 removes the status keyframe in effect there, so the original shows
            // again. The copy still hides, which proves its list is separate, and it keeps the
            // base area changed at time 0 (left 5).
            Assert.Equal(PosStatus.Show, note.GetStatus(7000));
            Assert.Equal(PosStatus.Hide, copy.GetStatus(7000));
            Assert.Equal(5, copy.GetObjPosition(100).left);
        }
    }
}
