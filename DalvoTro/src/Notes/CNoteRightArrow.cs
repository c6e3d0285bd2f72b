/*
 * Draws a right-pointing arrow note as one closed seven-sided outline. m_fVertexXOffset is the
 * fraction of the width where the head begins, and m_fVertexYOffset (default 0.25) is how far the
 * shaft is inset from the top and bottom.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    public class CNoteRightArrow : CNoteTwoVertex
    {
        public CNoteRightArrow() : base(TypeOfNote.RightArrow)
        {
            m_fVertexYOffset = 0.25f;
        }
        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
            GraphicsPath gp = new GraphicsPath();
            if (rect.Width != 0 && rect.Height != 0)
            {
                int nOffsetX = (int)(rect.Width * m_fVertexXOffset);
                // For example, a 200 by 100 rect with an X fraction of 0.6 and a Y fraction of
                // 0.25 gives a shaft from x 0 to 120 between y 25 and 75, and a head from x 120 to
                // a tip at x 200, y 50.
                int nOffsetY = (int)(m_fVertexYOffset * rect.Height);
                gp.StartFigure();

                gp.AddLine(rect.Left, rect.Top + nOffsetY, rect.Left + nOffsetX, rect.Top + nOffsetY);
                gp.AddLine(rect.Left + nOffsetX, rect.Top + nOffsetY, rect.Left + nOffsetX, rect.Top);
                gp.AddLine(rect.Left + nOffsetX, rect.Top, rect.Right, rect.Top + rect.Height / 2);
                gp.AddLine(rect.Right, rect.Top + rect.Height / 2, rect.Left + nOffsetX, rect.Bottom);
                gp.AddLine(rect.Left + nOffsetX, rect.Bottom, rect.Left + nOffsetX, rect.Bottom - nOffsetY);
                gp.AddLine(rect.Left + nOffsetX, rect.Bottom - nOffsetY, rect.Left, rect.Bottom - nOffsetY);
                gp.AddLine(rect.Left, rect.Bottom - nOffsetY, rect.Left, rect.Top + nOffsetY);
                gp.CloseFigure();
            }
            return gp;
        }

        public override CNoteObject Duplicate()
        {
            CNoteRightArrow note = new CNoteRightArrow();
            note.CopyData(this);

            return note;
        }

        /// <summary>
        /// At 0.5 the top and bottom insets meet at mid-height and the shaft has no thickness, so
        /// larger values would turn it inside out.
        /// </summary>
        public override float GetMaxVertexYOffset()
        {
            return 0.5f;
        }
    }
}
