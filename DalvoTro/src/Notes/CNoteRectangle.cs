/*
 * Rectangle note whose outline is exactly the note's rectangle; Duplicate returns a fresh
 * rectangle carrying this one's copied data.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    internal class CNoteRectangle : CNoteShape
    {
        public CNoteRectangle()
            : base(TypeOfNote.Rect)
        {
           
        }

        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
			GraphicsPath graphicsPath = new GraphicsPath();
		
			// Width and height must be strictly positive here, so a rectangle of negative size
			// yields an empty path.
			if(rect.Width>0 && rect.Height>0)
				graphicsPath.AddRectangle(rect);
			
			return graphicsPath;            
        }  

        public override CNoteObject Duplicate()
        {
            CNoteRectangle noteObject = new CNoteRectangle();
            noteObject.CopyData(this, false);

            return noteObject;	
        }  
    };
}
