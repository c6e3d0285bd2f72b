/*
 * Binds one hotkey's editing controls: a name, a conflict label, three modifier checkboxes and a
 * key combo box. GetModifiers ORs MyHotKeys.KeyModifiers flags from the checked boxes. ParseHotkey
 * goes the other way, ticking boxes for the flags set in a GlobalHotkeys and selecting the combo
 * item named after its key. Copies of the struct share the same control references.
 */
using System.Windows.Forms;

namespace DalvoTro
{
    struct hotkeyCombination
    {
       public string HotkeyName;
       public Label Confliction;
       public CheckBox Ctrl;
       public CheckBox Alt;
       public CheckBox Shift;
       public ComboBox Key;

       public hotkeyCombination (string HotkeyName ,Label Confliction,CheckBox Ctrl,CheckBox Alt,CheckBox Shift,ComboBox Key)
       {
           this.HotkeyName = HotkeyName;
           this.Confliction = Confliction;
           this.Ctrl = Ctrl;
           this.Alt = Alt;
           this.Shift = Shift;
           this.Key = Key;
       }

       public int GetModifiers()
       {
           int modifiers = 0;

           if (this.Ctrl.Checked)
               modifiers |= (int)MyHotKeys.KeyModifiers.Control;
           if (this.Alt.Checked)
               modifiers |= (int)MyHotKeys.KeyModifiers.Alt;
           if (this.Shift.Checked)
               modifiers |= (int)MyHotKeys.KeyModifiers.Shift;

           return modifiers;
       }

       public void ParseHotkey (GlobalHotkeys hotkey)
       {
           // Boxes are only ever checked here, never cleared, so a box left checked from earlier
           // stays checked.
           if ((hotkey.Modifiers & (int)MyHotKeys.KeyModifiers.Control) != 0)
               this.Ctrl.Checked = true;
           if ((hotkey.Modifiers & (int)MyHotKeys.KeyModifiers.Alt) != 0)
               this.Alt.Checked = true;
           if ((hotkey.Modifiers & (int)MyHotKeys.KeyModifiers.Shift) != 0)
               this.Shift.Checked = true;
           string keyName = ((Keys)hotkey.Hotkey).ToString();

           // At present, Key to string   A-Z ,  number 0-9 , F1 - F12
           // num_key is not in ComboBox.item[]
           // F1 -F12  is the same as Keys, so directly use ((Keys)hotkey.Hotkey).ToString()
           if ((int)Keys.D0 <= hotkey.Hotkey && hotkey.Hotkey <= (int)Keys.D9)
               keyName = (hotkey.Hotkey - (int)Keys.D0).ToString();
           // FindString returns the first item starting with keyName, or -1 when none does, which
           // clears the selection.
           this.Key.SelectedIndex = this.Key.FindString(keyName, 0);
       }

    }
}
