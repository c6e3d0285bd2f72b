/*
 * Outlines a trapezoid note: the top edge is inset from each side by m_fVertexXOffset times the
 * width, and the bottom spans the full rectangle. The inset starts at 0.2, and 0.5 is reported as
 * its maximum, where the top edge shrinks to a point.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO.Compression;


namespace DalvoTro.Notes
{
    class CNoteEchelon : CNoteOneVertex
    {
        public CNoteEchelon()
            : base(TypeOfNote.Echelon)
        {
            m_fVertexXOffset = 0.2f;
        }

        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
            GraphicsPath p = new GraphicsPath();
            if(rect.Width != 0 && rect.Height != 0)
            {
                // Truncated to int: a width of 100 with offset 0.2 gives 20, so the top edge runs
                // from Left+20 to Right-20.
                int fX_delta = (int)(rect.Width * m_fVertexXOffset);

                p.AddLine(rect.Left + fX_delta, rect.Top, rect.Right - fX_delta, rect.Top);
                p.AddLine(rect.Right - fX_delta, rect.Top, rect.Right, rect.Bottom);
                p.AddLine(rect.Right, rect.Bottom, rect.Left, rect.Bottom);
                p.AddLine(rect.Left, rect.Bottom, rect.Left + fX_delta, rect.Top);
            }

            return p;
        }
        public override CNoteObject Duplicate()
        {
            CNoteEchelon newNote = new CNoteEchelon();
            newNote.CopyData(this);
            return newNote;
        }

        public override float GetMaxVertexXOffset()
        {
            return 0.5f;
        }
    }
}
