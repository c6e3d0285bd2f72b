/*
 * Defines two note shapes, a rounded rectangle and an ellipse. Each builds a GraphicsPath from the
 * scaled on-screen rectangle and uses that same path to outline and to fill. The rounded rectangle
 * limits its stored corner radius to half the shape's width and height. When selected, it draws a
 * small yellow radius handle and reports hits on it as TypeOfHandle.Radius before falling back to
 * the base hit test. It also carries the radius through extra data and copying. Both shapes shrink
 * the base text area so text stays inside the curved outline.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    #region CNoteRoundedRect
    public class CNoteRoundedRect : CNoteShape
    {
        /// <summary>
        /// Corner radius in unscaled shape units; it may be negative or too large, and
        /// GetSuitableRadius clamps it wherever it is used.
        /// </summary>
        public int m_nRadius = 20;

        public CNoteRoundedRect(TypeOfNote type = TypeOfNote.RoundedRect)
            : base(type)
        {

        }

        /// <summary>
        /// For example, radius 20 on a 30x100 rectangle gives min(20, 15, 50) = 15, and a negative
        /// radius gives 0.
        /// </summary>
        protected virtual int GetSuitableRadius()
        {
            int nRadius = Math.Max(m_nRadius, 0);
            nRadius = Math.Min(nRadius, (m_rcRect.right - m_rcRect.left) / 2);
            nRadius = Math.Min(nRadius, (m_rcRect.bottom - m_rcRect.top) / 2);

            return nRadius;
        }
        /// <summary>
        /// Writes the clamped value back, so later copies and extra data store the usable radius.
        /// </summary>
        public void UpdateSuitableRadius()
        {
            m_nRadius = GetSuitableRadius();
        }

        /// <summary>
        /// Builds a 7x7 box on the top edge at the x where the top-left arc ends, which is the
        /// scaled radius from the left. The -3 centers the box on that point.
        /// </summary>
        Rectangle GetRadiusRect(Rectangle rect, float fRatio)
        {
            return new Rectangle(rect.Left + (int)(GetSuitableRadius() * fRatio) - 3, rect.Top - 3, 7, 7);
        }

        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
            GraphicsPath graphicsPath = new GraphicsPath();

            int nRadius = GetSuitableRadius();
            // AddArc takes a bounding box, so the arc size is the diameter, twice the radius,
            // scaled to screen units.
            float fRdius = nRadius * 2 * fRatio;
            // With a zero radius, a one-unit box gives almost square corners instead of a
            // zero-size arc box.
            if (fRdius < 1) fRdius = 1;
            graphicsPath.StartFigure();
            // Adds the corners clockwise: top-left, top-right, bottom-right, then bottom-left.
            // Within one figure the path joins each arc to the next with straight sides.
            graphicsPath.AddArc(rect.Left, rect.Top, fRdius, fRdius, 180, 90);
            graphicsPath.AddArc(rect.Right - fRdius, rect.Top, fRdius, fRdius, 270, 90);
            graphicsPath.AddArc(rect.Right - fRdius, rect.Bottom - fRdius, fRdius, fRdius, 0, 90);
            graphicsPath.AddArc(rect.Left, rect.Bottom - fRdius, fRdius, fRdius, 90, 90);
            graphicsPath.CloseFigure();
            return graphicsPath;
        }

        protected override void DrawSelectOutline(Graphics g, Rectangle rect, float fRatio)
        {
            base.DrawSelectOutline(g, rect, fRatio);

            Brush brush = new SolidBrush(Color.Yellow);
            Pen pen = new Pen(Color.Black);

            Rectangle rcRadius = GetRadiusRect(rect, fRatio);
            g.FillRectangle(brush, rcRadius.Left, rcRadius.Top, rcRadius.Width, rcRadius.Height);
            g.DrawRectangle(pen, rcRadius.Left, rcRadius.Top, rcRadius.Width - 1, rcRadius.Height - 1);

            brush.Dispose();
            pen.Dispose();
        }

        public override TypeOfHandle HitTest(Point pt, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, int nCurPos)
        {
            // Only a selected shape shows the radius handle. The handle rectangle is rebuilt with
            // the same ResizeRect scaling used for drawing, and only fRatioX is used because the
            // handle moves horizontally.
            if (m_bSelected == true)
            {
                float fRatioX = (float)(nWidth - nOffsetX * 2) / nSrcWidth;
                float fRatioY = (float)(nHeight - nOffsetY * 2) / nSrcHeight;
                Area area = new Area(0, 0, 0, 0);
                ResizeRect(m_rcRect, ref area, nOffsetX, nOffsetY, fRatioX, fRatioY);
                Rectangle rect = new Rectangle(area.left, area.top, area.right - area.left, area.bottom - area.top);

                Rectangle rcRadius = GetRadiusRect(rect, fRatioX);
                if (rcRadius.Contains(pt))
                    return TypeOfHandle.Radius;

            }

            return base.HitTest(pt, nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight, nCurPos);
        }

        protected override void GetShapeTextArea(ref Area rcShape)
        {
            base.GetShapeTextArea(ref rcShape);

            int nRadius = GetSuitableRadius();

            // Insets by a quarter radius on each side, but only on an axis larger than two radii.
            // For example, radius 20 and width 100 moves left by 5 and right by 5.
            if (rcShape.right - rcShape.left > nRadius*2)
            {
                rcShape.left += nRadius / 4;
                rcShape.right -= nRadius / 4;
            }
            if (rcShape.bottom - rcShape.top > nRadius * 2)
            {
                rcShape.top += nRadius / 4;
                rcShape.bottom -= nRadius / 4;
            }

        }

        protected override void DrawShape(Graphics g, Pen pen, Rectangle rect, float fRatio)
        {
            g.DrawPath(pen, GetGraphicsPath(rect, fRatio, false));
        }
        protected override void FillShape(Graphics g, Brush brush, Rectangle rect, float fRatio)
        {
            g.FillPath(brush, GetGraphicsPath(rect, fRatio, true));
        }

        protected override void PrepareShapeExtraData(CShapeExtraData shapeExtraData)
        {
            base.PrepareShapeExtraData(shapeExtraData);

            // Stores m_nRadius as it stands, not the clamped value.
            shapeExtraData.m_nRadius = this.m_nRadius;
        }

        public override CNoteObject Duplicate()
        {
            CNoteRoundedRect noteRoundedRect = new CNoteRoundedRect();

            noteRoundedRect.CopyData(this);
            
            return noteRoundedRect;
        }

        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);

            // The radius is copied only from another rounded rectangle; any other source leaves
            // this radius unchanged.
            if (noteSrc is CNoteRoundedRect)
            {
                CNoteRoundedRect noteRoundedRect = (CNoteRoundedRect)noteSrc;

                m_nRadius = noteRoundedRect.m_nRadius;
            }
        }
    }
    #endregion

    #region CNoteEllipse
    public class CNoteEllipse : CNoteShape
    {
        public CNoteEllipse(TypeOfNote type = TypeOfNote.Ellipse)
            : base(type)
        {
        }

        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
            GraphicsPath graphicsPath = new GraphicsPath();
            
            // A rectangle with no width or height leaves the path empty.
            if (rect.Width > 0 && rect.Height > 0)
                graphicsPath.AddEllipse(rect);

            return graphicsPath;
        }

        protected override void GetShapeTextArea(ref Area rcShape)
        {
            base.GetShapeTextArea(ref rcShape);

            // Gives the centered rectangle inscribed in the ellipse, about 0.707 of each axis. For
            // example, width 100 gives 70.7, so left moves by 15.
            double dWidth = Math.Sqrt(2) * (rcShape.right - rcShape.left) / 2;
            double dHeight = Math.Sqrt(2) * (rcShape.bottom - rcShape.top) / 2;

            rcShape.left = rcShape.left + Convert.ToInt32((rcShape.right - rcShape.left - dWidth) / 2);
            // Uses the already shifted left, so right equals the new left plus the inscribed
            // width.
            rcShape.right = Convert.ToInt32(rcShape.left + dWidth);

            rcShape.top = rcShape.top + Convert.ToInt32((rcShape.bottom - rcShape.top - dHeight) / 2);
            rcShape.bottom = Convert.ToInt32(rcShape.top + dHeight);
        }

        protected override void DrawShape(Graphics g, Pen pen, Rectangle rect, float fRatio)
        {
            g.DrawPath(pen, GetGraphicsPath(rect, fRatio, false));
        }
        protected override void FillShape(Graphics g, Brush brush, Rectangle rect, float fRatio)
        {
            g.FillPath(brush, GetGraphicsPath(rect, fRatio, true));
        }

        public override CNoteObject Duplicate()
        {
            // Creates a default ellipse and lets the base CopyData fill in its state.
            CNoteEllipse noteEllipse = new CNoteEllipse();

            noteEllipse.CopyData(this);

            return noteEllipse;
        }
    }
    #endregion
}
