using System;
using System.IO;

namespace DalvoTro
{
    /// <summary>
    /// Reads values from an INI file: "[section]" lines open a section, "key=value" lines hold its
    /// values. Names compare without case; a missing file, section or key gives "".
    /// </summary>
    public static class IniFile
    {
        public static string Read(string strSection, string strKey, string strPath)
        {
            if (!File.Exists(strPath))
            {
                return "";
            }

            bool bInSection = false;
            foreach (string strRawLine in File.ReadAllLines(strPath))
            {
                string strLine = strRawLine.Trim();
                if (strLine.StartsWith("[") && strLine.EndsWith("]"))
                {
                    bInSection = string.Equals(strLine.Substring(1, strLine.Length - 2).Trim(), strSection, StringComparison.OrdinalIgnoreCase);
                    continue;
                }

                int nPos = strLine.IndexOf('=');
                if (bInSection && nPos > 0 && string.Equals(strLine.Substring(0, nPos).Trim(), strKey, StringComparison.OrdinalIgnoreCase))
                {
                    return strLine.Substring(nPos + 1).Trim();
                }
            }

            return "";
        }
    }
}
