/*
 * Defines a grid note drawn as a white, dashed, 2-pixel unfilled rectangle with red 28-point
 * localized default text. Hit-testing counts only points near its four edges. GetFitRect reshapes
 * the grid's rectangle about its centre to a source's aspect ratio, and can cap the result at the
 * source size.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    public class CNoteGrid : CNoteShape
    {
        public GridFitMethod m_gfmFitMethod;
        public bool m_bMax1bi1;        
        public CNoteGrid()
            : base(TypeOfNote.Grid)
        {
            m_bFillBackground = false;
            m_nBorderWidth = 2;
            m_clrBorderColor = Color.White;
            m_BorderDashType = NotePenDashType.Dash;

            m_gfmFitMethod = GridFitMethod.FitHeight;
            m_bMax1bi1 = false;

            m_ntNoteText.m_fFontSize = 28;
            m_ntNoteText.m_strText = Lang.GetResource("Global", "DefaultGridText");
            m_ntNoteText.m_clrColor = Color.Red;
        }

        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
            GraphicsPath path = new GraphicsPath();
            if (rect.Width > 0 && rect.Height > 0)
                path.AddRectangle(rect);
            return path;
        }

        protected override bool PtInObject(Point pt, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY, int nCurPos)
        {
            Area rect = new Area(0, 0, 0, 0);
            CNoteObject.ResizeRect(GetObjPosition(nCurPos), ref rect, nOffsetX, nOffsetY, fRatioX, fRatioY);
            // A hit needs a distance under 4 to one of the four edges; a point deep inside the
            // rectangle returns false.
            if ((Global.DistanceToLine(pt, new Point(rect.left, rect.top), new Point(rect.right, rect.top)) < 4 ||
            Global.DistanceToLine(pt, new Point(rect.right, rect.top), new Point(rect.right, rect.bottom)) < 4 ||
            Global.DistanceToLine(pt, new Point(rect.right, rect.bottom), new Point(rect.left, rect.bottom)) < 4 ||
            Global.DistanceToLine(pt, new Point(rect.left, rect.bottom), new Point(rect.left, rect.top)) < 4))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Integer arithmetic throughout; a zero source height (FitHeight) or width (FitWidth)
        /// throws a divide-by-zero exception.
        /// </summary>
        public Area GetFitRect(int nCurPos, int nSrcWidth, int nSrcHeight)
        {
            Area rcFitGrid = GetObjPosition(nCurPos);
            Area rcResult = rcFitGrid;
            switch (m_gfmFitMethod)
            {
                case GridFitMethod.FitHeight:
                     // Height is kept and width derived. A 100x200 grid with a 1920x1080 source
                     // gives 384000/1080 = 355, and left moves by (355-100)/2 = 127, keeping the
                     // centre.
                     int nWidth = (rcFitGrid.bottom - rcFitGrid.top) * nSrcWidth / nSrcHeight;
                     rcResult.left =rcResult.left- (nWidth - (rcFitGrid.right - rcFitGrid.left)) / 2;
                     rcResult.right = rcResult.left + nWidth;
                    break;
                case GridFitMethod.FitWidth:
                    int nHeight = (rcFitGrid.right - rcFitGrid.left) * nSrcHeight / nSrcWidth;
                    rcResult.top = rcResult.top - (nHeight - (rcFitGrid.bottom - rcFitGrid.top) ) / 2;
                    rcResult.bottom = rcResult.top + nHeight;
                    break;
                // Stretch keeps the grid's own rectangle and is never capped below.
                case GridFitMethod.StretchFit:          
                    break;
            }
            if (m_bMax1bi1)
            {
                if (m_gfmFitMethod == GridFitMethod.FitHeight || m_gfmFitMethod == GridFitMethod.FitWidth)
                {
                    // If either side exceeds the source, the result becomes exactly the source
                    // size about the same centre. For example, 400x225 against 320x180 moves left
                    // by 40 and top by 22, giving 320x180.
                    if ((rcResult.right - rcResult.left) > nSrcWidth || (rcResult.bottom - rcResult.top) > nSrcHeight)
                    {
                        rcResult.left -= (nSrcWidth - (rcResult.right - rcResult.left)) / 2;
                        rcResult.right = rcResult.left + nSrcWidth;
                        rcResult.top -= (nSrcHeight - (rcResult.bottom - rcResult.top)) / 2;
                        rcResult.bottom = rcResult.top + nSrcHeight;
                    }
                }
            }

            return rcResult;
        }
        public override CNoteObject Duplicate()
        {
            CNoteGrid textCopy = new CNoteGrid();
            textCopy.CopyData(this);
            return textCopy;
        }
        
        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            // In attribute mode this shows a message and copies nothing.
            if (bApplyAttribute)
            {
                System.Windows.Forms.MessageBox.Show("CNoteGrid not implement applyAttribute");
                return;
            }

            base.CopyData(noteSrc, bApplyAttribute);
            if (noteSrc is CNoteGrid)
            {
                CNoteGrid objBase = (CNoteGrid)noteSrc;
                this.m_gfmFitMethod = objBase.m_gfmFitMethod;
                this.m_bMax1bi1 = objBase.m_bMax1bi1;
            }
        }
    }
}
