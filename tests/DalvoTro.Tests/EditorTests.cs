/*
 * Start resets the globals, creates a working folder and shows FrmMain, then pumps messages until
 * the editor form is visible. The tests work on Global.mediaForm by calling its private event
 * handlers through reflection with Call, and read the slide order back through Titles and Listed.
 * Stop must follow each Start: it clears ProjectDirty before closing the editor and then deletes
 * the working folder.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DalvoTro.Notes;
using Xunit;

namespace DalvoTro.Tests
{
    // The start as Program joins the classes, and the editor's slide rules through its own handlers.
    public class EditorTests
    {
        // The start as Program makes it, in a new working folder; the other window tests use it too.
        internal static FrmMain Start(string strProjectPath = "", System.EventHandler onEditorLoad = null)
        {
            // Resets global state that an earlier Start in the same process may have changed.
            Global.AppClosing = false;
            Global.m_ThemeMgr = null;
            // Fills Global.strWorkingPath by ref; the test fails here if the folder cannot be
            // made.
            Assert.True(Global.GenerateWorkingFolder(ref Global.strWorkingPath, 1));
            Global.UpdateDefaultSlideCanvasSize();
            FrmMain main = new FrmMain(strProjectPath);
            // onEditorLoad may be null, and adding a null handler to an event does nothing.
            Global.mediaForm.Load += onEditorLoad;
            main.Show();
            // Pumps at most 100 message rounds and stops as soon as the editor shows; if it never
            // does, Start still returns and the caller's asserts fail.
            for (int i = 0; i < 100 && !Global.mediaForm.Visible; i++)
                Application.DoEvents();
            return main;
        }

        internal static void Stop()
        {
            // Cleared first so that closing the editor finds no unsaved changes flagged.
            FrmMain.ProjectDirty = false;
            Global.mediaForm.Close();
            Global.DelFolderRecursive(Global.strWorkingPath, true);
        }

        internal static void Call(FrmMedia media, string strHandler, object e = null)
        {
            // Handlers are found by name among private instance methods; sender is null and e
            // falls back to EventArgs.Empty.
            typeof(FrmMedia).GetMethod(strHandler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(media, new object[] { null, e ?? System.EventArgs.Empty });
        }

        private static string Titles(FrmMedia media)
        {
            return string.Join(",", media.SlideList.ConvertAll(s => s.Title));
        }

        // The list view's item texts, a '*' on each selected one; each item's Tag is the slide at its index.
        private static string Listed(FrmMedia media)
        {
            string str = "";
            for (int i = 0; i < media.MediaSlideListView.Items.Count; i++)
            {
                ListViewItem item = media.MediaSlideListView.Items[i];
                Assert.Same(media.SlideList[i], item.Tag);
                // For example, three items with the second one selected give "A,B*,C".
                str += (i > 0 ? "," : "") + item.Text + (item.Selected ? "*" : "");
            }
            return str;
        }

        [Fact]
        public void StartOpensEmptyEditorWithRibbon()
        {
            Start();
            FrmMedia media = Global.mediaForm;
            Assert.True(media.Visible);
            Assert.Empty(media.SlideList);
            var startAni = (RibbonComboBox)typeof(FrmMedia).GetField("StartAniCmb", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(media);
            Assert.Equal(4, startAni.DropDownItems.Count);
            Stop();
        }

        // A project given to Program opens as File -> Open opens it, though the pointer is over
        // the stage as the editor appears.
        [Fact]
        public void ProjectGivenAtStartOpensUsableEditor()
        {
            string strEpt = ProjectTests.SaveNotedProject(Start());
            Stop();

            // The Load handler queues a mouse move at 200,150 over the stage with BeginInvoke, so
            // it runs after Load returns, while the editor appears.
            Start(strEpt, (sender, e) =>
            {
                Stage stage = ((FrmMedia)sender).ucStage;
                stage.BeginInvoke(new System.Action(() => typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(stage, new object[] { new MouseEventArgs(MouseButtons.None, 0, 200, 150, 0) })));
            });
            // Pumps messages so the queued move and the opening of the project both run before the
            // asserts.
            for (int i = 0; i < 10; i++)
                Application.DoEvents();
            Assert.True(Global.mediaForm.Visible);
            Assert.Equal("intro,part", Titles(Global.mediaForm));
            Stop();
            // Stop deletes only the working folder, so the saved project file is removed here.
            System.IO.File.Delete(strEpt);
        }

        [Fact]
        public void SlidesMoveDeleteWithUndoAndRename()
        {
            Start();
            FrmMedia media = Global.mediaForm;
            foreach (string strTitle in new[] { "A", "B", "C" })
            {
                Slide slide = new Slide(new SlideMaster(1920, 1080));
                slide.Title = strTitle;
                slide.DalvoTroItem.PosEnd = 5000;
                media.AddSlide(slide);
            }
            // The list's sorter as InsertSlide sets it for every slide the program inserts.
            media.MediaSlideListView.ListViewItemSorter = new FrmMedia.listViewItemComparer();
            media.MediaSlideListView.Sorting = SortOrder.Ascending;
            media.MediaSlideListView.Items[1].Selected = true;

            // Moves B, at index 1, down to index 2: the titles become A,C,B and the selection
            // follows B.
            Call(media, "MoveSlideDownBtn_Click");
            Assert.Equal("A,C,B", Titles(media));
            Assert.Equal("A,C,B*", Listed(media));
            Call(media, "MoveSlideUpBtn_Click");
            Assert.Equal("A,B,C", Titles(media));
            Assert.Equal("A,B*,C", Listed(media));

            // Deletes the selected B; the undo puts it back at index 1 and selects it again.
            Call(media, "DelSlideBtn_Click");
            Assert.Equal("A,C", Titles(media));
            Call(media, "UndoBtn_Click");
            Assert.Equal("A,B,C", Titles(media));
            Assert.Equal("A,B*,C", Listed(media));

            // Only item 0 stays selected, so the label edit applies to it alone.
            media.MediaSlideListView.SelectedItems.Clear();
            media.MediaSlideListView.Items[0].Selected = true;
            Call(media, "SlideListView_AfterLabelEdit", new LabelEditEventArgs(0, "Intro"));
            Assert.Equal("Intro,B,C", Titles(media));
            Call(media, "UndoBtn_Click");
            Assert.Equal("A,B,C", Titles(media));
            Stop();
        }

        [Fact]
        public void ImageToolAddsWholePictureToObjectList()
        {
            Start();
            FrmMedia media = Global.mediaForm;
            Slide slide = new Slide(new SlideMaster(1920, 1080));
            slide.DalvoTroItem.PosEnd = 5000;
            media.AddSlide(slide);
            media.MediaSlideListView.Items[0].Selected = true;
            // Cleared so that the assert on ProjectDirty below shows the flag was set by AddImage.
            FrmMain.ProjectDirty = false;
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            LayerWnd wnd = (LayerWnd)typeof(FrmMedia).GetField("m_CurEditWnd", flags).GetValue(media);

            wnd.AddImage(new Bitmap(120, 80), new Rectangle(900, 500, 120, 80), true);
            ListView list = (ListView)typeof(FrmMedia).GetField("NoteObjListView", flags).GetValue(media);
            // Assert.Single fails unless the object list has exactly one item; its Tag is the
            // image note.
            CNoteImage note = (CNoteImage)((ListViewItem)Assert.Single(list.Items)).Tag;
            Assert.True(FrmMain.ProjectDirty);
            // The saved crop at index 0 covers the whole 120 by 80 picture, starting at its
            // origin.
            Assert.Equal(new RectangleF(0, 0, 120, 80), note.GetSavedCrop(0));
            Stop();
        }
    }
}
