using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DalvoTro
{
    /// <summary>
    /// One named hotkey: a key and its modifier bits (MyHotKeys.KeyModifiers) registered for a
    /// window. There is no RegisterHotKey under Mono, so the program keeps its registrations in
    /// its own table: a combination that is already registered is refused, as RegisterHotKey
    /// refuses it, and HotkeyID stays 0. No window of the program handles WM_HOTKEY, so a press
    /// is not delivered.
    /// </summary>
    public class GlobalHotkeys : IDisposable
    {
        private static Dictionary<int, GlobalHotkeys> s_dictRegistered = new Dictionary<int, GlobalHotkeys>();
        private static short s_nLastID = 0;

        private short m_nHotkeyID;
        private int m_nHotkey;
        private int m_nModifiers;
        private string m_strHotkeyName;

        /// <summary>
        /// Non-zero once registered; 0 when the registration was refused. It is kept after
        /// UnregisterGlobalHotKey, so the entry stays findable under it.
        /// </summary>
        public short HotkeyID
        {
            get { return m_nHotkeyID; }
        }

        /// <summary>
        /// The key, a System.Windows.Forms.Keys value.
        /// </summary>
        public int Hotkey
        {
            get { return m_nHotkey; }
        }

        public int Modifiers
        {
            get { return m_nModifiers; }
        }

        public string HotkeyName
        {
            get { return m_strHotkeyName; }
        }

        /// <summary>
        /// Registers nHotkey with nModifiers for hWnd under strName. bRegister false only records
        /// the combination.
        /// </summary>
        public void RegisterGlobalHotKey(int nHotkey, int nModifiers, string strName, IntPtr hWnd, bool bRegister)
        {
            UnregisterGlobalHotKey();
            m_nHotkey = nHotkey;
            m_nModifiers = nModifiers;
            m_strHotkeyName = strName;
            m_nHotkeyID = 0;
            if (!bRegister || s_dictRegistered.ContainsKey(GetCombination()))
            {
                return;
            }
            s_dictRegistered.Add(GetCombination(), this);
            m_nHotkeyID = ++s_nLastID;
        }

        public void UnregisterGlobalHotKey()
        {
            GlobalHotkeys owner;
            if (s_dictRegistered.TryGetValue(GetCombination(), out owner) && owner == this)
            {
                s_dictRegistered.Remove(GetCombination());
            }
        }

        public void Dispose()
        {
            UnregisterGlobalHotKey();
        }

        /// <summary>
        /// The combination as the user reads it, e.g. "Ctrl + Shift + F5"; digit keys are shown
        /// as the digit, as in the key lists.
        /// </summary>
        public override string ToString()
        {
            string strText = "";
            if ((m_nModifiers & (int)MyHotKeys.KeyModifiers.Control) != 0)
                strText += "Ctrl + ";
            if ((m_nModifiers & (int)MyHotKeys.KeyModifiers.Alt) != 0)
                strText += "Alt + ";
            if ((m_nModifiers & (int)MyHotKeys.KeyModifiers.Shift) != 0)
                strText += "Shift + ";
            if ((int)Keys.D0 <= m_nHotkey && m_nHotkey <= (int)Keys.D9)
                return strText + (m_nHotkey - (int)Keys.D0).ToString();
            return strText + ((Keys)m_nHotkey).ToString();
        }

        private int GetCombination()
        {
            return (m_nModifiers << 16) | (m_nHotkey & 0xFFFF);
        }
    }
}
