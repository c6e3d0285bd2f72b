/*
 * Sets up four slides titled s0 to s3, with each list view item tagged with its slide. An undo
 * manager runs over a handler whose thumbnail, empty-slide, button and note-selection hooks do
 * nothing. Each test checks in an undo step before changing the slides, then undoes and redoes.
 * State is read through Order, which also asserts that the slide list and the view stay in step.
 * The tests cover moving selected slides, a new check-in dropping redo, Reset, and undoing a flag
 * change and a removal.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace DalvoTro.Tests
{
    // CUndoMgr driving the program's slide handler (CBaseUndoHandler) over four slides, a list
    // view and a stage, the way FrmMedia wires them.
    public class SlideUndoTests
    {
        /// <summary>
        /// The hooks are emptied so undo and redo run without thumbnails or editor buttons.
        /// </summary>
        private class Handler : CBaseUndoHandler
        {
            internal Handler(List<Slide> list, SlideListView view, Stage stage) : base(list, view, stage) { }
            protected override void GenerateSlideThumbnail(int nSlideIndex) { }
            protected override void UpdateToEmptySlideStatus() { }
            public override void UpdateUndoRedoBtnStatus() { }
            protected override void SelectNote(List<int> listSelectedNoteIndex) { }
        }

        private List<Slide> m_SlideList = new List<Slide>();
        private SlideListView m_SlideListView = new SlideListView();
        private CUndoMgr m_UndoMgr;

        public SlideUndoTests()
        {
            Form form = new Form();
            Stage stage = new Stage();
            form.Controls.Add(m_SlideListView);
            form.Controls.Add(stage);
            form.CreateControl();
            SlideMaster master = new SlideMaster(640, 360);
            for (int i = 0; i < 4; i++)
            {
                Slide slide = new Slide(master);
                slide.Title = "s" + i;
                m_SlideList.Add(slide);
                // The Tag ties each item to its slide; Order relies on the list and the view
                // matching index by index.
                m_SlideListView.Items.Add(slide.Title).Tag = slide;
            }
            m_UndoMgr = new CUndoMgr(new Handler(m_SlideList, m_SlideListView, stage));
        }

        private string Order()
        {
            string str = "";
            for (int i = 0; i < m_SlideList.Count; i++)
            {
                Assert.Same(m_SlideList[i], m_SlideListView.Items[i].Tag);
                // Selected slides get a "*", so slide 1 selected reads "s0 s1* s2 s3".
                str += m_SlideList[i].Title + (m_SlideListView.Items[i].Selected ? "*" : "") + " ";
            }
            return str.Trim();
        }

        // Move up as MoveSlideUpBtn does it: check in the step, then move from the lowest index.
        private void MoveSelectedUp()
        {
            // Checking in before the move lets undo restore the order as it was before the slides
            // moved.
            m_UndoMgr.CheckInUndo((int)UndoType.MoveSlide, -1);
            List<int> listIndex = new List<int>();
            // The indices are copied before any move, so the moves don't alter the collection
            // being walked. Going from the lowest index up, [1,2] moves 1 to 0, then 2 to 1,
            // giving s1 s2 s0 s3.
            foreach (int nIndex in m_SlideListView.SelectedIndices)
            {
                listIndex.Add(nIndex);
            }
            foreach (int nIndex in listIndex)
            {
                Global.MoveSlide(nIndex, nIndex - 1, m_SlideList, m_SlideListView);
            }
        }

        [Fact]
        public void MoveUpIsUndoneAndRedone()
        {
            m_SlideListView.Items[1].Selected = true;
            m_SlideListView.Items[2].Selected = true;
            MoveSelectedUp();
            Assert.Equal("s1* s2* s0 s3", Order());
            m_UndoMgr.Undo();
            Assert.Equal("s0 s1* s2* s3", Order());
            // Only one step was checked in, so after undoing it nothing is left to undo.
            Assert.False(m_UndoMgr.CanUndo());
            m_UndoMgr.Redo();
            Assert.Equal("s1* s2* s0 s3", Order());
            Assert.False(m_UndoMgr.CanRedo());
        }

        [Fact]
        public void NewCheckInDropsRedoAndResetDropsAll()
        {
            m_SlideListView.Items[3].Selected = true;
            MoveSelectedUp();
            m_UndoMgr.Undo();
            Assert.True(m_UndoMgr.CanRedo());
            // A fresh check-in after an undo clears the redo side.
            m_UndoMgr.CheckInUndo((int)UndoType.InOutwardsSlide, null);
            Assert.False(m_UndoMgr.CanRedo());
            m_UndoMgr.Reset();
            Assert.False(m_UndoMgr.CanUndo());
        }

        [Fact]
        public void InwardsAndRemovalAreUndone()
        {
            m_SlideListView.Items[2].Selected = true;
            m_UndoMgr.CheckInUndo((int)UndoType.InOutwardsSlide, null);
            m_SlideList[2].Inwards = true;
            // The removal is checked in with index 2 before the slide goes, so undo can put it
            // back at that index with its selection.
            m_UndoMgr.CheckInUndo((int)UndoType.RemoveSlide, new List<int> { 2 });
            m_SlideList.RemoveAt(2);
            m_SlideListView.Items.RemoveAt(2);
            // The first undo restores the removed slide, still Inwards since the flag was set
            // before the removal step; the second undo clears the flag.
            m_UndoMgr.Undo();
            Assert.Equal("s0 s1 s2* s3", Order());
            Assert.True(m_SlideList[2].Inwards);
            m_UndoMgr.Undo();
            Assert.False(m_SlideList[2].Inwards);
            m_UndoMgr.Redo();
            Assert.True(m_SlideList[2].Inwards);
        }
    }
}
