/*
 * Edits the program's global hotkeys in a dialog and applies each edit at once, keeping the shared
 * Global.HotKeysDict and Global.HotKeysNotAssigned in step with the controls. Each of the seven
 * rows (five capture actions, start/stop and split record) is bundled into a hotkeyCombination
 * that the label's Tag holds; the row's Ctrl, Alt and Shift boxes and key combo point back to that
 * label through their own Tags. The constructor builds the rows, Load shows the current bindings
 * and only then attaches change handlers, and each later change unregisters and re-registers that
 * row's hotkey. Closing either saves the settings or rebuilds the hotkeys through Global,
 * prompting first if anything changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DalvoTro {
    public partial class FrmHotkeysSetting : Form {
        /// <summary>
        /// Callback type for the owner to refresh its tooltips after hotkeys are saved.
        /// </summary>
        public delegate void UpdateToolTips();

        /// <summary>
        /// Combo entry meaning "no key"; InitialText replaces it with the localized text, and
        /// registerHotkey and Load compare against it, so it must equal the text of that entry in
        /// the key combos.
        /// </summary>
        private string NotAssigned = "Not Assigned";
        /// <summary>
        /// The seven rows in construction order; the enable toggle and UpdateEnableStatus walk this
        /// list.
        /// </summary>
        private List<hotkeyCombination> m_listHotkeys = new List<hotkeyCombination>();
        /// <summary>
        /// Window handle passed to every registration and to Global.InitializeGlobalHotKeys on
        /// restore.
        /// </summary>
        private IntPtr hotkeysTakePlaceFormsHandle;
        /// <summary>
        /// May be null; SaveHotKey checks before invoking it.
        /// </summary>
        private UpdateToolTips updateToolTips;

        /// <summary>
        /// Order matters: InitialText sets NotAssigned before anything reads it, and the handle is
        /// stored before any row can be registered.
        /// </summary>
        public FrmHotkeysSetting(IntPtr handle, UpdateToolTips updateToolTips) {
            InitializeComponent();
            InitialText();

            hotkeysTakePlaceFormsHandle = handle;
            this.updateToolTips = updateToolTips;

            // Tag chain for one row: label.Tag holds the hotkeyCombination, and each modifier box
            // and the key combo hold the label, so hotkeyCombinationChanged can climb from any
            // control to its row.
            hotkeyCombination fullScreenCaptureSetting = new hotkeyCombination("Full Screen Capture", fullScreenConflict, fullScreenCaptureCtrl, fullScreenCaptureAlt, fullScreenCaptureShift, fullScreenCaptureKey);
            m_listHotkeys.Add(fullScreenCaptureSetting);
            fullScreenCaptureLbl.Tag = fullScreenCaptureSetting;
            fullScreenCaptureCtrl.Tag = fullScreenCaptureLbl;
            fullScreenCaptureAlt.Tag = fullScreenCaptureLbl;
            fullScreenCaptureShift.Tag = fullScreenCaptureLbl;
            fullScreenCaptureKey.Tag = fullScreenCaptureLbl;
            Global.InitHotKeyComboBoxItem(fullScreenCaptureKey);

            hotkeyCombination windowScreenCaptureSetting = new hotkeyCombination("Window's Screen Capture", windowConflict, windowScreenCaptureCtrl, windowScreenCaptureAlt, windowScreenCaptureShift, windowScreenCaptureKey);
            m_listHotkeys.Add(windowScreenCaptureSetting);
            windowScreenCaptureLbl.Tag = windowScreenCaptureSetting;
            windowScreenCaptureCtrl.Tag = windowScreenCaptureLbl;
            windowScreenCaptureAlt.Tag = windowScreenCaptureLbl;
            windowScreenCaptureShift.Tag = windowScreenCaptureLbl;
            windowScreenCaptureKey.Tag = windowScreenCaptureLbl;
            Global.InitHotKeyComboBoxItem(windowScreenCaptureKey);

            hotkeyCombination regionScreenCaptureSetting = new hotkeyCombination("Region Screen Capture", regionConflict, regionScreenCaptureCtrl, regionScreenCaptureAlt, regionScreenCaptureShift, regionScreenCaptureKey);
            m_listHotkeys.Add(regionScreenCaptureSetting);
            regionScreenCaptureLbl.Tag = regionScreenCaptureSetting;
            regionScreenCaptureCtrl.Tag = regionScreenCaptureLbl;
            regionScreenCaptureAlt.Tag = regionScreenCaptureLbl;
            regionScreenCaptureShift.Tag = regionScreenCaptureLbl;
            regionScreenCaptureKey.Tag = regionScreenCaptureLbl;
            Global.InitHotKeyComboBoxItem(regionScreenCaptureKey);

            hotkeyCombination fixedRegionScreenCaptureSetting = new hotkeyCombination("Fixed Region Screen Capture", fixRegionConflict, fixedRegionScreenCaptureCtrl, fixedRegionScreenCaptureAlt, fixedRegionScreenCaptureShift, fixedRegionScreenCaptureKey);
            m_listHotkeys.Add(fixedRegionScreenCaptureSetting);
            fixedRegionScreenCaptureLbl.Tag = fixedRegionScreenCaptureSetting;
            fixedRegionScreenCaptureCtrl.Tag = fixedRegionScreenCaptureLbl;
            fixedRegionScreenCaptureAlt.Tag = fixedRegionScreenCaptureLbl;
            fixedRegionScreenCaptureShift.Tag = fixedRegionScreenCaptureLbl;
            fixedRegionScreenCaptureKey.Tag = fixedRegionScreenCaptureLbl;
            Global.InitHotKeyComboBoxItem(fixedRegionScreenCaptureKey);

            hotkeyCombination repeatLastScreenCaptureSetting = new hotkeyCombination("Repeat Last Screen Capture", repeatConflict, repeatLastScreenCaptureCtrl, repeatLastScreenCaptureAlt, repeatLastScreenCaptureShift, repeatLastScreenCaptureKey);
            m_listHotkeys.Add(repeatLastScreenCaptureSetting);
            repeatLastScreenCaptureLbl.Tag = repeatLastScreenCaptureSetting;
            repeatLastScreenCaptureCtrl.Tag = repeatLastScreenCaptureLbl;
            repeatLastScreenCaptureAlt.Tag = repeatLastScreenCaptureLbl;
            repeatLastScreenCaptureShift.Tag = repeatLastScreenCaptureLbl;
            repeatLastScreenCaptureKey.Tag = repeatLastScreenCaptureLbl;
            Global.InitHotKeyComboBoxItem(repeatLastScreenCaptureKey);

            hotkeyCombination dalvotroStartOrStopSetting = new hotkeyCombination("Start / Stop DalvoTro", DalvoTroStartStopConflict, DalvoTroStartStopCtrl, DalvoTroStartStopAlt, DalvoTroStartStopShift, DalvoTroStartStopKey);
            m_listHotkeys.Add(dalvotroStartOrStopSetting);
            DalvoTroStartStopLbl.Tag = dalvotroStartOrStopSetting;
            DalvoTroStartStopCtrl.Tag = DalvoTroStartStopLbl;
            DalvoTroStartStopAlt.Tag = DalvoTroStartStopLbl;
            DalvoTroStartStopShift.Tag = DalvoTroStartStopLbl;
            DalvoTroStartStopKey.Tag = DalvoTroStartStopLbl;
            Global.InitHotKeyComboBoxItem(DalvoTroStartStopKey);

            hotkeyCombination splitRecordSetting = new hotkeyCombination("Split Record", splitRecordConflict, splitRecordCtrl, splitRecordAlt, splitRecordShift, splitRecordKey);
            m_listHotkeys.Add(splitRecordSetting);
            splitRecordLbl.Tag = splitRecordSetting;
            splitRecordCtrl.Tag = splitRecordLbl;
            splitRecordAlt.Tag = splitRecordLbl;
            splitRecordShift.Tag = splitRecordLbl;
            splitRecordKey.Tag = splitRecordLbl;
            Global.InitHotKeyComboBoxItem(splitRecordKey);

            // The checkbox is set before its CheckedChanged handler is attached, so loading the
            // saved state neither re-registers hotkeys nor marks the form dirty.
            ChkEnableHotkeys.Checked = Global.m_bEnableHotkeys;
            UpdateEnableStatus();
            ChkEnableHotkeys.CheckedChanged += new EventHandler(ChkEnableHotkeys_CheckedChanged);
        }

        /// <summary>
        /// Resources are looked up under this.Name, which the designer sets to
        /// "FrmScreenCaptureHotkeysSetting", not the class name.
        /// </summary>
        private void InitialText() {
            this.Text = Lang.GetResource(this.Name, "FrmScreenCaptureHotkeysSetting", "");
            screenCaptureGroupBox.Text = Lang.GetResource(this.Name, "screenCaptureGroupBox", "");
            fullScreenCaptureLbl.Text = Lang.GetResource(this.Name, "fullScreenCaptureLbl", "");
            windowScreenCaptureLbl.Text = Lang.GetResource(this.Name, "windowScreenCaptureLbl", "");
            regionScreenCaptureLbl.Text = Lang.GetResource(this.Name, "regionScreenCaptureLbl", "");
            fixedRegionScreenCaptureLbl.Text = Lang.GetResource(this.Name, "fixedRegionScreenCaptureLbl", "");
            repeatLastScreenCaptureLbl.Text = Lang.GetResource(this.Name, "repeatLastScreenCaptureLbl", "");
            RecordingGroupBox.Text = Lang.GetResource(this.Name, "RecordingGroupBox", "");
            DalvoTroStartStopLbl.Text = Lang.GetResource(this.Name, "DalvoTroStartStopLbl", "");
            splitRecordLbl.Text = Lang.GetResource(this.Name, "splitRecordLbl", "");
            // Read from the shared "frmCommon" section rather than this form's, so it has to match
            // the text the key combos are filled with.
            NotAssigned = Lang.GetResource("frmCommon", "NotAssigned", "");
            // All seven conflict labels share one resource key.
            fullScreenConflict.Text = Lang.GetResource(this.Name, "Confliction", "");
            windowConflict.Text = Lang.GetResource(this.Name, "Confliction", "");
            regionConflict.Text = Lang.GetResource(this.Name, "Confliction", "");
            fixRegionConflict.Text = Lang.GetResource(this.Name, "Confliction", "");
            repeatConflict.Text = Lang.GetResource(this.Name, "Confliction", "");
            DalvoTroStartStopConflict.Text = Lang.GetResource(this.Name, "Confliction", "");
            splitRecordConflict.Text = Lang.GetResource(this.Name, "Confliction", "");
            ChkEnableHotkeys.Text = Lang.GetResource(this.Name, "ChkEnableHotkeys", "");
            BtnOk.Text = Lang.GetResource(this.Name, "BtnOK", "");
            BtnCancel.Text = Lang.GetResource(this.Name, "BtnCancel", "");
        }

        /// <summary>
        /// Finds the registered hotkey whose name matches the row by scanning every entry; if
        /// several match, the last one found wins. Zero serves as "not found", so an entry stored
        /// under id 0 would never be removed. The removal happens after the loop, so the dictionary
        /// is not changed while it is being enumerated.
        /// </summary>
        private void removeHotkey(hotkeyCombination hotkeySettingRow) {
            Int16 id = 0;
            foreach (Int16 key in Global.HotKeysDict.Keys) {
                if (Global.HotKeysDict[key].HotkeyName == hotkeySettingRow.HotkeyName) {
                    id = key;
                }
            }
            if (id != 0) {
                // The name is marked unassigned before disposal; registerHotkey removes the mark
                // again if the new combination registers.
                if (!Global.HotKeysNotAssigned.Contains(hotkeySettingRow.HotkeyName)) {
                    Global.HotKeysNotAssigned.Add(hotkeySettingRow.HotkeyName);
                }
                Global.HotKeysDict[id].Dispose();
                Global.HotKeysDict.Remove(id);
            }
        }

        /// <summary>
        /// Registers the row's current combination with the system and records it in
        /// Global.HotKeysDict. If "not assigned" is selected it returns early, leaving whatever
        /// unassigned mark removeHotkey set.
        /// </summary>
        private void registerHotkey(hotkeyCombination hotkeySettingRow) {
            if (hotkeySettingRow.Key.SelectedItem.Equals(NotAssigned)) {
                return;
            }
            GlobalHotkeys gHotKey = new GlobalHotkeys();
            int modifiers = hotkeySettingRow.GetModifiers();
            string selectedKey = (string)hotkeySettingRow.Key.SelectedItem;
            // Digit keys are named D0 to D9 in the Keys enum, so a selected "7" becomes "D7"
            // before parsing; other items are parsed as they stand.
            for (int i = 0; i <= 9; ++i) {
                if (selectedKey == i.ToString()) {
                    selectedKey = "D" + selectedKey;
                    break;
                }
            }
            Keys keyCode;
            // The return value is not checked; if parsing fails, keyCode keeps the default value
            // of Keys, which is 0.
            Enum.TryParse<Keys>(selectedKey, out keyCode);
            gHotKey.RegisterGlobalHotKey(
                (int)keyCode,
                modifiers, hotkeySettingRow.HotkeyName, hotkeysTakePlaceFormsHandle, true);
            // A HotkeyID of 0 is treated as failed registration: nothing is added to the
            // dictionary and the row's red conflict label is shown. On success the label is hidden
            // again.
            if (gHotKey.HotkeyID != 0) {
                Global.HotKeysDict.Add(gHotKey.HotkeyID, gHotKey);
                if (Global.HotKeysNotAssigned.Contains(hotkeySettingRow.HotkeyName)) {
                    Global.HotKeysNotAssigned.Remove(hotkeySettingRow.HotkeyName);
                }
                hotkeySettingRow.Confliction.Visible = false;
            } else {
                hotkeySettingRow.Confliction.Visible = true;
            }
        }


        /// <summary>
        /// Shows the current bindings: a row whose name is in HotKeysNotAssigned selects the "not
        /// assigned" entry, and any other row copies modifiers and key from the matching
        /// GlobalHotkeys through ParseHotkey.
        /// </summary>
        private void CapScreenHotkeysSetting_Load(object sender, EventArgs e) {
            var label_list = new List<Label>();
            label_list.Add(fullScreenCaptureLbl);
            label_list.Add(windowScreenCaptureLbl);
            label_list.Add(regionScreenCaptureLbl);
            label_list.Add(fixedRegionScreenCaptureLbl);
            label_list.Add(repeatLastScreenCaptureLbl);
            label_list.Add(DalvoTroStartStopLbl);
            label_list.Add(splitRecordLbl);

            string hotkeyName;
            foreach (var label in label_list) {
                hotkeyName = ((hotkeyCombination)label.Tag).HotkeyName;
                if (Global.HotKeysNotAssigned.Contains(hotkeyName)) {
                    ((hotkeyCombination)label.Tag).Key.SelectedIndex = ((hotkeyCombination)label.Tag).Key.FindString(NotAssigned);
                } else {
                    // A row that is neither unassigned nor found in the dictionary keeps its
                    // controls' initial state.
                    foreach (GlobalHotkeys gHotKey in Global.HotKeysDict.Values) {
                        if (gHotKey.HotkeyName == ((hotkeyCombination)label.Tag).HotkeyName) {
                            ((hotkeyCombination)label.Tag).ParseHotkey(gHotKey);
                        }
                    }
                }
            }

            #region 監聽控件變動
            // Handlers are attached only after the controls have been filled above, so populating
            // them does not re-register hotkeys or set m_bDirty.
            this.fullScreenCaptureCtrl.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            this.fullScreenCaptureAlt.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            this.fullScreenCaptureShift.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            this.fullScreenCaptureKey.SelectedIndexChanged += new EventHandler(this.hotkeyCombinationChanged);

            this.windowScreenCaptureCtrl.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            this.windowScreenCaptureAlt.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            this.windowScreenCaptureShift.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            this.windowScreenCaptureKey.SelectedIndexChanged += new EventHandler(this.hotkeyCombinationChanged);

            this.regionScreenCaptureCtrl.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            this.regionScreenCaptureAlt.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            this.regionScreenCaptureShift.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            this.regionScreenCaptureKey.SelectedIndexChanged += new EventHandler(this.hotkeyCombinationChanged);

            this.fixedRegionScreenCaptureCtrl.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            this.fixedRegionScreenCaptureAlt.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            this.fixedRegionScreenCaptureShift.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            this.fixedRegionScreenCaptureKey.SelectedIndexChanged += new EventHandler(this.hotkeyCombinationChanged);

            this.repeatLastScreenCaptureCtrl.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            this.repeatLastScreenCaptureAlt.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            this.repeatLastScreenCaptureShift.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            this.repeatLastScreenCaptureKey.SelectedIndexChanged += new EventHandler(this.hotkeyCombinationChanged);

            DalvoTroStartStopCtrl.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            DalvoTroStartStopAlt.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            DalvoTroStartStopShift.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            DalvoTroStartStopKey.SelectedIndexChanged += new EventHandler(this.hotkeyCombinationChanged);

            splitRecordCtrl.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            splitRecordAlt.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            splitRecordShift.CheckedChanged += new EventHandler(this.hotkeyCombinationChanged);
            splitRecordKey.SelectedIndexChanged += new EventHandler(this.hotkeyCombinationChanged);
            #endregion
        }

        /// <summary>
        /// Any modifier or key change re-registers only that row: remove the old binding, then try
        /// the new one. Senders are assumed to be either a CheckBox or a ComboBox, and their Tag
        /// must be the row label set in the constructor.
        /// </summary>
        private void hotkeyCombinationChanged(object sender, EventArgs e) {
            hotkeyCombination hotkeySettingRow;
            if (sender is CheckBox) {
                hotkeySettingRow = (hotkeyCombination)(((CheckBox)sender).Tag as Label).Tag;
            } else {
                hotkeySettingRow = (hotkeyCombination)(((ComboBox)sender).Tag as Label).Tag;
            }
            // Removing first frees the old binding, so re-selecting the same combination can
            // register again instead of showing a conflict.
            removeHotkey(hotkeySettingRow);
            registerHotkey(hotkeySettingRow);
            // The change is already live in the system, so closing must either save it or restore.
            m_bDirty = true;
        }

        /// <summary>
        /// Set by any combination change or enable toggle; SaveHotKey and RestoreHotKey clear it.
        /// FormClosing asks the user only while it is true.
        /// </summary>
        private bool m_bDirty = false;

        #region Save / Restore hotkey setting
        /// <summary>
        /// Persists the enable flag both to Global and to the registry as the bool's string form,
        /// then has PointConfig save the hotkey settings. The hotkeys themselves are already
        /// registered by the change handlers.
        /// </summary>
        private void SaveHotKey() {
            Global.m_bEnableHotkeys = ChkEnableHotkeys.Checked;
            FsReg.SetRegValue("configure", "EnableHotkeys", Global.m_bEnableHotkeys.ToString());
            PointConfig.SaveHotkeysSetting();
            if (updateToolTips != null) {
                updateToolTips.Invoke();
            }
            // Cleared so the Close that follows in BtnOk_Click does not prompt again.
            m_bDirty = false;
        }

        /// <summary>
        /// Undoes edits made in this dialog by unregistering and dropping every current hotkey,
        /// then rebuilding the set through Global.InitializeGlobalHotKeys for the same window.
        /// </summary>
        private void RestoreHotKey() {
            foreach (GlobalHotkeys gHotKey in Global.HotKeysDict.Values) {
                gHotKey.UnregisterGlobalHotKey();
            }
            Global.HotKeysDict.Clear();
            Global.InitializeGlobalHotKeys(hotkeysTakePlaceFormsHandle);
            m_bDirty = false;
        }
        #endregion


        #region Button event
        /// <summary>
        /// Saving before Close leaves m_bDirty false, so FormClosing passes straight through.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e) {
            SaveHotKey();
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// As with OK, restoring first clears m_bDirty so closing does not raise the save prompt.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e) {
            RestoreHotKey();
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Also runs for the title-bar close button. Yes saves and No restores before the form
        /// closes; Cancel keeps the dialog open with the edits still live.
        /// </summary>
        private void FrmHotkeysSetting_FormClosing(object sender, FormClosingEventArgs e) {
            if (m_bDirty) {
                DialogResult result = MessageBox.Show(Lang.GetResource(this.Name, "msgAskSaveHotkey", ""),
                    "DalvoTro Point", MessageBoxButtons.YesNoCancel);
                switch (result) {
                    case DialogResult.Yes:
                        SaveHotKey();
                        break;
                    case DialogResult.No:
                        RestoreHotKey();
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Turning hotkeys on clears the dictionary and registers every row from its current
        /// controls, which can show conflict labels. Turning them off unregisters the hotkeys but
        /// leaves their entries in Global.HotKeysDict.
        /// </summary>
        private void ChkEnableHotkeys_CheckedChanged(object sender, EventArgs e) {
            UpdateEnableStatus();
            if (ChkEnableHotkeys.Checked) {
                // reassign hotkeys
                foreach (var item in Global.HotKeysDict.Values) {
                    item.UnregisterGlobalHotKey();
                }
                Global.HotKeysDict.Clear();
                foreach (hotkeyCombination row in m_listHotkeys) {
                    registerHotkey(row);
                }
            } else {
                // remove hotkey
                foreach (var item in Global.HotKeysDict.Values) {
                    item.UnregisterGlobalHotKey();
                }
            }

            // Marks the form dirty in both directions, so the enable state and registrations are
            // either saved or restored on close.
            m_bDirty = true;
        }

        /// <summary>
        /// Locks or unlocks all four controls of every row to match the enable checkbox, so while
        /// it is off no change events can fire.
        /// </summary>
        private void UpdateEnableStatus() {
            foreach (hotkeyCombination item in m_listHotkeys) {
                item.Alt.Enabled = ChkEnableHotkeys.Checked;
                item.Ctrl.Enabled = ChkEnableHotkeys.Checked;
                item.Shift.Enabled = ChkEnableHotkeys.Checked;
                item.Key.Enabled = ChkEnableHotkeys.Checked;
            }
        }
    }
}
