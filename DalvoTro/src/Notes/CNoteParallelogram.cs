/*
 * Draws a parallelogram note whose top edge is shifted right, and bottom edge shifted left, by a
 * fraction of the width that starts at 0.2. For example, a width of 100 gives an offset of 20: the
 * top runs from left+20 to right and the bottom from right-20 to left.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    class CNoteParallelogram : CNoteOneVertex
    {
        public CNoteParallelogram()
            : base(TypeOfNote.Parallelogram)
        {
            m_fVertexXOffset = 0.2f;
        }
        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
            GraphicsPath gp = new GraphicsPath();
            if (rect.Width != 0 && rect.Height != 0)
            {
                // Offset is truncated to whole pixels, and a zero-width or zero-height rectangle
                // returns an empty path.
                int nOffsetX = (int)(rect.Width * m_fVertexXOffset);
                gp.AddLine(rect.Left + nOffsetX, rect.Top, rect.Right, rect.Top);
                gp.AddLine(rect.Right, rect.Top, rect.Right - nOffsetX, rect.Bottom);
                gp.AddLine(rect.Right - nOffsetX, rect.Bottom, rect.Left, rect.Bottom);
                gp.AddLine(rect.Left, rect.Bottom, rect.Left + nOffsetX, rect.Top);
            }
            return gp;
        }

        public override CNoteObject Duplicate()
        {
            CNoteOneVertex note = new CNoteParallelogram();
            note.CopyData(this);

            return note;
        }
    }
}
