/*
 * The base for timeline pieces that a parent control draws and routes mouse events to. Each piece
 * keeps a rectangle set through MoveCtrl or ModifyCtrlRight, paints its background and bottom
 * border, answers point hit tests and sets a shared mouse-down flag.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace DalvoTro.TimeLineWndCtrl
{
    class CBasicCtrl
    {
        protected Rectangle m_rcCtrl;
        /// <summary>
        /// The flag is static, so a button-down on any control sets it for all of them and any
        /// button-up clears it.
        /// </summary>
        protected static bool m_bMouseDown;
        internal static Pen m_penBorder = new Pen(Color.FromArgb(100, 100, 100));
        protected Brush m_brushBK;
        protected Control m_pParent;
        internal CBasicCtrl(Control ctrlParent, Color clrTrackBK)
        {
            m_brushBK = new SolidBrush(clrTrackBK);
            m_pParent = ctrlParent;
        }

        internal bool PtInCtrl(Point pt)
        {
            return m_rcCtrl.Contains(pt);
        }

        internal virtual void OnPaint(Graphics g)
        {
            g.FillRectangle(m_brushBK, m_rcCtrl);
            // Right - 1 and Bottom - 1 keep the border on the last pixel inside the rectangle.
            g.DrawLine(m_penBorder, m_rcCtrl.Left, m_rcCtrl.Bottom - 1, m_rcCtrl.Right - 1, m_rcCtrl.Bottom - 1);
        }

        internal virtual void OnLButtonDown(Point pt)
        {
            m_bMouseDown = true;
        }

        internal virtual void OnMouseMove(Point pt)
        {
        }


        internal virtual void OnLButtonUp(Point pt)
        {
            m_bMouseDown = false;
        }

        internal void MoveCtrl(int nX, int nY, int nWidth, int nHeight)
        {
            m_rcCtrl = new Rectangle(nX, nY, nWidth, nHeight);
        }

        internal void ModifyCtrlRight(int nRight)
        {
            // The left edge stays where it is and only the width changes; for example, left 50 and
            // right 400 give width 350.
            m_rcCtrl.Width = nRight - m_rcCtrl.Left;
        }

        internal Rectangle GetCtrlRect()
        {
            return m_rcCtrl;
        }
    }
}
