/*
 * Supports theme editing in the media form: it starts a new theme project, adds slides, saves the
 * slide list as a custom theme folder and leaves theme editing. NewThemeItem_Click copies a
 * template media file into the working path and stores its path in m_strGolbalFsFileName, which
 * InsertThemeSlide gives to every theme slide, so that field must be set before any slide is
 * added. SaveTheme asks for a name and thumbnail, rewrites the destination folder and refreshes
 * the theme manager that GetThemeName and GetThemeThumb search. FrmMain.ProjectDirty and the undo
 * managers are shared state that these handlers set or reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
    public partial class FrmMedia : Form
    {
        #region Event Handler

        /// <summary>
        /// Stops if NewProject returns false. Otherwise it prepares the UI and copies the template
        /// media file before adding the first slide, because the slide insertion reads
        /// m_strGolbalFsFileName.
        /// </summary>
        void NewThemeItem_Click(object sender, EventArgs e)
        {
            if (!mainForm.NewProject()) return;
            InitialEditThemeUI("");

            string strMediaFolder = mainForm.StrWorkingPath + "\\video\\fs";
            if (!Directory.Exists(strMediaFolder)) Directory.CreateDirectory(strMediaFolder);
            m_strGolbalFsFileName = strMediaFolder + "\\media.fs";
            // File.Copy with two arguments does not overwrite, so an existing media.fs at this
            // path raises an IOException.
            File.Copy(Global.AppPath + "\\fake_media.fs", m_strGolbalFsFileName);

            // The click runs AddSlideBtn_Click, which records an undo step and marks the project
            // dirty. The resets below clear both, so the starting slide cannot be undone and does
            // not count as a change.
            AddSlideBtn.PerformClick();
            Global.FrmMainUndoMgr.Reset();
            Global.FrmMediaUndoMgr.Reset();
            FrmMain.ProjectDirty = false;
        }

        /// <summary>
        /// Inserts a slide and returns its index. Every slide added here refers to the same shared
        /// media file with pos 0 and PosEnd 5000, and the alias becomes both the list row text and
        /// the item title.
        /// </summary>
        int InsertThemeSlide(int nInsertBefore, string strAlias)
        {

            int nRet = InsertSlide(nInsertBefore);

            CItemIndex item = new CItemIndex();

            item.mediaFileName = m_strGolbalFsFileName;
            item.pos = 0;
            item.PosEnd = 5000;
            item.title = strAlias;
            m_SlideListView.Items[nRet].Text = item.title;
            slideList[nRet].SlideType = TypeOfSlide.dalvotro;
            slideList[nRet].DalvoTroItem = item;
            return nRet;
        }

        private void ExitBtn_Click(object sender, EventArgs e)
        {
            // A preset theme with changes gets a three-way prompt. Cancel keeps editing, and Yes
            // saves a copy as a custom theme, staying here if that save fails or is cancelled. No
            // and a successful save both clear the dirty flag before NewProject runs.
            if (mainForm.StrProjectPath.IndexOf(ThemeInfo.PRESET_THEME_PATH) >= 0 && FrmMain.ProjectDirty)
            {
                string strMsgAskDefaultThemeSaveAs = Lang.GetResource(this.Name, "msgAskDefaultThemeSaveAs", "");
                DialogResult askResult = MessageBox.Show(strMsgAskDefaultThemeSaveAs, "DalvoTro Point", MessageBoxButtons.YesNoCancel);
                if (askResult == DialogResult.Cancel) return;
                if (askResult == DialogResult.Yes)
                {
                    if (!SaveTheme(true)) return;
                }
                FrmMain.ProjectDirty = false;
            }

            if (!mainForm.NewProject()) return;

            InitialEditMediaUI();
        }

        private void NewThemeBtn_Click(object sender, EventArgs e)
        {
            NewThemeItem.PerformClick();
        }

        /// <summary>
        /// Inserts after the last entry of SelectedIndices, or at the end when nothing is selected.
        /// For example, if that last entry is 3, the slide goes to index 4 and is titled "layout
        /// 5". In an empty list it goes to 0 as "layout 1".
        /// </summary>
        private void AddSlideBtn_Click(object sender, EventArgs e)
        {
            int nInsertPos = -1;
            if (m_SlideListView.SelectedItems.Count > 0)
            {
                int nLastSelectIndex = m_SlideListView.SelectedIndices[m_SlideListView.SelectedItems.Count - 1];
                nInsertPos = nLastSelectIndex + 1;
            }
            else
            {
                nInsertPos = m_SlideListView.Items.Count;
            }
            List<int> posList = new List<int>();
            posList.Add(nInsertPos);
            // The undo step is checked in with the insert position before the slide exists.
            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.AddSlide, posList);
            InsertThemeSlide(nInsertPos, "layout " + (nInsertPos + 1).ToString());
            m_SlideListView.SelectedItems.Clear();
            m_SlideListView.Items[nInsertPos].Selected = true;

            FrmMain.ProjectDirty = true;
        }

        /// <summary>
        /// Returns true only after the theme is written. It refuses an empty slide list, and it
        /// refuses to overwrite a preset theme unless saving as a new one.
        /// </summary>
        public bool SaveTheme(bool bSaveAs = false)
        {
            if (slideList.Count < 1)
            {
                if (m_FormType == TypeOfMediaForm.EditTheme)
                {
                    MessageBox.Show(Lang.GetResource(this.Name, "msgSaveThemeError", ""));
                }
                else
                {
                    MessageBox.Show(Lang.GetResource(this.Name, "msgSaveEptToThemeError", ""));
                }
                return false;
            }

            if (!bSaveAs && mainForm.StrProjectPath.IndexOf(ThemeInfo.PRESET_THEME_PATH) >= 0)
            {
                MessageBox.Show(Lang.GetResource(this.Name, "msgCannotSaveDefaultTheme", ""));
                return false;
            }

            Slide s = slideList[0];
            Bitmap bmpFirstSlideThumb = GenerateSlideThumbBitmap(s, 240, 135);

            string strDestDirPath;
            string strTempThemeName;
            Bitmap bmpTempThemeThumb;
            bool bIsExistingTheme;

            // Probes theme1, theme2 and so on until a name is unused. If theme1 and theme2 exist,
            // it creates theme3. An empty project path also takes this branch.
            if (bSaveAs || mainForm.StrProjectPath == "")
            {
                string strNewThemeFolder = Path.Combine(ThemeInfo.CUSTOM_THEME_PATH, "theme");
                int nIdx = 1;
                do
                {
                    strDestDirPath = strNewThemeFolder + nIdx.ToString();
                    nIdx++;
                } while (Directory.Exists(strDestDirPath));
                Directory.CreateDirectory(strDestDirPath);

                strTempThemeName = "";
                bmpTempThemeThumb = new Bitmap(bmpFirstSlideThumb);
                bIsExistingTheme = false;
            }
            else
            {
                strDestDirPath = mainForm.StrProjectPath;
                strTempThemeName = GetThemeName(strDestDirPath);
                bmpTempThemeThumb = GetThemeThumb(strDestDirPath);
                // Falls back to a copy of the first-slide thumbnail when no loaded theme matches
                // the path.
                if (bmpTempThemeThumb == null) bmpTempThemeThumb = new Bitmap(bmpFirstSlideThumb);
                bIsExistingTheme = true;
            }

            FrmSetThemeInfo frmSetThemeInfo = new FrmSetThemeInfo(bmpFirstSlideThumb, bmpTempThemeThumb, bIsExistingTheme, strTempThemeName);
            DialogResult result = frmSetThemeInfo.ShowDialog();
            // Both bitmaps passed to the dialog are disposed once it closes, whatever the result.
            // The saved thumbnail is read from the dialog afterwards.
            bmpTempThemeThumb.Dispose();
            bmpFirstSlideThumb.Dispose();
            if (result == DialogResult.Cancel) return false;

            bmpTempThemeThumb = frmSetThemeInfo.ThemeThumb;
            strTempThemeName = frmSetThemeInfo.ThemeName;
            // The destination is cleared through DelFolderRecursive before writing, so for an
            // existing theme no files from its earlier contents are kept unless rewritten.
            Global.DelFolderRecursive(strDestDirPath, false);
            ThemeInfo.SaveCurrProjectToCustomTheme(slideList, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight, strTempThemeName, bmpTempThemeThumb, strDestDirPath);

            // Only the theme-editing form points the project path at the saved folder, so a later
            // plain save goes to the same place.
            if (m_FormType == TypeOfMediaForm.EditTheme)
            {
                mainForm.StrProjectPath = strDestDirPath;

                string strFrmMediaForEditTheme = Lang.GetResource(this.Name, "FrmMediaForEditTheme", "");
                this.Text = strTempThemeName == "" ? strFrmMediaForEditTheme : strTempThemeName + " - " + strFrmMediaForEditTheme;
            }
            FrmMain.ProjectDirty = false;
            Global.FrmMediaUndoMgr.Reset();
            // Reloading lets the manager's list include the new or changed folder, which later
            // name and thumbnail lookups search.
            if (Global.m_ThemeMgr != null) Global.m_ThemeMgr.ReInitialTheme();
            return true;
        }

        /// <summary>
        /// A linear search matching the directory path exactly as a string. It returns an empty
        /// string when nothing matches.
        /// </summary>
        string GetThemeName(string strThemePath)
        {
            string strRet = "";
            foreach (ThemeInfo p in Global.m_ThemeMgr.m_listThemeInfo)
            {
                if (p.m_strThemeDirPath == strThemePath)
                {
                    strRet = p.m_strAlias;
                    break;
                }
            }
            return strRet;
        }

        /// <summary>
        /// Returns a new Bitmap copy, which the caller owns and disposes, or null when no theme has
        /// this exact path.
        /// </summary>
        Bitmap GetThemeThumb(string strThemePath)
        {
            Bitmap bmpRet = null;
            foreach (ThemeInfo p in Global.m_ThemeMgr.m_listThemeInfo)
            {
                if (p.m_strThemeDirPath == strThemePath)
                {
                    bmpRet = new Bitmap(p.m_bmpThumb);
                    break;
                }
            }
            return bmpRet;
        }

        private void SaveThemeBtn_Click(object sender, EventArgs e)
        {
            SaveTheme(false);
        }

        private void SaveAsThemeBtn_Click(object sender, EventArgs e)
        {
            SaveTheme(true);
        }

        /// <summary>
        /// Initialises the theme manager lazily and returns silently if that fails. When a current
        /// theme exists, the contents of video\theme are replaced with a copy of its folder.
        /// </summary>
        public void SaveCurrThemeToWorkingPath()
        {
            if (Global.m_ThemeMgr == null)
            {
                if (!Global.InitThemeMgr(true)) return;
            }
            if (Global.m_ThemeMgr.m_CurrThemeInfo != null)
            {
                string dir = Global.strWorkingPath + "\\video\\theme";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                Global.DelFolderRecursive(dir, false);
                Global.CopyDirectory(Global.m_ThemeMgr.m_CurrThemeInfo.m_strThemeDirPath, dir, true);
            }
        }

        /// <summary>
        /// Finds the slide whose NoteList is the same object as the edit window's note list. The
        /// casts to object force a reference comparison. That row is then selected while
        /// m_bUpdatingSlideListView is held true.
        /// </summary>
        private void m_LayerWnd_Enter(object sender, EventArgs e)
        {
            for (int i = 0; i < slideList.Count; ++i)
            {
                if ((object)slideList[i].NoteList == (object)m_CurEditWnd.m_listNote)
                {
                    m_bUpdatingSlideListView = true;
                    m_SlideListView.SelectedItems.Clear();
                    m_SlideListView.Items[i].Selected = true;
                    m_bUpdatingSlideListView = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Opens the settings dialog modally and ignores its result.
        /// </summary>
        void SettingItem_Click(object sender, EventArgs e)
        {
            FrmSetting frmSetting = new FrmSetting();
            frmSetting.ShowDialog();
        }

        #endregion

        /// <summary>
        /// Releases designer components only on explicit disposal (disposing is true), then always
        /// calls the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
