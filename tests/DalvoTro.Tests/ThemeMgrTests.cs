/*
 * Two tests of theme loading and saving. Each points a global path at a temp folder and, in
 * finally, restores the path and reloads the themes. The first writes a minimal theme under the
 * working folder's video subfolder and checks that InitThemeMgr makes it current. The second
 * copies the Plain theme into a temp custom folder, opens it through Edit Theme in a running
 * editor, adds a slide and saves it, answering the dialogs through CloseDialogsWhile.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DalvoTro.Tests
{
    // A theme kept in the project's working folder is loaded last and becomes the current one.
    public class ThemeMgrTests
    {
        [Fact]
        public void ProjectThemeIsLoadedAndCurrent()
        {
            string strWorking = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string strTheme = Path.Combine(strWorking, "video", "t1");
            Directory.CreateDirectory(strTheme);
            File.WriteAllText(Path.Combine(strTheme, "themeinfo.xml"), "<dalvotro ver=\"" + Application.ProductVersion +
                "\"><project CanvasWidth=\"640\" CanvasHeight=\"360\" themeID=\"g1\"/></dalvotro>");
            File.WriteAllText(Path.Combine(strTheme, "note000.xml"), "<objects alias=\"Title\"/>");
            string strOldWorking = Global.strWorkingPath;
            Global.strWorkingPath = strWorking;
            try
            {
                Assert.True(Global.InitThemeMgr(false));
                ThemeInfo theme = Global.m_ThemeMgr.m_CurrThemeInfo;
                Assert.Equal("g1", theme.m_strGuid);
                Assert.True(theme.m_bThemeInProject);
                // themeinfo.xml has no alias attribute here, and the alias asserted is the folder
                // name t1.
                Assert.Equal("t1", theme.m_strAlias);
                Assert.Equal(640, theme.m_nSlideWidth);
                // The single template comes from note000.xml and takes its alias attribute.
                Assert.Equal("Title", Assert.Single(theme.m_listTemplateInfo).m_strAlias);
            }
            finally
            {
                Directory.Delete(strWorking, true);
                // Later tests get the themes of the folder they had, not this deleted one.
                Global.strWorkingPath = strOldWorking;
                Global.InitThemeMgr(false);
            }
        }

        // Edit Theme on a custom theme, a slide added, then Save Theme over it: the overwrite
        // dialog has the theme's name and the theme is written again in its folder.
        [Fact]
        public void SaveThemeAfterEditThemeRewritesTheCustomTheme()
        {
            string strOldCustom = ThemeInfo.CUSTOM_THEME_PATH;
            ThemeInfo.CUSTOM_THEME_PATH = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string strTheme = Path.Combine(ThemeInfo.CUSTOM_THEME_PATH, "Mine");
            // The Plain theme's files are copied, then themeinfo.xml is overwritten so the copy
            // carries id g2 and alias Mine.
            Global.CopyDirectory(Path.Combine(Global.AppPath, "theme", "Plain"), strTheme, true);
            File.WriteAllText(Path.Combine(strTheme, "themeinfo.xml"), "<dalvotro ver=\"" + Application.ProductVersion +
                "\"><project CanvasWidth=\"1280\" CanvasHeight=\"720\" themeID=\"g2\" alias=\"Mine\"/></dalvotro>");
            EditorTests.Start();
            FrmMedia media = Global.mediaForm;
            string strName = null;
            try
            {
                // Rather than closing the theme dialog, the callback selects the item starting
                // with "Mine" and presses OK, so Edit Theme opens that custom theme.
                ExportUploadTests.CloseDialogsWhile(() => EditorTests.Call(media, "EditThemeItem_Click"), f =>
                {
                    ((ListView)f.Controls.Find("ThemeListView", true)[0]).Items.Cast<ListViewItem>().First(i => i.Text.StartsWith("Mine")).Selected = true;
                    ((Button)f.Controls.Find("OKBtn", true)[0]).PerformClick();
                });
                EditorTests.Call(media, "AddSlideBtn_Click");
                bool bSaved = false;
                ExportUploadTests.CloseDialogsWhile(() => bSaved = media.SaveTheme(), f =>
                {
                    // The name box is read before Save is pressed, so the test sees the name
                    // offered for the overwrite.
                    strName = f.Controls.Find("TxtThemeName", true)[0].Text;
                    ((Button)f.Controls.Find("BtnSave", true)[0]).PerformClick();
                });
                Assert.True(bSaved);
                Assert.Equal("Mine", strName);
                ThemeInfo theme = new ThemeInfo();
                // The saved theme is read back fresh from its file; three templates are expected
                // after the added slide.
                Assert.True(theme.Initial(Path.Combine(strTheme, "themeinfo.xml")));
                Assert.Equal("Mine", theme.m_strAlias);
                Assert.Equal(3, theme.m_listTemplateInfo.Count);
            }
            finally
            {
                // The dirty flag is cleared so leaving theme editing sees no unsaved changes.
                FrmMain.ProjectDirty = false;
                EditorTests.Call(media, "ExitBtn_Click"); // leaves theme editing, as Close Editor does
                EditorTests.Stop();
                Directory.Delete(ThemeInfo.CUSTOM_THEME_PATH, true);
                // The custom theme path is restored and the themes reloaded, so later tests don't
                // see the deleted folder.
                ThemeInfo.CUSTOM_THEME_PATH = strOldCustom;
                Global.InitThemeMgr(false);
            }
        }
    }
}
