/*
 * Implements selection, hit testing and keyboard and mouse editing for the notes drawn on a slide
 * preview inside this user control. Mouse presses go through HitTest, which ranks handles on
 * already selected notes first, then teacher notes, then the remaining notes topmost first, and in
 * theme editing also the theme background list. The result sets m_handleType and m_curEditNote,
 * and later mouse moves read them to resize, move, edit text or extend a bezier curve. Arrow keys
 * nudge every selected note and use m_bKeyEverMove so that one undo snapshot covers a run of key
 * presses until the key is released. m_bMousePress blocks keyboard moves once a mouse press has
 * been handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using Newtonsoft.Json;

namespace DalvoTro
{
    partial class LayerWnd : UserControl
    {
        /// <summary>
        /// Fills in the captions of the context menu items. Each caption comes from
        /// Lang.GetResource with the section "NoteEditor" and a key equal to the item's own name,
        /// so renaming an item also means renaming its resource key.
        /// </summary>
        private void InitialText()
        {
            CutNoteItem.Text = Lang.GetResource("NoteEditor", "CutNoteItem", "");
            CopyNoteItem.Text = Lang.GetResource("NoteEditor", "CopyNoteItem", "");
            PasteNoteItem.Text = Lang.GetResource("NoteEditor", "PasteNoteItem", "");
            RemoveNoteItem.Text = Lang.GetResource("NoteEditor", "RemoveNoteItem", "");            
            BringToFrontItem.Text = Lang.GetResource("NoteEditor", "BringToFrontItem", "");
            SendToBackItem.Text = Lang.GetResource("NoteEditor", "SendToBackItem", "");
            BringForwardItem.Text = Lang.GetResource("NoteEditor", "BringForwardItem", "");
            SendBackwardItem.Text = Lang.GetResource("NoteEditor", "SendBackwardItem", "");
            ObjPropertyItem.Text = Lang.GetResource("NoteEditor", "ObjPropertyItem", "");
            TeacherVideoHideItem.Text = Lang.GetResource("NoteEditor", "TeacherVideoHideItem", "");
            TeacherVideoShowItem.Text = Lang.GetResource("NoteEditor", "TeacherVideoShowItem", "");
            DeleteTeacherKeyframeItem.Text = Lang.GetResource("NoteEditor", "DeleteTeacherKeyframeItem", "");
            ResetTeacherPosition.Text = Lang.GetResource("NoteEditor", "ResetTeacherPosition", "");
            VideoObjectItem.Text = Lang.GetResource("NoteEditor", "VideoObjectItem", "");
            ChromaKeyItem.Text = Lang.GetResource("NoteEditor", "ChromaKeyItem", "");
            SetDefaultNoteItem.Text = Lang.GetResource("NoteEditor", "SetDefaultNoteItem", "");
            FitSlideResolutionItem.Text = Lang.GetResource("NoteEditor", "FitSlideResolutionItem", "");
            AudioSourceItem.Text = Lang.GetResource("NoteEditor", "AudioSourceItem", "");
            AudioUseDalvoTroItem.Text = Lang.GetResource("NoteEditor", "AudioUseDalvoTroItem", "");
            AudioUseVideoFileItem.Text = Lang.GetResource("NoteEditor", "AudioUseVideoFileItem", "");
            AudioVolumeItem.Text = Lang.GetResource("NoteEditor", "AudioVolumeItem", "");
            SelectTemplateItem.Text = Lang.GetResource("NoteEditor", "SelectTemplateItem", "");
            FitModeItem.Text = Lang.GetResource("NoteEditor", "FitModeItem", "");
            FitWidthItem.Text = Lang.GetResource("NoteEditor", "FitWidthItem", "");
            FitHeightItem.Text = Lang.GetResource("NoteEditor", "FitHeightItem", "");
            StretchFitItem.Text = Lang.GetResource("NoteEditor", "StretchFitItem", "");
        }

        public string ImgReferencePath
        {
            get { return m_strImgReferencePath; }
            set { m_strImgReferencePath = value; }
        }

        public System.Windows.Forms.Padding SlideDisplayPadding
        {
            get { return slideDisplayPadding; }
            set { slideDisplayPadding = value; }
        }

        /// <summary>
        /// Sets the flag that the Invalidate override below checks. While it is true, repaint
        /// requests made through this class are dropped, so a batch of changes can be made without
        /// a redraw after each one.
        /// </summary>
        public void LockInvalidate(bool bLock)
        {
            m_bLockInvalidate = bLock;
        }
               
        /// <summary>
        /// Hides Control.Invalidate with 'new' rather than overriding it, so the lock only applies
        /// to calls made through a LayerWnd reference. A call made through a Control or base-typed
        /// reference still invalidates even while the lock is set.
        /// </summary>
        public new void Invalidate()
        {
            if (m_bLockInvalidate) return;
            base.Invalidate();
        }

        // Do not select all notes, to keep the attributes of notes
        public void UnSelectAll()
        {
            m_curEditNote = null;
            if (m_listNote != null)
            {
                foreach (CNoteObject note in m_listNote)
                {
                    note.m_bSelected = false;
                }
            }

            if (FrmMedia.m_FormType == TypeOfMediaForm.EditTheme && m_listThemeBK != null)
            {
                foreach (CNoteObject note in m_listThemeBK)
                {
                    note.m_bSelected = false;
                }
            }

            HideTxtEdit();
        }

        /// <summary>
        /// Adds the given notes to the selection without clearing any note that is already
        /// selected. The first element becomes m_curEditNote. An empty list clears m_curEditNote
        /// but leaves every existing selected flag unchanged.
        /// </summary>
        public void SelectItem(List<CNoteObject> listNoteObj)
        {      
            if (listNoteObj.Count > 0)
            {
                m_curEditNote = listNoteObj[0];                
                foreach (CNoteObject note in listNoteObj)
                {
                    note.m_bSelected = true;
                }
            }
            else
            {
                m_curEditNote = null;
            }

            // The audio volume control is shown only for note types that carry sound, which are
            // the full-screen player, video and teacher notes. For every other note, or when there
            // is no current note, it is closed.
            if (m_curEditNote is CNoteFsPlayer
               || m_curEditNote is CNoteVideo
               || m_curEditNote is CNoteTeacher)
            {
                UpdateAudioVolume();
            }
            else
            {
                CloseAudioVolume();
            }
        }

        /// <summary>
        /// Selects notes of m_listNote by their index in that list, and like SelectItem it does not
        /// deselect others. The selected note with the lowest index becomes m_curEditNote, whatever
        /// order the indices are given in. For example, indices {4, 1} make note 1 current.
        /// Duplicate indices and indices outside the list have no extra effect.
        /// </summary>
        public void SelectNote(List<int> listSelectedNoteIndex)
        {
            m_curEditNote = null;  // Because of selection change, deselect original object

            int i = 0;
            foreach (CNoteObject note in m_listNote)
            {
                // IndexOf is a linear search, so this loop costs the note count times the index
                // count.
                if (listSelectedNoteIndex.IndexOf(i) >= 0)
                {
                    if (m_curEditNote == null)
                    {
                        m_curEditNote = note;
                    }

                    note.m_bSelected = true;
                }
                

                i++;
            }

            // Call Event
            if (m_curEditNote != null)
            {
                if (OnNoteSelectChange != null)
                {
                    EventArgs e = new EventArgs();
                    OnNoteSelectChange(this, e);
                }
            }

            CloseAudioVolume();
        }

        public CNoteObject GetSelectedNote()
        {
            return m_curEditNote;
        }

        /// <summary>
        /// Grows the given bounds so that they enclose every note of the list that is visible at
        /// m_nCurPos. The visibility check includes the end time here. Callout notes also
        /// contribute their callout tip, so a tip pointing outside the body still widens the box.
        /// The bounds are only ever pushed outward, never shrunk.
        /// </summary>
        private void GetBoundaryRectFromList(List<CNoteObject> listNote, ref int minLeft, ref int minTop, ref int maxRight, ref int maxBottom)
        {
            foreach (CNoteObject note in listNote)
            {
                if (m_nCurPos >= note.m_nStartTime && m_nCurPos <= note.m_nEndTime)
                {
                    Area pos = note.GetObjPosition(m_nCurPos);

                    if (pos.left < minLeft)
                    {
                        minLeft = pos.left;
                    }

                    if (pos.top < minTop)
                    {
                        minTop = pos.top;
                    }

                    if (pos.right > maxRight)
                    {
                        maxRight = pos.right;
                    }

                    if (pos.bottom > maxBottom)
                    {
                        maxBottom = pos.bottom;
                    }


                    Point ptCallout = new Point();

                    if (note is CNoteEllipseCallout)
                    {
                        // The callout tip is computed from the note's rectangle at the current
                        // time, converted from edges to a location and size.
                        Rectangle rcTemp = new Rectangle(pos.left, pos.top, pos.right - pos.left, pos.bottom - pos.top);
                        CNoteEllipseCallout ecNote = (CNoteEllipseCallout)note;

                        ptCallout = ecNote.GetCalloutPoint(rcTemp);

                    }
                    else if (note is CNoteRectCallout)
                    {
                        Rectangle rcTemp = new Rectangle(pos.left, pos.top, pos.right - pos.left, pos.bottom - pos.top);
                        CNoteRectCallout rcNote = (CNoteRectCallout)note;
                        ptCallout = rcNote.m_Callout.GetCalloutPoint(rcTemp);
                    }
                    else if (note is CNoteRoundedRectCallout)
                    {
                        Rectangle rcTemp = new Rectangle(pos.left, pos.top, pos.right - pos.left, pos.bottom - pos.top);
                        CNoteRoundedRectCallout rrcNote = (CNoteRoundedRectCallout)note;
                        ptCallout = rrcNote.m_Callout.GetCalloutPoint(rcTemp);
                    }

                    // Point.IsEmpty is true only for (0, 0). That covers non-callout notes, which
                    // leave ptCallout at its default, and it also means a tip lying exactly at (0,
                    // 0) is ignored.
                    if (!ptCallout.IsEmpty)
                    {

                        if (ptCallout.X < minLeft)
                        {
                            minLeft = ptCallout.X;
                        }

                        if (ptCallout.X > maxRight)
                        {
                            maxRight = ptCallout.X;
                        }

                        if (ptCallout.Y < minTop)
                        {
                            minTop = ptCallout.Y;
                        }
                        
                        if (ptCallout.Y > maxBottom)
                        {
                            maxBottom = ptCallout.Y;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the editable area in preview pixels, relative to the preview's top-left corner,
        /// so its location is negative. It is the preview plus padding on every side, widened so
        /// that notes reaching outside the slide, or their callout tips, stay reachable.
        /// </summary>
        public Rectangle GetEditRect(int nTopBottomPadding, int nLeftRightPadding)
        {
            // Scale from source units to preview pixels. For example, a 640 px preview of a 1280
            // wide source gives 0.5.
            double fScale = (double)m_sizePreview.Width / (double)m_sizeSrc.Width;

            if (m_listNote == null)
            {
                // Without any notes, each side gets the caller's padding or 20 px, whichever is
                // larger.
                int nLeftRightPadding2 = (nLeftRightPadding > 20) ? nLeftRightPadding : 20;
                int nTopBottomPadding2 = (nTopBottomPadding > 20) ? nTopBottomPadding : 20;

                return new System.Drawing.Rectangle
                {
                    Location = new Point(-nLeftRightPadding2, -nTopBottomPadding2),
                    Width = m_sizePreview.Width + nLeftRightPadding2 *2,
                    Height = m_sizePreview.Height + nTopBottomPadding2 *2,
                };                
            }

            // The bounds start at the full source frame. Since they only grow outward, each offset
            // computed below is never negative.
            int minLeft = 0;
            int minTop = 0;
            int maxRight = m_sizeSrc.Width;
            int maxBottom = m_sizeSrc.Height;

            GetBoundaryRectFromList(m_listNote, ref minLeft, ref minTop, ref maxRight, ref maxBottom);
            if (FrmMedia.m_FormType == TypeOfMediaForm.EditTheme)
            {
                GetBoundaryRectFromList(m_listThemeBK, ref minLeft, ref minTop, ref maxRight, ref maxBottom);
            }

            // Worked example: with fScale 0.5 and a note whose left edge is at -100, minLeft is
            // -100 and nLeftOffset is 50. The padding then becomes 70 unless the caller asked for
            // more than 70.
            int nLeftOffset = (int)((-1) * minLeft * fScale);
            int nTopOffset = (int)((-1) * minTop * fScale);
            // nBottmOffset is measured from how far maxRight passes the source width, and it ends
            // up on the width side of the result. nRightOffset comes from maxBottom and ends up on
            // the height side.
            int nBottmOffset = (int)((maxRight - m_sizeSrc.Width) * fScale);
            int nRightOffset = (int)((maxBottom - m_sizeSrc.Height) * fScale);

            // Each side keeps a 20 px margin beyond the outermost note, and the caller's padding
            // is used when it is larger.
            int nLeftPadding = nLeftOffset + 20;
            int nTopPadding = nTopOffset + 20;
            int nBottomPadding = nBottmOffset + 20;
            int nRightPadding = nRightOffset + 20;

            if (nLeftRightPadding > nLeftPadding)
            {
                nLeftPadding = nLeftRightPadding;
            }

            if (nTopBottomPadding > nTopPadding)
            {
                nTopPadding = nTopBottomPadding;
            }

            if (nLeftRightPadding > nBottomPadding)
            {
                nBottomPadding = nLeftRightPadding;
            }

            if (nTopBottomPadding > nRightPadding)
            {
                nRightPadding = nTopBottomPadding;
            }

            // The width adds the left and right paddings to the preview width, and the height adds
            // the top and bottom paddings to the preview height.
            return new System.Drawing.Rectangle
            {
                Location = new Point(-nLeftPadding, -nTopPadding),
                Width = m_sizePreview.Width + nLeftPadding + nBottomPadding,
                Height = m_sizePreview.Height + nTopPadding + nRightPadding,
            };            
        }

        /// <summary>
        /// Counts selected notes in m_listNote only and stops at the second one. Theme background
        /// notes are not counted.
        /// </summary>
        public bool IsMultiSel()
        {
            int nSelCount = 0;
            foreach (CNoteObject note in m_listNote)
            {
                if (note.m_bSelected)
                    ++nSelCount;

                if (nSelCount > 1) return true;
            }
            return false;
        }

        // Per-note hit test on selected notes
        private bool HitTestSelectedNote(Point pt, ref int nObjIndex, ref TypeOfHandle nHandleType, List<CNoteObject> listNote)
        {
            // Walks the list from its end, so notes later in the list, which are drawn on top,
            // win.
            for (int i = listNote.Count - 1; i >= 0; --i)
            {
                if (!listNote[i].m_bSelected) continue;

                // Cover -1,0,1
                if (m_nCurPos != -1 && (m_nCurPos < listNote[i].m_nStartTime || listNote[i].m_nEndTime <= m_nCurPos))
                    continue;

                TypeOfHandle nType = listNote[i].HitTest(pt, 0, 0, m_sizePreview.Width, m_sizePreview.Height, m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);
                
                // Only real handles such as corners, edges, radius or callout points count here. A
                // click on a selected note's body or its text falls through to the general search
                // in HitTest. That search can then pick a different note lying on top.
                if (nType != TypeOfHandle.All 
                    && nType != TypeOfHandle.None
                    && nType != TypeOfHandle.OnText)
                {
                    nObjIndex = i;
                    nHandleType = nType;
                    return true;                                        
                }
            }

            return false;
        }


        // Only responsible for releated LayerWnd arguments
        protected void HitTest(Point pt, ref int nObjIndex, ref TypeOfHandle nHandleType)
        {
            // Indices from m_listNote are reported after the theme background notes. With 3 theme
            // background notes, note 2 of m_listNote comes back as index 5.
            // FindSelectIndexInOriginalNote uses the same order.
            int nOffsetAdd = (FrmMedia.m_FormType == TypeOfMediaForm.EditTheme) ? m_listThemeBK.Count : 0;

            if (HitTestSelectedNote(pt, ref nObjIndex, ref nHandleType, m_listNote))
            {
                nObjIndex += nOffsetAdd; // In ThemeEditor, we put the list m_listNote after the list m_listThemeBK
                return;
            }

            if (FrmMedia.m_FormType == TypeOfMediaForm.EditTheme && HitTestSelectedNote(pt, ref nObjIndex, ref nHandleType, m_listThemeBK))
            {
                return; // List m_listThemeBK' index doesn't need to be shifted
            }

            // bDrawMode is true whenever m_DrawMode is anything but Draw_Normal.
            bool bDrawMode = (m_DrawMode != NoteDrawMode.Draw_Normal);            

            // Check teacher objects on top first
            if (!bDrawMode)
            {
                // In normal draw mode, teacher notes are tested before all others, so they can be
                // hit even when other notes lie above them in the list.
                for (int i = m_listNote.Count - 1; i >= 0; --i)
                {
                    if (m_nCurPos != -1 && (m_nCurPos < m_listNote[i].m_nStartTime || m_listNote[i].m_nEndTime <= m_nCurPos)) continue;
                    
                    if (m_listNote[i] is CNoteTeacher)
                    {
                        TypeOfHandle nType = m_listNote[i].HitTest(pt, 0, 0, m_sizePreview.Width, m_sizePreview.Height, m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);

                        if (nType >= TypeOfHandle.All)
                        {
                            nObjIndex = i;
                            nObjIndex += nOffsetAdd; // In ThemeEditor, we put the list m_listNote after the list m_listThemeBK

                            nHandleType = nType;
                            return;
                        }
                    }
                }
            }
         
            // General pass, topmost first. In normal draw mode, teacher notes were already
            // handled, so they are skipped here. In other draw modes they are tested in list order
            // like any other note.
            for (int i = m_listNote.Count - 1; i >= 0; --i)
            {
                if (m_nCurPos != -1 && (m_nCurPos < m_listNote[i].m_nStartTime || m_listNote[i].m_nEndTime <= m_nCurPos)) continue;


                if (!bDrawMode)
                {
                    // In edit mode, skip teacher objects
                    // When we hit in teacher objects, it must be edit mode and cannot adjust teacher objects
                    if (m_listNote[i] is CNoteTeacher)
                    {
                        continue;
                    }                    
                }

                TypeOfHandle nType = m_listNote[i].HitTest(pt, 0, 0, m_sizePreview.Width, m_sizePreview.Height, m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);

                // Any handle type at or above TypeOfHandle.All counts as a hit, which covers the
                // body as well as the handles.
                if (nType >= TypeOfHandle.All)
                {
                    nObjIndex = i;
                    nObjIndex += nOffsetAdd; // In ThemeEditor, we put the list m_listNote after the list m_listThemeBK

                    nHandleType = nType;
                    return;
                }
            }

            // In ThemeEditor, we should check list m_listThemeBK
            if (FrmMedia.m_FormType == TypeOfMediaForm.EditTheme)
            {
                for (int i = m_listThemeBK.Count - 1; i >= 0; --i)
                {
                    if (m_nCurPos != -1 && (m_nCurPos < m_listThemeBK[i].m_nStartTime || m_listThemeBK[i].m_nEndTime <= m_nCurPos)) continue;

                    TypeOfHandle nType = m_listThemeBK[i].HitTest(pt, 0, 0, m_sizePreview.Width, m_sizePreview.Height, m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);

                    if (nType >= TypeOfHandle.All)
                    {
                        nObjIndex = i; // List m_listThemeBK' index doesn't need to be shifted
                        nHandleType = nType;
                        return;
                    }
                }
            }

            // When nothing is hit, nObjIndex is left unchanged, so callers set it to -1 or another
            // value of their own beforehand.
            nHandleType = TypeOfHandle.None;
        }

        /// <summary>
        /// Snapping to the grid applies only while moving, not resizing, a single CNoteMultiPos or
        /// CNoteImage note. It never applies in theme editing.
        /// </summary>
        private bool CanFitToGrid()
        {            
            if (FrmMedia.m_FormType == TypeOfMediaForm.EditTheme) return false;
            return (m_handleType == TypeOfHandle.All
                && !IsMultiSel()
                && (m_curEditNote is CNoteMultiPos || m_curEditNote is CNoteImage));
        }

        /// <summary>
        /// Returns the topmost CNoteGrid visible at m_nCurPos whose rectangle, scaled to preview
        /// pixels, contains the point. It returns null when no grid contains it.
        /// </summary>
        private CNoteGrid FindPtNearGrid(Point pt)
        {
            for (int i = m_listNote.Count - 1; i >= 0; --i)
            {
                // Grid Type?
                if (!(m_listNote[i] is CNoteGrid)) continue;

                // Cover -1,0,1
                if (m_nCurPos != -1 && (m_nCurPos < m_listNote[i].m_nStartTime || m_listNote[i].m_nEndTime <= m_nCurPos)) continue;
                
                // The scale factors are worked out per axis, so a preview that is not proportional
                // to the source still maps correctly.
                float fScaleX = (float)m_sizePreview.Width / ((float)m_sizeSrc.Width);
                float fScaleY = (float)m_sizePreview.Height / ((float)m_sizeSrc.Height);

                Area rcObjPos = new Area(0, 0, 0, 0);
                // Get current position
                CNoteObject.ResizeRect(m_listNote[i].GetObjPosition(m_nCurPos), ref rcObjPos, 0, 0, fScaleX, fScaleY);

                Rectangle rect = new Rectangle(rcObjPos.left, rcObjPos.top,
                    rcObjPos.right - rcObjPos.left, rcObjPos.bottom - rcObjPos.top);
                if (rect.Contains(pt))
                {
                    return (CNoteGrid)m_listNote[i];
                }
            }

            return null;
        }

        /// <summary>
        /// WinForms treats arrow keys as navigation keys by default, and they would not reach
        /// KeyDown. Marking them as input keys lets HandleKeyDown nudge notes with them.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }

            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Releasing an arrow key ends a nudge sequence. Clearing m_bKeyEverMove makes the next key
        /// press take a new undo snapshot. The full-screen-player edit event fires only if the last
        /// key press moved such a note, and the adjust-finished event fires on every arrow release.
        /// </summary>
        private void LayerWnd_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    {
                        m_bKeyEverMove = false;

                        if (m_bModifyFsObj)
                        {
                            m_bModifyFsObj = false;
                            if (this.OnNoteFsObjEdited != null)
                            {
                                this.OnNoteFsObjEdited(this, new EventArgs());
                            }
                        }

                        if (this.OnNoteAdjustFinished != null)
                        {
                            this.OnNoteAdjustFinished(this, new EventArgs());
                        }
                    }

                    break;
                default:
                    break;
            }
        }

        private void LayerWnd_KeyDown(object sender, KeyEventArgs e)
        {
            HandleKeyDown(sender, e);
        }

        /// <summary>
        /// Escape cancels bezier drawing, and the arrow keys nudge the selection. Other keys are
        /// ignored, and so is every key while a mouse press is being handled.
        /// </summary>
        protected virtual void HandleKeyDown(object sender, KeyEventArgs e)
        {
            if (m_bMousePress) return;

            Keys key = e.KeyCode;

            // Cancel adjust bezier
            if (key == Keys.Escape)
            {
                if (m_EditMode == LayerWndEditMode.Edit_EditNoteBezier)
                {
                    m_bMouseEverMove = false;
                    EndBezierEdit();
                }
                return;
            }

            if (key != Keys.Left && key != Keys.Up && key != Keys.Right && key != Keys.Down) return;

            // Holding Ctrl or Alt moves by 1 unit per press, and otherwise the step is 10. The
            // offsets are applied directly to note positions, in source coordinates.
            int nScale = (Global.IsCtrlKeyDown() || Global.IsAltKeyDown())? 1 : 10;

            int nMoveX = 0;
            int nMoveY = 0;

            if (e.KeyCode == Keys.Left)
            {
                nMoveX = -nScale;
            }

            if (e.KeyCode == Keys.Right)
            {
                nMoveX = nScale;
            }

            if (e.KeyCode == Keys.Up)
            {
                nMoveY = -nScale;
            }

            if (e.KeyCode == Keys.Down)
            {
                nMoveY = nScale;
            }

            // The undo snapshot is taken only on the first press of a sequence, so holding or
            // repeating an arrow key undoes as one step.
            if (m_curUndoMgr != null && !m_bKeyEverMove)
            {
                m_curUndoMgr.CheckInUndo(1, null);
            }

            if (!m_bKeyEverMove)
            {
                m_bKeyEverMove = true;
            }

            // Reset on every press, so the KeyUp handler only reports a full-screen-player edit if
            // the most recent press moved one.
            m_bModifyFsObj = false;
            int i = 0;
            // Only m_listNote is moved. Selected theme background notes do not respond to the
            // arrow keys.
            foreach (CNoteObject note in m_listNote)
            {
                if (note.m_bSelected)
                {
                    if (note is CNoteMultiPos)
                    {
                        // Update position for MultiPos object
                        Global.WriteLog("Act: Edit Area Adjust MultiPos-Object, Key:" + e.KeyCode.ToString());
                        HandleMultiPosObjMove(note, nMoveX, nMoveY);
                    }
                    else
                    {
                        Global.WriteLog("Act: Edit Area Adjust Object, handleType: " + m_handleType.ToString() + ", Key:" + e.KeyCode.ToString());
                        HandleObjMove(note, nMoveX, nMoveY);
                    }                    

                    if (note is CNoteFsPlayer)
                    {
                        m_bModifyFsObj = true;
                    }

                   

                    ++i;
                }
            }
            // Refresh paints at once rather than queuing a paint, so held keys give visible
            // movement before OnNoteAdjusting fires.
            this.Refresh();

            if (OnNoteAdjusting != null)
            {
                OnNoteAdjusting(this, new EventArgs());
            }
        }

        // Update the position of object for MultiPos object according to different m_nCurPos
        private void HandleMultiPosObjMove(CNoteObject note, int nOffsetX, int nOffsetY)
        {
            CNoteMultiPos noteMultiPos = (CNoteMultiPos)note;

            Area newPos = noteMultiPos.GetObjPosition(m_nCurPos);
            newPos.left += nOffsetX;
            newPos.right += nOffsetX;
            newPos.top += nOffsetY;
            newPos.bottom += nOffsetY;

            noteMultiPos.ModifyPosition(newPos, m_nCurPos);
        }
        
        // Update the position of object
        private void HandleObjMove(CNoteObject curEditNote, int nOffsetX, int nOffsetY)
        {
            curEditNote.m_rcRect.left += nOffsetX;
            curEditNote.m_rcRect.right += nOffsetX;
            curEditNote.m_rcRect.top += nOffsetY;
            curEditNote.m_rcRect.bottom += nOffsetY;
        }

        private void LayerWnd_MouseDown(object sender, MouseEventArgs e)
        {           
            HandleMouseDown(sender, e);
        }

        /// <summary>
        /// Handles a mouse press according to m_EditMode. Normal mode hit tests and starts a move,
        /// resize or text edit, bezier mode adds points, and the remaining modes either add a new
        /// object on a left click or cancel adding on a right click. Buttons other than left and
        /// right end any bezier edit and do nothing else.
        /// </summary>
        protected virtual void HandleMouseDown(object sender, MouseEventArgs e)
        {           
            // Set before any early return. HandleKeyDown checks it to ignore arrow keys during a
            // press.
            m_bMousePress = true;

            if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right)
            {
                if (m_EditMode == LayerWndEditMode.Edit_EditNoteBezier)
                {
                    m_bMouseEverMove = false;
                    EndBezierEdit();
                }
                return;
            }

            if (m_listNote == null)
                return;
            
            // Original PT may be out of range
            Point ptOri = new Point(e.X - m_ptPreview.X, e.Y - m_ptPreview.Y);

            if (m_EditMode == LayerWndEditMode.Edit_Normal)
            {
                // The handle type is reset before the hit test writes into it, because HitTest
                // sets it to None only when nothing is hit.
                m_handleType = TypeOfHandle.None;

                m_bModifyFsObj = false;                

                int nObjIndex = -1;
                HitTest(ptOri, ref nObjIndex, ref m_handleType);

                // Hide TxtEdit if click outside txt box
                if (m_handleType != TypeOfHandle.OnText)
                {
                    HideTxtEdit();
                }

                if (nObjIndex >= 0)
                {                    
                    HandleMouseDownOnObj(nObjIndex, ptOri, e);

                    //由于在处理HandleMouseDownOnObj函数中可能改变了m_curEditNote，故此处很有可能不执行if分支 

                    if (m_curEditNote != null)  
                    {
                        // Handle values 0 through 8 are the ones this code treats as move or
                        // resize. All starts a move, and the others start a resize.
                        if (0 <= (int)m_handleType && (int)m_handleType <= 8)
                        {
                            if (m_handleType != TypeOfHandle.All)
                            {
                                m_bResizingMode = true;
                            }
                            else
                            {
                                m_bMovingMode = true;
                            }

                            Area rcCurPos = m_curEditNote.GetObjPosition(m_nCurPos);
                            // For fitting to grid
                            Point originalPt = new Point();
                            // Finds the edge that the drag will move: the left or right edge for
                            // the horizontal handles, and the top or bottom edge for the vertical
                            // ones. A move uses the top-left corner. N and S leave X at 0, and E
                            // and W leave Y at 0.
                            switch (m_handleType)
                            {
                                case TypeOfHandle.NW:
                                case TypeOfHandle.W:
                                case TypeOfHandle.SW:
                                case TypeOfHandle.All: 
                                    originalPt.X = rcCurPos.left;
                                    break;
                                case TypeOfHandle.NE:
                                case TypeOfHandle.E:
                                case TypeOfHandle.SE:
                                    originalPt.X = rcCurPos.right;
                                    break;
                            }
                            switch (m_handleType)
                            {
                                case TypeOfHandle.NW:
                                case TypeOfHandle.N:
                                case TypeOfHandle.NE:
                                case TypeOfHandle.All: 
                                    originalPt.Y = rcCurPos.top;
                                    break;
                                case TypeOfHandle.SE:
                                case TypeOfHandle.S:
                                case TypeOfHandle.SW:
                                    originalPt.Y = rcCurPos.bottom;
                                    break;
                            }
                            // Stores how far that edge sits from the nearest grid line, in the
                            // range from minus half a cell to plus half a cell. Example with a
                            // grid size of 10: an edge at 27 gives 27 % 10 = 7, which is above 5,
                            // so the offset becomes -3. An edge at -3 gives -3 and stays as it is.
                            m_nGridOffsetX = originalPt.X % Global.nGridSize;
                            if (m_nGridOffsetX > Global.nGridSize / 2) m_nGridOffsetX -= Global.nGridSize;
                            m_nGridOffsetY = originalPt.Y % Global.nGridSize;
                            if (m_nGridOffsetY > Global.nGridSize / 2) m_nGridOffsetY -= Global.nGridSize;
                        }
                        else if ((m_handleType == TypeOfHandle.OnText)
                             && m_curEditNote is CNoteShape
                             && (!m_TextEditor.IsEditing() || m_TextEditor.IsIBeamMode() || e.Button != MouseButtons.Right))
                        {
                            ShowTxtEdit(false);
                            m_TextEditor.HandleMouseDown(ptOri);
                        }
                    }
                }
                else
                {
                    HandleMouseDownOnEmpty(e);
                }

                // Call MD Event
                if (OnNoteSelectChange != null)
                {
                    EventArgs evt = new EventArgs();
                    OnNoteSelectChange(this, evt);
                }

                if (m_curEditNote is CNoteFsPlayer
                    || m_curEditNote is CNoteVideo
                    || m_curEditNote is CNoteTeacher)
                {
                    UpdateAudioVolume();
                }
                else
                {
                    CloseAudioVolume();
                }
            }
            else if (m_EditMode == LayerWndEditMode.Edit_EditNoteBezier)
            {
                // Note: ptOri.X and ptOri.Y are constrain in the available region (See Initial m_ptPreview and GetEditRect function)
                int nNewPointX = ptOri.X + m_ptPreview.X;
                int nNewPointY = ptOri.Y + m_ptPreview.Y;

                // Cancel adjust bezier, if we are out of region (It will cause infinite loop before)
                if (nNewPointX < 0 || nNewPointY < 0 || nNewPointX > this.Width || nNewPointY > this.Height)
                {
                    m_bMouseEverMove = false;
                    EndBezierEdit();
                }
                else
                {
                    // Three points are appended only if the mouse moved since the previous press.
                    // These are the incoming control point, the new anchor and the outgoing
                    // control point, all at the click position. The move handler then overwrites
                    // the last of them. Without a move, pressing again does not add another
                    // segment.
                    if (m_bMouseEverMove)
                    {
                        float fScaleX = (float)m_sizePreview.Width / (float)m_sizeSrc.Width;

                        // Converts preview pixels to source coordinates. Both axes are divided by
                        // fScaleX.
                        int nNewX = (int)(ptOri.X / fScaleX);
                        int nNewY = (int)(ptOri.Y / fScaleX);

                        CNoteBezier noteBezier = (CNoteBezier)m_curEditNote;

                        for (int i = 0; i < 3; ++i)
                        {
                            noteBezier.m_listBezierPoint.Add(new Point(nNewX, nNewY));
                        }

                    }

                    m_bMouseEverMove = false;
                    // The press position is remembered so that the first move event can be ignored
                    // when the mouse has not actually moved.
                    m_lMouseDownX = ptOri.X;
                    m_lMouseDownY = ptOri.Y;
                }


            }
            else if (e.Button == MouseButtons.Left)
            {
                HandleMouseDownToAddObj(ptOri, e);
            }
            else
            {
                if (OnNoteAddCancel != null)
                {
                    EventArgs evt = new EventArgs();
                    OnNoteAddCancel(this, evt);
                }
            }
                
            Invalidate();
        }

        private void LayerWnd_MouseMove(object sender, MouseEventArgs e)
        {
            HandleMouseMove(sender, e);
        }   

        /// <summary>
        /// Middle and extra buttons are ignored. MouseButtons.None is allowed so that plain
        /// hovering still updates the cursor.
        /// </summary>
        protected virtual void HandleMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left
                && e.Button != MouseButtons.Right
                && e.Button != MouseButtons.None) return;

            if (m_listNote == null)
                return;
            
            Point ptOri = new Point(e.X - m_ptPreview.X, e.Y - m_ptPreview.Y);
            if (m_handleType == TypeOfHandle.OnText)
            {
                // While editing text, the editor handles the drag. The control repaints only when
                // the editor reports a change.
                if (m_TextEditor.HandleMouseMove(ptOri))
                {
                    Invalidate();
                }

                return;
            }

            // A handle captured in HandleMouseDown means a drag on an object is in progress, and
            // the whole move goes to the adjust routine.
            if (m_handleType != TypeOfHandle.None)
            {
                HandleMouseMoveToAdjustObj(ptOri, e);
                return;
            }

            // Hovering with no drag in progress only sets the cursor to match the handle under the
            // pointer. Nothing is selected or changed.
            if (m_EditMode == LayerWndEditMode.Edit_Normal)
            {
                TypeOfHandle nHandleType = TypeOfHandle.None;
                int nObjIndex = 0;
                HitTest(ptOri, ref nObjIndex, ref nHandleType);

                switch (nHandleType)
                {
                    case TypeOfHandle.None:
                        this.Cursor = Cursors.Default;
                        break;
                    case TypeOfHandle.All:
                        this.Cursor = Cursors.SizeAll;
                        break;
                    case TypeOfHandle.NW:
                    case TypeOfHandle.SE:
                        this.Cursor = Cursors.SizeNWSE;
                        break;
                    case TypeOfHandle.NE:
                    case TypeOfHandle.SW:
                        this.Cursor = Cursors.SizeNESW;
                        break;
                    case TypeOfHandle.N:
                    case TypeOfHandle.S:
                        this.Cursor = Cursors.SizeNS;
                        break;
                    case TypeOfHandle.E:
                    case TypeOfHandle.W:
                        this.Cursor = Cursors.SizeWE;
                        break;
                    case TypeOfHandle.Radius:
                    case TypeOfHandle.Callout:
                    case TypeOfHandle.CalloutStart:
                    case TypeOfHandle.CalloutEnd:
                    case TypeOfHandle.Vertex:
                        this.Cursor = m_CustomArrow;
                        break;

                    case TypeOfHandle.OnText:
                        this.Cursor = Cursors.IBeam;
                        break;

                    default:
                        this.Cursor = Cursors.Default;
                        break;
                }
            }
            else if (m_EditMode == LayerWndEditMode.Edit_DragSel)
            {
                // The drag selection end is stored in control coordinates (e.X, e.Y), not in the
                // preview-relative ptOri.
                Global.WriteLog("Act: Edit Area Drag to (" + e.X + ", " + e.Y + ")");
                m_nDragSelEndX = e.X;
                m_nDragSelEndY = e.Y;
                Invalidate();
            }
            else if (m_EditMode == LayerWndEditMode.Edit_EditNoteBezier)
            {
                // The first move after a press is skipped if the pointer is still exactly where it
                // was pressed.
                if (!m_bMouseEverMove)
                {
                    if (ptOri.X == m_lMouseDownX && ptOri.Y == m_lMouseDownY)
                    {
                        return;
                    }
                }

                float fScaleX = (float)m_sizePreview.Width / (float)m_sizeSrc.Width;

                int nNewX = (int)(ptOri.X / fScaleX);
                int nNewY = (int)(ptOri.Y / fScaleX);

                CNoteBezier tt = (CNoteBezier)m_curEditNote;
                
                m_bMouseEverMove = true;

                // The point list is expected to grow in groups of three, with anchors at every
                // third index. [nCount - 1] is the newest anchor and [nCount - 2] is its incoming
                // control point, and both follow the pointer.
                int nCount = tt.m_listBezierPoint.Count;
                Point ptNew = new Point(nNewX, nNewY);


                tt.m_listBezierPoint[nCount - 1] = ptNew;
                tt.m_listBezierPoint[nCount - 2] = ptNew;

                // Adjust Bezier Line with 4 Point at a time
                if (nCount >= 7)
                {
                    Point ptTemp1 = tt.m_listBezierPoint[nCount - 7];
                    Point ptTemp2 = tt.m_listBezierPoint[nCount - 4];

                    int nXDistance1 = (ptTemp2.X - ptTemp1.X) / 5;
                    int nYDistance1 = (ptTemp2.Y - ptTemp1.Y) / 5;

                    int nXDistance2 = (ptNew.X - ptTemp2.X) / 5;
                    int nYDistance2 = (ptNew.Y - ptTemp2.Y) / 5;

                    tt.m_listBezierPoint[nCount - 5] = new Point(ptTemp2.X - (nXDistance1 + nXDistance2), ptTemp2.Y - (nYDistance1 + nYDistance2));
                    tt.m_listBezierPoint[nCount - 3] = new Point(ptTemp2.X + (nXDistance1 + nXDistance2), ptTemp2.Y + (nYDistance1 + nYDistance2));
                }

                Invalidate();

                
            }
        }

        // Find the note of original object, and calculate the width/height before changing the shape
        private int FindSelectIndexInOriginalNote(ref float fOriWidth, ref float fOriHeight)
        {
            int nIndex = 0;

            // m_listThemeBK is walked here without checking the form type, so it must be a
            // non-null list whenever this method runs.
            foreach (CNoteObject note in m_listThemeBK)
            {
                if (note.m_bSelected)
                {
                    if (note == m_curEditNote)
                    {
                        Area rcAreaPos = m_listOriginalNote[nIndex].GetObjPosition(m_nCurPos);
                        // Math.Abs makes the width and height positive even if the stored
                        // rectangle has been flipped, with right before left or bottom above top.
                        fOriWidth = Math.Abs(rcAreaPos.right - rcAreaPos.left);
                        fOriHeight = Math.Abs(rcAreaPos.bottom - rcAreaPos.top);

                        return nIndex;
                    }
                    ++nIndex;
                }
            }

            foreach (CNoteObject note in m_listNote)
            {
                if (note.m_bSelected)
                {
                    if (note == m_curEditNote)
                    {
                        Area rcAreaPos = m_listOriginalNote[nIndex].GetObjPosition(m_nCurPos);
                        fOriWidth = Math.Abs(rcAreaPos.right - rcAreaPos.left);
                        fOriHeight = Math.Abs(rcAreaPos.bottom - rcAreaPos.top);

                        return nIndex;
                    }
                    ++nIndex;
                }
            }

            // If m_curEditNote is not among the selected notes, the result is the number of
            // selected notes, which is one past the last valid index.
            return nIndex;
        }
    }
}
