/*
 * A text note with a rectangular outline that starts with empty text, near alignment on both axes,
 * no background fill and no border. FitTextArea measures the text with the note's font and string
 * format on a scratch bitmap, then moves the edges of m_rcRect by the gap between the current text
 * area and the measured size. The vertical gap is always applied; the horizontal gap is applied
 * only when m_bFitWidth is set. Near alignment moves the bottom or right edge, far alignment moves
 * the top or left edge, and centre alignment splits the gap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    public class CNoteTextBox : CNoteShape
    {
        /// <summary>
        /// When true, the text is measured unwrapped and the box is also resized horizontally. When
        /// false, the text wraps at the current text-area width and only the height changes.
        /// </summary>
        public bool m_bFitWidth;
        public CNoteTextBox()
            : base(TypeOfNote.Text)
        {
            m_ntNoteText.m_strText = "";
            m_ntNoteText.m_Alignment = StringAlignment.Near;
            m_ntNoteText.m_LineAlignment = StringAlignment.Near;
            m_bFillBackground = false;
            m_nBorderWidth = 0;
            m_bFitWidth = false;
        }

        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio, bool bForFillPath)
        {
            GraphicsPath graphicsPath = new GraphicsPath();
            if (rect.Width > 0 && rect.Height > 0)
                graphicsPath.AddRectangle(rect);

            return graphicsPath;            
        }
        
        public void FitTextArea()
        {
            Font fontText = new Font(m_ntNoteText.m_fontFamily, m_ntNoteText.m_fFontSize, m_ntNoteText.m_fontStyle);
            // The 1x1 bitmap exists only to obtain a Graphics for MeasureString; both are disposed
            // at the end.
            Bitmap returnBmp = new Bitmap(1, 1);
            Graphics returnGraphics = Graphics.FromImage(returnBmp);

            Area shapeTextArea = new Area(0,0,0,0);
            // The current text area is the baseline, so each edge moves by the difference between
            // this area and the measured size rather than being set outright.
            this.GetShapeTextArea(ref shapeTextArea);

            StringFormat format = m_ntNoteText.m_StringFormat;
            SizeF requireSize = new SizeF(0.0f, 0.0f);

            if (m_bFitWidth == true)
            {
                // Empty text is measured as "12345" so that a fit-width box keeps some width
                // instead of collapsing.
                if (m_ntNoteText.m_strText.Length == 0)
                    requireSize = returnGraphics.MeasureString("12345", fontText, new PointF(0, 0),format);
                else
                    requireSize = returnGraphics.MeasureString(GetDrawString(),fontText, new PointF(0, 0),format);
            }
            else
            {
                // The wrap width is the text-area width minus left and right padding. Empty text
                // is measured as one space so the box keeps the height of one line.
                if (m_ntNoteText.m_strText.Length == 0)
                    requireSize  = returnGraphics.MeasureString(" ", fontText,(int)(shapeTextArea.right - shapeTextArea.left - m_ntNoteText.m_rcPadding.left - m_ntNoteText.m_rcPadding.right),format);
                else
                    requireSize = returnGraphics.MeasureString(GetDrawString(),fontText,(int)(shapeTextArea.right - shapeTextArea.left - m_ntNoteText.m_rcPadding.left - m_ntNoteText.m_rcPadding.right), format);
            }

            switch (m_ntNoteText.m_LineAlignment)
            {
                case StringAlignment.Near:
                    // For example, a text area 100 high with a measured height of 40.3 (ceiling
                    // 41) moves the bottom up by 59. A taller measurement gives a negative gap,
                    // which grows the box.
                    m_rcRect.bottom -= ((shapeTextArea.bottom - shapeTextArea.top) - Convert.ToInt32(Math.Ceiling(requireSize.Height)));
                    break;
                case StringAlignment.Center:
                    {
                        int n = ((shapeTextArea.bottom - shapeTextArea.top) - Convert.ToInt32(Math.Ceiling(requireSize.Height)));
                        // With an odd gap the top gets the half rounded toward zero and the bottom
                        // gets the rest. For example, n=7 moves the top down 3 and the bottom up
                        // 4.
                        m_rcRect.top += n / 2;
                        m_rcRect.bottom -= n - n / 2;
                    }
                    break;
                case StringAlignment.Far:
                    m_rcRect.top += ((shapeTextArea.bottom - shapeTextArea.top) - Convert.ToInt32(Math.Ceiling(requireSize.Height)));
                    break;
            }

            if (m_bFitWidth == true)
            {
                switch (m_ntNoteText.m_Alignment)
                {
                    case StringAlignment.Near:
                        m_rcRect.right -= ((shapeTextArea.right - shapeTextArea.left) - Convert.ToInt32(Math.Ceiling(requireSize.Width)));
                        // Adds one pixel of slack beyond the measured width.
                        m_rcRect.right++;
                        break;
                    case StringAlignment.Center:
                        {
                            int n = ((shapeTextArea.right - shapeTextArea.left) - Convert.ToInt32(Math.Ceiling(requireSize.Width)));
                            m_rcRect.left  += n/2;
                            m_rcRect.right -= n - n/2;
                            //here m_rcRect maybe --, make sure the text draw in the shape
                            m_rcRect.left--;
                            m_rcRect.right++;
                        } break;
                    case StringAlignment.Far:
                        m_rcRect.left  += ((shapeTextArea.right - shapeTextArea.left) - Convert.ToInt32(Math.Ceiling(requireSize.Width)));
                        //here m_rcRect maybe --, make sure the text draw in the shape
                        m_rcRect.left--;
                        break;
                }
            }
            returnBmp.Dispose();
            returnGraphics.Dispose();
        }
        public override CNoteObject Duplicate()
        {
            CNoteTextBox noteObject = new CNoteTextBox();
            noteObject.CopyData(this, false);

            return noteObject;	
        }  
    }
}
