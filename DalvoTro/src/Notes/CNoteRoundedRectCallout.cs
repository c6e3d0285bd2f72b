/*
 * A rounded rectangle with a callout pointer. It builds a rounded outline with the callout
 * segments spliced in along one side, and draws three small handles for the callout's tip and base
 * points. Hit testing checks those handles before the base shape's own handles. The callout
 * settings are copied into duplicates and into shape extra data. IsCalloutOverlap tests whether
 * the callout base reaches into a corner's rounding, measured as fractions of the side length.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    public class CNoteRoundedRectCallout : CNoteRoundedRect
    {
        /// <summary>
        /// Callout geometry; m_fStartX and m_fStartY are compared with 0 and 1 to choose the side,
        /// and treated as fractions elsewhere.
        /// </summary>
        public CRectCalloutInfo m_Callout;
        public CNoteRoundedRectCallout()
            : base(TypeOfNote.RoundedRectCallout)
        {
            m_Callout = new CRectCalloutInfo();
        }
        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
		    GraphicsPath shape = new GraphicsPath();
		    // A non-positive width or height yields an empty path.
		    if (rect.Width > 0 && rect.Height > 0)
		    {
                int nRadius = GetSuitableRadius();
                // AddArc takes the size of the arc's bounding box, so the radius is doubled to
                // give a diameter and then scaled to view size; a minimum of 1 keeps the arc from
                // degenerating.
                float radius = nRadius * 2 * fRatio;
                if (radius < 1)
                    radius = 1;
		        shape.StartFigure();
                shape.AddArc(rect.Left, rect.Top, radius, radius, 180, 90);
		
		        // Arcs are added clockwise from the top-left corner. Callout segments are inserted
		        // after the corner that starts the matching side: top when StartY is 0, right when
		        // StartX is 1, bottom when StartY is 1, left when StartX is 0.
		        if (m_Callout.m_fStartY == 0)
			        m_Callout.AddCallOut(rect, shape);
                shape.AddArc(rect.Right - radius, rect.Top, radius, radius, 270, 90);
		        if (m_Callout.m_fStartX == 1)
			        m_Callout.AddCallOut(rect, shape);
                shape.AddArc(rect.Right - radius, rect.Bottom - radius, radius, radius, 0, 90);
		        if (m_Callout.m_fStartY == 1)
			        m_Callout.AddCallOut(rect, shape);
                shape.AddArc(rect.Left, rect.Bottom - radius, radius, radius, 90, 90);
		        if (m_Callout.m_fStartX == 0)
			        m_Callout.AddCallOut(rect, shape);
		
		        shape.CloseFigure();
		    }
		    return shape;
	    }

        /// <summary>
        /// Each 7×7 marker is centred on its point (offset -3); it is outlined with width-1 and
        /// height-1 so the border stays inside the filled square. Yellow marks the callout point,
        /// and blue marks the start and end points.
        /// </summary>
        protected override void DrawSelectOutline(Graphics g, Rectangle rect, float fRatio)
        {
            base.DrawSelectOutline(g, rect, fRatio);
            Brush brush = new SolidBrush(Color.Yellow);
            Pen pen = new Pen(Color.Black);
            Point pt = m_Callout.GetCalloutPoint(rect);
            Rectangle rcPos = new Rectangle(pt.X - 3, pt.Y - 3, 7, 7);
            g.FillRectangle(brush, rcPos.Left, rcPos.Top, rcPos.Width, rcPos.Height);
            g.DrawRectangle(pen, rcPos.Left, rcPos.Top, rcPos.Width - 1, rcPos.Height - 1);
            Brush brush2 = new SolidBrush(Color.CornflowerBlue);
            pt = m_Callout.GetCalloutStartPoint(rect);
            rcPos = new Rectangle(pt.X - 3, pt.Y - 3, 7, 7);
            g.FillRectangle(brush2, rcPos.Left, rcPos.Top, rcPos.Width, rcPos.Height);
            g.DrawRectangle(pen, rcPos.Left, rcPos.Top, rcPos.Width - 1, rcPos.Height - 1);
            pt = m_Callout.GetCalloutEndPoint(rect);
            rcPos = new Rectangle(pt.X - 3, pt.Y - 3, 7, 7);
            g.FillRectangle(brush2, rcPos.Left, rcPos.Top, rcPos.Width, rcPos.Height);
            g.DrawRectangle(pen, rcPos.Left, rcPos.Top, rcPos.Width - 1, rcPos.Height - 1);
            brush.Dispose();
            brush2.Dispose();
            pen.Dispose();
        }

        public override TypeOfHandle HitTest(Point pt, int nOffsetX, int nOffsetY, int nWidth, int nHeight,
            int nSrcWidth, int nSrcHeight, int nCurPos)
        {
            // Offsets are removed from both sides before the ratio is taken, matching how
            // ResizeRect maps the stored rectangle into view coordinates.
            float fRatioX = (float)(nWidth - nOffsetX * 2) / (float)nSrcWidth;
            float fRatioY = (float)(nHeight - nOffsetY * 2) / (float)nSrcHeight;
            Area area = new Area(0, 0, 0, 0);
            ResizeRect(m_rcRect, ref area, nOffsetX, nOffsetY, fRatioX, fRatioY);
            Rectangle rc = new Rectangle(area.left, area.top, area.right - area.left, area.bottom - area.top);
            // The callout handles are tested only while the note is selected, in the order tip,
            // start, end; the first hit wins, and otherwise the base shape's hit test decides.
            if ( m_bSelected )
            {
                Point ptCalloutPt = m_Callout.GetCalloutPoint(rc);
                Rectangle rcSize = new Rectangle(ptCalloutPt.X-3,ptCalloutPt.Y-3,7,7);
                if ( rcSize.Contains(pt) )
                {
                    return TypeOfHandle.Callout;
                }

                ptCalloutPt = m_Callout.GetCalloutStartPoint(rc);
                rcSize = new Rectangle(ptCalloutPt.X-3,ptCalloutPt.Y-3,7,7);
                if ( rcSize.Contains(pt) )
                {
                    return TypeOfHandle.CalloutStart;
                }

                ptCalloutPt = m_Callout.GetCalloutEndPoint(rc);
                rcSize = new Rectangle(ptCalloutPt.X-3,ptCalloutPt.Y-3,7,7);
                if ( rcSize.Contains(pt) )
                {
                    return TypeOfHandle.CalloutEnd;
                }
            }
		
		    return base.HitTest(pt, nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight, nCurPos);
	    }

        /// <summary>
        /// Returns the rectangle widened by Global.ExtentRectBound to take in the callout tip.
        /// </summary>
        protected override Rectangle ExtentCallOutPos(Rectangle rc)
        {
            Point ptCallout = m_Callout.GetCalloutPoint(rc);
            return Global.ExtentRectBound(rc, ptCallout);
        }

        /// <summary>
        /// Passes the callout's position, opening offset and start fractions on, after the base
        /// data.
        /// </summary>
        protected override void PrepareShapeExtraData(CShapeExtraData shapeExtraData)
        {
            base.PrepareShapeExtraData(shapeExtraData);
            shapeExtraData.m_fCallOutX = m_Callout.m_fX;
            shapeExtraData.m_fCallOutY = m_Callout.m_fY;
            shapeExtraData.m_fOpenOffset = m_Callout.m_fOpenOffset;
            shapeExtraData.m_fStartX = m_Callout.m_fStartX;
            shapeExtraData.m_fStartY = m_Callout.m_fStartY;
        }
	
	    //判断当前三角形是否在圆角上
        public bool IsCalloutOverlap()
        {
            int nWidth = m_rcRect.right - m_rcRect.left;
            int nHeight = m_rcRect.bottom - m_rcRect.top;
            // A zero width or height is reported as overlapping.
            if (nWidth == 0 || nHeight == 0)
            {
                return true;
            }
            // The margins express the corner radius as a fraction of each side. Example: radius 20
            // on a 200-wide note gives 0.1, so a top-side start at 0.05 counts as an overlap.
            float fMarginX = (float)m_nRadius / (float)nWidth;
            float fMarginY = (float)m_nRadius / (float)nHeight;
            // Both ends of the callout base are tested. On the top and right sides the second end
            // is start plus open offset; on the bottom and left sides it is start minus open
            // offset, following the clockwise direction of the path.
            if (m_Callout.m_fStartY == 0)
            {
                if (m_Callout.m_fStartX < fMarginX || (1 - m_Callout.m_fStartX) < fMarginX)
                    return true;
                float fStartX1 = m_Callout.m_fStartX + (float)m_Callout.m_fOpenOffset;
                if (fStartX1 < fMarginX || (1 - fStartX1) < fMarginX)
                    return true;
            }
            if (m_Callout.m_fStartX == 1)
            {
                if (m_Callout.m_fStartY < fMarginY || (1 - m_Callout.m_fStartY) < fMarginY)
                    return true;
                float fStartX1 = m_Callout.m_fStartY + (float)m_Callout.m_fOpenOffset;
                if (fStartX1 < fMarginY || (1 - fStartX1) < fMarginY)
                    return true;
            }
            if (m_Callout.m_fStartY == 1)
            {
                if (m_Callout.m_fStartX < fMarginX || (1 - m_Callout.m_fStartX) < fMarginX)
                    return true;
                float fStartX1 = m_Callout.m_fStartX - (float)m_Callout.m_fOpenOffset;
                if (fStartX1 < fMarginX || (1 - fStartX1) < fMarginX)
                    return true;
            }
            if (m_Callout.m_fStartX == 0)
            {
                if (m_Callout.m_fStartY < fMarginY || (1 - m_Callout.m_fStartY) < fMarginY)
                    return true;
                float fStartX1 = m_Callout.m_fStartY - (float)m_Callout.m_fOpenOffset;
                if (fStartX1 < fMarginY || (1 - fStartX1) < fMarginY)
                    return true;
            }
            // Reached only when no end on any matched side lies within a corner margin.
            return false;
	    }
        public override CNoteObject Duplicate()
        {
            CNoteRoundedRectCallout pNoteCopy = new CNoteRoundedRectCallout();
            pNoteCopy.CopyData(this);
            return pNoteCopy;
        }
        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);
            // Callout data is copied only when the source is the same callout type; any other
            // source contributes just the base data.
            if (noteSrc is CNoteRoundedRectCallout)
            {
                CNoteRoundedRectCallout rccMark = (CNoteRoundedRectCallout)(noteSrc);
                m_Callout.CopyData(rccMark.m_Callout);
            }
        }
    }
}
