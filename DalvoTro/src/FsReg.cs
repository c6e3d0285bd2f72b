/*
 * Reads and writes string values in the current user's registry hive under one fixed key path,
 * optionally one subkey deeper. The readers return a caller default when the key or the value is
 * missing. The writer creates the key path if it does not exist yet.
 */
using System;
using Microsoft.Win32;


namespace DalvoTro
{
    public static class FsReg
    {


        /// <summary>
        /// The key name comes first here, the reverse of GetRegValue. The stored string is parsed
        /// with Convert.ToBoolean, and a missing value falls back to bDefault's own text, "True" or
        /// "False", so it parses back to the same default.
        /// </summary>
        public static bool GetRegBoolValue(string strKeyName, string strSubKey = "", Boolean bDefault = false)
        {
            RegistryKey rk = null;
            if (strSubKey == "")
            {
                rk = Registry.CurrentUser.OpenSubKey(m_strDefaultPath);
            }
            else
            {
                rk = Registry.CurrentUser.OpenSubKey(m_strDefaultPath + "\\" + strSubKey);
            }
            if (rk == null)
            {
                return bDefault;
            }
            bool bValue = Convert.ToBoolean((string)rk.GetValue(strKeyName, bDefault.ToString()));
            rk.Close();

            return bValue;
        }
        public static string GetRegValue(string strSubKey, string strKeyName, string strDefault = "")
        {
            RegistryKey rk = null;
            if (strSubKey == "")
            {
                  rk = Registry.CurrentUser.OpenSubKey(m_strDefaultPath);
            }
            else
            {
                rk = Registry.CurrentUser.OpenSubKey(m_strDefaultPath + "\\" + strSubKey);
            }
            if (rk == null)
            {
                return strDefault;
            }
            // GetValue returns strDefault only when the named value is absent; an existing value
            // is cast to string.
            string strValue = (string)rk.GetValue(strKeyName, strDefault);
            rk.Close();

            return strValue;
        }

        public static void SetRegValue(string strSubKey, string strKeyName, string strValue)
        {
            RegistryKey rk = null;
            string strPath = strSubKey == "" ? m_strDefaultPath : m_strDefaultPath + "\\" + strSubKey;
            // The key is opened writable first; CreateSubKey then builds any missing keys along
            // strPath.
            rk = Registry.CurrentUser.OpenSubKey(strPath, true);
            if (rk == null)
            {
                rk = Registry.CurrentUser.CreateSubKey(strPath);
            }
            if (rk != null)
                rk.SetValue(strKeyName, strValue);
            rk.Close();
        }
        static private string m_strDefaultPath = "Software\\SymeRex\\DalvoTro";
    }
}
