/*
 * Builds the outline of a diamond whose four corners sit at the midpoints of the bounding
 * rectangle's sides. Duplicate creates a fresh instance and copies this note's data into it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    class CNoteDiamond : CNoteShape
    {
        public CNoteDiamond()
            : base(TypeOfNote.Diamond)
        {
        }
        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, 
            bool bForFillPath)
        {
            GraphicsPath shape = new GraphicsPath();
            // With zero width or height the returned path is empty, so nothing is drawn or filled.
            if (rect.Width != 0 && rect.Height != 0)
            {
                // Midpoints use integer division. Example: rect (0,0,10,7) gives the points (5,0),
                // (10,3), (5,7) and (0,3), drawn clockwise from the top.
                shape.AddLine(rect.Left + rect.Width / 2, rect.Top, rect.Right, rect.Top + rect.Height / 2);
                shape.AddLine(rect.Right, rect.Top + rect.Height / 2, rect.Left + rect.Width / 2, rect.Bottom);
                shape.AddLine(rect.Left + rect.Width / 2, rect.Bottom, rect.Left, rect.Top + rect.Height / 2);
                shape.AddLine(rect.Left, rect.Top + rect.Height / 2, rect.Left + rect.Width / 2, rect.Top);
            }
            return shape;
        }
        public override CNoteObject Duplicate()
        {
            CNoteDiamond pNoteCopy = new CNoteDiamond();
            pNoteCopy.CopyData(this);
            return pNoteCopy;
        }
    }
}
