/*
 * Implements the layer editor's z-order commands, the note property dialog, the preview geometry
 * setters, the text-formatting setters and XML serialization of the notes. Each z-order and
 * formatting command works on the selected notes of both m_listNote and m_listThemeBK. Once it
 * decides to act, it runs in a fixed order: check an undo state in with m_curUndoMgr, change the
 * notes, Invalidate to repaint, then raise OnNoteAdjusting; the z-order commands raise
 * OnNoteZOrderChanged first. SetSizeInfo and SetPreviewOffset store the source-to-preview mapping
 * that OpenPropertyDialog uses to place its dialog. SaveNoteList and SaveNoteListBuff build one
 * objects document through the static DumpNoteToXml, which also has a theme-template mode that
 * rebases times and replaces media notes with placeholders from AppendGridObj.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Drawing.Drawing2D;

namespace DalvoTro
{
    internal partial class LayerWnd : UserControl
    {
        /// <summary>
        /// Menu handler that sends the selected notes back. Each list is reordered by
        /// SendSelectedNoteToBack on its own, so notes never move between the note list and the
        /// theme background list. The undo state is checked in and both events fire even when no
        /// note can move.
        /// </summary>
        public void SendToBackItem_Click(object sender, EventArgs e)
        {
            Global.WriteLog("Act: Edit Area object SendToBack");

            // The check-in comes before the reorder, so it runs while the notes still have their
            // old order.
            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            }

            SendSelectedNoteToBack(m_listNote);
            SendSelectedNoteToBack(m_listThemeBK);

            Invalidate();

            // Z-order listeners are notified before the general adjusting listeners.
            if (OnNoteZOrderChanged != null) OnNoteZOrderChanged(this, new EventArgs());
            if (OnNoteAdjusting != null) OnNoteAdjusting(this, new EventArgs());
        }

        /// <summary>
        /// Reports whether any selected note has an unselected note below it, that is, closer to
        /// index 0. If so, sending to the back would change the order.
        /// </summary>
        private bool CanSendToBack(List<CNoteObject> listNote)
        {
            // Counts the selected notes found so far in an unbroken run starting at index 0. It
            // equals the index that the next selected note would have if that run continued.
            int nCurNonSelectedIndex = 0;

            for (int i = nCurNonSelectedIndex; i < listNote.Count; i++)
            {
                if (listNote[i].m_bSelected)
                {
                    // A selected note beyond the packed run proves an unselected note lies below
                    // it. Trace for [sel, sel, unsel, sel]: indexes 0 and 1 raise the counter to
                    // 2, index 2 is skipped, and at index 3, 3 != 2 gives true.
                    if (i != nCurNonSelectedIndex) return true;

                    nCurNonSelectedIndex++;
                }
            }

            // Reached for an empty list, when nothing is selected, or when the k selected notes
            // already fill indexes 0 to k-1.
            return false;
        }

        /// <summary>
        /// True if either list has a selected note that can still move toward index 0, which is the
        /// same test the send-backward query uses.
        /// </summary>
        public bool CanSendToBack()
        {
            return (CanSendToBack(m_listNote) || CanSendToBack(m_listThemeBK));
        }

        /// <summary>
        /// Walks from the last index down. Each selected note that is not already in the run at the
        /// end of the list is passed to ObjListSwap together with its neighbour at i + 1. Because i
        /// is below the counter in that case, i + 1 never passes the last index. For [sel, sel,
        /// unsel], index 1 is paired with 2, then index 0 is paired with 1, so the selected pair is
        /// handled from the top down.
        /// </summary>
        private void BringSelectedNoteForward(List<CNoteObject> listNote)
        {
            // Marks the lowest index of the run of selected notes already at the end. It drops by
            // one for every selected note met, whether that note was moved or not.
            int nCurNonSelectedIndex = listNote.Count - 1;

            for (int i = nCurNonSelectedIndex; i >= 0; i--)
            {
                if (listNote[i].m_bSelected)
                {
                    // Selected notes that already sit in the unbroken run at the end are left
                    // where they are.
                    if (i != nCurNonSelectedIndex) ObjListSwap(i, i + 1, listNote);

                    nCurNonSelectedIndex--;
                }
            }
        }

        /// <summary>
        /// Menu handler that moves the selected notes one step toward the end of each list. It uses
        /// the same undo, repaint and event order as the send-to-back handler.
        /// </summary>
        public void BringForwardItem_Click(object sender, EventArgs e)
        {
            Global.WriteLog("Act: Edit Area object BringForwardItem");

            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            }

            BringSelectedNoteForward(m_listNote);
            BringSelectedNoteForward(m_listThemeBK);

            Invalidate();

            if (OnNoteZOrderChanged != null) OnNoteZOrderChanged(this, new EventArgs());
            if (OnNoteAdjusting != null) OnNoteAdjusting(this, new EventArgs());
        }

        /// <summary>
        /// The mirror of CanSendToBack: it scans from the end of the list for a selected note with
        /// an unselected note above it.
        /// </summary>
        private bool CanBringForward(List<CNoteObject> listNote)
        {
            int nCurNonSelectedIndex = listNote.Count - 1;

            for (int i = nCurNonSelectedIndex; i >= 0; i--)
            {
                if (listNote[i].m_bSelected)
                {
                    // Trace for [unsel, sel, sel]: the counter starts at 2; indexes 2 and 1 are
                    // selected and lower it to 0; index 0 is unselected, so the result is false.
                    // For [sel, unsel]: the counter is 1, index 1 is skipped, and at index 0, 0 !=
                    // 1 gives true.
                    if (i != nCurNonSelectedIndex) return true;

                    nCurNonSelectedIndex--;
                }
            }

            return false;
        }

        /// <summary>
        /// True if a selected note in either list can move toward the end.
        /// </summary>
        public bool CanBringForward()
        {
            return (CanBringForward(m_listNote) || CanBringForward(m_listThemeBK));
        }

        /// <summary>
        /// Walks upward from index 0. Each selected note outside the run at the start of the list
        /// is passed to ObjListSwap with its neighbour at i - 1. In that case i is greater than the
        /// counter, which is at least 0, so i - 1 is never negative.
        /// </summary>
        private void SendSelectedNoteBackward(List<CNoteObject> listNote)
        {
            int nCurNonSelectedIndex = 0;

            for (int i = nCurNonSelectedIndex; i < listNote.Count; i++)
            {
                if (listNote[i].m_bSelected)
                {
                    if (i != nCurNonSelectedIndex) ObjListSwap(i, i - 1, listNote);

                    nCurNonSelectedIndex++;
                }
            }
        }

        /// <summary>
        /// Menu handler that moves the selected notes one step toward index 0, with the same undo,
        /// repaint and event order as the other z-order handlers.
        /// </summary>
        public void SendBackwardItem_Click(object sender, EventArgs e)
        {
            Global.WriteLog("Act: Edit Area object SendBackward");

            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            }

            SendSelectedNoteBackward(m_listNote);
            SendSelectedNoteBackward(m_listThemeBK);

            Invalidate();

            if (OnNoteZOrderChanged != null) OnNoteZOrderChanged(this, new EventArgs());
            if (OnNoteAdjusting != null) OnNoteAdjusting(this, new EventArgs());
        }

        /// <summary>
        /// Uses the same test as CanSendToBack. A one-step backward move can change the order only
        /// when the selected notes are not already packed from index 0 upward.
        /// </summary>
        private bool CanSendBackward(List<CNoteObject> listNote)
        {
            int nCurNonSelectedIndex = 0;

            for (int i = nCurNonSelectedIndex; i < listNote.Count; i++)
            {
                if (listNote[i].m_bSelected)
                {
                    if (i != nCurNonSelectedIndex) return true;

                    nCurNonSelectedIndex++;
                }
            }

            return false;
        }

        public bool CanSendBackward()
        {
            return (CanSendBackward(m_listNote) || CanSendBackward(m_listThemeBK));
        }

        /// <summary>
        /// Context menu entry; it opens the dialog with its default tab value of -1.
        /// </summary>
        void ObjPropertyItem_Click(object sender, EventArgs e)
        {
            Global.WriteLog("Act: Edit Area open object Property");
            OpenPropertyDialog();
        }

        /// <summary>
        /// Opens FrmNoteProperty modally for m_curEditNote, placed beside the note on screen. It
        /// does nothing when there is no current edit note. nDefaultTab and m_nCurPos are passed to
        /// the dialog unchanged.
        /// </summary>
        public void OpenPropertyDialog(int nDefaultTab = -1)
        {
            if (m_curEditNote != null)
            {
                // Multi-selection is refused with a message before any undo state is checked in,
                // so no undo entry is created for it.
                if (IsMultiSel())
                {
                    MessageBox.Show(Lang.GetResource("NoteEditor", "notSupportMultiProperty", ""));
                    return;
                }

                // The undo state is taken before the modal dialog opens, so it comes before any
                // edit made in the dialog.
                if (m_curUndoMgr != null)
                {
                    m_curUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
                }

                Area m_curArea = default(Area);

                // Scale factors from source to preview coordinates; for example, a 1920-wide
                // source drawn 960 wide gives 0.5. The sizes are cast to float, so a zero source
                // size gives an infinite or NaN ratio instead of throwing. SetSizeInfo has to set
                // the sizes first.
                float fRatioWidth = (float)m_sizePreview.Width / (float)m_sizeSrc.Width;
                float fRatioHeight = (float)m_sizePreview.Height / (float)m_sizeSrc.Height;
                // ResizeRect is given the note rectangle, the two ratios and zero offsets. The
                // preview origin is added afterwards, so the area ends up in this control's client
                // coordinates, ready for PointToScreen.
                CNoteObject.ResizeRect(m_curEditNote.m_rcRect, ref m_curArea, 0, 0, fRatioWidth, fRatioHeight);
                m_curArea.left += m_ptPreview.X;
                m_curArea.right += m_ptPreview.X;
                m_curArea.top += m_ptPreview.Y;
                m_curArea.bottom += m_ptPreview.Y;

                FrmNoteProperty dlg = new FrmNoteProperty(this, m_curEditNote, m_nCurPos,nDefaultTab);

                // First choice: 10 pixels right of the note's right edge, level with the note's
                // top.
                Point ptLoc = this.PointToScreen(new Point(m_curArea.right + 10, m_curArea.top));

                // Uses the monitor that holds this control, so the checks below work on
                // multi-monitor setups.
                Screen screen = Screen.FromHandle(this.Handle);

                // If the dialog would run past the monitor's right bound, it is placed 10 pixels
                // left of the note instead. For example, with the right bound at 1920, a dialog
                // width of 400 and a preferred X of 1600, 1600 + 400 > 1920, so it moves to the
                // left side.
                if (ptLoc.X + dlg.Size.Width > screen.Bounds.Right)
                {
                    ptLoc = this.PointToScreen(new Point(m_curArea.left - dlg.Size.Width - 10, m_curArea.top));
                }

                // The bottom check uses the working area, which leaves out taskbars. It raises the
                // dialog so its bottom meets that edge.
                if (ptLoc.Y + dlg.Size.Height > screen.WorkingArea.Bottom)
                {
                    Rectangle rcWorkSpace = screen.WorkingArea;
                    ptLoc.Y = rcWorkSpace.Bottom - dlg.Size.Height;
                }

                // After moving to the left side, a note near the monitor's left edge can give a
                // negative offset, so X is clamped to the left bound.
                if (ptLoc.X < screen.Bounds.Left)
                    ptLoc.X = screen.Bounds.Left;

                dlg.Location = ptLoc;
                // ShowDialog blocks until the dialog closes.
                dlg.ShowDialog();

                // The adjusting event fires after the dialog closes, however it was closed.
                if (OnNoteAdjusting != null) OnNoteAdjusting(this, new EventArgs());
            }
        }

        /// <summary>
        /// Stores three things: the source frame size, the preview's offset inside this control and
        /// the preview's drawn size. OpenPropertyDialog divides the preview size by the source
        /// size, so the source dimensions should be nonzero.
        /// </summary>
        public void SetSizeInfo(int nOffsetX, int nOffsetY, int nDstWidth, int nDstHeight, int nSrcWidth, int nSrcHeight)
        {
            m_sizeSrc.Width = nSrcWidth;
            m_sizeSrc.Height = nSrcHeight;

            m_ptPreview.X = nOffsetX;
            m_ptPreview.Y = nOffsetY;

            m_sizePreview.Width = nDstWidth;
            m_sizePreview.Height = nDstHeight;
        }

        /// <summary>
        /// Moves only the preview origin. Both sizes, and so the scale ratios, stay the same.
        /// </summary>
        public void SetPreviewOffset(int nOffsetX, int nOffsetY)
        {
            m_ptPreview.X = nOffsetX;
            m_ptPreview.Y = nOffsetY;
        }

        /// <summary>
        /// Stores the current, start and stop positions; m_nCurPos is the position given to
        /// FrmNoteProperty. The method is virtual, so derived controls can override it.
        /// </summary>
        public virtual void SetCurPos(int nCurPos, int nStartPos, int nStopPos)
        {
            m_nCurPos = nCurPos;
            m_nStartPos = nStartPos;
            m_nStopPos = nStopPos;
        }

        /// <summary>
        /// Sets the family on the m_ntNoteText of every selected CNoteShape. Unselected notes and
        /// notes of other types are skipped.
        /// </summary>
        private void SetNoteFontFamily(List<CNoteObject> listNote, FontFamily fontFamily)
        {
            foreach (CNoteObject note in listNote)
            {
                if (note.m_bSelected)
                {
                    if (note is CNoteShape)
                    {
                        CNoteShape note_shape = (CNoteShape)note;

                        note_shape.m_ntNoteText.m_fontFamily = fontFamily;

                        // Text boxes also run FitTextArea after the change. The family, size, bold
                        // and italic setters do this; the underline, color and alignment setters
                        // do not.
                        if (note is CNoteTextBox)
                        {
                            CNoteTextBox note_text = (CNoteTextBox)note;
                            note_text.FitTextArea();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Public entry for the font family. It checks in undo, applies the family to both lists,
        /// repaints, notifies listeners and sets the static FrmMain.ProjectDirty. All of these
        /// steps run even when no note is selected.
        /// </summary>
        public void SetFontFamily(FontFamily fontFamily)
        {
            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            }

            SetNoteFontFamily(m_listNote, fontFamily);
            SetNoteFontFamily(m_listThemeBK, fontFamily);

            Invalidate();

            if (OnNoteAdjusting != null) OnNoteAdjusting(this, new EventArgs());
            // Setting the shared dirty flag marks the whole project as changed, not just this
            // layer.
            FrmMain.ProjectDirty = true;
        }

        /// <summary>
        /// The same selection and type filter as the family setter, applied to m_fFontSize.
        /// </summary>
        private void SetNoteFontSize(List<CNoteObject> listNote, float fFontSize)
        {
            foreach (CNoteObject note in listNote)
            {
                if (note.m_bSelected)
                {
                    if (note is CNoteShape)
                    {
                        CNoteShape note_shape = (CNoteShape)note;

                        note_shape.m_ntNoteText.m_fFontSize = fFontSize;

                        if (note is CNoteTextBox)
                        {
                            CNoteTextBox note_text = (CNoteTextBox)note;
                            note_text.FitTextArea();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, this first checks whether any selected shape's size differs
        /// from fFontSize. If none differs, it returns with no undo entry, repaint, event or dirty
        /// flag. For example, selected sizes 12 and 12 with a request of 12 return at once, while
        /// 12 and 14 go on. With no selected shapes it also returns. The check uses exact float
        /// inequality.
        /// </summary>
        public void SetFontSize(float fFontSize)
        {
            // Stays true only if every selected shape in both lists already has the requested
            // size.
            bool bNoChange = true;

            foreach (CNoteObject note in m_listNote)
            {
                if (note.m_bSelected)
                {
                    if (note is CNoteShape)
                    {
                        CNoteShape note_shape = (CNoteShape)note;

                        if (note_shape.m_ntNoteText.m_fFontSize != fFontSize)
                        {
                            bNoChange = false;
                            // break leaves only this list's loop. The second loop still runs, but
                            // it can only set the flag to false.
                            break;
                        }
                    }
                }
            }

            foreach (CNoteObject note in m_listThemeBK)
            {
                if (note.m_bSelected)
                {
                    if (note is CNoteShape)
                    {
                        CNoteShape note_shape = (CNoteShape)note;


                        if (note_shape.m_ntNoteText.m_fFontSize != fFontSize)
                        {
                            bNoChange = false;
                            break;
                        }
                    }
                }
            }

            // The undo check-in is reached only when at least one size will actually change.
            if (bNoChange) return;

            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            }

            SetNoteFontSize(m_listNote, fFontSize);
            SetNoteFontSize(m_listThemeBK, fFontSize);

            Invalidate();

            if (OnNoteAdjusting != null) OnNoteAdjusting(this, new EventArgs());
            FrmMain.ProjectDirty = true;
        }

        /// <summary>
        /// The same filter as the other setters, applied to m_bBold; text boxes are refitted
        /// afterwards.
        /// </summary>
        private void SetNoteBold(List<CNoteObject> listNote, bool bBold)
        {
            foreach (CNoteObject note in listNote)
            {
                if (note.m_bSelected)
                {
                    if (note is CNoteShape)
                    {
                        CNoteShape note_shape = (CNoteShape)note;

                        note_shape.m_ntNoteText.m_bBold = bBold;

                        if (note is CNoteTextBox)
                        {
                            CNoteTextBox note_text = (CNoteTextBox)note;
                            note_text.FitTextArea();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Public bold entry, with the same undo, repaint, event and dirty-flag order as
        /// SetFontFamily.
        /// </summary>
        public void SetBold(bool bBold)
        {
            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            }

            SetNoteBold(m_listNote, bBold);
            SetNoteBold(m_listThemeBK, bBold);

            Invalidate();

            if (OnNoteAdjusting != null) OnNoteAdjusting(this, new EventArgs());
            FrmMain.ProjectDirty = true;
        }

        /// <summary>
        /// The same filter, applied to m_bItalic, with a refit for text boxes.
        /// </summary>
        private void SetNoteItalic(List<CNoteObject> listNote, bool bItalic)
        {
            foreach (CNoteObject note in listNote)
            {
                if (note.m_bSelected)
                {
                    if (note is CNoteShape)
                    {
                        CNoteShape note_shape = (CNoteShape)note;

                        note_shape.m_ntNoteText.m_bItalic = bItalic;

                        if (note is CNoteTextBox)
                        {
                            CNoteTextBox note_text = (CNoteTextBox)note;
                            note_text.FitTextArea();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Public italic entry, following the SetFontFamily order.
        /// </summary>
        public void SetItalic(bool bItalic)
        {
            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            }

            SetNoteItalic(m_listNote, bItalic);
            SetNoteItalic(m_listThemeBK, bItalic);

            Invalidate();

            if (OnNoteAdjusting != null) OnNoteAdjusting(this, new EventArgs());
            FrmMain.ProjectDirty = true;
        }

        /// <summary>
        /// Sets m_bUnderline on selected shapes without calling FitTextArea.
        /// </summary>
        private void SetNoteUnderline(List<CNoteObject> listNote, bool bUnderline)
        {
            foreach (CNoteObject note in listNote)
            {
                if (note.m_bSelected)
                {
                    if (note is CNoteShape)
                    {
                        CNoteShape note_shape = (CNoteShape)note;

                        note_shape.m_ntNoteText.m_bUnderline = bUnderline;
                    }
                }
            }
        }

        /// <summary>
        /// Public underline entry, following the SetFontFamily order.
        /// </summary>
        public void SetUnderline(bool bUnderline)
        {
            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            }

            SetNoteUnderline(m_listNote, bUnderline);
            SetNoteUnderline(m_listThemeBK, bUnderline);

            Invalidate();

            if (OnNoteAdjusting != null) OnNoteAdjusting(this, new EventArgs());
            FrmMain.ProjectDirty = true;
        }

        /// <summary>
        /// Sets the text color of selected shapes; there is no refit, since only the color changes.
        /// </summary>
        private void SetNoteTextColor(List<CNoteObject> listNote, Color clrText)
        {
            foreach (CNoteObject note in listNote)
            {
                if (note.m_bSelected)
                {
                    if (note is CNoteShape)
                    {
                        CNoteShape note_shape = (CNoteShape)note;

                        note_shape.m_ntNoteText.m_clrColor = clrText;
                    }
                }
            }
        }

        /// <summary>
        /// Public text color entry, following the SetFontFamily order.
        /// </summary>
        public void SetTextColor(Color clrText)
        {
            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            }

            SetNoteTextColor(m_listNote, clrText);
            SetNoteTextColor(m_listThemeBK, clrText);

            Invalidate();

            if (OnNoteAdjusting != null) OnNoteAdjusting(this, new EventArgs());
            FrmMain.ProjectDirty = true;
        }

        /// <summary>
        /// Sets only the horizontal m_Alignment; the vertical m_LineAlignment is left as it is.
        /// </summary>
        private void SetNoteTextAlign(List<CNoteObject> listNote, StringAlignment Alignment)
        {
            foreach (CNoteObject note in listNote)
            {
                if (note.m_bSelected)
                {
                    if (note is CNoteShape)
                    {
                        CNoteShape note_shape = (CNoteShape)note;

                        note_shape.m_ntNoteText.m_Alignment = Alignment;
                    }
                }
            }
        }

        /// <summary>
        /// Public alignment entry, following the SetFontFamily order.
        /// </summary>
        public void SetTextAlign(StringAlignment Alignment)
        {
            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            }

            SetNoteTextAlign(m_listNote, Alignment);
            SetNoteTextAlign(m_listThemeBK, Alignment);

            Invalidate();

            if (OnNoteAdjusting != null) OnNoteAdjusting(this, new EventArgs());
            FrmMain.ProjectDirty = true;
        }

        /// <summary>
        /// Writes the theme background list first and then the note list under one objects root, so
        /// zOrder numbering carries on across both. For example, three theme objects get 0 to 2 and
        /// the first note gets 3. XmlDocument.Save replaces any existing file at strFileName.
        /// </summary>
        public void SaveNoteList(string strFileName)
        {
            //將編輯區塊內容寫出成 XML -- note.xml
            XmlDocument doc = new XmlDocument();

            // XmlDocument.Save writes the file in the encoding named by this declaration.
            XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(dec);

            XmlElement objects = doc.CreateElement("objects");
            // The root records Application.ProductVersion as ver.
            objects.SetAttribute("ver", Application.ProductVersion);
            doc.AppendChild(objects);

            // The theme background list goes first, so it gets the lower zOrder values.
            LayerWnd.DumpNoteToXml(doc, m_listThemeBK, objects);
            LayerWnd.DumpNoteToXml(doc, m_listNote, objects);

            doc.Save(strFileName);
        }

        //20150903 For CamMaker 3 之需求，將存檔時的XmlObject內容回傳
        public string SaveNoteListBuff()
        {
            //將編輯區塊內容寫出成 XML -- note.xml
            XmlDocument doc = new XmlDocument();

            // Builds the same document as SaveNoteList.
            XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(dec);

            XmlElement objects = doc.CreateElement("objects");
            objects.SetAttribute("ver", Application.ProductVersion);
            doc.AppendChild(objects);

            LayerWnd.DumpNoteToXml(doc, m_listThemeBK, objects);
            LayerWnd.DumpNoteToXml(doc, m_listNote, objects);

            // Returns the document as a string from OuterXml, declaration included, without
            // writing a file.
            return doc.OuterXml;
        }

        /// <summary>
        /// Appends one element per note to objects, in list order. bToAbsoluteImagePath puts the
        /// reference folder in front of image and video paths. bForSaveProject also writes video
        /// thumbnails to disk. A nSlideStartTimeForThemeSave of 0 or more turns on theme-template
        /// output, which rebases times, forces some flags and replaces every CNoteMultiPos with a
        /// placeholder. The default of -1 keeps each note's own values.
        /// </summary>
        public static void DumpNoteToXml(XmlDocument doc, List<CNoteObject> listNote, XmlElement objects, bool bToAbsoluteImagePath = false, bool bForSaveProject = false, int nSlideStartTimeForThemeSave = -1)
        {
            for (int i = 0; i < listNote.Count; i++)
            {
                CNoteObject note = listNote[i];

                // In theme mode, a CNoteMultiPos gives AppendGridObj only its rectangle and end
                // time. None of its own media data is written.
                if (nSlideStartTimeForThemeSave >= 0 && note is CNoteMultiPos)
                {
                    LayerWnd.AppendGridObj(doc, objects, nSlideStartTimeForThemeSave, note);
                    continue;
                }

                XmlElement ele = doc.CreateElement("object");
                // The type is written as the integer value of m_type.
                ele.SetAttribute("type", ((int)note.m_type).ToString());

                //20181009-根據[CamMaker 5] 表格、區塊、範圍 -> 加入模組 需求，正在儲存的類型為定義為主題範本(GridControl)
                if (nSlideStartTimeForThemeSave >= 0)
                {
                    // Theme mode makes times relative to the slide: start is always 0 and end is
                    // the note's end minus the slide start. For example, a slide start of 5000 and
                    // a note end of 12000 give an end of 7000. The note's own start time is not
                    // used here.
                    int nStartTimeInTheme = 0;
                    int nEndTimeInTheme = note.m_nEndTime - nSlideStartTimeForThemeSave;

                    ele.SetAttribute("start", nStartTimeInTheme.ToString());
                    ele.SetAttribute("end", nEndTimeInTheme.ToString());
                }
                else
                {
                    ele.SetAttribute("start", note.m_nStartTime.ToString());
                    ele.SetAttribute("end", note.m_nEndTime.ToString());
                }

                // zOrder is the number of children already under objects, read before this element
                // is appended. It therefore counts elements added by earlier calls with the same
                // root, including placeholders from AppendGridObj.
                ele.SetAttribute("zOrder", objects.ChildNodes.Count.ToString());

                ele.SetAttribute("left", note.m_rcRect.left.ToString());
                ele.SetAttribute("top", note.m_rcRect.top.ToString());
                // Width and height are derived as right minus left and bottom minus top. Readers
                // must add them back to get the far edges.
                ele.SetAttribute("width", (note.m_rcRect.right - note.m_rcRect.left).ToString());
                ele.SetAttribute("height", (note.m_rcRect.bottom - note.m_rcRect.top).ToString());

                ele.SetAttribute("startani", ((int)note.m_StartAni).ToString());
                ele.SetAttribute("endani", ((int)note.m_EndAni).ToString());
                ele.SetAttribute("startanidur", note.m_nStartAniDuration.ToString());
                ele.SetAttribute("endanidur", note.m_nEndAniDuration.ToString());
                ele.SetAttribute("startanioption", note.m_nStartAniOption.ToString());
                ele.SetAttribute("endanioption", note.m_nEndAniOption.ToString());

                //20181009-根據[CamMaker 5] 表格、區塊、範圍 -> 加入模組 需求，於此判斷如果正在存為「主題範本」為True，其中Occupany區塊會強制寫成False-功能上直接忽略Block即可
                string strPbjectThemeBK = note.m_bThemeBK.ToString();
                // In theme mode, every note except text boxes and grids is written as theme
                // background. The literal "True" matches bool.ToString, which gives "True" or
                // "False".
                if (nSlideStartTimeForThemeSave >= 0 && !(note is CNoteTextBox) && !(note is CNoteGrid))
                {
                    strPbjectThemeBK = "True";
                }
                ele.SetAttribute("themeBK", strPbjectThemeBK);

                // layout is written here for every note. The text-box branch below can overwrite
                // it, because SetAttribute replaces the value of an existing attribute.
                ele.SetAttribute("layout", note.m_bLayoutObj.ToString());

                if (note is CNoteShape)
                {
                    CNoteShape note_shape = (CNoteShape)note;

                    // border is written only for a positive width, in the form "<width>px <dash
                    // type name> 0x<hex>". The hex comes from the signed ToArgb value without zero
                    // padding: ToArgb -65536 prints FFFF0000, while an ARGB value of 255 prints
                    // only FF.
                    if (note_shape.m_nBorderWidth > 0)
                    {
                        int nColor = note_shape.m_clrBorderColor.ToArgb();
                        // The {0:X} format of a negative int gives its 32-bit two's-complement
                        // hex, so alpha values of 128 or more still print as eight digits.
                        string strColor = string.Format("{0:X}", nColor);
                        ele.SetAttribute("border", note_shape.m_nBorderWidth.ToString() + "px " + note_shape.m_BorderDashType.ToString() + " 0x" + strColor);
                    }

                    // background is written only when the shape fills its background. Readers
                    // treat a missing attribute as no fill.
                    if (note_shape.m_bFillBackground)
                    {
                        int nColor = note_shape.m_clrBKColor.ToArgb();
                        string strColor = string.Format("{0:X}", nColor);
                        ele.SetAttribute("background", "0x" + strColor);
                    }

                    // The gradient settings are written for every shape, with or without a fill.
                    ele.SetAttribute("gradienttype", ((int)note_shape.m_gtGradientType).ToString());
                    ele.SetAttribute("gradientdirection", note_shape.m_nGradientDirection.ToString());

                    int nGredientColor = note_shape.m_clrGradientEnd.ToArgb();
                    string strGrendienColor = string.Format("{0:X}", nGredientColor);
                    ele.SetAttribute("gradientendcolor", "0x" + strGrendienColor);


                    // The subtype checks are separate ifs, not else-if. A note that matches more
                    // than one type writes each set, and for a name written twice, such as
                    // calloutptx, the later value is kept.
                    if (note is CNoteRoundedRect)
                    {
                        ele.SetAttribute("radius", ((CNoteRoundedRect)note).m_nRadius.ToString());
                    }

                    if (note is CNoteEllipseCallout)
                    {
                        CNoteEllipseCallout noteEllipseCallout = (CNoteEllipseCallout)note;

                        ele.SetAttribute("calloutptx", noteEllipseCallout.m_fCallOutX.ToString());
                        ele.SetAttribute("calloutpty", noteEllipseCallout.m_fCallOutY.ToString());
                        ele.SetAttribute("startangle", noteEllipseCallout.m_fStartAngle.ToString());
                        ele.SetAttribute("sweepangle", noteEllipseCallout.m_fSweepAngle.ToString());
                    }

                    if (note is CNoteRectCallout)
                    {
                        CNoteRectCallout noteRectCallout = (CNoteRectCallout)note;

                        ele.SetAttribute("calloutptx", noteRectCallout.m_Callout.m_fX.ToString());
                        ele.SetAttribute("calloutpty", noteRectCallout.m_Callout.m_fY.ToString());
                        ele.SetAttribute("calloutstartx", noteRectCallout.m_Callout.m_fStartX.ToString());
                        ele.SetAttribute("calloutstarty", noteRectCallout.m_Callout.m_fStartY.ToString());
                        ele.SetAttribute("calloutopenoffset", noteRectCallout.m_Callout.m_fOpenOffset.ToString());
                    }

                    if (note is CNoteRoundedRectCallout)
                    {
                        CNoteRoundedRectCallout noteRoundedRectCallout = (CNoteRoundedRectCallout)note;

                        ele.SetAttribute("calloutptx", noteRoundedRectCallout.m_Callout.m_fX.ToString());
                        ele.SetAttribute("calloutpty", noteRoundedRectCallout.m_Callout.m_fY.ToString());
                        ele.SetAttribute("calloutstartx", noteRoundedRectCallout.m_Callout.m_fStartX.ToString());
                        ele.SetAttribute("calloutstarty", noteRoundedRectCallout.m_Callout.m_fStartY.ToString());
                        ele.SetAttribute("calloutopenoffset", noteRoundedRectCallout.m_Callout.m_fOpenOffset.ToString());
                    }

                    if (note is CNoteGrid)
                    {
                        CNoteGrid noteGrid = (CNoteGrid)note;
                        ele.SetAttribute("FitMethod", ((int)noteGrid.m_gfmFitMethod).ToString());
                        ele.SetAttribute("Max1bi1", noteGrid.m_bMax1bi1.ToString());
                    }

                    if (note is CNoteTriangle)
                    {
                        CNoteTriangle noteTriangle = (CNoteTriangle)note;

                        ele.SetAttribute("vertex", noteTriangle.m_fVertexXOffset.ToString());
                    }

                    //20181018-根據[CamMaker 5] 表格、區塊、範圍 -> 加入模組 需求，正在儲存的類型為定義為主題範本(TextBox)
                    if (note is CNoteTextBox)
                    {
                        // Text boxes rewrite layout: it is forced to "True" in theme mode, and
                        // otherwise set to the same m_bLayoutObj value written above.
                        CNoteTextBox noteGrid = (CNoteTextBox)note;
                        string strBlockThemeBK = noteGrid.m_bLayoutObj.ToString();
                        if (nSlideStartTimeForThemeSave >= 0)
                        {
                            strBlockThemeBK = "True";
                        }
                        ele.SetAttribute("layout", strBlockThemeBK);
                    }

                    // The textarea child holds the text and its formatting for every shape type.
                    XmlElement textarea = doc.CreateElement("textarea");

                    CNoteText noteText = note_shape.m_ntNoteText;

                    // GetName(0) gives the family name for the neutral language.
                    textarea.SetAttribute("font", noteText.m_fontFamily.GetName(0));
                    textarea.SetAttribute("underline", noteText.m_bUnderline.ToString());
                    textarea.SetAttribute("italic", noteText.m_bItalic.ToString());
                    textarea.SetAttribute("bold", noteText.m_bBold.ToString());
                    // Float values use the default ToString, which follows the current culture, so
                    // the reader has to parse them under matching rules.
                    textarea.SetAttribute("size", noteText.m_fFontSize.ToString());
                    {
                        int nColor = noteText.m_clrColor.ToArgb();
                        string strColor = string.Format("{0:X}", nColor);
                        textarea.SetAttribute("color", "0x" + strColor);
                    }
                    textarea.SetAttribute("text", noteText.m_strText);
                    {
                        // Padding is written in (top,right,bottom,left) order, for example
                        // "(2,4,2,4)". A reader must split it in that same order.
                        string strPadding = string.Format("({0},{1},{2},{3})", noteText.m_rcPadding.top, noteText.m_rcPadding.right, noteText.m_rcPadding.bottom, noteText.m_rcPadding.left);
                        textarea.SetAttribute("padding", strPadding);
                    }

                    // Near maps to left and Center to center. Any other value, which means Far,
                    // maps to right.
                    if (noteText.m_Alignment == StringAlignment.Near)
                    {
                        textarea.SetAttribute("align", "left");
                    }
                    else if (noteText.m_Alignment == StringAlignment.Center)
                    {
                        textarea.SetAttribute("align", "center");
                    }
                    else
                    {
                        textarea.SetAttribute("align", "right");
                    }

                    // Vertical alignment reuses the same three words, so an alignV of "left" means
                    // Near and "right" means Far.
                    if (noteText.m_LineAlignment == StringAlignment.Near)
                    {
                        textarea.SetAttribute("alignV", "left");
                    }
                    else if (noteText.m_LineAlignment == StringAlignment.Center)
                    {
                        textarea.SetAttribute("alignV", "center");
                    }
                    else
                    {
                        textarea.SetAttribute("alignV", "right");
                    }

                    ele.AppendChild(textarea);
                }
                else if (note is CNoteLine)
                {
                    // Lines and curves store pen settings instead of the shape fill and text
                    // fields. The else-if chain means a note that matches CNoteShape never reaches
                    // this branch.
                    CNoteLine note_line = (CNoteLine)note;

                    int nColor = note_line.m_clrPenColor.ToArgb();
                    string strColor = string.Format("{0:X}", nColor);
                    ele.SetAttribute("color", "0x" + strColor);
                    ele.SetAttribute("penWidth", note_line.m_nPenWidth.ToString());
                    ele.SetAttribute("penDashType", ((int)note_line.m_nDashType).ToString());
                    ele.SetAttribute("startpoint", ((int)note_line.m_penStartCap).ToString());
                    ele.SetAttribute("endpoint", ((int)note_line.m_penEndCap).ToString());
                    ele.SetAttribute("IsArrow", note_line.m_bArrow.ToString());

                    if (note is CNoteBezier)
                    {
                        CNoteBezier noteBezier = (CNoteBezier)note;

                        ele.SetAttribute("RelatedWidth", noteBezier.m_nRelatedWidth.ToString());
                        ele.SetAttribute("RelatedHeight", noteBezier.m_nRelatedHeight.ToString());

                        // Each Bezier point becomes a posinfo child, written in list order.
                        // RelatedWidth and RelatedHeight are written next to the points.
                        foreach (Point pt in noteBezier.m_listBezierPoint)
                        {
                            XmlElement tempElement = doc.CreateElement("posinfo");

                            tempElement.SetAttribute("XPos", pt.X.ToString());
                            tempElement.SetAttribute("YPos", pt.Y.ToString());

                            ele.AppendChild(tempElement);
                        }
                    }
                }
                else if (note is CNoteImage)
                {
                    CNoteImage note_image = (CNoteImage)note;

                    // By default the stored path is written as it is. With bToAbsoluteImagePath,
                    // it is joined to m_strReferencePath with a backslash, so a reference of proj
                    // and a file of img\a.png give proj\img\a.png.
                    if (!bToAbsoluteImagePath)
                        ele.SetAttribute("file", note_image.m_strFilePath);
                    else
                        ele.SetAttribute("file", note_image.m_strReferencePath + @"\" + note_image.m_strFilePath);

                    // The image's alpha and optional border follow; the border uses the same
                    // format and hex rules as shapes.
                    ele.SetAttribute("imagealpha", note_image.m_nAlpha.ToString());
                    if (note_image.m_nBorderWidth > 0)
                    {
                        int nColor = note_image.m_clrBorderColor.ToArgb();
                        string strColor = string.Format("{0:X}", nColor);
                        ele.SetAttribute("border", note_image.m_nBorderWidth.ToString() + "px " + note_image.m_BorderDashType.ToString() + " 0x" + strColor);
                    }

                    // Chroma key settings are written by DumpChromaKeyInfo, together with the
                    // color space type.
                    LayerWnd.DumpChromaKeyInfo(doc, ele, note_image.m_arrayChromaKeyInfo, note_image.m_nChromaKeyColorSpaceType);
                }
                else if (note is CNoteMosaic)
                {
                    CNoteMosaic note_mosaic = (CNoteMosaic)note;

                    // A mosaic stores only its block width, besides the common attributes.
                    ele.SetAttribute("blockwidth", note_mosaic.BlockWidth.ToString());
                }
                else if (note is CNoteMultiPos)  //For影片及動畫物件
                {
                    CNoteMultiPos note_multi_pos = (CNoteMultiPos)note;

                    // Every multi-position note writes chroma key data, video or not.
                    LayerWnd.DumpChromaKeyInfo(doc, ele, note_multi_pos.m_arrayChromaKeyInfo, note_multi_pos.m_nChromaKeyColorSpaceType);

                    // Only videos write a file path, source metadata and a thumbnail. The common
                    // multi-position fields below apply to all such notes.
                    if (note is CNoteVideo) //For影片物件
                    {
                        CNoteVideo note_video = (CNoteVideo)note;

                        if (!bToAbsoluteImagePath)
                            ele.SetAttribute("file", note_video.m_strFilePath);
                        else
                            ele.SetAttribute("file", note_video.m_strReferencePath + @"\" + note_video.m_strFilePath);

                        //記錄影片縮圖
                        if (bForSaveProject)
                        {
                            if ((note_video.m_bmpThumbnail != null))
                            {
                                // The path is built with backslashes and then converted to the
                                // platform separator before saving.
                                string strThumbnailPath = note_video.m_strReferencePath + "\\" + "thumbnails" + "\\" + Path.GetFileNameWithoutExtension(note_video.m_strFilePath) + ".jpg";
                                note_video.m_bmpThumbnail.Save(strThumbnailPath.Replace('\\', Path.DirectorySeparatorChar), System.Drawing.Imaging.ImageFormat.Jpeg);
                            }
                        }

                        //記錄影片原始資訊
                        ele.SetAttribute("srcWidth", note_video.m_nVideoWidth.ToString());
                        // The video's source width, height, duration, start position and audio
                        // flag are kept, so the note can be rebuilt without probing the file.
                        ele.SetAttribute("srcHeight", note_video.m_nVideoHeight.ToString());
                        ele.SetAttribute("srcDuration", note_video.m_nVideoDuration.ToString());
                        ele.SetAttribute("srcStarPos", note_video.m_nVideoStartPos.ToString());
                        ele.SetAttribute("useSrcAudio", note_video.m_bUseAudio.ToString());
                    }

                    // Note-wide status, Y rotation, audio volume and head offset. Each keyframe
                    // below repeats status and rotation for its own time.
                    ele.SetAttribute("status", ((int)note_multi_pos.m_nStatus).ToString());
                    ele.SetAttribute("YRotate", note_multi_pos.m_f3DRotateDegree.ToString());
                    ele.SetAttribute("AudioVolume", note_multi_pos.m_fAudioVolume.ToString());
                    ele.SetAttribute("SrcHeadOffset", note_multi_pos.m_nSrcHeadOffset.ToString());

                    if (note_multi_pos.m_nBorderWidth > 0)
                    {
                        int nColor = note_multi_pos.m_clrBorderColor.ToArgb();
                        string strColor = string.Format("{0:X}", nColor);
                        ele.SetAttribute("border", note_multi_pos.m_nBorderWidth.ToString() + "px " + note_multi_pos.m_BorderDashType.ToString() + " 0x" + strColor);
                    }

                    // Each keyframe in m_listPosInfo becomes a posinfo child. It holds the full
                    // rectangle as right and bottom (not width and height), plus the time, status,
                    // rotation and transition settings.
                    foreach (PositionInfo posInfo in note_multi_pos.m_listPosInfo)
                    {
                        XmlElement posinfo = doc.CreateElement("posinfo");

                        posinfo.SetAttribute("left", posInfo.m_rcRect.left.ToString());
                        posinfo.SetAttribute("top", posInfo.m_rcRect.top.ToString());
                        posinfo.SetAttribute("right", posInfo.m_rcRect.right.ToString());
                        posinfo.SetAttribute("bottom", posInfo.m_rcRect.bottom.ToString());
                        posinfo.SetAttribute("time", posInfo.m_nTime.ToString());
                        posinfo.SetAttribute("status", ((int)posInfo.m_nStatus).ToString());
                        posinfo.SetAttribute("YRotate", posInfo.m_f3DRotateDegree.ToString());
                        posinfo.SetAttribute("PrevEndAni", ((int)posInfo.m_PrevEndAni).ToString());
                        posinfo.SetAttribute("StartAni", ((int)posInfo.m_StartAni).ToString());
                        posinfo.SetAttribute("PrevEndAniDuration", posInfo.m_nPrevEndAniDuration.ToString());
                        posinfo.SetAttribute("StartAniDuration", posInfo.m_nStartAniDuration.ToString());
                        posinfo.SetAttribute("PrevEndAniOption", posInfo.m_nPrevEndAniOption.ToString());
                        posinfo.SetAttribute("StartAniOption", posInfo.m_nStartAniOption.ToString());
                        ele.AppendChild(posinfo);
                    }
                }

                // The element is appended only after all its attributes are set; zOrder was
                // already read from the count before this append.
                objects.AppendChild(ele);
            }
        }

        /// <summary>
        /// Writes a fixed placeholder object in place of a media note during theme saving. Only the
        /// position, size and end time come from obj. The type, animations, theme flag, border,
        /// gradient, fit method and a textarea with set font settings and prompt text are all
        /// constants.
        /// </summary>
        static void AppendGridObj(XmlDocument doc, XmlElement objects, int nSlideStartTimeForThemeSave, CNoteObject obj)
        {
            XmlElement ele = doc.CreateElement("object");
            ele.SetAttribute("type", "14");

            // Times follow the same theme rebasing as DumpNoteToXml: start is 0 and end is the
            // note's end minus the slide start.
            int nStartTimeInTheme = 0;
            int nEndTimeInTheme = obj.m_nEndTime - nSlideStartTimeForThemeSave;

            ele.SetAttribute("start", nStartTimeInTheme.ToString());
            ele.SetAttribute("end", nEndTimeInTheme.ToString());
                
            // zOrder uses the same child-count rule, so the placeholder keeps the slot of the note
            // it replaces.
            ele.SetAttribute("zOrder", objects.ChildNodes.Count.ToString());

            ele.SetAttribute("left", obj.m_rcRect.left.ToString());
            ele.SetAttribute("top", obj.m_rcRect.top.ToString());
            ele.SetAttribute("width", (obj.m_rcRect.right - obj.m_rcRect.left).ToString());
            ele.SetAttribute("height", (obj.m_rcRect.bottom - obj.m_rcRect.top).ToString());

            // The animation types, 500 durations and zero options are constants, not values copied
            // from obj.
            ele.SetAttribute("startani", "1");
            ele.SetAttribute("endani", "1");
            ele.SetAttribute("startanidur", "500");
            ele.SetAttribute("endanidur", "500");
            ele.SetAttribute("startanioption", "0");
            ele.SetAttribute("endanioption", "0");

            // The placeholder is always written as not theme background, unlike the other non-text
            // notes in theme mode.
            ele.SetAttribute("themeBK", "False");
            ele.SetAttribute("border", "2px Dash 0xFFFFFFFF");
            ele.SetAttribute("gradienttype", "0");
            ele.SetAttribute("gradientdirection", "0");
            ele.SetAttribute("gradientendcolor", "0");
            ele.SetAttribute("FitMethod", "0");

            // The textarea uses the same attribute names and formats that DumpNoteToXml writes for
            // shapes.
            XmlElement textarea = doc.CreateElement("textarea");

            textarea.SetAttribute("font", "Arial");
            textarea.SetAttribute("underline", "False");
            textarea.SetAttribute("italic", "False");
            textarea.SetAttribute("bold", "False");
            textarea.SetAttribute("size", "28");
            textarea.SetAttribute("color", "0xFFFF0000");
            // The prompt text shown inside the placeholder is a fixed string and is not translated
            // through Lang.
            textarea.SetAttribute("text", "請將圖片或影片拖曳至此");

            textarea.SetAttribute("padding", "(0,0,0,0)");
            textarea.SetAttribute("align", "center");
            textarea.SetAttribute("alignV", "center");

            ele.AppendChild(textarea);

            objects.AppendChild(ele);
        }    
    }
}
