/*
 * Builds a small recording on disk, a temp folder holding an icon, a media.fs data file and a
 * two-segment .fsp, and runs it through the project classes and the editor. Most tests start the
 * editor, act through Global.mediaForm and the main form, and stop it at the end. Several tests
 * reuse MakeRecording and SaveNotedProject, so the slides they check always come from the same
 * 5000 ms recording with segments at 0 and 3000. Saved .ept files go to the temp folder and are
 * deleted after the editor stops.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DalvoTro.Notes;
using Xunit;

namespace DalvoTro.Tests
{
    // The project jobs: a recording project (.fsp) written and read back, imported as slides, and
    // a project saved to an .ept and opened again.
    public class ProjectTests
    {
        // A recording with two segments (0-3000 "intro", 3000-5000 "part"), as the recorder leaves it.
        internal static string MakeRecording()
        {
            // A random folder name gives every call its own recording, so repeated imports in one
            // test never share files.
            string strDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(strDir, "icons"));
            // The cursor icon is copied from the program's own icons folder, so the test needs the
            // installed app files next to it.
            File.Copy(Path.Combine(Global.AppPath, "icons", "cursor.gif"), Path.Combine(strDir, "icons", "cursor.gif"));
            using (BinaryWriter bw = new BinaryWriter(File.Create(Path.Combine(strDir, "media.fs"))))
            {
                // The data file is a four-byte tag followed by eight header ints and then one int
                // for every 100 ms from 0 to 4900, 50 in all. The second header int, 640, is the
                // width the project later reports.
                bw.Write(new byte[] { (byte)'F', (byte)'S', (byte)'T', (byte)'B' });
                foreach (int n in new[] { 0x0700, 640, 360, 5000, 0, 64000, 1, 50 })
                    bw.Write(n);
                for (int t = 0; t < 5000; t += 100)
                    bw.Write(t);
            }
            // The .fsp lists only each segment's start; end times are worked out when the project
            // is loaded.
            ProjectFsp fsp = new ProjectFsp();
            fsp.Duration = 5000;
            fsp.IndexList.Add(new FspIndex("intro", 0, "2024/1/1", "", ""));
            fsp.IndexList.Add(new FspIndex("part", 3000, "2024/1/2", "0:00:02", ""));
            fsp.Save(Path.Combine(strDir, "project.fsp"));
            // The caller gets the .fsp path, and its folder also holds media.fs and icons.
            return Path.Combine(strDir, "project.fsp");
        }

        [Fact]
        public void FspRoundTripGivesSegmentRanges()
        {
            string strFsp = MakeRecording();
            ProjectFsp fsp = new ProjectFsp();
            Assert.True(fsp.Load(strFsp));
            Assert.Equal(5000, fsp.Duration);
            Assert.Equal(new[] { "intro", "part" }, fsp.IndexList.ConvertAll(i => i.Title));
            Assert.Equal("2024/1/2", fsp.IndexList[1].RecDate);
            // GetFspVer reads the version from the file path alone, without a loaded project.
            Assert.Equal("7.0", CProjectFile.GetFspVer(strFsp));

            CProjectFile proj = new CProjectFile();
            proj.Load(strFsp);
            // Each segment ends where the next one starts, and the last ends at the duration:
            // 0..3000 and 3000..5000.
            Assert.Equal(new[] { 0, 3000 }, proj.IndexItem.ConvertAll(i => i.pos));
            Assert.Equal(new[] { 3000, 5000 }, proj.IndexItem.ConvertAll(i => i.PosEnd));
            // The lengths follow from those ranges (3000 ms gives "0:00:03", 2000 ms gives
            // "0:00:02"); the first segment's stored empty length does not show through.
            Assert.Equal(new[] { "0:00:03", "0:00:02" }, proj.IndexItem.ConvertAll(i => i.Length));
            Assert.Equal(640, proj.IndexItem[0].nFsWidth);
        }

        [Fact]
        public void ImportedRecordingBecomesSlides()
        {
            EditorTests.Start();
            FrmMedia media = Global.mediaForm;
            media.ImportDalvoTro(MakeRecording());
            Assert.Equal(new[] { "intro", "part" }, media.SlideList.ConvertAll(s => s.Title));
            Assert.Equal(TypeOfSlide.dalvotro, media.SlideList[1].SlideType);
            Assert.Equal(3000, media.SlideList[1].DalvoTroItem.pos);
            // Importing copies media.fs into the working folder's video\fs, which the slides then
            // play from.
            Assert.True(File.Exists(Global.strWorkingPath + "\\video\\fs\\media.fs"));
            EditorTests.Stop();
        }

        // Imported again in front of the first recorded slide: the new slides take the start of the
        // merged media, the old ones move behind them, and all play from the project's media file.
        [Fact]
        public void ImportBeforeFirstRecordedSlideUsesTheMergedMedia()
        {
            EditorTests.Start();
            FrmMedia media = Global.mediaForm;
            // A slide built from a master is added first, with its range ending at 5000.
            Slide slide = new Slide(new SlideMaster(1920, 1080));
            slide.DalvoTroItem.PosEnd = 5000;
            media.AddSlide(slide);
            media.ImportDalvoTro(MakeRecording());
            media.MediaSlideListView.SelectedItems.Clear();
            media.MediaSlideListView.Items[0].Selected = true;
            media.ImportDalvoTro(MakeRecording());
            List<Slide> recorded = media.SlideList.FindAll(s => s.SlideType == TypeOfSlide.dalvotro);
            // The second import's slides take 0 and 3000, and the earlier recorded slides move up
            // by that recording's 5000 ms duration: 0 becomes 5000 and 3000 becomes 8000.
            Assert.Equal(new[] { 0, 3000, 5000, 8000 }, recorded.ConvertAll(s => s.DalvoTroItem.pos));
            Assert.All(recorded, s => Assert.Equal(FrmMedia.m_strGolbalFsFileName, s.DalvoTroItem.mediaFileName));
            EditorTests.Stop();
        }

        // An .fsp that is not XML, or has no Version, gets the program's message and adds no slide.
        [Theory]
        [InlineData("not a project")]
        [InlineData("<Project Duration=\"5000\" />")]
        public void BrokenFspIsNotImported(string strFspText)
        {
            EditorTests.Start();
            string strFsp = MakeRecording();
            // Only the .fsp is overwritten, so media.fs and icons are still in place and the
            // project file alone is what makes the import fail.
            File.WriteAllText(strFsp, strFspText);
            // CloseDialogsWhile returns the text of the dialogs it closed, so the message can be
            // checked without anyone clicking.
            string strSeen = ExportUploadTests.CloseDialogsWhile(() => Global.mediaForm.ImportDalvoTro(strFsp));
            Assert.Contains("This project file version is not supported.", strSeen);
            Assert.Empty(Global.mediaForm.SlideList);
            EditorTests.Stop();
        }

        // The recording imported, a rectangle on each slide, saved to a new .ept.
        internal static string SaveNotedProject(FrmMain main)
        {
            FrmMedia media = Global.mediaForm;
            media.ImportDalvoTro(MakeRecording());
            for (int i = 0; i < 2; i++)
            {
                CNoteRect note = new CNoteRect(TypeOfNote.Rect);
                // Each rectangle starts 100 ms into its slide. Slide 0 gets 100..600 and slide 1
                // gets 3100..4100; the left edge 10 or 11 tells the two slides apart after
                // loading.
                note.m_nStartTime = media.SlideList[i].DalvoTroItem.pos + 100;
                note.m_nEndTime = note.m_nStartTime + 500 * (i + 1);
                note.m_rcRect.left = 10 + i;
                note.m_rcRect.right = 100;
                note.m_rcRect.bottom = 50;
                media.SlideList[i].NoteList.Add(note);
            }
            string strEpt = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ept");
            // The path is set before saving, so the save writes straight to this random .ept
            // without asking for a file name.
            main.StrProjectPath = strEpt;
            Assert.True(main.SaveProject(false));
            return strEpt;
        }

        [Fact]
        public void SavedProjectOpensWithSameSlidesAndNotes()
        {
            FrmMain main = EditorTests.Start();
            FrmMedia media = Global.mediaForm;
            string strEpt = SaveNotedProject(main);

            // A new project must empty the slide list first, so the load that follows is what
            // brings the slides back.
            Assert.True(main.NewProject());
            Assert.Empty(media.SlideList);
            Assert.True(main.LoadProject(strEpt));
            Assert.Equal(new[] { "intro", "part" }, media.SlideList.ConvertAll(s => s.Title));
            for (int i = 0; i < 2; i++)
            {
                CNoteObject note = media.SlideList[i].NoteList.Find(n => n is CNoteRect);
                // End times come back as saved: 600 on slide 0 and 4100 on slide 1.
                Assert.Equal(media.SlideList[i].DalvoTroItem.pos + 100 + 500 * (i + 1), note.m_nEndTime);
                Assert.Equal(10 + i, note.m_rcRect.left);
            }
            // Loading makes the opened file the project's path, so a later save goes back to it.
            Assert.Equal(strEpt, main.StrProjectPath);
            EditorTests.Stop();
            File.Delete(strEpt);
        }

        // A project opened from an .ept and saved again keeps the theme packed in it.
        [Fact]
        public void ReopenedProjectKeepsItsThemeWhenSaved()
        {
            FrmMain main = EditorTests.Start();
            string strEpt = SaveNotedProject(main);
            Assert.True(main.LoadProject(strEpt));
            // This save overwrites the file that was just opened, which is the case the test
            // checks.
            Assert.True(main.SaveProject(false));

            Assert.True(main.LoadProject(strEpt));
            // After the second load, the theme is unpacked again into video\theme and flagged as
            // belonging to the project.
            Assert.True(File.Exists(Path.Combine(Global.strWorkingPath, "video", "theme", "themeinfo.xml")));
            Assert.True(Global.m_ThemeMgr.m_CurrThemeInfo.m_bThemeInProject);
            EditorTests.Stop();
            File.Delete(strEpt);
        }

        // After an edit and a save, Import DalvoTro with the first slide selected inserts the
        // recording behind it: the save ends the edit that the insert asks to be saved.
        [Fact]
        public void ImportInsertedMidListAfterEditAndSave()
        {
            FrmMain main = EditorTests.Start();
            FrmMedia media = Global.mediaForm;
            string strEpt = SaveNotedProject(main);
            media.MediaSlideListView.SelectedItems.Clear();
            media.MediaSlideListView.Items[0].Selected = true;
            // Renaming the first slide to "Intro" is the unsaved edit, and the save on the next
            // line ends it.
            EditorTests.Call(media, "SlideListView_AfterLabelEdit", new LabelEditEventArgs(0, "Intro"));
            Assert.True(main.SaveProject(false));

            string strFsp = MakeRecording();
            OpenFileDialog dlgOpenProj = (OpenFileDialog)typeof(FrmMedia).GetField("dlgOpenProj", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(media);
            string strSeen = ExportUploadTests.CloseDialogsWhile(() => EditorTests.Call(media, "ImportDalvoTroBtn_Click"), f =>
            {
                // The import form gets all its segments selected and its import button pressed.
                // Any other form except FrmExtract has the recording's path put into the open
                // dialog and is then closed, which lets the import read that .fsp.
                if (f is FrmImportFsp)
                {
                    foreach (ListViewItem item in ((ListView)f.Controls.Find("listView1", true)[0]).Items)
                        item.Selected = true;
                    ((Button)f.Controls.Find("btnImport", true)[0]).PerformClick();
                }
                else if (!(f is FrmExtract))
                {
                    dlgOpenProj.FileName = strFsp;
                    f.Close();
                }
            });
            Assert.DoesNotContain("Please save", strSeen);
            // The new "intro" and "part" land between the renamed first slide and the old second
            // slide.
            Assert.Equal(new[] { "Intro", "intro", "part", "part" }, media.SlideList.ConvertAll(s => s.Title));
            EditorTests.Stop();
            File.Delete(strEpt);
        }
    }
}
