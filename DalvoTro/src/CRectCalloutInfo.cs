/*
 * Computes a callout shape relative to a rectangle, with every coordinate stored as a fraction of
 * its width and height. The tip and the base start point are placed directly, and the base end is
 * found by sliding along the edge that holds the start. With the defaults, the tip sits below the
 * rectangle and the base lies on its bottom edge.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace DalvoTro
{
    public class CRectCalloutInfo
    {
        public float m_fX;
        public float m_fY;

        public float m_fStartX;
        public float m_fStartY;
        public float m_fOpenOffset;

        public CRectCalloutInfo()
        {
            m_fX = 0.3f;
            m_fY = 1.2f;
            m_fStartX = 0.4f;
            m_fStartY = 1.0f;

            m_fOpenOffset = 0.2f;
        }

        public void CopyData(CRectCalloutInfo src)
        {
            m_fX = src.m_fX;
            m_fY = src.m_fY;
            m_fStartX = src.m_fStartX;
            m_fStartY = src.m_fStartY;
            m_fOpenOffset = src.m_fOpenOffset;
        }

        public Point GetCalloutPoint(Rectangle rect)
        {
            // Rounded to the nearest pixel; e.g. Left 100, Width 200, Top 50, Height 100 gives
            // (160, 170).
            return new Point((int)(rect.Left + rect.Width * this.m_fX + 0.5f), (int)(rect.Top + rect.Height * this.m_fY + 0.5f));
        }

        public Point GetCalloutStartPoint(Rectangle rect)
        {
            // Truncated rather than rounded, unlike the tip.
            return new Point((int)(rect.Left + rect.Width * m_fStartX), (int)(rect.Top + rect.Height * m_fStartY));
        }

        /// <summary>
        /// The edge is chosen from the start fractions in this order: top, right, bottom, left, so
        /// the corner (0,0) counts as top; a start point on no edge gives an end equal to the
        /// start. With the defaults and the rectangle above, the start is (180,150) and the end is
        /// (140,150).
        /// </summary>
        public Point GetCalloutEndPoint(Rectangle rect)
        {
            Point pt = GetCalloutStartPoint(rect);
            if (this.m_fStartY == 0)
            {
                pt.X = (int)(rect.Left + rect.Width * (m_fStartX + m_fOpenOffset));
            }
            else if (this.m_fStartX == 1)
            {
                pt.Y = (int)(rect.Top + rect.Height * (m_fStartY + m_fOpenOffset));
            }
            else if (this.m_fStartY == 1)
            {
                pt.X = (int)(rect.Left + rect.Width * (m_fStartX - m_fOpenOffset));
            }
            else if (this.m_fStartX == 0)
            {
                pt.Y = (int)(rect.Top + rect.Height * (m_fStartY - m_fOpenOffset));
            }

            return pt;
        }

        /// <summary>
        /// Adds start to tip and tip to end as two lines, forming the callout's pointer.
        /// </summary>
        public void AddCallOut(Rectangle rect, GraphicsPath graphPath)
        {
            Point pt = GetCalloutPoint(rect);
            Point ptStart = GetCalloutStartPoint(rect);
            Point ptEnd = GetCalloutEndPoint(rect);

            graphPath.AddLine(ptStart, pt);
            graphPath.AddLine(pt, ptEnd);
        }
    }
}
