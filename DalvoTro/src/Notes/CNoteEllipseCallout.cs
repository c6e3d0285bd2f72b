/*
 * Turns the arc into a speech bubble: the arc leaves a gap, and the figure is closed through a
 * tail tip placed by two fractions of the note's rectangle. The tip gets its own selection handle,
 * which is hit-tested before the arc's end handles. The tip is also taken into the shape's extent
 * and carried, with the inherited angles, through the shape extra data and copies.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    public class CNoteEllipseCallout : CNoteEllipseArc
    {
        // export
        public float m_fCallOutX;
        /// <summary>
        /// These are fractions of the rectangle's width and height, measured from its left and top.
        /// Values above 1 put the tip outside the rectangle.
        /// </summary>
        public float m_fCallOutY;
        public CNoteEllipseCallout() : base(TypeOfNote.EllipseCallout)
        {
            m_fCallOutX = 0.2f;
            m_fCallOutY = 1.2f;
            // These replace the 270/90 set by the base constructor. The arc now runs from 130 to
            // 470 (that is, 110) degrees, leaving a 20-degree gap on the lower left, near the
            // default tip.
            m_fStartAngle = 130f;
            m_fSweepAngle = 340f;
        }

        // export
        public Point GetCalloutPoint(Rectangle rect)
        {
            // Adding 0.5 before the cast rounds positive values. For example, rect (100, 50, 200,
            // 100) with 0.2 and 1.2 gives (140, 170), 20 pixels below the bottom edge.
            int nX = (int)(rect.Left + rect.Width * m_fCallOutX + 0.5f);
            int nY = (int)(rect.Top + rect.Height * m_fCallOutY + 0.5f);
            return new Point(nX, nY);
        }
        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
            GraphicsPath dp = new GraphicsPath();

            if (rect.Width > 0 && rect.Height > 0)
            {
                Point ptCallOut = GetCalloutPoint(rect);

                {   // H1
                    dp.StartFigure();
                    // The arc, a zero-length line to the tip, then a close: GDI+ joins the arc end
                    // to the tip and the tip back to the arc start, forming the tail. Fill and
                    // outline share this figure.
                    dp.AddArc(rect, m_fStartAngle, m_fSweepAngle);
                    dp.AddLine(ptCallOut, ptCallOut);
                    dp.CloseFigure();
                }
            }

            return dp;
        }
        protected override void DrawSelectOutline(Graphics g, Rectangle rect, float fRatio)
        {
            // The base draws the arc's two blue end handles, and the yellow tip handle is added on
            // top.
            base.DrawSelectOutline(g, rect, fRatio);

            Brush sysBrush = new SolidBrush(Color.Yellow);
            Pen sysPen = new Pen(Color.Black);
            Point ptCallOut = GetCalloutPoint(rect);
            Rectangle rcCallOut = new Rectangle(ptCallOut.X - 3, ptCallOut.Y - 3, 7, 7);
            g.FillRectangle(sysBrush, rcCallOut.Left, rcCallOut.Top, rcCallOut.Width, rcCallOut.Height);
            g.DrawRectangle(sysPen, rcCallOut.Left, rcCallOut.Top, rcCallOut.Width - 1, rcCallOut.Height - 1);

            sysBrush.Dispose();
            sysPen.Dispose();
        }

        public override TypeOfHandle HitTest(Point pt, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, int nCurPos)
        {
            // current ratio
            float fRatioX = (float)(nWidth - nOffsetX * 2) / (float)nSrcWidth;
            float fRatioY = (float)(nHeight - nOffsetY * 2) / (float)nSrcHeight;

            Area rcItem = new Area(0, 0, 0, 0);
            CNoteObject.ResizeRect(m_rcRect, ref rcItem, nOffsetX, nOffsetY, fRatioX, fRatioY);
            Rectangle rect = new Rectangle(rcItem.left, rcItem.top, rcItem.right - rcItem.left, rcItem.bottom - rcItem.top);

            // The tip is tested before the base handles, so it wins over an overlapping arc end.
            if (m_bSelected)
            {
                // callout
                Point ptCallOut = GetCalloutPoint(rect);
                Rectangle rcCallOut = new Rectangle(ptCallOut.X - 3, ptCallOut.Y - 3, 7, 7);
                if (rcCallOut.Contains(pt))
                {
                    return TypeOfHandle.Callout;
                }
            }

            return base.HitTest(pt, nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight, nCurPos);
        }

        protected override Rectangle ExtentCallOutPos(Rectangle rc)
        {
            Point ptCallOut = GetCalloutPoint(rc);
            return Global.ExtentRectBound(rc, ptCallOut);
        }

        protected override void PrepareShapeExtraData(CShapeExtraData shapeExtraData)
        {   // pack shape extra data
            // The base packs the ellipse data and the angles, and the tip fractions are added
            // last.
            base.PrepareShapeExtraData(shapeExtraData);
            shapeExtraData.m_fCallOutX = m_fCallOutX;
            shapeExtraData.m_fCallOutY = m_fCallOutY;
        }

        // export
        public override CNoteObject Duplicate()
        {   // duplicate self
            CNoteEllipseCallout note = new CNoteEllipseCallout();
            note.CopyData(this);        // deep copy
            return note;
        }
        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);
            // The base copy already takes the angles from any arc source. Only a callout source
            // supplies tip fractions.
            if (noteSrc is CNoteEllipseCallout)
            {   // copy specific for inherit class 
                // only need specifiy the specific property of inherit class
                CNoteEllipseCallout noteSrcSub = noteSrc as CNoteEllipseCallout;
                this.m_fCallOutX = noteSrcSub.m_fCallOutX;
                this.m_fCallOutY = noteSrcSub.m_fCallOutY;
            }
        }
    }
}
