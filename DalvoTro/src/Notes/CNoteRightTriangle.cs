/*
 * Right-triangle note with its right angle at the bottom-left corner and its hypotenuse running
 * from the top-left to the bottom-right. NormalizeRect is overridden with an empty body, so the
 * base adjustment of the rectangle is skipped for this shape.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    class CNoteRightTriangle : CNoteShape
    {
        public CNoteRightTriangle()
            : base(TypeOfNote.RightTriangle)
        {
        }

        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
            GraphicsPath graphicsPath = new GraphicsPath();

            if (rect.Width != 0 && rect.Height != 0)
            {
                // StartFigure and CloseFigure join the three lines into one closed figure, so
                // filling and the final edge are handled by the path.
                graphicsPath.StartFigure();
                graphicsPath.AddLine(new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Bottom));
                graphicsPath.AddLine(new Point(rect.Right, rect.Bottom), new Point(rect.Left, rect.Bottom));
                graphicsPath.AddLine(new Point(rect.Left, rect.Bottom), new Point(rect.Left, rect.Top));
                graphicsPath.CloseFigure();
            }

            return graphicsPath;
        }

        /// <summary>
        /// Calling this leaves m_rcRect exactly as it is.
        /// </summary>
        public override void NormalizeRect()
        {
            //​由于直角三角形的高度不应受路径包围矩形的大小影响,所以不能使用此函数调整图形的大小
        }

        public override CNoteObject Duplicate()
        {
            CNoteRightTriangle noteObject = new CNoteRightTriangle();
            noteObject.CopyData(this, false);

            return noteObject;
        }       
    }
}
