using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DalvoTro.Notes;
using Xunit;

namespace DalvoTro.Tests
{
    // The editor's time line slider: a press in the channel seeks to the time under the pointer.
    public class CustomSliderTests
    {
        private static void Press(CustomSlider slider, int x, int y)
        {
            foreach (string strHandler in new[] { "CustomSlider_MouseDown", "CustomSlider_MouseUp" })
                typeof(CustomSlider).GetMethod(strHandler, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(slider, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void PressNearTheEndOfAnHourSeeksThere()
        {
            using (CustomSlider slider = new CustomSlider())
            {
                slider.Size = new Size(1000, 40);
                slider.MaxValue = 3600000;
                Press(slider, 900, 30);
                Assert.InRange(slider.Value, 3200000, 3300000);
            }
        }

        // A rectangle selected in the editor with the time at its start: a press and release just
        // inside its begin edge moves the begin past the time, and the time follows, so the
        // rectangle stays on the stage.
        [Fact]
        public void BeginPressedPastTheTimeTakesTheTimeAlong()
        {
            EditorTests.Start();
            FrmMedia media = Global.mediaForm;
            media.ImportDalvoTro(ProjectTests.MakeRecording());
            media.MediaSlideListView.Items[0].Selected = true;
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            LayerWnd wnd = (LayerWnd)typeof(FrmMedia).GetField("m_CurEditWnd", flags).GetValue(media);
            CustomSlider slider = (CustomSlider)typeof(FrmMedia).GetField("progressSlider", flags).GetValue(media);
            CNoteRect note = new CNoteRect(TypeOfNote.Rect);
            note.m_nStartTime = 1000;
            note.m_nEndTime = 2500;
            note.m_rcRect.right = 100;
            note.m_rcRect.bottom = 50;
            wnd.m_listNote.Add(note);
            wnd.SelectNote(new List<int> { wnd.m_listNote.Count - 1 });
            slider.Value = 1000;
            EditorTests.Call(media, "progressSlider_ValueChange");

            int x = (int)typeof(CustomSlider).GetMethod("PosToX", flags).Invoke(slider, new object[] { 1000 });
            Press(slider, x + 4, 5);
            Assert.True(note.m_nStartTime > 1000);
            Assert.Equal(note.m_nStartTime, slider.Value);
            Assert.Equal(note.m_nStartTime, typeof(LayerWnd).GetField("m_nCurPos", flags).GetValue(wnd));
            EditorTests.Stop();
        }

        // The time line's ruler ends each change it begins, also when the release is where the
        // last drag left the time, or where a plain click set it.
        [Fact]
        public void RulerReleaseEndsTheChange()
        {
            TimeLineWndCtrl.CRulerCtrl ruler = new TimeLineWndCtrl.CRulerCtrl(new Control());
            ruler.MoveCtrl(0, 0, 1000, 26);
            int nBegun = 0, nEnded = 0;
            ruler.BeginValueChange += (s, e) => nBegun++;
            ruler.EndValueChange += (s, e) => nEnded++;
            ruler.OnLButtonDown(new Point(100, 5));
            ruler.OnMouseMove(new Point(300, 5));
            ruler.OnLButtonUp(new Point(300, 5));
            ruler.OnLButtonDown(new Point(500, 5));
            ruler.OnLButtonUp(new Point(500, 5));
            Assert.Equal(2, nBegun);
            Assert.Equal(2, nEnded);
        }
    }
}
