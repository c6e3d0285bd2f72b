/*
 * Lets the user pick the global hotkey (modifier keys plus a key) for manual serial capture on one
 * capture handler, and applies each change at once. The constructor wraps the start row's controls
 * in a hotkeyCombination, loads the handler's current binding into it, then wires change events
 * and hides the stop row. Any change to the row unregisters the old hotkey and registers the new
 * one in the handler's m_HotKeysDict, then marks the dialog dirty. OK copies the registered
 * hotkeys into Global.m_listManualCaptureHotkey and persists them, and Cancel reloads the saved
 * settings. Closing any other way while dirty asks which of these to do.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
    class FrmManualCaptureHotKeySetting : Form
    {
        private IContainer components;
        private GroupBox ManualCaptureGroupBox;
        private ComboBox StopManualCaptureKey;
        private Label StopManualCaptureConflict;
        private CheckBox StopManualCaptureShift;
        private Label StopManualCaptureLbl;
        private CheckBox StopManualCaptureAlt;
        private Label ManualCaptureConflict;
        private CheckBox StopManualCaptureCtrl;
        private Label ManualCaptureLbl;
        private ComboBox ManualCaptureKey;
        private CheckBox ManualCaptureCtrl;
        private CheckBox ManualCaptureShift;
        private CheckBox ManualCaptureAlt;
        private Button BtnOK;
        private Button BtnCancel;
        /// <summary>
        /// Shared with the rest of the program: the dialog reads and rewrites this handler's
        /// m_HotKeysDict and registers against its m_HandleForHotKey window handle.
        /// </summary>
        private DalvadexManualSerialCaptureHandler m_CaptureHandler;
        /// <summary>
        /// Set by hotkeyCombinationChanged and cleared by SaveHotKey and RestoreHotKey; FormClosing
        /// reads it to decide whether to prompt.
        /// </summary>
        private bool m_bDirty;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Lays out two rows with the same columns: a label, a hidden red conflict label, Ctrl, Alt
        /// and Shift boxes, and a drop-down-only key list. The start row sits near y 26 and the
        /// stop row near y 57. OK, Cancel and FormClosing are wired here, and InitialText later
        /// replaces the texts set here.
        /// </summary>
        private void InitializeComponent()
        {
            ManualCaptureGroupBox = new System.Windows.Forms.GroupBox();
            StopManualCaptureKey = new System.Windows.Forms.ComboBox();
            StopManualCaptureConflict = new System.Windows.Forms.Label();
            StopManualCaptureShift = new System.Windows.Forms.CheckBox();
            StopManualCaptureLbl = new System.Windows.Forms.Label();
            StopManualCaptureAlt = new System.Windows.Forms.CheckBox();
            ManualCaptureConflict = new System.Windows.Forms.Label();
            StopManualCaptureCtrl = new System.Windows.Forms.CheckBox();
            ManualCaptureLbl = new System.Windows.Forms.Label();
            ManualCaptureKey = new System.Windows.Forms.ComboBox();
            ManualCaptureCtrl = new System.Windows.Forms.CheckBox();
            ManualCaptureShift = new System.Windows.Forms.CheckBox();
            ManualCaptureAlt = new System.Windows.Forms.CheckBox();
            BtnOK = new System.Windows.Forms.Button();
            BtnCancel = new System.Windows.Forms.Button();
            ManualCaptureGroupBox.SuspendLayout();
            SuspendLayout();
            
            ManualCaptureGroupBox.Controls.Add(StopManualCaptureKey);
            ManualCaptureGroupBox.Controls.Add(StopManualCaptureConflict);
            ManualCaptureGroupBox.Controls.Add(StopManualCaptureShift);
            ManualCaptureGroupBox.Controls.Add(StopManualCaptureLbl);
            ManualCaptureGroupBox.Controls.Add(StopManualCaptureAlt);
            ManualCaptureGroupBox.Controls.Add(ManualCaptureConflict);
            ManualCaptureGroupBox.Controls.Add(StopManualCaptureCtrl);
            ManualCaptureGroupBox.Controls.Add(ManualCaptureLbl);
            ManualCaptureGroupBox.Controls.Add(ManualCaptureKey);
            ManualCaptureGroupBox.Controls.Add(ManualCaptureCtrl);
            ManualCaptureGroupBox.Controls.Add(ManualCaptureShift);
            ManualCaptureGroupBox.Controls.Add(ManualCaptureAlt);
            ManualCaptureGroupBox.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Bold);
            ManualCaptureGroupBox.Location = new System.Drawing.Point(19, 12);
            ManualCaptureGroupBox.Margin = new System.Windows.Forms.Padding(10, 3, 10, 5);
            ManualCaptureGroupBox.Name = "ManualCaptureGroupBox";
            ManualCaptureGroupBox.Size = new System.Drawing.Size(559, 88);
            ManualCaptureGroupBox.TabIndex = 8;
            ManualCaptureGroupBox.TabStop = false;
            ManualCaptureGroupBox.Text = "手動連續截圖";
            
            StopManualCaptureKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            StopManualCaptureKey.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            StopManualCaptureKey.FormattingEnabled = true;
            StopManualCaptureKey.Location = new System.Drawing.Point(429, 54);
            StopManualCaptureKey.Name = "StopManualCaptureKey";
            StopManualCaptureKey.Size = new System.Drawing.Size(121, 25);
            StopManualCaptureKey.TabIndex = 37;
            
            StopManualCaptureConflict.AutoSize = true;
            StopManualCaptureConflict.ForeColor = System.Drawing.Color.Red;
            StopManualCaptureConflict.Location = new System.Drawing.Point(195, 58);
            StopManualCaptureConflict.Name = "StopManualCaptureConflict";
            StopManualCaptureConflict.Size = new System.Drawing.Size(47, 17);
            StopManualCaptureConflict.TabIndex = 31;
            StopManualCaptureConflict.Text = "有衝突";
            StopManualCaptureConflict.Visible = false;
            
            StopManualCaptureShift.AutoSize = true;
            StopManualCaptureShift.Location = new System.Drawing.Point(367, 57);
            StopManualCaptureShift.Name = "StopManualCaptureShift";
            StopManualCaptureShift.Size = new System.Drawing.Size(57, 21);
            StopManualCaptureShift.TabIndex = 36;
            StopManualCaptureShift.Text = "Shift";
            StopManualCaptureShift.UseVisualStyleBackColor = true;
            
            StopManualCaptureLbl.AutoSize = true;
            StopManualCaptureLbl.Location = new System.Drawing.Point(16, 58);
            StopManualCaptureLbl.Name = "StopManualCaptureLbl";
            StopManualCaptureLbl.Size = new System.Drawing.Size(34, 17);
            StopManualCaptureLbl.TabIndex = 30;
            StopManualCaptureLbl.Tag = "";
            StopManualCaptureLbl.Text = "結束";
            
            StopManualCaptureAlt.AutoSize = true;
            StopManualCaptureAlt.Location = new System.Drawing.Point(312, 57);
            StopManualCaptureAlt.Name = "StopManualCaptureAlt";
            StopManualCaptureAlt.Size = new System.Drawing.Size(45, 21);
            StopManualCaptureAlt.TabIndex = 35;
            StopManualCaptureAlt.Text = "Alt";
            StopManualCaptureAlt.UseVisualStyleBackColor = true;
            
            ManualCaptureConflict.AutoSize = true;
            ManualCaptureConflict.ForeColor = System.Drawing.Color.Red;
            ManualCaptureConflict.Location = new System.Drawing.Point(195, 27);
            ManualCaptureConflict.Name = "ManualCaptureConflict";
            ManualCaptureConflict.Size = new System.Drawing.Size(47, 17);
            ManualCaptureConflict.TabIndex = 30;
            ManualCaptureConflict.Text = "有衝突";
            ManualCaptureConflict.Visible = false;
            
            StopManualCaptureCtrl.AutoSize = true;
            StopManualCaptureCtrl.Location = new System.Drawing.Point(248, 57);
            StopManualCaptureCtrl.Name = "StopManualCaptureCtrl";
            StopManualCaptureCtrl.Size = new System.Drawing.Size(50, 21);
            StopManualCaptureCtrl.TabIndex = 34;
            StopManualCaptureCtrl.Text = "Ctrl";
            StopManualCaptureCtrl.UseVisualStyleBackColor = true;
            
            ManualCaptureLbl.AutoSize = true;
            ManualCaptureLbl.Location = new System.Drawing.Point(16, 27);
            ManualCaptureLbl.Name = "ManualCaptureLbl";
            ManualCaptureLbl.Size = new System.Drawing.Size(34, 17);
            ManualCaptureLbl.TabIndex = 30;
            ManualCaptureLbl.Tag = "";
            ManualCaptureLbl.Text = "截圖";
            
            ManualCaptureKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ManualCaptureKey.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            ManualCaptureKey.FormattingEnabled = true;
            ManualCaptureKey.Location = new System.Drawing.Point(429, 23);
            ManualCaptureKey.Name = "ManualCaptureKey";
            ManualCaptureKey.Size = new System.Drawing.Size(121, 25);
            ManualCaptureKey.TabIndex = 33;
            
            ManualCaptureCtrl.AutoSize = true;
            ManualCaptureCtrl.Location = new System.Drawing.Point(248, 26);
            ManualCaptureCtrl.Name = "ManualCaptureCtrl";
            ManualCaptureCtrl.Size = new System.Drawing.Size(50, 21);
            ManualCaptureCtrl.TabIndex = 30;
            ManualCaptureCtrl.Text = "Ctrl";
            ManualCaptureCtrl.UseVisualStyleBackColor = true;
            
            ManualCaptureShift.AutoSize = true;
            ManualCaptureShift.Location = new System.Drawing.Point(367, 26);
            ManualCaptureShift.Name = "ManualCaptureShift";
            ManualCaptureShift.Size = new System.Drawing.Size(57, 21);
            ManualCaptureShift.TabIndex = 32;
            ManualCaptureShift.Text = "Shift";
            ManualCaptureShift.UseVisualStyleBackColor = true;
            
            ManualCaptureAlt.AutoSize = true;
            ManualCaptureAlt.Location = new System.Drawing.Point(312, 26);
            ManualCaptureAlt.Name = "ManualCaptureAlt";
            ManualCaptureAlt.Size = new System.Drawing.Size(45, 21);
            ManualCaptureAlt.TabIndex = 31;
            ManualCaptureAlt.Text = "Alt";
            ManualCaptureAlt.UseVisualStyleBackColor = true;
            
            BtnOK.Location = new System.Drawing.Point(423, 108);
            BtnOK.Name = "BtnOK";
            BtnOK.Size = new System.Drawing.Size(75, 23);
            BtnOK.TabIndex = 9;
            BtnOK.Text = "確定";
            BtnOK.UseVisualStyleBackColor = true;
            BtnOK.Click += new System.EventHandler(BtnOK_Click);
            
            BtnCancel.Location = new System.Drawing.Point(504, 108);
            BtnCancel.Name = "BtnCancel";
            BtnCancel.Size = new System.Drawing.Size(75, 23);
            BtnCancel.TabIndex = 10;
            BtnCancel.Text = "取消";
            BtnCancel.UseVisualStyleBackColor = true;
            BtnCancel.Click += new System.EventHandler(BtnCancel_Click);
            
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(599, 142);
            Controls.Add(this.BtnCancel);
            Controls.Add(this.BtnOK);
            Controls.Add(this.ManualCaptureGroupBox);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmManualCaptureHotKeySetting";
            ShowInTaskbar = false;
            Text = "手動連續截圖熱鍵設定";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(FrmManualCaptureHotKeySetting_FormClosing);
            ManualCaptureGroupBox.ResumeLayout(false);
            ManualCaptureGroupBox.PerformLayout();
            ResumeLayout(false);
        }
        
        /// <summary>
        /// Builds the dialog for one capture handler and edits that handler's live hotkey
        /// dictionary directly, so changes take effect while the dialog is open and must be
        /// committed or reverted on close.
        /// </summary>
        public FrmManualCaptureHotKeySetting(DalvadexManualSerialCaptureHandler CaptureHandler)
        {
            // Must come first, because InitialText and everything below write to controls created
            // there.
            InitializeComponent();
            InitialText();
            m_CaptureHandler = CaptureHandler;
            
            // The name "Manual Capture" links this row to its entry in the handler's dictionary
            // and, in SaveHotKey, to the saved setting of the same name.
            hotkeyCombination ManualCaptureKeyRow = new hotkeyCombination("Manual Capture", ManualCaptureConflict, ManualCaptureCtrl, ManualCaptureAlt, ManualCaptureShift, ManualCaptureKey);
            ManualCaptureCtrl.Tag = ManualCaptureKeyRow;
            ManualCaptureAlt.Tag = ManualCaptureKeyRow;
            ManualCaptureShift.Tag = ManualCaptureKeyRow;
            ManualCaptureKey.Tag = ManualCaptureKeyRow;
            // Fills the key list; it must run before the "not assigned" entry can be found and
            // selected.
            Global.InitHotKeyComboBoxItem(ManualCaptureKey);
            // Starts on the "not assigned" entry so that a row with no saved hotkey shows nothing
            // selected; ParseHotkey below may overwrite it.
            this.ManualCaptureKey.SelectedIndex = this.ManualCaptureKey.FindString(Lang.GetResource("frmCommon", "NotAssigned", ""), 0);
            
            // Only the start row is listed, so the stop row is never loaded or registered.
            List<hotkeyCombination> listAllHotKey = new List<hotkeyCombination>();
            listAllHotKey.Add(ManualCaptureKeyRow);

            // Loads the current bindings into the rows by matching hotkey names, so each row's
            // name must equal the name the handler registered it under.
            foreach (GlobalHotkeys ManualSerialHotkey in m_CaptureHandler.m_HotKeysDict.Values)
            {
                foreach (hotkeyCombination hkCombind in listAllHotKey)
                {
                    // With no matching entry, the row keeps the "not assigned" selection and
                    // unchecked modifiers.
                    if (hkCombind.HotkeyName == ManualSerialHotkey.HotkeyName)
                        hkCombind.ParseHotkey(ManualSerialHotkey);
                }
            }

            // Handlers are attached only after the initial values are loaded, so filling the
            // controls does not unregister and re-register hotkeys or set the dirty flag.
            ManualCaptureCtrl.CheckedChanged += hotkeyCombinationChanged;
            ManualCaptureAlt.CheckedChanged += hotkeyCombinationChanged;
            ManualCaptureShift.CheckedChanged += hotkeyCombinationChanged;
            ManualCaptureKey.SelectedIndexChanged += hotkeyCombinationChanged;
            
            // The stop row is hidden, and the group box, buttons and form shrink by the vertical
            // distance between the two rows, so the layout closes the gap.
            int diifPos = StopManualCaptureKey.Bottom - ManualCaptureKey.Bottom;
            StopManualCaptureLbl.Visible = false;
            StopManualCaptureCtrl.Visible = false;
            StopManualCaptureAlt.Visible = false;
            StopManualCaptureShift.Visible = false;
            StopManualCaptureKey.Visible = false;
            this.ManualCaptureGroupBox.Height = ManualCaptureGroupBox.Height - diifPos;
            BtnOK.Top = BtnOK.Top - diifPos;
            BtnCancel.Top = BtnCancel.Top - diifPos;
            Height -= diifPos;
        }
        
        /// <summary>
        /// Resource keys are looked up under this form's Name, which InitializeComponent sets. Both
        /// conflict labels use the same "Confliction" text.
        /// </summary>
        private void InitialText()
        {
            this.Text = Lang.GetResource(this.Name, "FrmManualCaptureHotKeySetting", "");
            this.ManualCaptureGroupBox.Text = Lang.GetResource(this.Name, "ManualCaptureGroupBox", "");
            this.ManualCaptureLbl.Text = Lang.GetResource(this.Name, "ManualCaptureLbl", "");
            this.StopManualCaptureLbl.Text = Lang.GetResource(this.Name, "StopManualCaptureLbl", "");
            this.ManualCaptureConflict.Text = Lang.GetResource(this.Name, "Confliction", "");
            this.StopManualCaptureConflict.Text = Lang.GetResource(this.Name, "Confliction", "");
            BtnOK.Text = Lang.GetResource(this.Name, "BtnOK", "");
            BtnCancel.Text = Lang.GetResource(this.Name, "BtnCancel", "");
        }
        
        /// <summary>
        /// Every control in a row carries that row in its Tag, which is how any change is routed
        /// back to the row it belongs to.
        /// </summary>
        private void hotkeyCombinationChanged(object sender, EventArgs e)
        {
            hotkeyCombination hotkeySettingRow = default;
            // A sender that is not a Control changes nothing; a Control's Tag is assumed to hold
            // the row set in the constructor.
            if (sender is Control)
                hotkeySettingRow = (hotkeyCombination)((Control)sender).Tag;
            else
                return;

            // The old binding is removed before the new one is registered; otherwise the old
            // global hotkey would stay registered and could clash with the new combination.
            removeHotkey(hotkeySettingRow);
            registerHotkey(hotkeySettingRow);
            m_bDirty = true;
        }
        
        private void removeHotkey(hotkeyCombination hotkeySettingRow)
        {
            // Zero marks "not found"; this relies on a registered hotkey never having the ID 0,
            // which registerHotkey also treats as failure.
            short key = 0;
            {
                // Every entry is checked; if several share the row's name, only the last one found
                // is disposed and removed.
                foreach ( short ikey in m_CaptureHandler.m_HotKeysDict.Keys)
                {
                    if (m_CaptureHandler.m_HotKeysDict[ikey].HotkeyName == hotkeySettingRow.HotkeyName)
                        key = ikey;
                }
            }
            if (key != 0)
            {
                m_CaptureHandler.m_HotKeysDict[key].Dispose();
                m_CaptureHandler.m_HotKeysDict.Remove(key);
            }
        }
        
        /// <summary>
        /// Builds a GlobalHotkeys from the row's modifiers and selected key name. For example, Ctrl
        /// with "5" becomes "D5", parses to Keys.D5, and is registered with Ctrl's modifier bits.
        /// </summary>
        private void registerHotkey(hotkeyCombination hotkeySettingRow)
        {
            // Choosing "not assigned" leaves the row unbound, because the earlier removal already
            // released it.
            if (hotkeySettingRow.Key.SelectedItem.Equals(Lang.GetResource("frmCommon", "NotAssigned", "")))
                return;

            GlobalHotkeys ghk = new GlobalHotkeys();
            int nModifiers = hotkeySettingRow.GetModifiers();
            string hotKey = (string)hotkeySettingRow.Key.SelectedItem;

            // Digit keys appear in the list as "0" to "9", but the Keys enum names them D0 to D9,
            // so they are prefixed before parsing.
            for (int i = 0; i <= 9; i++)
            {
                if (hotKey == i.ToString())
                {
                    hotKey = "D" + hotKey;
                    break;
                }
            }

            System.Windows.Forms.Keys key;
            System.Enum.TryParse<System.Windows.Forms.Keys>(hotKey, out key);
            
            // Registering against the handler's window handle lets the handler receive the hotkey
            // messages.
            ghk.RegisterGlobalHotKey((int)key, nModifiers, hotkeySettingRow.HotkeyName, m_CaptureHandler.m_HandleForHotKey, true);

            // An ID of 0 means registration failed, usually because another program holds the
            // combination; the row's conflict label is shown instead of storing the hotkey.
            if (ghk.HotkeyID != 0)
            {
                // The dictionary is keyed by the ID returned from registration, which is what
                // removeHotkey searches when the row changes again.
                m_CaptureHandler.m_HotKeysDict.Add(ghk.HotkeyID, ghk);
                hotkeySettingRow.Confliction.Visible = false;
            }
            else
                hotkeySettingRow.Confliction.Visible = true;
        }

        private void SaveHotKey()
        {
            // Only hotkeys that registered successfully are in the dictionary, so a row in
            // conflict or left unassigned keeps its previously saved value.
            foreach (GlobalHotkeys ghk in this.m_CaptureHandler.m_HotKeysDict.Values)
            {
                // Matches by name: a registered hotkey with no entry of the same name in the saved
                // list is not saved.
                foreach (MyHotKeys myhotkeys in Global.m_listManualCaptureHotkey)
                    if (ghk.HotkeyName == myhotkeys.m_strHotkeyName)
                    {
                        myhotkeys.m_nKeys = (Keys)ghk.Hotkey;
                        myhotkeys.m_nModifiers = ghk.Modifiers;
                    }
            }
            // Persists the list just updated, so the copy loop must finish before this call.
            PointConfig.SaveManualCaptureHotkey();
            // Clearing the flag before the form closes keeps FormClosing from prompting again.
            this.DialogResult = DialogResult.OK;
            m_bDirty = false;
        }

        /// <summary>
        /// Rebuilds the handler's hotkeys from the saved settings, which discards whatever was
        /// registered while the dialog was open.
        /// </summary>
        private void RestoreHotKey()
        {
            this.m_CaptureHandler.InitialManualSerialHotkey();
            this.DialogResult = DialogResult.Cancel;
            m_bDirty = false;
        }

        /// <summary>
        /// SaveHotKey clears m_bDirty before Close, so the closing prompt is skipped.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            SaveHotKey();
            Close();
        }

        /// <summary>
        /// RestoreHotKey runs before Close for the same reason, so Cancel discards changes without
        /// asking.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            RestoreHotKey();
            Close();
        }

        private void FrmManualCaptureHotKeySetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing any other way, for example with the title-bar button, after a change asks
            // whether to save. Yes saves, No reverts, and Cancel keeps the dialog open. OK and
            // Cancel clear the flag first, so they never trigger this prompt.
            if (m_bDirty)
            {
                // Ask user if want to save hotkey.
                DialogResult dr = MessageBox.Show(Lang.GetResource("FrmScreenCaptureHotkeysSetting", "msgAskSaveHotkey", ""), "DalvoTro Point", MessageBoxButtons.YesNoCancel);
                // The prompt text comes from the resources of FrmScreenCaptureHotkeysSetting, not
                // from this form's own resources.
                switch (dr)
                {
                    case DialogResult.Yes:
                        SaveHotKey();
                        break;
                    case DialogResult.No:
                        RestoreHotKey();
                        break;
                    case DialogResult.Cancel:
                        // Cancelling the close leaves m_bDirty set, so the next attempt to close
                        // prompts again.
                        e.Cancel = true;
                        break;
                }
            }
        }
    }
}
