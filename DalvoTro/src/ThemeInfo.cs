/*
 * Loads a theme from its folder and writes the current project back out as a custom theme.
 * ThemeInfo.Initial reads the theme's info XML for its version, canvas size, id, localized name
 * and thumbnail. It treats every other XML file in the same folder as one template. Each template
 * is parsed into TemplateInfo lists of layout notes and background notes, and a preview icon is
 * drawn from the notes active at 100 ms. SaveCurrProjectToCustomTheme writes the same layout:
 * themeinfo.xml, one noteNNN.xml per slide, the slides' images and thumb.png.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DalvoTro
{
    /// <summary>
    /// Template Information
    /// </summary>
    public class TemplateInfo
    {
        #region Internal Static Variables
        /// <summary>
        /// This one-slot array lists the note types a template's default layout is taken from. Its
        /// length caps how many notes InitDefaultLayout can pick.
        /// </summary>
        internal static TypeOfNote[] TypeOfDefaultLayout = new TypeOfNote[1];
        #endregion

        #region Internal Variables
        internal List<CNoteObject> m_listNoteLayout;
        internal List<CNoteObject> m_listTemplateBK;
        internal List<CNoteObject> m_listDefaultLayout;
        internal Bitmap m_bmpIcon;
        internal string m_strAlias; // Localized name
        #endregion

        #region Constructor
        internal TemplateInfo()
        {
            m_listNoteLayout = new List<CNoteObject>();
            m_listTemplateBK = new List<CNoteObject>();
            m_listDefaultLayout = new List<CNoteObject>();
            m_strAlias = "";
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Works on a copy of TypeOfDefaultLayout as a to-find list. A matching type is removed
        /// from the copy once used, so only the first note of each type, in layout order, is added
        /// to m_listDefaultLayout.
        /// </summary>
        internal void InitDefaultLayout()
        {
            List<TypeOfNote> listTypeOfDefLayout = new List<TypeOfNote>(TypeOfDefaultLayout);
            foreach (CNoteObject noteObj in this.m_listNoteLayout)
            {
                if (IsDefaultLayoutType(noteObj) && listTypeOfDefLayout.IndexOf(noteObj.m_type) >= 0)
                {
                    m_listDefaultLayout.Add(noteObj);
                    listTypeOfDefLayout.Remove(noteObj.m_type);
                }

                // Once every listed type has been found, the remaining notes are skipped.
                if (listTypeOfDefLayout.Count == 0)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// A linear search of TypeOfDefaultLayout for the note's type.
        /// </summary>
        private bool IsDefaultLayoutType(CNoteObject obj)
        {
            for (int i = 0; i < TypeOfDefaultLayout.Length; i++)
            {
                if (obj.m_type == TypeOfDefaultLayout[i])
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }

    /// <summary>
    /// Theme Information
    /// </summary>
    public class ThemeInfo
    {
        #region Public Variables
        public static string PRESET_THEME_PATH = Global.AppPath + Path.DirectorySeparatorChar + "theme";
        /// <summary>
        /// CommonDocuments is used when it returns a non-empty path; otherwise the user's own
        /// Documents folder is used. The company and application subfolders are added to the chosen
        /// path.
        /// </summary>
        public static string CUSTOM_THEME_PATH = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) is var s && s != "" ? s : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "SymeRex", "DalvoTro", "CustomTheme");
        #endregion

        #region Internal Variables
        internal List<TemplateInfo> m_listTemplateInfo;
        internal int m_nSlideWidth;
        internal int m_nSlideHeight;
        internal string m_strGuid;
        internal string m_strAlias; // Localized name
        internal Bitmap m_bmpThumb;
        internal string m_strThemeDirPath; // Theme position
        /// <summary>
        /// True when the theme was loaded from the project's working folder rather than from a
        /// preset or custom theme folder.
        /// </summary>
        internal bool m_bThemeInProject;
        #endregion

        #region Constructor
        internal ThemeInfo()
        {
            m_listTemplateInfo = new List<TemplateInfo>();
            m_strAlias = "";
            m_bThemeInProject = false;
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Returns false only when the version check fails, and no templates are read in that case.
        /// XML load or parse errors are not caught here and reach the caller.
        /// </summary>
        internal bool Initial(string strPath, bool bThemeInProject = false)
        {
            m_bThemeInProject = bThemeInProject;
            m_strThemeDirPath = Path.GetDirectoryName(strPath);

            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(strPath);
            XmlNode xmlnode = xmldoc.SelectSingleNode("dalvotro");
            string strVersion = ((XmlElement)xmlnode).GetAttribute("ver");
            if (!Global.CheckProjectCompatible(strVersion))
            {
                return false;
            }
            xmlnode = xmldoc.SelectSingleNode("dalvotro/project");
            this.m_nSlideWidth = Convert.ToInt32(((XmlElement)xmlnode).GetAttribute("CanvasWidth"));
            this.m_nSlideHeight = Convert.ToInt32(((XmlElement)xmlnode).GetAttribute("CanvasHeight"));
            // A theme without themeID gets a new random GUID on every load, so it can never match
            // a saved default theme GUID.
            if (((XmlElement)xmlnode).HasAttribute("themeID"))
            {
                this.m_strGuid = ((XmlElement)xmlnode).GetAttribute("themeID"); // Unique
            }
            else
            {
                this.m_strGuid = Guid.NewGuid().ToString();
            }

            if (((XmlElement)xmlnode).HasAttribute("alias")) // Localized name
            {
                string strKey = ((XmlElement)xmlnode).GetAttribute("alias");
                // The alias is used as a resource key, and the key itself is the fallback text.
                // Without an alias, the theme is named after its folder.
                this.m_strAlias = Lang.GetResource("Theme", strKey, strKey);
            }
            else // For custom theme
            {
                this.m_strAlias = Path.GetFileName(m_strThemeDirPath);
            }
            if (File.Exists(m_strThemeDirPath + "\\thumb.png"))
            {
                this.m_bmpThumb = Global.LoadUnlockedBitmap(m_strThemeDirPath + "\\thumb.png");
            }
            else
            {
                // Without thumb.png, the thumbnail is a blank 240x135 bitmap.
                this.m_bmpThumb = new Bitmap(240, 135);
            }

            Rectangle rcTotal = new Rectangle(0, 0, 240, 135);
            // The icon size comes from fitting the slide's width and height into a 240x135 box, so
            // icons follow the theme's canvas proportions.
            Rectangle rcFit = Global.ComputeFitRect(rcTotal, this.m_nSlideWidth, this.m_nSlideHeight);
            string[] arrXmlFiles = Directory.GetFiles(m_strThemeDirPath, "*.xml");
            // Sorting orders templates by file name, so note000.xml comes before note001.xml,
            // matching the numbering used when a theme is saved.
            Array.Sort(arrXmlFiles);
            foreach (string strFile in arrXmlFiles)
            {
                // Only the file name is compared, so any XML file with the same name as the info
                // file is skipped.
                if (Path.GetFileName(strFile) == Path.GetFileName(strPath)) // This file is theme information, not template. so, skip it
                {
                    continue;
                }

                TemplateInfo tplateInfo = new TemplateInfo();
                XmlDocument xmldocTemplate = new XmlDocument();
                xmldocTemplate.Load(strFile);
                xmlnode = xmldocTemplate.SelectSingleNode("objects");
                XmlElement xmle = (XmlElement)(xmlnode);
                if (xmle.HasAttribute("alias"))
                {
                    tplateInfo.m_strAlias = xmle.GetAttribute("alias");
                }
                // Image paths inside the template resolve against the theme folder.
                LayerWnd.ParseXmlToNote(xmldocTemplate, tplateInfo.m_listNoteLayout, tplateInfo.m_listTemplateBK,
                    m_strThemeDirPath, "", true);
                tplateInfo.InitDefaultLayout();
                tplateInfo.m_bmpIcon = new Bitmap(rcFit.Width, rcFit.Height);
                // A note is drawn only if its start time is at most 100 and its end time is above
                // 100. A note running from 0 to 100 is therefore left out of the icon.
                int nCurrTime = 100; // to preview the Bitmap icon
                Graphics gr = Graphics.FromImage(tplateInfo.m_bmpIcon);
                try
                {
                    gr.SmoothingMode = SmoothingMode.AntiAlias;
                    gr.FillRectangle(Brushes.White, 0, 0, tplateInfo.m_bmpIcon.Width, tplateInfo.m_bmpIcon.Height);
                    // Background notes are drawn before layout notes, so the layout notes appear
                    // on top.
                    foreach (CNoteObject noteObj in tplateInfo.m_listTemplateBK)
                    {
                        if (noteObj.m_nStartTime <= nCurrTime && nCurrTime < noteObj.m_nEndTime)
                        {
                            noteObj.DrawNote(gr, 0, 0, tplateInfo.m_bmpIcon.Width, tplateInfo.m_bmpIcon.Height,
                                this.m_nSlideWidth, this.m_nSlideHeight, nCurrTime);
                        }
                    }
                    foreach (CNoteObject noteObj in tplateInfo.m_listNoteLayout)
                    {
                        if (noteObj.m_nStartTime <= nCurrTime && nCurrTime < noteObj.m_nEndTime)
                        {
                            noteObj.DrawNote(gr, 0, 0, tplateInfo.m_bmpIcon.Width, tplateInfo.m_bmpIcon.Height,
                                this.m_nSlideWidth, this.m_nSlideHeight, nCurrTime);
                        }
                    }
                }
                finally
                {
                    // The Graphics object is disposed even if DrawNote throws. The icon bitmap
                    // itself stays on the TemplateInfo.
                    if (gr != null)
                    {
                        gr.Dispose();
                    }
                }
                this.m_listTemplateInfo.Add(tplateInfo);
            }
            return true;
        }

        public bool IsPresetTheme()
        {
            // This is a substring test on the folder path, so any folder whose path contains the
            // preset path counts as preset.
            return this.m_strThemeDirPath.IndexOf(PRESET_THEME_PATH) >= 0;
        }

        /// <summary>
        /// The canvas size written to the file comes from Global.nSlideCanvasWidth and
        /// nSlideCanvasHeight. A new GUID is written on each save, so saving again produces a theme
        /// with a different id. The method returns true whenever it gets to the end.
        /// </summary>
        public static bool SaveCurrProjectToCustomTheme(
            List<Slide> listSlide, int nCanvasWidth, int nCanvasHeight, 
            string strAlias, Bitmap bmpThumb, string strThemePath)
        {
            string strFullPath = strThemePath + "\\themeinfo.xml";
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmldoc.AppendChild(xmldecl);
            XmlElement xmlnNode = xmldoc.CreateElement("dalvotro");
            xmlnNode.SetAttribute("ver", Application.ProductVersion);
            xmldoc.AppendChild(xmlnNode);
            XmlElement xmlnChild = xmldoc.CreateElement("project");
            xmlnNode.AppendChild(xmlnChild);
            xmlnChild.SetAttribute("CanvasWidth", Global.nSlideCanvasWidth.ToString());
            xmlnChild.SetAttribute("CanvasHeight", Global.nSlideCanvasHeight.ToString());
            xmlnChild.SetAttribute("themeID", Guid.NewGuid().ToString());
            xmlnChild.SetAttribute("alias", strAlias);
            xmldoc.Save(strFullPath);

            int nPageIdx = 0;
            foreach (Slide slide in listSlide)
            {
                // The slide index is padded to three digits, so the twelfth slide (index 11) is
                // written to note011.xml.
                string strNoteFile = strThemePath + "\\note" + nPageIdx.ToString("000") + ".xml";
                // Video slides use position 0 and others use their item's pos. When the media form
                // is in EditTheme mode, -1 is passed instead for every slide.
                int nPos = (slide.SlideType == TypeOfSlide.video ? 0 : slide.DalvoTroItem.pos);
                bool bSaveToTheme = true;
                if (FrmMedia.m_FormType == TypeOfMediaForm.EditTheme)
                {
                    nPos = -1;
                }
                Slide.SaveNoteToXmlFile(slide, strNoteFile, false, false, nPos, bSaveToTheme);
                foreach (CNoteObject obj in slide.ThemeBKList)
                {
                    if (obj is CNoteImage)
                    {
                        CNoteImage imgObj = (CNoteImage)obj;
                        // Each image goes to its relative path under the theme folder. Backslashes
                        // are turned into the platform's separator before saving.
                        imgObj.m_bmpSrc.Save((strThemePath + "\\" + imgObj.m_strFilePath).Replace('\\', Path.DirectorySeparatorChar));
                    }
                }
                foreach (CNoteObject obj in slide.NoteList)
                {
                    if (obj is CNoteImage)
                    {
                        CNoteImage imgObj = (CNoteImage)obj;
                        imgObj.m_bmpSrc.Save((strThemePath + "\\" + imgObj.m_strFilePath).Replace('\\', Path.DirectorySeparatorChar));
                    }
                }
                nPageIdx++;
            }

            string strThumbPath = strThemePath + "\\thumb.png";
            // The thumbnail is written as PNG to the thumb.png name that Initial looks for.
            bmpThumb.Save(strThumbPath.Replace('\\', Path.DirectorySeparatorChar), System.Drawing.Imaging.ImageFormat.Png);
            return true;
        }
        #endregion
    }
}
