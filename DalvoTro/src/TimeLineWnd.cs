/*
 * Hosts the timeline made of a ruler, a media track and an object track. It lays them out, paints
 * each one clipped to its own rectangle and routes mouse input to them. A control that gets a left
 * button down keeps all mouse moves until the button is released. Events from the child controls
 * are raised again with this control as the sender. The zoom, scroll bar and volume buttons are
 * re-evaluated from the ruler and the current slide after every change that affects them.
 * SetCurrSlide must set the ruler range before those updates run, because the updates read it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using DalvoTro.Notes;
using DalvoTro.TimeLineWndCtrl;

namespace DalvoTro
{
    public partial class TimeLineWnd : UserControl
    {
        private CRulerCtrl m_ruler;
        private CMediaTrack m_mediaTrack;
        private CObjTrack m_objTrack;
        private Slide m_CurrSlide;
        /// <summary>
        /// Control that received the last left button down. While set, it alone receives mouse
        /// moves.
        /// </summary>
        private CBasicCtrl m_pHotTrack;
        /// <summary>
        /// List order sets paint order and hit-test priority: ruler, media track, object track.
        /// </summary>
        private List<CBasicCtrl> m_listCtrl = new List<CBasicCtrl>();

        /// <summary>
        /// Each public event is raised with this control as sender and new empty EventArgs,
        /// whatever the child sender was.
        /// </summary>
        public event EventHandler OnVolumeUp;
        public event EventHandler OnVolumeDown;
        public event EventHandler BeginValueChange;
        public event EventHandler ValueChange;
        public event EventHandler EndValueChange;
        public event EventHandler ObjPosChange;
        public event EventHandler MoveObjPos;
        public event EventHandler MoveObjPosEndChange;
        public event EventHandler MarkerDeleted;
        public event EventHandler MarkerPosChange;

        public TimeLineWnd()
        {
            InitializeComponent();

            m_ruler = new CRulerCtrl(this);
            // The ruler and object track share the same handlers, so subscribers cannot tell which
            // one caused a value change.
            m_ruler.BeginValueChange += OnBeginValueChange;
            m_ruler.ValueChange += OnValueChange;
            m_ruler.EndValueChange += OnEndValueChange;

            m_mediaTrack = new CMediaTrack(this,
                Color.FromArgb(191, 191, 191),
                Color.FromArgb(240, 240, 240),
                "Media Track",
                m_ruler);

            m_objTrack = new CObjTrack(this,
                Color.FromArgb(224, 224, 224),
                Color.FromArgb(240, 240, 240),
                "Object Indicator Track",
                m_ruler);

            m_objTrack.BeginValueChange += OnBeginValueChange;
            m_objTrack.ValueChange += OnValueChange;
            m_objTrack.EndValueChange += OnEndValueChange;
            m_objTrack.ObjPosChange += OnObjPosChange;

            m_objTrack.MoveObjPos += OnMoveObjPos;
            m_objTrack.MoveObjPosEndChange += OnMoveObjPosEndChange;
            m_objTrack.MarkerDeleted += OnMarkerDeleted;
            m_objTrack.MarkerPosChange += OnMarkerPosChange;

            // Layout stacks vertically: ruler 1..27, media track 27..75, object track 75..100,
            // then the designer's scroll bar at y 100. The ruler starts at x 218, to the right of
            // the buttons. Widths use the size at construction; Resize corrects the right edges
            // later.
            m_ruler.MoveCtrl(
                218, 
                1, 
                this.ClientRectangle.Width - 218 - 1, 
                26);
            m_mediaTrack.MoveCtrl(
                0, 
                27, 
                this.ClientRectangle.Width, 
                48);
            m_objTrack.MoveCtrl(
                0, 
                75, 
                this.ClientRectangle.Width, 
                25);
            m_listCtrl.Add(m_ruler);
            m_listCtrl.Add(m_mediaTrack);
            m_listCtrl.Add(m_objTrack);
        }

        private void TimeLineWnd_Paint(object sender, PaintEventArgs e)
        {
            Brush br = new SolidBrush(Color.FromArgb(240, 240, 240));
            e.Graphics.FillRectangle(br, this.ClientRectangle);
            br.Dispose();

            Rectangle border = this.ClientRectangle;
            // DrawRectangle covers Width+1 pixels, so shrinking by one keeps the right border line
            // inside the client area.
            border.Width--;
            e.Graphics.DrawRectangle(CBasicCtrl.m_penBorder, border);

            Rectangle rectRuler = m_ruler.GetCtrlRect();
            Rectangle rectMedia = m_mediaTrack.GetCtrlRect();
            // Frames the top-left area that holds the volume and zoom buttons, up to the ruler's
            // left edge and the media track's top.
            e.Graphics.DrawRectangle(CBasicCtrl.m_penBorder, 0, 0, rectRuler.Left - 1, rectMedia.Top - 1);

            foreach (CBasicCtrl pCtrl in m_listCtrl)
            {
                // Clipping keeps each control from drawing over its neighbours.
                e.Graphics.SetClip(pCtrl.GetCtrlRect());
                pCtrl.OnPaint(e.Graphics);
                e.Graphics.ResetClip();
            }

            int nX = m_ruler.PosToPixel(m_ruler.GetCurPos());
            // The red playhead line runs from the ruler top to the object track bottom. It is
            // drawn only when the current position maps inside the ruler's visible width.
            if (rectRuler.Left <= nX && nX < rectRuler.Right)
            {
                Rectangle rectObjTrack = m_objTrack.GetCtrlRect();
                e.Graphics.DrawLine(Pens.Red, nX, rectRuler.Top, nX, rectObjTrack.Bottom - 1);
            }
        }

        private void TimeLineWnd_Resize(object sender, EventArgs e)
        {
            // The scroll bar and every control are stretched to the new right edge. Their left
            // edges stay where they are.
            hScrollBar.Size = new Size(this.ClientRectangle.Width - hScrollBar.Left, hScrollBar.Height);
            Invalidate();

            foreach (CBasicCtrl pCtrl in m_listCtrl)
            {
                pCtrl.ModifyCtrlRight(this.ClientRectangle.Width - 1);
            }
        }

        private void TimeLineWnd_Load(object sender, EventArgs e)
        {
            UpdateZoomButton();
            UpdateHScrollBar();
            UpdateVolumeButton();
        }

        private void hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            int nBegin = 0;
            int nEnd = 0;
            m_ruler.GetVisibleRange(ref nBegin, ref nEnd);

            // Keeps the visible span length and moves its start to the scroll value. This control
            // always sets the range start to 0, so the offset set in UpdateHScrollBar equals the
            // absolute position.
            m_ruler.SetVisibleRange(hScrollBar.Value, hScrollBar.Value + nEnd - nBegin);

            Refresh();
        }

        private CBasicCtrl HitTest(Point pt)
        {
            foreach (CBasicCtrl pCtrl in m_listCtrl)
            {
                if (pCtrl.PtInCtrl(pt))
                {
                    return pCtrl;
                }
            }
            return null;
        }

        /// <summary>
        /// Without a slide, all mouse input is ignored. Any button press clears the previous hot
        /// control, but only the left button captures a new one.
        /// </summary>
        private void TimeLineWnd_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_CurrSlide == null)
            {
                return;
            }

            m_pHotTrack = null;

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Point pt = new Point(e.X, e.Y);

                m_pHotTrack = HitTest(pt);
                if (m_pHotTrack != null)
                {
                    m_pHotTrack.OnLButtonDown(pt);
                }
            }
        }

        private void TimeLineWnd_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_CurrSlide == null)
            {
                return;
            }

            Point pt = new Point(e.X, e.Y);
            CBasicCtrl pCtrl = null;

            // During a drag, moves go to the captured control even outside its rectangle.
            // Otherwise they go to the control under the cursor, for hover feedback.
            if (m_pHotTrack != null)
            {
                pCtrl = m_pHotTrack;
            }
            else
            {
                pCtrl = HitTest(pt);
            }
            if (pCtrl != null)
            {
                pCtrl.OnMouseMove(pt);
            }
        }

        private void TimeLineWnd_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_CurrSlide == null)
            {
                return;
            }

            // The capture is released only by a left button up.
            if (m_pHotTrack != null &&
                e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Point pt = new Point(e.X, e.Y);
                m_pHotTrack.OnLButtonUp(pt);
                m_pHotTrack = null;
            }
        }

        private void VolumeUpBtn_Click(object sender, EventArgs e)
        {
            if (this.OnVolumeUp != null)
            {
                this.OnVolumeUp(this, new EventArgs());
            }
            // Button states are re-read from the note volumes after the handlers have run.
            UpdateVolumeButton();
        }

        private void VolumeDownBtn_Click(object sender, EventArgs e)
        {
            if (this.OnVolumeDown != null)
            {
                this.OnVolumeDown(this, new EventArgs());
            }
            UpdateVolumeButton();
        }

        private void ZoomInBtn_Click(object sender, EventArgs e)
        {
            m_ruler.ZoomIn();
            UpdateZoomButton();
            UpdateHScrollBar();
        }

        private void ZoomOutBtn_Click(object sender, EventArgs e)
        {
            m_ruler.ZoomOut();
            UpdateZoomButton();
            UpdateHScrollBar();
        }

        /// <summary>
        /// The scroll bar mirrors the ruler. Maximum is the total span, LargeChange is the visible
        /// span and Value is the visible start offset. For example, range 0..10000 with visible
        /// range 2000..4000 gives 10000, 2000 and 2000.
        /// </summary>
        private void UpdateHScrollBar()
        {
            int nBegin = 0;
            int nEnd = 0;
            m_ruler.GetBeginEnd(ref nBegin, ref nEnd);

            int nVisibleBegin = 0;
            int nVisibleEnd = 0;
            m_ruler.GetVisibleRange(ref nVisibleBegin, ref nVisibleEnd);

            hScrollBar.Maximum = nEnd - nBegin;
            hScrollBar.LargeChange = nVisibleEnd - nVisibleBegin;
            hScrollBar.Value = nVisibleBegin - nBegin;

            // Scrolling is disabled with no slide, or when the whole range is already visible.
            if ((m_CurrSlide == null) || (nVisibleEnd - nVisibleBegin == nEnd - nBegin))
            {
                hScrollBar.Enabled = false;
            }
            else
            {
                hScrollBar.Enabled = true;
            }
        }

        private void UpdateZoomButton()
        {
            if (m_CurrSlide != null && m_ruler.CanZoomIn())
            {
                ZoomInBtn.Enabled = true;
            }
            else
            {
                ZoomInBtn.Enabled = false;
            }

            if (m_CurrSlide != null && m_ruler.CanZoomOut())
            {
                ZoomOutBtn.Enabled = true;
            }
            else
            {
                ZoomOutBtn.Enabled = false;
            }
        }

        /// <summary>
        /// Accumulates into the flags and never clears them. Only CNoteMultiPos notes count, within
        /// a volume range of 0 to 4: up is possible if any note is below 4, and down if any is
        /// above 0. Once both flags are true, later lists are skipped.
        /// </summary>
        private void GetVolumeAdjStatus(List<CNoteObject> listNote, ref bool bCanVolumeUp, ref bool bCanVolumeDown)
        {
            if (listNote == null)
            {
                return;
            }
            if (bCanVolumeUp && bCanVolumeDown)
            {
                return;
            }

            foreach (CNoteObject obj in listNote)
            {
                if (obj is CNoteMultiPos)
                {
                    CNoteMultiPos multi = (CNoteMultiPos)obj;
                    if (multi.m_fAudioVolume > 0.0f)
                    {
                        bCanVolumeDown = true;
                    }
                    if (multi.m_fAudioVolume < 4.0f)
                    {
                        bCanVolumeUp = true;
                    }
                }
            }
        }

        private void GetVolumeAdjStatus(ref bool bCanVolumeUp, ref bool bCanVolumeDown)
        {
            // Flags start false so that the four list scans below can only turn them on.
            bCanVolumeUp = false;
            bCanVolumeDown = false;

            if (m_CurrSlide != null)
            {
                GetVolumeAdjStatus(m_CurrSlide.ThemeBKList, ref bCanVolumeUp, ref bCanVolumeDown); 
                GetVolumeAdjStatus(m_CurrSlide.MainRoleList, ref bCanVolumeUp, ref bCanVolumeDown); 
                GetVolumeAdjStatus(m_CurrSlide.NoteList, ref bCanVolumeUp, ref bCanVolumeDown); 
                GetVolumeAdjStatus(m_CurrSlide.TopMostList, ref bCanVolumeUp, ref bCanVolumeDown); 
            }
        }

        private void UpdateVolumeButton()
        {
            bool bCanVolumeUp = false;
            bool bCanVolumeDown = false;
            GetVolumeAdjStatus(ref bCanVolumeUp, ref bCanVolumeDown);
            VolumeUpBtn.Enabled = bCanVolumeUp;
            VolumeDownBtn.Enabled = bCanVolumeDown;
        }

        private void OnBeginValueChange(object sender, EventArgs e)
        {
            if (this.BeginValueChange != null)
            {
                this.BeginValueChange(this, new EventArgs());
            }
        }

        private void OnValueChange(object sender, EventArgs e)
        {
            if (this.ValueChange != null)
            {
                this.ValueChange(this, new EventArgs());
            }
        }

        private void OnEndValueChange(object sender, EventArgs e)
        {
            if (this.EndValueChange != null)
            {
                this.EndValueChange(this, new EventArgs());
            }
        }

        private void OnObjPosChange(object sender, EventArgs e)
        {
            if (this.ObjPosChange != null)
            {
                this.ObjPosChange(this, new EventArgs());
            }
        }
        
        private void OnMoveObjPos(object sender, EventArgs e)
        {
            if (this.MoveObjPos != null)
            {
                this.MoveObjPos(this, new EventArgs());
            }
        }

        private void OnMoveObjPosEndChange(object sender, EventArgs e)
        {
            if (this.MoveObjPosEndChange != null)
            {
                this.MoveObjPosEndChange(this, new EventArgs());
            }
        }

        private void OnMarkerDeleted(object sender, EventArgs e)
        {
            if (this.MarkerDeleted != null)
            {
                this.MarkerDeleted(this, new EventArgs());
            }
        }

        private void OnMarkerPosChange(object sender, EventArgs e)
        {
            if (this.MarkerPosChange != null)
            {
                this.MarkerPosChange(this, new EventArgs());
            }
        }

        #region Interface Function
        /// <summary>
        /// A slide shows its full note duration, zoomed all the way out. With no slide, a default
        /// range of 0..10000 is used.
        /// </summary>
        public void SetCurrSlide(Slide slide)
        {
            m_CurrSlide = slide;
            if (m_CurrSlide != null)
            {
                // 06-13 범위 설정
                m_ruler.SetRange(0, m_CurrSlide.GetNoteEndTime());
                m_ruler.SetVisibleRange(0, m_CurrSlide.GetNoteEndTime());
            }
            else
            {
                m_ruler.SetRange(0, 10000);
                m_ruler.SetVisibleRange(0, 10000);
            }

            // These run after the range is set, because each one reads the ruler.
            UpdateZoomButton();
            UpdateHScrollBar();
            UpdateVolumeButton();
        }

        public int GetCurPos()
        {
            return m_ruler.GetCurPos();
        }

        public void SetCurPos(int nPos)
        {
            m_ruler.SetCurPos(nPos);
            // The scroll bar is resynced from the ruler after the position change.
            UpdateHScrollBar();
        }

        public void SetObjectPos(int nBeginPos, int nEndPos, CNoteObject note)
        {
            m_objTrack.SetObjectPos(nBeginPos, nEndPos, note);
        }

        public void GetObjectPos(ref int nBeginPos, ref int nEndPos)
        {
            m_objTrack.GetObjectPos(ref nBeginPos, ref nEndPos);
        }

        internal void SetWaveGenEngine(CWaveGenEngine pWaveGenEngine)
        {
            m_mediaTrack.SetWaveGenEngine(pWaveGenEngine);
        }

        /// <summary>
        /// Resets the range end to the slide's note end time. The visible window is pulled back
        /// only if it now reaches past the end. With new end 5000 and visible 6000..8000, the begin
        /// moves to max(0, 5000-2000)=3000, giving 3000..5000. With visible 4000..8000, it becomes
        /// 4000..5000. With no slide, nothing changes.
        /// </summary>
        internal void UpdateRange()
        {
            if (m_CurrSlide != null)
            {
                // 06-13 범위 설정
                int nEndPos = m_CurrSlide.GetNoteEndTime();
                m_ruler.SetRange(0, nEndPos);

                int nVisibleBegin = 0;
                int nVisibleEnd = 0;
                m_ruler.GetVisibleRange(ref nVisibleBegin, ref nVisibleEnd);
                if (nVisibleEnd > nEndPos)
                {
                    if (nVisibleBegin >= nEndPos)
                    {
                        nVisibleBegin = Math.Max(0, nEndPos - (nVisibleEnd - nVisibleBegin));
                    }
                    m_ruler.SetVisibleRange(nVisibleBegin, nEndPos);
                }

                UpdateZoomButton();
                UpdateHScrollBar();
            }
        }
        #endregion
    }
}
