using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DalvoTro
{
    public partial class FrmMedia : Form
    {
        #region Edit panel

        /// <summary>
        /// The edit panel does what the edit window's context menu does: while text is being
        /// edited the key goes to the text editor, otherwise the selected notes are handled.
        /// </summary>
        private void PasteBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd == null)
                return;

            Global.WriteLog("Act: Paste");
            if (LayerWnd.m_TextEditor.IsEditing())
            {
                LayerWnd.m_TextEditor.HandleKeyDown(Keys.V | Keys.Control);
                m_CurEditWnd.Invalidate();
                return;
            }
            // PasteNote checks in its own undo step.
            m_CurEditWnd.PasteNote();
            UpdateRibbon();
        }

        private void CutBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd == null)
                return;

            Global.WriteLog("Act: Cut");
            if (LayerWnd.m_TextEditor.IsEditing())
            {
                LayerWnd.m_TextEditor.HandleKeyDown(Keys.X | Keys.Control);
                m_CurEditWnd.Invalidate();
                return;
            }
            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            m_CurEditWnd.CutCurNote();
        }

        private void CopyBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd == null)
                return;

            Global.WriteLog("Act: Copy");
            if (LayerWnd.m_TextEditor.IsEditing())
            {
                LayerWnd.m_TextEditor.HandleKeyDown(Keys.C | Keys.Control);
                m_CurEditWnd.Invalidate();
                return;
            }
            m_CurEditWnd.CopyCurNote();
            UpdateRibbon();
        }

        private void DeleteBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd == null)
                return;

            Global.WriteLog("Act: Delete");
            if (LayerWnd.m_TextEditor.IsEditing())
            {
                LayerWnd.m_TextEditor.HandleKeyDown(Keys.Delete);
                m_CurEditWnd.Invalidate();
                return;
            }
            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            m_CurEditWnd.RemoveCurNote(false);
        }

        #endregion

        #region Arrange

        private void ArrangeBtn_DropDownShowing(object sender, EventArgs e)
        {
            bool bHasWnd = (m_CurEditWnd != null);
            BringToFrontBtn.Enabled = bHasWnd && m_CurEditWnd.CanBringToFront();
            SendToBackBtn.Enabled = bHasWnd && m_CurEditWnd.CanSendToBack();
            BringForwardBtn.Enabled = bHasWnd && m_CurEditWnd.CanBringForward();
            SendBackwardBtn.Enabled = bHasWnd && m_CurEditWnd.CanSendBackward();
        }

        // The edit window's own menu handlers check in the undo step and raise the z-order event.
        private void BringToFrontBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
                m_CurEditWnd.BringToFrontItem_Click(sender, e);
        }

        private void SendToBackBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
                m_CurEditWnd.SendToBackItem_Click(sender, e);
        }

        private void BringForwardBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
                m_CurEditWnd.BringForwardItem_Click(sender, e);
        }

        private void SendBackwardBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
                m_CurEditWnd.SendBackwardItem_Click(sender, e);
        }

        #endregion

        #region Slide panel

        private void InwardsBtn_Click(object sender, EventArgs e)
        {
            SetSelectedSlidesInwards(true);
        }

        private void OutwardsBtn_Click(object sender, EventArgs e)
        {
            SetSelectedSlidesInwards(false);
        }

        /// <summary>
        /// One undo step holds the old flags of all selected slides.
        /// </summary>
        private void SetSelectedSlidesInwards(bool bInwards)
        {
            if (m_SlideListView.SelectedItems.Count == 0)
                return;

            Global.WriteLog("Act: Slide Inwards " + bInwards);
            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.InOutwardsSlide, null);
            foreach (int nIndex in m_SlideListView.SelectedIndices)
            {
                slideList[nIndex].Inwards = bInwards;
            }
            m_SlideListView.Invalidate();
            UpdateSlidePanel();
            FrmMain.ProjectDirty = true;
        }

        /// <summary>
        /// Cuts the current recorded slide at the playhead into two slides, each keeping the
        /// notes of its part. The undo step keeps the old slide list, so the slides are replaced
        /// by new ones rather than changed.
        /// </summary>
        private void SplitBtn_Click(object sender, EventArgs e)
        {
            Slide slide = ucStage.CurrSlide;
            if (slide == null || slide.SlideType == TypeOfSlide.video)
                return;

            int nSplitPos = progressSlider.Value;
            // Both parts must keep a piece of the recording.
            if (nSplitPos <= slide.DalvoTroItem.pos || nSplitPos >= slide.DalvoTroItem.PosEnd)
                return;

            Global.WriteLog("Act: Split Slide at " + nSplitPos);
            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.SplitSlide, null);

            int nIndex = slideList.IndexOf(slide);
            Slide firstSlide = CopySlidePart(slide, slide.DalvoTroItem.pos, nSplitPos, 0);
            Slide secondSlide = CopySlidePart(slide, nSplitPos, slide.DalvoTroItem.PosEnd, slide.HoleOffset);
            if (slide.SlideType == TypeOfSlide.dalvotro)
            {
                string strThumb;
                do
                {
                    strThumb = m_strFsThumbPath + "\\" + Path.GetRandomFileName() + ".jpg";
                }
                while (File.Exists(strThumb));
                FsApi.CreateThumbNail(m_strGolbalFsFileName, strThumb, nSplitPos, 160, 90);
                secondSlide.BmpBKThumb = Global.LoadUnlockedBitmap(strThumb);
                File.Delete(strThumb);
            }

            ReplaceSlides(nIndex, 1, firstSlide, secondSlide);
            FrmMain.ProjectDirty = true;
        }

        /// <summary>
        /// Joins the current slide to the slide above it when both are of one kind and the
        /// recording runs on from the one into the other.
        /// </summary>
        private void MergeBtn_Click(object sender, EventArgs e)
        {
            Slide slide = ucStage.CurrSlide;
            if (slide == null || slide.SlideType == TypeOfSlide.video)
                return;

            int nIndex = slideList.IndexOf(slide);
            if (nIndex < 1)
                return;

            Slide prevSlide = slideList[nIndex - 1];
            if (prevSlide.SlideType != slide.SlideType || prevSlide.HoleOffset != 0 ||
                prevSlide.DalvoTroItem.PosEnd != slide.DalvoTroItem.pos)
                return;

            Global.WriteLog("Act: Merge Slide " + nIndex);
            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.SplitSlide, null);

            Slide mergedSlide = CopySlidePart(prevSlide, prevSlide.DalvoTroItem.pos, slide.DalvoTroItem.PosEnd, slide.HoleOffset);
            // The lower part's notes are taken as they are; the background runs on to the end.
            foreach (CNoteObject note in slide.NoteList)
            {
                mergedSlide.NoteList.Add(note.Duplicate());
            }
            foreach (CNoteObject note in mergedSlide.ThemeBKList)
            {
                if (note.m_nEndTime == prevSlide.DalvoTroItem.PosEnd)
                    note.m_nEndTime = slide.DalvoTroItem.PosEnd + slide.HoleOffset;
            }

            ReplaceSlides(nIndex - 1, 2, mergedSlide);
            FrmMain.ProjectDirty = true;
        }

        /// <summary>
        /// A new slide like src over [nStart, nEnd) of the recording, with copies of the notes
        /// that show in that span, cut to it.
        /// </summary>
        private Slide CopySlidePart(Slide src, int nStart, int nEnd, int nHoleOffset)
        {
            Slide part = new Slide(slideMaster);
            part.SlideType = src.SlideType;
            part.DalvoTroItem = new CItemIndex(src.DalvoTroItem);
            part.DalvoTroItem.pos = nStart;
            part.DalvoTroItem.PosEnd = nEnd;
            part.Title = src.Title;
            part.Inwards = src.Inwards;
            part.HoleOffset = nHoleOffset;
            part.CurrTemplateIndex = src.CurrTemplateIndex;
            part.BmpBKThumb = src.BmpBKThumb;
            part.BmpFSVideoThumb = src.BmpFSVideoThumb;
            CopyNotePart(src.NoteList, part.NoteList, nStart, nEnd + nHoleOffset);
            CopyNotePart(src.ThemeBKList, part.ThemeBKList, nStart, nEnd + nHoleOffset);
            return part;
        }

        private void CopyNotePart(List<CNoteObject> listSrc, List<CNoteObject> listDst, int nStart, int nEnd)
        {
            foreach (CNoteObject note in listSrc)
            {
                if (note.m_nEndTime <= nStart || note.m_nStartTime >= nEnd)
                    continue;

                CNoteObject part = note.Duplicate();
                if (part.m_nStartTime < nStart)
                {
                    // As when a note is moved on the slider, the source offset follows the start.
                    if (part is CNoteMultiPos)
                        ((CNoteMultiPos)part).m_nSrcHeadOffset += nStart - part.m_nStartTime;
                    part.m_nStartTime = nStart;
                }
                part.m_nEndTime = Math.Min(part.m_nEndTime, nEnd);
                listDst.Add(part);
            }
        }

        /// <summary>
        /// Puts the new slides in place of nCount slides at nIndex and selects the first of them.
        /// </summary>
        private void ReplaceSlides(int nIndex, int nCount, params Slide[] newSlides)
        {
            if (m_CurEditWnd != null)
                m_CurEditWnd.UnSelectAll();

            m_SlideListView.BeginUpdate();
            m_SlideListView.SelectedItems.Clear();
            for (int i = 0; i < nCount; i++)
            {
                m_SlideListView.Items.RemoveAt(nIndex);
                slideList.RemoveAt(nIndex);
            }
            for (int i = 0; i < newSlides.Length; i++)
            {
                slideList.Insert(nIndex + i, newSlides[i]);
                m_SlideListView.Items.Insert(nIndex + i, newSlides[i].Title);
                m_SlideListView.Items[nIndex + i].Tag = newSlides[i];
                GenerateSlideThumbnail(nIndex + i);
            }
            m_SlideListView.EndUpdate();
            m_SlideListView.Items[nIndex].Selected = true;
        }

        /// <summary>
        /// Renaming a slide in the list is one undo step; a cancelled edit gives no label.
        /// </summary>
        private void SlideListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Label == null)
                return;

            Global.WriteLog("Act: Rename Slide " + e.Item);
            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.EditSlideTitle, null);
            slideList[e.Item].Title = e.Label;
            FrmMain.ProjectDirty = true;
        }

        #endregion

        #region Animation tab

        /// <summary>
        /// The selected note, when exactly one is selected.
        /// </summary>
        private CNoteObject GetAniNote()
        {
            if (m_CurEditWnd == null || m_CurEditWnd.IsMultiSel())
                return null;
            return m_CurEditWnd.GetSelectedNote();
        }

        private void AfterAniChanged(CNoteObject note)
        {
            StartAniBeginTimeUpDown.TextBoxText = ((note.m_nStartTime - progressSlider.MinValue) / 1000.0).ToString("0.00");
            StartAniDurUpDown.TextBoxText = (note.m_nStartAniDuration / 1000.0).ToString("0.00");
            EndAniBeginTimeUpDown.TextBoxText = ((note.m_nEndTime - progressSlider.MinValue) / 1000.0).ToString("0.00");
            EndAniDurUpDown.TextBoxText = (note.m_nEndAniDuration / 1000.0).ToString("0.00");
            UpdateAnimationTab();
            UpdateSliderNote();
            m_CurEditWnd.Invalidate();
            FrmMain.ProjectDirty = true;
        }

        private void StartAniCmb_DropDownItemClicked(object sender, RibbonItemEventArgs e)
        {
            CNoteObject note = GetAniNote();
            if (note == null)
                return;

            Global.WriteLog("Act: Start Animation " + e.Item.Text);
            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            // The combo lists the effects in TypeOfNoteAni order.
            note.m_StartAni = (TypeOfNoteAni)StartAniCmb.DropDownItems.IndexOf(e.Item);
            AfterAniChanged(note);
        }

        private void StartAniOptionCmb_DropDownItemClicked(object sender, RibbonItemEventArgs e)
        {
            CNoteObject note = GetAniNote();
            if (note == null)
                return;

            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            note.m_nStartAniOption = StartAniOptionCmb.DropDownItems.IndexOf(e.Item);
            AfterAniChanged(note);
        }

        private void EndAniCmb_DropDownItemClicked(object sender, RibbonItemEventArgs e)
        {
            CNoteObject note = GetAniNote();
            if (note == null)
                return;

            Global.WriteLog("Act: End Animation " + e.Item.Text);
            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            note.m_EndAni = (TypeOfNoteAni)EndAniCmb.DropDownItems.IndexOf(e.Item);
            AfterAniChanged(note);
        }

        private void EndAniOptionCmb_DropDownItemClicked(object sender, RibbonItemEventArgs e)
        {
            CNoteObject note = GetAniNote();
            if (note == null)
                return;

            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            note.m_nEndAniOption = EndAniOptionCmb.DropDownItems.IndexOf(e.Item);
            AfterAniChanged(note);
        }

        /// <summary>
        /// Moves the start by nStep; as with the spin edits the start stays inside the slide and
        /// 100 ms before the end.
        /// </summary>
        private void StepStartTime(int nStep)
        {
            CNoteObject note = GetAniNote();
            if (note == null || note is CNoteMultiPos)
                return;

            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            note.m_nStartTime = Math.Max(progressSlider.MinValue, Math.Min(note.m_nStartTime + nStep, note.m_nEndTime - 100));
            AfterAniChanged(note);
        }

        private void StepEndTime(int nStep)
        {
            CNoteObject note = GetAniNote();
            if (note == null || note is CNoteMultiPos)
                return;

            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            note.m_nEndTime = Math.Min(progressSlider.MaxValue, Math.Max(note.m_nEndTime + nStep, note.m_nStartTime + 100));
            AfterAniChanged(note);
        }

        /// <summary>
        /// An effect lasts from nothing to the whole time the note shows.
        /// </summary>
        private void StepAniDuration(bool bStart, int nStep)
        {
            CNoteObject note = GetAniNote();
            if (note == null)
                return;

            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            int nMax = note.m_nEndTime - note.m_nStartTime;
            if (bStart)
                note.m_nStartAniDuration = Math.Max(0, Math.Min(note.m_nStartAniDuration + nStep, nMax));
            else
                note.m_nEndAniDuration = Math.Max(0, Math.Min(note.m_nEndAniDuration + nStep, nMax));
            AfterAniChanged(note);
        }

        private void StartAniBeginTimeUpDown_UpButtonClicked(object sender, MouseEventArgs e)
        {
            StepStartTime(BEGINTIME_SPIN_STEP);
        }

        private void StartAniBeginTimeUpDown_DownButtonClicked(object sender, MouseEventArgs e)
        {
            StepStartTime(-BEGINTIME_SPIN_STEP);
        }

        private void StartAniDurUpDown_UpButtonClicked(object sender, MouseEventArgs e)
        {
            StepAniDuration(true, ANI_DURATION_SPIN_STEP);
        }

        private void StartAniDurUpDown_DownButtonClicked(object sender, MouseEventArgs e)
        {
            StepAniDuration(true, -ANI_DURATION_SPIN_STEP);
        }

        private void EndAniBeginTimeUpDown_UpButtonClicked(object sender, MouseEventArgs e)
        {
            StepEndTime(BEGINTIME_SPIN_STEP);
        }

        private void EndAniBeginTimeUpDown_DownButtonClicked(object sender, MouseEventArgs e)
        {
            StepEndTime(-BEGINTIME_SPIN_STEP);
        }

        private void EndAniDurUpDown_UpButtonClicked(object sender, MouseEventArgs e)
        {
            StepAniDuration(false, ANI_DURATION_SPIN_STEP);
        }

        private void EndAniDurUpDown_DownButtonClicked(object sender, MouseEventArgs e)
        {
            StepAniDuration(false, -ANI_DURATION_SPIN_STEP);
        }

        #endregion

        #region Stage layout, scroll bars and zoom

        /// <summary>
        /// Lays the current slide out in the stage panel again: slide size from the zoom, scroll
        /// bars from the notes that stick out of the slide, then the slide origin.
        /// </summary>
        private void UpdatePreviewCanvasSize()
        {
            if (m_CurEditWnd == null || ucStage.CurrSlide == null)
                return;

            Rectangle slideRect = new Rectangle();
            SetScrollBar(StagePanel.ClientRectangle, ref slideRect);
            m_ptSlideLocation.X = hScrollBar.Visible ? -hScrollBar.Value : slideRect.Left;
            m_ptSlideLocation.Y = vScrollBar.Visible ? -vScrollBar.Value : slideRect.Top;
            m_CurEditWnd.SetSizeInfo(m_ptSlideLocation.X, m_ptSlideLocation.Y, slideRect.Width, slideRect.Height, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);
            if (ucStage.CurrSlide.SlideType == TypeOfSlide.dalvotro)
            {
                fsplayer.Location = m_ptSlideLocation;
                fsplayer.Size = slideRect.Size;
                fsplayer.ResizeTo(slideRect.Width, slideRect.Height);
            }
            m_CurEditWnd.Invalidate();
        }

        /// <summary>
        /// The scroll values are in preview pixels from the slide's top left corner, so the slide
        /// is drawn at minus the value. The range runs over the edit area of GetEditRect.
        /// </summary>
        private void UpdateScrollBarSetting(Rectangle editRect, Rectangle stagePanelRect, Rectangle slideRect)
        {
            if (hScrollBar.Visible)
            {
                hScrollBar.Minimum = editRect.Left;
                hScrollBar.Maximum = editRect.Right;
                hScrollBar.LargeChange = stagePanelRect.Width;
                hScrollBar.SmallChange = 20;
                hScrollBar.Value = Math.Max(hScrollBar.Minimum, Math.Min(hScrollBar.Value, hScrollBar.Maximum - hScrollBar.LargeChange));
            }
            if (vScrollBar.Visible)
            {
                vScrollBar.Minimum = editRect.Top;
                vScrollBar.Maximum = editRect.Bottom;
                vScrollBar.LargeChange = stagePanelRect.Height;
                vScrollBar.SmallChange = 20;
                vScrollBar.Value = Math.Max(vScrollBar.Minimum, Math.Min(vScrollBar.Value, vScrollBar.Maximum - vScrollBar.LargeChange));
            }
        }

        private void HandleScrollBarValueChanged()
        {
            if (m_CurEditWnd == null || ucStage.CurrSlide == null)
                return;

            if (hScrollBar.Visible)
                m_ptSlideLocation.X = -hScrollBar.Value;
            if (vScrollBar.Visible)
                m_ptSlideLocation.Y = -vScrollBar.Value;
            m_CurEditWnd.SetPreviewOffset(m_ptSlideLocation.X, m_ptSlideLocation.Y);
            if (ucStage.CurrSlide.SlideType == TypeOfSlide.dalvotro)
                fsplayer.Location = m_ptSlideLocation;
            m_CurEditWnd.Invalidate();
        }

        private void hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            HandleScrollBarValueChanged();
        }

        private void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            HandleScrollBarValueChanged();
        }

        private void fsZoomCtrl_FitModeChange(object sender, EventArgs e)
        {
            Global.WriteLog("Act: Zoom to fit");
            UpdatePreviewCanvasSize();
        }

        private void fsZoomCtrl_ValueChange(object sender, EventArgs e)
        {
            Global.WriteLog("Act: Zoom " + m_StatusBar.fsZoomCtrl.Value);
            UpdatePreviewCanvasSize();
        }

        #endregion

        #region Thumbnails

        /// <summary>
        /// Draws the slide list picture of one slide again.
        /// </summary>
        internal void GenerateSlideThumbnail(int nSlideIndex)
        {
            Slide slide = slideList[nSlideIndex];
            slide.BmpThumb = GenerateSlideThumbBitmap(slide, Global.SlideThumbSize.Width, Global.SlideThumbSize.Height);
        }

        /// <summary>
        /// The slide as it shows just after its start: the recorded or video frame under the
        /// notes, drawn from the stored thumbnails rather than the players.
        /// </summary>
        internal Bitmap GenerateSlideThumbBitmap(Slide s, int nWidth, int nHeight)
        {
            Bitmap bmp = new Bitmap(nWidth, nHeight);
            NoteDrawMode oldDrawMode = LayerWnd.m_DrawMode;
            LayerWnd.m_DrawMode = NoteDrawMode.Draw_Thumbnail;
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.FillRectangle(Brushes.White, 0, 0, nWidth, nHeight);
                if (s.BmpBKThumb != null)
                {
                    if (s.SlideType == TypeOfSlide.dalvotro && !Global.HasFsObject(s.NoteList))
                    {
                        Rectangle rcFs = Global.CalcFsObjRulePos(new Rectangle(0, 0, nWidth, nHeight), s.DalvoTroItem.nFsWidth, s.DalvoTroItem.nFsHeight);
                        g.DrawImage(s.BmpBKThumb, rcFs);
                    }
                    else if (s.SlideType == TypeOfSlide.video && !Global.HasVideoPlayerObject(s.NoteList))
                    {
                        g.DrawImage(s.BmpBKThumb, 0, 0, nWidth, nHeight);
                    }
                }
                foreach (CNoteObject note in s.NoteList)
                {
                    if (note is CNoteFsPlayer)
                        ((CNoteFsPlayer)note).m_bmpThumbnail = s.BmpBKThumb;
                    else if (note is CNoteVideoPlayer)
                        ((CNoteVideoPlayer)note).m_bmpThumbnail = s.BmpBKThumb;
                    else if (note is CNoteTeacher)
                        ((CNoteTeacher)note).m_bmpThumbnail = s.BmpFSVideoThumb;
                }
                CNoteMosaic.m_bmpThumbBK = bmp;

                int nTime = (s.SlideType == TypeOfSlide.video ? 0 : s.DalvoTroItem.pos) + 100;
                foreach (CNoteObject note in s.ThemeBKList)
                {
                    note.DrawNote(g, 0, 0, nWidth, nHeight, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight, nTime);
                }
                foreach (CNoteObject note in s.NoteList)
                {
                    note.DrawNote(g, 0, 0, nWidth, nHeight, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight, nTime);
                }
            }
            LayerWnd.m_DrawMode = oldDrawMode;
            return bmp;
        }

        #endregion

        /// <summary>
        /// Exports the project to an mp4 named after the project, in the folder and at the bitrate
        /// FrmExportMp4 asks for. An unsaved project is saved first, to have a name.
        /// </summary>
        private void ExportToMP4Item_Click(object sender, EventArgs e)
        {
            if (mainForm.StrProjectPath == "")
            {
                mainForm.SaveProject(false);
                if (mainForm.StrProjectPath == "")
                {
                    return;
                }
            }
            FrmExportMp4 frmExport = new FrmExportMp4(Path.GetDirectoryName(mainForm.StrProjectPath), GetTotalSeconds(),
                Global.nSlideCanvasWidth, Global.nSlideCanvasHeight, PointConfig.GetUserConfig("VideoQuality", "Default"));
            if (frmExport.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            ExportToMp4(frmExport.ExportPath + "\\" + Path.GetFileNameWithoutExtension(mainForm.StrProjectPath) + ".mp4", frmExport.CustomBitrate);
        }

        /// <summary>
        /// Opens the upload window with the cursor choice, the saved video quality as the kbps
        /// FrmYtUpload reads ("HighQuality" worked out for the canvas, Default when that would
        /// pass the 2 GB limit), the mp4's estimated bytes (0 at the default rate) and the length.
        /// </summary>
        private void UploadItem_Click(object sender, EventArgs e)
        {
            string strQuality = PointConfig.GetUserConfig("VideoQuality", "Default");
            if (strQuality == "HighQuality")
            {
                int nBitrate = FrmExportMp4.GetHighQualityBitrate(Global.nSlideCanvasWidth, Global.nSlideCanvasHeight, GetTotalSeconds(), true);
                strQuality = (nBitrate < 0) ? "Default" : nBitrate.ToString();
            }
            decimal lEstimateSize = (strQuality == "Default") ? 0 : (decimal)Convert.ToInt32(strQuality) * GetTotalSeconds() * 1000 / 8;
            FrmYtUpload frmUpload = new FrmYtUpload(m_bUseRealCursor, strQuality, lEstimateSize, GetTotalDuration());
            frmUpload.ShowDialog(this);
        }

        /// <summary>
        /// The project's length in whole seconds, rounded up and at least 1, as FrmExportMp4
        /// divides by it.
        /// </summary>
        private int GetTotalSeconds()
        {
            return Math.Max(1, (GetTotalDuration() + 999) / 1000);
        }

        /// <summary>
        /// Converts the project (Global.GetProjectFile) to strMp4File at nBitrate kbps (0 = the
        /// converter's default), with the converter's position shown in FrmProgress; Cancel stops
        /// it. The free tag is the recording's own, as the upload passes it. True when done.
        /// </summary>
        internal bool ExportToMp4(string strMp4File, int nBitrate)
        {
            int nTotalDuration = GetTotalDuration();
            int nResult = FsApi.Ept2mp4(Global.GetProjectFile(""), Global.AppPath, 2, FsApi.GetFreeTag(m_strGolbalFsFileName),
                Convert.ToInt32(m_bUseRealCursor), nBitrate, Global.GetSuitableFrameRate(slideList), strMp4File,
                Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);
            if (nResult == 0)
            {
                MessageBox.Show(Lang.GetResource("Global", "msgUnableToExport", "Unable to export"));
                return false;
            }

            FrmProgress frmProgress = new FrmProgress(true);
            frmProgress.SetTitle(ExportToMP4Item.Text);
            frmProgress.Show(this);
            this.Enabled = false;
            // The status is the position reached, -1 when done; -256 is the too-big case.
            int nPos = FsApi.GetEpt2mp4Status();
            while (nPos >= 0)
            {
                float fPercent = nPos * 100.0f / nTotalDuration;
                frmProgress.SetProgress((int)fPercent);
                frmProgress.SetStatus(Lang.GetResource(this.Name, "msgExportMp4Status", "Exporting to MP4 ... %s%").Replace("%s", fPercent.ToString("00.00")));
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                if (frmProgress.Cancel)
                {
                    FsApi.stopEpt2mp4();
                    this.Enabled = true;
                    frmProgress.Close();
                    MessageBox.Show(Lang.GetResource("frmPointUpload", "msgConvertCancel", ""));
                    return false;
                }
                nPos = FsApi.GetEpt2mp4Status();
            }
            this.Enabled = true;
            frmProgress.Close();
            if (nPos == -256)
            {
                MessageBox.Show(Lang.GetResource(this.Name, "msgExportMp4TooBig", "The video is too large to be exported."));
                return false;
            }
            MessageBox.Show(Lang.GetResource(this.Name, "msgExportMp4Complete", "The MP4 file has been exported.") + "\n" + strMp4File);
            return true;
        }
    }
}
