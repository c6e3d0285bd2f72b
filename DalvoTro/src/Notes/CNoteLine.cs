using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    /// <summary>
    /// Note line class.
    /// </summary>
    public class CNoteLine : CNoteObject
    {
        /// <summary>
        /// Serves as the diameter of the oval end cap and as the pixel tolerance for hit-testing
        /// beyond half the pen width.
        /// </summary>
        private const float BASE_CIRCLE_WIDTH = 3f;

        /// <summary>
        /// Pen width.
        /// </summary>
        public int m_nPenWidth;
        /// <summary>
        /// Pen color.
        /// </summary>
        public Color m_clrPenColor;
        /// <summary>
        /// Start cap type.
        /// </summary>
        public TypeOfPenCap m_penStartCap;
        /// <summary>
        /// End cap type.
        /// </summary>
        public TypeOfPenCap m_penEndCap;
        /// <summary>
        /// Pen dash type.
        /// </summary>
        public NotePenDashType m_nDashType;
        /// <summary>
        /// Draw arrow.
        /// </summary>
        public bool m_bArrow;

        /// <summary>
        /// Constructor function.
        /// </summary>
        /// <param name="type"></param>
        public CNoteLine(TypeOfNote type = TypeOfNote.Line)
            : base(type)
        {
            m_nPenWidth = 1;
            m_clrPenColor = Color.Black;
            m_penStartCap = TypeOfPenCap.NoArrow;
            m_penEndCap = TypeOfPenCap.NoArrow;
            m_nDashType = NotePenDashType.Solid;
            m_bArrow = false;
        }

        /// <summary>
        /// Eight handle slots are always added in a fixed order. Only the start corner (first) and
        /// the end corner (fifth) are real 7x7 boxes centred on the line's endpoints. The empty
        /// ones keep the indices aligned with the eight-handle layout that the rest of the code
        /// expects.
        /// </summary>
        protected override void GenerateResizeHandle(Rectangle rect, List<Rectangle> listRect)
        {
            Rectangle r1, r2, rNull;

            r1 = new Rectangle(rect.Left - 3, rect.Top - 3, 7, 7);
            r2 = new Rectangle(rect.Right - 3, rect.Bottom - 3, 7, 7);
            rNull = new Rectangle(0, 0, 0, 0);

            listRect.Add(r1);
            listRect.Add(rNull);
            listRect.Add(rNull);
            listRect.Add(rNull);
            listRect.Add(r2);
            listRect.Add(rNull);
            listRect.Add(rNull);
            listRect.Add(rNull);
        }

        /// <summary>
        /// Draw the line.
        /// </summary>
        /// <param name="g">The graphics to draw the line.</param>
        /// <param name="lCurTime">Current time (10ms per unit).</param>
        /// <param name="nOffsetX">The X-offset (left and right) in pixels.</param>
        /// <param name="nOffsetY">The Y-offset (top and bottom) in pixels.</param>
        /// <param name="nWidth">The overlay width.</param>
        /// <param name="nHeight">The overlay height.</param>
        /// <param name="nSrcWidth">The source video width.</param>
        /// <param name="nSrcHeight">The source video height.</param>
        /// <param name="nBasicAlpha">Basic alpha.</param>
        public override void DrawNoteRect(Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, int nBasicAlpha)
        {
            // Scales source-video coordinates to the overlay area inside the offsets. For example,
            // an overlay 1000 wide with offset 100, over a 1600-wide source, gives (1000-200)/1600
            // = 0.5.
            float fRatioX = (float)(nWidth - nOffsetX * 2) / (float)nSrcWidth;
            float fRatioY = (float)(nHeight - nOffsetY * 2) / (float)nSrcHeight;

            // Combines the note's time-based alpha with the base alpha on a 0-255 scale. For
            // example, 200*128/255 = 100. When the result is fully transparent, nothing is drawn.
            int nAlpha = GetCurAlpha((int)lCurTime) * nBasicAlpha / 255;
            if (nAlpha == 0)
                return;

            Pen curPen = GiveMeAPen(ComputeCurColor(nAlpha, m_clrPenColor), m_nPenWidth * fRatioX, m_nDashType);
            // The caps can be disposed after assignment because setting a custom cap copies it
            // into the pen.
            using (var startPenCap = GetPenCap(m_penStartCap))
            {
                if (startPenCap != null)
                    curPen.CustomStartCap = startPenCap;
            }

            using (var endPenCap = GetPenCap(m_penEndCap))
            {
                if (endPenCap != null)
                    curPen.CustomEndCap = endPenCap;
            }

            Area _pos = new Area(0, 0, 0, 0);
            ResizeRect(this.m_rcRect, ref _pos, nOffsetX, nOffsetY, fRatioX, fRatioY);

            var points = new GraphicsPath();
            points.AddLine(new Point(_pos.left, _pos.top), new Point(_pos.right, _pos.bottom));

            if (m_Shadow.Visible)
            {
                // The bounds include the pen width and caps, so the temporary bitmap holds the
                // whole stroke. The path is shifted by -X,-Y so it lands at the bitmap's origin.
                RectangleF rcBounds = points.GetBounds(null, curPen);
                using (Bitmap shadowBitmap = new Bitmap((int)Math.Ceiling(rcBounds.Width), (int)Math.Ceiling(rcBounds.Height)))
                {
                    using (Graphics tempGraph = Graphics.FromImage(shadowBitmap))
                    {
                        using (Matrix transform = new Matrix())
                        {
                            using (GraphicsPath _shadowPoints = points.Clone() as GraphicsPath)
                            {
                                tempGraph.SmoothingMode = SmoothingMode.AntiAlias;
                                transform.Translate(-rcBounds.X, -rcBounds.Y);
                                _shadowPoints.Transform(transform);
                                tempGraph.DrawPath(curPen, _shadowPoints);
                                g.DrawImage(m_Shadow.GetShadow(shadowBitmap, fRatioX, nAlpha), m_Shadow.GetShadowPosition(rcBounds, fRatioX, fRatioY));
                            }
                        }
                    }
                }
            }

            g.DrawPath(curPen, points);
            points.Dispose();
            curPen.Dispose();
        }

        /// <summary>
        /// A line keeps its start and end order, because the direction decides which end gets which
        /// cap. For that reason the rectangle is deliberately not normalized.
        /// </summary>
        public override void NormalizeRect()
        {
            return;
        }

        /// <summary>
        /// Check if the point lies on the line.
        /// </summary>
        /// <param name="pt">Mouse position.</param>
        /// <param name="nOffsetX">The X-offset (left and right) in pixels.</param>
        /// <param name="nOffsetY">The Y-offset (top and bottom) in pixels.</param>
        /// <param name="fRatioX">The ratio of the actual video width to the overlay width.</param>
        /// <param name="fRatioY">The ratio of the actual video height to the overlay height.</param>
        /// <param name="nCurPos">Current position.</param>
        /// <returns>Returns true if the point lies on the line, false otherwise.</returns>
        protected override bool PtInObject(Point pt, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY, int nCurPos)
        {
            Area posRect = new Area(0, 0, 0, 0);
            ResizeRect(GetObjPosition(nCurPos), ref posRect, nOffsetX, nOffsetY, fRatioX, fRatioY);
            // A point counts as on the line when it lies within 3 pixels of the stroke's edge. The
            // m_nPenWidth/2 is integer division, so a width of 3 allows only 1 pixel for the pen.
            if (Global.DistanceToLine(pt, new Point(posRect.left, posRect.top), new Point(posRect.right, posRect.bottom)) - (m_nPenWidth / 2) < BASE_CIRCLE_WIDTH)
            {
                return true;
            }
            return false;
        }

        protected override void DrawSelectOutline(Graphics g, Rectangle rect, float fRatio)
        {
            Pen outlinePen = new Pen(Color.Black);
            Brush boxBrush = new SolidBrush(Color.White);

            List<Rectangle> listRect = new List < Rectangle >();
            GenerateResizeHandle(rect, listRect);

            foreach (Rectangle r in listRect)
            {
                // Skips the placeholder slots that have zero size.
                if (r.Width <= 0)
                    continue;
                g.FillRectangle(boxBrush, r.Left, r.Top, r.Width, r.Height);
                g.DrawRectangle(outlinePen, r.Left, r.Top, r.Width - 1, r.Height - 1);
            }

            outlinePen.Dispose();
            boxBrush.Dispose();
        }

        /// <summary>
        /// Calculates the pen cap adjustable arrow width by using the line width.
        /// </summary>
        /// <returns>Returns the arrow's cap width.</returns>
        private float GetArrowCapWidth()
        {
            // Arrow cap sizes are multiples of the pen width, so thicker pens get smaller factors
            // to keep the heads from growing too large. For example, width 1 gives 6 and width 3
            // gives 12.
            if (this.m_nPenWidth == 1)
                return 6f;
            
            if (this.m_nPenWidth == 2)
                return 5f;
            
            return 4f;
        }

        protected CustomLineCap GetPenCap(TypeOfPenCap penCap)
        {
            switch (penCap)
            {
                case TypeOfPenCap.OpenArrow:
                    {
                        float cw = GetArrowCapWidth();
                        return new AdjustableArrowCap(cw, cw, false);
                    }
                case TypeOfPenCap.Arrow:
                    {
                        float cw = GetArrowCapWidth();
                        return new AdjustableArrowCap(cw, cw, true);
                    }
                case TypeOfPenCap.OvalArrow:
                    {
                        GraphicsPath graphicsPath = new GraphicsPath();
                        // The ellipse is centred on the line's endpoint, with an offset of half of
                        // BASE_CIRCLE_WIDTH.
                        graphicsPath.AddEllipse(-1.5f, -1.5f, BASE_CIRCLE_WIDTH, BASE_CIRCLE_WIDTH);
                        return new CustomLineCap(graphicsPath, null);
                    }
            }
            // Null means no custom cap, and callers then leave the pen's default cap in place.
            return null;
        }

        public override CNoteObject Duplicate()
        {
            CNoteLine line = new CNoteLine(TypeOfNote.Line);
            line.CopyData(this);
            return line;
        }

        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);
            // Line-specific fields are copied only from another line; any other source contributes
            // just the base data.
            if (noteSrc is CNoteLine)
            {
                CNoteLine noteLineSrc = (CNoteLine)noteSrc;

                m_nPenWidth = noteLineSrc.m_nPenWidth;
                m_clrPenColor = noteLineSrc.m_clrPenColor;
                m_penStartCap = noteLineSrc.m_penStartCap;
                m_penEndCap = noteLineSrc.m_penEndCap;
                m_nDashType = noteLineSrc.m_nDashType;
                m_bArrow = noteLineSrc.m_bArrow;
            }
        }
    }
}
