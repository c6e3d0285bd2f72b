/*
 * Keeps a group note: a list of child notes treated as one object, plus a class of per-position
 * animation settings. UpdateInfoByNoteList derives the group's time span and bounding rectangle
 * from its children, refreshing nested groups first. Drawing passes the group's fade down to each
 * child. Hit testing checks the children from the topmost down and reports any hit as the whole
 * group. CopyData deep-copies the children through Duplicate, so nested groups are copied
 * recursively. A selected group is outlined, grabbed and sized on its rectangle grown by a fixed
 * padding.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro.Notes
{
    public class PositionInfo
    {
        public int m_nTime;
        public Area m_rcRect;
        public PosStatus m_nStatus;
        public float m_f3DRotateDegree;

        public TypeOfNoteAni m_PrevEndAni;
        public TypeOfNoteAni m_StartAni;

        public int m_nPrevEndAniDuration;
        public int m_nStartAniDuration;

        public int m_nPrevEndAniOption;
        public int m_nStartAniOption;

        public RectangleF m_rcSavedCrop;

        public PositionInfo()
        {
            // By default both the previous end animation and the start animation use the automatic
            // multi-position effect, each lasting 700 with option 0.
            m_PrevEndAni = TypeOfNoteAni.AutoMultiPosEffect;
            m_StartAni = TypeOfNoteAni.AutoMultiPosEffect;

            m_nPrevEndAniDuration = 700;
            m_nStartAniDuration = 700;

            m_nPrevEndAniOption = 0;
            m_nStartAniOption = 0;
            m_rcSavedCrop = new RectangleF(0, 0, -1, -1);
        }
    }

    public class CNoteGroup : CNoteObject
    {
        /// <summary>
        /// Padding in pixels added to each side of the group rectangle for the outline, the resize
        /// handles and the selected-group hit band.
        /// </summary>
        public const int BOUNDARY_PADDING = 10;
        public List<CNoteObject> m_listNote;

        public CNoteGroup() : base(TypeOfNote.Group)
        {
            m_listNote = new List<CNoteObject>();
        }

        public void UpdateInfoByNoteList()
        {
            // Extreme starting values let the first child set every bound. An empty group keeps
            // these values, so its times and rectangle are left inverted.
            m_nStartTime = int.MaxValue;
            m_nEndTime = int.MinValue;
            m_rcRect.left = int.MaxValue;
            m_rcRect.right = int.MinValue;
            m_rcRect.top = int.MaxValue;
            m_rcRect.bottom = int.MinValue;
            foreach (CNoteObject note in m_listNote)
            {
                // Nested groups are refreshed first, so their times and rectangle are current
                // before they are folded into this group's.
                if (note is CNoteGroup)
                    (note as CNoteGroup).UpdateInfoByNoteList();

                m_nStartTime = System.Math.Min(m_nStartTime, note.m_nStartTime);
                m_nEndTime = System.Math.Max(m_nEndTime, note.m_nEndTime);

                Area rcRect = note.m_rcRect;
                rcRect.NormalizeRect();
                m_rcRect.left = System.Math.Min(m_rcRect.left, rcRect.left);
                m_rcRect.right = System.Math.Max(m_rcRect.right, rcRect.right);
                m_rcRect.top = System.Math.Min(m_rcRect.top, rcRect.top);
                m_rcRect.bottom = System.Math.Max(m_rcRect.bottom, rcRect.bottom);
            }
        }

        protected override bool PtInObject(Point pt, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY, int nCurPos)
        {
            // Only a selected group can be hit through its own outline. An unselected group is
            // reached only through its children in HitTest.
            if (m_bSelected)
            {
                Area rcRect = new Area(0, 0, 0, 0);
                ResizeRect(GetObjPosition(nCurPos), ref rcRect,
                    nOffsetX, nOffsetY, fRatioX, fRatioY);

                Rectangle rect = new Rectangle(rcRect.left, rcRect.top,
                    rcRect.right - rcRect.left, rcRect.bottom - rcRect.top);
                rect.Inflate(BOUNDARY_PADDING, BOUNDARY_PADDING);
                GraphicsPath gp = new GraphicsPath();
                gp.AddRectangle(rect);

                // The test is on the outline with a 4-pixel pen, so only a band along the padded
                // border counts, not the inside of the rectangle.
                if (gp.IsOutlineVisible(pt, new Pen(Color.Black, 4)))
                    return true;
            }
            return false;
        }

        public override void DrawNoteRect(Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, int nBasicAlpha)
        {
            // Group fade combined with the caller's base alpha becomes the base alpha for every
            // child; for example, group 128 and base 255 give 128, so each child fades along with
            // the group.
            int nAlpha = GetCurAlpha((int)lCurTime) * nBasicAlpha / 255;
            foreach (CNoteObject note in m_listNote)
            {
                // Children are drawn in list order, so later notes paint over earlier ones.
                note.DrawNote(g, nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight, lCurTime, nAlpha);
            }
        }

        protected override void GenerateResizeHandle(Rectangle rect, List<Rectangle> listRect)
        {
            // Handles sit on the padded rectangle, matching the outline drawn in
            // DrawSelectOutline.
            rect.Inflate(BOUNDARY_PADDING, BOUNDARY_PADDING);
            BasicGenerateResizeHandle(rect, listRect);
        }

        protected override void DrawSelectOutline(Graphics g, Rectangle rect, float fRatio)
        {
            Pen blackPen = new Pen(Color.Black);
            Brush whiteBrush = new SolidBrush(Color.White);
            Rectangle rectOutline = rect;
            // Only the outline copy is inflated here; GenerateResizeHandle is given the original
            // rect because it adds the padding itself.
            rectOutline.Inflate(BOUNDARY_PADDING, BOUNDARY_PADDING);
            g.DrawRectangle(blackPen, rectOutline);

            List<Rectangle> listHandle = new List<Rectangle>();
            GenerateResizeHandle(rect, listHandle);
            foreach (Rectangle handle in listHandle)
            {
                g.FillRectangle(whiteBrush, handle.Left, handle.Top, handle.Width, handle.Height);
                g.DrawRectangle(blackPen, handle.Left, handle.Top, handle.Width - 1, handle.Height - 1);
            }

            blackPen.Dispose();
            whiteBrush.Dispose();
        }

        public override TypeOfHandle HitTest(Point pt, int nOffsetX, int nOffsetY, int nWidth,
            int nHeight, int nSrcWidth, int nSrcHeight, int nCurPos)
        {
            // Children are tested from last to first, the reverse of drawing order, so the topmost
            // child is found first. Any child hit returns All, so the group moves as a whole
            // instead of exposing a child's own handles.
            for (int i = m_listNote.Count - 1; i >= 0; i--)
            {
                if (m_listNote[i].HitTest(pt, nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight, nCurPos) != TypeOfHandle.None)
                    return TypeOfHandle.All;
            }
            // If no child is hit, the base test runs, which reaches the padded outline through
            // PtInObject when the group is selected.
            return base.HitTest(pt, nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight, nCurPos);
        }

        public override CNoteObject Duplicate()
        {
            CNoteGroup note = new CNoteGroup();
            note.CopyData(this);

            return note;
        }
        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);

            if (noteSrc is CNoteGroup)
            {
                CNoteGroup noteGroupSrc = (CNoteGroup)noteSrc;

                // Existing children are dropped and each source child is replaced by its own
                // Duplicate, so the copy shares no child objects with the source.
                m_listNote.Clear();
                foreach (CNoteObject note in noteGroupSrc.m_listNote)
                    m_listNote.Add(note.Duplicate());
            }
        }
    }
}
