/*
 * Builds a hexagon outline inside the note's rectangle, with the left and right points at half
 * height and the top and bottom edges inset from both sides by m_fVertexXOffset times the width.
 * The inset starts at 20%, and GetMaxVertexXOffset caps it at 0.5, where the top and bottom edges
 * shrink to a single point.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    internal class CNoteHexagon : CNoteOneVertex
    {
        public CNoteHexagon()
            : base(TypeOfNote.Hexagon)
        {
            m_fVertexXOffset = 0.20f;  //设置正六边形的犄角宽度是矩形宽度的 20%
           
        }

        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
			GraphicsPath graphicsPath = new GraphicsPath();

		    // A zero width or height returns an empty path; a negative size is still drawn.
		    if(rect.Width != 0 && rect.Height !=0)
			{
				// The inset is truncated to whole pixels. For example, a width of 103 at 0.20
				// gives 20, so the top edge runs from Left+20 to Right-20.
				int xTheta = (int)(rect.Width * m_fVertexXOffset);

				graphicsPath.AddLine(rect.Left + xTheta,rect.Top, rect.Right - xTheta, rect.Top);
				graphicsPath.AddLine(rect.Right - xTheta, rect.Top, rect.Right, rect.Top + rect.Height/2);
				graphicsPath.AddLine(rect.Right, rect.Top +rect.Height/2, rect.Right - xTheta, rect.Bottom);
				graphicsPath.AddLine(rect.Right - xTheta, rect.Bottom, rect.Left + xTheta, rect.Bottom);
				graphicsPath.AddLine(rect.Left + xTheta, rect.Bottom, rect.Left, rect.Top+ rect.Height/2);
				graphicsPath.AddLine(rect.Left, rect.Top + rect.Height/2, rect.Left  + xTheta, rect.Top);
			}
			
			return graphicsPath;            
        }
          
        public override CNoteObject Duplicate()
        {
            CNoteHexagon noteObject = new CNoteHexagon();
            // The new instance gets its note type from its constructor, and CopyData then copies
            // this note's data onto it.
            noteObject.CopyData(this, false);

            return noteObject;	
        }

        public override float GetMaxVertexXOffset()
        {
            return 0.5f;
        }
    };
}
