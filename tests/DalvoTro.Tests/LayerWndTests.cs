/*
 * Drives LayerWnd's mouse handlers directly through a subclass, with the note area at 640x360 on
 * screen for a 1280x720 slide, so slide coordinates come out doubled. One test adds a rectangle
 * and an ellipse by dragging, then selects a note, brings it to front, cancels an add with a right
 * click and removes a note. It checks the note list and the events each step raises, then draws
 * the window to a bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalvoTro.Notes;
using Xunit;

namespace DalvoTro.Tests
{
    // LayerWnd as FrmMedia drives it: a 1280x720 slide shown at half size.
    public class LayerWndTests
    {
        /// <summary>
        /// Exposes the protected handlers so no real mouse input is needed: a click is a down and
        /// an up at one point, and a drag adds one move between them.
        /// </summary>
        class Wnd : LayerWnd
        {
            public void Mouse(MouseButtons btn, int x, int y)
            {
                MouseEventArgs e = new MouseEventArgs(btn, 1, x, y, 0);
                HandleMouseDown(this, e);
                HandleMouseUp(this, e);
            }
            public void Drag(int x0, int y0, int x1, int y1)
            {
                HandleMouseDown(this, new MouseEventArgs(MouseButtons.Left, 1, x0, y0, 0));
                HandleMouseMove(this, new MouseEventArgs(MouseButtons.Left, 0, x1, y1, 0));
                HandleMouseUp(this, new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
            }
        }

        [Fact]
        public void EditNotes()
        {
            LayerWnd.m_TextEditor = new TextEditor();
            Wnd w = new Wnd();
            w.Size = new Size(700, 420);
            w.m_listNote = new List<CNoteObject>();
            w.m_listThemeBK = new List<CNoteObject>();
            w.SetSizeInfo(0, 0, 640, 360, 1280, 720);
            w.SetCurPos(0, 0, 10000);
            List<string> log = new List<string>();
            w.OnNoteAdd += (s, e) => log.Add("add");
            w.OnNoteSelectChange += (s, e) => log.Add("sel");
            w.OnNoteRemove += (s, e) => log.Add("rem");
            w.OnNoteZOrderChanged += (s, e) => log.Add("z");
            w.OnNoteAdjustFinished += (s, e) => log.Add("fin");
            w.OnNoteAddCancel += (s, e) => log.Add("cancel");

            w.SetEditMode(LayerWndEditMode.Edit_AddNoteRect);
            w.Drag(100, 100, 200, 150);
            w.SetEditMode(LayerWndEditMode.Edit_AddNoteEllipse);
            w.Drag(300, 200, 400, 300);
            CNoteObject rect = w.m_listNote[0];
            // The drag from (100,100) to (200,150) is expected back with every value doubled,
            // following the 640-to-1280 scale set above.
            Assert.Equal(new Area(200, 200, 400, 300), rect.m_rcRect);
            Assert.Contains("add", log);

            log.Clear();
            // Point (150,120) is inside the rectangle and outside the ellipse, so the click
            // selects the rectangle and the first event raised is the selection.
            w.Mouse(MouseButtons.Left, 150, 120);
            Assert.Same(rect, w.GetSelectedNote());
            Assert.Equal("sel", log[0]);

            w.BringToFrontItem_Click(null, EventArgs.Empty);
            // The rectangle moves from index 0 to the end of the two-note list.
            Assert.Equal(1, w.m_listNote.IndexOf(rect));
            Assert.Contains("z", log);

            w.SetEditMode(LayerWndEditMode.Edit_AddNoteRect);
            // A right click while in add mode cancels the add, so no third note is created.
            w.Mouse(MouseButtons.Right, 600, 300);
            Assert.Contains("cancel", log);
            Assert.Equal(2, w.m_listNote.Count);

            // The rectangle is selected again because RemoveCurNote acts on the current note.
            w.Mouse(MouseButtons.Left, 150, 120);
            w.RemoveCurNote();
            Assert.DoesNotContain(rect, w.m_listNote);
            Assert.Contains("rem", log);

            using (Bitmap bmp = new Bitmap(700, 420))
            {
                // Drawing to a bitmap runs the paint code over the remaining note; the step passes
                // as long as nothing throws.
                w.DrawToBitmap(bmp, new Rectangle(0, 0, 700, 420));
            }
        }
    }
}
