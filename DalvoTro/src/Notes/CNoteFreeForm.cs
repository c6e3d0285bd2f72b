/*
 * Stores a freehand note as cubic Bézier points with the width and height they were recorded
 * against. Drawing rescales the points into the target rectangle and chains one curve per step of
 * three points. Copying gives the copy its own list.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    public class CNoteFreeForm : CNoteShape
    {
        public List<Point> m_listBezierPoint;
        public int m_nRelatedWidth;
        public int m_nRelatedHeight;
        public CNoteFreeForm()
            : base(TypeOfNote.FreeForm)
        {
            m_listBezierPoint = new List<Point>();
        }

        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {            
            GraphicsPath path = new GraphicsPath();
            // A rectangle with zero or negative width or height yields an empty path.
            if (rect.Width > 0 && rect.Height > 0)
            {
                Area rcSrc = new Area(rect.Left, rect.Top, rect.Right, rect.Bottom);
                List<Point> listBezier = CNoteBezier.GetResizedBezierPoint(rcSrc, m_listBezierPoint, m_nRelatedWidth, m_nRelatedHeight);
                // Points form 1+3n chains where each curve starts at the previous end: with 7
                // points the curves are 0–3 and 3–6. Fewer than 4 points add nothing.
                for (int i = 0; i < listBezier.Count - 3; i += 3)
                    path.AddBezier(listBezier[i], listBezier[i + 1], listBezier[i + 2], listBezier[i + 3]);
            }
            return path;
        }

        public override CNoteObject Duplicate()
        {
            CNoteFreeForm cpy = new CNoteFreeForm();
            cpy.CopyData(this);
            return cpy;
        }
        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);
            if (noteSrc is CNoteFreeForm)
            {
                CNoteFreeForm objBase = (CNoteFreeForm)noteSrc;
                // A new list, so later edits to either note's points leave the other unchanged.
                m_listBezierPoint = new List<Point>(objBase.m_listBezierPoint);
                this.m_nRelatedWidth = objBase.m_nRelatedWidth;
                this.m_nRelatedHeight = objBase.m_nRelatedHeight;
            }
        }

        public void NormalizeBezier()
        {
            CNoteBezier.NormalizeBezier( m_listBezierPoint, ref m_rcRect, ref m_nRelatedWidth, ref m_nRelatedHeight);
        }
    }
}
