/*
 * Draws and drives a horizontal timeline slider: a playhead over a channel, an optional object
 * range in a band above it with draggable edges and body, and, when the range belongs to a
 * CNoteMultiPos, that note's markers below the channel. MouseDown asks HitTest for a drag mode and
 * stores it in m_adjType; MouseMove and MouseUp apply that mode, clamp the values and raise the
 * matching events, and MouseUp sets it back to None. Every conversion between pixels and positions
 * goes through XToPos and PosToX, and both map against GetChannelRect. Marker drags and deletions
 * edit the note's m_listPosInfo in place. Range drags, marker drags that move and deletions first
 * record an undo checkpoint through Global.FrmMediaUndoMgr.CheckInUndo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro
{
    public class CustomSlider : UserControl
    {
        /// <summary>
        /// Size in pixels of the filled arrow cap at the right end of the object's horizontal line.
        /// </summary>
        private const int DRAW_OBJ_HEIGHT = 4;
        /// <summary>
        /// Height of the object band at the top of the control; GetObjectRect places it from y 2 to
        /// y 10.
        /// </summary>
        private const int OBJ_AREA_HEIGHT = 8;
        /// <summary>
        /// The channel is this many pixels shorter than the thumb bitmap at both top and bottom, so
        /// the thumb overhangs it.
        /// </summary>
        private const int SLIDERHEIGHT_OFFSET = 3;
        /// <summary>
        /// Extra margin beyond half the thumb width, so a thumb centred on either end of the
        /// channel stays inside the control.
        /// </summary>
        private const int CHANNEL_OFFSETX = 5;

        /// <summary>
        /// Container that the context menu and the tooltip are created on; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip mnuContextMenu;
        private System.Windows.Forms.ToolStripMenuItem DeleteMarkerItem;
        private System.Windows.Forms.ToolTip ProgressToolTip;

        /// <summary>
        /// Playhead and its range; the constructor starts them at 4000 within 0..10000, and the
        /// public properties set them without any clamping.
        /// </summary>
        int nCurPosition, nMinPosition, nMaxPosition;
        /// <summary>
        /// Object range; painting hides it while either end is negative or begin is not below end.
        /// </summary>
        int nObjBeginPos, nObjEndPos;
        /// <summary>
        /// Last pointer X the tooltip was shown for; it starts at -1 so the first move always shows
        /// it.
        /// </summary>
        int nOldMouseX;
        /// <summary>
        /// Drag mode picked by HitTest on MouseDown and read by MouseMove and MouseUp; None while
        /// no drag is in progress.
        /// </summary>
        TypeOfAdjInSlider m_adjType;
        Bitmap m_bmpThumb, m_bmpMarker, m_bmpMarkerSel;

        /// <summary>
        /// Non-null only when SetObjectPos got a CNoteMultiPos; its markers, head offset and trim
        /// bounds feed painting, hit testing and clamping, and null turns all of these off.
        /// </summary>
        CNoteMultiPos m_RefMultiPosNote;
        /// <summary>
        /// Static, so a single selection index is shared by every CustomSlider instance; -1 means
        /// no marker is selected.
        /// </summary>
        public static int m_nSelectedMarkerIndex;

        /// <summary>
        /// Drag snapshot from MouseDown: moves are computed as one offset from these saved values
        /// rather than added up per event, so truncation in XToPos cannot accumulate.
        /// </summary>
        int m_nMouseDownPos;
        int m_nOldBeginPos, m_nOldEndPos;
        /// <summary>
        /// For a marker drag: its starting time and the inclusive bounds that keep it strictly
        /// between its neighbours.
        /// </summary>
        int m_nOldMarkerTime, m_nMarkerLeftBound, m_nMarkerRightBound;
        /// <summary>
        /// Becomes true once a marker drag actually moves, so that drag records only one undo
        /// checkpoint.
        /// </summary>
        bool m_bMouseEverMove;

        /// <summary>
        /// BeginValueChange and EndValueChange bracket a left-button playhead drag; ValueChange
        /// fires whenever the mouse changes the playhead, including when an edge or a marker pulls
        /// it along.
        /// </summary>
        public event EventHandler BeginValueChange;
        public event EventHandler ValueChange;
        public event EventHandler EndValueChange;
        /// <summary>
        /// ObjPosChange fires as an edge is dragged, MoveObjPos as the whole range moves, and
        /// MoveObjPosEndChange once when that move is released.
        /// </summary>
        public event EventHandler ObjPosChange;
        public event EventHandler MoveObjPos;
        public event EventHandler MoveObjPosEndChange;
        /// <summary>
        /// MarkerDeleted follows a removal from the list, and MarkerPosChange fires when a dragged
        /// marker's time changes.
        /// </summary>
        public event EventHandler MarkerDeleted;
        public event EventHandler MarkerPosChange;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the delete-marker context menu and the position tooltip, turns on double
        /// buffering for the frequent repaints, and wires the paint, mouse, key and resize
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mnuContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DeleteMarkerItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ProgressToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mnuContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuContextMenu
            // 
            this.mnuContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DeleteMarkerItem});
            this.mnuContextMenu.Name = "mnuContextMenu";
            this.mnuContextMenu.Size = new System.Drawing.Size(153, 48);
            // 
            // DeleteMarkerItem
            // 
            this.DeleteMarkerItem.Name = "DeleteMarkerItem";
            this.DeleteMarkerItem.Size = new System.Drawing.Size(152, 22);
            this.DeleteMarkerItem.Text = "刪除這個點";
            this.DeleteMarkerItem.Click += new System.EventHandler(this.DeleteMarkerItem_Click);
            // 
            // ProgressToolTip
            // 
            this.ProgressToolTip.AutoPopDelay = 0;
            this.ProgressToolTip.InitialDelay = 100;
            this.ProgressToolTip.ReshowDelay = 100;
            // 
            // CustomSlider
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "CustomSlider";
            this.Size = new System.Drawing.Size(964, 25);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CustomSlider_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CustomSlider_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CustomSlider_MouseDown);
            this.MouseLeave += new System.EventHandler(this.CustomSlider_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CustomSlider_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CustomSlider_MouseUp);
            this.Resize += new System.EventHandler(this.CustomSlider_Resize);
            this.mnuContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sets the default range, playhead and hidden object, loads the three bitmaps and
        /// localizes the menu text.
        /// </summary>
        public CustomSlider()
        {
            InitializeComponent();
            nCurPosition = 4000;
            nMinPosition = 0;
            nMaxPosition = 10000;

            // -1 keeps the object hidden until SetObjectPos supplies a real range.
            nObjBeginPos = -1;
            nObjEndPos = -1;

            nOldMouseX = -1;

            m_adjType = TypeOfAdjInSlider.None;

            // The thumb bitmap's size decides the channel's height and side margins, and the
            // marker bitmap's size decides marker hit areas.
            m_bmpThumb = DalvoTro.Properties.Resources.sliderthumb;
            m_bmpMarker = DalvoTro.Properties.Resources.marker;
            m_bmpMarkerSel = DalvoTro.Properties.Resources.marker_sel;

            m_RefMultiPosNote = null;
            m_nSelectedMarkerIndex = -1;

            // Replaces the designer text with the localized string looked up by the control's name
            // and the item's name.
            DeleteMarkerItem.Text = Lang.GetResource(this.Name, "DeleteMarkerItem", "");
        }


        /// <summary>
        /// Channel inset by half the thumb plus 5 on each side, then shrunk by 1; with a 964-wide
        /// control and a 20-wide thumb, X is 15 and width 934, then X 16 and width 932.
        /// </summary>
        private Rectangle GetChannelRect()
        {
            Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
            rect.Inflate(-CHANNEL_OFFSETX - m_bmpThumb.Width / 2, 0);

            rect.Y += OBJ_AREA_HEIGHT;
            int nChannelHeight = m_bmpThumb.Height - 2 * SLIDERHEIGHT_OFFSET;
            // Centres the channel vertically within the full control height.
            rect.Y = (rect.Height - nChannelHeight) / 2;
            rect.Height = nChannelHeight;
            // The 1-pixel shrink leaves room for the grey border that painting draws by inflating
            // the rectangle back out.
            rect.Inflate(-1, -1);

            return rect;
        }

        /// <summary>
        /// The band's left and right edges are PosToX of the object's begin and end, so it scales
        /// with the range like the channel.
        /// </summary>
        private Rectangle GetObjectRect()
        {
            Rectangle rect = new Rectangle(0, OBJ_AREA_HEIGHT / 4, Size.Width, OBJ_AREA_HEIGHT);
            rect.X = PosToX(nObjBeginPos);
            rect.Width = PosToX(nObjEndPos) - rect.X;
            return rect;
        }

        /// <summary>
        /// Paints in layers: channel border and background, the yellow progress fill, the object
        /// range, the markers, then the thumb on top.
        /// </summary>
        private void CustomSlider_Paint(object sender, PaintEventArgs e)
        {
            Brush brush = new SolidBrush(Color.FromArgb(187, 187, 187));

            Rectangle rectChannel = GetChannelRect();
            rectChannel.Inflate(1, 1);
            e.Graphics.FillRectangle(brush, rectChannel);
            brush.Dispose();

            brush = new SolidBrush(Color.FromArgb(248, 248, 248));

            rectChannel.Inflate(-1, -1);
            e.Graphics.FillRectangle(brush, rectChannel);
            brush.Dispose();

            brush = new SolidBrush(Color.FromArgb(255, 255, 153));

            // Fill width is the playhead's share of the range; 4000 in 0..10000 over 932 pixels
            // gives 0.4 × 932 = 372.8, truncated to 372.
            rectChannel.Width = (int)(((double)this.nCurPosition - nMinPosition) / (nMaxPosition - nMinPosition) * rectChannel.Width);
            e.Graphics.FillRectangle(brush, rectChannel);
            brush.Dispose();

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // -1 ends, or begin not below end, mean no object is drawn.
            if (nObjBeginPos >= 0 && nObjEndPos >= 0 && nObjBeginPos < nObjEndPos)
            {
                Pen pen = new Pen(Color.Black);

                Rectangle rectLoopArea = GetObjectRect();

                // The arrow and any head-region lines run through the vertical middle of the band.
                int nObjHorzLinePosY = (rectLoopArea.Top + rectLoopArea.Bottom) / 2;
                if (m_RefMultiPosNote != null)
                {
                    // Negative head offset: the part from the left edge up to start minus the
                    // offset is drawn as a dashed extended region; start 1000 with offset -500
                    // ends it at PosToX(1500).
                    if (m_RefMultiPosNote.m_nSrcHeadOffset < 0)
                    {
                        Rectangle rectExtHeadArea = rectLoopArea;
                        rectExtHeadArea.Width = PosToX(m_RefMultiPosNote.m_nStartTime - m_RefMultiPosNote.m_nSrcHeadOffset) - rectExtHeadArea.X;
                        Pen pen2 = new Pen(Color.Black);
                        e.Graphics.DrawLine(pen2, rectExtHeadArea.Left, rectExtHeadArea.Top, rectExtHeadArea.Left, rectExtHeadArea.Bottom);

                        // Antialiasing is turned off for the dashes, and the white line under them
                        // makes the gaps show white.
                        e.Graphics.SmoothingMode = SmoothingMode.None;
                        e.Graphics.DrawLine(Pens.White, new Point(rectExtHeadArea.Left, nObjHorzLinePosY),
                            new Point(rectExtHeadArea.Right, nObjHorzLinePosY));
                        pen2.DashStyle = DashStyle.Custom;
                        pen2.DashPattern = new float[] { 3, 2 };
                        e.Graphics.DrawLine(pen2, new Point(rectExtHeadArea.Left, nObjHorzLinePosY),
                            new Point(rectExtHeadArea.Right, nObjHorzLinePosY));
                        pen2.Dispose();
                        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                        // The loop ticks and arrow then start where the extended region ends.
                        rectLoopArea.Width -= rectExtHeadArea.Width;
                        rectLoopArea.X += rectExtHeadArea.Width;
                    }
                    else if (m_RefMultiPosNote.m_nSrcHeadOffset > 0)
                    {
                        // Positive head offset: a grey dashed region lies to the left of the band,
                        // from start minus the offset to the band's left edge; start 1000 with
                        // offset 300 begins it at PosToX(700).
                        Rectangle rectCutHeadArea = rectLoopArea;
                        rectCutHeadArea.X = PosToX(m_RefMultiPosNote.m_nStartTime - m_RefMultiPosNote.m_nSrcHeadOffset);
                        rectCutHeadArea.Width = rectLoopArea.X - rectCutHeadArea.X;
                        Pen pen2 = new Pen(Color.Gray);
                        e.Graphics.DrawLine(pen2, rectCutHeadArea.Left, rectCutHeadArea.Top, rectCutHeadArea.Left, rectCutHeadArea.Bottom);
                        e.Graphics.DrawLine(pen2, rectCutHeadArea.Right, rectCutHeadArea.Top, rectCutHeadArea.Right, rectCutHeadArea.Bottom);

                        pen2.DashStyle = DashStyle.Dash;
                        e.Graphics.DrawLine(pen2, new Point(rectCutHeadArea.Left, nObjHorzLinePosY),
                            new Point(rectCutHeadArea.Right, nObjHorzLinePosY));
                        pen2.Dispose();
                    }
                }

                // Tick marks at both ends of the loop area.
                e.Graphics.DrawLine(pen, rectLoopArea.Left, rectLoopArea.Top, rectLoopArea.Left, rectLoopArea.Bottom);
                e.Graphics.DrawLine(pen, rectLoopArea.Right, rectLoopArea.Top, rectLoopArea.Right, rectLoopArea.Bottom);

                //  繪製尾部
                pen.CustomEndCap = new AdjustableArrowCap(1 * DRAW_OBJ_HEIGHT, 1 * DRAW_OBJ_HEIGHT, true);

                // Arrow from left to right, with the cap only at the right end.
                e.Graphics.DrawLine(pen, new Point(rectLoopArea.Left, nObjHorzLinePosY),
                    new Point(rectLoopArea.Right, nObjHorzLinePosY));
                pen.Dispose();

            }

            // Markers are drawn in list order, so a later marker covers an earlier one where they
            // overlap.
            if (m_RefMultiPosNote != null)
            {
                int i = 0;
                foreach (PositionInfo pi in m_RefMultiPosNote.m_listPosInfo)
                {
                    Rectangle rectMarkerPos = GetMarkerPos(pi.m_nTime);
                    // The index counts list entries, so it matches m_nSelectedMarkerIndex as set
                    // from the same list.
                    Bitmap bmp = (i == m_nSelectedMarkerIndex) ? m_bmpMarkerSel : m_bmpMarker;
                    e.Graphics.DrawImage(bmp, rectMarkerPos, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
                    i++;
                }
            }

            //  繪製當前時間
            Rectangle rectThumb = new Rectangle(PosToX(this.nCurPosition) - m_bmpThumb.Width / 2,
                rectChannel.Top + (rectChannel.Height - m_bmpThumb.Height) / 2, m_bmpThumb.Width, m_bmpThumb.Height);
            // Thumb centred on the playhead pixel and on the channel's vertical middle;
            // rectChannel's width was cut for the fill, but its Top and Height are unchanged.
            e.Graphics.DrawImage(m_bmpThumb, rectThumb);
        }

        /// <summary>
        /// Starts an interaction: HitTest picks the mode, and each case records what the later
        /// MouseMove and MouseUp calls need.
        /// </summary>
        private void CustomSlider_MouseDown(object sender, MouseEventArgs e)
        {
            // Every click clears the selection, so the Delete key acts only right after a marker
            // was clicked.
            m_nSelectedMarkerIndex = -1;

            m_adjType = this.HitTest(e.Location);
            int nNewPos = XToPos(e.X);

            switch (m_adjType)
            {
                // A left click jumps the playhead to the click and opens a drag that MouseUp
                // closes with EndValueChange.
                case TypeOfAdjInSlider.CurPos:
                    if (e.Button == MouseButtons.Left)
                    {
                        if (BeginValueChange != null)
                            BeginValueChange(this, new EventArgs());
                        if (nCurPosition != nNewPos)
                        {
                            nCurPosition = nNewPos;
                            this.Invalidate();
                            if (ValueChange != null)
                                ValueChange(this, new EventArgs());
                        }
                    }
                    break;

                case TypeOfAdjInSlider.ObjBeginPos:
                    if (e.Button == MouseButtons.Left)
                    {
                        // Undo checkpoint before the edge changes; MouseDown clamps only against
                        // the other end, while MouseMove and MouseUp also apply the note's trim
                        // bounds.
                        Global.FrmMediaUndoMgr.CheckInUndo(1, null);
                        // Keeps the range at least 100 long; with end 5000, a click at 4950 puts
                        // begin at 4900.
                        nObjBeginPos = System.Math.Min(nNewPos, nObjEndPos - 100);
                        if (ObjPosChange != null)
                            ObjPosChange(this, new EventArgs());
                        // A begin moved past the playhead takes the playhead along, so the note
                        // stays shown at the current time.
                        if (nCurPosition < nObjBeginPos)
                        {
                            nCurPosition = nObjBeginPos;
                            if (ValueChange != null)
                                ValueChange(this, new EventArgs());
                        }
                        this.Invalidate();
                    }
                    break;

                case TypeOfAdjInSlider.ObjEndPos:
                    if (e.Button == MouseButtons.Left)
                    {
                        Global.FrmMediaUndoMgr.CheckInUndo(1, null);
                        // Mirror rule for the end: with begin 1000, a click at 1050 puts end at
                        // 1100.
                        nObjEndPos = System.Math.Max(nNewPos, nObjBeginPos + 100);
                        if (ObjPosChange != null)
                            ObjPosChange(this, new EventArgs());
                        this.Invalidate();
                    }
                    break;

                // Scans from the last marker back, so where markers overlap, the one drawn last,
                // on top, is the one picked.
                case TypeOfAdjInSlider.Marker:
                    //  先確認命中第幾個Marker
                    for (int i = m_RefMultiPosNote.m_listPosInfo.Count - 1; i >= 0; i--)
                    {
                        int nMarkerPos = m_RefMultiPosNote.m_listPosInfo[i].m_nTime;
                        Rectangle rectMarkerPos = GetMarkerPos(nMarkerPos);
                        if (rectMarkerPos.Contains(e.Location))
                        {
                            m_nSelectedMarkerIndex = i;

                            m_nMouseDownPos = nNewPos;
                            m_bMouseEverMove = false;
                            m_nOldMarkerTime = nMarkerPos;
                            // Bounds exclude neighbours by 1; markers 1000, 2000, 3000 in a note
                            // spanning 0..5000 give the middle one the range 1001..2999.
                            m_nMarkerLeftBound = (i == 0) ? m_RefMultiPosNote.m_nStartTime : m_RefMultiPosNote.m_listPosInfo[i - 1].m_nTime;
                            m_nMarkerLeftBound += 1;
                            m_nMarkerRightBound = (i == m_RefMultiPosNote.m_listPosInfo.Count - 1) ?
                                m_RefMultiPosNote.m_nEndTime : m_RefMultiPosNote.m_listPosInfo[i + 1].m_nTime;
                            m_nMarkerRightBound -= 1;

                            // The playhead jumps to the clicked marker.
                            if (nCurPosition != nMarkerPos)
                            {
                                nCurPosition = nMarkerPos;
                                this.Invalidate();
                                if (ValueChange != null)
                                    ValueChange(this, new EventArgs());
                            }
                            break;
                        }
                    }

                    // Right-click opens the menu whose item deletes the marker just selected.
                    if (e.Button == MouseButtons.Right)
                    {
                        mnuContextMenu.Show(this, e.X, e.Y);
                    }
                    break;

                // Saves the pointer and both ends, so every move shifts the original range by one
                // offset.
                case TypeOfAdjInSlider.ObjMovePos:
                    if (e.Button == MouseButtons.Left)
                    {
                        Global.FrmMediaUndoMgr.CheckInUndo(1, null);

                        m_nMouseDownPos = nNewPos;
                        m_nOldBeginPos = nObjBeginPos;
                        m_nOldEndPos = nObjEndPos;

                        this.Invalidate();
                        if (MoveObjPos != null)
                            MoveObjPos(this, new EventArgs());
                    }
                    break;

                default:
                    break;
            }


        }

        /// <summary>
        /// While a drag mode is set it updates that value; otherwise it sets the hover cursor. In
        /// both cases it refreshes the position tooltip.
        /// </summary>
        private void CustomSlider_MouseMove(object sender, MouseEventArgs e)
        {
            int nPos;

            if (m_adjType != TypeOfAdjInSlider.None)
            {
                nPos = XToPos(e.X);
                switch (m_adjType)
                {
                    case TypeOfAdjInSlider.CurPos:
                        if (nCurPosition != nPos)
                        {
                            nCurPosition = nPos;
                            // Refresh repaints at once, not on the next idle paint, so the drag
                            // follows the pointer.
                            this.Refresh();
                            if (ValueChange != null)
                                ValueChange(this, new EventArgs());
                        }
                        break;

                    case TypeOfAdjInSlider.ObjBeginPos:
                        // Upper bound keeps 100 between the ends; the lower bound starts at
                        // MinValue.
                        int nHeadBoundPos = nObjEndPos - 100;
                        int nMinPos = MinValue;
                        if (m_RefMultiPosNote != null)
                        {
                            // The note receives both bounds by ref and may replace them; the lower
                            // one is then raised to MinValue if needed.
                            m_RefMultiPosNote.GetTrimHeadBoundPos(ref nMinPos, ref nHeadBoundPos);
                            nMinPos = Math.Max(MinValue, nMinPos);
                        }
                        // Min then Max, so the lower bound wins if the bounds cross; end 5000 and
                        // pointer at 4950 give 4900.
                        this.nObjBeginPos = System.Math.Min(nPos, nHeadBoundPos);
                        this.nObjBeginPos = System.Math.Max(this.nObjBeginPos, nMinPos);
                        if (ObjPosChange != null)
                            ObjPosChange(this, new EventArgs());
                        this.Refresh();
                        break;

                    case TypeOfAdjInSlider.ObjEndPos:
                        this.nObjEndPos = System.Math.Max(nPos, nObjBeginPos + 100);
                        if (ObjPosChange != null)
                            ObjPosChange(this, new EventArgs());
                        this.Refresh();
                        break;

                    case TypeOfAdjInSlider.Marker:
                        // Offset from the press point, applied to the marker's saved time.
                        int nOffset = nPos - m_nMouseDownPos;

                        // The checkpoint is taken only on the first non-zero offset, so a click
                        // without movement records none.
                        if (nOffset != 0 && !m_bMouseEverMove)
                        {
                            Global.FrmMediaUndoMgr.CheckInUndo(1, null);
                            m_bMouseEverMove = true;
                        }

                        // Clamped to the neighbour bounds; saved time 2000 with bounds 1001..2999
                        // and offset +1500 gives 3500, held at 2999.
                        int nNewTime = m_nOldMarkerTime + nOffset;
                        nNewTime = Math.Max(nNewTime, m_nMarkerLeftBound);
                        nNewTime = Math.Min(nNewTime, m_nMarkerRightBound);

                        // Writes straight into the note's list, so the note holds the new time
                        // while the drag is still in progress.
                        m_RefMultiPosNote.m_listPosInfo[m_nSelectedMarkerIndex].m_nTime = nNewTime;

                        if (nCurPosition != nNewTime)
                        {
                            nCurPosition = nNewTime;
                            this.Refresh();

                            if (MarkerPosChange != null)
                                MarkerPosChange(this, new EventArgs());
                        }
                        break;

                    case TypeOfAdjInSlider.ObjMovePos:
                        {
                            // Both ends take the same offset from the saved ends, so the length
                            // never changes.
                            nOffset = nPos - m_nMouseDownPos;

                            nObjBeginPos = m_nOldBeginPos + nOffset;
                            nObjEndPos = m_nOldEndPos + nOffset;

                            int nCheckOffset = 0;
                            // Min 0, saved range 200..1200 and offset -500 give -300..700; the
                            // correction of 300 shifts it to 0..1000.
                            if (nObjBeginPos < nMinPosition)
                            {
                                nCheckOffset = nMinPosition - nObjBeginPos;
                            }
                            else if (nObjEndPos > nMaxPosition &&
                                (m_RefMultiPosNote is CNoteVideo || m_RefMultiPosNote == null))
                            {
                                // The range is held back at MaxValue only when the note is a
                                // CNoteVideo or there is no note; other notes may run past it.
                                nCheckOffset = nMaxPosition - nObjEndPos;
                            }

                            if (nCheckOffset != 0)
                            {
                                nObjBeginPos += nCheckOffset;
                                nObjEndPos += nCheckOffset;
                            }

                            Refresh();

                            if (MoveObjPos != null)
                                MoveObjPos(this, new EventArgs());
                        }
                        break;
                }
            }
            else
            {
                // Cursor shows what a press here would do: resize an edge, grab a marker, or move
                // the range.
                TypeOfAdjInSlider type = HitTest(e.Location);
                if (type == TypeOfAdjInSlider.ObjBeginPos || type == TypeOfAdjInSlider.ObjEndPos)
                {
                    this.Cursor = Cursors.SizeWE;
                }
                else if (type == TypeOfAdjInSlider.Marker)
                {
                    this.Cursor = Cursors.Hand;
                }
                else if (type == TypeOfAdjInSlider.ObjMovePos)
                {
                    this.Cursor = Cursors.SizeAll;
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
            }

            // The tooltip is redrawn only when X changes, so purely vertical motion leaves it
            // alone.
            if (nOldMouseX != e.X)
            {
                nOldMouseX = e.X;
                if (m_adjType == TypeOfAdjInSlider.ObjMovePos)
                {
                    // During a move it shows the range's begin, measured from MinValue, above the
                    // begin edge.
                    string strTimeCode = Global.MilliSecToHMSMTime(nObjBeginPos - MinValue);
                    Point pt = new Point(PosToX(this.nObjBeginPos), e.Location.Y - 25);
                    ProgressToolTip.Show(strTimeCode, this, pt);
                }
                else
                {
                    // Otherwise it shows the position under the pointer, measured from MinValue,
                    // 25 pixels above it.
                    string strTimeCode = Global.MilliSecToHMSMTime(XToPos(e.X) - MinValue);
                    Point pt = new Point(e.Location.X, e.Location.Y - 25);
                    ProgressToolTip.Show(strTimeCode, this, pt);
                }
            }

        }

        /// <summary>
        /// Applies the final pointer position for the current mode and then ends the drag.
        /// </summary>
        private void CustomSlider_MouseUp(object sender, MouseEventArgs e)
        {
            // Only the left button applies a value; any other button just clears the mode below.
            if (e.Button == MouseButtons.Left)
            {
                int nNewPos = XToPos(e.X);
                switch (m_adjType)
                {
                    case TypeOfAdjInSlider.CurPos:
                        if (nCurPosition != nNewPos)
                        {
                            nCurPosition = nNewPos;
                            this.Invalidate();
                            if (ValueChange != null)
                                ValueChange(this, new EventArgs());
                        }
                        // EndValueChange fires even when the release position equals the current
                        // one.
                        if (EndValueChange != null)
                            EndValueChange(this, new EventArgs());
                        break;

                    // Same clamp as MouseMove, so the released value matches the last dragged one.
                    case TypeOfAdjInSlider.ObjBeginPos:
                        int nHeadBoundPos = nObjEndPos - 100;
                        int nMinPos = MinValue;
                        if (m_RefMultiPosNote != null)
                        {
                            m_RefMultiPosNote.GetTrimHeadBoundPos(ref nMinPos, ref nHeadBoundPos);
                            nMinPos = Math.Max(MinValue, nMinPos);
                        }
                        this.nObjBeginPos = System.Math.Min(nNewPos, nHeadBoundPos);
                        this.nObjBeginPos = System.Math.Max(this.nObjBeginPos, nMinPos);
                        if (ObjPosChange != null)
                            ObjPosChange(this, new EventArgs());
                        if (nCurPosition < nObjBeginPos)
                        {
                            nCurPosition = nObjBeginPos;
                            if (ValueChange != null)
                                ValueChange(this, new EventArgs());
                        }
                        this.Invalidate();
                        break;

                    case TypeOfAdjInSlider.ObjEndPos:
                        this.nObjEndPos = System.Math.Max(nNewPos, nObjBeginPos + 100);
                        if (ObjPosChange != null)
                            ObjPosChange(this, new EventArgs());
                        this.Invalidate();
                        break;

                    case TypeOfAdjInSlider.Marker:
                        // Same clamp as MouseMove; the undo checkpoint, if any, was already taken
                        // there.
                        int nOffset = nNewPos - m_nMouseDownPos;

                        int nNewTime = m_nOldMarkerTime + nOffset;
                        nNewTime = Math.Max(nNewTime, m_nMarkerLeftBound);
                        nNewTime = Math.Min(nNewTime, m_nMarkerRightBound);

                        m_RefMultiPosNote.m_listPosInfo[m_nSelectedMarkerIndex].m_nTime = nNewTime;

                        if (nCurPosition != nNewTime)
                        {
                            nCurPosition = nNewTime;
                            this.Invalidate();

                            if (MarkerPosChange != null)
                                MarkerPosChange(this, new EventArgs());
                        }
                        break;

                    // Same shift and limits as MouseMove, followed by MoveObjPosEndChange to mark
                    // the move as finished.
                    case TypeOfAdjInSlider.ObjMovePos:
                        {
                            nOffset = nNewPos - m_nMouseDownPos;

                            nObjBeginPos = m_nOldBeginPos + nOffset;
                            nObjEndPos = m_nOldEndPos + nOffset;

                            int nCheckOffset = 0;
                            if (nObjBeginPos < nMinPosition)
                            {
                                nCheckOffset = nMinPosition - nObjBeginPos;
                            }
                            else if (nObjEndPos > nMaxPosition &&
                                 (m_RefMultiPosNote is CNoteVideo || m_RefMultiPosNote == null))
                            {
                                nCheckOffset = nMaxPosition - nObjEndPos;
                            }
                            if (nCheckOffset != 0)
                            {
                                nObjBeginPos += nCheckOffset;
                                nObjEndPos += nCheckOffset;
                            }

                            this.Refresh();

                            if (MoveObjPos != null)
                                MoveObjPos(this, new EventArgs());
                            if (MoveObjPosEndChange != null)
                                MoveObjPosEndChange(this, new EventArgs());
                        }
                        break;
                }

            }

            // Cleared for every button, so the next move counts as hovering.
            m_adjType = TypeOfAdjInSlider.None;
        }

        /// <summary>
        /// Maps a pixel X to a position and clamps it to the range; with 0..10000 over a channel at
        /// X 16 with width 932, X 482 gives 10000 × 466 / 932 = 5000.
        /// </summary>
        private int XToPos(int nX)
        {
            Rectangle rectChannel = GetChannelRect();
            // long keeps range × pixels from overflowing: a range of 3,600,000 times 932 pixels is
            // past the int limit.
            long nNewPos = nMinPosition + ((long)(nMaxPosition - nMinPosition) * (nX - rectChannel.Left) / rectChannel.Width);
            nNewPos = Math.Min(nNewPos, nMaxPosition);
            nNewPos = Math.Max(nNewPos, nMinPosition);
            return (int)nNewPos;
        }

        private int PosToX(int nPos)
        {
            Rectangle rectChannel = GetChannelRect();
            // Inverse of XToPos, rounded to the nearest pixel and not clamped; 5000 in 0..10000
            // gives 0.5 × 932 + 16 = 482.
            return (int)Math.Floor((double)(nPos - nMinPosition) / (double)(nMaxPosition - nMinPosition) * rectChannel.Width + 0.5) + rectChannel.Left;
        }

        /// <summary>
        /// The setter neither clamps nor raises any event; it only repaints.
        /// </summary>
        public int Value
        {
            get
            {
                return nCurPosition;
            }
            set
            {
                nCurPosition = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Changing the range alone moves neither the playhead nor the object, but both are redrawn
        /// at their new pixel places.
        /// </summary>
        public int MinValue
        {
            get
            {
                return nMinPosition;
            }
            set
            {
                nMinPosition = value;
                Invalidate();
            }
        }
        public int MaxValue
        {
            get
            {
                return nMaxPosition;
            }
            set
            {
                nMaxPosition = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Channel geometry follows the control size, so any resize needs a repaint.
        /// </summary>
        private void CustomSlider_Resize(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Sets the object range and keeps the note only when it is a CNoteMultiPos; any other
        /// note, or null, turns off markers, head regions and trim bounds.
        /// </summary>
        public void SetObjectPos(int nBeginPos, int nEndPos, CNoteObject note)
        {
            this.nObjBeginPos = nBeginPos;
            this.nObjEndPos = nEndPos;

            if (note is CNoteMultiPos)
            {
                m_RefMultiPosNote = note as CNoteMultiPos;
            }
            else
            {
                m_RefMultiPosNote = null;
            }

            Invalidate();
        }
        /// <summary>
        /// Returns the range through ref parameters, including -1 when none is set.
        /// </summary>
        public void GetObjectPos(ref int nBeginPos, ref int nEndPos)
        {
            nBeginPos = this.nObjBeginPos;
            nEndPos = this.nObjEndPos;
        }


        /// <summary>
        /// Marker-sized rectangle centred on the position's pixel and placed 5 pixels below the
        /// channel; painting and hit tests both use it.
        /// </summary>
        private Rectangle GetMarkerPos(int nMarkerPos)
        {
            Rectangle rectChannel = GetChannelRect();
            return new Rectangle(PosToX(nMarkerPos) - m_bmpMarker.Width / 2,
                rectChannel.Bottom + 5, m_bmpMarker.Width, m_bmpMarker.Height);
        }

        /// <summary>
        /// Checks in priority order: begin edge, end edge, inside the band, markers, then the
        /// playhead; every other point also gives CurPos, so a click anywhere else seeks.
        /// </summary>
        private TypeOfAdjInSlider HitTest(Point pt)
        {

            Rectangle rectObjArea = GetObjectRect();

            // Within 4 pixels of the left edge and anywhere above the band's bottom.
            if (Math.Abs(rectObjArea.Left - pt.X) < 5 && pt.Y < rectObjArea.Bottom)
            {
                if (m_RefMultiPosNote == null)
                {
                    return TypeOfAdjInSlider.ObjBeginPos;
                }
                else
                {
                    // Head trim bounds are requested from 0 and 0; when they come back equal the
                    // edge cannot be grabbed and the test falls through.
                    int nMinPos = 0, nMaxPos = 0;
                    m_RefMultiPosNote.GetTrimHeadBoundPos(ref nMinPos, ref nMaxPos);
                    nMinPos = Math.Max(MinValue, nMinPos);
                    if (nMinPos != nMaxPos)
                    {
                        return TypeOfAdjInSlider.ObjBeginPos;
                    }
                }
            }

            // Same test for the right edge, using the note's tail trim bounds.
            if (Math.Abs(rectObjArea.Right - pt.X) < 5 && pt.Y < rectObjArea.Bottom)
            {
                if (m_RefMultiPosNote == null)
                {
                    return TypeOfAdjInSlider.ObjEndPos;
                }
                else
                {
                    int nMinPos = 0, nMaxPos = 0;
                    m_RefMultiPosNote.GetTrimTailBoundPos(ref nMinPos, ref nMaxPos);
                    if (nMinPos != nMaxPos)
                    {
                        return TypeOfAdjInSlider.ObjEndPos;
                    }
                }
            }

            // Inside the band between the edges means the whole range is moved.
            if (rectObjArea.Left <= pt.X && pt.X < rectObjArea.Right && pt.Y < rectObjArea.Bottom)
            {
                return TypeOfAdjInSlider.ObjMovePos;
            }

            // Markers are tested in list order here, while MouseDown picks from the last one back.
            if (m_RefMultiPosNote != null)
            {
                foreach (PositionInfo pi in m_RefMultiPosNote.m_listPosInfo)
                {
                    Rectangle rectMarker = GetMarkerPos(pi.m_nTime);
                    if (rectMarker.Contains(pt))
                    {
                        return TypeOfAdjInSlider.Marker;
                    }
                }
            }

            // Within 4 pixels of the thumb it is a playhead grab.
            int nCurPost = PosToX(nCurPosition);
            if (Math.Abs(nCurPost - pt.X) < 5)
            {
                return TypeOfAdjInSlider.CurPos;
            }


            return TypeOfAdjInSlider.CurPos;
        }

        /// <summary>
        /// Delete removes the selected marker; with no selection the key is ignored.
        /// </summary>
        private void CustomSlider_KeyDown(object sender, KeyEventArgs e)
        {
            if (m_nSelectedMarkerIndex < 0)
                return;

            if (e.KeyCode == Keys.Delete)
                DeleteMarkerItem_Click(this, new EventArgs());
        }

        /// <summary>
        /// Shared by the menu item and the Delete key; it acts on the marker selected by the last
        /// MouseDown.
        /// </summary>
        private void DeleteMarkerItem_Click(object sender, EventArgs e)
        {
            // Checkpoint before removal, so the deletion can be undone.
            Global.FrmMediaUndoMgr.CheckInUndo(1, null);

            m_RefMultiPosNote.m_listPosInfo.RemoveAt(m_nSelectedMarkerIndex);
            m_nSelectedMarkerIndex = -1;
            this.Invalidate();

            if (MarkerDeleted != null)
                MarkerDeleted(this, new EventArgs());
        }

        /// <summary>
        /// Hides the tooltip once the pointer leaves, since the control only shows it on moves over
        /// itself.
        /// </summary>
        private void CustomSlider_MouseLeave(object sender, EventArgs e)
        {
            ProgressToolTip.Hide(this);
        }

    }
}
