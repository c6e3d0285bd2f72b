/*
 * Handles the layer window's menu commands and its mouse-down selection for note objects drawn
 * over a slide. Notes live in m_listNote and, while the media form edits a theme, also in
 * m_listThemeBK. m_curEditNote is the note the menu commands act on, and most commands check in
 * undo state through m_curUndoMgr before they change anything. Paste, AddImage and AddText create
 * notes at m_nCurPos, clip their end to m_nStopPos and put them in the list that the form mode
 * selects. After a change, handlers repaint with Invalidate and raise OnCurNoteChanged,
 * OnNoteModified, TeacherStatusChanged or CurNotePropertyChanged to notify listeners.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Diagnostics;

namespace DalvoTro
{
    internal partial class LayerWnd : System.Windows.Forms.UserControl
    {
        //===================================================================
        // Object Handling Event
        //===================================================================
        private void RemoveNoteItem_Click(object sender, System.EventArgs e)
        {
            // While a text note is being edited, Delete goes to the text editor so that it removes
            // text rather than the note. Otherwise undo is checked in first, so that the removal
            // done by RemoveCurNote can be undone.
            if( m_TextEditor.IsEditing() )
            {
                m_TextEditor.HandleKeyDown(Keys.Delete);
                Invalidate();
            }
            else
            {
                if( m_curUndoMgr != null )
                    m_curUndoMgr.CheckInUndo(1, null);

                RemoveCurNote(false);
            }
        }

        // 2013/02/03 或 DalvoTro/Camtasia 貼上時判斷相同位置的物件
        private bool RectEqualToNote(Area rcRect)
        {
            // A note matches when it is visible at m_nCurPos (start inclusive, end exclusive) and
            // its position at that time, from GetObjPosition, equals rcRect exactly. PasteNote
            // uses this to step pasted copies off notes that sit at the same place.
            foreach (CNoteObject note in m_listNote)
            {
                if (note.m_nStartTime <= m_nCurPos && m_nCurPos < note.m_nEndTime && rcRect.Equals(note.GetObjPosition(m_nCurPos)))
                    return true;
            }

            // Theme background notes take part only while a theme is edited.
            if (FrmMedia.m_FormType == TypeOfMediaForm.EditTheme)
            {
                foreach (CNoteObject note in m_listThemeBK)
                {
                    if (note.m_nStartTime <= m_nCurPos && m_nCurPos < note.m_nEndTime && rcRect.Equals(note.GetObjPosition(m_nCurPos)))
                        return true;
                }
            }

            return false;
        }

        //貼上
        public void PasteNote()
        {
            // Undo is checked in before the clipboard is inspected, so the whole paste, from
            // whichever source, is one undo step.
            if (m_curUndoMgr != null)
                m_curUndoMgr.CheckInUndo(1, null);

            // Sources are tried in this order: plain or Unicode text, then an image, then a file
            // drop list, and last the custom note-list format together with the internal copy
            // list.
            if (!Clipboard.ContainsText(TextDataFormat.Text) && !Clipboard.ContainsText(TextDataFormat.UnicodeText))
            {
                if (Clipboard.ContainsImage())
                {
                    System.Drawing.Image image = Clipboard.GetImage();
                    if (image is System.Drawing.Bitmap)
                    {
                        // AddImage saves and then disposes the bitmap it receives, so it is handed
                        // a clone rather than the clipboard image itself.
                        Bitmap bmp = (Bitmap)image.Clone();

                        // The rect starts at the origin at the image's own size; AddImage pulls it
                        // back inside the canvas if it is too large.
                        Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);

                        AddImage(bmp, rect);
                    }
                }
                else
                {
                    // PPT
                    if (Clipboard.ContainsFileDropList())
                    {
                        int nLeft, nTop;

                        //左下角會蓋到命令try，所以開始點改在0，0
                        nLeft = 0;
                        nTop = 0;

                        // Only the first image that loads clears the existing selection. Later
                        // images are added beside it, so that all pasted images end up selected
                        // together.
                        bool bUnSelectAll = true;

                        foreach (string filePath in Clipboard.GetFileDropList())
                        {
                            try
                            {
                                // A file that is not a loadable image throws here. The catch logs
                                // it and moves on to the next file without advancing the offset.
                                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(filePath);

                                Rectangle rect = new Rectangle(nLeft, nTop, bmp.Width, bmp.Height);

                                // Each loaded image is cascaded 20 pixels right and down: the
                                // first at (0,0), the second at (20,20), the third at (40,40).
                                nLeft += 20;
                                nTop += 20;

                                AddImage(bmp, rect, bUnSelectAll);

                                bUnSelectAll = false;
                            }
                            catch (Exception ee)
                            {
                                Global.WriteLog("Exception: Clipboard FileDropList paste: " + ee.Message);
                            }
                        }
                    }
                    else
                    {
                        // The custom format carries an XML string. XmlResolver is set to null so
                        // that external resources the XML refers to are not fetched while it
                        // loads.
                        if (Clipboard.ContainsData("DalvoTro_NoteList"))
                        {
                            object data = Clipboard.GetData("DalvoTro_NoteList");
                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.XmlResolver = null;
                            xmlDoc.LoadXml((string)data);

                            List<CNoteObject> listParsed = new List<CNoteObject>();
                            // Parsed notes are gathered in listParsed and then appended to
                            // m_listCopiedNote, so the paste loop below handles them together with
                            // notes already held there.
                            ParseXmlToNote(xmlDoc, m_listCopiedNote, listParsed, Global.strWorkingPath + ImgReferencePath, "", false);

                            foreach (CNoteObject note in listParsed)
                                m_listCopiedNote.Add(note);
                        }

                        // When neither the clipboard nor the internal list yields a note, nothing
                        // is added.
                        if (m_listCopiedNote.Count > 0)
                        {
                            UnSelectAll();

                            foreach (CNoteObject copiedNote in m_listCopiedNote)
                            {
                                // Each copy is duplicated, so m_listCopiedNote keeps its originals
                                // and can be pasted again.
                                CNoteObject newNote = copiedNote.Duplicate();

                                // Shift until no object at the same position
                                while (RectEqualToNote(newNote.m_rcRect))
                                {
                                    // The copy moves 20 pixels down-right until no visible note
                                    // has the same rect. Pasting (100,100,300,200) over its
                                    // original gives (120,120,320,220); a second paste finds
                                    // matches at both 100 and 120 and lands at (140,140,340,240).
                                    newNote.m_rcRect.left += 20;
                                    newNote.m_rcRect.top += 20;
                                    newNote.m_rcRect.right += 20;
                                    newNote.m_rcRect.bottom += 20;
                                }

                                if (newNote is CNoteImage)
                                {
                                    CNoteImage noteImage = (CNoteImage)newNote;
                                    // An image file outside the project's image folder is copied
                                    // into it under the first free name of image.png,
                                    // image(0).png, image(1).png and so on. The note then keeps
                                    // only the file name.
                                    if (Path.GetDirectoryName(noteImage.m_strFilePath) != Global.strWorkingPath + ImgReferencePath)
                                    {
                                        string strName = "image";
                                        string strFilePath = Global.strWorkingPath + m_strImgReferencePath + "\\" + strName + ".png";
                                        // The counter starts at 0 only after the plain name
                                        // image.png is taken, so the numbered names begin at
                                        // image(0).png.
                                        int i = 0;
                                        while (File.Exists(strFilePath))
                                        {
                                            strFilePath = Global.strWorkingPath + m_strImgReferencePath + "\\" + strName + "(" + i + ").png";
                                            i++;
                                        }

                                        File.Copy(noteImage.m_strFilePath, strFilePath);
                                        noteImage.m_strFilePath = Path.GetFileName(strFilePath);
                                    }
                                    else
                                    {
                                        // A file already in the folder keeps its file name only,
                                        // the same form AddImage stores.
                                        noteImage.m_strFilePath = Path.GetFileName(noteImage.m_strFilePath);
                                    }
                                }

                                // The copy starts at the current position and keeps the original
                                // duration, clipped at m_nStopPos. A note spanning 2000–5000
                                // pasted at 9000 with a stop of 10000 becomes 9000–10000.
                                newNote.m_nStartTime = m_nCurPos;
                                newNote.m_nEndTime = Math.Min(newNote.m_nStartTime + (copiedNote.m_nEndTime - copiedNote.m_nStartTime), m_nStopPos);

                                // In theme editing, the background flag decides the target list.
                                // Outside it, the flag is cleared so that a copied background note
                                // becomes an ordinary note.
                                if (FrmMedia.m_FormType == TypeOfMediaForm.EditTheme)
                                {
                                    if (newNote.m_bThemeBK)
                                        m_listThemeBK.Add(newNote);
                                    else
                                        m_listNote.Add(newNote);
                                }
                                else
                                {
                                    if (newNote.m_bThemeBK)
                                        newNote.m_bThemeBK = false;

                                    m_listNote.Add(newNote);
                                }

                                // Every pasted note is selected, and m_curEditNote ends on the
                                // last one pasted.
                                newNote.m_bSelected = true;
                                m_curEditNote = newNote;
                            }

                            Invalidate();

                            if (OnCurNoteChanged != null)
                                OnCurNoteChanged(this, new EventArgs());

                            if (OnNoteModified != null)
                                OnNoteModified(this, new EventArgs());
                        }
                    }
                }
            }
            else
            {
                string str = Clipboard.GetText();

                // A single selected shape takes the clipboard text in place of its own and opens
                // the text editor. In every other case a new text box is created.
                if (m_curEditNote is CNoteShape && !IsMultiSel())
                {
                    CNoteShape noteShape = (CNoteShape)m_curEditNote;

                    noteShape.m_ntNoteText.m_strText = str;

                    ShowTxtEdit(true);
                }
                else
                {
                    AddText(str);
                }
            }
        }

        void UpdateCurNote()
        {
            // Picks the first selected note, searching m_listNote first and then, only in theme
            // editing, m_listThemeBK. It leaves null when nothing is selected.
            m_curEditNote = null;

            foreach (CNoteObject note in m_listNote)
            {
                if (note.m_bSelected)
                {
                    m_curEditNote = note;

                    break;
                }
            }

            if (m_curEditNote == null && FrmMedia.m_FormType == TypeOfMediaForm.EditTheme)
            {
                foreach (CNoteObject note in m_listThemeBK)
                {
                    if (note.m_bSelected)
                    {
                        m_curEditNote = note;

                        break;
                    }
                }
            }
        }

        //===================================================================
        // Object Handling Event
        //===================================================================
        public void AddImage(Bitmap bmp, Rectangle rect, bool bUnSelectAll = true)
        {
            // Passing false lets a caller add several images to one selection, as the file-drop
            // paste does.
            if (bUnSelectAll)
                UnSelectAll();

            // Images are stored under the working path plus m_strImgReferencePath. The folder is
            // created if it is missing, before the save below.
            CNoteImage obj = new CNoteImage(Global.strWorkingPath + m_strImgReferencePath);
            obj.m_bSelected = true;
            obj.m_nStartTime = m_nCurPos;
            // New notes get DEFAULT_NOTE_DURATION from the current position, cut short at
            // m_nStopPos.
            obj.m_nEndTime = Math.Min(m_nCurPos + DEFAULT_NOTE_DURATION, m_nStopPos);
            if (!System.IO.Directory.Exists(obj.m_strReferencePath))
                System.IO.Directory.CreateDirectory(obj.m_strReferencePath);

            string strName = "image";
            // Finds the first free name, in the same image.png, image(0).png, … sequence that
            // PasteNote uses.
            string strFilePath = Global.strWorkingPath + m_strImgReferencePath + "\\" + strName + ".png";
            int i = 0;
            while (File.Exists(strFilePath))
            {
                strFilePath = Global.strWorkingPath + m_strImgReferencePath + "\\" + strName + "(" + i + ").png";
                i++;
            }

            // Backslashes in the built path are turned into the platform separator before saving.
            bmp.Save(strFilePath.Replace('\\', Path.DirectorySeparatorChar), System.Drawing.Imaging.ImageFormat.Png);
            // The note keeps its own copy because bmp is disposed just below. Callers must not use
            // bmp after this call.
            obj.m_bmpSrc = new System.Drawing.Bitmap(bmp);  // Copy bitmap
            // The saved crop starts out covering the whole image.
            obj.SetSavedCrop(0, 0, bmp.Width, bmp.Height);
            bmp.Dispose();
            obj.m_strFilePath = Path.GetFileName(strFilePath);

            // Adjust rect
            if (rect.Width >= m_sizeSrc.Width)
                rect.X = 0;
            else if (rect.Right > m_sizeSrc.Width)
                rect.X -= (rect.Right - m_sizeSrc.Width);

            // Both axes are clamped the same way against the canvas m_sizeSrc. A rect at least as
            // large as the canvas moves to 0 and keeps its size. One that runs past the far edge
            // shifts back to end on it: width 400 at X=700 on a 1000-wide canvas has Right 1100,
            // so X becomes 600.
            if (rect.Height >= m_sizeSrc.Height)
                rect.Y = 0;
            else if (rect.Bottom > m_sizeSrc.Height)
                rect.Y -= (rect.Bottom - m_sizeSrc.Height);

            // Area holds edges (left, top, right, bottom) rather than a size.
            obj.m_rcRect.left = rect.Left;
            obj.m_rcRect.top = rect.Top;
            obj.m_rcRect.right = rect.Right;
            obj.m_rcRect.bottom = rect.Bottom;

            m_curEditNote = obj;

            // In theme editing, new images become background notes with no start or end animation.
            if (FrmMedia.m_FormType == TypeOfMediaForm.EditTheme)
            {
                m_curEditNote.m_bThemeBK = true;
                m_curEditNote.m_StartAni = TypeOfNoteAni.NoEffect;
                m_curEditNote.m_EndAni = TypeOfNoteAni.NoEffect;
                m_listThemeBK.Add(m_curEditNote);
            }
            else
                m_listNote.Add(m_curEditNote);

            Invalidate();

            if (OnCurNoteChanged != null)
            {
                EventArgs e = new EventArgs();
                OnCurNoteChanged(this, e);
            }
        }

        public void AddText(string strText)
        {
            UnSelectAll();

            // The new text box is selected, starts at the current position and has its text
            // centred vertically.
            CNoteTextBox obj = new CNoteTextBox();
            obj.m_bSelected = true;
            obj.m_nStartTime = m_nCurPos;
            obj.m_nEndTime = Math.Min(m_nCurPos + DEFAULT_NOTE_DURATION, m_nStopPos);
            obj.m_ntNoteText.m_strText = strText;
            obj.m_ntNoteText.m_LineAlignment = StringAlignment.Center;

            // It spans the canvas width less a tenth on each side, and top and bottom both start
            // at mid-height. On 1280×720 that gives left 128, right 1152 and top = bottom = 360,
            // leaving the height to FitTextArea with m_bFitWidth set.
            obj.m_rcRect.left = m_sizeSrc.Width/10;
            obj.m_rcRect.right = m_sizeSrc.Width - m_sizeSrc.Width / 10;
            obj.m_rcRect.top = m_sizeSrc.Height / 2;
            obj.m_rcRect.bottom = m_sizeSrc.Height / 2;

            obj.m_bFitWidth = true;
            obj.FitTextArea();

            m_curEditNote = obj;

            // Theme editing gets the same background-note treatment as AddImage.
            if (FrmMedia.m_FormType == TypeOfMediaForm.EditTheme)
            {
                m_curEditNote.m_bThemeBK = true;
                m_curEditNote.m_StartAni = TypeOfNoteAni.NoEffect;
                m_curEditNote.m_EndAni = TypeOfNoteAni.NoEffect;
                m_listThemeBK.Add(m_curEditNote);
            }
            else
                m_listNote.Add(m_curEditNote);

            Invalidate();

            if (OnCurNoteChanged != null)
            {
                EventArgs e = new EventArgs();
                OnCurNoteChanged(this, e);
            }

            // The text editor opens on the new box right away.
            ShowTxtEdit(true);
        }

        //===================================================================
        // Note Object Handling Event
        //===================================================================
        private void TeacherVideoHideItem_Click(object sender, System.EventArgs e)
        {
            // The cast requires m_curEditNote to be a CNoteMultiPos. ModifyStatus records a Hide
            // state at the current position.
            Global.WriteLog("Act: Edit Area DalvoTro Hide TeacherVideo at " + m_nCurPos);

            if (m_curUndoMgr != null)
                m_curUndoMgr.CheckInUndo(1, null);

            ((CNoteMultiPos)m_curEditNote).ModifyStatus(PosStatus.Hide, m_nCurPos);

            Invalidate();
            if (TeacherStatusChanged != null)
                TeacherStatusChanged(this, new EventArgs());

            if (OnNoteModified != null)
                OnNoteModified(this, new EventArgs());

        }

        private void TeacherVideoShowItem_Click(object sender, System.EventArgs e)
        {
            // Same as the hide command, but records a Show state at the current position.
            Global.WriteLog("Act: Edit Area DalvoTro Show TeacherVideo at " + m_nCurPos);

            if (m_curUndoMgr != null)
                m_curUndoMgr.CheckInUndo(1, null);

            ((CNoteMultiPos)m_curEditNote).ModifyStatus(PosStatus.Show, m_nCurPos);

            Invalidate();
            if (TeacherStatusChanged != null)
                TeacherStatusChanged(this, new EventArgs());
            if (OnNoteModified != null)
                OnNoteModified(this, new EventArgs());
        }

        private void DeleteTeacherKeyframeItem_Click(object sender, System.EventArgs e)
        {
            // Removes the key frame at the current position, with the same CNoteMultiPos cast
            // requirement.
            Global.WriteLog("Act: Edit Area DalvoTro Delete Teacher Keyframe ??? at " + m_nCurPos);

            if (m_curUndoMgr != null)
                m_curUndoMgr.CheckInUndo(1, null);

            ((CNoteMultiPos)m_curEditNote).DeleteKeyFrame(m_nCurPos);

            // A CNoteFsPlayer also raises CurNotePropertyChanged after losing a key frame, as it
            // does in the reset and fit commands.
            if (m_curEditNote is CNoteFsPlayer)
            {
                if (CurNotePropertyChanged != null)
                    CurNotePropertyChanged(this, new EventArgs());
            }

            Invalidate();

            if (TeacherStatusChanged != null)
                TeacherStatusChanged(this, new EventArgs());
            if (OnNoteModified != null)
                OnNoteModified(this, new EventArgs());
        }

        private Area GetDefaultInsertedVideoPos(CNoteVideo noteVideo)
        {
            // The rect starts at the video's source size at the origin.
            int nSrcWidth = 0;
            int nSrcHeight = 0;
            noteVideo.GetSourceSize(ref nSrcWidth, ref nSrcHeight);

            Rectangle rcVideoPos = new Rectangle(0, 0, nSrcWidth, nSrcHeight);
            // It is centred only when the source is strictly smaller than the canvas in both
            // dimensions. Otherwise it stays at the origin at native size. A 640×360 source on a
            // 1280×720 canvas gives (320,180,960,540).
            if (m_sizeSrc.Width > rcVideoPos.Width && m_sizeSrc.Height > rcVideoPos.Height)
            {
                rcVideoPos.X = (m_sizeSrc.Width - rcVideoPos.Width) / 2;
                rcVideoPos.Y = (m_sizeSrc.Height - rcVideoPos.Height) / 2;
            }
            return new Area(rcVideoPos.Left, rcVideoPos.Top, rcVideoPos.Right, rcVideoPos.Bottom);
        }

        protected virtual void ExecuteResetVideoPosition()
        {
            // All recorded position entries are discarded, and then the base rect is reset
            // according to the note type. The first matching type test wins.
            if (m_curEditNote is CNoteMultiPos)
                ((CNoteMultiPos)m_curEditNote).m_listPosInfo.Clear();
            
            if (m_curEditNote is CNoteTeacher)
            {
                // Teacher notes go back to m_rcTeacherResetPos.
                m_curEditNote.m_rcRect = m_rcTeacherResetPos;
            }
            else if (m_curEditNote is CNoteFsPlayer)
            {
                // Full-screen player notes go back to m_rcFsDefaultPos and also raise
                // CurNotePropertyChanged.
                m_curEditNote.m_rcRect = m_rcFsDefaultPos;
                if (CurNotePropertyChanged != null)
                    CurNotePropertyChanged(this, new EventArgs());
            }
            else if (m_curEditNote is CNoteVideo)
            {
                // Other video notes are re-centred from their source size through
                // GetDefaultInsertedVideoPos.
                m_curEditNote.m_rcRect = GetDefaultInsertedVideoPos((CNoteVideo)m_curEditNote);
            }
        }

        private void ResetVideoPosition_Click(object sender, System.EventArgs e)
        {
            // Undo is checked in before the virtual reset runs, so an override is covered by the
            // same undo step.
            Global.WriteLog("Act: Edit Area DalvoTro Reset Teacher Position");
            if (m_curUndoMgr != null)
                m_curUndoMgr.CheckInUndo(1, null);

            ExecuteResetVideoPosition();

            Invalidate();

            if (TeacherStatusChanged != null)
                TeacherStatusChanged(this, new EventArgs());

            if (OnNoteModified != null)
                OnNoteModified(this, new EventArgs());
        }

        protected virtual void ExecuteObjectItem()
        {
            // The draw mode is switched, and a new full-screen player note is inserted at the head
            // of m_listNote and made current.
            m_DrawMode = NoteDrawMode.Draw_FsObject;

            CNoteFsPlayer note = new CNoteFsPlayer();

            note.m_FsSrcWidth = m_nFsSrcWidth;
            note.m_FsSrcHeight = m_nFsSrcHeight;
            m_listNote.Insert(0, note);

            m_curEditNote = note;
            m_curEditNote.m_bSelected = true;
            // It first spans the whole range from m_nStartPos to m_nStopPos, with the default
            // full-screen rect.
            m_curEditNote.m_nStartTime = m_nStartPos;
            m_curEditNote.m_nEndTime = m_nStopPos;
            m_curEditNote.m_rcRect = m_rcFsDefaultPos;

            // If a teacher note exists, the first one found supplies the player's timing and
            // source offsets, replacing the full-range default.
            foreach (CNoteObject item in m_listNote)
            {
                if (item is CNoteTeacher)
                {
                    CNoteTeacher noteTeacher = (CNoteTeacher)item;
                    note.m_nStartTime = noteTeacher.m_nStartTime;
                    note.m_nEndTime = noteTeacher.m_nEndTime;
                    note.m_nSrcHeadOffset = noteTeacher.m_nSrcHeadOffset;
                    note.m_nSrcBeginPos = noteTeacher.m_nSrcBeginPos;
                    note.m_nSrcEndPos = noteTeacher.m_nSrcEndPos;
                    break;
                }
            }

            if (CurNotePropertyChanged != null)
                CurNotePropertyChanged(this, new EventArgs());
        }

        private void VideoObjectItem_Click(object sender, System.EventArgs e)
        {
            // Undo is checked in before the virtual ExecuteObjectItem runs, so the inserted note
            // can be undone.
            Global.WriteLog("Act: Edit Area Change DalvoTro to Object");
            if (m_curUndoMgr != null)
                m_curUndoMgr.CheckInUndo(1, null);

            ExecuteObjectItem();

            Invalidate();

            if (OnCurNoteChanged != null)
                OnCurNoteChanged(this, new EventArgs());
        }

        //===================================================================
        //The following is all test UI options
        //===================================================================
        private void TestRotateMenuItem_Click(object sender, System.EventArgs e)
        {
            // Opens the property dialog with argument 4.
            Global.WriteLog("Act: Edit Area Rotate Test");
            OpenPropertyDialog( 4 );
        }

        //===================================================================
        // Note Default Propoerty Setting
        //===================================================================
        private void SetDefaultNoteItem_Click(object sender, System.EventArgs e)
        {
            if (m_curEditNote != null)
            {
                // Stores the current note's settings in m_noteDefaultValue.
                Global.WriteLog("Act: Set Note Default Value");
                //Win:Mantis:Pen Thickness and Text alignment and Multi-selection 2012/11/26
                //Mac:Mantis: BTSA:Line Thickness only Updates after you select another tool 2012/11/26
                m_noteDefaultValue.SetDefaultValue(m_curEditNote);
            }
        }
        private void FitSlideResolutionItem_Click(object sender, System.EventArgs e)
        {
            int nSrcWidth = 0;
            int nSrcHeight = 0;
            // The target comes from the note's source size.
            m_curEditNote.GetSourceSize(ref nSrcWidth, ref nSrcHeight);

            // A zero width or height returns before undo is checked in, so no empty undo step is
            // recorded.
            if (nSrcWidth == 0 || nSrcHeight == 0)
                return;

            if (m_curUndoMgr != null)
                m_curUndoMgr.CheckInUndo(1, null);

            // ComputeFitRect fits the source size into a canvas the size of the slide.
            Rectangle rcCanvas = new Rectangle(0, 0, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);

            Rectangle rcTarget = Global.ComputeFitRect(rcCanvas, nSrcWidth, nSrcHeight);

            // Multi-position notes change their position at the current time through
            // ModifyPosition. Other notes have their base rect overwritten.
            if (m_curEditNote is CNoteMultiPos)
            {
                Area rect;
                rect.left = rcTarget.X;
                rect.top = rcTarget.Y;
                rect.right = rcTarget.Right;
                rect.bottom = rcTarget.Bottom;

                ((CNoteMultiPos)m_curEditNote).ModifyPosition(rect, m_nCurPos);
            }
            else
            {
                m_curEditNote.m_rcRect.left = rcTarget.X;
                m_curEditNote.m_rcRect.top = rcTarget.Y;
                m_curEditNote.m_rcRect.right = rcTarget.Right;
                m_curEditNote.m_rcRect.bottom = rcTarget.Bottom;
            }

            if( m_curEditNote is CNoteFsPlayer )
            {
                if (CurNotePropertyChanged != null)
                    CurNotePropertyChanged(this, new EventArgs());
            }

            Invalidate();
            if (TeacherStatusChanged != null)
                TeacherStatusChanged(this, new EventArgs());
            if (OnNoteModified != null)
                OnNoteModified(this, new EventArgs());
        }

        private void ChromaKeyItem_Click(object sender, System.EventArgs e)
        {
            System.Drawing.Bitmap bitmap = null;

            // The bitmap comes from the multi-position note's source or from the image note's
            // m_bmpSrc. Any other note type leaves it null, and nothing opens.
            if (m_curEditNote is CNoteMultiPos)
                bitmap = ((CNoteMultiPos)m_curEditNote).GetSourceBitmap();
            else if (m_curEditNote is CNoteImage)
                bitmap = ((CNoteImage)m_curEditNote).m_bmpSrc;

            if (bitmap != null)
            {
                // The dialog receives the undo manager and the note and is shown modally. The
                // window repaints only after the dialog closes.
                FrmChromaKey frmChromaKey = new FrmChromaKey();
                frmChromaKey.m_curUndoMgr = this.m_curUndoMgr;
                frmChromaKey.SetSourceBitmap(bitmap);
                frmChromaKey.SetNote(m_curEditNote);
                frmChromaKey.ShowDialog();
                Invalidate();
                if (TeacherStatusChanged != null)
                    TeacherStatusChanged(this, new EventArgs());
            }
        }

        private void AudioUseVideoFileItem_Click(object sender, System.EventArgs e)
        {
            // Acts on the video note that GetNoteVideoObject finds in m_listNote, not on
            // m_curEditNote. Undo and the event happen only when the flag actually changes.
            CNoteVideo noteVideo = Global.GetNoteVideoObject(m_listNote);
            if (noteVideo != null && !noteVideo.m_bUseAudio)
            {
                if (m_curUndoMgr != null)
                    m_curUndoMgr.CheckInUndo(1, null);

                noteVideo.m_bUseAudio = true;

                if (CurNotePropertyChanged != null)
                    CurNotePropertyChanged(this, new EventArgs());
            }
        }

        private void AudioUseDalvoTroItem_Click(object sender, System.EventArgs e)
        {
            // Mirror of the previous handler: switches audio to the DalvoTro source only when the
            // video file's audio is in use.
            CNoteVideo noteVideo = Global.GetNoteVideoObject(m_listNote);
            if (noteVideo != null && noteVideo.m_bUseAudio)
            {
                if (m_curUndoMgr != null)
                    m_curUndoMgr.CheckInUndo(1, null);

                noteVideo.m_bUseAudio = false;

                if (CurNotePropertyChanged != null)
                    CurNotePropertyChanged(this, new EventArgs());
            }
        }

        private void AudioVolumeItem_Click(object sender, System.EventArgs e)
        {
            // A single volume dialog is reused. Its FormClosed handler clears the field, so the
            // next click after a close builds a new one.
            if (m_frmAudioVolume == null)
            {
                m_frmAudioVolume = new FrmAudioVolume();
                m_frmAudioVolume.FormClosed += new FormClosedEventHandler(AudioVolume_FormClosed);
                m_frmAudioVolume.OnVolumeChanged += new EventHandler(OnAudioVolume_VolumeChanged);
            }

            // The location is the screen point for this control's Right and Bottom, moved up and
            // left by the dialog's size.
            Point ptLoc = this.PointToScreen(new Point(this.Right, this.Bottom));
            ptLoc.X -= m_frmAudioVolume.Width;
            ptLoc.Y -= m_frmAudioVolume.Height;
            m_frmAudioVolume.Location = ptLoc;
            m_frmAudioVolume.Show();
            m_frmAudioVolume.EnableControl(true);

            // Loads the current note's volume into the dialog once it is showing.
            UpdateAudioVolume();
        }
        private void AudioVolume_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the reference is what lets AudioVolumeItem_Click and the other helpers know
            // that no dialog is open.
            m_frmAudioVolume = null;
        }

        public void CloseAudioVolume()
        {
            if (m_frmAudioVolume != null)
            {
                // Closing raises FormClosed, which clears m_frmAudioVolume.
                m_frmAudioVolume.Close();
            }
        }

        public void EnableAudioVolume( bool bEnable )
        {
            if( m_frmAudioVolume != null )
                m_frmAudioVolume.EnableControl( bEnable );
        }

        private void UpdateAudioVolume()
        {
            // Only multi-position notes carry a volume; for any other note the dialog keeps its
            // value.
            if (m_curEditNote is CNoteMultiPos && m_frmAudioVolume != null)
            {
                CNoteMultiPos multiPos = (CNoteMultiPos)m_curEditNote;
                m_frmAudioVolume.Volume = multiPos.m_fAudioVolume;
            }
        }

        private void OnAudioVolume_VolumeChanged(object sender, EventArgs args)
        {
            if (m_curEditNote is CNoteMultiPos)
            {
                // Every volume change from the dialog checks in its own undo step.
                if (m_curUndoMgr != null)
                    m_curUndoMgr.CheckInUndo(1, null);

                CNoteMultiPos multiPos = (CNoteMultiPos)m_curEditNote;
                multiPos.m_fAudioVolume = m_frmAudioVolume.Volume;

                // Adjust TeacherVolume
                if (multiPos is CNoteFsPlayer)
                {
                    foreach (CNoteObject item in m_listNote)
                    {
                        if (item is CNoteTeacher)
                        {
                            ((CNoteTeacher)item).m_fAudioVolume = multiPos.m_fAudioVolume;
                            break;
                        }
                    }
                }
                else if (multiPos is CNoteTeacher)
                {
                    foreach (CNoteObject item in m_listNote)
                    {
                        if (item is CNoteFsPlayer)
                        {
                            ((CNoteFsPlayer)item).m_fAudioVolume = multiPos.m_fAudioVolume;
                            break;
                        }
                    }
                }

                // CurNotePropertyChanged is not raised on video slides, but the project is still
                // marked dirty.
                if (m_handleSlideType != TypeOfSlide.video )
                {
                    if (CurNotePropertyChanged != null)
                        CurNotePropertyChanged(this, new EventArgs());
                }

                FrmMain.ProjectDirty = true;
            }
        }

        private void CustomizeMenuText()
        {
            // For slide types other than dalvotro and video, the video-object label is left as it
            // was.
            if (m_handleSlideType == TypeOfSlide.dalvotro )
            {
                VideoObjectItem.Text = Lang.GetResource("NoteEditor", "FsObjectItem", "");
            }
            else if (m_handleSlideType == TypeOfSlide.video )
            {
                VideoObjectItem.Text = Lang.GetResource("NoteEditor", "VideoObjectItem", "");
            }

            // Each label follows the current note's type or background flag, with the generic text
            // when no note is current.
            if (m_curEditNote != null && m_curEditNote is CNoteImage)
            {
                ObjPropertyItem.Text = Lang.GetResource("NoteEditor", "ImageProperty", "");
            }
            else
            {
                ObjPropertyItem.Text = Lang.GetResource("NoteEditor", "ObjPropertyItem", "");
            }

            if (m_curEditNote != null && m_curEditNote is CNoteTeacher)
            {
                ResetTeacherPosition.Text = Lang.GetResource("NoteEditor", "ResetTeacherPosition", "");
            }
            else
            {
                ResetTeacherPosition.Text = Lang.GetResource("NoteEditor", "ResetVideoPosition", ""); 
            }

            if (m_curEditNote != null && m_curEditNote.m_bThemeBK == true)
            {
                SwitchObjLayerItem.Text = Lang.GetResource("NoteEditor", "SwitchToLayout", "");
            }
            else
            {
                SwitchObjLayerItem.Text = Lang.GetResource("NoteEditor", "SwitchToBK", "");
            }
        }

        private void CustomizeMenuVisible()
        {             
            // The video-object item is offered only outside theme editing and only on dalvotro or
            // video slides.
            if (FrmMedia.m_FormType != TypeOfMediaForm.EditTheme && ( m_handleSlideType == TypeOfSlide.dalvotro || m_handleSlideType == TypeOfSlide.video ))
            {
                VideoObjectItem.Visible = true;
            }
            else
            {
                VideoObjectItem.Visible = false;
            }
            
            // Fit-to-slide appears only for image and multi-position notes, the types
            // FitSlideResolutionItem_Click can size from a source.
            if(m_curEditNote!= null && (m_curEditNote is CNoteImage ||  m_curEditNote is CNoteMultiPos))
            {
                FitSlideResolutionItem.Visible = true;
            }
            else
            {
                FitSlideResolutionItem.Visible = false;
            }

            // Chroma key appears for teacher, video and video-player notes.
            if (m_curEditNote != null && (m_curEditNote is CNoteTeacher || m_curEditNote is CNoteVideo || m_curEditNote is CNoteVideoPlayer))
            {
                ChromaKeyItem.Visible = true;
            }
            else
            {
                ChromaKeyItem.Visible = false;
            }
            
            if (m_curEditNote != null && (m_curEditNote is CNoteFsPlayer || m_curEditNote is CNoteVideo || m_curEditNote is CNoteTeacher))
            {
                // The audio-source submenu also needs a video note in the project. Its two checks
                // mirror m_bUseAudio, so exactly one is ticked.
                CNoteVideo noteVideo = Global.GetNoteVideoObject(m_listNote);
                if( noteVideo != null )
                {
                    AudioSourceItem.Visible = true;
                    if (noteVideo.m_bUseAudio)
                    {
                        AudioUseVideoFileItem.Checked = true;
                        AudioUseDalvoTroItem.Checked = false;
                    }
                    else
                    {
                        AudioUseVideoFileItem.Checked = false;
                        AudioUseDalvoTroItem.Checked = true;
                    }
                }
                else
                {
                    AudioSourceItem.Visible = false;
                }
            }
            else
            {
                AudioSourceItem.Visible = false;
            }

            if (m_curEditNote != null && (m_curEditNote is CNoteFsPlayer || m_curEditNote is CNoteVideo || m_curEditNote is CNoteTeacher))
            {
                AudioVolumeItem.Visible = true;
            }
            else
            {
                AudioVolumeItem.Visible = false;
            }

            // For grid notes, the fit-mode submenu is shown and the check matches the grid's
            // m_gfmFitMethod.
            if (m_curEditNote is CNoteGrid)
            {
                FitModeItem.Visible = true;
                GridFitMethod fitMethod = ((CNoteGrid)m_curEditNote).m_gfmFitMethod;
                FitWidthItem.Checked = ( fitMethod == GridFitMethod.FitWidth );
                FitHeightItem.Checked = ( fitMethod == GridFitMethod.FitHeight );
                StretchFitItem.Checked = ( fitMethod == GridFitMethod.StretchFit );
            }
            else
            {
                FitModeItem.Visible = false;
            }

            // These items appear only in media editing.
            SelectTemplateItem.Visible = ( FrmMedia.m_FormType == TypeOfMediaForm.EditMedia );
            TeacherVideoHideItem.Visible = ( FrmMedia.m_FormType == TypeOfMediaForm.EditMedia );
            TeacherVideoShowItem.Visible = ( FrmMedia.m_FormType == TypeOfMediaForm.EditMedia );
            DeleteTeacherKeyframeItem.Visible = ( FrmMedia.m_FormType == TypeOfMediaForm.EditMedia );
            ResetTeacherPosition.Visible = ( FrmMedia.m_FormType == TypeOfMediaForm.EditMedia );
            toolStripSeparator5.Visible = (FrmMedia.m_FormType == TypeOfMediaForm.EditMedia);

            // Switching layers is offered only in theme editing, and only when IsSelObjSwitchAble
            // allows it.
            SwitchObjLayerItem.Visible = ( FrmMedia.m_FormType == TypeOfMediaForm.EditTheme && IsSelObjSwitchAble() );
        }

        private bool IsSelObjSwitchAble()
        {
            // Without a current note, nothing can be switched.
            if (m_curEditNote == null)
                return false;

            int nCountSelBk = 0;
            foreach (CNoteObject note in m_listThemeBK)
            {
                if (note.m_bSelected)
                    nCountSelBk++;
            }

            int nCountSelNote = 0;
            // A selected grid in m_listNote makes the selection unswitchable right away.
            foreach (CNoteObject note in m_listNote)
            {
                if (note.m_bSelected)
                {
                    if( note is CNoteGrid )             //Grid doesn't Switch
                        return false;

                    nCountSelNote++;
                }
            }

            // The product is positive only when both lists hold selected notes. A selection spread
            // over both layers can't be switched, while one confined to a single layer can.
            if (nCountSelNote * nCountSelBk > 0)
                return false;
            return true;
        }

        private void HandleMouseDownOnEmpty(MouseEventArgs mouseDownEvent)
        {
            // Without Ctrl or Shift, a click on empty space clears the selection before the rubber
            // band starts.
            if (!Global.IsCtrlKeyDown() && !Global.IsShiftKeyDown())
                UnSelectAll();

            Global.WriteLog("Act: Edit Area Drag Select, Begin (" + mouseDownEvent.X + ", " + mouseDownEvent.Y + ")");

            // Drag selection begins with start and end at the click point; later mouse moves are
            // left to update the end.
            m_EditMode = LayerWndEditMode.Edit_DragSel;
            m_nDragSelBeginX = mouseDownEvent.X;
            m_nDragSelBeginY = mouseDownEvent.Y;
            m_nDragSelEndX = mouseDownEvent.X;
            m_nDragSelEndY = mouseDownEvent.Y;
        }

        private CNoteObject GetObjectByTotalIndex(int nObjIndex)
        {
            // The combined index counts theme background notes first in theme editing, then
            // ordinary notes. With 3 background notes, index 4 maps to m_listNote[1]. Outside
            // theme editing the index goes straight to m_listNote.
            if (FrmMedia.m_FormType == TypeOfMediaForm.EditTheme)
            {
                if (nObjIndex < m_listThemeBK.Count)
                    return m_listThemeBK[nObjIndex];

                nObjIndex -= m_listThemeBK.Count;
            }

            return m_listNote[nObjIndex];
        }

        private void HandleMouseDownOnObj(int nObjIndex, Point pt, MouseEventArgs mouseDownEvent)
        {
            // Both flags are reset on every press.
            m_bMouseEverMove = false;
            m_bMouseDownOnSelObj = false;

            // Ctrl never clears the selection, so the object below is added to it. Pressing the
            // move handle on an object that is already selected records that in
            // m_bMouseDownOnSelObj.
            if (Global.IsCtrlKeyDown())
            {
                if (m_handleType == TypeOfHandle.All && GetObjectByTotalIndex(nObjIndex).m_bSelected)
                {
                    Global.WriteLog("Act: Edit Area MouseDown on Object selected in Multi-Select");
                    m_bMouseDownOnSelObj = true;
                }
            }
            else
            {
                Global.WriteLog("Act: Edit Area Select Object");

                // A left press on an already selected object, with a handle whose enum value is at
                // most W's, keeps the group so it can be dragged or resized together. A right
                // press on the text of a selected object owned by the text editor also keeps it.
                bool bKeepLeftSel = mouseDownEvent.Button == MouseButtons.Left && m_handleType <= TypeOfHandle.W && GetObjectByTotalIndex(nObjIndex).m_bSelected;
                bool bKeepRightSel = mouseDownEvent.Button == MouseButtons.Right && m_handleType == TypeOfHandle.OnText && GetObjectByTotalIndex(nObjIndex).m_bSelected && m_TextEditor.IsOwned(GetObjectByTotalIndex(nObjIndex));

                if (!bKeepLeftSel && !bKeepRightSel)
                    UnSelectAll();
            }

            // The pressed object is always selected and becomes current, whichever branch ran.
            GetObjectByTotalIndex(nObjIndex).m_bSelected = true;
            m_curEditNote = GetObjectByTotalIndex(nObjIndex);

            // The press point is kept from pt, not from the event's own coordinates.
            m_lMouseDownX = pt.X;
            m_lMouseDownY = pt.Y;

            // Duplicates of every selected note are taken at press time, background notes first in
            // theme editing, giving the starting state for the drag that follows.
            m_listOriginalNote.Clear();

            if (FrmMedia.m_FormType == TypeOfMediaForm.EditTheme)
            {
                foreach (CNoteObject note in m_listThemeBK)
                {
                    if (note.m_bSelected)
                        m_listOriginalNote.Add(note.Duplicate());
                }
            }

            foreach (CNoteObject note in m_listNote)
            {
                if (note.m_bSelected)
                    m_listOriginalNote.Add(note.Duplicate());
            }
        }
    }
}
