/*
 * Drives slide editing in the media form: mouse-wheel scrolling and zoom stepping, deleting and
 * capturing into slides, status and playback-control updates, switching the active slide, laying
 * out scroll bars, and the ribbon tools. slideList and the items of m_SlideListView share indices,
 * so every removal here is applied to both at the same position. Selecting a slide sets
 * ucStage.CurrSlide, picks m_CurEditWnd by slide type, lays out the edit area through
 * SetScrollBar, sets the progressSlider range, shows one display window, and then refreshes notes,
 * time, slide info, ribbon and playback controls. The tool buttons act through m_CurEditWnd and do
 * nothing while it is null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace DalvoTro
{
    public partial class FrmMedia : Form, ILangDependable
    {
        #region Private Methods
        /// <summary>
        /// Handles two wheel actions, and one event can trigger both: a vertical scroll of the
        /// layer edit window by 20 per event, then, with Ctrl held, a step to the next zoom ratio.
        /// </summary>
        private void FrmMedia_MouseWheel(object sender, MouseEventArgs e)
        {
            Point ptMouse = e.Location;
            // Subtracts StagePanel's location so the point can be tested against
            // m_LayerEditWnd.ClientRectangle, whose origin is (0,0).
            ptMouse.Offset(-StagePanel.Location.X, -StagePanel.Location.Y);
            if (m_LayerEditWnd.Visible)
            {
                if (m_LayerEditWnd.ClientRectangle.Contains(ptMouse) && vScrollBar.Visible)
                {
                    // A positive delta scrolls up and a negative one scrolls down, each by 20. The
                    // result is clamped to Minimum or to Maximum - LargeChange, the highest value
                    // a scroll bar can reach. Example: Value 90, Maximum 200, LargeChange 100
                    // scrolling down gives 110, which is clamped to 100.
                    if (e.Delta > 0)
                        vScrollBar.Value = vScrollBar.Value - 20 < vScrollBar.Minimum ? vScrollBar.Minimum : vScrollBar.Value - 20;
                    else if (e.Delta < 0)
                        vScrollBar.Value = vScrollBar.Value + 20 > vScrollBar.Maximum - vScrollBar.LargeChange ? vScrollBar.Maximum - vScrollBar.LargeChange : vScrollBar.Value + 20;
                    // Setting Value in code is followed by this explicit call so the view follows
                    // the new scroll position.
                    HandleScrollBarValueChanged();
                }
            }

            // A display ratio of 0 skips zoom stepping; the scroll above has already run.
            if (ucStage.SlideDisplayRatio == 0)
                return;

            // The equality test means Ctrl must be the only modifier held, so Ctrl+Shift with the
            // wheel does not zoom.
            if (e.Delta != 0 && Control.ModifierKeys == Keys.Control)
            {
                List<double> ratioList = GetDisplayRatioList();
                if (e.Delta > 0)
                {
                    // Zooming in takes the first entry strictly greater than the current ratio. At
                    // the largest entry nothing changes. Example: 0.66 becomes 0.75.
                    for (int i = 0; i < ratioList.Count; i++)
                    {
                        if (ratioList[i] > ucStage.SlideDisplayRatio)
                        {
                            ucStage.SlideDisplayRatio = ratioList[i];
                            ucStage.Refresh();
                            return;
                        }
                    }
                }
                else
                {
                    // Zooming out scans from the end for the first entry strictly smaller.
                    // Example: with a fit ratio of 0.8 in the list, 1 becomes 0.8 rather than
                    // 0.75.
                    for (int i = ratioList.Count - 1; i >= 0; i--)
                    {
                        if (ratioList[i] < ucStage.SlideDisplayRatio)
                        {
                            ucStage.SlideDisplayRatio = ratioList[i];
                            ucStage.Refresh();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the preset zoom ratios in ascending order with the stage's fit ratio merged in.
        /// A fit ratio above 4 is appended. Otherwise it is inserted before the first larger
        /// preset, so 0.8 lands between 0.75 and 1. A fit ratio equal to a preset below 4 sits next
        /// to that preset as a second equal entry, and one equal to 4 is not added. The strict
        /// comparisons in the wheel handler make duplicates harmless.
        /// </summary>
        private List<double> GetDisplayRatioList()
        {
            double[] ratios = new double[] { 0.1, 0.25, 0.33, 0.5, 0.66, 0.75, 1, 1.25, 1.5, 2, 3, 4 };
            List<double> ratioList = new List<double>(ratios);
            double fitRatio = ucStage.GetFitSlideDisplayRatio();
            if (fitRatio > ratioList[ratioList.Count - 1])
            {
                ratioList.Add(fitRatio);
            }
            else
            {
                for (int i = 0; i < ratioList.Count; i++)
                {
                    if (fitRatio < ratioList[i])
                    {
                        ratioList.Insert(i, fitRatio);
                        break;
                    }
                }
            }
            return ratioList;
        }

        /// <summary>
        /// Hides this form instead of closing it, so its state is kept when it is shown again.
        /// </summary>
        public void MainModeBtn_Click(object sender, EventArgs e)
        {
            Global.WriteLog("<<<<<<<< Goto MainMode >>>>>>>>");
            mainForm.Show();
            this.Hide();
        }

        /// <summary>
        /// Deletes every selected slide. The undo entry is recorded with the original indices
        /// before anything is removed, so undo can restore the slides to their old positions.
        /// </summary>
        private void DelSlideBtn_Click(object sender, EventArgs e)
        {
            if (m_SlideListView.SelectedItems.Count == 0)
                return;

            Global.WriteLog("Act: Delete Slide: ");
            List<int> selectedIndexList = new List<int>();
            // The indices are copied because the selection collection shrinks as items are
            // removed.
            foreach (int selIndex in m_SlideListView.SelectedIndices)
                selectedIndexList.Add(selIndex);
            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.RemoveSlide, selectedIndexList);

            // Clears the object selection in the edit window before its slide goes away.
            if (m_CurEditWnd != null)
                m_CurEditWnd.UnSelectAll();

            int index = 0;
            // Walks from the highest selected index down. Removing an item therefore never shifts
            // a lower index still waiting in SelectedIndices.
            for (int i = m_SlideListView.SelectedItems.Count - 1; i >= 0; i--)
            {
                index = m_SlideListView.SelectedIndices[i];
                Global.WriteLog("Act: Delete " + index.ToString());
                m_SlideListView.Items.RemoveAt(index);
                slideList.RemoveAt(index);
            }

            // After the loop, index holds the lowest deleted position, and the slide just before
            // it is selected. Example: deleting slides 2 and 4 out of 6 leaves index 2, so item 1
            // is selected. Deleting index 0 selects the new first item.
            if (m_SlideListView.Items.Count > 0)
            {
                if (index > 0)
                    m_SlideListView.Items[index - 1].Selected = true;
                else
                    m_SlideListView.Items[0].Selected = true;
            }
            else
            {
                // With no slides left, the form falls back to the empty view.
                UpdateToEmptySlideStatus();
            }
            FrmMain.ProjectDirty = true;
        }

        /// <summary>
        /// Puts the form into its no-slide state. It clears the current slide and edit window,
        /// hides all four display windows, zeroes the time label and slider, and refreshes the note
        /// list, info, ribbon and playback controls. Those controls are disabled because CurrSlide
        /// is now null.
        /// </summary>
        public void UpdateToEmptySlideStatus()
        {
            ucStage.CurrSlide = null;
            m_CurEditWnd = null;
            m_VideoPlayerWnd.Visible = false;
            fsplayer.Visible = false;
            m_LayerEditWnd.Visible = false;
            ucStage.Visible = false;
            UpdateNoteList();
            UpdateSlideInfo();
            UpdateRibbon();
            String strTimeInfo = " " + Global.MilliSecToHMSMTime(0) + " / " + Global.MilliSecToHMSMTime(0);
            this.labelTime.Text = strTimeInfo;
            progressSlider.Value = 0;
            UpdateVCRControlEnableStatus();
        }

        /// <summary>
        /// Empties the list view and slideList together and blanks the stage. Unlike
        /// DelSlideBtn_Click, it records no undo and does not update the status bar, ribbon or
        /// playback controls.
        /// </summary>
        private void DeleteAllSlide()
        {
            if (m_SlideListView.Items.Count == 0)
                return;

            m_SlideListView.Items.Clear();
            slideList.Clear();
            ucStage.CurrSlide = null;
            ucStage.Invalidate();
        }

        /// <summary>
        /// Needs a current slide and at least 200 MB free in the working path. The form hides, the
        /// primary screen is grabbed, and the user picks a region in FrmPicPick. That region is
        /// added as an image to the current edit window. The form is shown again whether or not the
        /// pick was accepted.
        /// </summary>
        private void CapScreenBtn_Click(object sender, EventArgs e)
        {
            if (ucStage.CurrSlide == null)
                return;

            if (Global.GetFreeSpaceInMBytes(Global.strWorkingPath) < 200) // 200 MB
            {
                MessageBox.Show(Lang.GetResource("Global", "msgNotEnoughImageSpace", ""));
                return;
            }
            Global.WriteLog("Act: Capture Screen");
            this.Hide();
            // The pause gives the hidden window time to leave the screen so it is not in the
            // capture.
            Thread.Sleep(1200);

            Rectangle screenBounds = Screen.PrimaryScreen.Bounds;
            Bitmap screenBmp = new Bitmap(screenBounds.Width, screenBounds.Height);
            using (Graphics g = Graphics.FromImage(screenBmp))
            {
                // Copies only the primary screen, starting at its top-left corner; other monitors
                // are not included.
                g.CopyFromScreen(new Point(0, 0), new Point(0, 0), new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height));
            }

            FrmPicPick frmPicPick = new FrmPicPick(screenBmp);
            if (frmPicPick.ShowDialog() == DialogResult.OK)
            {
                Rectangle resultRect = frmPicPick.GetResultRect();
                Bitmap resultBmp = new Bitmap(resultRect.Width, resultRect.Height);
                using (Graphics g = Graphics.FromImage(resultBmp))
                {
                    // Draws the chosen source rectangle at 1:1 onto the new bitmap's origin, so
                    // resultBmp holds exactly the picked pixels.
                    g.DrawImage(screenBmp, 0, 0, resultRect, GraphicsUnit.Pixel);
                }
                if (m_CurEditWnd != null)
                {
                    // The undo checkpoint is taken before AddImage so the image addition can be
                    // undone.
                    Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
                    m_CurEditWnd.AddImage(resultBmp, resultRect, true);
                }
            }
            // Only the full-screen bitmap is disposed here; resultBmp has been handed to AddImage.
            screenBmp.Dispose();
            this.Show();
            UpdatePreviewCanvasSize();
        }

        /// <summary>
        /// Gives the default teacher-video rectangle for a slide. If the previous slide is not a
        /// video slide and has a teacher note, the teacher's position at that slide's end (PosEnd +
        /// HoleOffset) is reused. Otherwise the default is 160x120 at the top-left. When the item
        /// has an fs video, the box is instead anchored at the top-right. Example: canvas width
        /// 1920 with a 320x240 fs video gives left 1600, right 1920, top 0, bottom 240.
        /// </summary>
        private Area GetDefaultTeacherPos(int nSlideIndex)
        {
            Area rcTeacher = new Area(0, 0, 160, 120);
            if (nSlideIndex > 0 && slideList[nSlideIndex - 1].SlideType != TypeOfSlide.video)
            {
                Slide prevSlide = slideList[nSlideIndex - 1];
                CNoteTeacher teacher = LayerWnd.FindTeacherVideo(prevSlide.NoteList);
                if (teacher != null)
                    return teacher.GetObjPosition(prevSlide.DalvoTroItem.PosEnd + prevSlide.HoleOffset);
            }
            if (slideList[nSlideIndex].DalvoTroItem.hasFsVideo)
            {
                rcTeacher.right = Global.nSlideCanvasWidth;
                rcTeacher.top = 0;
                rcTeacher.left = rcTeacher.right - slideList[nSlideIndex].DalvoTroItem.fsVideoWidth;
                rcTeacher.bottom = slideList[nSlideIndex].DalvoTroItem.fsVideoHeight;
            }
            return rcTeacher;
        }

        /// <summary>
        /// The result becomes m_rcFsDefaultPos when a dalvotro slide is selected.
        /// </summary>
        private Area GetDefaultFsPos(int nSlideIndex)
        {
            // Non-dalvotro slides fill the whole canvas. Dalvotro slides use the rule position that
            // Global.CalcFsObjRulePos computes from the recording's source size.
            Area rcFs = new Area(0, 0, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);
            Slide slide = slideList[nSlideIndex];
            if (slide.SlideType == TypeOfSlide.dalvotro)
            {
                Rectangle canvasRect = new Rectangle(0, 0, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);
                Rectangle fsRect = Global.CalcFsObjRulePos(canvasRect, slide.DalvoTroItem.nFsWidth, slide.DalvoTroItem.nFsHeight);
                rcFs.left = fsRect.Left;
                rcFs.right = fsRect.Right;
                rcFs.top = fsRect.Top;
                rcFs.bottom = fsRect.Bottom;
            }
            return rcFs;
        }

        #region Update Status Bar
        /// <summary>
        /// Example: MinValue 5000, Value 8000 and MaxValue 65000 show 3 seconds elapsed out of 60.
        /// </summary>
        private void UpdateTimeTextInfo()
        {
            // Both times are measured from MinValue, because dalvotro slides start the slider at
            // the item's own start position rather than at zero.
            String strTimeInfo = " " + Global.MilliSecToHMSMTime(progressSlider.Value - progressSlider.MinValue) + " / " + Global.MilliSecToHMSMTime(progressSlider.MaxValue - progressSlider.MinValue);
            this.labelTime.Text = strTimeInfo;
        }

        /// <summary>
        /// Shows the 1-based slide position, so the third of ten slides reads "3 / 10". The label
        /// is blank when there are no slides or none is current.
        /// </summary>
        private void UpdateSlideInfo()
        {
            if (slideList.Count == 0 || ucStage.CurrSlide == null)
            {
                m_StatusBar.SlideInfoLbl.Text = "";
                return;
            }
            m_StatusBar.SlideInfoLbl.Text = Lang.GetResource(this.Name, "SlideInfo", "") + " " + (slideList.IndexOf(ucStage.CurrSlide) + 1) + " / " + slideList.Count;
        }
        #endregion

        /// <summary>
        /// Previous and next are compared by reference against the first and last slides. A single
        /// slide disables both.
        /// </summary>
        private void UpdateVCRControlEnableStatus()
        {
            if (ucStage.CurrSlide == null)
            {
                btnPlay.Enabled = false;
                btnStop.Enabled = false;
                btnPrevframe.Enabled = false;
                btnNextframe.Enabled = false;
                btnPrevSlide.Enabled = false;
                btnNextSlide.Enabled = false;

                progressSlider.Enabled = false;
            }
            else
            {
                btnPlay.Enabled = true;
                btnStop.Enabled = true;

                btnPrevSlide.Enabled = ucStage.CurrSlide != slideList[0];
                btnNextSlide.Enabled = ucStage.CurrSlide != slideList[slideList.Count - 1];

                progressSlider.Enabled = true;
                // Frame stepping is offered only for dalvotro slides.
                if (ucStage.CurrSlide.SlideType == TypeOfSlide.dalvotro)
                {
                    btnPrevframe.Enabled = true;
                    btnNextframe.Enabled = true;
                }
                else
                {
                    btnPrevframe.Enabled = false;
                    btnNextframe.Enabled = false;
                }
            }
        }

        #region SlideListView Events
        /// <summary>
        /// Loads the newly selected slide into the editor. Only a single selection loads a slide.
        /// An empty selection drops the edit window, and a multi-selection leaves it unchanged. The
        /// status, ribbon and tool updates at the end run in every case.
        /// </summary>
        private void SlideListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // m_bUpdatingSlideListView marks list changes that must not reload a slide.
            if (m_bUpdatingSlideListView == true) return; // Ignore the selection changing

            Global.WriteLog("Act: Change Slide -> SlideListView_SelectedIndexChanged");
            // While playing, the play button's own click handler runs before the slide changes.
            if (bPlaying)
                btnPlay.PerformClick();

            if (m_SlideListView.SelectedItems.Count == 1)
            {
                // Invalidation of the layer window stays locked during reconfiguration and is
                // unlocked after the scroll position is applied.
                m_LayerEditWnd.LockInvalidate(true);

                int index = m_SlideListView.SelectedIndices[0];

                ucStage.CurrSlide = slideList[index];

                #region Action
                if (m_CurEditWnd != null)
                {
                    m_CurEditWnd.UnSelectAll();
                }
                // Material and point slides are edited on ucStage, dalvotro slides in the layer
                // window, and video slides in the video player window. Any other type keeps the
                // previous m_CurEditWnd.
                switch (ucStage.CurrSlide.SlideType)
                {
                    case TypeOfSlide.material:
                    case TypeOfSlide.point:
                        m_CurEditWnd = ucStage;
                        break;
                    case TypeOfSlide.dalvotro:
                        m_CurEditWnd = m_LayerEditWnd;
                        break;
                    case TypeOfSlide.video:
                        m_CurEditWnd = m_VideoPlayerWnd;
                        break;
                }

                //Set max zoom size
                int wMax = 192000 / Global.nSlideCanvasWidth;
                int hMax = 120000 / Global.nSlideCanvasHeight;
                m_StatusBar.fsZoomCtrl.BlockedMaxSize = Math.Min(wMax, hMax);

                // The edit window is given the slide's own note and background lists, so its edits
                // land directly in the slide.
                m_CurEditWnd.m_listNote = ucStage.CurrSlide.NoteList;
                m_CurEditWnd.m_listThemeBK = ucStage.CurrSlide.ThemeBKList;
                Rectangle stagePanelRect=StagePanel.ClientRectangle;
                Rectangle slideRect=new Rectangle();
                // SetScrollBar fills slideRect. The slide origin is the negated scroll value on an
                // axis whose bar is visible, and slideRect's centered position otherwise.
                SetScrollBar(stagePanelRect,ref slideRect);
                m_ptSlideLocation.X = hScrollBar.Visible ? -hScrollBar.Value : slideRect.Left;
                m_ptSlideLocation.Y = vScrollBar.Visible ? -vScrollBar.Value : slideRect.Top;

                #endregion

                if (ucStage.CurrSlide.SlideType == TypeOfSlide.video)
                {
                    String videoFileName = ucStage.CurrSlide.VideoFileName;
                    m_VideoPlayerWnd.SetVideoName(videoFileName);
                    
                    // A video slide's range runs from 0 to its duration plus HoleOffset. A
                    // negative m_nNextCurPos means no requested position, so playback starts at 0.
                    progressSlider.MinValue = 0;
                    // HoleOffset is added to the end of the slider range for video slides as well
                    // as for dalvotro slides.
                    progressSlider.MaxValue = m_VideoPlayerWnd.GetDuration() + ucStage.CurrSlide.HoleOffset;
                    progressSlider.Value = m_nNextCurPos < 0 ? 0 : m_nNextCurPos;

                    ucStage.Visible = false;
                    m_LayerEditWnd.Visible = false;
                    m_VideoPlayerWnd.Visible = true;
                    m_CurEditWnd.SetSizeInfo(m_ptSlideLocation.X, m_ptSlideLocation.Y, slideRect.Width, slideRect.Height, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);

                    // A video slide is shown at position 0 without a frame grab. Dalvotro and other
                    // slides always resync from the slider.
                    if (progressSlider.Value != 0)
						UpdateTimeFromProgressSlider(); // This operation will grab a frame and show it.
                }
                else
                {
                    // Other slide types start from a released grabber, as the trailing note
                    // explains.
                    if (m_VideoPlayerWnd != null)
                        m_VideoPlayerWnd.ReleaseVideoGrabber(); // must to be released. Or FirstShow() will be failed.

                    // The slider covers the item's own span. Example: pos 10000, PosEnd 40000 and
                    // HoleOffset 2000 give the range 10000 to 42000, starting at 10000 when no
                    // position is requested.
                    progressSlider.MinValue = ucStage.CurrSlide.DalvoTroItem.pos;
                    progressSlider.MaxValue = ucStage.CurrSlide.DalvoTroItem.PosEnd + ucStage.CurrSlide.HoleOffset;
                    progressSlider.Value = m_nNextCurPos < 0 ? ucStage.CurrSlide.DalvoTroItem.pos : m_nNextCurPos;

                    if (ucStage.CurrSlide.SlideType == TypeOfSlide.dalvotro)
                    {
                        // fsplayer is placed over the computed slide area before its file and
                        // notes are loaded.
                        fsplayer.Location = m_ptSlideLocation;
                        fsplayer.Size = slideRect.Size;

                        fsplayer.ResizeTo(slideRect.Width, slideRect.Height);
                        fsplayer.SetFile(ucStage.CurrSlide.DalvoTroItem.mediaFileName);
                        fsplayer.SetPreviewCanvasSize(Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);
                        // The current notes are serialized and passed to fsplayer with the project
                        // file's directory, a flag of 0 from Convert.ToInt32(false), and the
                        // slide's HoleOffset.
                        String noteListString = m_CurEditWnd.SaveNoteListBuff();
                        fsplayer.SetNoteBuffer(noteListString, Path.GetDirectoryName(m_strGolbalFsFileName), Convert.ToInt32(false), ucStage.CurrSlide.HoleOffset);

                        // The layer draw mode depends on whether the notes contain an fs object.
                        if (Global.HasFsObject(m_CurEditWnd.m_listNote))
                            LayerWnd.m_DrawMode = NoteDrawMode.Draw_FsObject;
                        else
                            LayerWnd.m_DrawMode = NoteDrawMode.Draw_Normal;
                        // These defaults, together with the fs source size, are stored on the edit
                        // window for later repositioning.
                        m_CurEditWnd.m_rcTeacherResetPos = GetDefaultTeacherPos(index);
                        m_CurEditWnd.m_rcFsDefaultPos = GetDefaultFsPos(index);
                        m_CurEditWnd.m_nFsSrcWidth = ucStage.CurrSlide.DalvoTroItem.nFsWidth;
                        m_CurEditWnd.m_nFsSrcHeight = ucStage.CurrSlide.DalvoTroItem.nFsHeight;
						// The time is synced from the slider before choosing which window is
						// visible.
						UpdateTimeFromProgressSlider();

                        ucStage.Visible = false;
                        m_VideoPlayerWnd.Visible = false;
                        // The media designer previews dalvotro slides in fsplayer. Other form types
                        // edit them in the layer window.
                        if (m_FormType == TypeOfMediaForm.EditMedia)
                        {
                            fsplayer.Visible = true;
                        }
                        else
                        {
                            fsplayer.Visible = false;
                            m_LayerEditWnd.Visible = true; // m_LayerEditWnd is the bottom window, so more left and top for mouse clicking
                        }
                    }
                    else
                    {
                        // Material and point slides still give fsplayer the item's file and canvas
                        // size even though it stays hidden.
                        fsplayer.SetFile(ucStage.CurrSlide.DalvoTroItem.mediaFileName);
                        fsplayer.SetPreviewCanvasSize(Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);
                        ucStage.m_rcTeacherResetPos = GetDefaultTeacherPos(index);
                        ucStage.Visible = true;
                        m_CurEditWnd.SetSizeInfo(m_ptSlideLocation.X, m_ptSlideLocation.Y, slideRect.Width, slideRect.Height, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);
                        UpdateTimeFromProgressSlider();
                        fsplayer.Visible = false;
                        m_LayerEditWnd.Visible = false;
                        m_VideoPlayerWnd.Visible = false;
                        ucStage.Refresh();
                    }
                }
                // Applies the scroll positions once the layout above is final, then lifts the
                // invalidation lock.
                HandleScrollBarValueChanged();
                m_LayerEditWnd.LockInvalidate(false);
            }
            else if (m_SlideListView.SelectedItems.Count == 0)
            {
                // With nothing selected, the object selection is cleared and the edit window
                // dropped. An empty rectangle is then passed for scroll-bar visibility.
                if (m_CurEditWnd != null)
                {
                    m_CurEditWnd.UnSelectAll();
                    m_CurEditWnd = null;
                }
                UpdateScrollBarVisible(new Rectangle());
            }

            UpdateNoteList();
            UpdateTimeTextInfo();
            UpdateSlideInfo();
            UpdateRibbon();
            UpdateVCRControlEnableStatus();

            // Capture needs a current slide. The video tool also needs a non-video slide that has
            // no video note yet, so a slide gets at most one.
            CapScreenBtn.Enabled = (ucStage.CurrSlide != null);
            VideoToolBtn.Enabled = (ucStage.CurrSlide != null && (ucStage.CurrSlide.SlideType != TypeOfSlide.video) && Global.GetNoteVideoObject(ucStage.CurrSlide.NoteList) == null);
        }
        #endregion SlideListView Events

        /// <summary>
        /// Lays out in two passes. The first pass uses the whole panel to decide which scroll bars
        /// show. The second shrinks the panel by each visible bar's thickness, recomputes, and
        /// applies the scroll settings. Example: a 1000x700 panel with a 17-pixel vertical bar is
        /// recomputed as 983x700.
        /// </summary>
        void SetScrollBar(Rectangle stagePanelRect,ref Rectangle slideRect)
        {
            Rectangle editRect=new Rectangle();
            int nTopBottomPadding = 0, nLeftRightPadding = 0;
            // one iteration is enough to get the correct scrollbar visibility.
            CalEditAreaProperties(stagePanelRect, ref slideRect, ref nTopBottomPadding, ref nLeftRightPadding, ref editRect);
            UpdateScrollBarVisible(editRect);

            if (vScrollBar.Visible)
                stagePanelRect.Width -= vScrollBar.Width;
            if (hScrollBar.Visible)
                stagePanelRect.Height -= hScrollBar.Height;

            CalEditAreaProperties(stagePanelRect, ref slideRect, ref nTopBottomPadding, ref nLeftRightPadding, ref editRect);
            UpdateScrollBarSetting(editRect, stagePanelRect, slideRect);
        }

        /// <summary>
        /// Computes slideRect from the panel and pushes it into m_CurEditWnd, which must be
        /// non-null. Padding is half the leftover space on each axis and goes negative when the
        /// slide is larger than the panel. Example: a 700-pixel-tall panel and a 500-pixel slide
        /// give 100 on top and bottom.
        /// </summary>
        void CalEditAreaProperties(Rectangle stagePanelRect,ref Rectangle slideRect,ref int nTopBottomPadding,ref int nLeftRightPadding,ref Rectangle editRect)
        {
            slideRect = CalcSlideRect(stagePanelRect);
            m_CurEditWnd.SetSizeInfo(slideRect.Left,slideRect.Top,slideRect.Width,slideRect.Height, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);
            // add top and bottom padding area. and get rect area size

            nTopBottomPadding = (stagePanelRect.Height - slideRect.Height) / 2;
            nLeftRightPadding = (stagePanelRect.Width - slideRect.Width) / 2;
            editRect = m_CurEditWnd.GetEditRect(nTopBottomPadding, nLeftRightPadding);
        }

        #region RibbonButton ToolClick
        /// <summary>
        /// Keeps ObjBtnList exclusive by unchecking every other checked button, then returns the
        /// stage to normal editing.
        /// </summary>
        private void ObjBtnList_ButtonItemClicked(object sender, RibbonItemEventArgs e)
        {
            Global.WriteLog("Act: Click ObjBtnList -> ObjBtnList_ButtonItemClicked");
            for (int i = 0; i < ObjBtnList.Buttons.Count; i++)
            {
                if (ObjBtnList.Buttons[i].Checked == true && ObjBtnList.Buttons[i] != e.Item)
                {
                    ObjBtnList.Buttons[i].Checked = false;
                }
            }
            ucStage.SetEditMode(LayerWndEditMode.Edit_Normal);
        }

        /// <summary>
        /// Checked is read after the click has toggled it. Checking enters the add-rectangle mode
        /// and unchecking returns to normal mode. The other shape tools below follow the same
        /// pattern.
        /// </summary>
        private void RectToolBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
                if (RectToolBtn.Checked)
                {
                    Global.WriteLog("Act: AddRectTool");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_AddNoteRect);
                }
                else
                {
                    Global.WriteLog("Act: Normal");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_Normal);
                }
        }

        /// <summary>
        /// Same toggle pattern, for adding text notes.
        /// </summary>
        private void TextToolBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
                if (TextToolBtn.Checked)
                {
                    Global.WriteLog("Act: AddTextTool");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_AddNoteText);
                }
                else
                {
                    Global.WriteLog("Act: Normal");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_Normal);
                }
        }

        private void LineToolBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
                if (LineToolBtn.Checked)
                {
                    Global.WriteLog("Act: AddLineTool");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_AddNoteLine);
                }
                else
                {
                    Global.WriteLog("Act: Normal");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_Normal);
                }
        }

        private void ArrowToolBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
                if (ArrowToolBtn.Checked)
                {
                    Global.WriteLog("Act: AddArrowTool");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_AddNoteArrow);
                }
                else
                {
                    Global.WriteLog("Act: Normal");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_Normal);
                }
        }

        /// <summary>
        /// Same toggle pattern, for the ellipse add mode.
        /// </summary>
        private void CircleToolBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
                if (CircleToolBtn.Checked)
                {
                    Global.WriteLog("Act: AddCircleTool");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_AddNoteEllipse);
                }
                else
                {
                    Global.WriteLog("Act: Normal");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_Normal);
                }
        }

        /// <summary>
        /// Same toggle pattern, for adding mosaic areas.
        /// </summary>
        private void MosaicToolBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
                if (MosaicToolBtn.Checked)
                {
                    Global.WriteLog("Act: AddMosaicTool");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_AddNoteMosaic);
                }
                else
                {
                    Global.WriteLog("Act: Normal");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_Normal);
                }
        }

        private void TriangleToolBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
                if (TriangleToolBtn.Checked)
                {
                    Global.WriteLog("Act: AddNoteTriangle");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_AddNoteTriangle);
                }
                else
                {
                    Global.WriteLog("Act: Normal");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_Normal);
                }
        }

        private void BezierToolBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
                if (BezierToolBtn.Checked)
                {
                    Global.WriteLog("Act: AddNoteBezier");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_AddNoteBezier);
                }
                else
                {
                    Global.WriteLog("Act: Normal");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_Normal);
                }
        }

        /// <summary>
        /// Unlike the shape tools, the check state is not read, so every click enters add-image
        /// mode once 200 MB are free. Failing the space check returns before the preview size is
        /// updated.
        /// </summary>
        private void ImageToolBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
            {
                if (Global.GetFreeSpaceInMBytes(Global.strWorkingPath) < 200) // 200 MB
                {
                    MessageBox.Show(Lang.GetResource("Global", "msgNotEnoughImageSpace", ""));
                    return;
                }
                Global.WriteLog("Act: AddImageTool");
                m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_AddNoteImage);
            }

            UpdatePreviewCanvasSize(); // Must update, or FrmImageEdit will not get the state of latest image size
        }

        /// <summary>
        /// Same toggle pattern, for rounded rectangles.
        /// </summary>
        private void RoundedRectToolBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
                if (RoundedRectToolBtn.Checked)
                {
                    Global.WriteLog("Act: AddRoundedRectTool");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_AddNoteRoundedRect);
                }
                else
                {
                    Global.WriteLog("Act: Normal");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_Normal);
                }
        }

        private void RectCalloutToolBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
                if (RectCalloutToolBtn.Checked)
                {
                    Global.WriteLog("Act: AddRectCalloutTool");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_AddNoteRectCallout);
                }
                else
                {
                    Global.WriteLog("Act: Normal");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_Normal);
                }
        }

        private void RoundedRectCalloutToolBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
                if (RoundedRectCalloutToolBtn.Checked)
                {
                    Global.WriteLog("Act: AddRoundedRectCalloutTool");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_AddNoteRoundedRectCallout);
                }
                else
                {
                    Global.WriteLog("Act: Normal");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_Normal);
                }
        }

        private void EllipseCalloutToolBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
                if (EllipseCalloutToolBtn.Checked)
                {
                    Global.WriteLog("Act: AddEllipseCalloutTool");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_AddNoteEllipseCallout);
                }
                else
                {
                    Global.WriteLog("Act: Normal");
                    m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_Normal);
                }
        }

        /// <summary>
        /// Shares the 200 MB space check with the image tool and, like it, does not read the check
        /// state.
        /// </summary>
        private void VideoToolBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
            {
                if (Global.GetFreeSpaceInMBytes(Global.strWorkingPath) < 200) // 200 MB
                {
                    MessageBox.Show(Lang.GetResource("Global", "msgNotEnoughImageSpace", ""));
                    return;
                }
                Global.WriteLog("Act: AddVideoTool");
                m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_AddNoteVideo);
            }
        }

        /// <summary>
        /// Enters the layout text mode on each click without a toggle.
        /// </summary>
        private void TextBoxBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
            {
                Global.WriteLog("Act: AddLayoutObjText");
                m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_AddNoteLayoutText);
            }
        }

        /// <summary>
        /// Enters the grid mode on each click without a toggle.
        /// </summary>
        private void GridBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
            {
                Global.WriteLog("Act: AddLayoutObjGrid");
                m_CurEditWnd.SetEditMode(LayerWndEditMode.Edit_AddNoteGrid);
            }
        }

        /// <summary>
        /// Makes the three alignment buttons behave like radio buttons. Clicking the
        /// already-checked button unchecks it, so it is checked again and nothing else changes.
        /// Otherwise the other two are unchecked and left alignment is applied.
        /// </summary>
        private void AlignLeftBtn_Click(object sender, EventArgs e)
        {
            Global.WriteLog("Act: AlignLeft " + AlignLeftBtn.Checked);
            if (!AlignLeftBtn.Checked)
            {
                AlignLeftBtn.Checked = true;
                return;
            }

            AlignCenterBtn.Checked = false;
            AlignRightBtn.Checked = false;
            if (m_CurEditWnd != null)
            {
                m_CurEditWnd.SetTextAlign(StringAlignment.Near);
            }
        }

        /// <summary>
        /// Same radio behavior as the left button, applying center alignment.
        /// </summary>
        private void AlignCenterBtn_Click(object sender, EventArgs e)
        {
            Global.WriteLog("Act: AlignCenter " + AlignCenterBtn.Checked);
            if (!AlignCenterBtn.Checked)
            {
                AlignCenterBtn.Checked = true;
                return;
            }

            AlignLeftBtn.Checked = false;
            AlignRightBtn.Checked = false;
            if (m_CurEditWnd != null)
            {
                m_CurEditWnd.SetTextAlign(StringAlignment.Center);
            }
        }

        /// <summary>
        /// Same radio behavior, applying right alignment.
        /// </summary>
        private void AlignRightBtn_Click(object sender, EventArgs e)
        {
            Global.WriteLog("Act: AlignRight " + AlignRightBtn.Checked);
            if (!AlignRightBtn.Checked)
            {
                AlignRightBtn.Checked = true;
                return;
            }

            AlignLeftBtn.Checked = false;
            AlignCenterBtn.Checked = false;
            if (m_CurEditWnd != null)
            {
                m_CurEditWnd.SetTextAlign(StringAlignment.Far);
            }
        }

        #endregion

        /// <summary>
        /// The media designer gives the note list the whole panel between its two offsets. Other
        /// form types split the space, with the note list taking half and the background list the
        /// rest, starting one pixel higher to overlap. Example: a 600-pixel panel with a bottom
        /// offset of 20 gives a note list at 10 of height 285, and a background list at 294 of
        /// height 286.
        /// </summary>
        private void UpdateRightPanelItemPos()
        {
            if (m_FormType == TypeOfMediaForm.EditMedia)
            {
                NoteObjListView.Top = m_nNoteListViewTopOffset;
                NoteObjListView.Height = RightPanel.Height - NoteObjListView.Top - m_nNoteListViewBottomOffset;
            }
            else
            {
                NoteObjListView.Top = 10;
                int ActualHeight = RightPanel.Height - 10 - m_nNoteListViewBottomOffset;
                NoteObjListView.Height = ActualHeight / 2;
                ThemeBKObjListView.Top = NoteObjListView.Bottom - 1;
                ThemeBKObjListView.Height = RightPanel.Height - ThemeBKObjListView.Top - m_nNoteListViewBottomOffset;
            }
        }

        /// <summary>
        /// Keeps the two object lists sized to the right panel whenever it resizes.
        /// </summary>
        private void RightPanel_Resize(object sender, EventArgs e)
        {
            UpdateRightPanelItemPos();
        }
        #endregion
    }
}
