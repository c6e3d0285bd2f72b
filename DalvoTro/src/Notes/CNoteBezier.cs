/*
 * Draws, hit-tests and copies a Bezier curve note whose control points are stored relative to a
 * local box of m_nRelatedWidth by m_nRelatedHeight. NormalizeBezier moves absolute points into
 * that local space and records their bounding box in the note rectangle. GetResizedBezierPoint
 * maps the local points back into whatever rectangle the note currently occupies. DrawNoteRect and
 * PtInObject both rebuild the same path from these points, reading them as cubic segments that
 * share end points. Drawing also applies the fade alpha, the view scale, the line caps and an
 * optional shadow.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    public class CNoteBezier : CNoteLine
    {
        public List<Point> m_listBezierPoint;

        public int m_nRelatedWidth;
        public int m_nRelatedHeight;
        public CNoteBezier() : base(TypeOfNote.Bezier)
        {
            m_listBezierPoint = new List<Point>();
        }

        public override void DrawNoteRect(Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth,
            int nHeight, int nSrcWidth, int nSrcHeight, int nBasicAlpha)
        {
            // Scale from source to view is the drawable area, less the offset margin on both
            // sides, over the source size; for example, nWidth 1000, nOffsetX 100 and nSrcWidth
            // 800 give 800 / 800 = 1.0.
            float fRatioX = (float)(nWidth - nOffsetX * 2) / nSrcWidth;
            float fRatioY = (float)(nHeight - nOffsetY * 2) / nSrcHeight;

            // Fade alpha is scaled by the caller's base alpha; for example, 200 * 128 / 255 gives
            // 100. Fully transparent notes stop here, before any path or pen is created.
            int nCurAlpha = GetCurAlpha((int)lCurTime) * nBasicAlpha / 255;

            if (nCurAlpha == 0)
                return;

            Area rcResize = new Area(0, 0, 0, 0);
            // The note's stored rectangle becomes the view rectangle that the local control points
            // are stretched into.
            ResizeRect(m_rcRect, ref rcResize, nOffsetX, nOffsetY, fRatioX, fRatioY);
            List<Point> listResized = GetResizedBezierPoint(rcResize, m_listBezierPoint, m_nRelatedWidth, m_nRelatedHeight);

            GraphicsPath gp = new GraphicsPath();
            // Each segment uses four points, and the next one starts on the previous segment's
            // last point, so seven points give segments 0-3 and 3-6. Leftover points that can't
            // finish a segment are ignored, and fewer than four points leave the path empty.
            for (int i = 0; i < listResized.Count - 3; i += 3)
            {
                gp.AddBezier(listResized[i], listResized[i + 1], listResized[i + 2], listResized[i + 3]);
            }
            // Pen width scales with the horizontal view ratio, so the stroke thickens as the view
            // is zoomed in.
            Pen pen = GiveMeAPen(ComputeCurColor(nCurAlpha, m_clrPenColor),
                m_nPenWidth * fRatioX, m_nDashType);

            // A null cap leaves the pen's default start cap in place; the end cap below follows
            // the same rule.
            using (CustomLineCap cap = GetPenCap(m_penStartCap))
            {
                if (cap != null)
                    pen.CustomStartCap = cap;
            }

            using (CustomLineCap cap = GetPenCap(m_penEndCap))
            {
                if (cap != null)
                    pen.CustomEndCap = cap;
            }

            // Empty paths are skipped, so no zero-sized shadow bitmap is built.
            if (m_Shadow.Visible && gp.PointCount > 0)
            {
                // Bounds include the pen width, so the offscreen bitmap is large enough for the
                // whole stroke.
                RectangleF rcBound = gp.GetBounds(null, pen);
                using (Bitmap bmp = new Bitmap((int)System.Math.Ceiling(rcBound.Width), (int)System.Math.Ceiling(rcBound.Height)))
                using (Graphics bmpGraph = Graphics.FromImage(bmp))
                using (Matrix m = new Matrix())
                using (GraphicsPath gpTemp = gp.Clone() as GraphicsPath)
                {
                    bmpGraph.SmoothingMode = SmoothingMode.AntiAlias;
                    // Shifting the path by the bounds' top-left corner puts the curve at the
                    // bitmap's origin, matching a bitmap sized to the bounds.
                    m.Translate(-rcBound.X, -rcBound.Y);

                    gpTemp.Transform(m);
                    bmpGraph.DrawPath(pen, gpTemp);

                    // The shadow is painted before the curve itself, so the real stroke lands on
                    // top of it.
                    g.DrawImage(m_Shadow.GetShadow(bmp, fRatioX, nCurAlpha), m_Shadow.GetShadowPosition(rcBound, fRatioX, fRatioY));
                }
            }

            g.DrawPath(pen, gp);

            gp.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// 根據資訊算出實際控制點坐標
        /// </summary>
        /// <param name="rcResize"></param>
        /// <param name="listBezierPoint"></param>
        /// <param name="nRelatedWidth"></param>
        /// <param name="nRelatedHeight"></param>
        public static List<Point> GetResizedBezierPoint(Area rcResize, List<Point> listBezierPoint, int nRelatedWidth, int nRelatedHeight)
        {
            List<Point> listResized = new List<Point>();
            foreach (Point pt in listBezierPoint)
            {
                Point ptNew = new Point();
                // Each coordinate is stretched from 0..nRelatedWidth onto left..right and then
                // rounded by adding 0.5 and flooring. For example, left 100, right 300, related
                // width 50 and pt.X 25 give 100 + 25 * 200 / 50 + 0.5, which floors to 200. A
                // related size of zero sends every point to the left or top edge.
                ptNew.X = nRelatedWidth != 0 ? (int)System.Math.Floor(rcResize.left + (((float)pt.X * (rcResize.right - rcResize.left) / (nRelatedWidth)) + 0.5f)) : (int)System.Math.Floor(rcResize.left + 0.5f);
                ptNew.Y = nRelatedHeight != 0 ? (int)System.Math.Floor(rcResize.top + (((float)pt.Y * (rcResize.bottom - rcResize.top) / (nRelatedHeight)) + 0.5f)) : (int)System.Math.Floor(rcResize.top + 0.5f);

                listResized.Add(ptNew);
            }
            return listResized;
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
            Area rcRect = new Area(0, 0, 0, 0);
            // Hit testing uses the note's position at nCurPos, while drawing uses m_rcRect
            // directly.
            ResizeRect(GetObjPosition(nCurPos), ref rcRect, nOffsetX, nOffsetY, fRatioX, fRatioY);

            GraphicsPath gp = new GraphicsPath();
            List<Point> listResize = GetResizedBezierPoint(rcRect, m_listBezierPoint, m_nRelatedWidth, m_nRelatedHeight);
            for (int i = 0; i < listResize.Count - 3; i += 3)
                gp.AddBezier(listResize[i], listResize[i + 1], listResize[i + 2], listResize[i + 3]);

            // Tolerance is the scaled pen width plus 4 pixels, so even a hairline curve can be
            // clicked.
            if (gp.IsOutlineVisible(pt, new Pen(Color.Black, m_nPenWidth * fRatioX + 4)))
                return true;

            return false;
        }

        public override CNoteObject Duplicate()
        {
            CNoteBezier note = new CNoteBezier();
            note.CopyData(this);

            return note;
        }
        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);

            // A source that isn't a Bezier note only passes on the base data, and this note's
            // points stay as they were.
            if (noteSrc is CNoteBezier)
            {
                CNoteBezier noteBezier = (CNoteBezier)noteSrc;
                // A new list holds copies of the Point values, so moving the duplicate's points
                // leaves the source's list untouched.
                m_listBezierPoint = new List<Point>(noteBezier.m_listBezierPoint);
                m_nRelatedWidth = noteBezier.m_nRelatedWidth;
                m_nRelatedHeight = noteBezier.m_nRelatedHeight;
            }
        }

        public static void NormalizeBezier(List<Point> listBezierPoint, ref Area rcRect, ref int nRelatedWidth, ref int nRelatedHeight)
        {
            // Extreme starting values let the first point set every edge. With an empty list these
            // values stay in rcRect, and the related size is computed from them.
            rcRect.left = int.MaxValue;
            rcRect.top = int.MaxValue;
            rcRect.right = int.MinValue;
            rcRect.bottom = int.MinValue;


            foreach (Point pt in listBezierPoint)
            {
                rcRect.left = System.Math.Min(rcRect.left, pt.X);
                rcRect.top = System.Math.Min(rcRect.top, pt.Y);
                rcRect.right = System.Math.Max(rcRect.right, pt.X);
                rcRect.bottom = System.Math.Max(rcRect.bottom, pt.Y);
            }

            // Points are shifted so the bounding box's top-left becomes 0,0, while rcRect keeps
            // the absolute box. For example, (10,20) and (30,50) give rcRect 10,20,30,50, points
            // (0,0) and (20,30), and a related size of 20 by 30.
            for (int i = 0; i < listBezierPoint.Count; i++)
                listBezierPoint[i] = new Point(listBezierPoint[i].X - rcRect.left, listBezierPoint[i].Y - rcRect.top);

            nRelatedWidth = rcRect.right - rcRect.left;
            nRelatedHeight = rcRect.bottom - rcRect.top;
        }

        public void NormalizeBezier()
        {
            // Instance form that normalizes this note's own points, rectangle and related size in
            // place.
            NormalizeBezier(m_listBezierPoint, ref m_rcRect, ref m_nRelatedWidth, ref m_nRelatedHeight);
        }
    }
}
