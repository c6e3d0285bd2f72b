/*
 * Builds a pentagon outline inscribed in the note's rectangle: the apex sits at top centre, the
 * side points at 23/60 of the height, and the base corners on the bottom edge at 19% and 81% of
 * the width. A zero-width or zero-height rectangle yields an empty path.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    internal class CNotePentagon : CNoteShape
    {
        public CNotePentagon()
            : base(TypeOfNote.Pentagon)
        {
        }

        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
			GraphicsPath graphicsPath = new GraphicsPath();
			if( rect.Width != 0 && rect.Height != 0)
			{
                Point a0 = new Point(rect.Left + rect.Width / 2, rect.Top);
                // Integer division truncates each point. For example, rect (0,0,100,60) gives a1
                // (100,23), a2 (81,60), a3 (19,60) and a4 (0,23).
                Point a1 = new Point(rect.Right, rect.Top + (rect.Height * 23) / 60);
                Point a2 = new Point(rect.Left + (rect.Width * 81) / 100, rect.Bottom);
                Point a3 = new Point(rect.Left + (rect.Width * 19) / 100, rect.Bottom);
                Point a4 = new Point(rect.Left, rect.Top + (rect.Height * 23) / 60);
				graphicsPath.AddLine(a0, a1);
				graphicsPath.AddLine(a1, a2);
				graphicsPath.AddLine(a2, a3);
				graphicsPath.AddLine(a3, a4);
				graphicsPath.AddLine(a4, a0);
			}
			
			return graphicsPath;            
        }
        
        public override CNoteObject Duplicate()
        {
            CNotePentagon noteObject = new CNotePentagon();
            noteObject.CopyData(this, false);

            return noteObject;	
        }  
    };
}
