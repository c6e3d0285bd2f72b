/*
 * Collects the available themes and picks the current one. Themes are gathered from the preset
 * folder, the custom folder and finally the working folder's video subfolder, which holds a theme
 * stored inside a project. The current theme is the saved default if its GUID is found, otherwise
 * the first theme loaded. A theme found in the project overrides either choice. ReInitialTheme
 * empties the list and repeats the whole load.
 */
using System.Collections.Generic;
using System.IO;

namespace DalvoTro
{
    /// <summary>
    /// Theme Manager
    /// </summary>
    internal class ThemeMgr
    {
        #region Internal Variable
        /// <summary>
        /// 讀取的主題都記錄在這個List (list of the ThmeInfo)
        /// </summary>
        internal List<ThemeInfo> m_listThemeInfo;
        /// <summary>
        /// Set by InitialTheme. It stays null if no theme could be loaded.
        /// </summary>
        internal ThemeInfo m_CurrThemeInfo;

        /// <summary>
        /// 使用者預設要開啟的主題之Guid (default value)
        /// </summary>
        internal string m_strDefaultThemeGuid;
        #endregion

        #region Construct&Destruct
        internal ThemeMgr()
        {
            m_listThemeInfo = new List<ThemeInfo>();
            m_CurrThemeInfo = null;
            m_strDefaultThemeGuid = "";
        }
        #endregion

        #region Internal Methods
        internal void InitialTheme()
        {
            this.InitialThemeByPath(ThemeInfo.PRESET_THEME_PATH);
            this.InitialThemeByPath(ThemeInfo.CUSTOM_THEME_PATH);

            // The project folder has to be scanned last, because the project theme is later taken
            // as the last element of the list. If it holds several themes, the last one loaded
            // wins.
            bool bExistThemeInProject = this.InitialThemeByPath(Global.strWorkingPath + "\\video", true); // must append to the end
            // Get default theme guid
            if (!LoadDefaultTheme() && this.m_listThemeInfo.Count > 0)
            {
                this.m_CurrThemeInfo = this.m_listThemeInfo[0];
            }
            // This runs after the default choice, so a theme stored in the opened project takes
            // priority over the user's default.
            if (bExistThemeInProject && this.m_listThemeInfo.Count > 0)
            {
                this.m_CurrThemeInfo = this.m_listThemeInfo[this.m_listThemeInfo.Count - 1];
            }
        }

        internal void ReInitialTheme()
        {
            // The list is cleared first so the reload does not add every theme a second time.
            this.m_listThemeInfo.Clear();            
            this.InitialTheme();
        }

        /// <summary>
        /// Returns true if at least one theme under the path loaded. A missing folder returns
        /// false. Subfolders without themeinfo.xml are skipped, and themes that fail Initial's
        /// version check are dropped.
        /// </summary>
        private bool InitialThemeByPath(string strPath, bool bThemeInProject = false)
        {
            if (!Directory.Exists(strPath))
            {
                return false; // Not directory
            }
            bool bRetOk = false;
            string[] arrThemeDirFiles = Directory.GetDirectories(strPath);
            foreach (string strThemeDirPath in arrThemeDirFiles)
            {                
                string strThemeInfoPath = strThemeDirPath + "\\themeinfo.xml";
                if (!File.Exists(strThemeInfoPath))
                {                    
                    continue; // It isn't themeinfo.xml
                }
                ThemeInfo themeInfo = new ThemeInfo();
                if (themeInfo.Initial(strThemeInfoPath, bThemeInProject))
                {
                    this.m_listThemeInfo.Add(themeInfo);
                    bRetOk = true;
                }                
            }
            return bRetOk;
        }

        /// <summary>
        /// Returns the first theme with a matching GUID, or null if none matches.
        /// </summary>
        internal ThemeInfo GetThemeInfo(string strGuid)
        {
            foreach (ThemeInfo themeInfo in this.m_listThemeInfo)
            {
                if (themeInfo.m_strGuid == strGuid)
                {
                    return themeInfo;
                }
            }
            return null;
        }
        #endregion

        public static void SaveDefaultThemeGuid(string strThemeGuid)
        {
            // The GUID is stored under the same DefaultThemeGuid key that LoadDefaultTheme reads
            // when themes are next loaded.
            PointConfig.SaveUserConfig("DefaultThemeGuid", strThemeGuid);
        }

        private bool LoadDefaultTheme()
        {
            string strThemeGuid = PointConfig.GetUserConfig("DefaultThemeGuid", "");
            // An empty stored value means no default has been saved, so the caller falls back to
            // the first theme.
            if (strThemeGuid == "")
            {
                return false;
            }
            foreach (ThemeInfo themeInfo in this.m_listThemeInfo)
            {
                if (themeInfo.m_strGuid == strThemeGuid) 
                {
                    this.m_strDefaultThemeGuid = strThemeGuid; 
                    this.m_CurrThemeInfo = themeInfo;
                    return true; 
                }
            }
            return false;
        }
    }
}
