/*
 * Connects the media form's ribbon, transport buttons and progress slider to the current edit
 * window (m_CurEditWnd), the stage (ucStage), the fs player and the video player. Font commands go
 * to m_CurEditWnd when one exists. Play, pause, stop and frame stepping branch on the current
 * slide's type: DalvoTro, video, or any other type. A playback timer copies the active player's
 * position into progressSlider, and seeks on the slider send the position back to the players.
 * bPlaying, m_bUpdatingFontSize, m_bUpdatingSpinTime and m_bNeedContinuePlay are shared flags that
 * keep these handlers from re-entering one another or losing playback state. Project menu commands
 * pause playback first and then pass the work to the main form.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using DalvoTro.Properties;
using System.Xml;

namespace DalvoTro
{
    /// <summary>
    /// Purpose:Show a form on the desktop that accepts data input by user
    /// </summary>
    public partial class FrmMedia : System.Windows.Forms.Form
    {
        /// <summary>
        /// Owning main form; AddSlide reads its StrWorkingPath, and the project menu handlers call
        /// its New, Load and Save methods.
        /// </summary>
        public FrmMain MainForm
        {
            get
            {
                return mainForm;
            }
            set
            {
                this.mainForm = value;
            }
        }

        /// <summary>
        /// Backing slide list. AddSlide appends to it and to m_SlideListView at the same time, so a
        /// slide's index here matches its list view item index, which the previous and next slide
        /// handlers depend on.
        /// </summary>
        public List<Slide> SlideList
        {
            get
            {
                return this.slideList;
            }
            set
            {
                this.slideList = value;
            }
        }

        private void ucStage_SlideDisplayRatioChanged(object sender, EventArgs e)
        {
            
        }


        /// <summary>
        /// Builds a FontFamily from the clicked item's text and applies it to the current
        /// selection; the click does nothing when no edit window is active.
        /// </summary>
        private void FontNameCmb_DropDownItemClicked(object sender, RibbonItemEventArgs e)
        {
            if (m_CurEditWnd != null)
            {
                Global.WriteLog("Act: Select FontName");
                m_CurEditWnd.SetFontFamily(new FontFamily(e.Item.Text));
            }
        }

        /// <summary>
        /// The item text is parsed with Convert.ToSingle under the current culture, so drop-down
        /// entries must be plain numbers.
        /// </summary>
        private void FontSizeCmb_DropDownItemClicked(object sender, RibbonItemEventArgs e)
        {
            if (m_CurEditWnd != null)
            {
                Global.WriteLog("Act: Select FontSize");
                m_CurEditWnd.SetFontSize(Convert.ToSingle(e.Item.Text));
            }
        }

        /// <summary>
        /// Makes the size combo show the selected note's font size, using 16 when there is no edit
        /// window or the selection is not a CNoteShape. m_bUpdatingFontSize is held true while this
        /// runs so that FontSizeCmb_TextBoxTextChanged ignores the text changes made here.
        /// </summary>
        private void UpdateFontSizeCmb()
        {
            m_bUpdatingFontSize = true;
            float fSize = 16;
            if (m_CurEditWnd != null)
            {
                CNoteObject note = m_CurEditWnd.GetSelectedNote();
                if (note is CNoteShape)
                {
                    fSize = ((CNoteShape)note).m_ntNoteText.m_fFontSize;
                }
            }
            // Matching uses string equality with fSize.ToString(), so 12 selects an item whose
            // text is "12". A size with no matching item, such as 13.5, is written into the text
            // box instead.
            bool blSelfInput = false;
            foreach (RibbonItem item in FontSizeCmb.DropDownItems)
            {
                if (item.Text == fSize.ToString())
                {
                    FontSizeCmb.SelectedItem = item;
                    blSelfInput = true;
                    break;
                }
            }
            if (!blSelfInput)
            {
                FontSizeCmb.TextBoxText = fSize.ToString();
            }

            m_bUpdatingFontSize = false;
        }

        /// <summary>
        /// Applies a size typed by the user. Zero, negative or unparsable text calls
        /// UpdateFontSizeCmb, which puts back the selection's real size; the guard flag stops that
        /// reset from looping back into this handler.
        /// </summary>
        private void FontSizeCmb_TextBoxTextChanged(object sender, EventArgs e)
        {
            if (m_bUpdatingFontSize)
                return;

            //Controlling fint size input
            try
            {
                float fSize = Convert.ToSingle(FontSizeCmb.TextBoxText);
                if (fSize > 0)
                {
                    if (m_CurEditWnd != null)
                    {
                        m_CurEditWnd.SetFontSize(Convert.ToSingle(fSize));
                    }
                }
                else
                {
                    UpdateFontSizeCmb();
                }
            }
            catch
            {
                UpdateFontSizeCmb();
            }
        }


        /// <summary>
        /// The button's Checked state at the moment of the click is what gets applied. Italic and
        /// underline follow the same pattern.
        /// </summary>
        private void BoldBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
            {
                Global.WriteLog("Act: Set Bold " + BoldBtn.Checked);		        
                m_CurEditWnd.SetBold(BoldBtn.Checked);
            }
        }

        private void ItalicBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
            {
                Global.WriteLog("Act: Set Italic " + ItalicBtn.Checked);		        
                m_CurEditWnd.SetItalic(ItalicBtn.Checked);
            }
        }

        private void UnderlineBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
            {
                Global.WriteLog("Act: Set Underline " + UnderlineBtn.Checked);		       
                m_CurEditWnd.SetUnderline(UnderlineBtn.Checked);
            }
        }

        /// <summary>
        /// Applies m_clrCurTextBtn, which is the last color chosen in PPColorPicker, not a color
        /// read from the button.
        /// </summary>
        private void FontColorBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
            {
                Global.WriteLog("Act: Change FontColor " + m_clrCurTextBtn);		       
                m_CurEditWnd.SetTextColor(m_clrCurTextBtn);
            }
        }

        /// <summary>
        /// Saves the picked color, redraws the button's color swatch, and closes the picker host.
        /// It then reuses the button's click handler, so choosing a color applies it at once.
        /// </summary>
        private void PPColorPicker_OnColorSelected(object sender, EventArgs e)
        {
            m_clrCurTextBtn = PPColorPicker.SelectedColor;
            Global.UpdateFontColorBtnImage(FontColorBtn, PPColorPicker.SelectedColor);
            ColorPickerHost.HostCompleted();

            FontColorBtn_Click(this, new EventArgs());
        }
       
        /// <summary>
        /// Scans from the first item and takes the first size larger than the current text. With
        /// items 8, 10, 12 and a current size of 10, the result is 12. When no item is larger, the
        /// size is left as it is but is still applied to the edit window.
        /// </summary>
        private void FontSizeIncreaseBtn_Click(object sender, EventArgs e)
        {
            float fCurSize = Convert.ToSingle(FontSizeCmb.TextBoxText);
            for(int i=0; i<FontSizeCmb.DropDownItems.Count; ++i)
            {
                if (fCurSize < Convert.ToSingle(FontSizeCmb.DropDownItems[i].Text))
                {
                    fCurSize = Convert.ToSingle(FontSizeCmb.DropDownItems[i].Text);
                    FontSizeCmb.SelectedItem = FontSizeCmb.DropDownItems[i];
                    break;
                }
            }

            if (m_CurEditWnd != null)
            {
                Global.WriteLog("Act: Increase FontSize");
                m_CurEditWnd.SetFontSize(fCurSize);
            }
        }

        /// <summary>
        /// Mirror of the increase handler, scanning from the last item. With items 8, 10, 12 and a
        /// current size of 10, it picks 8. A current size of 7 has no smaller item and stays at 7.
        /// </summary>
        private void FontSizeDecreaseBtn_Click(object sender, EventArgs e)
        {
            float fCurSize = Convert.ToSingle(FontSizeCmb.TextBoxText);
            for (int i = FontSizeCmb.DropDownItems.Count - 1; i >= 0; --i)
            {
                if (fCurSize > Convert.ToSingle(FontSizeCmb.DropDownItems[i].Text))
                {
                    fCurSize = Convert.ToSingle(FontSizeCmb.DropDownItems[i].Text);
                    FontSizeCmb.SelectedItem = FontSizeCmb.DropDownItems[i];
                    break;
                }
            }

            if (m_CurEditWnd != null)
            {
                Global.WriteLog("Act: Decrease FontSize");
                m_CurEditWnd.SetFontSize(fCurSize);
            }
        }

        private void PropertyBtn_Click(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
            {
                m_CurEditWnd.OpenPropertyDialog(-1);
            }
        }

        /// <summary>
        /// Shows or hides the right panel to match the toggle button, then rebuilds the note list
        /// shown in it.
        /// </summary>
        private void ObjectListBtn_Click(object sender, EventArgs e)
        {
            Global.WriteLog("Act: Show Object List " + ObjectListBtn.Checked);
            RightPanel.Visible = ObjectListBtn.Checked;
            UpdateNoteList();
        }

        public SlideListView MediaSlideListView
        {
            get
            {
                return this.m_SlideListView;
            }
        }

        /// <summary>
        /// Add new slide to slidelist and the listview
        /// </summary>
        /// <param name="newSlide"></param>
        public void AddSlide(Slide newSlide)
        {
            // The new item's index is the item count before adding. It is recorded in the undo
            // manager before the slide is inserted, so undo knows which position to remove.
            int nNewItemIndex = m_SlideListView.Items.Count;
            List<int> listItemIndex = new List<int>();
            listItemIndex.Add(nNewItemIndex);

            Global.FrmMediaUndoMgr.CheckInUndo((int)UndoType.AddSlide, listItemIndex);

            // Each new slide gets a blank thumbnail bitmap of the global thumbnail size.
            Bitmap bmpThumb = new Bitmap(Global.SlideThumbSize.Width, Global.SlideThumbSize.Height);
            newSlide.BmpThumb = bmpThumb;

            slideList.Add(newSlide);
			m_SlideListView.Items.Add(newSlide.Title);
			// The Tag links the list view item back to its Slide object.
			m_SlideListView.Items[nNewItemIndex].Tag = newSlide;
			
			// The icons folder is copied into the project's video\fs\icons folder only when that
			// folder does not exist yet, so a folder already in place is not overwritten here.
			string strFsIconDir = mainForm.StrWorkingPath+"\\video\\fs\\icons";
			if(!Directory.Exists(strFsIconDir))
			{
				Global.CopyDirectory(Global.AppPath + "\\icons", strFsIconDir, false);				
			}
			
            UpdateSlideInfo();

        }

        /// <summary>
        /// While playing, every editing surface is disabled. The ribbon is rebuilt only when
        /// playback stops, and it is refreshed in both cases.
        /// </summary>
        private void UpdateUIPlayingStatus()
        {
            SlidePanel.Enabled = !bPlaying;
            EditPanel.Enabled = !bPlaying;
            FontPanel.Enabled = !bPlaying;
            ObjPanel.Enabled = !bPlaying;
            if (!bPlaying)
            {
                UpdateRibbon();
            }
            MainRibbon.Refresh();
            RightPanel.Enabled = !bPlaying;
            StagePanel.Enabled = !bPlaying;
            // Frame stepping is offered only on DalvoTro slides and only while paused. CurrSlide
            // must not be null here.
            btnPrevframe.Enabled = !bPlaying && (ucStage.CurrSlide.SlideType == TypeOfSlide.dalvotro);
            btnNextframe.Enabled = !bPlaying && (ucStage.CurrSlide.SlideType == TypeOfSlide.dalvotro);
            btnPrevSlide.Enabled = !bPlaying;
            btnNextSlide.Enabled = !bPlaying;
            m_StatusBar.Enabled = !bPlaying;

            if (m_CurEditWnd != null)
            {
                // Audio volume editing on the current edit window follows the same rule: allowed
                // only while paused.
                m_CurEditWnd.EnableAudioVolume(!bPlaying);
            }

            UpdateUndoRedoBtnStatus();
        }

        /// <summary>
        /// Swaps all four play button bitmaps between the pause set and the play set, and reloads
        /// the localized tooltip keyed by this form's Name.
        /// </summary>
        private void UpdatePlayBtnStatus()
        {
            if (bPlaying)
            {
                btnPlay.BmpDisable = Resources.btn_Pause_disable;
                btnPlay.BmpHover = Resources.btn_Pause_hover;
                btnPlay.BmpNormal = Resources.btn_Pause;
                btnPlay.BmpPress = Resources.btn_Pause_press;
                VCRToolTip.SetToolTip(btnPlay, Lang.GetResource(this.Name, "btnPause", ""));
            }
            else
            {
                btnPlay.BmpDisable = Resources.btn_Play_disable;
                btnPlay.BmpHover = Resources.btn_Play_hover;
                btnPlay.BmpNormal = Resources.btn_Play;
                btnPlay.BmpPress = Resources.btn_Play_press;
                VCRToolTip.SetToolTip(btnPlay, Lang.GetResource(this.Name, "btnPlay", ""));
            }
            btnPlay.Refresh();
        }

        /// <summary>
        /// Toggles play and pause for the current slide type. Each branch enables the playback
        /// timer and sets bPlaying when starting, and clears both when pausing.
        /// </summary>
        private void btnPlay_Click(object sender, EventArgs e)
        {
            // Pressing play within 200 of the end does not start playback. It snaps to the end and
            // seeks there instead. For example, with MaxValue 10000, a value of 9850 is more than
            // 9800, so the slider jumps to 10000. The timer uses the same 200 margin to stop
            // automatically.
            if (!bPlaying && 
                progressSlider.Value > (progressSlider.MaxValue - 200))
            {
                progressSlider.Value = progressSlider.MaxValue;
                UpdateTimeFromProgressSlider();
                return;
            }

            if (ucStage.CurrSlide.SlideType == TypeOfSlide.dalvotro)
            {
                if (!bPlaying)
                {
                    Global.WriteLog("Act: DalvoTro slide play");		            
                    // The edit layer is hidden during DalvoTro playback. Its current notes are
                    // passed to the player so they are drawn while it plays.
                    m_LayerEditWnd.Visible = false;
                    string strNoteListBuff = m_LayerEditWnd.SaveNoteListBuff();
                    // Convert.ToInt32(false) passes 0 for this flag. The object drag handler
                    // passes 1 in the same position.
                    fsplayer.SetNoteBuffer(strNoteListBuff, Path.GetDirectoryName(m_strGolbalFsFileName), Convert.ToInt32(false),
                        ucStage.CurrSlide.HoleOffset);
                    fsplayer.Play();
                    TmrPlayback.Enabled = true;
                    bPlaying = true;
                }
                else
                {
                    Global.WriteLog("Act: DalvoTro slide pause");		           
                    // The timer is disabled and bPlaying cleared before the player is paused, so a
                    // timer tick that arrives in between returns at its first check.
                    TmrPlayback.Enabled = false;
                    bPlaying = false;
                    fsplayer.Pause();
                    int nPos = fsplayer.GetPos();
                    m_LayerEditWnd.Visible = true;

                    // After pausing, the edit layer is moved to the player's actual position,
                    // within the range from DalvoTroItem.pos to PosEnd plus HoleOffset.
                    m_LayerEditWnd.SetCurPos(nPos, ucStage.CurrSlide.DalvoTroItem.pos, ucStage.CurrSlide.DalvoTroItem.PosEnd + ucStage.CurrSlide.HoleOffset);
                    m_LayerEditWnd.BringToFront();
                }
            }
            else if (ucStage.CurrSlide.SlideType == TypeOfSlide.video)
            {
                if (!bPlaying)
                {
                    Global.WriteLog("Act: Video slide play");		            
                    m_VideoPlayerWnd.Play();
                    TmrPlayback.Enabled = true;
                    bPlaying = true;
                }
                else
                {
                    Global.WriteLog("Act: Video slide pause");		            
                    TmrPlayback.Enabled = false;
                    bPlaying = false;
                    m_VideoPlayerWnd.Pause();
                }

            }
            else
            {
                // Other slide types play through the stage and fsplayer together. The stage
                // switches to play mode and the static CNoteObject.m_bAnimation flag is turned on;
                // pausing reverses each of these steps.
                if (!bPlaying)
                {
                    Global.WriteLog("Act: Point slide play");		            
                    ucStage.Mode = StageMode.play;
                    CNoteObject.m_bAnimation = true;
                    ucStage.Start();
                    fsplayer.Play();
                    TmrPlayback.Enabled = true;
                    bPlaying = true;   
                }
                else
                {
                    Global.WriteLog("Act: Point slide pause");		            
                    TmrPlayback.Enabled = false;
                    bPlaying = false;
                    fsplayer.Pause();
                    ucStage.Pause();
                    ucStage.Mode = StageMode.edit;
                    CNoteObject.m_bAnimation = false;
                }
            }

            UpdatePlayBtnStatus();
            UpdateUIPlayingStatus();
        }

        /// <summary>
        /// Stop is done by pausing and then resetting the position. Video slides return to 0, and
        /// all other slides return to DalvoTroItem.pos. The timer and bPlaying are cleared in every
        /// branch.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            if (ucStage.CurrSlide.SlideType == TypeOfSlide.dalvotro)
            {
                Global.WriteLog("Act: DalvoTro slide stop");		        
                fsplayer.Pause();
                TmrPlayback.Enabled = false;
                bPlaying = false;

                // Stop returns an DalvoTro slide to the start of its recording range rather than to
                // zero.
                int nPos = ucStage.CurrSlide.DalvoTroItem.pos;
                fsplayer.SetPos(nPos);
                progressSlider.Value = nPos;
                m_LayerEditWnd.SetCurPos(nPos, ucStage.CurrSlide.DalvoTroItem.pos, ucStage.CurrSlide.DalvoTroItem.PosEnd + ucStage.CurrSlide.HoleOffset);
            }
            else if (ucStage.CurrSlide.SlideType == TypeOfSlide.video)
            {
                Global.WriteLog("Act: Video slide stop");		       
                m_VideoPlayerWnd.Pause();
                // Puts the video back at 0 within the range from 0 to the video's full duration.
                m_VideoPlayerWnd.SetCurPos(0, 0, m_VideoPlayerWnd.GetDuration());
                TmrPlayback.Enabled = false;
                bPlaying = false;
                progressSlider.Value = 0;
            }
            else
            {
                Global.WriteLog("Act: Point slide stop");		        
                fsplayer.Pause();
                ucStage.Pause();
                ucStage.Mode = StageMode.edit;
                CNoteObject.m_bAnimation = false;

                TmrPlayback.Enabled = false;
                bPlaying = false;

                // The stage cursor goes back to the slide's start within its range from pos to
                // PosEnd plus HoleOffset, and the stage is repainted to show that frame.
                ucStage.SetCurPos(ucStage.CurrSlide.DalvoTroItem.pos, ucStage.CurrSlide.DalvoTroItem.pos,
                    ucStage.CurrSlide.DalvoTroItem.PosEnd + ucStage.CurrSlide.HoleOffset);
                ucStage.Invalidate();
                progressSlider.Value = ucStage.CurrSlide.DalvoTroItem.pos;
            }

            UpdatePlayBtnStatus();
            UpdateTimeTextInfo();
            UpdateUIPlayingStatus();
        }

        /// <summary>
        /// Steps back one frame on DalvoTro slides only, pausing playback first. Positions are kept
        /// on 64 ms slot boundaries.
        /// </summary>
        private void btnPrevframe_Click(object sender, EventArgs e)
        {
            if (ucStage.CurrSlide == null)
                return;

            if (ucStage.CurrSlide.SlideType == TypeOfSlide.dalvotro)
            {
                Global.WriteLog("Act: DalvoTro slide Prevframe");		        
                if (bPlaying)
                {
                    btnPlay_Click(sender, e);
                }

                int newTimeStamp = FsApi.GetPrevFrameTs(m_strGolbalFsFileName, fsplayer.GetPos() + 1);
                if(newTimeStamp == -1) return;
                // Floors the found timestamp to its 64 ms slot. If the lookup returns 630, then
                // 630 % 64 = 54 and the slot start is 576. Because 576 is less than 630, the next
                // lookup searches back from 577.
                int roundTimeStamp = newTimeStamp - newTimeStamp % 64;
                int tsend = roundTimeStamp;
                if(roundTimeStamp < newTimeStamp)
                {
                    tsend = FsApi.GetPrevFrameTs(m_strGolbalFsFileName, roundTimeStamp + 1);
                }else{
                    // When the found frame sits exactly on a slot start, the search moves back one
                    // whole slot. On the first slot (start 0), 0 - 64 + 1 is negative, so the
                    // handler returns and the position is left unchanged.
                    if(roundTimeStamp - 64 + 1 < 0) return;
                    tsend = FsApi.GetPrevFrameTs(m_strGolbalFsFileName, roundTimeStamp - 64 + 1);
                }
                if(tsend == -1) return;
                // Rounds tsend up to the next multiple of 64. For 560, 560 + 63 = 623, and 623 -
                // 47 = 576. A value already on a boundary, such as 576, stays at 576.
                int finalTimeStamp = tsend + 64 - 1;
                finalTimeStamp = finalTimeStamp - finalTimeStamp % 64;
                // Never steps before the slide's start position.
                if(finalTimeStamp < ucStage.CurrSlide.DalvoTroItem.pos) 
                    return;
                progressSlider.Value = finalTimeStamp;
                fsplayer.SetPos(finalTimeStamp);
                m_LayerEditWnd.SetCurPos(finalTimeStamp, ucStage.CurrSlide.DalvoTroItem.pos, ucStage.CurrSlide.DalvoTroItem.PosEnd + ucStage.CurrSlide.HoleOffset);
            }

            UpdateTimeTextInfo();
        }

        /// <summary>
        /// Steps forward one frame on DalvoTro slides only, pausing first. The next frame's
        /// timestamp is rounded up to a 64 ms boundary, so 650 becomes 713 and then 704.
        /// </summary>
        private void btnNextframe_Click(object sender, EventArgs e)
        {
			if (ucStage.CurrSlide == null)
			    return;

			if (ucStage.CurrSlide.SlideType == TypeOfSlide.dalvotro)
			{
                Global.WriteLog("Act: DalvoTro slide Nextframe");		        
                if (bPlaying)
				{
					btnPlay_Click(sender, e);
				}
				
				int newTimeStamp = FsApi.GetNextFrameTs(m_strGolbalFsFileName, fsplayer.GetPos());
                if (newTimeStamp == -1)  return;
				int finalTimeStamp = newTimeStamp + 64 - 1;
				finalTimeStamp = finalTimeStamp - finalTimeStamp % 64;
				// A result at or past PosEnd is ignored, which keeps the position inside the
				// slide.
				if(finalTimeStamp >= ucStage.CurrSlide.DalvoTroItem.PosEnd) 
                    return;

				progressSlider.Value = finalTimeStamp;
				fsplayer.SetPos(finalTimeStamp);
				m_LayerEditWnd.SetCurPos(finalTimeStamp, ucStage.CurrSlide.DalvoTroItem.pos, ucStage.CurrSlide.DalvoTroItem.PosEnd); 
			}

            UpdateTimeTextInfo();
        }

        /// <summary>
        /// Moves to the neighboring slide by changing the list view selection and scrolling to it,
        /// using the same index in slideList and m_SlideListView. The first slide has no previous
        /// slide, and the last slide has no next one.
        /// </summary>
        private void btnPrevSlide_Click(object sender, EventArgs e)
        {
            if (ucStage.CurrSlide == null)
                return;

            Global.WriteLog("Act: PrevSlide");		        
            if (bPlaying)
            {
                btnPlay_Click(sender, e);
            }

            int nCurSlideIndex = slideList.IndexOf(ucStage.CurrSlide);
            if(nCurSlideIndex == 0) 
                return;

            nCurSlideIndex --;
            m_SlideListView.SelectedItems.Clear();
			m_SlideListView.Items[nCurSlideIndex].Selected=true;
			m_SlideListView.Items[nCurSlideIndex].EnsureVisible();
        }

        private void btnNextSlide_Click(object sender, EventArgs e)
        {
            if (ucStage.CurrSlide == null)
                return;

            Global.WriteLog("Act: NextSlide");		        
            if (bPlaying)
            {
                btnPlay_Click(sender, e);
            }
            int nCurSlideIndex = slideList.IndexOf(ucStage.CurrSlide);
            if(nCurSlideIndex == slideList.Count - 1) 
                return;

			nCurSlideIndex ++;
			m_SlideListView.SelectedItems.Clear();
		    m_SlideListView.Items[nCurSlideIndex].Selected=true;
			m_SlideListView.Items[nCurSlideIndex].EnsureVisible();
        }

        /// <summary>
        /// The checkbox means "use the default cursor", so the real-cursor flag is its inverse.
        /// fsplayer takes the flag as an int, 0 or 1.
        /// </summary>
        private void UseDefaultCursorChk_Click(object sender, EventArgs e)
        {
            m_bUseRealCursor = !UseDefaultCursorChk.Checked;
            fsplayer.RealCursor = Convert.ToInt32(m_bUseRealCursor);
            if (m_CurEditWnd != null)
            {
                m_CurEditWnd.Invalidate();
            }
        }

        /// <summary>
        /// Each tick reads the position from the player that matches the slide type and moves the
        /// slider to it. Ticks do nothing while paused.
        /// </summary>
        private void TmrPlayback_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if(!bPlaying)
                return;
            int nCurPos = 0;

            if (ucStage.CurrSlide.SlideType == TypeOfSlide.dalvotro)
            {            
                nCurPos = fsplayer.GetPos();
                progressSlider.Value = nCurPos;                
            }
            else if (ucStage.CurrSlide.SlideType == TypeOfSlide.video)
            {
                nCurPos = m_VideoPlayerWnd.GetVideoPos();
                progressSlider.Value = nCurPos;                
            }
            else
            {
                nCurPos = ucStage.GetPos();
                progressSlider.Value = nCurPos;
            }

            //Auto play end control
            if (nCurPos > (progressSlider.MaxValue - 200))
            {
                btnPlay.PerformClick(); 
                progressSlider.Value = progressSlider.MaxValue;
                UpdateTimeFromProgressSlider();
            }

            progressSlider.Refresh();
            UpdateTimeTextInfo();
        }

        /// <summary>
        /// Called when the video position changes. It only moves the slider and the time text and
        /// does not seek.
        /// </summary>
        private void OnVideoCurPosChange(object sender, EventArgs e)
        {
            int nCurPos = m_VideoPlayerWnd.GetVideoPos();
            progressSlider.Value = nCurPos;
            progressSlider.Refresh();

            UpdateTimeTextInfo();
        }

        /// <summary>
        /// Seeks the active player to the slider value. Video positions are capped at MaxValue - 1,
        /// so 5000 with MaxValue 5000 becomes 4999.
        /// </summary>
        private void UpdateTimeFromProgressSlider()
        {
            int nCurPos = progressSlider.Value;
            if (ucStage.CurrSlide.SlideType == TypeOfSlide.video)
            {
                Global.WriteLog("Act: Video Seek to " + nCurPos);		                
                int nMaxVideoPos = progressSlider.MaxValue-1;
                nCurPos = Math.Min(nMaxVideoPos, nCurPos);
                m_VideoPlayerWnd.SetCurPos(nCurPos, 0, m_VideoPlayerWnd.GetDuration());
            }
            else
            {
                Global.WriteLog("Act: DalvoTro Or Point Seek to " + nCurPos);		      
                // DalvoTro and point positions are clamped to the last full 64 ms slot below
                // MaxValue. Example: with MaxValue 1000, 1000 / 64 = 15, and (15 - 1) * 64 = 896.
                int nMaxFsPos = (progressSlider.MaxValue/64-1)*64;
                nCurPos = Math.Min(nMaxFsPos, nCurPos);	
                fsplayer.SetPos(nCurPos);
                m_CurEditWnd.SetCurPos(nCurPos, ucStage.CurrSlide.DalvoTroItem.pos, 
                    ucStage.CurrSlide.DalvoTroItem.PosEnd + ucStage.CurrSlide.HoleOffset);
            }

            UpdatePreviewCanvasSize();
            UpdateTimeTextInfo();
        }
        
        private void progressSlider_ValueChange(object sender, EventArgs e)
        {
            UpdateTimeFromProgressSlider();
        }

        /// <summary>
        /// If a drag starts while playing, playback is paused and m_bNeedContinuePlay remembers to
        /// resume it. progressSlider_EndValueChange clears the flag and presses play again.
        /// </summary>
        private void progressSlider_BeginValueChange(object sender, EventArgs e)
        {
            bDragSeeking = true;

            if (bPlaying)
            {
                btnPlay.PerformClick();
                m_bNeedContinuePlay = true;
            }
        }
        
        private void progressSlider_EndValueChange(object sender, EventArgs e)
        {
            bDragSeeking = false;
        
            if (m_bNeedContinuePlay)
            {
                m_bNeedContinuePlay = false;
                btnPlay.PerformClick();
            }
        }

        /// <summary>
        /// Runs after a note's time range is dragged on the slider. It writes the new start and end
        /// into the selected note, updates the start and end spin edits, repaints, marks the
        /// project dirty and refreshes the slide thumbnail.
        /// </summary>
        private void progressSlider_ObjPosChange(object sender, EventArgs e)
        {
            if (m_CurEditWnd != null)
            {
                CNoteObject curNote = m_CurEditWnd.GetSelectedNote();
                if(curNote!=null)
                {
                	if(curNote is CNoteMultiPos)
                	{
                		int nNewStart=0, nNewEnd=0;
                		progressSlider.GetObjectPos(ref nNewStart, ref nNewEnd);
                		// Multi-position notes move their source head offset by the same amount as
                		// their start. For example, moving start from 1000 to 1500 adds 500 to
                		// m_nSrcHeadOffset.
                		int nOffset=nNewStart-curNote.m_nStartTime;
                		curNote.m_nStartTime=nNewStart;
                		curNote.m_nEndTime=nNewEnd;
                		CNoteMultiPos curNoteMutiPos=(CNoteMultiPos)curNote;
                		curNoteMutiPos.m_nSrcHeadOffset+=nOffset;
                		//Sync teacher and Fsplayer note.
                		if(curNote is CNoteTeacher)
                		{
                			// A teacher note and the first fs player note in the slide are kept in
                			// step, in both directions. Only the first note of the other type
                			// found is updated.
                			foreach(CNoteObject note in ucStage.CurrSlide.NoteList)
                			{
                    			if(note is CNoteFsPlayer)
                    			{
                    				note.m_nStartTime=curNote.m_nStartTime;
                    				note.m_nEndTime=curNote.m_nEndTime;
                    				CNoteFsPlayer fsNote=(CNoteFsPlayer)note;
		                    		fsNote.m_nSrcHeadOffset=curNoteMutiPos.m_nSrcHeadOffset;
                    				break;
                    			}
                			}
                		}
                		else if(curNote is CNoteFsPlayer)
                		{
	                		foreach(CNoteObject note in ucStage.CurrSlide.NoteList)
                			{
                    			if(note is CNoteTeacher)
                    			{
                    				note.m_nStartTime=curNote.m_nStartTime;
                    				note.m_nEndTime=curNote.m_nEndTime;
                    				CNoteTeacher fsNote=(CNoteTeacher)note;
		                    		fsNote.m_nSrcHeadOffset=curNoteMutiPos.m_nSrcHeadOffset;
                    				break;
                    			}
                			}
                		}
                        // The player's note buffer is rebuilt from the edit layer so the player
                        // uses the moved times. This call passes 1 for the flag that the play
                        // handler passes as 0.
                        string strNoteListBuff = m_LayerEditWnd.SaveNoteListBuff();
						fsplayer.SetNoteBuffer(strNoteListBuff, Path.GetDirectoryName(m_strGolbalFsFileName),Convert.ToInt32(true),
	                        ucStage.CurrSlide.HoleOffset);	
                	}
                	else
                	{
                		// Other notes get the new range written straight into their start and end
                		// fields by ref.
                		progressSlider.GetObjectPos(ref curNote.m_nStartTime, ref curNote.m_nEndTime);
                	}
                    
                    // m_bUpdatingSpinTime marks these as programmatic updates. The spin values are
                    // shown relative to the slider's MinValue: a start of 12000 with MinValue
                    // 10000 shows as 2000 ms. The boundaries are reset before the values are
                    // written and recalculated afterward.
                    m_bUpdatingSpinTime = true;
                    ResetStartEndSpinBoundary();    
                    StartTimeSpinEdit.TimespanInMs = curNote.m_nStartTime - progressSlider.MinValue;
                    StartTimeSpinEdit.Refresh();
                    EndTimeSpinEdit.TimespanInMs = curNote.m_nEndTime - progressSlider.MinValue;
                    EndTimeSpinEdit.Refresh();
                    m_bUpdatingSpinTime = false;

                    UpdateStartEndSpinBoundary();
                    
                    Global.WriteLog("Act: Object time change to (" + curNote.m_nStartTime.ToString() + ", " + curNote.m_nEndTime + ")");		            
                    
                    UpdatePreviewCanvasSize();
                    m_CurEditWnd.Invalidate();

                    // Only the current slide's thumbnail is regenerated, and only its list view
                    // item is redrawn.
                    FrmMain.ProjectDirty = true;
                    //Update thumb				        
					int nCurSlideInd = slideList.IndexOf(ucStage.CurrSlide);
        	        GenerateSlideThumbnail(nCurSlideInd);
			        m_SlideListView.RedrawItems(nCurSlideInd, nCurSlideInd, false);
                }
            }
        }

        /// <summary>
        /// After a seek finishes on a paused DalvoTro slide, the edit layer is shown again if
        /// playback hid it, or repainted otherwise, so its notes match the new frame. The event is
        /// ignored while playing.
        /// </summary>
        private void fsplayer_OnSeekFinish(object sender, EventArgs e)
        {
            if (ucStage.CurrSlide != null && ucStage.CurrSlide.SlideType == TypeOfSlide.dalvotro)
            {
                if (bPlaying)
                    return;

                if (!m_LayerEditWnd.Visible)
                {
                    m_LayerEditWnd.Visible = true;
                    m_LayerEditWnd.BringToFront();
                }
                else
                {
                    m_LayerEditWnd.Invalidate();
                }
            }
        }

        /// <summary>
        /// Each project command pauses playback first by pressing the play button, then passes the
        /// work to the main form.
        /// </summary>
        private void NewProjectItem_Click(object sender, EventArgs e)
        {

            Global.WriteLog("Act: New Project");		       
            
            if (bPlaying)
            {
                btnPlay.PerformClick(); 
            }
			 
            mainForm.NewProject();
        }

        private void LoadProjectItem_Click(object sender, EventArgs e)
        {
            
            Global.WriteLog("Act: Load Project");		
            
            if (bPlaying)
            {
                btnPlay.PerformClick(); 
            }
            
			mainForm.LoadProject("");
        }

        /// <summary>
        /// Open save and saveAs dialog, save file
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SaveProjectItem_Click(object sender, EventArgs e)
        {
            Global.WriteLog("Act: Save Project");		       

            if (bPlaying)
            {
                btnPlay.PerformClick(); 
            }
            mainForm.SaveProject(false);
        }

        private void SaveAsProjectItem_Click(object sender, EventArgs e)
        {
            Global.WriteLog("Act: Save as Project");		        
            
            if (bPlaying)
            {
                btnPlay.PerformClick(); 
            }

            mainForm.SaveProject(true);
        }

        private void SaveEptToThemeItem_Click(object sender, EventArgs e)
        {
            SaveTheme(true);
        }

        /// <summary>
        /// Deletes all slides, switches the UI to its empty-slide state, then releases the video
        /// grabber.
        /// </summary>
        public void ClearProject()
        {
            DeleteAllSlide();
            UpdateToEmptySlideStatus();
            m_VideoPlayerWnd.ReleaseVideoGrabber();
        }

        /// <summary>
        /// Sends fsplayer an XML document holding only an empty "objects" root, made from an empty
        /// note list, with offset 0. This replaces any notes it was given earlier.
        /// </summary>
        private void ReleaseFsPlayerNote()
        {
            List<CNoteObject> listNote = new List<CNoteObject>();
            XmlDocument noteDoc = new XmlDocument();
            XmlElement noteRootElem = noteDoc.CreateElement("objects");
            noteDoc.AppendChild(noteRootElem);
        
            LayerWnd.DumpNoteToXml(noteDoc, listNote, noteRootElem, false, false,-1);
            
            fsplayer.SetNoteBuffer(noteDoc.OuterXml, Path.GetDirectoryName(m_strGolbalFsFileName), Convert.ToInt32(false), 
                            0);

        }

        /// <summary>
        /// Appends the file path of every image and video note to listFileName. Other note types
        /// are skipped, and duplicate paths are not removed.
        /// </summary>
        private void GetUsedFileName(List<CNoteObject> listNote, List<string> listFileName)
        {
            foreach(CNoteObject note in listNote)
            {
                //Add media file name to listFileName
                if (note is CNoteImage)
                {
                    listFileName.Add(((CNoteImage)note).m_strFilePath);
                }
                else if(note is CNoteVideo)
                {
                    listFileName.Add(((CNoteVideo)note).m_strFilePath);
                }
            }
        }

        /// <summary>
        /// Deletes files in the top level of strFolder whose extension is neither .fs nor .xml and
        /// whose bare file name is not in listUsedFileName. Both checks are exact, case-sensitive
        /// string matches.
        /// </summary>
        private void RemoveUnUsedFile(string strFolder, List<string> listUsedFileName)
        {
            string[] arrFile= Directory.GetFiles(strFolder);
            foreach(string file in arrFile)
            {
                string fileExtention = Path.GetExtension(file);
                if(fileExtention != ".fs" &&
                   fileExtention != ".xml" &&
                   listUsedFileName.IndexOf(Path.GetFileName(file))<0)
                {
                    // A file that fails to delete is skipped, so the loop carries on with the
                    // remaining files.
                    try
                    {
                        File.Delete(file);
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
