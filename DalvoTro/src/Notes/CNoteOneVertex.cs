/*
 * Defines a note shape with one vertex handle on its top edge, placed at a fraction of the
 * rectangle's width. Drawing and hit testing compute the vertex with the same formula, so the
 * drawn handle and the clickable handle line up. The offset is also written into shape extra data
 * and copied between notes of this kind.
 */
using System;

namespace DalvoTro.Notes
{
    public class CNoteOneVertex : CNoteShape
    {
        public float m_fVertexXOffset; // 顶点x坐标的比例偏移量（0.0~1.0）

        public CNoteOneVertex(TypeOfNote type)
            : base(type)
        {
            // With the default of 0.5, the vertex sits mid-top: Left 100 and Width 40 give x =
            // 120.
            m_fVertexXOffset = 0.5f;
        }

        protected override void GetShapeTextArea(ref Area rcShape)
        {
            base.GetShapeTextArea(ref rcShape);
        }

        protected override void DrawSelectOutline(System.Drawing.Graphics g, System.Drawing.Rectangle rect, float fRatio)
        {
            System.Drawing.Rectangle rcOld = rect;
            // The base outline gets a normalized copy. Restoring the original rectangle at the
            // next step means the vertex is measured from the unnormalized Left and Width.
            Global.NormalizeRectangle(ref rect);

            base.DrawSelectOutline(g, rect, fRatio);

            rect = rcOld;

            System.Drawing.Brush br = new System.Drawing.SolidBrush(System.Drawing.Color.Yellow);
            System.Drawing.Pen pn = new System.Drawing.Pen(System.Drawing.Color.Black);

            System.Drawing.Point pt = new System.Drawing.Point((int)(rect.Left + rect.Width * m_fVertexXOffset), rect.Top);
            // A 7x7 square centred on the vertex, spanning 3 pixels on each side.
            System.Drawing.Rectangle rc = new System.Drawing.Rectangle(pt.X - 3, pt.Y - 3, 7, 7);
            g.FillRectangle(br, rc.Left, rc.Top, rc.Width, rc.Height);
            g.DrawRectangle(pn, rc.Left, rc.Top, rc.Width - 1, rc.Height - 1);

            br.Dispose();
            pn.Dispose();
        }

        public override TypeOfHandle HitTest(System.Drawing.Point pt, int nOffsetX, int nOffsetY,
            int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, int nCurPos)
        {
            // Scale from source to display size after taking the offset margin off both sides: 220
            // wide with a 10 offset over a 400 source gives 0.5.
            float fXScale = (float)(nWidth - 2 * nOffsetX) / nSrcWidth;
            float fYScale = (float)(nHeight - 2 * nOffsetY) / nSrcHeight;

            Area rcTemp = new Area(0, 0, 0, 0);
            CNoteObject.ResizeRect(m_rcRect, ref rcTemp, nOffsetX, nOffsetY, fXScale, fYScale);
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(rcTemp.left, rcTemp.top, rcTemp.right - rcTemp.left, rcTemp.bottom - rcTemp.top);

            // The vertex is tested before the base handles, so it wins where they overlap, but
            // only while the note is selected.
            if (m_bSelected)
            {
                System.Drawing.Point ptV = new System.Drawing.Point((int)(rect.Left + rect.Width * m_fVertexXOffset), rect.Top);
                System.Drawing.Rectangle rcV = new System.Drawing.Rectangle(ptV.X - 3, ptV.Y - 3, 7, 7);
                if (rcV.Contains(pt))
                {
                    return TypeOfHandle.Vertex;
                }
            }

            return base.HitTest(pt, nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight, nCurPos);
        }

        /// <summary>
        /// Empty override, so the base normalization is not applied to this shape.
        /// </summary>
        public override void NormalizeRect()
        {

        }

        protected override void PrepareShapeExtraData(CShapeExtraData shapeExtraData)
        {
            base.PrepareShapeExtraData(shapeExtraData);
            shapeExtraData.m_fVertexXOffset = m_fVertexXOffset;
        }

        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);
            // Any other source type leaves the current offset unchanged.
            if (noteSrc is CNoteOneVertex)
            {
                CNoteOneVertex shapeSrc = (CNoteOneVertex)noteSrc;
                m_fVertexXOffset = shapeSrc.m_fVertexXOffset;
            }
        }

        public virtual float GetMaxVertexXOffset()
        {
            return 1f;
        }
    }
}
