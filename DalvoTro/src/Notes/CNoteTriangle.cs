/*
 * Draws a triangle note whose base is the rectangle's bottom edge and whose apex sits on the top
 * edge at a fraction of the width that starts at 0.5.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    public class CNoteTriangle : CNoteOneVertex
    {
        public CNoteTriangle(TypeOfNote type = TypeOfNote.Triangle)
            : base(type)
        {
            m_fVertexXOffset = 0.5f;
        }
        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
            GraphicsPath gp = new GraphicsPath();
            if (rect.Width != 0 && rect.Height != 0)
            {
                // Unlike the other shapes, this holds an absolute x, not an offset; for example,
                // left 10, width 100 and fraction 0.5 put the apex at x 60.
                int nOffsetX = (int)(rect.Left + rect.Width * m_fVertexXOffset);
                gp.StartFigure();
                gp.AddLine(nOffsetX, rect.Top, rect.Right, rect.Bottom);
                gp.AddLine(rect.Right, rect.Bottom, rect.Left, rect.Bottom);
                gp.AddLine(rect.Left, rect.Bottom, nOffsetX, rect.Top);
                gp.CloseFigure();
            }
            return gp;
        }

        public override CNoteObject Duplicate()
        {
            CNoteOneVertex note = new CNoteTriangle();
            note.CopyData(this);

            return note;
        }
    }
}
