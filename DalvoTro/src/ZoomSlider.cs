/*
 * Implements a horizontal zoom slider control. Every change of value, range or blocked limit goes
 * through ClampValue, so the stored value always stays within bounds. Painting maps values to
 * pixels through ValueToPosition and ValueToX. A drag runs the other way: OnMouseDown sets
 * m_bDragging and captures the mouse, OnMouseMove calls MoveThumb, and MoveThumb turns the pixel
 * back into a value through XToValue and PositionToValue. OnMouseUp ends the drag and repaints the
 * thumb, which is drawn pushed only while m_bDragging is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
    /// <summary>
    /// Horizontal slider of the zoom ratio in percent, from MinPosition to MaxPosition. Values above
    /// BlockedMaxSize cannot be picked; that end of the channel is drawn grey. The position map
    /// places given ratios at given fractions of the channel; without one the channel is linear.
    /// ValueChange is raised only when the user moves the thumb, not when Value is set.
    /// </summary>
    public class ZoomSlider : Control
    {
        /// <summary>
        /// Also the inset of the channel on each side, so a thumb centred on either end of the
        /// channel still fits in the client area.
        /// </summary>
        private const int THUMB_WIDTH = 7;
        private const int THUMB_HEIGHT = 13;

        public event EventHandler ValueChange;

        public ZoomSlider()
        {
            // ResizeRedraw makes the control repaint after a resize, because every x coordinate
            // depends on the client width.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        #region Public Method
        public int Value
        {
            get { return m_nValue; }
            set
            {
                m_nValue = ClampValue(value);
                Invalidate();
            }
        }

        public int MinPosition
        {
            get { return m_nMinPosition; }
            set
            {
                m_nMinPosition = value;
                // Re-clamps the stored value so a narrowed range or limit moves the thumb inside
                // it; no ValueChange is raised.
                m_nValue = ClampValue(m_nValue);
                Invalidate();
            }
        }

        public int MaxPosition
        {
            get { return m_nMaxPosition; }
            set
            {
                m_nMaxPosition = value;
                m_nValue = ClampValue(m_nValue);
                Invalidate();
            }
        }

        public int BlockedMaxSize
        {
            get { return m_nBlockedMaxSize; }
            set
            {
                m_nBlockedMaxSize = value;
                m_nValue = ClampValue(m_nValue);
                Invalidate();
            }
        }

        /// <summary>
        /// arrayPositionMap[i] (0 to 1 along the channel, rising) shows arrayRatioMap[i] (rising).
        /// </summary>
        public void SetPositionMap(float[] arrayPositionMap, int[] arrayRatioMap)
        {
            m_arrayPositionMap = arrayPositionMap;
            m_arrayRatioMap = arrayRatioMap;
            Invalidate();
        }
        #endregion

        #region Control Event
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rectChannel = GetChannelRect();
            int nCenterY = this.ClientRectangle.Height / 2;
            // The grey part of the channel runs from this x to the right end; when the limit is at
            // or above MaxPosition, this x is the right end and no grey line is drawn.
            int nBlockedX = ValueToX(Math.Min(m_nBlockedMaxSize, m_nMaxPosition));

            using (Pen penChannel = new Pen(SystemColors.ControlDarkDark))
            using (Pen penBlocked = new Pen(SystemColors.ControlLight))
            {
                e.Graphics.DrawLine(penChannel, rectChannel.Left, nCenterY, nBlockedX, nCenterY);
                if (nBlockedX < rectChannel.Right)
                    e.Graphics.DrawLine(penBlocked, nBlockedX, nCenterY, rectChannel.Right, nCenterY);
                // a mark at 100%
                if (m_nMinPosition <= 100 && 100 <= m_nMaxPosition)
                {
                    int nX = ValueToX(100);
                    e.Graphics.DrawLine(penChannel, nX, nCenterY - 3, nX, nCenterY + 3);
                }
            }

            Rectangle rectThumb = new Rectangle(ValueToX(m_nValue) - THUMB_WIDTH / 2, nCenterY - THUMB_HEIGHT / 2, THUMB_WIDTH, THUMB_HEIGHT);
            ControlPaint.DrawButton(e.Graphics, rectThumb, this.Enabled ? (m_bDragging ? ButtonState.Pushed : ButtonState.Normal) : ButtonState.Inactive);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;

            m_bDragging = true;
            // With capture, moves and the release outside the control still reach this control, so
            // a drag can run past the ends and clamp there.
            this.Capture = true;
            MoveThumb(e.X);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_bDragging)
                MoveThumb(e.X);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!m_bDragging)
                return;

            m_bDragging = false;
            this.Capture = false;
            Invalidate();
        }
        #endregion

        #region Private
        private int m_nValue = 100;
        private int m_nMinPosition = 10;
        private int m_nMaxPosition = 400;
        private int m_nBlockedMaxSize = 400;
        private float[] m_arrayPositionMap;
        private int[] m_arrayRatioMap;
        private bool m_bDragging;

        private int ClampValue(int nValue)
        {
            // With min 10, max 400, blocked 250 and value 300, this gives Max(10, Min(300, 250)) =
            // 250. If min exceeds the upper limit, min wins because Math.Max is applied last.
            return Math.Max(m_nMinPosition, Math.Min(nValue, Math.Min(m_nMaxPosition, m_nBlockedMaxSize)));
        }

        private Rectangle GetChannelRect()
        {
            Rectangle rect = this.ClientRectangle;
            // With a client width of 200, the channel has Left 7, Width 186 and Right 193.
            rect.Inflate(-THUMB_WIDTH, 0);
            return rect;
        }

        private void MoveThumb(int nX)
        {
            int nOldValue = m_nValue;
            m_nValue = ClampValue(XToValue(nX));
            Invalidate();
            // Comparing with the old value keeps a drag within a single value from raising
            // repeated events.
            if (m_nValue != nOldValue && ValueChange != null)
                ValueChange(this, new EventArgs());
        }

        private bool HasPositionMap()
        {
            // Without two matching arrays of at least two entries, both conversions fall back to
            // the linear map.
            return m_arrayPositionMap != null && m_arrayRatioMap != null && m_arrayPositionMap.Length >= 2 && m_arrayPositionMap.Length == m_arrayRatioMap.Length;
        }

        /// <summary>
        /// Fraction of the channel (0 to 1) where a ratio sits.
        /// </summary>
        private float ValueToPosition(int nValue)
        {
            if (!HasPositionMap())
                return m_nMaxPosition == m_nMinPosition ? 0 : (float)(nValue - m_nMinPosition) / (m_nMaxPosition - m_nMinPosition);

            int i = 0;
            // The loop never passes the last segment, so values beyond the last ratio extrapolate
            // along it. For ratios {10,100,400} at positions {0,0.5,1}, value 250 lands in segment
            // 1: fPart = 150/300 = 0.5, giving position 0.75.
            while (i < m_arrayRatioMap.Length - 2 && nValue > m_arrayRatioMap[i + 1])
                i++;
            float fPart = (float)(nValue - m_arrayRatioMap[i]) / (m_arrayRatioMap[i + 1] - m_arrayRatioMap[i]);
            return m_arrayPositionMap[i] + fPart * (m_arrayPositionMap[i + 1] - m_arrayPositionMap[i]);
        }

        private int PositionToValue(float fPos)
        {
            if (!HasPositionMap())
                return (int)Math.Round(m_nMinPosition + fPos * (m_nMaxPosition - m_nMinPosition));

            int i = 0;
            while (i < m_arrayPositionMap.Length - 2 && fPos > m_arrayPositionMap[i + 1])
                i++;
            // This is the same search and interpolation run the other way. With the maps above,
            // position 0.75 gives fPart 0.5 and a value of 100 + 0.5×300 = 250.
            float fPart = (fPos - m_arrayPositionMap[i]) / (m_arrayPositionMap[i + 1] - m_arrayPositionMap[i]);
            return (int)Math.Round(m_arrayRatioMap[i] + fPart * (m_arrayRatioMap[i + 1] - m_arrayRatioMap[i]));
        }

        private int ValueToX(int nValue)
        {
            Rectangle rectChannel = GetChannelRect();
            // Clamping to 0..1 draws out-of-range or extrapolated values at the ends of the
            // channel.
            float fPos = Math.Max(0f, Math.Min(1f, ValueToPosition(nValue)));
            return rectChannel.Left + (int)Math.Round(fPos * rectChannel.Width);
        }

        private int XToValue(int nX)
        {
            Rectangle rectChannel = GetChannelRect();
            // With Left 7 and Width 186, x = 100 gives (100−7)/186 = 0.5. A channel with no width
            // yields position 0.
            float fPos = rectChannel.Width <= 0 ? 0 : (float)(nX - rectChannel.Left) / rectChannel.Width;
            return PositionToValue(Math.Max(0f, Math.Min(1f, fPos)));
        }
        #endregion
    }
}
