/*
 * Freehand pen and highlighter notes keep their strokes as point lists measured against a
 * reference size, and scale them into the note's current display rectangle for both drawing and
 * hit testing. NormalizePoint finds the strokes' bounding box, shifts every point so the box's
 * top-left becomes the origin, and records the box size as the reference width and height.
 * GetResizedPoint later maps each stored point from that reference size onto a resized area.
 * DrawNoteRect and PtInObject each rebuild a GraphicsPath from the scaled strokes. One paints the
 * path, with an optional shadow rendered through an offscreen bitmap, and the other tests a point
 * against a widened outline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DalvoTro.Notes
{
    public class CNoteBasePen : CNoteLine
    {
        /// <summary>
        /// Each inner list is one stroke. After NormalizePoint its points are offsets from the
        /// bounding box's top-left, in the units of m_nRelatedWidth and m_nRelatedHeight.
        /// </summary>
        public List<List<Point>> m_listPoint;
        /// <summary>
        /// This is the reference size that GetResizedPoint divides by. A zero collapses every point
        /// onto the left (or top) edge of the target area.
        /// </summary>
        public int m_nRelatedWidth;
        public int m_nRelatedHeight;
        public CNoteBasePen(TypeOfNote type)
            : base(type)
        {
            m_listPoint = new List<List<Point>>();
        }

        public override void DrawNoteRect(Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight,int nBasicAlpha)
        {
            // The ratio is the drawable size (the size minus the offset on both sides) over the
            // source size; for example, width 1000, offset 100 and source 1600 give 800/1600 =
            // 0.5.
            float fRatioWidth = (float)(nWidth - nOffsetX * 2) / nSrcWidth;
            float fRatioHeight = (float)(nHeight - nOffsetY * 2) / nSrcHeight;

            // This combines the time-dependent alpha with the base alpha on a 0–255 scale; for
            // example, 200 * 128 / 255 = 100. At zero the note is invisible, so nothing is drawn.
            int alpha = GetCurAlpha((int)lCurTime) * nBasicAlpha / 255;
            if (alpha == 0)
                return;

            Area resizePos = new Area(0, 0, 0, 0);

            CNoteObject.ResizeRect(m_rcRect, ref resizePos, nOffsetX, nOffsetY, fRatioWidth, fRatioHeight);

            // Stored strokes are scaled into the screen rectangle computed from m_rcRect just
            // above.
            List<List<Point>> listResizedPoints = GetResizedPoint(resizePos, m_listPoint, m_nRelatedWidth, m_nRelatedHeight);

            GraphicsPath pathPen = new GraphicsPath();
            foreach (List<Point> listPoint in listResizedPoints)
            {
                // A stroke with one point or none has no segment to add.
                if (listPoint.Count <= 1)
                    continue;
                GraphicsPath pathLine = new GraphicsPath();

                for (int i = 0; i < listPoint.Count - 1; i++)
                {
                    pathLine.AddLine(listPoint[i], listPoint[i + 1]);
                }
                // Passing false keeps separate strokes from being joined by a connecting line.
                pathPen.AddPath(pathLine, false);
            }

            {
                // The pen width is scaled by the horizontal ratio only.
                using (Pen PEN = CNoteObject.GiveMeAPen(ComputeCurColor(alpha, m_clrPenColor), m_nPenWidth * fRatioWidth, m_nDashType))
                {
                    using (CustomLineCap cap = GetPenCap(m_penStartCap))
                    {
                        if (cap != null)
                            PEN.CustomStartCap = cap;
                    }
                    using (CustomLineCap cap = GetPenCap(m_penEndCap))
                    {
                        if (cap != null)
                            PEN.CustomEndCap = cap;
                    }
                    {
                        // Shadow
                        if (m_Shadow.Visible && pathPen.PointCount > 0)
                        {
                            // Bounds are measured with the pen, so stroke width and caps fit
                            // inside the shadow bitmap; the size is rounded up to whole pixels.
                            RectangleF rectBound = pathPen.GetBounds(null, PEN);
                            using (Bitmap hShadowMap = new Bitmap((int)Math.Ceiling(rectBound.Width), (int)Math.Ceiling(rectBound.Height)))
                            {
                                using (Graphics gShadowMap = Graphics.FromImage(hShadowMap))
                                {

                                    using (Matrix mTranslate = new Matrix())
                                    {
                                        using (GraphicsPath pathPen1 = pathPen.Clone() as GraphicsPath)
                                        {
                                            gShadowMap.SmoothingMode = SmoothingMode.AntiAlias;
                                            // The clone is shifted so the bounding box's top-left
                                            // lands at the bitmap origin, while pathPen stays in
                                            // screen coordinates for the main draw.
                                            mTranslate.Translate(-rectBound.X, -rectBound.Y);
                                            pathPen1.Transform(mTranslate);
                                            gShadowMap.DrawPath(PEN, pathPen1);

                                            // The shadow is drawn before the stroke, so the stroke
                                            // ends up on top of it.
                                            g.DrawImage(m_Shadow.GetShadow(hShadowMap, fRatioWidth, alpha), m_Shadow.GetShadowPosition(rectBound, fRatioWidth, fRatioHeight));
                                        }
                                    }
                                }
                            }
                        }
                        g.DrawPath(PEN, pathPen);

                        pathPen.Dispose();
                        PEN.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Each coordinate is computed as left + x * (area width) / reference width, then rounded
        /// half up with Floor(v + 0.5). For example, left 100, right 300, reference 50 and x 20
        /// give 100 + 20 * 200 / 50 = 180. Y works the same way with top and bottom.
        /// </summary>
        public static List<List<Point>> GetResizedPoint(Area rcResize, List<List<Point>> listPoints, int nRelatedWidth, int nRelatedHeight)
        {
            List<List<Point>> result = new List<List<Point>>();
            foreach (List<Point> listSrcPoint in listPoints)
            {
                List<Point> listLinePoint = new List<Point>();
                foreach (Point ptSrc in listSrcPoint)
                {
                    Point ptPoint = new Point();
                    ptPoint.X = nRelatedWidth != 0 ? (int)Math.Floor(rcResize.left + ((float)ptSrc.X * (float)(rcResize.right - rcResize.left) / (float)nRelatedWidth) + 0.5f) : (int)Math.Floor(rcResize.left + 0.5f);
                    ptPoint.Y = nRelatedHeight != 0 ? (int)Math.Floor(rcResize.top + ((float)ptSrc.Y * (float)(rcResize.bottom - rcResize.top) / (float)nRelatedHeight) + 0.5f) : (int)Math.Floor(rcResize.top + 0.5f);
                    listLinePoint.Add(ptPoint);
                }
                result.Add(listLinePoint);
            }
            return result;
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

        /// <summary>
        /// Unlike drawing, the hit test takes the object's position at nCurPos from GetObjPosition,
        /// so it follows where the object sits at that time.
        /// </summary>
        protected override bool PtInObject(Point pt, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY, int nCurPos)
        {
            Area resizePos = new Area(0, 0, 0, 0);

            ResizeRect(GetObjPosition(nCurPos), ref resizePos, nOffsetX, nOffsetY, fRatioX, fRatioY);

            List<List<Point>> listResizedPoints = GetResizedPoint(resizePos, m_listPoint, m_nRelatedWidth, m_nRelatedHeight);

            GraphicsPath pathPen = new GraphicsPath();
            foreach (List<Point> listPoint in listResizedPoints)
            {
                GraphicsPath pathLine = new GraphicsPath();

                for (int i = 0; i < listPoint.Count - 1; i++)
                {
                    pathLine.AddLine(listPoint[i], listPoint[i + 1]);
                }
                pathPen.AddPath(pathLine, false);
            }

            // The test pen is the scaled stroke width plus 4 pixels, giving a small tolerance
            // around thin strokes.
            if (pathPen.IsOutlineVisible(pt, new Pen(Color.Black, m_nPenWidth * fRatioX + 4f)))
                return true;

            return false;
        }

        public override CNoteObject Duplicate()
        {
            CNoteBasePen note = new CNoteBasePen(m_type);
            note.CopyData(this);
            return note;
        }

        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);

            if(noteSrc is CNoteBasePen)
            {
                CNoteBasePen note = (CNoteBasePen)noteSrc;
                // The copy gets a new outer list, but it holds the same stroke lists as the
                // source.
                m_listPoint = new List<List<Point>>(note.m_listPoint);
                m_nRelatedWidth = note.m_nRelatedWidth;
                m_nRelatedHeight = note.m_nRelatedHeight;
            }
        }

        /// <summary>
        /// Extremes start inverted so that the first point sets them. For example, points (10,20)
        /// and (30,5) give left 10, top 5, right 30 and bottom 20. The points become (0,15) and
        /// (20,0), and the reference size becomes 20 by 15.
        /// </summary>
        public static void NormalizePoint(List<List<Point>> listPoints, ref Area rcRect, ref int nRelatedWidth, ref int nRelatedHeight)
        {
            rcRect.left = int.MaxValue;
            rcRect.top = int.MaxValue;
            rcRect.right = int.MinValue;
            rcRect.bottom = int.MinValue;

            foreach (List<Point> listPoint in listPoints)
            {
                foreach (Point pt in listPoint)
                {
                    rcRect.left = Math.Min(rcRect.left, pt.X);
                    rcRect.top = Math.Min(rcRect.top, pt.Y);
                    rcRect.right = Math.Max(rcRect.right, pt.X);
                    rcRect.bottom = Math.Max(rcRect.bottom, pt.Y);
                }
            }

            foreach (List<Point> listPoint in listPoints)
            {
                for (int i = 0; i < listPoint.Count; i++)
                {
                    // Points are rewritten in place, so any other holder of these stroke lists
                    // also sees the shifted values.
                    listPoint[i] = new Point(listPoint[i].X - rcRect.left, listPoint[i].Y - rcRect.top);
                }
            }

            nRelatedWidth = rcRect.right - rcRect.left;
            nRelatedHeight = rcRect.bottom - rcRect.top;
        }

        public void NormalizePoint()
        {
            NormalizePoint(m_listPoint, ref m_rcRect, ref m_nRelatedWidth, ref m_nRelatedHeight);
        }
    }

    /// <summary>
    /// A base pen preset to a 20-wide yellow stroke at alpha 102 out of 255, so content beneath
    /// shows through. Duplicate builds a highlighter, so copies keep this subtype and its defaults
    /// before CopyData overwrites the shared fields.
    /// </summary>
    public class CNoteHighLighter : CNoteBasePen
    {
        public CNoteHighLighter()
            : base(TypeOfNote.HighLighter)
        {
            m_nPenWidth = 20;
            m_clrPenColor = Color.FromArgb(102, Color.Yellow);
        }
        public override CNoteObject Duplicate()
        {
            CNoteHighLighter note = new CNoteHighLighter();
            note.CopyData(this);
            return note;
        }
    }
}
