/*
 * Handles the mouse-driven reshaping of note objects, typed text entry into notes, and layered
 * drawing of notes over a video preview in a control. HandleObjAdjust rebuilds an edited note from
 * its untouched original plus the total drag offset. It branches on the grabbed handle: move, edge
 * or corner resize, corner radius, callout tail tip, callout opening, or triangle apex.
 * AutoAdjustCalloutPos then puts a rectangular callout's tail base on the side its tip points to.
 * WndProc sends typed characters to the text editor, which ShowTxtEdit attaches and HideTxtEdit
 * detaches. HandlePaint draws theme background notes, the video frame, notes, selection outlines
 * and the drag-select box, and the remaining methods reorder the note lists that set the drawing
 * order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using System.Drawing.Imaging;

namespace DalvoTro
{
    internal partial class LayerWnd : UserControl
    {
        //--------------------------------------------------------------------------------
        private void HandleObjAdjust(CNoteObject curEditNote, CNoteObject OriginalNote, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY, Point pt)
        {
            // Move
            if (m_handleType == TypeOfHandle.All)
            {
                // pt is offset by m_ptPreview to test it against the control's own bounds; a
                // pointer outside the control leaves the note where the last accepted call put it.
                // For example, m_ptPreview (10,10) and pt (-15,5) give x = -5, so the move is
                // ignored.
                int x = pt.X + m_ptPreview.X;
                int y = pt.Y + m_ptPreview.Y;
                if (x < 0 || y < 0 || x > Width || y > Height)
                {
                    return;
                }

                // Each edge is the original edge plus the total drag offset, not the previous
                // position plus a per-event delta, so repeated calls do not drift: an original
                // left of 100 with nOffsetX 25 gives 125 however many mouse events came before.
                curEditNote.m_rcRect.left = (OriginalNote.m_rcRect.left + nOffsetX);
                curEditNote.m_rcRect.right = (OriginalNote.m_rcRect.right + nOffsetX);
                curEditNote.m_rcRect.top = (OriginalNote.m_rcRect.top + nOffsetY);
                curEditNote.m_rcRect.bottom = (OriginalNote.m_rcRect.bottom + nOffsetY);
                // When snapping applies, the moved rect is replaced by the grid's fitted rect of
                // the same width and height. m_curSnapGrid is a field and keeps the result of this
                // search, which is null when no grid point is near.
                if (CanFitToGrid())
                {
                    m_curSnapGrid = FindPtNearGrid(pt);
                    if (m_curSnapGrid != null)
                    {
                        curEditNote.m_rcRect = m_curSnapGrid.GetFitRect(m_nCurPos, curEditNote.m_rcRect.right - curEditNote.m_rcRect.left, curEditNote.m_rcRect.bottom - curEditNote.m_rcRect.top);
                    }
                }
                return;
            }

            //--------------------------
            // Resize Note
            if (m_handleType >= TypeOfHandle.NW && m_handleType <= TypeOfHandle.SE)
            {
                // Holds the rect from before this call's change, used below to put back a pair of
                // edges that would make the rect zero wide or zero tall.
                Area RectCurNoe = curEditNote.m_rcRect;
                // Resizing starts from the original rect, so only the edges tied to the grabbed
                // handle differ from it.
                curEditNote.m_rcRect = OriginalNote.m_rcRect;

                // West-side handles move the left edge and east-side handles the right edge; N and
                // S fall to default and keep the width.
                switch (m_handleType)
                {
                    case TypeOfHandle.NW:
                    case TypeOfHandle.SW:
                    case TypeOfHandle.W:
                        curEditNote.m_rcRect.left = (OriginalNote.m_rcRect.left + nOffsetX);
                        break;
                    case TypeOfHandle.NE:
                    case TypeOfHandle.E:
                    case TypeOfHandle.SE:
                        curEditNote.m_rcRect.right = (OriginalNote.m_rcRect.right + nOffsetX);
                        break;
                    default:
                        break;
                }
                // A zero width is undone for every note that is not a line, and also for Bezier
                // notes, by restoring the previous left and right. Other line notes may end up
                // zero wide, which keeps a vertical line possible.
                if (curEditNote.m_rcRect.left == curEditNote.m_rcRect.right)
                {
                    if (!(curEditNote is CNoteLine) || curEditNote is CNoteBezier)
                    {
                        curEditNote.m_rcRect.left = RectCurNoe.left;
                        curEditNote.m_rcRect.right = RectCurNoe.right;
                    }
                }

                // The same split for the vertical axis: north-side handles move top, south-side
                // handles move bottom, and W and E keep the height.
                switch (m_handleType)
                {
                    case TypeOfHandle.NW:
                    case TypeOfHandle.N:
                    case TypeOfHandle.NE:
                        curEditNote.m_rcRect.top = (OriginalNote.m_rcRect.top + nOffsetY);
                        break;
                    case TypeOfHandle.SW:
                    case TypeOfHandle.S:
                    case TypeOfHandle.SE:
                        curEditNote.m_rcRect.bottom = (OriginalNote.m_rcRect.bottom + nOffsetY);
                        break;
                    default:
                        break;
                }
                // Mirrors the width rule above: a zero height is undone except for line notes that
                // are not Bezier notes.
                if (curEditNote.m_rcRect.top == curEditNote.m_rcRect.bottom)
                {
                    if (!(curEditNote is CNoteLine) || curEditNote is CNoteBezier)
                    {
                        curEditNote.m_rcRect.top = RectCurNoe.top;
                        curEditNote.m_rcRect.bottom = RectCurNoe.bottom;
                    }
                }
                // Runs only after both axes are set, and before the aspect-ratio step, which
                // receives the resulting rect by ref and may change it again.
                curEditNote.NormalizeRect();

                // The aspect-ratio rule is given the original note's position at the current time
                // m_nCurPos.
                HandleKeepAspectRatio(ref curEditNote.m_rcRect, curEditNote, m_handleType, OriginalNote.GetObjPosition(m_nCurPos));

                // The tail tip is stored as fractions of the note rect, so after a resize the
                // fractions are recomputed to keep the tip at the same absolute point. Both rects
                // are first scaled by fRatioX and fRatioY. For example, an original scaled rect
                // spanning 0 to 200 with m_fX 0.75 puts the tip at x 150; if the new rect spans 0
                // to 300, m_fX becomes 0.5.
                if (curEditNote is CNoteRectCallout || curEditNote is CNoteRoundedRectCallout)
                {
                    Area rcOriginal = new Area(0, 0, 0, 0);
                    CNoteObject.ResizeRect(OriginalNote.m_rcRect, ref rcOriginal, 0, 0, fRatioX, fRatioY);

                    Area rcCurrent = new Area(0, 0, 0, 0);
                    CNoteObject.ResizeRect(curEditNote.m_rcRect, ref rcCurrent, 0, 0, fRatioX, fRatioY);

                    // Only the widths are tested here; a zero scaled height is caught by the
                    // separate check further down, which then leaves m_fY as it was.
                    if ((rcCurrent.right - rcCurrent.left) > 0 && (rcOriginal.right - rcOriginal.left) > 0)
                    {
                        CRectCalloutInfo curCallout = null;
                        if (curEditNote is CNoteRectCallout)
                        {
                            curCallout = ((CNoteRectCallout)curEditNote).m_Callout;
                        }
                        else if (curEditNote is CNoteRoundedRectCallout)
                        {
                            curCallout = ((CNoteRoundedRectCallout)curEditNote).m_Callout;
                        }

                        CRectCalloutInfo oriCallout = null;
                        if (OriginalNote is CNoteRectCallout)
                        {
                            oriCallout = ((CNoteRectCallout)OriginalNote).m_Callout;
                        }
                        else if (OriginalNote is CNoteRoundedRectCallout)
                        {
                            oriCallout = ((CNoteRoundedRectCallout)OriginalNote).m_Callout;
                        }

                        // Math.Floor(v + 0.5) rounds the tip to the nearest whole pixel, with
                        // halves rounding up.
                        double ptX = Math.Floor((rcOriginal.left + (rcOriginal.right - rcOriginal.left) * oriCallout.m_fX) + 0.5);
                        double ptY = Math.Floor((rcOriginal.top + (rcOriginal.bottom - rcOriginal.top) * oriCallout.m_fY) + 0.5);

                        if (rcCurrent.right - rcCurrent.left > 0)
                        {
                            curCallout.m_fX = (float)((ptX - rcCurrent.left) / (rcCurrent.right - rcCurrent.left));
                        }

                        if (rcCurrent.bottom - rcCurrent.top > 0)
                        {
                            curCallout.m_fY = (float)((ptY - rcCurrent.top) / (rcCurrent.bottom - rcCurrent.top));
                        }

                        // The tip may now point to a different side of the box, so the tail base
                        // is placed again from the original callout's layout.
                        AutoAdjustCalloutPos(curCallout, oriCallout);
                    }
                }
                else if (curEditNote is CNoteEllipseCallout)
                {
                    // Same tip-preserving recalculation for ellipse callouts, using m_fCallOutX
                    // and m_fCallOutY; unlike the rectangular callouts, no tail base is
                    // repositioned afterwards.
                    Area rcOriginal = new Area(0, 0, 0, 0);
                    CNoteObject.ResizeRect(OriginalNote.m_rcRect, ref rcOriginal, 0, 0, fRatioX, fRatioY);

                    Area rcCurrent = new Area(0, 0, 0, 0);
                    CNoteObject.ResizeRect(curEditNote.m_rcRect, ref rcCurrent, 0, 0, fRatioX, fRatioY);

                    if ((rcCurrent.right - rcCurrent.left > 0) && (rcOriginal.right - rcOriginal.left) > 0)
                    {
                        CNoteEllipseCallout curNote = (CNoteEllipseCallout)curEditNote;
                        CNoteEllipseCallout oriNote = (CNoteEllipseCallout)OriginalNote;
                        double ptX = Math.Floor((rcOriginal.left + (rcOriginal.right - rcOriginal.left) * oriNote.m_fCallOutX) + 0.5);
                        double ptY = Math.Floor((rcOriginal.top + (rcOriginal.bottom - rcOriginal.top) * oriNote.m_fCallOutY) + 0.5);

                        if (rcCurrent.right - rcCurrent.left > 0)
                        {
                            curNote.m_fCallOutX = (float)((ptX - rcCurrent.left) / (rcCurrent.right - rcCurrent.left));
                        }

                        if (rcCurrent.bottom - rcCurrent.top > 0)
                        {
                            curNote.m_fCallOutY = (float)((ptY - rcCurrent.top) / (rcCurrent.bottom - rcCurrent.top));
                        }
                    }
                }			
            }
            else if (m_handleType == TypeOfHandle.Radius)
            {
                // Radius
                if (curEditNote is CNoteRoundedRect)
                {
                    ((CNoteRoundedRect)curEditNote).m_nRadius = ((CNoteRoundedRect)OriginalNote).m_nRadius + nOffsetX;
                    ((CNoteRoundedRect)curEditNote).UpdateSuitableRadius();
                }
            }
            else if (m_handleType == TypeOfHandle.Callout)
            {
                // Dragging the tail tip converts the pixel offset into a fraction of the original
                // rect: with an original width of 200 and nOffsetX 50, m_fX grows by 0.25. The
                // base is then moved to match the side the new tip points to.
                if (curEditNote is CNoteRectCallout || curEditNote is CNoteRoundedRectCallout)
                {
                    CRectCalloutInfo curCallout = null;
                    CRectCalloutInfo oriCallout = null;

                    if (curEditNote is CNoteRectCallout)
                    {
                        curCallout = ((CNoteRectCallout)curEditNote).m_Callout;
                        oriCallout = ((CNoteRectCallout)OriginalNote).m_Callout;
                    }
                    else if (curEditNote is CNoteRoundedRectCallout)
                    {
                        curCallout = ((CNoteRoundedRectCallout)curEditNote).m_Callout;
                        oriCallout = ((CNoteRoundedRectCallout)OriginalNote).m_Callout;
                    }

                    curCallout.m_fX = oriCallout.m_fX + (float)nOffsetX / (float)(OriginalNote.m_rcRect.right - OriginalNote.m_rcRect.left);
                    curCallout.m_fY = oriCallout.m_fY + (float)nOffsetY / (float)(OriginalNote.m_rcRect.bottom - OriginalNote.m_rcRect.top);

                    AutoAdjustCalloutPos(curCallout, oriCallout);
                }
                else if (curEditNote is CNoteEllipseCallout)
                {
                    CNoteEllipseCallout curNote = (CNoteEllipseCallout)curEditNote;
                    CNoteEllipseCallout oriNote = (CNoteEllipseCallout)OriginalNote;
                    curNote.m_fCallOutX = oriNote.m_fCallOutX + (float)nOffsetX / (float)(OriginalNote.m_rcRect.right - OriginalNote.m_rcRect.left);
                    curNote.m_fCallOutY = oriNote.m_fCallOutY + (float)nOffsetY / (float)(OriginalNote.m_rcRect.bottom - OriginalNote.m_rcRect.top);
                }
            }
            else if (m_handleType == TypeOfHandle.CalloutStart)
            {
                if (curEditNote is CNoteRectCallout || curEditNote is CNoteRoundedRectCallout)
                {
                    CRectCalloutInfo curCallout = null;
                    CRectCalloutInfo oriCallout = null;

                    if (curEditNote is CNoteRectCallout)
                    {
                        curCallout = ((CNoteRectCallout)curEditNote).m_Callout;
                        oriCallout = ((CNoteRectCallout)OriginalNote).m_Callout;
                    }
                    else if (curEditNote is CNoteRoundedRectCallout)
                    {
                        curCallout = ((CNoteRoundedRectCallout)curEditNote).m_Callout;
                        oriCallout = ((CNoteRoundedRectCallout)OriginalNote).m_Callout;
                    }
                    // A tail base on the left edge (m_fStartX 0) or the right edge (m_fStartX 1)
                    // slides only vertically. These exact float comparisons rely on
                    // AutoAdjustCalloutPos assigning exactly 0 or 1. The base is clamped to
                    // 0.01..0.99 so it stays off the corners.
                    if (curCallout.m_fStartX == 0 || curCallout.m_fStartX == 1)
                    {
                        curCallout.m_fStartY = oriCallout.m_fStartY + (float)nOffsetY / (float)(OriginalNote.m_rcRect.bottom - OriginalNote.m_rcRect.top);
                        curCallout.m_fStartY = Math.Max(curCallout.m_fStartY, 0.01f);
                        curCallout.m_fStartY = Math.Min(curCallout.m_fStartY, 0.99f);
                        
                        // m_fOpenOffset is adjusted so the far end of the opening stays fixed. On
                        // the left edge the far end is m_fStartY minus m_fOpenOffset: with
                        // m_fStartY 0.5 and an offset of 0.2, the far end is at 0.3. Moving
                        // m_fStartY to 0.4 makes the offset 0.1, so the far end is still at 0.3.
                        if (curCallout.m_fStartX == 0)
                        {
                            curCallout.m_fOpenOffset = oriCallout.m_fOpenOffset - (oriCallout.m_fStartY - curCallout.m_fStartY);
                        }
                        else if (curCallout.m_fStartX == 1)
                        {
                            curCallout.m_fOpenOffset = oriCallout.m_fOpenOffset + (oriCallout.m_fStartY - curCallout.m_fStartY);
                        }
                    }
                    else
                    {
                        // Otherwise the base lies on the top or bottom edge and slides
                        // horizontally, clamped to 0.01..0.99. m_fOpenOffset is again corrected so
                        // the far end stays put: on the top edge the far end is m_fStartX plus
                        // m_fOpenOffset, and on the bottom edge it is m_fStartX minus
                        // m_fOpenOffset.
                        curCallout.m_fStartX = oriCallout.m_fStartX + (float)nOffsetX / (float)(OriginalNote.m_rcRect.right - OriginalNote.m_rcRect.left);
                        curCallout.m_fStartX = Math.Max(curCallout.m_fStartX, 0.01f);
                        curCallout.m_fStartX = Math.Min(curCallout.m_fStartX, 0.99f);
                        
                        if (curCallout.m_fStartY == 0)
                        {
                            curCallout.m_fOpenOffset = oriCallout.m_fOpenOffset + (oriCallout.m_fStartX - curCallout.m_fStartX);
                        }
                        else if (curCallout.m_fStartY == 1)
                        {
                            curCallout.m_fOpenOffset = oriCallout.m_fOpenOffset - (oriCallout.m_fStartX - curCallout.m_fStartX);
                        }
                    }    
                }
                else if (curEditNote is CNoteEllipseCallout)
                {
                    // For an ellipse callout the start handle sets an angle rather than a
                    // fraction. It is the direction from the centre of the note rect, scaled by
                    // fRatioX and fRatioY, to pt, in degrees.
                    Area rcCurrent = new Area(0, 0, 0, 0);
                    CNoteObject.ResizeRect(curEditNote.m_rcRect, ref rcCurrent, 0, 0, fRatioX, fRatioY);

                    CNoteEllipseCallout curNote = (CNoteEllipseCallout)curEditNote;
                    CNoteEllipseCallout oriNote = (CNoteEllipseCallout)OriginalNote;

                    // The centre uses integer division, so odd spans round toward zero.
                    int cx = (rcCurrent.left + rcCurrent.right) / 2;
                    int cy = (rcCurrent.top + rcCurrent.bottom) / 2;
                    // Atan2 yields -180..180; adding 360 to negatives maps the angle into 0..360.
                    // Screen y grows downward, so angles increase clockwise on screen.
                    double retAngle = Math.Atan2((double)(pt.Y - cy), (double)(pt.X - cx)) * 180 / Math.PI;
                    if (retAngle < 0)
                    {
                        retAngle += 360;
                    }
                    curNote.m_fStartAngle = (float)retAngle;
                    // The sweep shrinks by as much as the start advanced, so the arc's end angle
                    // stays fixed: with a start of 30 and a sweep of 40 (ending at 70), a new
                    // start of 50 gives a sweep of 20, still ending at 70.
                    curNote.m_fSweepAngle = oriNote.m_fSweepAngle - (curNote.m_fStartAngle - oriNote.m_fStartAngle);

                    // A single wrap by 360 brings the sweep back into 0..360 for the usual small
                    // changes.
                    if (curNote.m_fSweepAngle < 0)
                    {
                        curNote.m_fSweepAngle += 360;
                    }
                    else if (curNote.m_fSweepAngle >= 360)
                    {
                        curNote.m_fSweepAngle -= 360;
                    }				
                }	
            }
            else if (m_handleType == TypeOfHandle.CalloutEnd)
            {
                // The end handle moves the far end of the opening along whichever edge the base
                // sits on. The edges are checked in the order top, right, bottom, left, so a base
                // on the top-right corner is treated as top.
                if (curEditNote is CNoteRectCallout || curEditNote is CNoteRoundedRectCallout)
                {
                    CRectCalloutInfo curCallout = null;
                    CRectCalloutInfo oriCallout = null;

                    if (curEditNote is CNoteRectCallout)
                    {
                        curCallout = ((CNoteRectCallout)curEditNote).m_Callout;
                        oriCallout = ((CNoteRectCallout)OriginalNote).m_Callout;
                    }
                    else if (curEditNote is CNoteRoundedRectCallout)
                    {
                        curCallout = ((CNoteRoundedRectCallout)curEditNote).m_Callout;
                        oriCallout = ((CNoteRoundedRectCallout)OriginalNote).m_Callout;
                    }

                    // On the top edge the far end is m_fStartX plus m_fOpenOffset. The clamps keep
                    // it within 0.01..0.99: with m_fStartX 0.3 and a raw offset of 0.8, the offset
                    // is cut to 0.69, putting the far end at 0.99.
                    if (curCallout.m_fStartY == 0)
                    {
                        curCallout.m_fOpenOffset = oriCallout.m_fOpenOffset + (float)nOffsetX / (float)(OriginalNote.m_rcRect.right - OriginalNote.m_rcRect.left);
                        curCallout.m_fOpenOffset = Math.Max(curCallout.m_fOpenOffset, 0.01f - curCallout.m_fStartX);
                        curCallout.m_fOpenOffset = Math.Min(curCallout.m_fOpenOffset, 0.99f - curCallout.m_fStartX);
                    }
                    else if (curCallout.m_fStartX == 1)
                    {
                        curCallout.m_fOpenOffset = oriCallout.m_fOpenOffset + (float)nOffsetY / (float)(OriginalNote.m_rcRect.bottom - OriginalNote.m_rcRect.top);
                        curCallout.m_fOpenOffset = Math.Max(curCallout.m_fOpenOffset, 0.01f - curCallout.m_fStartY);
                        curCallout.m_fOpenOffset = Math.Min(curCallout.m_fOpenOffset, 0.99f - curCallout.m_fStartY);
                    }
                    else if (curCallout.m_fStartY == 1)
                    {
                        curCallout.m_fOpenOffset = oriCallout.m_fOpenOffset - (float)nOffsetX / (float)(OriginalNote.m_rcRect.right - OriginalNote.m_rcRect.left);
                        curCallout.m_fOpenOffset = Math.Min(curCallout.m_fOpenOffset, curCallout.m_fStartX - 0.01f);
                        curCallout.m_fOpenOffset = Math.Max(curCallout.m_fOpenOffset, curCallout.m_fStartX - 0.99f);
                    }
                    else if (curCallout.m_fStartX == 0)
                    {
                        curCallout.m_fOpenOffset = oriCallout.m_fOpenOffset - (float)nOffsetY / (float)(OriginalNote.m_rcRect.bottom - OriginalNote.m_rcRect.top);
                        curCallout.m_fOpenOffset = Math.Min(curCallout.m_fOpenOffset, curCallout.m_fStartY - 0.01f);
                        curCallout.m_fOpenOffset = Math.Max(curCallout.m_fOpenOffset, curCallout.m_fStartY - 0.99f);
                    }
                }
                else if (curEditNote is CNoteEllipseCallout)
                {
                    // The end handle sets the sweep from the start angle to the pointer's angle,
                    // measured as in the start-handle case above.
                    Area rcCurrent = new Area(0, 0, 0, 0);
                    CNoteObject.ResizeRect(curEditNote.m_rcRect, ref rcCurrent, 0, 0, fRatioX, fRatioY);

                    CNoteEllipseCallout curNote = (CNoteEllipseCallout)curEditNote;
                    CNoteEllipseCallout oriNote = (CNoteEllipseCallout)OriginalNote;

                    int cx = (rcCurrent.left + rcCurrent.right) / 2;
                    int cy = (rcCurrent.top + rcCurrent.bottom) / 2;
                    double retAngle = Math.Atan2((double)(pt.Y - cy), (double)(pt.X - cx)) * 180 / Math.PI;
                    if (retAngle < 0)
                    {
                        retAngle += 360;
                    }

                    // The difference is wrapped into 0..360: a start of 300 with the pointer at 20
                    // degrees gives -280, which wraps to 80.
                    curNote.m_fSweepAngle = (float)(retAngle - curNote.m_fStartAngle);

                    if (curNote.m_fSweepAngle < 0)
                    {
                        curNote.m_fSweepAngle += 360;
                    }
                    else if (curNote.m_fSweepAngle >= 360)
                    {
                        curNote.m_fSweepAngle -= 360;
                    }
                }
            }
            else if (m_handleType == TypeOfHandle.Vertex)
            {
                // Vertex
                if (curEditNote is CNoteTriangle)
                {
                    // The triangle apex is stored as a fraction of the current width. It is turned
                    // into pixels, shifted by the drag, turned back into a fraction and clamped to
                    // 0..1: with w 200, an original fraction of 0.5 and nOffsetX 30, the result is
                    // (100 + 30) / 200 = 0.65.
                    int w = (curEditNote.m_rcRect.right - curEditNote.m_rcRect.left);
                    int offsetX = nOffsetX;
                    ((CNoteTriangle)curEditNote).m_fVertexXOffset = (((CNoteTriangle)OriginalNote).m_fVertexXOffset * w + offsetX) / w;
                    ((CNoteTriangle)curEditNote).m_fVertexXOffset = Math.Min(((CNoteTriangle)curEditNote).m_fVertexXOffset, 1);
                    ((CNoteTriangle)curEditNote).m_fVertexXOffset = Math.Max(((CNoteTriangle)curEditNote).m_fVertexXOffset, 0);
                }
            }		
        }

        /// <summary>
        /// Puts a rectangular callout's tail base on the side its tip points to, keeping the base's
        /// distance from a corner as it was in the original. The first if/else chain takes the
        /// original tip fractions and tests m_fX, m_fY, their sum and difference, and the 0.5
        /// midlines to pick a segment. It then reads fOffset, the distance of the base from that
        /// segment's reference corner. The second chain runs the same tests on the current tip and
        /// writes m_fStartX and m_fStartY from fOffset. For example, an original tip at (0.25,
        /// -0.5) with m_fStartX 0.2 matches the first test, so fOffset is 0.2. If the current tip
        /// is at (1.5, 0.25), the third test matches, giving m_fStartX 1 and m_fStartY 0.2: the
        /// base is on the right edge, 0.2 from the top.
        /// </summary>
        public void AutoAdjustCalloutPos(CRectCalloutInfo curCallout, CRectCalloutInfo oriCallout)
        {
            // If no test matches, fOffset stays 0. One such case is an original tip with m_fX
            // exactly 0.5 above the box.
            float fOffset = 0;
            // Origianl Position
            if (oriCallout.m_fX - oriCallout.m_fY > 0 && oriCallout.m_fX < 0.5f)
            {
                fOffset = oriCallout.m_fStartX;
            }
            else if (oriCallout.m_fX > 0.5f && oriCallout.m_fX + oriCallout.m_fY < 1)
            {
                // For segments whose base is measured from the far corner, fOffset counts from
                // that corner to the far end of the opening, so the opening keeps its distance
                // from that corner.
                fOffset = 1 - (oriCallout.m_fStartX + oriCallout.m_fOpenOffset);
            }
            else if (oriCallout.m_fX + oriCallout.m_fY > 1 && oriCallout.m_fY < 0.5f)
            {
                fOffset = oriCallout.m_fStartY;
            }
            else if (oriCallout.m_fY > 0.5 && oriCallout.m_fX - oriCallout.m_fY > 0)
            {
                fOffset = 1.0f - (oriCallout.m_fStartY + oriCallout.m_fOpenOffset);
            }
            else if (oriCallout.m_fX > 0.5 && oriCallout.m_fX - oriCallout.m_fY < 0)
            {
                fOffset = 1.0f - oriCallout.m_fStartX;
            }
            else if (oriCallout.m_fX < 0.5 && oriCallout.m_fX + oriCallout.m_fY > 1)
            {
                fOffset = oriCallout.m_fStartX - oriCallout.m_fOpenOffset;
            }
            else if (oriCallout.m_fY > 0.5 && oriCallout.m_fX + oriCallout.m_fX < 1)
            {
                fOffset = 1.0f - oriCallout.m_fStartY;
            }
            else if (oriCallout.m_fY < 0.5 && oriCallout.m_fX - oriCallout.m_fY < 0)
            {
                fOffset = oriCallout.m_fStartY - oriCallout.m_fOpenOffset;
            }

            // Current Poisiotn
            if (curCallout.m_fX - curCallout.m_fY > 0 && curCallout.m_fX < 0.5f)
            {
                curCallout.m_fStartX = fOffset;
                curCallout.m_fStartY = 0;
            }
            else if (curCallout.m_fX > 0.5 && curCallout.m_fX + curCallout.m_fY < 1)
            {
                // Mirrors the far-corner measurement: the base is placed so that base plus
                // m_fOpenOffset lies fOffset from the right end of the top edge.
                curCallout.m_fStartX = 1.0f - fOffset - curCallout.m_fOpenOffset;
                curCallout.m_fStartY = 0;
            }
            else if (curCallout.m_fX + curCallout.m_fY > 1 && curCallout.m_fY < 0.5)
            {
                curCallout.m_fStartX = 1;
                curCallout.m_fStartY = fOffset;
            }
            else if (curCallout.m_fY > 0.5 && curCallout.m_fX - curCallout.m_fY > 0)
            {
                curCallout.m_fStartX = 1;
                curCallout.m_fStartY = 1.0f - fOffset - curCallout.m_fOpenOffset;
            }
            else if (curCallout.m_fX > 0.5 && curCallout.m_fX - curCallout.m_fY < 0)
            {
                curCallout.m_fStartX = 1.0f - fOffset;
                curCallout.m_fStartY = 1;
            }
            else if (curCallout.m_fX < 0.5 && curCallout.m_fX + curCallout.m_fY > 1)
            {
                curCallout.m_fStartX = fOffset + curCallout.m_fOpenOffset;
                curCallout.m_fStartY = 1;
            }
            else if (curCallout.m_fY > 0.5 && curCallout.m_fX + curCallout.m_fX < 1)
            {
                curCallout.m_fStartX = 0;
                curCallout.m_fStartY = 1.0f - fOffset;
            }
            else if (curCallout.m_fY < 0.5 && curCallout.m_fX - curCallout.m_fY < 0)
            {
                curCallout.m_fStartX = 0;
                curCallout.m_fStartY = fOffset + curCallout.m_fOpenOffset;
            }
        }
        //--------------------------------------------------------------------------------


        //--------------------------------------------------------------------------------
        protected override void WndProc(ref Message m)
        {
            // Text Edit
            if (m.Msg == 0x0102 && m_curEditNote != null && m_curEditNote is CNoteShape)
            {
                if ((System.UInt16)m.WParam == 27 && m_TextEditor.IsEditing()) // ESC
                {
                    HideTxtEdit();
                }
                else
                {
                    Global.WriteLog("Act: Edit Area edit text use keyboard");
                    if (!m_TextEditor.IsEditing())
                    {
                        ShowTxtEdit(true);
                    }
                    // The caret timer is reset and the control repainted only when the editor
                    // reports that it accepted the character.
                    if (m_TextEditor.HandleAddChar((char)m.WParam))
                    {
                        ResetIBeamTimer();
                        Invalidate();
                    }
                }
            }

            // The base handler runs after the text handling, so the control's normal processing
            // still sees every message.
            base.WndProc(ref m);
            // After the left button is released in Bezier drawing mode, mouse capture is taken
            // again so this window keeps receiving mouse input even when the pointer leaves it.
            if (m.Msg == 0x0202 /* WM_LBUTTONUP */ &&
                    m_EditMode == LayerWndEditMode.Edit_EditNoteBezier)
            {
                // Handle drag view when curve drawing mode
                Win32API.SetCapture(this.Handle);
                return;
            }
        }

        /// <summary>
        /// Attaches the text editor to the current shape note, shares the undo manager, and gives
        /// it the font, text rect and alignment scaled to the preview. Does nothing unless the
        /// current note is a shape.
        /// </summary>
        private void ShowTxtEdit(bool bSelectLastChar)
        {
            if (m_curEditNote != null && m_curEditNote is CNoteShape)
            {
                CNoteShape curNote = (CNoteShape)m_curEditNote;
                m_TextEditor.SetTarget(curNote);
                m_TextEditor.m_curUndoMgr = m_curUndoMgr;
                m_TextEditor.m_bNeedChecking = true;

                // Text is shown at preview scale, using the width ratio for the font: with a
                // source width of 1920 and a preview width of 960, a 24-point font is shown at 12.
                float fRatio = (float)m_sizePreview.Width / (float)m_sizeSrc.Width;
                Font scaleFont = new Font(curNote.m_ntNoteText.m_fontFamily, curNote.m_ntNoteText.m_fFontSize * fRatio, curNote.m_ntNoteText.m_fontStyle);

                // The text rect is computed with origin (0,0) because HandlePaint translates the
                // graphics by m_ptPreview before drawing.
                RectangleF scaleTxtRect = curNote.GetResizedTextRect(0, 0, m_sizePreview.Width, m_sizePreview.Height, m_sizeSrc.Width, m_sizeSrc.Height);
                StringFormat scaleStrFormat = new StringFormat();
                scaleStrFormat.Alignment = curNote.m_ntNoteText.m_Alignment;
                scaleStrFormat.LineAlignment = curNote.m_ntNoteText.m_LineAlignment;
                m_TextEditor.InitTextInfo(scaleFont, scaleTxtRect, scaleStrFormat);
                if (bSelectLastChar)
                {
                    m_TextEditor.SelectLastChar();
                }

                // IBeamTimer runs only while editing; HideTxtEdit turns it off again.
                IBeamTimer.Enabled = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Detaches the editor from any note, stops IBeamTimer and repaints so the editing display
        /// disappears.
        /// </summary>
        public void HideTxtEdit()
        {
            m_TextEditor.SetTarget(null);

            IBeamTimer.Enabled = false;
            Invalidate();
        }

        private void LayerWnd_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            HandlePaint(sender, e);
        }

        /// <summary>
        /// Drawing order sets what appears on top: theme background notes, then the video frame,
        /// then ordinary notes, the video cursor and the teacher note, then all selection outlines,
        /// then the drag-select box. Later items paint over earlier ones.
        /// </summary>
        protected virtual void HandlePaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The shadow bitmap is stretched as a nine-grid around the preview, with margins of 6
            // pixels on the left and top and 14 on the right and bottom.
            Rectangle rcShadow = new Rectangle(m_ptPreview.X - 6, m_ptPreview.Y - 6, m_sizePreview.Width + 6 + 14, m_sizePreview.Height + 6 + 14);
            Global.DrawNineGrid(e.Graphics, rcShadow, m_bmpShadow, 6, 6, 14, 14);

            // From here until the matching reverse translation, notes draw in preview coordinates
            // with the preview's top-left at (0,0).
            e.Graphics.TranslateTransform(m_ptPreview.X, m_ptPreview.Y);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            Win32API.POINT pp;
            // Theme BK  Note
            if (m_listThemeBK != null)
            {
                foreach (CNoteObject note in m_listThemeBK)
                {
                    // A note is visible when m_nStartTime <= m_nCurPos < m_nEndTime, so a note
                    // ending at 500 is not drawn at position 500.
                    if (note.m_nStartTime <= m_nCurPos && m_nCurPos < note.m_nEndTime)
                    {
                        note.DrawNote(e.Graphics, 0, 0, m_sizePreview.Width, m_sizePreview.Height, m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);
                    }
                }
            }
            // Normal Note
            int nTemp1 = m_nStartPos;
            // The video frame starts at the first teacher note's start time if a teacher note
            // exists in normal mode, otherwise at m_nStartPos.
            if (m_listNote != null && m_DrawMode == NoteDrawMode.Draw_Normal)
            {
                foreach (CNoteObject note in m_listNote)
                {
                    if (note is CNoteTeacher)
                    {
                        nTemp1 = note.m_nStartTime;
                        break;
                    }
                }
            }



            if (m_DrawMode == NoteDrawMode.Draw_Normal && nTemp1 <= m_nCurPos && FrmMedia.m_FormType == TypeOfMediaForm.EditMedia)
            {
                // The device context from GetHdc does not carry the Graphics translation, so its
                // viewport origin is shifted by m_ptPreview for the native draw. It is shifted
                // back before ReleaseHdc so later GDI+ drawing is not displaced.
                IntPtr pEditDC = e.Graphics.GetHdc();
                Win32API.OffsetViewportOrgEx(pEditDC, m_ptPreview.X, m_ptPreview.Y, out pp);
                if (fsplayer != null)
                {
                    fsplayer.ExportFrame(pEditDC);
                }
                Win32API.OffsetViewportOrgEx(pEditDC, -m_ptPreview.X, -m_ptPreview.Y, out pp);
                e.Graphics.ReleaseHdc();
            }
            if (m_listNote != null)
            {
                // In the other draw modes no video is drawn. Every visible note, teacher notes
                // included, is drawn in list order, then outlines for theme and normal notes are
                // drawn on top.
                if (m_DrawMode != NoteDrawMode.Draw_Normal)
                {
                    foreach (CNoteObject note in m_listNote)
                    {
                        if (note.m_nStartTime <= m_nCurPos && m_nCurPos < note.m_nEndTime)
                        {
                            note.DrawNote(e.Graphics, 0, 0, m_sizePreview.Width, m_sizePreview.Height, m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);
                        }
                    }
                    foreach (CNoteObject note in m_listThemeBK)
                    {
                        if (note.m_nStartTime <= m_nCurPos && m_nCurPos < note.m_nEndTime)
                        {
                            note.DrawNoteSelectOutline(e.Graphics, 0, 0, m_sizePreview.Width, m_sizePreview.Height, m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);
                        }
                    }
                    foreach (CNoteObject note in m_listNote)
                    {
                        if (note.m_nStartTime <= m_nCurPos && m_nCurPos < note.m_nEndTime)
                        {
                            note.DrawNoteSelectOutline(e.Graphics, 0, 0, m_sizePreview.Width, m_sizePreview.Height, m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);
                        }
                    }

                }
                else
                {
                    // In normal mode teacher notes are held back and drawn after the video cursor,
                    // so they appear above it. If the list has several teacher notes, this loop
                    // keeps the last one. It is drawn whatever its time range, while nTemp1 used
                    // the first one.
                    CNoteObject curTeacherNote = null;
                    // Teacher note
                    foreach (CNoteObject note in m_listNote)
                    {
                        if (note is CNoteTeacher)
                        {
                            curTeacherNote = note;
                        }
                        else if (note.m_nStartTime <= m_nCurPos && m_nCurPos < note.m_nEndTime)
                        {
                            note.DrawNote(e.Graphics, 0, 0, m_sizePreview.Width, m_sizePreview.Height, m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);
                        }
                    }

                    // The video cursor is drawn through the same viewport-offset sequence as the
                    // frame above.
                    if (nTemp1 <= m_nCurPos && FrmMedia.m_FormType == TypeOfMediaForm.EditMedia)
                    {
                        IntPtr pEditDC = e.Graphics.GetHdc();
                        Win32API.OffsetViewportOrgEx(pEditDC, m_ptPreview.X, m_ptPreview.Y, out pp);
                        if (fsplayer != null)
                        {
                            fsplayer.DrawCursor(pEditDC);
                        }
                        Win32API.OffsetViewportOrgEx(pEditDC, -m_ptPreview.X, -m_ptPreview.Y, out pp);
                        e.Graphics.ReleaseHdc();
                    }
                    if (curTeacherNote != null)
                    {
                        curTeacherNote.DrawNote(e.Graphics, 0, 0, m_sizePreview.Width, m_sizePreview.Height, m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);
                    }

                    foreach (CNoteObject note in m_listThemeBK)
                    {
                        if (note.m_nStartTime <= m_nCurPos && m_nCurPos < note.m_nEndTime)
                        {
                            note.DrawNoteSelectOutline(e.Graphics, 0, 0, m_sizePreview.Width, m_sizePreview.Height, m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);
                        }
                    }
                    // Outlines come after all fills so no note body hides another's selection
                    // outline. The teacher note's outline is drawn last, matching its body.
                    foreach (CNoteObject note in m_listNote)
                    {
                        if (!(note is CNoteTeacher) && note.m_nStartTime <= m_nCurPos && m_nCurPos < note.m_nEndTime)
                        {
                            note.DrawNoteSelectOutline(e.Graphics, 0, 0, m_sizePreview.Width, m_sizePreview.Height, m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);
                        }
                    }
                    if (curTeacherNote != null)
                    {
                        curTeacherNote.DrawNoteSelectOutline(e.Graphics, 0, 0, m_sizePreview.Width, m_sizePreview.Height, m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);
                    }
                }
            }
            // Undoes the preview translation so the drag-select box is drawn in control
            // coordinates.
            e.Graphics.TranslateTransform(-m_ptPreview.X, -m_ptPreview.Y);

            // Drag Select
            if (m_EditMode == LayerWndEditMode.Edit_DragSel)
            {
                // The box is normalised from the two drag corners, and 1 is added so even a
                // zero-length drag shows one pixel. Begin (50,40) and end (20,60) give x 20, y 40,
                // width 31 and height 21.
                Rectangle rc = new Rectangle();
                rc.X = Math.Min(m_nDragSelEndX, m_nDragSelBeginX);
                rc.Y = Math.Min(m_nDragSelEndY, m_nDragSelBeginY);
                rc.Width = Math.Abs(m_nDragSelEndX - m_nDragSelBeginX) + 1;
                rc.Height = Math.Abs(m_nDragSelEndY - m_nDragSelBeginY) + 1;

                Brush sfb = new SolidBrush(Color.FromArgb(66, 50, 155, 255));
                e.Graphics.FillRectangle(sfb, rc);
                Pen sfp = new Pen(Color.FromArgb(128, 50, 155, 255), 2.0f);
                e.Graphics.DrawRectangle(sfp, rc);

                sfb.Dispose();
            }
        }
        //--------------------------------------------------------------------------------
        private void ObjListSwap(int index1, int index2, List<CNoteObject> listNote)
        {
            // Out-of-range indices make the swap a silent no-op rather than throwing.
            if (index1 < 0 || index1 >= listNote.Count)
            {
                return;
            }
            if (index2 < 0 || index2 >= listNote.Count)
            {
                return;
            }
            CNoteObject temp = listNote[index1];
            listNote[index1] = listNote[index2];
            listNote[index2] = temp;
        }

        /// <summary>
        /// Later entries are drawn later and so appear in front. Walking from the end, each
        /// selected note is moved to destIndex, the next free slot from the top, which keeps the
        /// selected notes in their original relative order. Removing at i only shifts entries
        /// already visited, so the loop stays correct. For example, [A*,B,C*,D] becomes [A,B,D,C]
        /// and then [B,D,A,C].
        /// </summary>
        private void BringSelectedNoteToFront(List<CNoteObject> listNote)
        {
            int destIndex = listNote.Count - 1;
            for (int i = destIndex; i >= 0; --i)
            {
                if (listNote[i].m_bSelected)
                {
                    if (i != destIndex)
                    {
                        CNoteObject temp = listNote[i];
                        listNote.RemoveAt(i);
                        listNote.Insert(destIndex, temp);
                    }
                    --destIndex;
                }
            }
        }

        public void BringToFrontItem_Click(object sender, EventArgs e)
        {
            Global.WriteLog("Act: Edit Area object BringToFront");

            // The undo snapshot is taken before either list changes, so undo restores the previous
            // order.
            if (m_curUndoMgr != null)
            {
                m_curUndoMgr.CheckInUndo((int)UndoType.NoteAdjust, null);
            }

            // Selected notes in both lists are raised, each within its own list.
            BringSelectedNoteToFront(m_listNote);
            BringSelectedNoteToFront(m_listThemeBK);

            Invalidate();
            // Both events are raised only after both lists are reordered and a repaint is
            // requested.
            if (OnNoteZOrderChanged != null)
            {
                OnNoteZOrderChanged(this, new System.EventArgs());
            }
            if (OnNoteAdjusting != null)
            {
                OnNoteAdjusting(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Runs the same walk as BringSelectedNoteToFront without moving anything. It returns true
        /// as soon as a selected note is not already in the run at the top: [A,B*,C*] gives false,
        /// while [A*,B,C*] gives true.
        /// </summary>
        private bool CanBringToFront(List<CNoteObject> listNote)
        {
            int destIndex = listNote.Count - 1;
            for (int i = destIndex; i >= 0; --i)
            {
                if (listNote[i].m_bSelected)
                {
                    if (i != destIndex)
                    {
                        return true;
                    }
                    --destIndex;
                }
            }
            return false;
        }

        public bool CanBringToFront()
        {
            return CanBringToFront(m_listNote) || CanBringToFront(m_listThemeBK);
        }

        /// <summary>
        /// Mirror of BringSelectedNoteToFront from the start of the list. Each selected note goes
        /// to the next free slot at the bottom, keeping the selected notes' relative order.
        /// Inserting below i shifts only entries already visited, so the walk over later indices is
        /// unaffected.
        /// </summary>
        private void SendSelectedNoteToBack(List<CNoteObject> listNote)
        {
            int destIndex = 0;
            for (int i = destIndex; i < listNote.Count; ++i)
            {
                if (listNote[i].m_bSelected)
                {
                    if (i != destIndex)
                    {
                        CNoteObject temp = listNote[i];
                        listNote.RemoveAt(i);
                        listNote.Insert(destIndex, temp);
                    }
                    ++destIndex;
                }
            }
        }
    }
}
