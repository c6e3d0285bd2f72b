/*
 * Draws a time ruler and tracks a current position on it, using three nested ranges. The full
 * range m_nBegin..m_nEnd bounds everything, the visible window m_nVisibleBegin..m_nVisibleEnd is
 * mapped linearly onto m_rcCtrl's width, and m_nCurPos is the current position. A press raises
 * BeginValueChange, press, drag and release raise ValueChange only when the clamped position
 * changes, and release raises EndValueChange; drag and release act only while the shared
 * CBasicCtrl.m_bMouseDown is set. SetCurPos pages the window to keep the position in view, and
 * ZoomIn and ZoomOut halve or double the window around the current position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro.TimeLineWndCtrl
{
    internal class CRulerCtrl : CBasicCtrl
    {
        private int m_nVisibleBegin;
        private int m_nVisibleEnd;
        private int m_nBegin;
        private int m_nEnd;
        /// <summary>
        /// Not set in the constructor, so it starts at the int default of 0.
        /// </summary>
        private int m_nCurPos;

        public event EventHandler BeginValueChange;
        public event EventHandler ValueChange;
        public event EventHandler EndValueChange;

        internal CRulerCtrl(Control ctrlParent)
            : base(ctrlParent, Color.FromArgb(224, 224, 224))
        {
            m_nVisibleBegin = 0;
            m_nVisibleEnd = 10000;
            m_nBegin = 0;
            m_nEnd = 10000;
        }

        internal override void OnPaint(Graphics g)
        {
            base.OnPaint(g);

            // For example, a unit of 500 with a window of 1200..9800 gives nFirst 1000 and nLast
            // 10299 rounded down to 10000, so 19 ticks are drawn, including ones just outside the
            // window.
            int nUnit = GetDrawUnit();
            int nFirst = m_nVisibleBegin - m_nVisibleBegin % nUnit;
            int nLast = m_nVisibleEnd + nUnit - 1;
            nLast -= nLast % nUnit;

            int nCount = (nLast - nFirst) / nUnit;
            for (int i = 0; i <= nCount; i++)
            {
                int nPos = nFirst + i * nUnit;
                int nPixel = PosToPixel(nPos);
                int nTickHeight = 4;
                // Every multiple of five units gets a long tick and a label. With a unit of 500,
                // labels fall at 0, 2500, 5000 and so on.
                if (nPos % (nUnit * 5) == 0)
                {
                    nTickHeight = 8;
                    using (Font font = new Font("Arial", 8f))
                    {
                        g.DrawString(Global.MilliSecToHMSMTime(nPos), font, Brushes.Black, (float)nPixel, (float)(m_rcCtrl.Y + nTickHeight + 2));
                    }
                }
                g.DrawLine(Pens.Black, nPixel, m_rcCtrl.Y, nPixel, m_rcCtrl.Y + nTickHeight);
            }
        }

        internal override void OnLButtonDown(Point pt)
        {
            base.OnLButtonDown(pt);

            // Raised on every press, even when the position ends up unchanged.
            if (BeginValueChange != null)
                BeginValueChange(this, new EventArgs());

            // With false, the maximum bound stays on, so a press past the end snaps to m_nEnd.
            int nPos = PixelToPos(pt.X, false);
            if (nPos != m_nCurPos)
            {
                m_nCurPos = nPos;
                if (ValueChange != null)
                    ValueChange(this, new EventArgs());
                m_pParent.Invalidate();
            }
        }

        internal override void OnMouseMove(Point pt)
        {
            base.OnMouseMove(pt);

            if (CBasicCtrl.m_bMouseDown)
            {
                int nPos = PixelToPos(pt.X, false);
                if (nPos != m_nCurPos)
                {
                    m_nCurPos = nPos;
                    if (ValueChange != null)
                        ValueChange(this, new EventArgs());
                    // Refresh repaints immediately during a drag, while press and release only
                    // invalidate.
                    m_pParent.Refresh();
                }
            }
        }

        internal override void OnLButtonUp(Point pt)
        {
            // The shared flag is read before base.OnLButtonUp runs.
            if (CBasicCtrl.m_bMouseDown)
            {
                int nPos = PixelToPos(pt.X, false);
                if (nPos != m_nCurPos)
                {
                    m_nCurPos = nPos;
                    if (ValueChange != null)
                        ValueChange(this, new EventArgs());
                    m_pParent.Invalidate();
                }
                // EndValueChange closes the BeginValueChange raised on press, even when the
                // release point is the last drag position.
                if (EndValueChange != null)
                    EndValueChange(this, new EventArgs());
            }

            base.OnLButtonUp(pt);
        }

        /// <summary>
        /// Neither the visible window nor the current position is clamped to the new range here.
        /// </summary>
        internal void SetRange(int nBegin, int nEnd)
        {
            m_nBegin = nBegin;
            m_nEnd = nEnd;
            m_pParent.Invalidate();
        }

        internal void GetBeginEnd(ref int nBegin, ref int nEnd)
        {
            nBegin = m_nBegin;
            nEnd = m_nEnd;
        }

        internal void SetVisibleRange(int nVisibleBegin, int nVisibleEnd)
        {
            m_nVisibleBegin = nVisibleBegin;
            m_nVisibleEnd = nVisibleEnd;
            m_pParent.Invalidate();
        }

        internal void GetVisibleRange(ref int nVisibleBegin, ref int nVisibleEnd)
        {
            nVisibleBegin = m_nVisibleBegin;
            nVisibleEnd = m_nVisibleEnd;
        }

        /// <summary>
        /// Pages the window by whole widths until the position lies in [visible begin, visible
        /// end). For example, window 0..1000 with position 2500 becomes 1000..2000, then
        /// 2000..3000. The loop stops at the full-range edge even if the position is still outside.
        /// </summary>
        internal void SetCurPos(int nCurPos)
        {
            m_nCurPos = nCurPos;

            while (m_nCurPos >= m_nVisibleEnd || m_nCurPos < m_nVisibleBegin)
            {
                if (m_nCurPos >= m_nVisibleEnd)
                {
                    int nRange = m_nVisibleEnd - m_nVisibleBegin;
                    // Pinning to m_nEnd keeps the window width by moving the begin back.
                    m_nVisibleEnd = Math.Min(m_nEnd, m_nVisibleEnd + nRange);
                    m_nVisibleBegin = m_nVisibleEnd - nRange;
                    if (m_nVisibleEnd == m_nEnd)
                        break;
                }
                else if (m_nCurPos < m_nVisibleBegin)
                {
                    int nRange = m_nVisibleEnd - m_nVisibleBegin;
                    m_nVisibleBegin = Math.Max(m_nBegin, m_nVisibleBegin - nRange);
                    m_nVisibleEnd = m_nVisibleBegin + nRange;
                    if (m_nVisibleBegin == m_nBegin)
                        break;
                }
            }

            m_pParent.Invalidate();
        }

        internal int GetCurPos()
        {
            return m_nCurPos;
        }

        /// <summary>
        /// Uses the smallest unit whose spacing exceeds 11 pixels. For example, a 10000 window over
        /// 500 px is 20 per pixel; scanning down from 240000, 200 is the first unit at 11 px or
        /// less (10 px), so 500 is returned. It returns 100 when even 100 spans more than 11 px,
        /// and a zero width makes every spacing 0 and returns 360000.
        /// </summary>
        private int GetDrawUnit()
        {
            int nRange = m_nVisibleEnd - m_nVisibleBegin;
            double dPosPerPixel = (double)nRange / (double)m_rcCtrl.Width;
            int[] units = new int[] { 100, 200, 500, 1000, 2000, 6000, 12000, 24000, 60000, 120000, 240000, 360000 };

            for (int i = units.Length - 2; i >= 0; i--)
            {
                if (units[i] / dPosPerPixel <= 11.0)
                    return units[i + 1];
            }

            return units[0];
        }

        internal int PosToPixel(int nPos)
        {
            // Not clamped, so positions outside the window map outside the control. For example,
            // window 0..10000 at X 10 and width 500 puts 2500 at pixel 135.
            return (int)Math.Round(m_rcCtrl.X + (double)(nPos - m_nVisibleBegin) / (double)(m_nVisibleEnd - m_nVisibleBegin) * m_rcCtrl.Width);
        }

        internal int PixelToPos(int nPixel, bool bIgnoreMaxBound = false)
        {
            // The result is always clamped up to m_nBegin, and down to m_nEnd unless
            // bIgnoreMaxBound is set.
            int nPos = (int)Math.Round(m_nVisibleBegin + (double)(nPixel - m_rcCtrl.X) * (double)(m_nVisibleEnd - m_nVisibleBegin) / m_rcCtrl.Width);
            nPos = Math.Max(nPos, m_nBegin);
            if (!bIgnoreMaxBound)
                nPos = Math.Min(nPos, m_nEnd);

            return nPos;
        }

        internal bool CanZoomIn()
        {
            // True while the window is wider than one eighth of the full range. For a full range
            // of 10000, a window of 2000 passes and 1250 does not.
            return (m_nVisibleEnd - m_nVisibleBegin) * 8 > m_nEnd - m_nBegin;
        }

        internal bool CanZoomOut()
        {
            // False only when the window is exactly as wide as the full range.
            return !(m_nVisibleEnd - m_nVisibleBegin == m_nEnd - m_nBegin);
        }

        internal void ZoomIn()
        {
            // The zoom centre is the current position clamped into the window, so zooming never
            // leaves the visible area.
            int nCenter = m_nCurPos;
            nCenter = Math.Max(nCenter, m_nVisibleBegin);
            nCenter = Math.Min(nCenter, m_nVisibleEnd);

            // Each side halves its distance to the centre, with integer division. For example,
            // window 0..10000 with position 2000 becomes 1000..6000.
            m_nVisibleBegin += (nCenter - m_nVisibleBegin) / 2;
            m_nVisibleEnd -= (m_nVisibleEnd - nCenter) / 2;
            m_pParent.Invalidate();
        }

        internal void ZoomOut()
        {
            int nCenter = m_nCurPos;
            nCenter = Math.Max(nCenter, m_nVisibleBegin);
            nCenter = Math.Min(nCenter, m_nVisibleEnd);

            // Each side doubles its distance to the centre. The result is then either snapped to
            // the full range or shifted back inside it while keeping its width.
            m_nVisibleBegin -= nCenter - m_nVisibleBegin;
            m_nVisibleEnd += m_nVisibleEnd - nCenter;

            if (m_nVisibleEnd - m_nVisibleBegin >= m_nEnd - m_nBegin)
            {
                m_nVisibleBegin = m_nBegin;
                m_nVisibleEnd = m_nEnd;
            }
            else if (m_nVisibleEnd > m_nEnd)
            {
                m_nVisibleBegin -= m_nVisibleEnd - m_nEnd;
                m_nVisibleEnd = m_nEnd;
            }
            else if (m_nVisibleBegin < m_nBegin)
            {
                m_nVisibleEnd += m_nBegin - m_nVisibleBegin;
                m_nVisibleBegin = m_nBegin;
            }

            m_pParent.Invalidate();
        }
    }
}
