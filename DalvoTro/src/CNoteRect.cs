/*
 * Draws a rectangle note whose outline and fill use the rectangle itself, with the text area inset
 * from the base area when there is room.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

/******************************************
 * 박스그리기
 * 
 * *************************************/

namespace DalvoTro.Notes
{
    public class CNoteRect : CNoteShape
    {
        private const int X_PADDING = 15;
        private const int Y_PADDING = 10;

        /// <summary>
        /// The type defaults to Rect, and another TypeOfNote can be passed on to the base.
        /// </summary>
        public CNoteRect(TypeOfNote type = TypeOfNote.Rect)
            : base(type)
        {
        }

        // 사각형 그래픽 Path얻기
        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
            // When either side is zero or negative, the path is returned empty.
            GraphicsPath path = new GraphicsPath();

            if ((rect.Width > 0) && (rect.Height > 0))
            {
                path.AddRectangle(rect);
            }

            return path;
        }

        // 텍스트 출력영역 얻기
        protected override void GetShapeTextArea(ref Area rcShape)
        {
            base.GetShapeTextArea(ref rcShape);
            // Padding applies only when a side exceeds twice its padding, so the area never
            // inverts; for example, width 100 becomes 70 while width 30 stays 30.
            if ((rcShape.right - rcShape.left) > 30)
            {
                // 왼쪽, 오른쪽에 X_PADDING 만큼 Padding를 둔다.
                rcShape.left = rcShape.left + X_PADDING;
                rcShape.right = rcShape.right - X_PADDING;
            }
            if ((rcShape.bottom - rcShape.top) > 20)
            {
                // 위쪽, 아래쪽에 Y_PADDING 만큼 Padding를 둔다.
                rcShape.top = rcShape.top + Y_PADDING;
                rcShape.bottom = rcShape.bottom - Y_PADDING;
            }
        }

        protected override void DrawShape(Graphics g, Pen pen, Rectangle rect, float fRatio)
        {
            g.DrawRectangle(pen, rect);
        }

        protected override void FillShape(Graphics g, Brush brush, Rectangle rect, float fRatio)
        {
            g.FillRectangle(brush, rect);
        }

        public override CNoteObject Duplicate()
        {
            CNoteRect obj = new CNoteRect(TypeOfNote.Rect);
            obj.CopyData(this, false);
            return obj;
        }
    }

}
