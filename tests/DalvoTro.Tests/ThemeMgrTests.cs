using System.IO;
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
                Assert.Equal("t1", theme.m_strAlias);
                Assert.Equal(640, theme.m_nSlideWidth);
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
    }
}
