/*
 * Lets the layer window place new note objects with the mouse, apply a theme's template to a time
 * range, set how selected grids fit, move selected objects between the theme background list and
 * the note list, and blink the text caret. When a note is added, the code takes an undo
 * checkpoint, builds a note for the current add mode and copies in the defaults. It times the note
 * from the current position, converts the click from preview to source coordinates, snaps it to
 * the grid unless Alt is held, and stores the note in the right list. To apply a template, the
 * code trims or removes theme background entries and grid notes that overlap the target range. It
 * then works out an offset and scale when the theme's slide size differs from the canvas, and
 * inserts duplicated template backgrounds, and optionally layouts, shifted to start at the range
 * begin and end at the range end. Each menu handler that edits notes takes an undo checkpoint
 * first and sets the project dirty flag afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using AxPLAYERLib;
using System.Timers;


namespace DalvoTro
{
    internal partial class LayerWnd : UserControl
    {
        /// <summary>
        /// Starts creating a note at a click point given in preview pixels. The note begins as a
        /// zero-size rectangle at the start point in source coordinates, and the resize handle is
        /// set to SE. The method records the mouse-down point and a duplicate of the new note, then
        /// raises OnNoteAdd.
        /// </summary>
        private void HandleMouseDownToAddObj(Point pt, MouseEventArgs mouseDownEvent)
        {
            if (m_curUndoMgr != null)
            {
                // The checkpoint comes before any change, so undo restores the state from before
                // the add.
                m_curUndoMgr.CheckInUndo(1, null);
            }

            // Clears the existing selection, so the new note ends up as the only object marked
            // selected by this method.
            UnSelectAll();
            switch (m_EditMode)
            {
                case LayerWndEditMode.Edit_AddNoteText:
                    {
                        Global.WriteLog("Act: Edit Area Add Text");
                        m_curEditNote = new CNoteTextBox();
                    }
                    break;
                case LayerWndEditMode.Edit_AddNoteLayoutText:
                    {
                        Global.WriteLog("Act: Edit Area Add Layout Text");
                        m_curEditNote = new CNoteTextBox();
                        ((CNoteTextBox)m_curEditNote).m_bLayoutObj = true;
                    }
                    break;
                case LayerWndEditMode.Edit_AddNoteLine:
                    {
                        Global.WriteLog("Act: Edit Area Add Line");
                        m_curEditNote = new CNoteLine(TypeOfNote.Line);
                    }
                    break;
                case LayerWndEditMode.Edit_AddNoteArrow:
                    {
                        Global.WriteLog("Act: Edit Area Add Arrow");
                        // An arrow is not a separate note type; it is a Line note with the arrow
                        // flag set.
                        m_curEditNote = new CNoteLine(TypeOfNote.Line);
                        ((CNoteLine)m_curEditNote).m_bArrow = true;
                    }
                    break;
                case LayerWndEditMode.Edit_AddNoteRect:
                    {
                        Global.WriteLog("Act: Edit Area Add Rect");
                        m_curEditNote = new CNoteRect(TypeOfNote.Rect);
                    }
                    break;
                case LayerWndEditMode.Edit_AddNoteEllipse:
                    {
                        Global.WriteLog("Act: Edit Area Add Ellipse");
                        m_curEditNote = new CNoteEllipse(TypeOfNote.Ellipse);
                    }
                    break;
                case LayerWndEditMode.Edit_AddNoteMosaic:
                    {
                        Global.WriteLog("Act: Edit Area Add Mosaic");
                        m_curEditNote = new CNoteMosaic();
                    }
                    break;
                case LayerWndEditMode.Edit_AddNoteRoundedRect:
                    {
                        Global.WriteLog("Act: Edit Area Add RoundedRect");
                        m_curEditNote = new CNoteRoundedRect(TypeOfNote.RoundedRect);
                    }
                    break;
                case LayerWndEditMode.Edit_AddNoteRectCallout:
                    {
                        Global.WriteLog("Act: Edit Area Add RectCallout");
                        m_curEditNote = new CNoteRectCallout();
                    }
                    break;
                case LayerWndEditMode.Edit_AddNoteRoundedRectCallout:
                    {
                        Global.WriteLog("Act: Edit Area Add RoundedRectCallout");
                        m_curEditNote = new CNoteRoundedRectCallout();
                    }
                    break;
                case LayerWndEditMode.Edit_AddNoteEllipseCallout:
                    {
                        Global.WriteLog("Act: Edit Area Add EllipseCallout");
                        m_curEditNote = new CNoteEllipseCallout();
                    }
                    break;
                case LayerWndEditMode.Edit_AddNoteGrid:
                    {
                        Global.WriteLog("Act: Edit Area Add Grid");
                        m_curEditNote = new CNoteGrid();
                    }
                    break;
                case LayerWndEditMode.Edit_AddNoteTriangle:
                    {
                        Global.WriteLog("Act: Edit Area Add Triangle");
                        m_curEditNote = new CNoteTriangle(TypeOfNote.Triangle);
                    }
                    break;

                case LayerWndEditMode.Edit_AddNoteBezier:
                    {
                        Global.WriteLog("Act: Edit Area Add Bezier");
                        m_curEditNote = new CNoteBezier();
                    }
                    break;
            }

            // Layout text and grid are the two add modes whose objects count as layout objects.
            if (m_EditMode == LayerWndEditMode.Edit_AddNoteLayoutText || m_EditMode == LayerWndEditMode.Edit_AddNoteGrid)
            {
                m_curEditNote.m_bLayoutObj = true;
            }

            //set default settings
            m_noteDefaultValue.CopyDefaultValue(m_curEditNote);

            // The new note is marked selected because the earlier UnSelectAll cleared every other
            // selection.
            m_curEditNote.m_bSelected = true;

            m_curEditNote.m_nStartTime = m_nCurPos;
            // The end time is capped at the stop position; if m_nCurPos plus DEFAULT_NOTE_DURATION
            // runs past m_nStopPos, the note ends at m_nStopPos.
            m_curEditNote.m_nEndTime = Math.Min(m_nCurPos + LayerWnd.DEFAULT_NOTE_DURATION, m_nStopPos);

            // Dividing by this ratio converts preview pixels to source pixels. For example, a
            // preview 640 wide over a source 1280 wide gives 0.5, so a click at x 100 becomes
            // source x 200.
            float ratio = (float)(m_sizePreview.Width) / (float)(m_sizeSrc.Width);

            Int32 nStartX = (Int32)((float)pt.X / ratio);
            Int32 nStartY = (Int32)((float)pt.Y / ratio);

            // Holding Alt turns off grid snapping for the start point.
            if (!Global.IsAltKeyDown())
            {
                //snap to grid  
                nStartX = (int)(Math.Floor(nStartX + (float)Global.nGridSize / 2)) / Global.nGridSize * Global.nGridSize;
                // Rounds to the nearest multiple of the grid size using integer division. With a
                // grid of 10, 203 becomes floor(208)/10*10 = 200 and 206 becomes floor(211)/10*10
                // = 210.
                nStartY = (int)(Math.Floor(nStartY + (float)Global.nGridSize / 2)) / Global.nGridSize * Global.nGridSize;

                // A snapped start sits exactly on a grid line, so the stored grid offsets are
                // zero.
                m_nGridOffsetX = 0;
                m_nGridOffsetY = 0;

                // Converts the snapped source point back to preview pixels, rounded, so the
                // recorded mouse-down point matches the snapped position (200 * 0.5 = 100).
                pt.X = (int)(Math.Floor((float)nStartX * ratio + 0.5f));
                pt.Y = (int)(Math.Floor((float)nStartY * ratio + 0.5f));
            }else
            {
                // Without snapping, the code records the signed distance to the nearest grid line,
                // in the range (-grid/2, grid/2]. With a grid of 10, x 207 gives 7, which is above
                // 5, so the offset becomes -3; x 205 keeps 5.
                m_nGridOffsetX = nStartX % Global.nGridSize;
                if (m_nGridOffsetX > (Global.nGridSize / 2))
                {
                    m_nGridOffsetX -= Global.nGridSize;
                }

                m_nGridOffsetY = nStartY % Global.nGridSize;
                if (m_nGridOffsetY > (Global.nGridSize / 2))
                {
                    m_nGridOffsetY -= Global.nGridSize;
                }
            }
            // All four edges start at the same point, which gives a zero-size rectangle that grows
            // from its SE corner.
            m_curEditNote.m_rcRect.left = nStartX;
            m_curEditNote.m_rcRect.right = m_curEditNote.m_rcRect.left;
            m_curEditNote.m_rcRect.top = nStartY;
            m_curEditNote.m_rcRect.bottom = m_curEditNote.m_rcRect.top;

            m_handleType = TypeOfHandle.SE;
            Cursor = m_BigCross;

            // In theme editing, layout text and grids still go to the note list. Every other new
            // object is flagged as theme background and stored in m_listThemeBK.
            if (FrmMedia.m_FormType == TypeOfMediaForm.EditTheme)
            {
                //theme should not has effect, effect will be set when apply theme.
                m_curEditNote.m_StartAni = TypeOfNoteAni.NoEffect;
                m_curEditNote.m_EndAni = TypeOfNoteAni.NoEffect;

                if(m_EditMode == LayerWndEditMode.Edit_AddNoteLayoutText || m_EditMode == LayerWndEditMode.Edit_AddNoteGrid)
                {
                    m_listNote.Add(m_curEditNote);
                }else
                {
                    m_curEditNote.m_bThemeBK = true;
                    m_listThemeBK.Add(m_curEditNote);
                }
            }else
            {
                m_listNote.Add(m_curEditNote);
            }

            // A Bezier note covers the whole source frame and has no resize handle. All four
            // control points start at the click point, and the edit mode switches to Bezier
            // editing.
            if (m_curEditNote is CNoteBezier)
            {
                m_handleType = TypeOfHandle.None;

                m_curEditNote.m_rcRect.left = 0;
                m_curEditNote.m_rcRect.right = m_sizeSrc.Width;
                m_curEditNote.m_rcRect.top = 0;
                m_curEditNote.m_rcRect.bottom = m_sizeSrc.Height;

                CNoteBezier noteBezier = (CNoteBezier)m_curEditNote;

                // These fields record the source frame size that the Bezier points refer to.
                noteBezier.m_nRelatedWidth = m_sizeSrc.Width;
                noteBezier.m_nRelatedHeight = m_sizeSrc.Height;

                for (int i = 0; i < 4; i++)
                {
                    noteBezier.m_listBezierPoint.Add(new Point(nStartX, nStartY));
                }
                m_EditMode = LayerWndEditMode.Edit_EditNoteBezier;
            }
            // The mouse-down point is kept in preview pixels; it is the snapped point when
            // snapping was on.
            m_lMouseDownX = pt.X;
            m_lMouseDownY = pt.Y;

            // Replaces the snapshot list with a single duplicate of the new note as it stood at
            // mouse-down.
            m_listOriginalNote.Clear();
            m_listOriginalNote.Add(m_curEditNote.Duplicate());

            if (OnNoteAdd != null)
            {
                EventArgs e = new EventArgs();
                OnNoteAdd(this, e);
            }
        }

        #region menu item click functions
        //Template item
        private void SelectTemplateItem_Click(System.Object sender, System.EventArgs e)
        {
            // The theme manager is created only on first use; if it fails to start, the handler
            // returns without changing anything. On OK, the chosen template is applied from the
            // current position to the stop position.
            if (Global.m_ThemeMgr == null)
            {
                if (!Global.InitThemeMgr(true))
                {//init fail
                    return;
                }
            }

            FrmSelectTemplate dialog = new FrmSelectTemplate(Global.m_ThemeMgr.m_CurrThemeInfo);
            DialogResult result = dialog.ShowDialog();
            if (result != DialogResult.OK)
            {
                return;
            }

            // The undo checkpoint comes only after the user confirms, so cancelling the dialog
            // leaves no undo entry.
            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo(1, null);
            }

            // This is the template's index within the dialog's theme; IndexOf gives -1 if the
            // template is not in that list.
            int nTemplateIndex = dialog.m_ThemeInfo.m_listTemplateInfo.IndexOf(dialog.m_TemplateInfo);
            //refresh UI
            UpdateTemplate(dialog.m_ThemeInfo, dialog.m_TemplateInfo);
            if (OnTemplateChanged != null)
            {
                OnTemplateChanged(this, new TemplateIndexEventArgs(nTemplateIndex));
            }
            Invalidate();

            FrmMain.ProjectDirty = true;

            // OnNoteRemove is raised because applying a template can delete grid notes and theme
            // background entries in the range.
            if (OnNoteRemove != null)
            {
                OnNoteRemove(this, new EventArgs());
            }
        }
        /// <summary>
        /// Applies a template to a Slide without the window's lists. A video slide uses the range 0
        /// to VideoDuration; any other slide uses its item position to PosEnd plus HoleOffset.
        /// Because bApplyTheme keeps its default of true, grids in the range are cleared and
        /// template layouts are not added.
        /// </summary>
        public static void UpdateSlideTemplate(Slide slide, ThemeInfo themeInfo, TemplateInfo templateInfo)
        {
            Int32 nThemeBegin = 0, nThemeEnd = 0;
            if (slide.SlideType == TypeOfSlide.video)
            {
                nThemeBegin = 0;
                nThemeEnd = slide.VideoDuration;
            }else
            {
                nThemeBegin = slide.DalvoTroItem.pos;
                nThemeEnd = slide.DalvoTroItem.PosEnd + slide.HoleOffset;
            }
            UpdateTemplateData(slide.ThemeBKList, slide.NoteList, themeInfo, templateInfo, nThemeBegin,nThemeEnd);
        }

        /// <summary>
        /// Applies a template to the window's own lists. bApplyTheme is false, so matching layout
        /// objects are updated in place and missing ones are inserted.
        /// </summary>
        private void UpdateTemplate(ThemeInfo themeInfo, TemplateInfo templateInfo)
        {
            Int32 nThemeBegin = m_nCurPos;
            Int32 nThemeEnd = FindThemeEndPoint(nThemeBegin);

            UpdateTemplateData(m_listThemeBK, m_listNote, themeInfo, templateInfo, nThemeBegin, nThemeEnd, false);
        }

        /// <summary>
        /// Returns m_nStopPos; nThemeBegin does not affect the result.
        /// </summary>
        private Int32 FindThemeEndPoint(Int32 nThemeBegin)
        {
            Int32 nThemeEnd = m_nStopPos;
            return nThemeEnd;
        }

        /// <summary>
        /// Clearing runs first, so old backgrounds and grids in the range are gone before the new
        /// ones are added. When bApplyTheme is true, only backgrounds are re-inserted; when it is
        /// false, layouts are also refreshed and added.
        /// </summary>
        private static void UpdateTemplateData(List<CNoteObject> themeBKList, List<CNoteObject> noteList, 
                                               ThemeInfo themeInfo, TemplateInfo templateInfo, Int32 nThemeBegin,Int32 nThemeEnd, Boolean bApplyTheme = true)
        {
            ClearThemeBKList(themeBKList, nThemeBegin, nThemeEnd);
            ClearGrid(noteList, nThemeBegin, nThemeEnd);

            //update page layout
            {//need fit template
                //when theme's resolution is different with current editing canvas, 
                //we should fit the whole content to current canvas,
                //template BK will fill the whole canvas, and grid will fit its rect
                Boolean bNeedResize = false;
                Int32 nOffsetX = 0;
                Int32 nOffsetY = 0;
                float fRatioX = 1.0f;
                float fRatioY = 1.0f;
                // A size mismatch turns on resizing. The offset is the fit rectangle's position,
                // and each ratio is the fit size over the theme size. For example, a 1280x720 fit
                // rectangle at (0,0) for a 1920x1080 theme gives 2/3 on both axes.
                if (themeInfo.m_nSlideWidth != Global.nSlideCanvasWidth 
                    || themeInfo.m_nSlideHeight != Global.nSlideCanvasHeight)
                {
                    bNeedResize = true;

                    Rectangle destRect = new Rectangle(0, 0, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);
                    Rectangle suitRect = Global.ComputeFitRect(destRect, themeInfo.m_nSlideWidth, themeInfo.m_nSlideHeight);

                    nOffsetX = suitRect.X;
                    nOffsetY = suitRect.Y;
                    fRatioX = (float)suitRect.Width / (float)(themeInfo.m_nSlideWidth);
                    fRatioY = (float)suitRect.Height / (float)(themeInfo.m_nSlideHeight);
                }

                //template BK should insert before grid, for it use original size to judge if it should fill all.
                InsertThemeBK(themeBKList, themeInfo, templateInfo, nThemeBegin, nThemeEnd, bNeedResize,
                                nOffsetX, nOffsetY, fRatioX, fRatioY);
                // Updating before inserting lets InsertLayouts, with its location check, skip any
                // layout that UpdateLayout just refreshed.
                if (!bApplyTheme)
                {
                    //do not change grid.
                    UpdateLayout(noteList, templateInfo, nThemeBegin, nThemeEnd, bNeedResize, nOffsetX, nOffsetY, fRatioX, fRatioY);
                    InsertLayouts(noteList, templateInfo, nThemeBegin, nThemeEnd, bNeedResize, nOffsetX, nOffsetY, fRatioX, fRatioY, true);
                }
            }
        }

        /// <summary>
        /// Each template layout is duplicated, its start is shifted by nThemeBegin, its end is set
        /// to nThemeEnd, and it is scaled if needed. Its data is then copied into every layout
        /// object in noteList that matches on all of these: same type, active at nThemeBegin (both
        /// ends inclusive), and same top-left corner as the scaled rectangle.
        /// </summary>
        private static void UpdateLayout(List<CNoteObject> noteList, TemplateInfo templateInfo, Int32 nThemeBegin, Int32 nThemeEnd,
                                        Boolean bNeedResize, Int32 nOffsetX, Int32 nOffsetY, float fRatioX, float fRatioY)
        {
            foreach (CNoteObject obj in templateInfo.m_listNoteLayout)
            {                
                //only replace this layout's correspond object
                CNoteObject newNoteObj = obj.Duplicate();

                //combine start time and end time 
                newNoteObj.m_nStartTime += nThemeBegin;
                newNoteObj.m_nEndTime = nThemeEnd;

                // A layout whose shifted start is not before the range end is skipped. For
                // example, begin 1000 plus an offset of 500 gives 1500, which is at or past an end
                // of 1200.
                if (newNoteObj.m_nStartTime < newNoteObj.m_nEndTime)
                {
                    if (bNeedResize)
                    {
                        CNoteObject.ResizeRect(obj.m_rcRect, ref newNoteObj.m_rcRect,
                                                    nOffsetX, nOffsetY, fRatioX, fRatioY);
                    }
                    foreach (CNoteObject eachObj in noteList)
                    {
                        if (eachObj.m_nStartTime <= nThemeBegin && eachObj.m_nEndTime >= nThemeBegin
                             && newNoteObj.m_type == eachObj.m_type 
                              && eachObj.m_bLayoutObj && eachObj.m_rcRect.top == newNoteObj.m_rcRect.top && eachObj.m_rcRect.left == newNoteObj.m_rcRect.left)
                        {
                            eachObj.CopyData(newNoteObj, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same fit computation as UpdateTemplateData but clears nothing. It inserts
        /// backgrounds and, unless told not to, every template layout with no location check.
        /// </summary>
        private static void AddTemplateData(List<CNoteObject> themeBKList, List<CNoteObject> noteList,
                                      ThemeInfo themeInfo, TemplateInfo templateInfo, Int32 nThemeBegin, Int32 nThemeEnd
                                     ,Boolean  bInsertLayout=true)
        {
            //update page layout
            {//need fit template
                //when theme's resolution is different with current editing canvas, 
                //we should fit the whole content to current canvas,
                //template BK will fill the whole canvas, and grid will fit its rect
                Boolean bNeedResize = false;
                Int32 nOffsetX = 0;
                Int32 nOffsetY = 0;
                float fRatioX = 1.0f;
                float fRatioY = 1.0f;
                if (themeInfo.m_nSlideWidth != Global.nSlideCanvasWidth 
                    || themeInfo.m_nSlideHeight != Global.nSlideCanvasHeight)
                {
                    bNeedResize = true;

                    Rectangle destRect = new Rectangle(0, 0, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);
                    Rectangle suitRect = Global.ComputeFitRect(destRect, themeInfo.m_nSlideWidth, themeInfo.m_nSlideHeight);

                    nOffsetX = suitRect.X;
                    nOffsetY = suitRect.Y;
                    fRatioX = (float)suitRect.Width / (float)(themeInfo.m_nSlideWidth);
                    fRatioY = (float)suitRect.Height / (float)(themeInfo.m_nSlideHeight);
                }

                //template BK should insert before grid, for it use original size to judge if it should fill all.
                InsertThemeBK(themeBKList, themeInfo, templateInfo, nThemeBegin, nThemeEnd, bNeedResize,
                                nOffsetX, nOffsetY, fRatioX, fRatioY);

                if(bInsertLayout)
                InsertLayouts(noteList, templateInfo, nThemeBegin, nThemeEnd, bNeedResize, nOffsetX, nOffsetY, fRatioX, fRatioY);
            }
        }

        /// <summary>
        /// Adds a timed and scaled duplicate of each template layout to noteList. Layouts whose
        /// shifted start is not before nThemeEnd are dropped.
        /// </summary>
        private static void InsertLayouts(List<CNoteObject> noteList, TemplateInfo templateInfo,
                                        Int32 nThemeBegin, Int32 nThemeEnd,
                                        Boolean bNeedResize,
                                        Int32 nOffsetX, Int32 nOffsetY, float fRatioX, float fRatioY,Boolean bCheckLocation=false)
        {
            foreach (CNoteObject obj in templateInfo.m_listNoteLayout)
            {
                //only replace this layout's correspond object
                CNoteObject newNoteObj = obj.Duplicate();

                //combine start time and end time 
                newNoteObj.m_nStartTime += nThemeBegin;
                newNoteObj.m_nEndTime = nThemeEnd;

                if (newNoteObj.m_nStartTime < newNoteObj.m_nEndTime)
                {
                    if (bNeedResize)
                    {
                        CNoteObject.ResizeRect(obj.m_rcRect, ref newNoteObj.m_rcRect,
                                                    nOffsetX, nOffsetY, fRatioX, fRatioY);
                    }

                    //avoid add layout to same position
                    if (!(bCheckLocation && hasSameLocationObj(newNoteObj, noteList, nThemeBegin)))
                    { 
                        noteList.Add(newNoteObj);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same matching rule as UpdateLayout: type, layout flag, active at nThemeBegin
        /// with both ends inclusive, and equal top and left. Width and height are not compared.
        /// </summary>
        private static Boolean hasSameLocationObj(CNoteObject noteObj, List<CNoteObject> noteList,Int32 nThemeBegin)
        {
            foreach (CNoteObject eachObj in noteList)
            {
                if (eachObj.m_nStartTime <= nThemeBegin && eachObj.m_nEndTime >= nThemeBegin
                         && noteObj.m_type == eachObj.m_type
                          && eachObj.m_bLayoutObj
                          && eachObj.m_rcRect.top == noteObj.m_rcRect.top
                          && eachObj.m_rcRect.left == noteObj.m_rcRect.left
                          )
                {
                     return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Always clears theme background entries in the range; clears grid notes too unless
        /// bClearGrid is false.
        /// </summary>
        private static void ClearTemplateData(List<CNoteObject> themeBKList, List<CNoteObject> noteList, Int32 nThemeBegin, Int32 nThemeEnd, Boolean bClearGrid = true)
        {
            ClearThemeBKList(themeBKList, nThemeBegin, nThemeEnd);
            if(bClearGrid)
                ClearGrid(noteList, nThemeBegin, nThemeEnd);
        }

        /// <summary>
        /// Adds a timed duplicate of each template background to themeBKList. When resizing, an
        /// entry that nearly fills the theme slide is stretched over the whole canvas, and any
        /// other entry is scaled by the fit offset and ratio.
        /// </summary>
        private static void InsertThemeBK(List<CNoteObject> themeBKList,ThemeInfo themeInfo, TemplateInfo templateInfo,
                                    Int32 nThemeBegin,Int32 nThemeEnd,
									Boolean bNeedResize,
                                    Int32 nOffsetX,Int32 nOffsetY, float fRatioX, float fRatioY)
        {
            foreach (CNoteObject obj in templateInfo.m_listTemplateBK)
            {
                CNoteObject newNoteObj = obj.Duplicate();

                //combine start time and end time 
                newNoteObj.m_nStartTime += nThemeBegin;
                newNoteObj.m_nEndTime = nThemeEnd;

                if (newNoteObj.m_nStartTime < newNoteObj.m_nEndTime)
                {
                    if (bNeedResize)
                    {
                        //this background is image and fill the whole background
                        if((obj.m_rcRect.right - obj.m_rcRect.left >= themeInfo.m_nSlideWidth - Global.nGridSize) &&
                          (obj.m_rcRect.bottom - obj.m_rcRect.top >= themeInfo.m_nSlideHeight - Global.nGridSize)
                            )
                        {
                            newNoteObj.m_rcRect.left = 0;
                            newNoteObj.m_rcRect.top = 0;
                            newNoteObj.m_rcRect.right = Global.nSlideCanvasWidth;
                            newNoteObj.m_rcRect.bottom = Global.nSlideCanvasHeight;
                        }else//not fill the whole background
                        {
                            CNoteObject.ResizeRect(obj.m_rcRect, ref newNoteObj.m_rcRect,
                                                    nOffsetX, nOffsetY, fRatioX, fRatioY);
                        }
                    }
                    themeBKList.Add(newNoteObj);
                }
            }
        }

        /// <summary>
        /// Only CNoteGrid entries are affected, and the list is walked backwards so RemoveAt does
        /// not skip items. Tracing the range [1000,2000]: a grid at 500..1500 is cut to 500..1000;
        /// one at 1200..1800 is removed; one at 1500..3000 has its end set to 2000 and is then
        /// removed; one at 500..3000 becomes 500..1000.
        /// </summary>
        private static void ClearGrid(List<CNoteObject> noteList, Int32 nThemeBegin, Int32 nThemeEnd)
        {
            //for grid type, clear.
            for(Int32 i = noteList.Count - 1; i >= 0; i --)
            {
                if (!(noteList[i] is CNoteGrid))
                    continue;
                
                //for template matrix, type is TypeOfNote.Grid
                if(noteList[i].m_nStartTime < nThemeBegin 
                  && nThemeBegin <= noteList[i].m_nEndTime)
                {
                    noteList[i].m_nEndTime = nThemeBegin;
                }
                if(noteList[i].m_nStartTime < nThemeEnd
                 && nThemeEnd <= noteList[i].m_nEndTime)
                {
                    noteList[i].m_nEndTime = nThemeEnd;
                }
                if(nThemeBegin <= noteList[i].m_nStartTime
                  && noteList[i].m_nEndTime <= nThemeEnd)
                {
                    noteList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Applies the same trim-and-remove rules as ClearGrid to every background entry, whatever
        /// its type.
        /// </summary>
        private static void ClearThemeBKList(List<CNoteObject> themeBKList, Int32 nThemeBegin, Int32 nThemeEnd)
        {
            for (Int32 i = themeBKList.Count - 1; i >= 0; i--)
            {
                if (themeBKList[i].m_nStartTime < nThemeBegin
                  && nThemeBegin <= themeBKList[i].m_nEndTime)
                {
                    themeBKList[i].m_nEndTime = nThemeBegin;
                }
                if (themeBKList[i].m_nStartTime < nThemeEnd
                 && nThemeEnd <= themeBKList[i].m_nEndTime)
                {
                    themeBKList[i].m_nEndTime = nThemeEnd;
                }
                if (nThemeBegin <= themeBKList[i].m_nStartTime
                  && themeBKList[i].m_nEndTime <= nThemeEnd)
                {
                    themeBKList.RemoveAt(i);
                }
            }
        }


        /// <summary>
        /// Only selected grids in m_listNote change; grids in the theme background list are not
        /// visited. This handler does not repaint.
        /// </summary>
        private void FitWidthItem_Click(System.Object sender, System.EventArgs e)
        {
            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo(1, null);
            }

            foreach (CNoteObject obj in m_listNote)
            {
            	if((obj is CNoteGrid)&&obj.m_bSelected)
                	((CNoteGrid) obj).m_gfmFitMethod = GridFitMethod.FitWidth;
            }
            FrmMain.ProjectDirty = true;
        }
        private void FitHeightItem_Click(System.Object sender, System.EventArgs e)
        {
            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo(1, null);
            }

            foreach (CNoteObject obj in m_listNote)
            {
                if ((obj is CNoteGrid) && obj.m_bSelected)
                    ((CNoteGrid)obj).m_gfmFitMethod = GridFitMethod.FitHeight;
            }
            FrmMain.ProjectDirty = true;
        }

        private void StretchFitItem_Click(System.Object sender, System.EventArgs e)
        {
            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo(1, null);
            }

            foreach (CNoteObject obj in m_listNote)
            {
                if ((obj is CNoteGrid) && obj.m_bSelected)
                    ((CNoteGrid)obj).m_gfmFitMethod = GridFitMethod.StretchFit;
            }
            FrmMain.ProjectDirty = true;
        }


        /// <summary>
        /// The list that selected objects move out of depends on whether the current edit note is a
        /// theme background. Objects moved to the note list become layout objects; objects moved to
        /// the theme list stop being layout objects.
        /// </summary>
        private void SwitchObjLayerItem_Click(System.Object sender, System.EventArgs e)
        {
            if (m_curEditNote == null) { return; }

            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo(1, null);
            }

            if (m_curEditNote.m_bThemeBK)
            {//for theme change obj to none theme
                // Walking backwards and inserting at 0 keeps the selected objects in their
                // relative order; theme indices 2 and 5 end up first in the note list as 2, 5.
                for (Int32 i = m_listThemeBK.Count - 1; i >= 0; i--)
                {
                    CNoteObject obj = m_listThemeBK[i];
                    if (obj.m_bSelected)
                    {
                        m_listNote.Insert(0, obj);
                        m_listThemeBK.Remove(obj);
                        obj.m_bThemeBK = false;
                        obj.m_bLayoutObj = true;
                    }
                }
            }else
            {//for none theme change obj to theme
                // The insert index stays fixed at the old count, so with the backward walk,
                // selected notes 1 and 4 are appended after the existing background entries as 1,
                // 4.
                Int32 idx = m_listThemeBK.Count;

                for (Int32 i = m_listNote.Count - 1; i >= 0; i--)
                {
                    CNoteObject obj = m_listNote[i];
                    if (obj.m_bSelected)
                    {
                        m_listThemeBK.Insert(idx, obj);
                        m_listNote.Remove(obj);
                        obj.m_bThemeBK = true;
                        obj.m_bLayoutObj = false;
                    }
                }
            }

            Invalidate();

            if (OnNoteZOrderChanged != null)
            {
                OnNoteZOrderChanged(this, new EventArgs());
            }

            if (OnNoteAdjusting != null)
            {
                OnNoteAdjusting(this, new EventArgs());
            }

            FrmMain.ProjectDirty = true;
        }
        /// <summary>
        /// Each tick flips the caret-draw flag, but the control repaints only when the editor is in
        /// I-beam mode.
        /// </summary>
        private void IBeamTimer_Elapsed(Object sender, ElapsedEventArgs e)
        {
            LayerWnd.m_TextEditor.m_bDrawIBream = !LayerWnd.m_TextEditor.m_bDrawIBream;
            if (LayerWnd.m_TextEditor.IsIBeamMode())
            {
                Invalidate();
            }
        }

        #endregion
        /// <summary>
        /// Turning the timer off and on again restarts its interval, so the next blink tick comes a
        /// full interval after this call.
        /// </summary>
        public void ResetIBeamTimer()
        {
            IBeamTimer.Enabled = false;
            IBeamTimer.Enabled = true;
        }
        /// <summary>
        /// Returning true lets an input method editor be used with this control.
        /// </summary>
        protected override bool CanEnableIme
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Hides the text editor when focus leaves the control.
        /// </summary>
        private void LayerWnd_Leave(object sender, EventArgs e)
        {
            HideTxtEdit();
        }
    }
}
