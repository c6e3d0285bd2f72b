/*
 * Handles mouse-driven editing of the selected note objects in the layer preview: moving and
 * resizing them, finishing a drag-selection, and the clean-up and context menu shown on mouse-up.
 * On each left-button move, HandleMouseMoveToAdjustObj turns the pointer offset from preview
 * pixels into source units and snaps it to the grid unless Alt is held. It then has
 * AdjustObjectInList walk the theme background list and then the note list, pairing each selected
 * object with its entry in m_listOriginalNote through one shared running index. New positions are
 * always computed from those stored original positions plus the total offset, so repeated move
 * events do not add up rounding errors. The flags m_bMouseEverMove, m_handleType, m_curSnapGrid
 * and m_bModifyFsObj are set while dragging and are read and cleared in HandleMouseUp, which then
 * raises the finishing events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Newtonsoft.Json.Linq;

namespace DalvoTro
{
    internal partial class LayerWnd : UserControl
    {

        #region Layer Edit

        #region Note Snap

        /// <summary>
        /// nCurSel is passed by reference and goes up by one for each selected object, so a second
        /// call with the next list carries on where the first stopped in m_listOriginalNote.
        /// Unselected objects neither move the index nor change.
        /// </summary>
        private void AdjustObjectInList(ref int nCurSel, List<CNoteObject> listNote, int nOriSelIndex,
            float fOriWidth, float fOriHeight,
            int nOffsetX, int nOffsetY, Point pt, float fRatioX, float fRatioY)
        {
            foreach (CNoteObject note in listNote)
            {
                if (note.m_bSelected)
                {
                    // 通过原始CNoteObject的位置信息，与当前的OffsetX，Y来判断改变的类型
                    Area srcArea = m_listOriginalNote[nCurSel].GetObjPosition(m_nCurPos);
                    // This object's original width and height. For resize handles they scale the
                    // offset so that each selected object grows in proportion to its own size.
                    float fWidth = (float)Math.Abs(srcArea.right - srcArea.left);
                    float fHeight = (float)Math.Abs(srcArea.bottom - srcArea.top);

                    int nNewOffsetX = nOffsetX;
                    int nNewOffsetY = nOffsetY;
                    if ((int)TypeOfHandle.NW <= (int)m_handleType && (int)m_handleType <= (int)TypeOfHandle.SE)
                    {
                        if (fOriWidth != 0)
                        {
                            // The offset is scaled by this object's width over the reference width
                            // and rounded to nearest. Example: offset 20, reference width 200,
                            // this width 100 gives 20 / 200 * 100 + 0.5 = 10.5, floored to 10. A
                            // zero reference size leaves the offset unscaled, which avoids
                            // dividing by zero.
                            nNewOffsetX = (int)Math.Floor((float)nNewOffsetX / fOriWidth * fWidth + 0.5f);
                        }
                        if (fOriHeight != 0)
                        {
                            nNewOffsetY = (int)Math.Floor((float)nNewOffsetY / fOriHeight * fHeight + 0.5f);
                        }
                    }

                    if (note is CNoteMultiPos)
                    {
                        Global.WriteLog("Act: Edit Area Adjust MultiPos-Object, handleType: " + m_handleType + ", PtX: " + pt.X + ", PtY: " + pt.Y);
                        HandleMultiPosObjAdjust(note, nCurSel, nNewOffsetX, nNewOffsetY, pt);
                    }
                    else
                    {
                        Global.WriteLog("Act: Edit Area Adjust Object, handleType: " + m_handleType + ", PtX: " + pt.X + ", PtY: " + pt.Y);
                        HandleObjAdjust(note, m_listOriginalNote[nCurSel], nNewOffsetX, nNewOffsetY, fRatioX, fRatioY, pt);
                    }

                    // Only set after a real drag. HandleMouseUp reads it to raise
                    // OnNoteFsObjEdited once per drag instead of once per move event.
                    if (m_bMouseEverMove && note is CNoteFsPlayer)
                    {
                        m_bModifyFsObj = true;
                    }

                    nCurSel++;
                }
            }
        }

        /// <summary>
        /// Called for every mouse-move event while adjusting. Everything it computes is relative to
        /// the mouse-down point (m_lMouseDownX/Y), not the previous event.
        /// </summary>
        private void HandleMouseMoveToAdjustObj(Point pt, MouseEventArgs mouseMoveEvent)
        {
            if (mouseMoveEvent.Button != MouseButtons.Left)
                return;

            // Before the first real move, an event at the exact mouse-down point is ignored, so a
            // plain click changes nothing.
            if (!m_bMouseEverMove &&
                pt.X == m_lMouseDownX && pt.Y == m_lMouseDownY)
            {
                return;
            }


            // Preview-to-source scale. Dividing the pixel delta by it gives source units. Example:
            // preview 960 wide and source 1920 gives 0.5, so a 15 px drag becomes an offset of 30.
            // The int cast truncates toward zero.
            float fRatioX = (float)m_sizePreview.Width / (float)m_sizeSrc.Width;
            float fRatioY = (float)m_sizePreview.Height / (float)m_sizeSrc.Height;

            int nOffsetX = (int)((pt.X - m_lMouseDownX) / fRatioX);
            int nOffsetY = (int)((pt.Y - m_lMouseDownY) / fRatioY);

            if (!Global.IsAltKeyDown() && (int)TypeOfHandle.All <= (int)m_handleType && (int)m_handleType <= (int)TypeOfHandle.SE)
            {
                // Rounds (offset + grid offset) to the nearest multiple of the grid size, then
                // takes the grid offset back off. Example: grid 10, m_nGridOffsetX 3, offset 24
                // gives floor(27 / 10 + 0.5) * 10 - 3 = 27. Holding Alt skips snapping.
                nOffsetX = (int)Math.Floor((float)(nOffsetX + m_nGridOffsetX) / (float)Global.nGridSize + 0.5f) * Global.nGridSize - m_nGridOffsetX;
                nOffsetY = (int)Math.Floor((float)(nOffsetY + m_nGridOffsetY) / (float)Global.nGridSize + 0.5f) * Global.nGridSize - m_nGridOffsetY;
            }

            // Checked after snapping, so a small first drag that rounds to zero adds no undo entry
            // and does not start the drag.
            if (!m_bMouseEverMove &&
                nOffsetX == 0 && nOffsetY == 0)
            {
                return;
            }

            // Runs only on the first effective move, because m_bMouseEverMove is set just below.
            // One drag therefore makes exactly one undo entry, and only in normal edit mode.
            if (!m_bMouseEverMove && m_EditMode == LayerWndEditMode.Edit_Normal && m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo(1, null);
            }

            m_bMouseEverMove = true;

            float fOriWidth = 0;
            float fOriHeight = 0;
            // Gives the reference index and fills in the reference width and height that
            // AdjustObjectInList uses to scale the offset for the other selected objects.
            int nCurSel = FindSelectIndexInOriginalNote(ref fOriWidth, ref fOriHeight);

            // 在m_['themBK']['Note']中找到应该是那个被选中的，用来判断当前是做了什么操作
            int nCurIndex = 0;
            // The theme background list must be walked before the note list, so that nCurIndex
            // follows the order of m_listOriginalNote, the same order HandleMouseUp relies on.
            AdjustObjectInList(ref nCurIndex, m_listThemeBK, nCurSel, fOriWidth, fOriHeight,
                nOffsetX, nOffsetY, pt, fRatioX, fRatioY);
            AdjustObjectInList(ref nCurIndex, m_listNote, nCurSel, fOriWidth, fOriHeight,
                nOffsetX, nOffsetY, pt, fRatioX, fRatioY);

            // Refresh repaints right away rather than queuing the paint, so the object follows the
            // pointer during the drag.
            Refresh();

            if (OnNoteAdjusting != null)
            {
                OnNoteAdjusting(this, new EventArgs());
            }
        }

        /// <summary>
        /// Applies a move or resize to a multi-position object at the current time m_nCurPos.
        /// Always starts from the original object's rectangle at that time, not from the rectangle
        /// left by the last event.
        /// </summary>
        private void HandleMultiPosObjAdjust(CNoteObject note, int nCurSel,
            int nOffsetX, int nOffsetY, Point pt)
        {
            if (m_handleType == TypeOfHandle.All)
            {
                // For a move, the pointer is converted to control coordinates. If it leaves the
                // control, the event is dropped and the object stays where the previous event put
                // it.
                int x = pt.X + m_ptPreview.X;
                int y = pt.Y + m_ptPreview.Y;
                if (x < 0 || y < 0 || x > this.Width || y > this.Height)
                {
                    return;
                }
            }

            CNoteMultiPos curNote = (CNoteMultiPos)note;
            CNoteMultiPos oriNote = (CNoteMultiPos)m_listOriginalNote[nCurSel];

            Area rcRect = curNote.GetObjPosition(m_nCurPos);
            Area rcOld = oriNote.GetObjPosition(m_nCurPos);

            if (m_handleType == TypeOfHandle.All)
            {
                rcRect.left = rcOld.left + nOffsetX;
                rcRect.right = rcOld.right + nOffsetX;
                rcRect.top = rcOld.top + nOffsetY;
                rcRect.bottom = rcOld.bottom + nOffsetY;
            }
            else if (((int)TypeOfHandle.NW <= (int)m_handleType) && ((int)m_handleType <= (int)TypeOfHandle.SE))
            {
                // rcOldOld refers to the position read from curNote before this event. If a resize
                // collapses an axis to zero, that axis falls back to it.
                Area rcOldOld = rcRect;
                rcRect = rcOld;

                switch (m_handleType)
                {
                    case TypeOfHandle.NW:
                    case TypeOfHandle.SW:
                    case TypeOfHandle.W:
                        rcRect.left = rcOld.left + nOffsetX;
                        if (note is CNoteFsPlayer)
                        {
                            // Resizes of CNoteFsPlayer objects are capped at 1920 wide in either
                            // direction, and the edge opposite the handle stays put. Example:
                            // right 2200 with left dragged to -100 gives width 2300, so left
                            // becomes 2200 - 1920 = 280.
                            if (rcRect.right - rcRect.left > 1920)
                            {
                                rcRect.left = rcRect.right - 1920;
                            }
                            else if (rcRect.right - rcRect.left < -1920)
                            {
                                rcRect.left = rcRect.right + 1920;
                            }
                        }
                        break;
                    case TypeOfHandle.NE:
                    case TypeOfHandle.E:
                    case TypeOfHandle.SE:
                        rcRect.right = rcOld.right + nOffsetX;
                        if (note is CNoteFsPlayer)
                        {
                            if (rcRect.right - rcRect.left > 1920)
                            {
                                rcRect.right = rcRect.left + 1920;
                            }
                            else if (rcRect.right - rcRect.left < -1920)
                            {
                                rcRect.right = rcRect.left - 1920;
                            }
                        }
                        break;
                }
                // A zero width is not allowed. The left and right values from before this event
                // are restored instead.
                if (rcRect.left == rcRect.right)
                {
                    rcRect.left = rcOldOld.left;
                    rcRect.right = rcOldOld.right;
                }

                switch (m_handleType)
                {
                    case TypeOfHandle.NW:
                    case TypeOfHandle.N:
                    case TypeOfHandle.NE:
                        rcRect.top = rcOld.top + nOffsetY;
                        if (note is CNoteFsPlayer)
                        {
                            // Same cap as the width one, with 1080 as the largest height, and the
                            // edge opposite the handle stays fixed.
                            if (rcRect.bottom - rcRect.top > 1080)
                            {
                                rcRect.top = rcRect.bottom - 1080;
                            }
                            else if (rcRect.bottom - rcRect.top < -1080)
                            {
                                rcRect.top = rcRect.bottom + 1080;
                            }
                        }
                        break;
                    case TypeOfHandle.SE:
                    case TypeOfHandle.S:
                    case TypeOfHandle.SW:
                        rcRect.bottom = rcOld.bottom + nOffsetY;
                        if (note is CNoteFsPlayer)
                        {
                            if (rcRect.bottom - rcRect.top > 1080)
                            {
                                rcRect.bottom = rcRect.top + 1080;
                            }
                            else if (rcRect.bottom - rcRect.top < -1080)
                            {
                                rcRect.bottom = rcRect.top - 1080;
                            }
                        }
                        break;
                }
                // A zero height is handled the same way: the previous top and bottom are restored.
                if (rcRect.top == rcRect.bottom)
                {
                    rcRect.top = rcOldOld.top;
                    rcRect.bottom = rcOldOld.bottom;
                }

                rcRect.NormalizeRect();
            }

            // The ratio is checked against the original rectangle, not the edited one, so the
            // shape the object had before the drag decides which ratio is kept.
            HandleKeepAspectRatio(ref rcRect, curNote, m_handleType, oriNote.GetObjPosition(m_nCurPos));

            if (CanFitToGrid())
            {
                // When a grid object near the pointer is found, the rectangle is replaced by its
                // fitted rectangle, keeping the current width and height. HandleMouseUp later
                // removes m_curSnapGrid from m_listNote after a drag.
                m_curSnapGrid = FindPtNearGrid(pt);
                if (m_curSnapGrid != null)
                {
                    rcRect = m_curSnapGrid.GetFitRect(m_nCurPos, rcRect.right - rcRect.left, rcRect.bottom - rcRect.top);
                }
            }
            curNote.ModifyPosition(rcRect, m_nCurPos);
        }

        /// <summary>
        /// Clears the resize and move mode flags before the virtual HandleMouseUp runs, so an
        /// override sees both already off.
        /// </summary>
        private void LayerWnd_MouseUp(object sender, MouseEventArgs e)
        {
            m_bResizingMode = false;
            m_bMovingMode = false;
            HandleMouseUp(sender, e);
        }

        /// <summary>
        /// Selects the objects whose whole on-screen rectangle lies inside rcDragSel, which is in
        /// preview coordinates. An object that only partly overlaps is left as it is.
        /// </summary>
        private void DragSelectNote(List<CNoteObject> listNote, Rectangle rcDragSel)
        {
            float fRatioX = (float)m_sizePreview.Width / (float)m_sizeSrc.Width;
            float fRatioY = (float)m_sizePreview.Height / (float)m_sizeSrc.Height;

            foreach (CNoteObject note in listNote)
            {
                // Only objects visible at the current time count, meaning start <= m_nCurPos <
                // end. When m_nCurPos is -1, every object counts.
                if ((note.m_nStartTime <= m_nCurPos && m_nCurPos < note.m_nEndTime) || m_nCurPos == -1)
                {
                    Area rcAreaRatio = new Area(0, 0, 0, 0);
                    // The source-space position is scaled into preview space and normalised so
                    // Contains works even when left > right or top > bottom.
                    CNoteObject.ResizeRect(note.GetObjPosition(m_nCurPos), ref rcAreaRatio, 0, 0, fRatioX, fRatioY);
                    Rectangle rcNoteRect = new Rectangle(rcAreaRatio.left, rcAreaRatio.top, rcAreaRatio.right - rcAreaRatio.left, rcAreaRatio.bottom - rcAreaRatio.top);
                    Global.NormalizeRectangle(ref rcNoteRect);
                    if (rcDragSel.Contains(rcNoteRect))
                    {
                        // m_curEditNote ends up as the last contained object in list order. With
                        // Shift held, each contained object's selection is toggled instead of set.
                        m_curEditNote = note;
                        if (Global.IsShiftKeyDown())
                        {
                            note.m_bSelected = !note.m_bSelected;
                        }
                        else
                        {
                            note.m_bSelected = true;
                        }
                    }
                }
            }
        }

        protected virtual void HandleMouseUp(object sender, MouseEventArgs e)
        {
            // Cleared for every button, including the ones that return early below.
            m_bMousePress = false;

            if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right)
                return;

            if (m_listNote == null)
                return;

            if (m_handleType == TypeOfHandle.OnText)
            {
                m_TextEditor.HandleMouseUp();
            }
            else if (m_handleType != TypeOfHandle.All)
            {
                // Starts after the selected theme background objects and counts selected notes,
                // so it indexes m_listOriginalNote in parallel.
                int nCurSel = 0;
                // Runs for every handle type except a plain move. It fixes up objects that were
                // just created or resized and ended with zero width or height.
                foreach (CNoteObject themeNote in m_listThemeBK)
                {
                    if (themeNote.m_bSelected)
                    {
                        nCurSel++;
                    }
                }
                CNoteTextBox cntb;
                foreach (CNoteObject note in m_listNote)
                {
                    if (!note.m_bSelected)
                    {
                        continue;
                    }
                    else
                    {
                        if ((note is CNoteTextBox))
                        {
                            cntb = (CNoteTextBox)note;
                            // A text box created by a click with no drag, which leaves a zero-size
                            // rectangle, gets fit-width turned on.
                            if (m_EditMode == LayerWndEditMode.Edit_AddNoteText
                                    && note.m_rcRect.left == note.m_rcRect.right &&
                                    note.m_rcRect.bottom == note.m_rcRect.top)
                            {
                                cntb.m_bFitWidth = true;
                            }

                            // In normal mode, a text box whose width differs from its original
                            // entry had its width set by hand, so fit-width is turned off before
                            // the text area is refitted.
                            if (m_EditMode == LayerWndEditMode.Edit_Normal
                                && note.m_rcRect.right - note.m_rcRect.left
                                != m_listOriginalNote[nCurSel].m_rcRect.right
                                   - m_listOriginalNote[nCurSel].m_rcRect.left)
                            {
                                cntb.m_bFitWidth = false;
                            }

                            cntb.FitTextArea();
                            Invalidate();
                        }
                        else
                        {
                            // Outside normal mode, which is where objects are added, an object
                            // with zero width and zero height gets a default 100 by 100 size.
                            if (m_EditMode != LayerWndEditMode.Edit_Normal
                                && note.m_rcRect.right == note.m_rcRect.left
                                && note.m_rcRect.bottom == note.m_rcRect.top)
                            {
                                note.m_rcRect.right = note.m_rcRect.left + 100;
                                note.m_rcRect.bottom = note.m_rcRect.top + 100;
                                Invalidate();
                            }

                            // If only the width is zero, it is set to one grid size. This is
                            // skipped for CNoteLine objects unless they are also CNoteBezier, so a
                            // straight line may stay vertical or horizontal.
                            if (m_EditMode != LayerWndEditMode.Edit_Normal && note.m_rcRect.right == note.m_rcRect.left)
                            {
                                if (!(note is CNoteLine) || note is CNoteBezier)
                                {
                                    note.m_rcRect.right = note.m_rcRect.left + Global.nGridSize;
                                    Invalidate();
                                }
                            }

                            if (m_EditMode != LayerWndEditMode.Edit_Normal && note.m_rcRect.bottom == note.m_rcRect.top)
                            {
                                if (!(note is CNoteLine) || note is CNoteBezier)
                                {
                                    note.m_rcRect.bottom = note.m_rcRect.top + Global.nGridSize;
                                    Invalidate();
                                }
                            }
                        }
                    }
                    nCurSel++;
                }
            }

            // After editing a radius or callout handle, every selected rounded callout in both
            // lists is checked. At most one warning is shown, however many overlap.
            if (m_handleType == TypeOfHandle.Radius ||
                m_handleType == TypeOfHandle.Callout ||
                m_handleType == TypeOfHandle.CalloutStart ||
                m_handleType == TypeOfHandle.CalloutEnd)
            {
                bool bCalloutOverlap = false;
                foreach (CNoteObject note in m_listNote)
                {
                    if (note.m_bSelected && note is CNoteRoundedRectCallout && ((CNoteRoundedRectCallout)note).IsCalloutOverlap())
                    {
                        bCalloutOverlap = true;
                    }
                }
                foreach (CNoteObject note in m_listThemeBK)
                {
                    if (note.m_bSelected && note is CNoteRoundedRectCallout && ((CNoteRoundedRectCallout)note).IsCalloutOverlap())
                    {
                        bCalloutOverlap = true;
                    }
                }
                if (bCalloutOverlap)
                {
                    MessageBox.Show(Lang.GetResource("NoteEditor", "msgRoundedCalloutOverlap", ""));
                }
            }

            // The snap grid object is temporary. After a real drag it is removed from m_listNote
            // and listeners are told through OnNoteRemove.
            if (m_curSnapGrid != null && m_bMouseEverMove)
            {
                m_listNote.Remove(m_curSnapGrid);
                Invalidate();

                if (OnNoteRemove != null)
                {
                    OnNoteRemove(this, new EventArgs());
                }
            }

            m_curSnapGrid = null;
            //滑鼠MouseUp时选择状态下点击了item则取消选择状态
            if (m_bMouseDownOnSelObj && !m_bMouseEverMove)
            {
                Global.WriteLog("Act: Edit Area UpdateCurNote");
                m_curEditNote.m_bSelected = false;
                UpdateCurNote();
                Invalidate();
            }

            if (m_bModifyFsObj)
            {
                Global.WriteLog("Act: Edit Area ModifyFsObj");
                m_bModifyFsObj = false;
                // 在MouseUp时发送消息通知FastStone修改对象
                if (OnNoteFsObjEdited != null)
                {
                    OnNoteFsObjEdited(this, new EventArgs());
                }
            }

            // Listeners run before the drag flags and m_handleType are reset below, so they still
            // see the drag as in progress.
            if (m_bMouseEverMove && m_handleType != TypeOfHandle.None)
            {
                if (OnNoteAdjustFinished != null)
                {
                    OnNoteAdjustFinished(this, new EventArgs());
                }
            }
            m_bMouseEverMove = false;
            m_bMouseDownOnSelObj = false;
            m_handleType = TypeOfHandle.None;

            // Ends a drag-selection. The mode goes back to normal before the selection is applied.
            if (m_EditMode == LayerWndEditMode.Edit_DragSel)
            {
                Global.WriteLog("Act: Edit Area Drag Select End at (" + e.X + ", " + e.Y + ")");
                m_nDragSelEndX = e.X;
                m_nDragSelEndY = e.Y;

                m_EditMode = LayerWndEditMode.Edit_Normal;

                // preview区域的坐标
                // 在DragSelectNote进行ratio转换
                Rectangle rcDragSel = new Rectangle();
                rcDragSel.X = Math.Min(m_nDragSelEndX, m_nDragSelBeginX);
                rcDragSel.Y = Math.Min(m_nDragSelEndY, m_nDragSelBeginY);
                // The +1 keeps a click with no drag from giving an empty rectangle. Example: begin
                // and end both at x 50 give a width of 1.
                rcDragSel.Width = Math.Abs(m_nDragSelEndX - m_nDragSelBeginX) + 1;
                rcDragSel.Height = Math.Abs(m_nDragSelEndY - m_nDragSelBeginY) + 1;
                // Moves the rectangle from control coordinates into preview coordinates, which
                // DragSelectNote compares against the scaled object rectangles.
                rcDragSel.Offset(-m_ptPreview.X, -m_ptPreview.Y);

                DragSelectNote(m_listNote, rcDragSel);

                // Theme background objects can be drag-selected only when the media form is
                // editing a theme.
                if (FrmMedia.m_FormType == TypeOfMediaForm.EditTheme)
                {
                    DragSelectNote(m_listThemeBK, rcDragSel);
                }

                UpdateCurNote();
                Invalidate();

                if (OnNoteSelectChange != null)
                {
                    EventArgs args = new EventArgs();
                    OnNoteSelectChange(this, args);
                }
            }

            if (m_EditMode == LayerWndEditMode.Edit_AddNoteText)
            {
                ShowTxtEdit(true);
            }

            // Every mode except Bezier editing goes back to normal on mouse-up. Bezier editing
            // continues over later clicks until HandleDoubleClick calls EndBezierEdit.
            if (m_EditMode != LayerWndEditMode.Edit_EditNoteBezier)
            {
                m_EditMode = LayerWndEditMode.Edit_Normal;
            }

            //设置右键菜单
            if (e.Button == MouseButtons.Right && m_EditMode != LayerWndEditMode.Edit_EditNoteBezier)
            {
                CustomizeMenuText();
                CustomizeMenuVisible();

                CutNoteItem.Enabled = IsCopyable();
                CopyNoteItem.Enabled = IsCopyable();
                RemoveNoteItem.Enabled = IsRemoveable();

                if (m_curEditNote != null)
                {
                    Global.WriteLog("Act: Edit Area show object menu");
                    BringForwardItem.Enabled = CanBringForward();
                    BringToFrontItem.Enabled = CanBringToFront();
                    SendBackwardItem.Enabled = CanSendBackward();
                    SendToBackItem.Enabled = CanSendToBack();

                    ObjPropertyItem.Enabled = true;

                    if (m_curEditNote is CNoteMultiPos)
                    {
                        // Hide is enabled only while the object is shown at m_nCurPos, and Show
                        // only while it is hidden. Deleting a keyframe needs at least one entry in
                        // m_listPosInfo.
                        PosStatus nStatus = ((CNoteMultiPos)m_curEditNote).GetStatus(m_nCurPos);
                        TeacherVideoHideItem.Enabled = (nStatus == PosStatus.Show);
                        TeacherVideoShowItem.Enabled = (nStatus == PosStatus.Hide);
                        DeleteTeacherKeyframeItem.Enabled = ((CNoteMultiPos)m_curEditNote).m_listPosInfo.Count > 0;
                        ResetTeacherPosition.Enabled = true;
                    }
                    else
                    {
                        TeacherVideoHideItem.Enabled = false;
                        TeacherVideoShowItem.Enabled = false;
                        DeleteTeacherKeyframeItem.Enabled = false;
                        ResetTeacherPosition.Enabled = false;
                    }

                    VideoObjectItem.Enabled = false;

                    // Test For Rotate
                    if (m_curEditNote is CNoteFsPlayer)
                    {
                        TestRotateMenuItem.Enabled = true;
                    }
                    else
                    {
                        TestRotateMenuItem.Enabled = false;
                    }

                    SetDefaultNoteItem.Enabled = m_noteDefaultValue.SupportSetDefualtValue(m_curEditNote);

                    mnuContextMenu.Show(this, e.X, e.Y);
                }
                else
                {
                    Global.WriteLog("Act: Edit Area show menu");
                    BringForwardItem.Enabled = false;
                    BringToFrontItem.Enabled = false;
                    SendBackwardItem.Enabled = false;
                    SendToBackItem.Enabled = false;

                    ObjPropertyItem.Enabled = false;
                    TeacherVideoHideItem.Enabled = false;
                    TeacherVideoShowItem.Enabled = false;
                    DeleteTeacherKeyframeItem.Enabled = false;
                    ResetTeacherPosition.Enabled = false;

                    // On the empty canvas, the video object item is enabled only when m_listNote
                    // has neither a FastStone object nor a video player object.
                    if (Global.HasFsObject(m_listNote) || Global.HasVideoPlayerObject(m_listNote))
                    {
                        VideoObjectItem.Enabled = false;
                    }
                    else
                    {
                        VideoObjectItem.Enabled = true;
                    }

                    // TestForRotate
                    TestRotateMenuItem.Enabled = false;

                    SetDefaultNoteItem.Enabled = false;

                    mnuContextMenu.Show(this, e.X, e.Y);
                }
            }
        }

        //MouseDoubleClick 重载 　解决从MouseDown中捕捉双击
        private void LayerWnd_DoubleClick(object sender, EventArgs e)
        {
            Global.WriteLog("Act: Edit Area DoubleClick");
            HandleDoubleClick(sender, e);
        }

        /// <summary>
        /// Double-click ends Bezier editing first. Otherwise it goes to the text editor only while
        /// text is being edited.
        /// </summary>
        protected virtual void HandleDoubleClick(object sender, EventArgs e)
        {
            if (m_EditMode == LayerWndEditMode.Edit_EditNoteBezier)
            {
                EndBezierEdit();
            }
            else if (m_TextEditor.IsEditing())
            {
                m_TextEditor.HandleMouseDoubleClick();
                Invalidate();
            }
        }

        private void EndBezierEdit()
        {
            m_EditMode = LayerWndEditMode.Edit_Normal;
            if (m_curEditNote != null && m_curEditNote is CNoteBezier)
            {
                CNoteBezier curEditNote = (CNoteBezier)m_curEditNote;
                // When editing ends without a drag and the curve has at least seven points, the
                // last three entries are removed before normalising. Example: 10 points leave 7.
                if ((!m_bMouseEverMove) && curEditNote.m_listBezierPoint.Count >= 7)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        curEditNote.m_listBezierPoint.RemoveAt(curEditNote.m_listBezierPoint.Count - 1);
                    }
                }
                curEditNote.NormalizeBezier();
                Invalidate();
            }
        }

        /// <summary>
        /// Keeps the width-to-height ratio for corner handles only. Every other handle returns at
        /// once, and a zero source size also returns.
        /// </summary>
        private void HandleKeepAspectRatio(ref Area rcRect, CNoteObject noteSrc, TypeOfHandle nHandleType, Area rcOld)
        {
            if (nHandleType != TypeOfHandle.NE && nHandleType != TypeOfHandle.NW &&
                nHandleType != TypeOfHandle.SE && nHandleType != TypeOfHandle.SW)
            {
                return;
            }

            int nSrcWidth = 0;
            int nSrcHeight = 0;
            noteSrc.GetSourceSize(ref nSrcWidth, ref nSrcHeight);

            if (nSrcWidth == 0 || nSrcHeight == 0)
            {
                return;
            }

            //原始宽高
            float fSrcRatio = (float)nSrcWidth / (float)nSrcHeight;
            //改变前宽高
            float fRatio = (float)(rcOld.right - rcOld.left) / (float)(rcOld.bottom - rcOld.top);
            // If the rectangle before the edit is already off the source ratio by more than 0.001,
            // its own ratio is kept instead of the source ratio.
            if (Math.Abs(fSrcRatio - fRatio) > 0.001)
            {
                nSrcWidth = rcOld.right - rcOld.left;
                nSrcHeight = rcOld.bottom - rcOld.top;
                fSrcRatio = (float)nSrcWidth / (float)nSrcHeight;
            }

            //改变后宽高
            float fNewRatio = (float)(rcRect.right - rcRect.left) / (float)(rcRect.bottom - rcRect.top);

            // When the new rectangle is too wide, its height is changed: top for north corners,
            // bottom for south corners. Otherwise its width is changed: left for west corners,
            // right for east corners. Example: ratio 2, SE handle, rectangle 300 wide from top 0,
            // so bottom = floor(0 + 300 / 2) = 150.
            if (fNewRatio > fSrcRatio)
            {
                switch (nHandleType)
                {
                    case TypeOfHandle.N:
                    case TypeOfHandle.E:
                    case TypeOfHandle.S:
                        break;
                    case TypeOfHandle.NW:
                    case TypeOfHandle.NE:
                        rcRect.top = (int)Math.Floor(rcRect.bottom - (rcRect.right - rcRect.left) / fSrcRatio);
                        break;
                    case TypeOfHandle.SE:
                    case TypeOfHandle.SW:
                        rcRect.bottom = (int)Math.Floor(rcRect.top + (rcRect.right - rcRect.left) / fSrcRatio);
                        break;
                }
            }
            else
            {
                switch (nHandleType)
                {
                    case TypeOfHandle.N:
                    case TypeOfHandle.E:
                    case TypeOfHandle.S:
                        break;
                    case TypeOfHandle.NW:
                    case TypeOfHandle.SW:
                        rcRect.left = (int)Math.Floor(rcRect.right - (rcRect.bottom - rcRect.top) * fSrcRatio);
                        break;
                    case TypeOfHandle.NE:
                    case TypeOfHandle.SE:
                        rcRect.right = (int)Math.Floor(rcRect.left + (rcRect.bottom - rcRect.top) * fSrcRatio);
                        break;
                }
            }
        }

        #endregion Note Snap

        #endregion
    }
}
