using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DalvoTro.Tests
{
    // The start as Program joins the classes, and the editor's slide rules through its own handlers.
    public class EditorTests
    {
        // The start as Program makes it, in a new working folder; the other window tests use it too.
        internal static FrmMain Start()
        {
            Global.AppClosing = false;
            Global.m_ThemeMgr = null;
            Assert.True(Global.GenerateWorkingFolder(ref Global.strWorkingPath, 1));
            Global.UpdateDefaultSlideCanvasSize();
            FrmMain main = new FrmMain("");
            main.Show();
            for (int i = 0; i < 100 && !Global.mediaForm.Visible; i++)
                Application.DoEvents();
            return main;
        }

        internal static void Stop()
        {
            FrmMain.ProjectDirty = false;
            Global.mediaForm.Close();
            Global.DelFolderRecursive(Global.strWorkingPath, true);
        }

        private static void Call(FrmMedia media, string strHandler, object e = null)
        {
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

            Call(media, "MoveSlideDownBtn_Click");
            Assert.Equal("A,C,B", Titles(media));
            Assert.Equal("A,C,B*", Listed(media));
            Call(media, "MoveSlideUpBtn_Click");
            Assert.Equal("A,B,C", Titles(media));
            Assert.Equal("A,B*,C", Listed(media));

            Call(media, "DelSlideBtn_Click");
            Assert.Equal("A,C", Titles(media));
            Call(media, "UndoBtn_Click");
            Assert.Equal("A,B,C", Titles(media));
            Assert.Equal("A,B*,C", Listed(media));

            media.MediaSlideListView.SelectedItems.Clear();
            media.MediaSlideListView.Items[0].Selected = true;
            Call(media, "SlideListView_AfterLabelEdit", new LabelEditEventArgs(0, "Intro"));
            Assert.Equal("Intro,B,C", Titles(media));
            Call(media, "UndoBtn_Click");
            Assert.Equal("A,B,C", Titles(media));
            Stop();
        }
    }
}
