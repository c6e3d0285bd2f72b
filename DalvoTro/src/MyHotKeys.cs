/*
 * Holds one hotkey as a key, a bit mask of KeyModifiers values and a name, marked for runtime
 * serialization. Example: Control+Shift gives m_nModifiers 2 | 4 = 6.
 */
using System;
using System.Windows.Forms;

namespace DalvoTro
{
    [Serializable]
    public class MyHotKeys
    {
        public System.Windows.Forms.Keys m_nKeys;
        public int m_nModifiers;
        public string m_strHotkeyName;

        /// <summary>
        /// The modifier bits of m_nModifiers, the values RegisterHotKey takes.
        /// </summary>
        public enum KeyModifiers
        {
            Alt = 1,
            Control = 2,
            Shift = 4
        }

        public MyHotKeys(System.Windows.Forms.Keys nKeys, int nModifiers, string strHotkeyName)
        {
            m_nKeys = nKeys;
            m_nModifiers = nModifiers;
            m_strHotkeyName = strHotkeyName;
        }
    }
}
