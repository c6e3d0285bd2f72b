/*
 * Draws a rectangle note with a speech-bubble tail and lets the user grab the tail's tip and its
 * two base points. The outline path is built from the box corners, with the tail added on the side
 * its base sits on, and the same path is used for drawing and for filling. The tail's fractions
 * live in m_Callout. It gives the three points used by both the selection boxes and the hit test,
 * and its values are copied into shape extra data and into duplicates.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    /// <summary>
    /// Box note with a speech-bubble tail; the tail is kept in m_Callout as fractions of the box.
    /// </summary>
    public class CNoteRectCallout : CNoteRect
    {
        public CRectCalloutInfo m_Callout;

        public CNoteRectCallout()
            : base(TypeOfNote.RectCallout)
        {
            // Each note owns its own tail object; CopyData copies values into it rather than
            // sharing the source's object.
            m_Callout = new CRectCalloutInfo();
        }

        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
            GraphicsPath shape = new GraphicsPath();
            // A box with no width or height gives an empty path.
            if (rect.Width > 0 && rect.Height > 0)
            {
                // Corners clockwise from top-left; the tail goes in on the side its base lies on.
                shape.StartFigure();
                // Each zero-length line adds one corner point, so the path runs clockwise round
                // the box and the tail is added between the corners of its side. For example, a
                // base with m_fStartY of 0 lies on the top edge, between the top-left and
                // top-right corners.
                shape.AddLine(rect.Left, rect.Top, rect.Left, rect.Top);
                if (m_Callout.m_fStartY == 0)
                    m_Callout.AddCallOut(rect, shape);
                shape.AddLine(rect.Right, rect.Top, rect.Right, rect.Top);
                if (m_Callout.m_fStartX == 1)
                    m_Callout.AddCallOut(rect, shape);
                shape.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);
                if (m_Callout.m_fStartY == 1)
                    m_Callout.AddCallOut(rect, shape);
                shape.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Bottom);
                if (m_Callout.m_fStartX == 0)
                    m_Callout.AddCallOut(rect, shape);
                shape.CloseFigure();
            }
            return shape;
        }

        protected override void DrawShape(Graphics g, Pen pen, Rectangle rect, float fRatio)
        {
            g.DrawPath(pen, GetGraphicsPath(rect, fRatio, false));
        }

        protected override void FillShape(Graphics g, Brush brush, Rectangle rect, float fRatio)
        {
            g.FillPath(brush, GetGraphicsPath(rect, fRatio, true));
        }

        /// <summary>
        /// A yellow box at the tail tip and blue boxes at its two base points, over the base
        /// handles.
        /// </summary>
        protected override void DrawSelectOutline(Graphics g, Rectangle rect, float fRatio)
        {
            base.DrawSelectOutline(g, rect, fRatio);
            Brush brush = new SolidBrush(Color.Yellow);
            Brush brush2 = new SolidBrush(Color.CornflowerBlue);
            Pen pen = new Pen(Color.Black);
            Point[] arrayPt = { m_Callout.GetCalloutPoint(rect), m_Callout.GetCalloutStartPoint(rect), m_Callout.GetCalloutEndPoint(rect) };
            for (int i = 0; i < arrayPt.Length; i++)
            {
                // Each box is 7 by 7 and centred on its point, and its outline is drawn one pixel
                // smaller so it stays inside the fill; index 0, the tip, is the yellow one.
                Rectangle rcPos = new Rectangle(arrayPt[i].X - 3, arrayPt[i].Y - 3, 7, 7);
                g.FillRectangle(i == 0 ? brush : brush2, rcPos);
                g.DrawRectangle(pen, rcPos.Left, rcPos.Top, rcPos.Width - 1, rcPos.Height - 1);
            }
            brush.Dispose();
            brush2.Dispose();
            pen.Dispose();
        }

        public override TypeOfHandle HitTest(Point pt, int nOffsetX, int nOffsetY, int nWidth, int nHeight,
            int nSrcWidth, int nSrcHeight, int nCurPos)
        {
            // Tail handles are tested only while the note is selected, since only then does
            // DrawSelectOutline draw them.
            if (m_bSelected)
            {
                float fRatioX = (float)(nWidth - nOffsetX * 2) / (float)nSrcWidth;
                float fRatioY = (float)(nHeight - nOffsetY * 2) / (float)nSrcHeight;
                Area area = new Area(0, 0, 0, 0);
                // m_rcRect is scaled into the view by the ratio of view size to source size, so
                // the boxes tested here line up with the ones DrawSelectOutline draws.
                ResizeRect(m_rcRect, ref area, nOffsetX, nOffsetY, fRatioX, fRatioY);
                Rectangle rc = new Rectangle(area.left, area.top, area.right - area.left, area.bottom - area.top);

                // The tail handles win over the resize handles they overlap.
                Point ptCallout = m_Callout.GetCalloutPoint(rc);
                // The tip is tested first, then the start and end base points, so where these
                // boxes overlap the tip wins.
                if (new Rectangle(ptCallout.X - 3, ptCallout.Y - 3, 7, 7).Contains(pt))
                    return TypeOfHandle.Callout;
                ptCallout = m_Callout.GetCalloutStartPoint(rc);
                if (new Rectangle(ptCallout.X - 3, ptCallout.Y - 3, 7, 7).Contains(pt))
                    return TypeOfHandle.CalloutStart;
                ptCallout = m_Callout.GetCalloutEndPoint(rc);
                if (new Rectangle(ptCallout.X - 3, ptCallout.Y - 3, 7, 7).Contains(pt))
                    return TypeOfHandle.CalloutEnd;
            }
            return base.HitTest(pt, nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight, nCurPos);
        }

        protected override Rectangle ExtentCallOutPos(Rectangle rc)
        {
            // The tail tip can lie outside the box, so it is given to Global.ExtentRectBound
            // together with the box.
            return Global.ExtentRectBound(rc, m_Callout.GetCalloutPoint(rc));
        }

        protected override void PrepareShapeExtraData(CShapeExtraData shapeExtraData)
        {
            base.PrepareShapeExtraData(shapeExtraData);
            // The tail's tip, opening and base fractions are added after the base has filled in
            // its own part.
            shapeExtraData.m_fCallOutX = m_Callout.m_fX;
            shapeExtraData.m_fCallOutY = m_Callout.m_fY;
            shapeExtraData.m_fOpenOffset = m_Callout.m_fOpenOffset;
            shapeExtraData.m_fStartX = m_Callout.m_fStartX;
            shapeExtraData.m_fStartY = m_Callout.m_fStartY;
        }

        public override CNoteObject Duplicate()
        {
            CNoteRectCallout noteCopy = new CNoteRectCallout();
            // CopyData carries the tail over into the copy's own m_Callout.
            noteCopy.CopyData(this);
            return noteCopy;
        }

        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);
            if (noteSrc is CNoteRectCallout)
            {
                // Tail data is copied only from another callout note; any other source leaves this
                // note's tail as it was.
                m_Callout.CopyData(((CNoteRectCallout)noteSrc).m_Callout);
            }
        }
    }
}
