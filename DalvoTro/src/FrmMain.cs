using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Xml;

namespace DalvoTro
{
    /// <summary>
    /// The form Program runs, and the holder of the project: its path, its changed flag and the
    /// project file commands. It opens the one media editor, where the user works, and stays
    /// hidden itself; closing the editor closes it, which ends the program. Its own slide list,
    /// list view and stage (the design slides) hold no slides in this build.
    /// </summary>
    public partial class FrmMain : Form
    {
        // The project file inside the working folder; an .ept is that folder packed.
        private const string PROJECT_FILE_NAME = "project.xml";

        private FrmMedia mediaForm;

        private string m_strProjectPath;

        private string m_strStartProject;

        private List<Slide> slideList = new List<Slide>();

        private SlideListView m_SlideListView;

        internal Stage ucStage;

        /// <summary>
        /// The project (or the theme being edited) has changes that are not saved.
        /// </summary>
        public static bool ProjectDirty;

        public FrmMain(string strProjectPath)
        {
            this.Name = "FrmMain";
            this.Text = "DalvoTro Point";
            this.ShowInTaskbar = false;
            m_strProjectPath = "";
            m_strStartProject = strProjectPath;

            m_SlideListView = new SlideListView();
            m_SlideListView.Dock = DockStyle.Left;
            ucStage = new Stage(false);
            ucStage.Dock = DockStyle.Fill;
            this.Controls.Add(ucStage);
            this.Controls.Add(m_SlideListView);
            Global.FrmMainUndoMgr = new CUndoMgr(new CFrmMainUndoHandler(this));

            // The editor needs its main form before anything reads it: the title, the imports
            // and its closing.
            mediaForm = new FrmMedia();
            mediaForm.MainForm = this;
            Global.mediaForm = mediaForm;

            this.Shown += new EventHandler(FrmMain_Shown);
            this.FormClosing += new FormClosingEventHandler(FrmMain_FormClosing);
        }

        /// <summary>
        /// The editor is shown first, since its Load makes what loading a project needs. The
        /// input that came with its showing (a pointer already over the stage) is handled before
        /// the project is loaded, as it is before File → Open.
        /// </summary>
        private void FrmMain_Shown(object sender, EventArgs e)
        {
            mediaForm.Show();
            this.Hide();
            Application.DoEvents();
            if (m_strStartProject != "")
            {
                LoadProject(m_strStartProject);
            }
            mediaForm.CheckSelect();
        }

        /// <summary>
        /// When the editor closes it has asked already (AppClosing is set). Otherwise the editor
        /// is closed, which asks and then closes this form.
        /// </summary>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Global.AppClosing)
                return;

            e.Cancel = true;
            mediaForm.Close();
        }

        public string StrProjectPath
        {
            get { return m_strProjectPath; }
            set { m_strProjectPath = value; }
        }

        public string StrWorkingPath
        {
            get { return Global.strWorkingPath; }
        }

        public List<Slide> SlideList
        {
            get { return slideList; }
        }

        public SlideListView MediaSlideListView
        {
            get { return m_SlideListView; }
        }

        #region Project commands

        public bool NewProject()
        {
            if (!AskSave())
                return false;
            if (!ResetEditor())
                return false;
            mediaForm.Text = "DalvoTro Point";
            return true;
        }

        /// <summary>
        /// Empties the editor, the working folder and the project state; the caller has asked
        /// about saving. Nothing of the old project may stay, media.fs least of all, since the
        /// callers copy a new one in without overwriting.
        /// </summary>
        public bool ResetEditor()
        {
            mediaForm.ClearProject();
            FrmMedia.m_strGolbalFsFileName = null;
            try
            {
                if (Directory.Exists(Global.strWorkingPath))
                    Global.DelFolderRecursive(Global.strWorkingPath, false);
            }
            catch (IOException ex)
            {
                Global.WriteLog("Exception: reset working folder: " + ex.Message);
                return false;
            }

            slideList.Clear();
            m_SlideListView.Items.Clear();
            UpdateToEmptySlideStatus();

            m_strProjectPath = "";
            ProjectDirty = false;
            Global.PrjAbs.Clear();
            Global.FrmMainUndoMgr.Reset();
            Global.FrmMediaUndoMgr.Reset();

            // Canvas and theme go back to their defaults; the theme manager is made again without
            // the old project's theme.
            Global.UpdateDefaultSlideCanvasSize();
            Global.UpdateSlideThumbSize();
            mediaForm.UpdateResolution();
            UpdateResolution();
            Global.m_ThemeMgr = null;
            Global.InitThemeMgr(false);
            return true;
        }

        /// <summary>
        /// Opens an .ept; an empty path asks for one. The package is unpacked into the working
        /// folder and the editor reads the slides from there.
        /// </summary>
        public bool LoadProject(string strPath)
        {
            if (strPath == "")
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = Lang.GetResource(this.Name, "ProjectFilter", "") + " (*.ept)|*.ept";
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                strPath = dlg.FileName;
            }
            if (!AskSave() || !ResetEditor())
                return false;

            string strProjectFile = Path.Combine(Global.strWorkingPath, PROJECT_FILE_NAME);
            XmlDocument doc = new XmlDocument();
            try
            {
                ZipFile.ExtractToDirectory(strPath, Global.strWorkingPath);
                doc.Load(strProjectFile);
            }
            catch (Exception ex)
            {
                Global.WriteLog("Exception: load project: " + ex.Message);
                MessageBox.Show(Lang.GetResource(this.Name, "msgLoadFail", ""));
                ResetEditor();
                return false;
            }
            Global.InitThemeMgr(false); // with the theme packed in the project

            XmlElement root = doc.DocumentElement;
            Global.nSlideCanvasWidth = Convert.ToInt32(root.GetAttribute("width"));
            Global.nSlideCanvasHeight = Convert.ToInt32(root.GetAttribute("height"));
            Global.UpdateSlideThumbSize();
            mediaForm.UpdateResolution();
            UpdateResolution();
            XmlElement absEle = (XmlElement)root.SelectSingleNode("Abstract");
            if (absEle != null)
            {
                Global.PrjAbs.Title = absEle.GetAttribute("Title");
                Global.PrjAbs.Author = absEle.GetAttribute("Author");
                Global.PrjAbs.Manager = absEle.GetAttribute("Manager");
                Global.PrjAbs.Company = absEle.GetAttribute("Company");
                Global.PrjAbs.Category = absEle.GetAttribute("Category");
                Global.PrjAbs.Keywords = absEle.GetAttribute("Keywords");
                Global.PrjAbs.Comments = absEle.GetAttribute("Comments");
            }

            mediaForm.LoadInfo(doc, root, strProjectFile);

            m_strProjectPath = strPath;
            mediaForm.Text = Path.GetFileNameWithoutExtension(strPath) + " - DalvoTro Point";
            ProjectDirty = false;
            Global.FrmMainUndoMgr.Reset();
            Global.FrmMediaUndoMgr.Reset();
            return true;
        }

        /// <summary>
        /// Writes the project file and the slides into the working folder and packs the folder
        /// into the .ept; a new project or Save As asks for the name first.
        /// </summary>
        public bool SaveProject(bool bSaveAs)
        {
            string strPath = m_strProjectPath;
            if (bSaveAs || strPath == "")
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = Lang.GetResource(this.Name, "ProjectFilter", "") + " (*.ept)|*.ept";
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                strPath = dlg.FileName;
            }

            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlElement root = doc.CreateElement("Project");
            root.SetAttribute("ver", Application.ProductVersion);
            root.SetAttribute("width", Global.nSlideCanvasWidth.ToString());
            root.SetAttribute("height", Global.nSlideCanvasHeight.ToString());
            doc.AppendChild(root);
            XmlElement absEle = doc.CreateElement("Abstract");
            absEle.SetAttribute("Title", Global.PrjAbs.Title);
            absEle.SetAttribute("Author", Global.PrjAbs.Author);
            absEle.SetAttribute("Manager", Global.PrjAbs.Manager);
            absEle.SetAttribute("Company", Global.PrjAbs.Company);
            absEle.SetAttribute("Category", Global.PrjAbs.Category);
            absEle.SetAttribute("Keywords", Global.PrjAbs.Keywords);
            absEle.SetAttribute("Comments", Global.PrjAbs.Comments);
            root.AppendChild(absEle);

            mediaForm.SaveInfo(doc, root);
            // The project's own theme is in place already; copied onto itself it would be emptied.
            if (Global.m_ThemeMgr?.m_CurrThemeInfo?.m_bThemeInProject != true)
                mediaForm.SaveCurrThemeToWorkingPath();
            doc.Save(Path.Combine(Global.strWorkingPath, PROJECT_FILE_NAME));

            try
            {
                if (File.Exists(strPath))
                    File.Delete(strPath);
                ZipFile.CreateFromDirectory(Global.strWorkingPath, strPath);
            }
            catch (Exception ex)
            {
                Global.WriteLog("Exception: save project: " + ex.Message);
                MessageBox.Show(Lang.GetResource(this.Name, "msgSaveFail", ""));
                return false;
            }

            m_strProjectPath = strPath;
            mediaForm.Text = Path.GetFileNameWithoutExtension(strPath) + " - DalvoTro Point";
            ProjectDirty = false;
            Global.FrmMediaUndoMgr.Reset();
            return true;
        }

        /// <summary>
        /// Asks to save unsaved changes: Yes saves (false when that fails or is cancelled), No
        /// goes on, Cancel stops. A theme being edited is saved as a theme.
        /// </summary>
        public bool AskSave()
        {
            if (!ProjectDirty)
                return true;

            DialogResult dr = MessageBox.Show(Lang.GetResource(this.Name, "msgAskSave", ""), "DalvoTro Point", MessageBoxButtons.YesNoCancel);
            if (dr == DialogResult.Cancel)
                return false;
            if (dr == DialogResult.No)
                return true;
            if (FrmMedia.m_FormType == TypeOfMediaForm.EditTheme)
                return mediaForm.SaveTheme();
            return SaveProject(false);
        }

        public bool AskClosing()
        {
            return AskSave();
        }

        #endregion

        #region Design slides

        internal void GenerateSlideThumbnail(int nSlideIndex)
        {
            slideList[nSlideIndex].BmpThumb = mediaForm.GenerateSlideThumbBitmap(slideList[nSlideIndex], Global.SlideThumbSize.Width, Global.SlideThumbSize.Height);
            m_SlideListView.RedrawItems(nSlideIndex, nSlideIndex, false);
        }

        public void UpdateToEmptySlideStatus()
        {
            ucStage.CurrSlide = null;
            ucStage.Invalidate();
        }

        /// <summary>
        /// This form shows no undo or redo buttons, so there is nothing to enable.
        /// </summary>
        public void UpdateUndoRedoBtnStatus()
        {
        }

        /// <summary>
        /// The thumbnail size follows the canvas, so the pictures are drawn again.
        /// </summary>
        public void UpdateResolution()
        {
            for (int i = 0; i < slideList.Count; i++)
            {
                GenerateSlideThumbnail(i);
            }
            ucStage.Invalidate();
        }

        public bool IsAllSlidesEmpty()
        {
            foreach (Slide slide in slideList)
            {
                if (slide.NoteList.Count > 0 || slide.ThemeBKList.Count > 0)
                    return false;
            }
            return true;
        }

        #endregion
    }
}
