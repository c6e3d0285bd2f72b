using System.Collections.Generic;
using System.Windows.Forms;

namespace DalvoTro
{
    /// <summary>
    /// The saved hotkeys, in the user config.
    /// </summary>
    partial class PointConfig
    {
        /// <summary>
        /// Hotkeys saved under strConfigName as "name=modifiers,key;" items. Every name of
        /// arrNames comes back, with nDefaultKey and no modifiers when nothing is saved for it.
        /// </summary>
        internal static List<MyHotKeys> LoadHotkeys(string strConfigName, Keys nDefaultKey, params string[] arrNames)
        {
            List<MyHotKeys> listHotkeys = new List<MyHotKeys>();
            foreach (string strName in arrNames)
            {
                listHotkeys.Add(new MyHotKeys(nDefaultKey, 0, strName));
            }
            foreach (string strItem in GetUserConfig(strConfigName).Split(';'))
            {
                string[] arrItem = strItem.Split('=', ',');
                if (arrItem.Length != 3)
                {
                    continue;
                }
                foreach (MyHotKeys hotkey in listHotkeys)
                {
                    if (hotkey.m_strHotkeyName == arrItem[0])
                    {
                        hotkey.m_nModifiers = int.Parse(arrItem[1]);
                        hotkey.m_nKeys = (Keys)int.Parse(arrItem[2]);
                    }
                }
            }
            return listHotkeys;
        }

        private static void SaveHotkeys(string strConfigName, List<MyHotKeys> listHotkeys)
        {
            string strValue = "";
            foreach (MyHotKeys hotkey in listHotkeys)
            {
                strValue += hotkey.m_strHotkeyName + "=" + hotkey.m_nModifiers + "," + (int)hotkey.m_nKeys + ";";
            }
            SaveUserConfig(strConfigName, strValue);
        }

        /// <summary>
        /// Saves the program's hotkeys as they stand: the registered ones with their keys, the
        /// unassigned ones with none.
        /// </summary>
        public static void SaveHotkeysSetting()
        {
            foreach (MyHotKeys hotkey in Global.m_listHotkeys)
            {
                if (Global.HotKeysNotAssigned.Contains(hotkey.m_strHotkeyName))
                {
                    hotkey.m_nKeys = Keys.None;
                    hotkey.m_nModifiers = 0;
                }
                foreach (GlobalHotkeys gHotKey in Global.HotKeysDict.Values)
                {
                    if (gHotKey.HotkeyName == hotkey.m_strHotkeyName)
                    {
                        hotkey.m_nKeys = (Keys)gHotKey.Hotkey;
                        hotkey.m_nModifiers = gHotKey.Modifiers;
                    }
                }
            }
            SaveHotkeys("Hotkeys", Global.m_listHotkeys);
        }

        public static void SaveManualCaptureHotkey()
        {
            SaveHotkeys("ManualCaptureHotkey", Global.m_listManualCaptureHotkey);
        }
    }
}
