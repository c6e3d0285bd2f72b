/*
 * Extends the one-vertex shape with a second adjustable point: a fraction of the height along the
 * left edge, starting at 0.5. When the note is selected, that point gets a yellow 7 by 7 handle,
 * which HitTest checks before the base handles and reports as Vertex2. The fraction is copied in
 * CopyData and passed on in PrepareShapeExtraData. GetMaxVertexYOffset gives the upper limit, 1
 * here, which subclasses can lower.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    public class CNoteTwoVertex : CNoteOneVertex
    {
        public float m_fVertexYOffset;

        public CNoteTwoVertex(TypeOfNote type) : base(type)
        {
            m_fVertexYOffset = 0.5f;
        }
        protected override void DrawSelectOutline(Graphics g, Rectangle rect, float fRatio)
        {
            base.DrawSelectOutline(g, rect, fRatio);

            Brush brushYellow = new SolidBrush(Color.Yellow);
            Pen penBlack = new Pen(Color.Black);

            Point ptVertex = new Point(rect.Left, (int)(rect.Top + rect.Height * m_fVertexYOffset));
            // A 7 by 7 square running from 3 pixels before to 3 pixels after the vertex, so the
            // handle is centred on it.
            Rectangle rectVertex = new Rectangle(ptVertex.X - 3, ptVertex.Y - 3, 7, 7);

            g.FillRectangle(brushYellow, rectVertex.Left, rectVertex.Top, rectVertex.Width, rectVertex.Height);
            g.DrawRectangle(penBlack, rectVertex.Left, rectVertex.Top, rectVertex.Width - 1, rectVertex.Height - 1);


            brushYellow.Dispose();
            penBlack.Dispose();
        }

        public override TypeOfHandle HitTest(Point pt, int nOffsetX, int nOffsetY, int nWidth,
            int nHeight, int nSrcWidth, int nSrcHeight, int nCurPos)
        {
            // These are the same source-to-view ratios used for drawing, so the handle tested here
            // lines up with the one drawn.
            float fRatioX = (float)(nWidth - nOffsetX * 2) / nSrcWidth;
            float fRatioY = (float)(nHeight - nOffsetY * 2) / nSrcHeight;

            Area rcRect = new Area(0,0,0,0);
            ResizeRect(m_rcRect, ref rcRect,
                nOffsetX, nOffsetY, fRatioX, fRatioY);

            Rectangle rect = new Rectangle(rcRect.left, rcRect.top,
                rcRect.right - rcRect.left, rcRect.bottom - rcRect.top);

            // The vertex handle is tested before the base handles, so it wins wherever they
            // overlap, but only while the note is selected and the handle is visible.
            if (m_bSelected)
            {
                Point ptVertex = new Point(rect.Left, (int)(rect.Top + rect.Height * m_fVertexYOffset));
                Rectangle rectVertex = new Rectangle(ptVertex.X - 3, ptVertex.Y - 3, 7, 7);

                if (rectVertex.Contains(pt))
                    return TypeOfHandle.Vertex2;
            }
            return base.HitTest(pt, nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight, nCurPos);
        }

        protected override void PrepareShapeExtraData(CShapeExtraData shapeExtraData)
        {
            base.PrepareShapeExtraData(shapeExtraData);

            shapeExtraData.m_fVertexYOffset = m_fVertexYOffset;
        }

        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);

            if (noteSrc is CNoteTwoVertex)
            {
                CNoteTwoVertex noteTwoVertex = (CNoteTwoVertex)noteSrc;
                m_fVertexYOffset = noteTwoVertex.m_fVertexYOffset;
            }
        }

        /// <summary>
        /// Default limit of the full height; the right arrow lowers it to 0.5.
        /// </summary>
        public virtual float GetMaxVertexYOffset()
        {
            return 1;
        }
    }
}
