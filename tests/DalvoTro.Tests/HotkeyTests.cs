/*
 * Builds a hotkey row with its first and third modifier boxes checked, which read back as Ctrl +
 * Shift, and registers its combination on two GlobalHotkeys objects. The first registration gets a
 * nonzero ID; the second object, asking for the same keys, gets 0. The registered hotkey is then
 * parsed into a fresh row sharing the same key combo, which selects the key and takes over the
 * modifiers.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace DalvoTro.Tests
{
    // A hotkey row of the hotkey dialogs: its modifiers and key become a registered hotkey, whose
    // text is shown in tooltips and which is read back into the row.
    public class HotkeyTests
    {
        [Fact]
        public void RowRegistersShowsAndParsesItsHotkey()
        {
            ComboBox cmbKey = new ComboBox();
            cmbKey.Items.AddRange(new object[] { "Not Assigned", "N", "F1", "F12", "5" });
            hotkeyCombination row = new hotkeyCombination("Split Record", new Label(), new CheckBox { Checked = true }, new CheckBox(), new CheckBox { Checked = true }, cmbKey);
            using (GlobalHotkeys hotkey = new GlobalHotkeys())
            using (GlobalHotkeys same = new GlobalHotkeys())
            {
                hotkey.RegisterGlobalHotKey((int)Keys.D5, row.GetModifiers(), row.HotkeyName, IntPtr.Zero, true);
                same.RegisterGlobalHotKey((int)Keys.D5, row.GetModifiers(), "Other", IntPtr.Zero, true);
                Assert.NotEqual(0, hotkey.HotkeyID);
                // The combination is already held by the first object, so the second registration
                // is refused and its ID stays 0.
                Assert.Equal(0, same.HotkeyID);
                Assert.Equal("Ctrl + Shift + 5", hotkey.ToString());

                hotkeyCombination shown = new hotkeyCombination("Split Record", new Label(), new CheckBox(), new CheckBox(), new CheckBox(), cmbKey);
                // This row starts with no boxes checked and shares cmbKey, so the parse shows up
                // in the combo's selection: Keys.D5 maps to the item "5".
                shown.ParseHotkey(hotkey);
                Assert.Equal("5", cmbKey.SelectedItem);
                Assert.Equal(row.GetModifiers(), shown.GetModifiers());

                // Registering again on the same object with no modifiers leaves it reporting F1,
                // which the next parse selects.
                hotkey.RegisterGlobalHotKey((int)Keys.F1, 0, row.HotkeyName, IntPtr.Zero, true);
                shown.ParseHotkey(hotkey);
                Assert.Equal("F1", cmbKey.SelectedItem);
            }
        }
    }
}
