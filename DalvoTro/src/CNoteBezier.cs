/*
 * Holds a note drawn as a chain of cubic Bezier segments whose points are stored relative to the
 * note's bounding rectangle. NormalizeBezier fits m_rcRect around the raw points, shifts them so
 * that rectangle's top-left becomes the origin, and records its size. Drawing and hit testing then
 * rescale those points into the current on-screen rectangle through GetResizedBezierPoint.
 * Consecutive segments share an endpoint, so points are consumed as 0-3, 3-6 and so on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro
{
    public class CNoteBezier : CNoteLine
    {
        /// <summary>
        /// Points are offsets from m_rcRect's top-left, so a full chain has 3k+1 entries; with
        /// fewer than 4, nothing is drawn or hit.
        /// </summary>
        public List<Point> m_listBezierPoint;
        /// <summary>
        /// Size of the box the points were normalized against; when it is zero, every point maps
        /// onto the target rectangle's left (or top) edge.
        /// </summary>
        public int m_nRelatedWidth;
        public int m_nRelatedHeight;

        public CNoteBezier()
            : base(TypeOfNote.Bezier)
        {
            m_listBezierPoint = new List<Point>();
        }

        public override void DrawNoteRect(Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight)
        {
            // The scale leaves nOffsetX of margin on both sides, e.g. width 1000, offset 50,
            // source 900 gives a ratio of 1.0.
            float fRatioX = (float)(nWidth - (nOffsetX * 2)) / (float)nSrcWidth;
            float fRatioY = (float)(nHeight - (nOffsetY * 2)) / (float)nSrcHeight;
            
            int nAlpha = GetCurAlpha((int)lCurTime);
            if (nAlpha == 0)
                return;
            Area rcRect = new Area(0, 0, 0, 0);
            ResizeRect(m_rcRect, ref rcRect, nOffsetX, nOffsetY, fRatioX, fRatioY);
            List<Point> listBezierPoint = GetResizedBezierPoint(rcRect);
            // With 7 points the loop runs for i = 0 and i = 3, drawing points 0-3 and 3-6.
            for (int i = 0; i < (listBezierPoint.Count - 3); i += 3)
            {
                bool bFirst = (i == 0);
                // True on the final segment: with 7 points, i = 3 gives 6 >= 4.
                bool bLast = (i + 3 >= listBezierPoint.Count - 3);
                // A fresh pen per segment keeps the start cap on the first segment only and the
                // end cap on the last only.
                Pen p = GiveMeAPen(ComputeCurColor(nAlpha, m_clrPenColor), m_nPenWidth * fRatioX, m_nDashType);
                if (bFirst)
                {
                    using (CustomLineCap cap = GetPenCap(m_penStartCap))
                    {
                        if (cap != null)
                            p.CustomStartCap = cap;
                    }
                }
                if(bLast)
                {
                    using (CustomLineCap cap = GetPenCap(m_penEndCap))
                    {
                        if (cap != null)
                            p.CustomEndCap = cap;
                    }
                }
                g.DrawBezier(p, listBezierPoint[i], listBezierPoint[i + 1], listBezierPoint[i + 2], listBezierPoint[i + 3]);
                p.Dispose();
            }
        }

        private List<Point> GetResizedBezierPoint(Area rcResize)
        {
            List<Point> ret = new List<Point>();
            foreach (Point pt in m_listBezierPoint)
            {
                Point ptTransform = new Point();
                // Maps each point proportionally and rounds to nearest: pt.X 50, related width
                // 100, rectangle 10 to 210 gives 10 + 50 * 200 / 100 = 110.
                ptTransform.X = (m_nRelatedWidth != 0) ? (int)Math.Floor(rcResize.left + ((float)pt.X * (float)(rcResize.right - rcResize.left) / (float)m_nRelatedWidth) + 0.5f) : (int)Math.Floor(rcResize.left + 0.5f);
                ptTransform.Y = (m_nRelatedHeight != 0) ? (int)Math.Floor(rcResize.top + ((float)pt.Y * (float)(rcResize.bottom - rcResize.top) / (float)m_nRelatedHeight) + 0.5f) : (int)Math.Floor(rcResize.top + 0.5f);
                ret.Add(ptTransform);
            }
            return ret;
        }

        protected override void DrawSelectOutline(Graphics g, Rectangle rect, float fRatio)
        {
            Global.NormalizeRectangle(ref rect);
            BasicDrawSelectOutline(g, rect, fRatio);
        }

        protected override void GenerateResizeHandle(Rectangle rect, List<Rectangle> listRect)
        {
            BasicGenerateResizeHandle(rect, listRect);
        }

        protected override bool PtInObject(Point pt, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY, int nCurPos)
        {
            Area rcPos = new Area(0,0,0,0);
            // Hit testing uses the object's position at nCurPos rather than m_rcRect, so it
            // follows the current time position.
            ResizeRect(GetObjPosition(nCurPos), ref rcPos, nOffsetX, nOffsetY, fRatioX, fRatioY);
            GraphicsPath path = new GraphicsPath();
            List<Point> listBezierPoint = GetResizedBezierPoint(rcPos);
            for (int i = 0; i < (listBezierPoint.Count - 3); i += 3)
            {
                path.AddBezier(listBezierPoint[i], listBezierPoint[i + 1], listBezierPoint[i + 2], listBezierPoint[i + 3]);
            }

            // The outline test pen is 4 pixels wider than the drawn stroke, giving the click some
            // tolerance around the curve.
            if (path.IsOutlineVisible(pt, new Pen(Color.Black, m_nPenWidth * fRatioX + 4)))
                return true;
            return false;
        }

        public override CNoteObject Duplicate()
        {
            CNoteBezier ret = new CNoteBezier();
            ret.CopyData(this);
            return ret;
        }

        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);
            if (noteSrc is CNoteBezier)
            {
                CNoteBezier noteBezierSrc = (CNoteBezier)noteSrc;
                // A new list keeps the copy's points independent of the source's.
                m_listBezierPoint = new List<Point>(noteBezierSrc.m_listBezierPoint);
                m_nRelatedWidth = noteBezierSrc.m_nRelatedWidth;
                m_nRelatedHeight = noteBezierSrc.m_nRelatedHeight;
            }
        }

        public void NormalizeBezier()
        {
            // These extremes are replaced by the first point; an empty list leaves the rectangle
            // at these values.
            m_rcRect.left = int.MaxValue;
            m_rcRect.top = int.MaxValue;
            m_rcRect.right = int.MinValue;
            m_rcRect.bottom = int.MinValue;
            foreach (Point pt in m_listBezierPoint)
            {
                m_rcRect.left = Math.Min(m_rcRect.left, pt.X);
                m_rcRect.top = Math.Min(m_rcRect.top, pt.Y);
                m_rcRect.right = Math.Max(m_rcRect.right, pt.X);
                m_rcRect.bottom = Math.Max(m_rcRect.bottom, pt.Y);
            }
            // After the shift, the smallest X and Y are both zero.
            for (int i = 0; i < m_listBezierPoint.Count; i++)
            {
                m_listBezierPoint[i] = new Point(m_listBezierPoint[i].X - m_rcRect.left, m_listBezierPoint[i].Y - m_rcRect.top);
            }
            m_nRelatedWidth = m_rcRect.right - m_rcRect.left;
            m_nRelatedHeight = m_rcRect.bottom - m_rcRect.top;
        }

    }
}
