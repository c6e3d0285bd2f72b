/*
 * Localizes the main form's ribbon, orb menu, tooltips and VCR buttons, fills the font and
 * animation drop-downs, and keeps ribbon buttons enabled or checked to match the current state.
 * Each caption is fetched from Lang by this form's Name plus a key, which is usually the control's
 * own name. UpdateRibbon runs the panel updaters in a fixed order; it reads the selected note from
 * m_CurEditWnd once and hands it to the edit, font and object panels. FrmMedia_Load builds the
 * ribbon items, the slide master and a temporary thumbnail folder. FormClosing pauses playback,
 * asks the main form whether to close, then releases the video grabber and deletes the temporary
 * files and the thumbnail folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

using Point = System.Drawing.Point;
using AxPLAYERLib;


namespace DalvoTro
{
    public partial class FrmMedia : System.Windows.Forms.Form
    {

        /// <summary> 
        /// 已初始化英文版的語言和單位
        /// </summary>
        #region 已初始化英文版的語言和單位

        private void InitialText()
        {
            // The window title is a fixed literal; every other caption in this method comes from
            // Lang.
            this.Text = "DalvoTro Point";// 開啟檔案

            //////////////////////////////////
            // OrbMenu 文字 Start

            MainRibbon.OrbText = Lang.GetResource(this.Name, "OrbText", "");

            // OrbMenu - Project
            NewProjectItem.Text = Lang.GetResource(this.Name, "NewProjectItem", "");
            // Each key matches its control's name, so renaming a control also means renaming its
            // resource key.
            LoadProjectItem.Text = Lang.GetResource(this.Name, "LoadProjectItem", "");
            SaveProjectItem.Text = Lang.GetResource(this.Name, "SaveProjectItem", "");
            SaveAsProjectItem.Text = Lang.GetResource(this.Name, "SaveAsProjectItem", "");

            // OrbMenu - Theme
            SaveEptToThemeItem.Text = Lang.GetResource(this.Name, "SaveEptToThemeItem", "");
            ThemeItem.Text = Lang.GetResource(this.Name, "ThemeItem", "");
            SelectThemeItem.Text = Lang.GetResource(this.Name, "SelectThemeItem", "");
            EditThemeItem.Text = Lang.GetResource(this.Name, "EditThemeItem", "");
            NewThemeItem.Text = Lang.GetResource(this.Name, "NewThemeItem", "");

            // OrbMenu - Export & Upload
            ExportToMP4Item.Text = Lang.GetResource(this.Name, "ExportToMP4Item", "");
            UploadItem.Text = Lang.GetResource(this.Name, "UploadItem", "");

            // OrbMenu - 設定
            SettingItem.Text = Lang.GetResource(this.Name, "SettingItem", "");

            // OrbMenu - 關於 & 結束
            AboutItem.Text = Lang.GetResource(this.Name, "AboutItem", "");
            ExitItem.Text = Lang.GetResource(this.Name, "ExitItem", "");

            // OrbMenu 文字 Start
            //////////////////////////////

            //////////////////////////////
            // RibbonTab - Common.

            ///////////////////////
            //    Slide Panel
            AddSlideBtn.Text = Lang.GetResource(this.Name, "AddSlideBtn", "");

            //////////////////////////
            //     Theme Panel.
            ThemeMenuBtn.Text = Lang.GetResource(this.Name, "ThemeMenuBtn", "");

            #region ThemeMenuBtn

            NewThemeBtn.Text = Lang.GetResource(this.Name, "NewThemeBtn", "");
            OpenThemeBtn.Text = Lang.GetResource(this.Name, "OpenThemeBtn", "");
            SaveThemeBtn.Text = Lang.GetResource(this.Name, "SaveThemeBtn", "");
            SaveAsThemeBtn.Text = Lang.GetResource(this.Name, "SaveAsThemeBtn", "");

            #endregion ThemeMenuBtn

            LayoutObjBtn.Text = Lang.GetResource(this.Name, "LayoutObjBtn", ""); // Preview Mode or layout Mode.
            PropertyBtn.Text = Lang.GetResource(this.Name, "PropertyBtn", ""); // Switch to property tab.

            ///////////////////////////
            //     Edit Panel.
            AddLayoutSeparator.Text = Lang.GetResource(this.Name, "AddLayoutSeparator", "");
            TextBoxBtn.Text = Lang.GetResource(this.Name, "TextBoxBtn", "");
            GridBtn.Text = Lang.GetResource(this.Name, "GridBtn", "");


            ////////////////
            //    Exit.
            ExitPanel.Text = Lang.GetResource(this.Name, "ExitPanel", "");
            ExitBtn.Text = Lang.GetResource(this.Name, "ExitBtn", "");

            // RibbonTab - Common. End
            //////////////////////////////

            ////////////////////////////
            //   RibbonTab - Common.

            // Common Tab Title.
            CommonTab.Text = Lang.GetResource(this.Name, "CommonTab", "");

            //////////////////
            // Mode Panel
            ModePanel.Text = Lang.GetResource(this.Name, "ModePanel", "");
            ThemePanel.Text = Lang.GetResource(this.Name, "ThemePanel", "");
            MainModeBtn.Text = Lang.GetResource(this.Name, "MainModeBtn", "");

            //////////////////
            // Slide Panel
            SlidePanel.Text = Lang.GetResource(this.Name, "SlidePanel", "");

            ImportDalvoTroBtn.Text = Lang.GetResource(this.Name, "ImportDalvoTroBtn", "");
            ImportVideoBtn.Text = Lang.GetResource(this.Name, "ImportVideoBtn", "");
            DelSlideBtn.Text = Lang.GetResource(this.Name, "DelSlideBtn", "");
            SplitBtn.Text = Lang.GetResource(this.Name, "SplitBtn", "");
            MergeBtn.Text = Lang.GetResource(this.Name, "MergeBtn", "");
            InwardsBtn.Text = Lang.GetResource(this.Name, "InwardsBtn", "");
            OutwardsBtn.Text = Lang.GetResource(this.Name, "OutwardsBtn", "");

            MoveSlideUpBtn.Text = Lang.GetResource(this.Name, "MoveSlideUpBtn", "");
            MoveSlideDownBtn.Text = Lang.GetResource(this.Name, "MoveSlideDownBtn", "");

            //////////////////
            // Edit Panel
            EditPanel.Text = Lang.GetResource(this.Name, "EditPanel", "");

            PasteBtn.Text = Lang.GetResource(this.Name, "PasteBtn", "");
            CutBtn.Text = Lang.GetResource(this.Name, "CutBtn", "");
            CopyBtn.Text = Lang.GetResource(this.Name, "CopyBtn", "");
            DeleteBtn.Text = Lang.GetResource(this.Name, "DeleteBtn", "");

            ////////////////
            // Font Panel
            FontPanel.Text = Lang.GetResource(this.Name, "FontPanel", "");

            ///////////////
            // Obj Panel
            ObjPanel.Text = Lang.GetResource(this.Name, "ObjPanel", "");
            ArrangeBtn.Text = Lang.GetResource(this.Name, "ArrangeBtn", ""); // 排列/層次
            ArrangeSeparator.Text = Lang.GetResource(this.Name, "ArrangeSeparator", "");
            BringToFrontBtn.Text = Lang.GetResource(this.Name, "BringToFrontBtn", "");
            SendToBackBtn.Text = Lang.GetResource(this.Name, "SendToBackBtn", "");
            BringForwardBtn.Text = Lang.GetResource(this.Name, "BringForwardBtn", "");
            SendBackwardBtn.Text = Lang.GetResource(this.Name, "SendBackwardBtn", "");

            ObjectListBtn.Text = Lang.GetResource(this.Name, "ObjectListBtn", "");

            // RibbonTab - Common. End
            //////////////////////////////

            ////////////////////////////////
            //    RibbonTab - Animation
            AnimationTab.Text = Lang.GetResource(this.Name, "AnimationTab", "");

            StartAniPanel.Text = Lang.GetResource(this.Name, "StartAniPanel", "");
            // On these combos and up-down boxes the Text value is the label shown next to the
            // input.
            StartAniCmb.Text = Lang.GetResource(this.Name, "StartAniCmb", "");
            StartAniOptionCmb.Text = Lang.GetResource(this.Name, "StartAniOptionCmb", "");
            StartAniBeginTimeUpDown.Text = Lang.GetResource(this.Name, "StartAniBeginTimeUpDown", "");
            StartAniDurUpDown.Text = Lang.GetResource(this.Name, "StartAniDurUpDown", "");

            EndAniPanel.Text = Lang.GetResource(this.Name, "EndAniPanel", "");
            EndAniCmb.Text = Lang.GetResource(this.Name, "EndAniCmb", "");
            EndAniOptionCmb.Text = Lang.GetResource(this.Name, "EndAniOptionCmb", "");
            EndAniBeginTimeUpDown.Text = Lang.GetResource(this.Name, "EndAniBeginTimeUpDown", "");
            EndAniDurUpDown.Text = Lang.GetResource(this.Name, "EndAniDurUpDown", "");

            ////////////////////////////////
            // Initialize Hint.
            ////////////////////////////////
            btnStop.Text = Lang.GetResource(this.Name, "btnStop", "");
            // The same keys are read again in InitialToolTipsText, so a VCR button's caption and
            // its tooltip always show the same string.
            btnPlay.Text = Lang.GetResource(this.Name, "btnPlay", "");
            btnPrevframe.Text = Lang.GetResource(this.Name, "btnPrevframe", "");
            btnNextframe.Text = Lang.GetResource(this.Name, "btnNextframe", "");
            btnPrevSlide.Text = Lang.GetResource(this.Name, "btnPrevSlide", "");
            btnNextSlide.Text = Lang.GetResource(this.Name, "btnNextSlide", "");

            columnHeaderObject.Text = Lang.GetResource(this.Name, "columnHeaderObject", "");

            ThemeBKHeader.Text = Lang.GetResource(this.Name, "ThemeBKHeader", "");

            ////////////////////////////////////////
            //
            // Ribbon Tooltip NEW  Begin

            // Tooltip - First Line.
            FontNameCmb.ToolTip = Lang.GetResource(this.Name, "FontNameCmbToolTip", "");
            // Tooltip keys are the control name with "ToolTip" appended, which keeps them apart
            // from the Text keys above.
            FontSizeCmb.ToolTip = Lang.GetResource(this.Name, "FontSizeCmbToolTip", "");
            BoldBtn.ToolTip = Lang.GetResource(this.Name, "BoldBtnToolTip", "");
            ItalicBtn.ToolTip = Lang.GetResource(this.Name, "ItalicBtnToolTip", "");
            UnderlineBtn.ToolTip = Lang.GetResource(this.Name, "UnderlineBtnToolTip", "");

            AlignLeftBtn.ToolTip = Lang.GetResource(this.Name, "AlignLeftBtnToolTip", "");
            AlignCenterBtn.ToolTip = Lang.GetResource(this.Name, "AlignCenterBtnToolTip", "");
            AlignRightBtn.ToolTip = Lang.GetResource(this.Name, "AlignRightBtnToolTip", "");
            FontColorBtn.ToolTip = Lang.GetResource(this.Name, "FontColorBtnToolTip", "");

            FontSizeIncreaseBtn.ToolTip = Lang.GetResource(this.Name, "FontSizeIncreaseBtnToolTip", "");
            FontSizeDecreaseBtn.ToolTip = Lang.GetResource(this.Name, "FontSizeDecreaseBtnToolTip", "");

            // Tooltip - Second Line.
            TextToolBtn.ToolTip = Lang.GetResource(this.Name, "TextToolBtnToolTip", "");
            LineToolBtn.ToolTip = Lang.GetResource(this.Name, "LineToolBtnToolTip", "");
            ArrowToolBtn.ToolTip = Lang.GetResource(this.Name, "ArrowToolBtnToolTip", "");
            RectToolBtn.ToolTip = Lang.GetResource(this.Name, "RectToolBtnToolTip", "");
            CircleToolBtn.ToolTip = Lang.GetResource(this.Name, "CircleToolBtnToolTip", "");

            RoundedRectToolBtn.ToolTip = Lang.GetResource(this.Name, "RoundedRectToolBtnToolTip", "");
            RectCalloutToolBtn.ToolTip = Lang.GetResource(this.Name, "RectCalloutToolBtnToolTip", "");
            RoundedRectCalloutToolBtn.ToolTip = Lang.GetResource(this.Name, "RoundedRectCalloutToolBtnToolTip", "");
            EllipseCalloutToolBtn.ToolTip = Lang.GetResource(this.Name, "EllipseCalloutToolBtnToolTip", "");

            MosaicToolBtn.ToolTip = Lang.GetResource(this.Name, "MosaicToolBtnToolTip", "");
            ImageToolBtn.ToolTip = Lang.GetResource(this.Name, "ImageToolBtnToolTip", "");
            CapScreenBtn.ToolTip = Lang.GetResource(this.Name, "CapScreenBtnToolTip", "");
            VideoToolBtn.ToolTip = Lang.GetResource(this.Name, "VideoToolBtnToolTip", "");
            TriangleToolBtn.ToolTip = Lang.GetResource(this.Name, "TriangleToolBtnToolTip", "");
            BezierToolBtn.ToolTip = Lang.GetResource(this.Name, "BezierToolBtnToolTip", "");

			// Ribbon Tooltip NEW  End
            //
            ////////////////////////////////////////

            // 內容出現與停留時間 (外掛效果文字)
            StartAniLbl.Text = Lang.GetResource(this.Name, "Appear", "");
            // These two labels use the shared keys Appear and Disappear rather than their control
            // names.
            EndAniLbl.Text = Lang.GetResource(this.Name, "Disappear", "");

            // 外掛效果 (外掛效果按鈕)
            StartAniSettingBtn.Text = Global.GetAniEffectName(TypeOfNoteAni.Fade, true);
            // The effect setting buttons take their captions from Global.GetAniEffectName for the
            // Fade effect, with true for the start button and false for the end button, not from
            // Lang.
            EndAniSettingBtn.Text = Global.GetAniEffectName(TypeOfNoteAni.Fade, false);
			
			// The status bar refreshes its resolution display during this text pass.
			m_StatusBar.UpdateResolution();

            // The VCR buttons are ordinary WinForms controls, so their tooltips go through a
            // ToolTip component in a separate method.
            InitialToolTipsText();
        }

        /// <summary>
        /// Assigns VCRToolTip hints to the playback buttons and the cursor label, reusing the keys
        /// that InitialTextsets for the button captions.
        /// </summary>
        private void InitialToolTipsText()
        {
            VCRToolTip.SetToolTip(btnStop, Lang.GetResource(this.Name, "btnStop", ""));
            VCRToolTip.SetToolTip(btnPlay, Lang.GetResource(this.Name, "btnPlay", ""));
            VCRToolTip.SetToolTip(btnPrevframe, Lang.GetResource(this.Name, "btnPrevframe", ""));
            VCRToolTip.SetToolTip(btnNextframe, Lang.GetResource(this.Name, "btnNextframe", ""));
            VCRToolTip.SetToolTip(btnPrevSlide, Lang.GetResource(this.Name, "btnPrevSlide", ""));
            VCRToolTip.SetToolTip(btnNextSlide, Lang.GetResource(this.Name, "btnNextSlide", ""));

            // ChangeCursorLbl receives only a tooltip here; its Text is not set in this pass.
            VCRToolTip.SetToolTip(ChangeCursorLbl, Lang.GetResource(this.Name, "ChangeCursorLbl", ""));
        }

        /// <summary>
        /// Fills the font, size, effect and option drop-downs; FrmMedia_Load calls it first. Items
        /// are added without clearing, so a second call would duplicate every entry.
        /// </summary>
        private void InitializeRibbon()
        {
            //最大行數
            FontNameCmb.DropDownMaxHeight = Screen.PrimaryScreen.Bounds.Height - 190;

            // One list item per installed font family, captioned with the family name.
            // UpdateFontPanel later finds a shape's font by comparing against this exact text. The
            // height limit above is the screen height minus 190, e.g. 1080 gives 890 pixels.
            foreach (FontFamily ff in FontFamily.Families)
            {
                RibbonButton button = new RibbonButton(ff.Name);
                button.Style = RibbonButtonStyle.DropDownListItem;
                FontNameCmb.DropDownItems.Add(button);
            }

            // 最大高度
            FontSizeCmb.DropDownMaxHeight = this.Height - 150;

            // UpdateFontPanel matches these items against m_fFontSize.ToString(), so a size only
            // shows as selected when its text has the same form, e.g. "12".
            List<string> FontSizeList = new List<string>();
            Global.GenerateFontSizeList(FontSizeList);
            RibbonHelper.InitComboBoxItem(FontSizeCmb, FontSizeList, RibbonButtonStyle.DropDownListItem);

            #region /* 外掛效果: 開始與結束 */

            // The entry list holds four items: no effect followed by three entrance effects.
            List<String> StartEndEffectlist = new List<String>();

            StartEndEffectlist.Add(Lang.GetResource(this.Name, "NoEffect", ""));
            StartEndEffectlist.Add(Lang.GetResource(this.Name, "FadeIn", ""));
            StartEndEffectlist.Add(Lang.GetResource(this.Name, "FlyIn", ""));
            StartEndEffectlist.Add(Lang.GetResource(this.Name, "ZoomIn", ""));

            RibbonHelper.InitComboBoxItem(StartAniCmb, StartEndEffectlist, RibbonButtonStyle.DropDownListItem);

            // The same list is cleared and refilled with the exit effects for the end combo.
            StartEndEffectlist.Clear();

            StartEndEffectlist.Add(Lang.GetResource(this.Name, "NoEffect", ""));
            StartEndEffectlist.Add(Lang.GetResource(this.Name, "FadeOut", ""));
            StartEndEffectlist.Add(Lang.GetResource(this.Name, "FlyOut", ""));
            StartEndEffectlist.Add(Lang.GetResource(this.Name, "ZoomOut", ""));

            RibbonHelper.InitComboBoxItem(EndAniCmb, StartEndEffectlist, RibbonButtonStyle.DropDownListItem);

            // Each option combo starts with a single "none" entry, already selected.
            RibbonButton nullButton = new RibbonButton(Lang.GetResource(this.Name, "OptNone", ""));
            nullButton.Style = RibbonButtonStyle.DropDownListItem;
            StartAniOptionCmb.DropDownItems.Add(nullButton);
            StartAniOptionCmb.SelectedItem = nullButton;      // 開始動畫選項

            // A fresh button is created for the end combo instead of reusing the one already added
            // to the start combo.
            nullButton = new RibbonButton(Lang.GetResource(this.Name, "OptNone", ""));
            nullButton.Style = RibbonButtonStyle.DropDownListItem;
            EndAniOptionCmb.DropDownItems.Add(nullButton);   // 結束動畫選項
            EndAniOptionCmb.SelectedItem = nullButton;

            #endregion
        } //  InitializeRibbon() END
        #endregion Initialization

        /// <summary> 
        /// 更新OrbMenu內部按鈕
        /// </summary>
        #region 更新OrbMenu內部按鈕

        private void UpdateOrbMenu()
        {
            // Items that act on a project stay disabled while the slide list is empty; any count
            // of 1 or more enables all six.
            SaveProjectItem.Enabled = (m_SlideListView.Items.Count < 1) ? false : true;
            SaveAsProjectItem.Enabled = (m_SlideListView.Items.Count < 1) ? false : true;
            SaveEptToThemeItem.Enabled = (m_SlideListView.Items.Count < 1) ? false : true;
            SelectThemeItem.Enabled = (m_SlideListView.Items.Count < 1) ? false : true;
            ExportToMP4Item.Enabled = (m_SlideListView.Items.Count < 1) ? false : true;
            UploadItem.Enabled = (m_SlideListView.Items.Count < 1) ? false : true;
        }

        #endregion OrbMenu

        /// <summary> 
        /// 更新 Slide Panel 內部按鈕
        /// </summary>
        #region 更新SlidePanel內部按鈕

        private void UpdateSlidePanel()
        {
            // 開啟DalvoTro 需要時間, 不開放多項選取功能。
            ImportDalvoTroBtn.Enabled = (m_SlideListView.SelectedItems.Count > 1) ? false : true;
            // With zero or one slide selected the import buttons stay enabled; two or more disable
            // them.
            ImportVideoBtn.Enabled = (m_SlideListView.SelectedItems.Count > 1) ? false : true;

            // Delete needs at least one selected slide.
            DelSlideBtn.Enabled = (m_SlideListView.SelectedItems.Count < 1) ? false : true;

            if (m_SlideListView.SelectedItems.Count > 0)
            {
                // SelectedIndices[0] is taken as the topmost selection and the last entry as the
                // bottom one. With slides {0,3} selected out of 5, Up is disabled because 0 is the
                // first row, and Down is enabled because 3 is less than 4.
                int FirstSelectIndex = m_SlideListView.SelectedIndices[0];
                MoveSlideUpBtn.Enabled = (FirstSelectIndex > 0);

                int LastSelectIndex = m_SlideListView.SelectedIndices[m_SlideListView.SelectedIndices.Count - 1];
                MoveSlideDownBtn.Enabled = (LastSelectIndex < m_SlideListView.Items.Count - 1);

                // Both buttons start disabled. Each selected slide then enables the opposite of
                // its Inwards flag, and the loop stops once both are on. For example, one inward
                // and one non-inward slide enables both buttons.
                InwardsBtn.Enabled = false;
                OutwardsBtn.Enabled = false;
                foreach (int Index in m_SlideListView.SelectedIndices)
                {
                    // slideList is indexed with the list-view index, so the two must stay in the
                    // same order.
                    Slide slide = slideList[Index];
                    if (slide.Inwards) OutwardsBtn.Enabled = true;
                    else InwardsBtn.Enabled = true;

                    if (InwardsBtn.Enabled && OutwardsBtn.Enabled) break;
                }
            }
            else
            {
                // With nothing selected, every button that depends on a selection is disabled.
                MoveSlideUpBtn.Enabled = false;

                MoveSlideDownBtn.Enabled = false;

                OutwardsBtn.Enabled = false;
                InwardsBtn.Enabled = false;
            }
        }

        #endregion Upd_SlidePanel

        /// <summary>
        /// 更新 Edit Panel 內部按鈕
        /// </summary>
		#region 更新 EditPanel 內部按鈕

        private void UpdateEditPanel(CNoteObject selectedObj)
        {
            // Paste depends only on whether an edit window exists, not on what was copied.
            PasteBtn.Enabled = (m_CurEditWnd == null) ? false : true;

            // No selection, or an Fs player or video player object, disables delete, copy and cut
            // alike.
            if (selectedObj == null || selectedObj is CNoteFsPlayer || selectedObj is CNoteVideoPlayer)
            {
                DeleteBtn.Enabled = false;
                CopyBtn.Enabled = false;
                CutBtn.Enabled = false;
            }
            else if (selectedObj is CNoteVideo)
            {
                /*******************************
                 * 允許 DELETE 的影片 (前置與後置影片)
                 ********************************/

                DeleteBtn.Enabled = true;
                // A CNoteVideo may be deleted but never copied or cut. Because the player checks
                // come first, a player object is fully disabled even if it is also a CNoteVideo.
                CopyBtn.Enabled = false;
                CutBtn.Enabled = false;
            }
            else
			{
                // Every other note type allows all three actions.
                DeleteBtn.Enabled = true;
                CopyBtn.Enabled = true;
                CutBtn.Enabled = true;
            }
            
        }

        #endregion Upd_EditPanel

        /// <summary>
        /// 更新 Font Panel 內部按鈕
        /// </summary>
        #region 更新 FontPanel 內部按鈕
        private void UpdateFontPanel(CNoteObject selectedObj)
        {
            // Only CNoteShape carries text settings. For any other object, or none, the whole
            // panel is disabled and its controls keep whatever values they showed before.
            if (selectedObj is CNoteShape)
            {
                FontPanel.Enabled = true;

                CNoteShape Obj = (CNoteShape)selectedObj;

                // The font is matched by family name; if no item matches, the previous selection
                // is left in place.
                foreach (RibbonItem FontItem in FontNameCmb.DropDownItems)
                {
                    if (FontItem.Text == Obj.m_ntNoteText.m_fontFamily.Name)
                    {
                        FontNameCmb.SelectedItem = FontItem;
                        break;
                    }
                }

                // The flag is held true only while this method sets the size combo, so code that
                // reads it can tell these assignments apart from user edits.
                m_bUpdatingFontSize = true;
                bool bExist = false;

                foreach (RibbonItem FontSizeItem in FontSizeCmb.DropDownItems)
                {
                    // For example, 12f becomes "12" and selects that item, while 10.5f becomes
                    // "10.5". If no item has that text, the value is written straight into the
                    // combo's text box.
                    if (FontSizeItem.Text == Obj.m_ntNoteText.m_fFontSize.ToString())
                    {
                        FontSizeCmb.SelectedItem = FontSizeItem;
                        bExist = true;
                        break;
                    }
                }

                // 字型大小
                if (!bExist)
                {
                    ((RibbonTextBox)FontSizeCmb).TextBoxText = Obj.m_ntNoteText.m_fFontSize.ToString();
                }

                // The flag is cleared after both the matched and the typed-in paths.
                m_bUpdatingFontSize = false;

                BoldBtn.Checked = Obj.m_ntNoteText.m_bBold;
                ItalicBtn.Checked = Obj.m_ntNoteText.m_bItalic;
                UnderlineBtn.Checked = Obj.m_ntNoteText.m_bUnderline;

                // Near, Center and Far each check exactly one of the three buttons; any other
                // alignment leaves all three unchecked.
                AlignLeftBtn.Checked = Obj.m_ntNoteText.m_Alignment == StringAlignment.Near;
                AlignCenterBtn.Checked = Obj.m_ntNoteText.m_Alignment == StringAlignment.Center;
                AlignRightBtn.Checked = Obj.m_ntNoteText.m_Alignment == StringAlignment.Far;

                // The color picker shows the shape's text color.
                PPColorPicker.SelectedColor = Obj.m_ntNoteText.m_clrColor;
            }
            else
            {
                FontPanel.Enabled = false;
            }
        }

        #endregion Upd_FontPanel

        /// <summary>
        /// 更新 Obj Panel 內部按鈕
        /// </summary>
        #region 更新物件Panel內部按鈕

        private void UpdateObjPanel(CNoteObject selectedObj)
        {
            // Without an edit window the whole object tool list and the layout button are
            // disabled; the individual tool buttons are not re-evaluated in that case.
            if (m_CurEditWnd == null)
            {
                ObjBtnList.Enabled = false;
                LayoutObjBtn.Enabled = false;
            }
            else
            {
                // Layout mode.
                ObjBtnList.Enabled = true;
                // These are enabled only when an edit window exists.
                LayoutObjBtn.Enabled = true;

                // 更新 物件按鈕
                CapScreenBtn.Enabled = (ucStage.CurrSlide == null) ? false : true;
                // The video tool is disabled when there is no current slide, when the slide is
                // itself a video slide, or when its note list already holds a video object, so a
                // slide gets at most one video note.
                VideoToolBtn.Enabled = (ucStage.CurrSlide == null
                    || ucStage.CurrSlide.SlideType == TypeOfSlide.video
                    || Global.GetNoteVideoObject(ucStage.CurrSlide.NoteList) != null) ? false : true;
            }

            // Arrange and Property depend only on having a selection. Without an edit window,
            // selectedObj is null, so both end up disabled.
            ArrangeBtn.Enabled = (selectedObj == null) ? false : true; // 排列
            PropertyBtn.Enabled = (selectedObj == null) ? false : true; // Property
        }

        #endregion Upd_ObjPanel

        /// <summary>
        /// 更新Ribbon內部的按鈕
        /// </summary>
        #region 更新Ribbon內部的按鈕

        private void UpdateRibbon()
        {
            // 1. OrbMenu.
            UpdateOrbMenu();

            // 2. Tab.
            UpdateSlidePanel();

            // The selection is read once and shared, so the three panels below all see the same
            // object; it is null when no edit window is open.
            var selectedObj = m_CurEditWnd == null ? null : m_CurEditWnd.GetSelectedNote();

            // 3. Edit Panel
            UpdateEditPanel(selectedObj);

            // 4. Font Panel
            UpdateFontPanel(selectedObj);

            // 5. Obj Panel
            UpdateObjPanel(selectedObj);
        }
        #endregion Ribbon

        /// <summary> 
        /// 開啟檔案
        /// </summary>
        private void FrmMedia_Load(object sender, EventArgs e)
        {
            // Ribbon drop-downs are filled before anything else on the form is set up.
            InitializeRibbon();

            // The slide master is sized to the primary screen in pixels, e.g. 1920×1080.
            slideMaster = new SlideMaster(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);

            // Create a temporary DIRECTORY for FS thumbnails.
            do
            {
                // A random name under the system temp path is tried until one does not exist, and
                // that folder is then created. FormClosing deletes this same path.
                m_strFsThumbPath = Path.GetTempPath() + "Ept_FsThumb_" + Path.GetRandomFileName();
            }
            while (Directory.Exists(m_strFsThumbPath));
            Directory.CreateDirectory(m_strFsThumbPath);

            // The player's menu is turned off, and the real-cursor flag is passed as 1 or 0 from
            // m_bUseRealCursor.
            fsplayer.ShowMenu = 0;
            fsplayer.RealCursor = Convert.ToInt32(m_bUseRealCursor);

            #region 創建所有窗口/元件   Create controls.

            // The layer editor is attached to StagePanel and raised above its siblings but kept
            // hidden. The stage and the video player window also start hidden.
            m_LayerEditWnd.Parent = StagePanel;
            m_LayerEditWnd.BringToFront();
            m_LayerEditWnd.Visible = false; // 不要顯示

            ucStage.Visible = false;

            m_VideoPlayerWnd.Visible = false;

            // The VCR buttons are updated after the windows are hidden, so their state reflects
            // the empty start-up layout.
            UpdateVCRControlEnableStatus();

            #endregion 創建所有窗口

            // This handler runs on system power changes; only a resume while a video slide is
            // current has any effect.
            Microsoft.Win32.SystemEvents.PowerModeChanged += new Microsoft.Win32.PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);

            // The shared text editor gets this form's window handle as its parent. Reading Handle
            // creates the handle if it does not exist yet.
            LayerWnd.m_TextEditor = new TextEditor();
            LayerWnd.m_TextEditor.m_hWndParent = this.Handle;
        }

        /// <summary> 
        /// 電腦 休眠／待機狀態改變
        /// </summary>
        #region  電腦休眠／待機狀態改變

        private void SystemEvents_PowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            // 影片播放中, 接著要播第二頁影片, 有時會接連到第一頁?!
            if (e.Mode == Microsoft.Win32.PowerModes.Resume && ucStage.CurrSlide != null
                && ucStage.CurrSlide.SlideType == TypeOfSlide.video)
            {
                // Playback is paused through the Play button if it was running. Then the current
                // slide's video is reloaded and positioned back where the slider shows.
                bool bIfPlaying = bPlaying;

                // 如果剛才有播放, 要按下暫停.
                if (bIfPlaying)
                    btnPlay.PerformClick();

                // The slider's value is passed together with its minimum and maximum, so the
                // player receives the position along with its range.
                int position = progressSlider.Value;
                m_VideoPlayerWnd.SetVideoName(ucStage.CurrSlide.VideoFileName);
                m_VideoPlayerWnd.SetCurPos(position, progressSlider.MinValue, progressSlider.MaxValue);
            }
        }

        #endregion SystemEvents()
		
        /// <summary>
        /// 終了
        /// </summary> 
        #region 終了

        // 終止播放, 刪除暫存檔!
        private void FrmMedia_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close attempt is logged, including attempts that are later cancelled.
            Global.WriteLog("Act: Close FrmMedia");

            // Global.AppClosing keeps this block to a single run. When it is already true, only
            // the thumbnail folder cleanup below runs.
            if (!Global.AppClosing)
            {

                // Playback is stopped before the user is asked whether to close.
                if (bPlaying)
                    btnPlay.PerformClick();

                // 詢問關閉檔案!
                if (!mainForm.AskClosing())
                {
                    // If the user declines, the close is cancelled before anything has been
                    // released or deleted.
                    e.Cancel = true;
                    return;
                }
                // The flag is set before mainForm.Close, so a close that comes back into this
                // handler skips the block.
                Global.AppClosing = true;

                // 釋放 VideoGrabber COM 物件.
                m_VideoPlayerWnd.ReleaseVideoGrabber();

                // 刪除暫用檔.
                if (Global.listTmpVideoFile != null)
                {
                    // Listed temporary videos are deleted if they still exist. The list is then
                    // set to null so that a later pass skips it.
                    foreach (String tmpfile in Global.listTmpVideoFile)
                    {
                        if (File.Exists(tmpfile))
                            File.Delete(tmpfile);
                    }
                    Global.listTmpVideoFile = null;
                }
				
				// The main form is closed as well, once this form's resources have been released.
				mainForm.Close();
				
            }

            // The thumbnail folder from FrmMedia_Load is removed on every close that is not
            // cancelled, including passes where AppClosing was already set.
            if (Directory.Exists(m_strFsThumbPath))
            {
                Global.DelFolderRecursive(m_strFsThumbPath, true);
            }

        }

        #endregion
    }
}
