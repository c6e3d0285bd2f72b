/*
 * A plain text note: a CNoteShape with an empty, top-left-aligned text, no fill and no border. Its
 * outline, fill and path are the note rectangle itself. FitTextArea measures the current text with
 * the unscaled font and moves the note rectangle's edges so the box matches the text height, and
 * also the text width when m_bFitWidth is set. Duplicate creates a new box and copies this one
 * into it through CopyData.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro
{
    public class CNoteTextBox : CNoteShape
    {
        /// <summary>
        /// When true, FitTextArea measures the text without wrapping and also resizes the width;
        /// when false, the text wraps at the padded width and only the height changes.
        /// </summary>
        public bool m_bFitWidth;

        public CNoteTextBox()
            : base(TypeOfNote.Text)
        {
            m_ntNoteText.m_strText          = "";
            m_ntNoteText.m_Alignment        = StringAlignment.Near;
            m_ntNoteText.m_LineAlignment    = StringAlignment.Near;

            m_bFillBackground = false;

            m_nBorderWidth  = 0;
            m_bFitWidth = false;
        }
        /// <summary>
        /// Returns the rectangle as a path, or an empty path when the width or height is not
        /// positive.
        /// </summary>
        protected override GraphicsPath GetGraphicsPath(Rectangle rect, float fRatio)
        {
            GraphicsPath path = new GraphicsPath();
            if (rect.Width > 0 && rect.Height > 0)
            {
                path.AddRectangle(rect);
            }
            return path;
        }
        protected override void DrawShape(Graphics g, Pen pen, Rectangle rect, float fRatio)
        {
            g.DrawRectangle(pen, rect);
        }
        protected override void FillShape(Graphics g, Brush brush, Rectangle rect, float fRatio)
        {
            g.FillRectangle(brush, rect);
        }
        /// <summary>
        /// Resizes m_rcRect in unscaled units and keeps the edge given by the alignment fixed. It
        /// needs no device, since all measuring happens on a 1×1 bitmap's Graphics.
        /// </summary>
        public void FitTextArea()
        {
            Font   font = new Font(m_ntNoteText.m_fontFamily, m_ntNoteText.m_fFontSize, m_ntNoteText.m_fontStyle);
            Bitmap bmp  = new Bitmap(1, 1); // Temp graphics object.
            Graphics g  = Graphics.FromImage(bmp);

            Area rcShape = new Area(0, 0, 0, 0);
            GetShapeTextArea(ref rcShape);

            Area rcText  = new Area(rcShape.left    + m_ntNoteText.m_rcPadding.left, 
                                    rcShape.top     + m_ntNoteText.m_rcPadding.top,
                                    rcShape.right   - m_ntNoteText.m_rcPadding.right, 
                                    rcShape.bottom  - m_ntNoteText.m_rcPadding.bottom);

            // Alignment
            StringFormat format = new StringFormat();
            format.Alignment     = m_ntNoteText.m_Alignment;
            format.LineAlignment = m_ntNoteText.m_LineAlignment;

            SizeF size = new SizeF(0, 0);
            // Empty text is measured as a placeholder string, so the box keeps a minimum size
            // instead of collapsing.
            if (m_bFitWidth)
            {
                if (m_ntNoteText.m_strText.Length == 0)
                    size = g.MeasureString("12345", font, new PointF(0, 0), format);
                else
                    size = g.MeasureString(GetDrawString(), font, new PointF(0, 0), format);
            }
            else
            {
                if (m_ntNoteText.m_strText.Length == 0)
                    size = g.MeasureString(" ", font, rcText.right - rcText.left, format);
                else
                    size = g.MeasureString(GetDrawString(), font, rcText.right - rcText.left, format);
            }

            // The difference between the shape height and the rounded-up text height is removed
            // from the edge opposite the alignment. For a shape from 0 to 100 with text 37.2 high,
            // Near moves the bottom to 38. A negative difference grows the box.
            switch (m_ntNoteText.m_LineAlignment)
            {
                case StringAlignment.Near:
                    m_rcRect.bottom -= (rcShape.bottom - rcShape.top - Convert.ToInt32(Math.Ceiling(size.Height)));
                    break;
                case StringAlignment.Center:
                    // Splits the difference across both edges, with any odd unit going to the
                    // bottom. A difference of 61 moves the top down 30 and the bottom up 31, so
                    // the total change is exact.
                    int nHeight = rcShape.bottom - rcShape.top - Convert.ToInt32(Math.Ceiling(size.Height));
                    m_rcRect.top    += (nHeight / 2);
                    m_rcRect.bottom -= (nHeight - nHeight / 2);
                    break;
                case StringAlignment.Far:
                    m_rcRect.top += (rcShape.bottom - rcShape.top - Convert.ToInt32(Math.Ceiling(size.Height)));
                    break;
            }

            if (m_bFitWidth)
            {
                switch (m_ntNoteText.m_Alignment)
                {
                    case StringAlignment.Near:
                        // The width fit adds one extra pixel on the moving side, or on each side
                        // when centered.
                        m_rcRect.right -= (rcShape.right - rcShape.left - Convert.ToInt32(Math.Ceiling(size.Width)));
                        m_rcRect.right += 1;
                        break;
                    case StringAlignment.Center:
                        int nWidth = rcShape.right - rcShape.left - Convert.ToInt32(Math.Ceiling(size.Width));
                        m_rcRect.left   += (nWidth / 2);
                        m_rcRect.right  -= (nWidth - nWidth / 2);
                        m_rcRect.left   -= 1;
                        m_rcRect.right  += 1;
                        break;
                    case StringAlignment.Far:
                        m_rcRect.left += (rcShape.right - rcShape.left - Convert.ToInt32(Math.Ceiling(size.Width)));
                        m_rcRect.left -= 1;
                        break;
                }
            }

            g.Dispose();
            bmp.Dispose();
            return;
        }

        /// <summary>
        /// Returns a new text box carrying this one's data, copied by CopyData with attribute mode
        /// off.
        /// </summary>
        public override CNoteObject Duplicate()
        {
            CNoteTextBox node = new CNoteTextBox();
            node.CopyData(this);
            return node;
        }
    }
}
