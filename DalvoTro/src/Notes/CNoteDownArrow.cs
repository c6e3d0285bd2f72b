/*
 * Draws a down-pointing block arrow note: a shaft above a triangular head. The shaft inset comes
 * from m_fVertexXOffset and the height where the head starts comes from m_fVertexYOffset, both
 * inherited from CNoteTwoVertex. GetGraphicsPath builds the closed outline inside the given
 * rectangle, Duplicate copies a note through CopyData, and GetMaxVertexXOffset caps the shaft
 * inset.
 */
using System.Drawing;


namespace DalvoTro.Notes
{
    public class CNoteDownArrow : CNoteTwoVertex
    {
        #region Constructors
        public CNoteDownArrow()
            : base(TypeOfNote.DownArrow)
        {
            // The shaft is inset by a quarter of the width on each side, so it covers the middle
            // half of the rectangle.
            m_fVertexXOffset = 0.25f;
        }
        #endregion

        #region Overrides
        protected override System.Drawing.Drawing2D.GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            // A zero width or height returns an empty path instead of a degenerate figure.
            if ((rect.Width != 0) && (rect.Height != 0))
            {
                // Example: a rect at (0,0) sized 100x80 with m_fVertexYOffset 0.5 gives nOffsetX
                // 25 and nOffsetY 40. The outline runs (25,0) to (75,0), down to (75,40), out to
                // (100,40), to the tip (50,80), to (0,40), in to (25,40) and back up to (25,0).
                int nOffsetX = (int)(rect.Width * m_fVertexXOffset);
                int nOffsetY = (int)(m_fVertexYOffset * rect.Height);

                path.StartFigure();
                path.AddLine(rect.Left + nOffsetX, rect.Top, rect.Right - nOffsetX, rect.Top);
                path.AddLine(rect.Right - nOffsetX, rect.Top, rect.Right - nOffsetX, rect.Top + nOffsetY);

                path.AddLine(rect.Right - nOffsetX, rect.Top + nOffsetY, rect.Right, rect.Top + nOffsetY);
                path.AddLine(rect.Right, rect.Top + nOffsetY, rect.Left + rect.Width / 2, rect.Bottom);
                path.AddLine(rect.Left + rect.Width / 2, rect.Bottom, rect.Left, rect.Top + nOffsetY);
                path.AddLine(rect.Left, rect.Top + nOffsetY, rect.Left + nOffsetX, rect.Top + nOffsetY);
                path.AddLine(rect.Left + nOffsetX, rect.Top + nOffsetY, rect.Left + nOffsetX, rect.Top);
                path.CloseFigure();
            }

            return path;
        }
        public override CNoteObject Duplicate()
        {           
            CNoteDownArrow pNote = new CNoteDownArrow();
            pNote.CopyData(this, false);

            return pNote;
        }
        public override float GetMaxVertexXOffset()
        {
            // At 0.5, nOffsetX is half the width, so both shaft sides meet at the centre and the
            // shaft has zero width.
            return 0.5f;
        }
        #endregion

    }
}
