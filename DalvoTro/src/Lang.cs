using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace DalvoTro
{
    /// <summary>
    /// The program's texts. They are read once from the language file Lang.ini beside the program:
    /// "[section]" lines open a section (usually a form's Name), "key=text" lines hold its texts,
    /// "\n" in a text stands for a line break. Names compare without case; a missing file, section
    /// or key gives the caller's default.
    /// </summary>
    public static class Lang
    {
        public const string LANG_FILE_NAME = "Lang.ini";

        private static Dictionary<string, Dictionary<string, string>> m_dictSections;

        public static string GetResource(string strSection, string strKey, string strDefault = "")
        {
            Dictionary<string, string> dictKeys;
            string strText;
            if (Sections.TryGetValue(strSection ?? "", out dictKeys) && dictKeys.TryGetValue(strKey ?? "", out strText))
            {
                return strText;
            }
            return strDefault;
        }

        // The form's caption is under the key of the form's Name, each control's text under the
        // control's Name, all in the section of the form's Name.
        public static void FormCultureLanguage(Form frm)
        {
            frm.Text = GetResource(frm.Name, frm.Name, frm.Text);
            SetControlsText(frm.Name, frm.Controls);
        }

        private static void SetControlsText(string strSection, Control.ControlCollection controls)
        {
            foreach (Control ctrl in controls)
            {
                if (!string.IsNullOrEmpty(ctrl.Name))
                {
                    ctrl.Text = GetResource(strSection, ctrl.Name, ctrl.Text);
                }
                SetControlsText(strSection, ctrl.Controls);
            }
        }

        private static Dictionary<string, Dictionary<string, string>> Sections
        {
            get
            {
                if (m_dictSections == null)
                {
                    m_dictSections = Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LANG_FILE_NAME));
                }
                return m_dictSections;
            }
        }

        private static Dictionary<string, Dictionary<string, string>> Load(string strPath)
        {
            Dictionary<string, Dictionary<string, string>> dictSections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            if (!File.Exists(strPath))
            {
                return dictSections;
            }

            Dictionary<string, string> dictKeys = null;
            foreach (string strRawLine in File.ReadAllLines(strPath))
            {
                string strLine = strRawLine.Trim();
                if (strLine.StartsWith("[") && strLine.EndsWith("]"))
                {
                    string strName = strLine.Substring(1, strLine.Length - 2).Trim();
                    if (!dictSections.TryGetValue(strName, out dictKeys))
                    {
                        dictKeys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        dictSections[strName] = dictKeys;
                    }
                    continue;
                }

                int nPos = strLine.IndexOf('=');
                if (dictKeys != null && nPos > 0 && !strLine.StartsWith(";"))
                {
                    dictKeys[strLine.Substring(0, nPos).Trim()] = strLine.Substring(nPos + 1).Trim().Replace("\\n", "\n");
                }
            }
            return dictSections;
        }
    }
}
