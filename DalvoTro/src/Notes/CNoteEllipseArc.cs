/*
 * Draws an elliptical arc note: a section of the ellipse inscribed in the note's rectangle, set by
 * a start angle and a sweep in degrees. The two callout-point methods find the arc's ends on the
 * ellipse. Handle drawing and HitTest both use those ends, so the handles shown and the spots that
 * react to clicks stay in the same place. The angles travel with the note through the shape extra
 * data, Duplicate and CopyData.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    public class CNoteEllipseArc : CNoteEllipse
    {
        // export
        public float m_fStartAngle;
        /// <summary>
        /// Angles follow GDI+: degrees clockwise from the positive x-axis, because y grows
        /// downward. The arc ends at start plus sweep.
        /// </summary>
        public float m_fSweepAngle;

        public CNoteEllipseArc(TypeOfNote type = TypeOfNote.EllipseArc) : base(type)
        {
            // The defaults give a quarter arc from the top of the ellipse (270) clockwise to its
            // right side (270 + 90 = 360).
            m_fStartAngle = 270f;
            m_fSweepAngle = 90f;
        }

        // export
        public Point GetCalloutStartPoint(Rectangle rect)
        {
            // A 1-degree arc ending exactly at the start angle is added, so the path's last point
            // is the arc's start on the ellipse, truncated to whole pixels. An empty or inverted
            // rectangle falls back to its center, computed with integer division.
            if (rect.Width > 0 && rect.Height > 0)
            {
                GraphicsPath dp = new GraphicsPath();
                dp.AddArc(rect, m_fStartAngle - 1, 1);
                PointF ptLast = dp.GetLastPoint();
                return new Point((int)ptLast.X, (int)ptLast.Y);
            }
            else
            {
                return new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
            }
        }
        // export
        public Point GetCalloutEndPoint(Rectangle rect)
        {
            if (rect.Width > 0 && rect.Height > 0)
            {
                GraphicsPath dp = new GraphicsPath();
                // Same method as the start point, but the 1-degree arc ends at start plus sweep.
                // For the defaults it runs from 359 to 360, the ellipse's rightmost point.
                dp.AddArc(rect, m_fStartAngle + m_fSweepAngle - 1, 1);
                PointF ptLast = dp.GetLastPoint();
                return new Point((int)ptLast.X, (int)ptLast.Y);
            }
            else
            {
                return new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
            }
        }
        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
            GraphicsPath dp = new GraphicsPath();

            if (rect.Width > 0 && rect.Height > 0)
            {
                // For filling, a zero-length line to the center is appended and the figure is
                // closed. GDI+ then joins the arc end to the center and the center back to the arc
                // start, giving a pie wedge. The outline path holds the bare arc, and a degenerate
                // rectangle yields an empty path.
                if (bForFillPath)
                {
                    Point ptCenter = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                    dp.StartFigure();
                    dp.AddArc(rect, m_fStartAngle, m_fSweepAngle);
                    dp.AddLine(ptCenter, ptCenter);
                    dp.CloseFigure();
                }
                else
                {
                    dp.AddArc(rect, m_fStartAngle, m_fSweepAngle);
                }
            }

            return dp;
        }
        protected override void DrawSelectOutline(Graphics g, Rectangle rect, float fRatio)
        {
            base.DrawSelectOutline(g, rect, fRatio);
            Pen sysPen = new Pen(Color.Black);
            Brush sysBrush = new SolidBrush(Color.CornflowerBlue);
            Point ptStart = GetCalloutStartPoint(rect);
            // Each handle is a 7x7 square centered on its point, 3 pixels either side. The border
            // is drawn one pixel smaller because DrawRectangle covers width + 1 pixels.
            Rectangle rcStart = new Rectangle(ptStart.X - 3, ptStart.Y - 3, 7, 7);
            g.FillRectangle(sysBrush, rcStart.Left, rcStart.Top, rcStart.Width, rcStart.Height);
            g.DrawRectangle(sysPen, rcStart.Left, rcStart.Top, rcStart.Width - 1, rcStart.Height - 1);

            ptStart = GetCalloutEndPoint(rect);
            rcStart = new Rectangle(ptStart.X - 3, ptStart.Y - 3, 7, 7);
            g.FillRectangle(sysBrush, rcStart.Left, rcStart.Top, rcStart.Width, rcStart.Height);
            g.DrawRectangle(sysPen, rcStart.Left, rcStart.Top, rcStart.Width - 1, rcStart.Height - 1);

            sysBrush.Dispose();
            sysPen.Dispose();
        }

        // global coordinate
        public override TypeOfHandle HitTest(Point pt, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, int nCurPos)
        {
            // current ratio
            float fRatioX = (float)(nWidth - nOffsetX * 2) / (float)nSrcWidth;
            // The scale is the view size less the offset on both sides, divided by the source
            // size. For example, a width of 820 with offset 10 over a source of 800 gives (820 -
            // 20) / 800 = 1.0.
            float fRatioY = (float)(nHeight - nOffsetY * 2) / (float)nSrcHeight;

            Area rcItem = new Area(0, 0, 0, 0);
            CNoteObject.ResizeRect(m_rcRect, ref rcItem, nOffsetX, nOffsetY, fRatioX, fRatioY);
            Rectangle rect = new Rectangle(rcItem.left, rcItem.top, rcItem.right - rcItem.left, rcItem.bottom - rcItem.top);

            // Handles react only while the note is selected. The start handle is tested first, so
            // it wins where the two squares overlap, and a miss falls through to the base test.
            if (m_bSelected)
            {
                // callout
                Point ptStart = GetCalloutStartPoint(rect);
                Rectangle rcStart = new Rectangle(ptStart.X - 3, ptStart.Y - 3, 7, 7);
                if (rcStart.Contains(pt))
                {
                    return TypeOfHandle.CalloutStart;
                }

                ptStart = GetCalloutEndPoint(rect);
                rcStart = new Rectangle(ptStart.X - 3, ptStart.Y - 3, 7, 7);
                if (rcStart.Contains(pt))
                {
                    return TypeOfHandle.CalloutEnd;
                }
            }

            return base.HitTest(pt, nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight, nCurPos);
        }

        protected override void PrepareShapeExtraData(CShapeExtraData shapeExtraData)
        {   // pack shape extra data
            base.PrepareShapeExtraData(shapeExtraData);
            shapeExtraData.m_fStartAngle = m_fStartAngle;
            shapeExtraData.m_fSweepAngle = m_fSweepAngle;
        }

        // export
        public override CNoteObject Duplicate()
        {   // duplicate self
            CNoteEllipseArc note = new CNoteEllipseArc(TypeOfNote.EllipseArc);
            note.CopyData(this);        // deep copy
            return note;
        }
        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);
            // Angles are copied only from another arc, and callout notes count as arcs. Any other
            // source gives only the base part, and this note keeps its own angles.
            if (noteSrc is CNoteEllipseArc)
            {   // copy specific for inherit class 
                // only need specifiy the specific property of inherit class
                CNoteEllipseArc noteSrcSub = noteSrc as CNoteEllipseArc;
                this.m_fStartAngle = noteSrcSub.m_fStartAngle;
                this.m_fSweepAngle = noteSrcSub.m_fSweepAngle;
            }
        }
    }
}
