/*
 * Draws one timeline track that shows an object as a horizontal bar between a begin and an end
 * position, and lets the mouse trim its ends, move it, or drag marker bitmaps shown below it for
 * multi-position notes. SetObjectPos stores the span and note, and OnPaint converts positions to
 * pixels through the ruler and draws the bar only while the ruler's current position lies inside
 * it. A left-button press runs HitTest to choose an adjustment mode and records starting values.
 * OnMouseMove applies that mode live, clamping values and raising change events, and OnLButtonUp
 * recomputes the final value, raises end-of-edit events and resets the mode to None. The mode
 * field and the values captured on press are shared by these three handlers, so a press must come
 * before the moves and the release that use them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using DalvoTro.Notes;
using DalvoTro.Properties;

namespace DalvoTro.TimeLineWndCtrl
{
    /// <summary>
    /// Positions are kept in ruler units, not pixels; every draw and hit test converts them through
    /// m_pRuler, so a ruler zoom or scroll moves the bar on screen without changing the stored
    /// span.
    /// </summary>
    class CObjTrack : CBaseTrack
    {
        private const int DRAW_OBJ_HEIGHT = 4;
        /// <summary>
        /// Pixel height of the bar rectangle; it is also the arrowhead's width, since the arrow is
        /// built from rcObj.Height.
        /// </summary>
        private const int OBJ_AREA_HEIGHT = 8;

        /// <summary>
        /// Drag mode chosen by HitTest on button press and read by the move and release handlers;
        /// None means no drag is active, so mouse moves only update the cursor.
        /// </summary>
        TypeOfAdjInSlider m_adjType;

        /// <summary>
        /// Object span in ruler position units; -1 marks an unset value, and painting also requires
        /// begin to be less than end.
        /// </summary>
        int m_nObjBeginPos;
        int m_nObjEndPos;

        /// <summary>
        /// Holds the same object as m_RefNote when that note is a CNoteMultiPos, otherwise null;
        /// when it is non-null, markers, head-offset segments and note-specific trim bounds are
        /// used.
        /// </summary>
        private CNoteMultiPos m_RefMultiPosNote;
        /// <summary>
        /// Read here only to test for CNoteGroup, which blocks edge trimming in HitTest when the
        /// note has no multiple positions.
        /// </summary>
        private CNoteObject m_RefNote;

        /// <summary>
        /// The unselected marker's width and height also set the marker rectangle in GetMarkerPos,
        /// and the selected bitmap is scaled into that same rectangle when drawn.
        /// </summary>
        System.Drawing.Bitmap m_bmpMarker;
        System.Drawing.Bitmap m_bmpMarkerSel;

        // Marker相关
        int m_nMouseDownPos;
        /// <summary>
        /// Begin and end captured when a move drag is pressed; every move adds the total mouse
        /// offset to these, not to the current values.
        /// </summary>
        int m_nOldBeginPos;
        int m_nOldEndPos;
        /// <summary>
        /// Marker time at the press; during the drag the new time is this value plus the mouse
        /// offset.
        /// </summary>
        int m_nOldMarkerTime;
        /// <summary>
        /// Inclusive clamp range for the dragged marker, computed once at the press from its
        /// neighbours.
        /// </summary>
        int m_nMarkerLeftBound;
        int m_nMarkerRightBound;
        /// <summary>
        /// Set on the first non-zero offset of a marker drag, so that drag takes its undo snapshot
        /// only once.
        /// </summary>
        bool m_bMouseEverMove;

        public event EventHandler BeginValueChange;
        /// <summary>
        /// Raised after this track moves the ruler's current position, when trimming the begin
        /// edge, moving the object or clicking a marker; marker drags raise MarkerPosChange
        /// instead.
        /// </summary>
        public event EventHandler ValueChange;
        public event EventHandler EndValueChange;
        /// <summary>
        /// Raised after each begin or end trim update, on press, on every move and on release.
        /// </summary>
        public event EventHandler ObjPosChange;
        /// <summary>
        /// Raised when a move drag is pressed, after each move update, and on release.
        /// </summary>
        public event EventHandler MoveObjPos;
        /// <summary>
        /// Raised on the release of a trim or move drag, after that release's position event.
        /// </summary>
        public event EventHandler MoveObjPosEndChange;
        public event EventHandler MarkerDeleted;
        /// <summary>
        /// Raised only when a marker drag changes the ruler's current position to the marker's new
        /// time.
        /// </summary>
        public event EventHandler MarkerPosChange;

        /// <summary>
        /// Starts with no drag mode and an unset span, so nothing is painted or hit until
        /// SetObjectPos supplies a valid range.
        /// </summary>
        internal CObjTrack(Control ctrlParent, Color clrTrackHeader, Color clrTrackBK, String strTrackText, CRulerCtrl pRuler)
            : base(ctrlParent, clrTrackHeader, clrTrackBK, strTrackText, pRuler)
        {
            m_adjType = TypeOfAdjInSlider.None;
            m_nObjBeginPos = -1;
            m_nObjEndPos = -1;

            // GetMarkerPos reads m_bmpMarker's size for every marker rectangle, so this bitmap
            // must be loaded before any paint or hit test.
            m_bmpMarker = Resources.marker;
            m_bmpMarkerSel = Resources.marker_sel;
        }

        /// <summary>
        /// Draws in this order: the optional head-offset segment, the bar edges and middle line,
        /// the arrowhead at the end, then the markers, so the markers appear on top of the bar.
        /// </summary>
        internal override void OnPaint(Graphics g)
        {
            base.OnPaint(g);

            // Leaves out the track header, so a bar scrolled to its left is clipped away and not
            // drawn over the header.
            Rectangle rcDraw = m_rcCtrl;
            rcDraw.X += m_nTrackHeaderWidth;
            rcDraw.Width -= m_nTrackHeaderWidth;

            g.SetClip(rcDraw);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            int nCurPos = m_pRuler.GetCurPos();
            // The object is drawn only for a valid, non-empty span that contains the playhead; -1
            // from the constructor means no object has been set yet.
            if (m_nObjBeginPos >= 0 && m_nObjEndPos >= 0 && m_nObjBeginPos < m_nObjEndPos
                && m_nObjBeginPos <= nCurPos && nCurPos <= m_nObjEndPos)
            {
                // Each pen, brush and path created in this branch is disposed before the branch
                // ends.
                Pen penObject = new Pen(Color.FromArgb(0, 176, 240));
                Rectangle rcObj = GetObjectRect();
                // For example, top 20 and height 8 give bottom 28 and midY 24.
                int midY = (rcObj.Top + rcObj.Bottom) / 2;
                if (m_RefMultiPosNote != null)
                {
                    // A negative offset draws a dotted lead-in inside the bar, a positive one
                    // draws a grey dashed segment before it, and zero draws no extra segment.
                    if (m_RefMultiPosNote.m_nSrcHeadOffset < 0)
                    {
                        Rectangle rcVirtualObj = rcObj;
                        // The dotted segment spans from the object's left edge to the start time
                        // minus the negative head offset, i.e. past the start; this part is then
                        // cut off the solid bar below.
                        rcVirtualObj.Width = m_pRuler.PosToPixel(m_RefMultiPosNote.m_nStartTime - m_RefMultiPosNote.m_nSrcHeadOffset) - rcVirtualObj.X;

                        Pen penVirtualObj = new Pen(Color.FromArgb(0, 176, 240));
                        g.DrawLine(penVirtualObj, rcVirtualObj.Left, rcVirtualObj.Top, rcVirtualObj.Left, rcVirtualObj.Bottom);

                        // The white line is drawn with antialiasing off and the dashes go over it,
                        // so the gaps of the 3-on, 2-off pattern show white; antialiasing is
                        // restored afterwards for the remaining shapes.
                        g.SmoothingMode = SmoothingMode.None;
                        g.DrawLine(Pens.White, new Point(rcVirtualObj.Left, midY), new Point(rcVirtualObj.Right, midY));

                        penVirtualObj.DashStyle = DashStyle.Custom;
                        penVirtualObj.DashPattern = new float[] { 3, 2 };
                        g.DrawLine(penVirtualObj, new Point(rcVirtualObj.Left, midY), new Point(rcVirtualObj.Right, midY));
                        penVirtualObj.Dispose();
                        g.SmoothingMode = SmoothingMode.AntiAlias;

                        // Shrink the solid bar so it begins where the dotted lead-in ends and the
                        // two never overlap.
                        rcObj.Width -= rcVirtualObj.Width;
                        rcObj.X += rcVirtualObj.Width;
                    }
                    else if (m_RefMultiPosNote.m_nSrcHeadOffset > 0)
                    {
                        Rectangle rcVirtualObj = rcObj;
                        // A positive head offset places the grey dashed segment before the
                        // object's left edge, so it is drawn outside the solid bar, which keeps
                        // its full width.
                        rcVirtualObj.X = m_pRuler.PosToPixel(m_RefMultiPosNote.m_nStartTime - m_RefMultiPosNote.m_nSrcHeadOffset);
                        rcVirtualObj.Width = rcObj.X - rcVirtualObj.X;

                        Pen penVirtualObj = new Pen(Color.Gray);
                        g.DrawLine(penVirtualObj, rcVirtualObj.Left, rcVirtualObj.Top, rcVirtualObj.Left, rcVirtualObj.Bottom);
                        g.DrawLine(penVirtualObj, rcVirtualObj.Right, rcVirtualObj.Top, rcVirtualObj.Right, rcVirtualObj.Bottom);
                        penVirtualObj.DashStyle = DashStyle.Dash;
                        g.DrawLine(penVirtualObj, new Point(rcVirtualObj.Left, midY), new Point(rcVirtualObj.Right, midY));
                        penVirtualObj.Dispose();
                    }
                }

                // Both edges are vertical lines the full height of the bar; the middle line joins
                // them.
                g.DrawLine(penObject, rcObj.Left, rcObj.Top, rcObj.Left, rcObj.Bottom);
                g.DrawLine(penObject, rcObj.Right, rcObj.Top, rcObj.Right, rcObj.Bottom);
                g.DrawLine(penObject, new Point(rcObj.Left, midY), new Point(rcObj.Right, midY));
                penObject.Dispose();

                GraphicsPath pathArrow = new GraphicsPath();
                // The path is disposed in finally, so an exception while filling does not leave it
                // undisposed.
                try
                {
                    // The arrowhead is a triangle whose width equals the bar height, pointing
                    // right from the end edge at the middle line.
                    pathArrow.AddLine(rcObj.Right - rcObj.Height, rcObj.Top, rcObj.Right, midY);
                    pathArrow.AddLine(rcObj.Right, midY, rcObj.Right - rcObj.Height, rcObj.Bottom);
                    pathArrow.AddLine(rcObj.Right - rcObj.Height, rcObj.Bottom, rcObj.Right - rcObj.Height, rcObj.Top);

                    Brush brushArrow = new SolidBrush(Color.FromArgb(0, 176, 240));
                    g.FillPath(brushArrow, pathArrow);
                    brushArrow.Dispose();
                }
                finally
                {
                    if (pathArrow != null)
                        pathArrow.Dispose();
                }

                // 绘制Marker
                if (m_RefMultiPosNote != null)
                {
                    // nIndex follows list order, the same index that OnLButtonDown stores as the
                    // selection, so the highlighted bitmap is the clicked marker.
                    int nIndex = 0;
                    foreach (PositionInfo posInfo in m_RefMultiPosNote.m_listPosInfo)
                    {
                        // rcObj is reused here for each marker's rectangle; the bar has already
                        // been drawn.
                        rcObj = GetMarkerPos(posInfo.m_nTime);
                        // The selected marker index is static on CustomSlider, so the selection is
                        // shared across tracks and reset on every button press.
                        Bitmap bmp = (nIndex == CustomSlider.m_nSelectedMarkerIndex) ? m_bmpMarkerSel : m_bmpMarker;
                        g.DrawImage(bmp, rcObj, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
                        nIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// A trim-edge press moves that edge straight to the clicked position, while move and
        /// marker presses only record starting values for later offsets.
        /// </summary>
        internal override void OnLButtonDown(Point pt)
        {
            base.OnLButtonDown(pt);

            // Clear any marker selection first; only a marker hit below sets it again.
            CustomSlider.m_nSelectedMarkerIndex = -1;

            // HitTest returns None when the ruler's current position is outside the object, so
            // such a press starts no drag.
            m_adjType = HitTest(pt);

            // The second argument is false here; only the multi-position end trim in the move and
            // release handlers uses true.
            int nPos = m_pRuler.PixelToPos(pt.X, false);
            int nCurPos = m_pRuler.GetCurPos();
            switch (m_adjType)
            {
                case TypeOfAdjInSlider.ObjBeginPos:
                    {
                        // The snapshot is taken before the begin position changes, so an undo
                        // restores the span as it was before the press.
                        Global.FrmMediaUndoMgr.CheckInUndo(1, null);

                        // Keep at least 100 position units between begin and end, e.g. with end at
                        // 5000 a click at 4950 yields begin 4900.
                        m_nObjBeginPos = Math.Min(nPos, m_nObjEndPos - 100);
                        if (null != ObjPosChange)
                            ObjPosChange(this, new EventArgs());

                        // Only this side is checked: the begin edge is kept 100 units before the
                        // end, so the playhead can only end up before the new begin.
                        if (nCurPos < m_nObjBeginPos)
                        {
                            nCurPos = m_nObjBeginPos;
                            m_pRuler.SetCurPos(nCurPos);
                            if (null != ValueChange)
                                ValueChange(this, new EventArgs());
                        }
                        // Invalidate queues a repaint, while the move handler uses Refresh to
                        // paint immediately during a drag.
                        m_pParent.Invalidate();

                        break;
                    }
                case TypeOfAdjInSlider.ObjEndPos:
                    {
                        Global.FrmMediaUndoMgr.CheckInUndo(1, null);

                        // For example, begin 1000 and a click at 1050 give an end of 1100.
                        m_nObjEndPos = Math.Max(nPos, m_nObjBeginPos + 100);
                        if (null != ObjPosChange)
                            ObjPosChange(this, new EventArgs());
                        m_pParent.Invalidate();

                        break;
                    }
                case TypeOfAdjInSlider.Marker:
                    {
                        // Markers are drawn in list order, so later ones lie on top; searching
                        // from the back picks the topmost under the cursor.
                        for (int nIndex = m_RefMultiPosNote.m_listPosInfo.Count - 1; nIndex >= 0; nIndex--)//遍历方式从后往前，以便show markers in reverse order
                        {
                            // Hit rectangles are computed with the same GetMarkerPos used for
                            // drawing, so the click area matches the bitmap on screen.
                            int nMarkerPos = m_RefMultiPosNote.m_listPosInfo[nIndex].m_nTime;
                            Rectangle rcMarker = GetMarkerPos(nMarkerPos);
                            if (rcMarker.Contains(pt))
                            {
                                CustomSlider.m_nSelectedMarkerIndex = nIndex;
                                // The offset is later measured from this press position, not from
                                // the marker's time, so the marker keeps its distance from the
                                // cursor while dragged.
                                m_nMouseDownPos = nPos;
                                m_bMouseEverMove = false;

                                m_nOldMarkerTime = nMarkerPos;
                                // Bounds keep the marker strictly between its neighbours (or the
                                // note's start and end), one unit away from each, so marker times
                                // stay strictly ordered and never collide.
                                m_nMarkerLeftBound = (nIndex == 0) ? m_RefMultiPosNote.m_nStartTime : m_RefMultiPosNote.m_listPosInfo[nIndex - 1].m_nTime;
                                // For example, a previous marker at 2000 gives a left bound of
                                // 2001.
                                m_nMarkerLeftBound += 1;
                                m_nMarkerRightBound = (nIndex == m_RefMultiPosNote.m_listPosInfo.Count - 1)
                                    ? m_RefMultiPosNote.m_nEndTime : m_RefMultiPosNote.m_listPosInfo[nIndex + 1].m_nTime;
                                // For example, a next marker at 3000 gives a right bound of 2999;
                                // the last marker uses the note's end time instead.
                                m_nMarkerRightBound -= 1;

                                // Clicking a marker moves the playhead onto it so the preview
                                // shows that position.
                                if (nCurPos != nMarkerPos)
                                {
                                    nCurPos = nMarkerPos;
                                    m_pRuler.SetCurPos(nCurPos);

                                    if (null != ValueChange)
                                        ValueChange(this, new EventArgs());
                                }

                                // This break leaves only the for loop; the break after the loop
                                // leaves the switch.
                                break;
                            }
                        }

                        break;
                    }
                case TypeOfAdjInSlider.ObjMovePos:
                    {
                        // An undo snapshot is taken before the move starts, so the whole drag
                        // undoes as one step.
                        Global.FrmMediaUndoMgr.CheckInUndo(1, null);

                        // Press position, begin and end are snapshotted so that each move
                        // recomputes the span from them instead of adding up small steps.
                        m_nMouseDownPos = nPos;
                        m_nOldBeginPos = m_nObjBeginPos;
                        m_nOldEndPos = m_nObjEndPos;
                        if (null != MoveObjPos)
                            MoveObjPos(this, new EventArgs());

                        break;
                    }
            }
        }

        /// <summary>
        /// While a drag mode is active, recomputes the dragged value from the current mouse
        /// position and repaints at once with Refresh; otherwise it only sets the cursor.
        /// </summary>
        internal override void OnMouseMove(Point pt)
        {
            base.OnMouseMove(pt);

            if (m_adjType != TypeOfAdjInSlider.None)
            {
                // 当前可调整的页面大小
                int nHeadPos = 0;
                int nTailPos = 0;
                // The ruler's begin and end bound every drag; the object may not leave them except
                // as noted for multi-position notes.
                m_pRuler.GetBeginEnd(ref nHeadPos, ref nTailPos);

                // 当前时间线位置
                int nCurPos = m_pRuler.GetCurPos();

                // 当前鼠标位置
                int nPos = m_pRuler.PixelToPos(pt.X, false);

                switch (m_adjType)
                {
                    case TypeOfAdjInSlider.ObjBeginPos:
                        {
                            // For example, end 5000 gives a maximum begin of 4900; with ruler head
                            // 0 and the mouse at -200, the begin becomes 0.
                            int nMaxPos = m_nObjEndPos - 100;
                            int nHeadBound = nHeadPos;
                            if (null != m_RefMultiPosNote)
                            {
                                // A multi-position note can narrow both bounds further; the
                                // ruler's head still wins if it is later.
                                m_RefMultiPosNote.GetTrimHeadBoundPos(ref nHeadBound, ref nMaxPos);
                                nHeadBound = Math.Max(nHeadPos, nHeadBound);
                            }
                            // The minimum is applied before the maximum, so if the two bounds
                            // cross, the head bound wins.
                            m_nObjBeginPos = Math.Min(nPos, nMaxPos);
                            m_nObjBeginPos = Math.Max(m_nObjBeginPos, nHeadBound);
                            if (null != ObjPosChange)
                                ObjPosChange(this, new EventArgs());

                            // The playhead must stay inside the object, so trimming past it drags
                            // the playhead along.
                            if (nCurPos < m_nObjBeginPos)
                            {
                                nCurPos = m_nObjBeginPos;
                                m_pRuler.SetCurPos(nCurPos);
                                if (null != ValueChange)
                                    ValueChange(this, new EventArgs());
                            }

                            m_pParent.Refresh();

                            break;
                        }
                    case TypeOfAdjInSlider.ObjEndPos:
                        {
                            // The end must stay at least 100 units after the begin; the tail bound
                            // starts at the ruler's tail.
                            int nMinPos = m_nObjBeginPos + 100;
                            int nTailBound = nTailPos;
                            if (null != m_RefMultiPosNote)
                            {
                                m_RefMultiPosNote.GetTrimTailBoundPos(ref nMinPos, ref nTailBound);
                                // Only the minimum is raised to the ruler head here; the note's
                                // tail bound is used as the note returns it.
                                nMinPos = Math.Max(nHeadPos, nMinPos);
                                // For multi-position notes the end is converted with the second
                                // PixelToPos argument set to true, unlike the begin edge.
                                nPos = m_pRuler.PixelToPos(pt.X, true);
                            }
                            // As with the begin edge, the maximum is applied last, so the minimum
                            // wins if the bounds cross.
                            m_nObjEndPos = Math.Min(nPos, nTailBound);
                            m_nObjEndPos = Math.Max(m_nObjEndPos, nMinPos);
                            if (null != ObjPosChange)
                                ObjPosChange(this, new EventArgs());

                            if (m_nObjEndPos < nCurPos)
                            {
                                nCurPos = m_nObjEndPos;
                                m_pRuler.SetCurPos(nCurPos);
                                if (null != ValueChange)
                                    ValueChange(this, new EventArgs());
                            }

                            m_pParent.Refresh();

                            break;
                        }
                    case TypeOfAdjInSlider.Marker:
                        {
                            // For example, a press at 1500 and the mouse now at 1850 give an
                            // offset of 350.
                            int nOffset = nPos - m_nMouseDownPos;
                            // Undo is recorded once per drag and only after the marker actually
                            // moves, so a plain click leaves no undo entry.
                            if (nOffset != 0 && !m_bMouseEverMove)
                            {
                                Global.FrmMediaUndoMgr.CheckInUndo(1, null);

                                m_bMouseEverMove = true;
                            }

                            // The new time is the original time plus mouse travel, not
                            // incremental, so rounding does not accumulate; e.g. old 2000, travel
                            // +350, right bound 2200 gives 2200.
                            int nNewMarkerTime = m_nOldMarkerTime + nOffset;
                            nNewMarkerTime = Math.Max(nNewMarkerTime, m_nMarkerLeftBound);
                            nNewMarkerTime = Math.Min(nNewMarkerTime, m_nMarkerRightBound);

                            // Written straight into the note's list, so the note holds the new
                            // time while the drag is in progress; the bounds keep the list
                            // ordered.
                            m_RefMultiPosNote.m_listPosInfo[CustomSlider.m_nSelectedMarkerIndex].m_nTime = nNewMarkerTime;

                            // Refresh and MarkerPosChange happen only when the time differs from
                            // the playhead, so a clamped drag that no longer changes the time does
                            // no work.
                            if (nCurPos != nNewMarkerTime)
                            {
                                nCurPos = nNewMarkerTime;
                                m_pRuler.SetCurPos(nCurPos);

                                m_pParent.Refresh();

                                if (null != MarkerPosChange)
                                    MarkerPosChange(this, new EventArgs());
                            }

                            break;
                        }
                    case TypeOfAdjInSlider.ObjMovePos:
                        {
                            // For example, old span 1000 to 3000, a press at 2000 and the mouse at
                            // 1500 give 500 to 2500.
                            int nOffset = nPos - m_nMouseDownPos;
                            m_nObjBeginPos = m_nOldBeginPos + nOffset;
                            m_nObjEndPos = m_nOldEndPos + nOffset;
                            int nAdjOffset = 0;
                            // Shift the whole object back inside the range, keeping its length;
                            // the head check takes priority over the tail.
                            if (m_nObjBeginPos < nHeadPos)
                            {
                                // For example, head 0 and a begin of -300 shift both ends by +300,
                                // keeping the length.
                                nAdjOffset = nHeadPos - m_nObjBeginPos;
                            }
                            else if (m_nObjEndPos > nTailPos && null == m_RefMultiPosNote)
                            {
                                // The tail is not checked for multi-position notes, so those may
                                // extend past the ruler's tail.
                                nAdjOffset = nTailPos - m_nObjEndPos;
                            }
                            if (nAdjOffset != 0)
                            {
                                m_nObjBeginPos += nAdjOffset;
                                m_nObjEndPos += nAdjOffset;
                            }

                            // The playhead is clamped after the shift so that it uses the final
                            // span.
                            if (nCurPos < m_nObjBeginPos)
                            {
                                nCurPos = m_nObjBeginPos;
                                m_pRuler.SetCurPos(nCurPos);
                                if (null != ValueChange)
                                    ValueChange(this, new EventArgs());
                            }
                            else if (nCurPos > m_nObjEndPos)
                            {
                                nCurPos = m_nObjEndPos;
                                m_pRuler.SetCurPos(nCurPos);
                                if (null != ValueChange)
                                    ValueChange(this, new EventArgs());
                            }

                            m_pParent.Refresh();
                            if (null != MoveObjPos)
                                MoveObjPos(this, new EventArgs());

                            break;
                        }
                }
            }
            else // 改光标样式
            {
                // With no drag active, the cursor shows which action a press would start at this
                // point.
                TypeOfAdjInSlider adjType = HitTest(pt);
                if (adjType == TypeOfAdjInSlider.ObjBeginPos || adjType == TypeOfAdjInSlider.ObjEndPos)
                {
                    m_pParent.Cursor = Cursors.SizeWE;
                }
                else if (adjType == TypeOfAdjInSlider.Marker)
                {
                    m_pParent.Cursor = Cursors.Hand;
                }
                else if (adjType == TypeOfAdjInSlider.ObjMovePos)
                {
                    m_pParent.Cursor = Cursors.SizeAll;
                }
                else
                {
                    m_pParent.Cursor = Cursors.Default;
                }
            }
        }

        internal override void OnLButtonUp(Point pt)
        {
            // Button-up repeats the drag calculation with the final mouse position, so the
            // committed value matches even if no move event followed the last pixel.
            int nPos = m_pRuler.PixelToPos(pt.X, false);
            int nCurPos = m_pRuler.GetCurPos();

            // 当前可调整的页面大小
            int nHeadPos = 0;
            int nTailPos = 0;
            m_pRuler.GetBeginEnd(ref nHeadPos, ref nTailPos);

            // When m_adjType is None (the press hit no handle), no case matches and only the reset
            // and base call run.
            switch (m_adjType)
            {
                case TypeOfAdjInSlider.ObjBeginPos:
                    {
                        int nMaxPos = m_nObjEndPos - 100;
                        int nHeadBound = nHeadPos;
                        if (null != m_RefMultiPosNote)
                        {
                            // The same bounds as during the drag, so the released value lands
                            // where the last move drew it.
                            m_RefMultiPosNote.GetTrimHeadBoundPos(ref nHeadBound, ref nMaxPos);
                            nHeadBound = Math.Max(nHeadPos, nHeadBound);
                        }
                        m_nObjBeginPos = Math.Min(nPos, nMaxPos);
                        m_nObjBeginPos = Math.Max(m_nObjBeginPos, nHeadBound);
                        if (null != ObjPosChange)
                            ObjPosChange(this, new EventArgs());

                        if (nCurPos < m_nObjBeginPos)
                        {
                            nCurPos = m_nObjBeginPos;
                            m_pRuler.SetCurPos(nCurPos);
                            if (null != ValueChange)
                                ValueChange(this, new EventArgs());
                        }

                        // Only the release raises MoveObjPosEndChange, marking the end of an edit
                        // after the ObjPosChange or MoveObjPos raised while dragging.
                        if (null != MoveObjPosEndChange)
                            MoveObjPosEndChange(this, new EventArgs());

                        m_pParent.Invalidate();

                        break;
                    }
                case TypeOfAdjInSlider.ObjEndPos:
                    {
                        int nMinPos = m_nObjBeginPos + 100;
                        int nTailBound = nTailPos;
                        if (null != m_RefMultiPosNote)
                        {
                            m_RefMultiPosNote.GetTrimTailBoundPos(ref nMinPos, ref nTailBound);
                            nMinPos = Math.Max(nHeadPos, nMinPos);
                            // As in the move handler, a multi-position end is converted with true.
                            nPos = m_pRuler.PixelToPos(pt.X, true);
                        }
                        m_nObjEndPos = Math.Min(nPos, nTailBound);
                        m_nObjEndPos = Math.Max(m_nObjEndPos, nMinPos);

                        if (null != ObjPosChange)
                            ObjPosChange(this, new EventArgs());

                        if (null != MoveObjPosEndChange)
                            MoveObjPosEndChange(this, new EventArgs());

                        m_pParent.Invalidate();

                        break;
                    }
                case TypeOfAdjInSlider.Marker:
                    {
                        // Marker release repeats the drag calculation but takes no undo snapshot
                        // and does not repaint here.
                        int nOffset = nPos - m_nMouseDownPos;

                        int nNewMarkerTime = m_nOldMarkerTime + nOffset;
                        nNewMarkerTime = Math.Max(nNewMarkerTime, m_nMarkerLeftBound);
                        nNewMarkerTime = Math.Min(nNewMarkerTime, m_nMarkerRightBound);

                        m_RefMultiPosNote.m_listPosInfo[CustomSlider.m_nSelectedMarkerIndex].m_nTime = nNewMarkerTime;

                        if (nCurPos != nNewMarkerTime)
                        {
                            nCurPos = nNewMarkerTime;
                            m_pRuler.SetCurPos(nCurPos);

                            if (null != MarkerPosChange)
                                MarkerPosChange(this, new EventArgs());
                        }
                        break;
                    }
                case TypeOfAdjInSlider.ObjMovePos:
                    {
                        // Same shift and clamp as in the move handler, using the press snapshot.
                        int nOffset = nPos - m_nMouseDownPos;
                        m_nObjBeginPos = m_nOldBeginPos + nOffset;
                        m_nObjEndPos = m_nOldEndPos + nOffset;
                        int nAdjOffset = 0;
                        if (m_nObjBeginPos < nHeadPos)
                        {
                            nAdjOffset = nHeadPos - m_nObjBeginPos;
                        }
                        else if (m_nObjEndPos > nTailPos && null == m_RefMultiPosNote)
                        {
                            nAdjOffset = nTailPos - m_nObjEndPos;
                        }
                        if (nAdjOffset != 0)
                        {
                            m_nObjBeginPos += nAdjOffset;
                            m_nObjEndPos += nAdjOffset;
                        }

                        // MoveObjPos is raised before MoveObjPosEndChange, so handlers see the
                        // final position before the end signal.
                        m_pParent.Refresh();

                        if (null != MoveObjPos)
                            MoveObjPos(this, new EventArgs());
                        if (null != MoveObjPosEndChange)
                            MoveObjPosEndChange(this, new EventArgs());
                        break;
                    }
            }

            // Reset before calling the base so later mouse moves only update the cursor.
            m_adjType = TypeOfAdjInSlider.None;

            // The base handler runs last, after this track has finished its own release.
            base.OnLButtonUp(pt);
        }

        /// <summary>
        /// For example, a track with top 100 and height 30 gives a bar from y 111 to a bottom of
        /// 119.
        /// </summary>
        private Rectangle GetObjectRect()
        {
            // The bar is OBJ_AREA_HEIGHT pixels tall, centred vertically in the track.
            Rectangle rcObject = new Rectangle(0, m_rcCtrl.Top + (m_rcCtrl.Height - OBJ_AREA_HEIGHT) / 2, 0, OBJ_AREA_HEIGHT);
            rcObject.X = m_pRuler.PosToPixel(m_nObjBeginPos);
            // Width comes from the pixel positions of both ends, so it changes with the ruler's
            // scale.
            rcObject.Width = m_pRuler.PosToPixel(m_nObjEndPos) - rcObject.X;

            return rcObject;
        }

        /// <summary>
        /// For example, a 12-pixel-wide bitmap at pixel 200 spans 194 to 206.
        /// </summary>
        private Rectangle GetMarkerPos(int nMarkerPos)
        {
            Rectangle rcObject = GetObjectRect();
            // Marker bitmaps hang below the bar, centred horizontally on their time.
            return new Rectangle(m_pRuler.PosToPixel(nMarkerPos) - m_bmpMarker.Width / 2, rcObject.Bottom, m_bmpMarker.Width, m_bmpMarker.Height);
        }

        /// <summary>
        /// Tests run in priority order: begin edge, end edge, body, then markers, and the first
        /// match returns. Every test except the marker test requires the point to be above the
        /// bar's bottom, which leaves the marker bitmaps drawn below the bar to the last test.
        /// </summary>
        private TypeOfAdjInSlider HitTest(Point pt)
        {
            Rectangle rcObject = GetObjectRect();

            // 得到时间线位置
            int nHeadPos = 0;
            int nTailPos = 0;
            int nCurPos = m_pRuler.GetCurPos();
            m_pRuler.GetBeginEnd(ref nHeadPos, ref nTailPos);

            // 判断对象前端
            if (Math.Abs(rcObject.Left - pt.X) < 5 && pt.Y < rcObject.Bottom)
            {
                // Nothing is editable while the playhead is outside the object, matching the
                // painting rule.
                if (m_nObjBeginPos <= nCurPos && nCurPos <= m_nObjEndPos)
                {
                    // Group notes without multiple positions cannot be trimmed; the check falls
                    // through to the body test and moves instead.
                    if (null == m_RefMultiPosNote && !(m_RefNote is CNoteGroup))
                    {
                        return TypeOfAdjInSlider.ObjBeginPos;
                    }
                    else if (null != m_RefMultiPosNote)
                    {
                        // Both bounds start at zero before the note fills them in.
                        int nMinPos = 0;
                        int nMaxPos = 0;
                        m_RefMultiPosNote.GetTrimHeadBoundPos(ref nMinPos, ref nMaxPos);
                        nMinPos = Math.Max(nHeadPos, nMinPos);
                        // Equal bounds mean no trimming room, so the edge is not offered as a
                        // handle.
                        if (nMinPos != nMaxPos)
                        {
                            return TypeOfAdjInSlider.ObjBeginPos;
                        }
                    }
                }
                else
                {
                    return TypeOfAdjInSlider.None;
                }
            }

            // 判断对象后端
            if (Math.Abs(rcObject.Right - pt.X) < 5 && pt.Y < rcObject.Bottom)
            {
                if (m_nObjBeginPos <= nCurPos && nCurPos <= m_nObjEndPos)
                {
                    if (null == m_RefMultiPosNote && !(m_RefNote is CNoteGroup))
                    {
                        return TypeOfAdjInSlider.ObjEndPos;
                    }
                    else if (null != m_RefMultiPosNote)
                    {
                        int nMinPos = 0;
                        int nMaxPos = 0;
                        // Unlike the begin check, the minimum is not raised to the ruler head
                        // before comparing.
                        m_RefMultiPosNote.GetTrimTailBoundPos(ref nMinPos, ref nMaxPos);
                        if (nMinPos != nMaxPos)
                        {
                            return TypeOfAdjInSlider.ObjEndPos;
                        }
                    }
                }
                else
                {
                    return TypeOfAdjInSlider.None;
                }
            }

            // 对象区域内
            if (rcObject.Left <= pt.X && pt.X < rcObject.Right && pt.Y < rcObject.Bottom)
            {
                if (m_nObjBeginPos <= nCurPos && nCurPos <= m_nObjEndPos)
                {
                    return TypeOfAdjInSlider.ObjMovePos;
                }
                else
                {
                    return TypeOfAdjInSlider.None;
                }
            }

            // 判断Marker
            if (null != m_RefMultiPosNote)
            {
                // Markers are tested in list order, so with overlapping bitmaps the first one in
                // the list decides the mode.
                foreach (PositionInfo posInfo in m_RefMultiPosNote.m_listPosInfo)
                {
                    Rectangle rcMarker = GetMarkerPos(posInfo.m_nTime);
                    if (rcMarker.Contains(pt))
                    {
                        if (m_nObjBeginPos <= nCurPos && nCurPos <= m_nObjEndPos)
                        {
                            return TypeOfAdjInSlider.Marker;
                        }
                        else
                        {
                            return TypeOfAdjInSlider.None;
                        }
                    }
                }
            }

            // Points beside the object, or under it with no marker, start no drag.
            return TypeOfAdjInSlider.None;
        }

        /// <summary>
        /// A multi-position note is also kept in m_RefMultiPosNote so marker drawing and trim
        /// bounds apply; any other note clears it.
        /// </summary>
        internal void SetObjectPos(int nBeginPos, int nEndPos, CNoteObject note)
        {
            m_nObjBeginPos = nBeginPos;
            m_nObjEndPos = nEndPos;
            if (note is CNoteMultiPos)
            {
                m_RefMultiPosNote = (CNoteMultiPos)note;
            }
            else
            {
                m_RefMultiPosNote = null;
            }
            m_RefNote = note;

            // Invalidate queues a repaint, so the new span shows on the next paint.
            m_pParent.Invalidate();
        }

        /// <summary>
        /// Returns the stored positions unchanged, including -1 when unset; after a drag these are
        /// the clamped final values.
        /// </summary>
        internal void GetObjectPos(ref int nBeginPos, ref int nEndPos)
        {
            nBeginPos = m_nObjBeginPos;
            nEndPos = m_nObjEndPos;
        }
    }
}
