/*
 * Represents a timed note laid over a source-sized canvas and handles its shared on-screen
 * behaviour. ResizeRect maps the note's rectangle from source coordinates into the view using an
 * offset and a scale ratio, and drawing, hit testing and the selection outline all build on that
 * mapped rectangle. DrawNote applies a time-based fly or zoom transform around the virtual
 * DrawNoteRect. GetCurAlpha gives fade opacity, taken either from the note's own start/end
 * animation fields or from a shared animation list. The static m_bAnimation flag switches these
 * effects on or off for every note at once.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;


namespace DalvoTro
{
	public class CNoteObject
	{
        /// <summary>
        /// Defaults: visible from 0 to 1000, a 300x220 rectangle at the origin, and a 500 msec fade
        /// at each end. m_AniInfoList stays null, so opacity comes from the note's own animation
        /// fields until a list is assigned.
        /// </summary>
        internal CNoteObject(TypeOfNote type)
        {
            this.m_type = type;

            this.m_nStartTime = 0;
            this.m_nEndTime = 1000;
            this.m_rcRect = new Area(0, 0, 300, 220);
            this.m_bSelected = false;
            this.m_StartAni = TypeOfNoteAni.Fade;
            this.m_EndAni = TypeOfNoteAni.Fade;
            this.m_nStartAniDuration = 500;
            this.m_nEndAniDuration = 500;
            this.m_nStartAniOption = 0;
            this.m_nEndAniOption = 0;
            this.m_bThemeBK = false;
            this.m_bLayoutObj = false;
        }


        public TypeOfNote m_type;
        public int m_nStartTime;    // start time
        public int m_nEndTime;      // end time
        /// <summary>
        /// Kept in source coordinates (the nSrcWidth x nSrcHeight space); ResizeRect scales it into
        /// view pixels each time it is drawn or hit-tested.
        /// </summary>
        public Area m_rcRect;   
        public bool m_bSelected;

        public TypeOfNoteAni m_StartAni;        // start animation type
	    public TypeOfNoteAni m_EndAni;          // end animation type
        public int m_nStartAniDuration;         // msec for start animation
        public int m_nEndAniDuration;          // msec for end animation
        public int m_nStartAniOption;           // 0 - from bottom, 1 - from left, 2 - from top, 3 - from right
        public int m_nEndAniOption;             // 0 - to bottom, 1 - to left, 2 - to top, 3 - to right
        public bool m_bThemeBK;
        public bool m_bLayoutObj;
        /// <summary>
        /// When non-null, DrawNote draws the note at any time and leaves visibility to
        /// GetCurAlphaByAniList. That method uses only the entries whose aniItem.ActObject is this
        /// note.
        /// </summary>
        public List<AniInfo> m_AniInfoList;
        /// <summary>
        /// Handles are centred on the outline points, so each one reaches 7/2 = 3 pixels before the
        /// point and 3 after it.
        /// </summary>
        public const int RESIZE_HANDLE_WIDTH = 7;

        /// <summary>
        /// Static, so it applies to all notes. While it is false, ModifyTransform does nothing and
        /// GetCurAlpha returns 255 unless an animation list is set.
        /// </summary>
        static public bool m_bAnimation = false;
        public int m_nID;

        #region Helper
        /// <summary>
        /// Each edge becomes offset + edge * ratio, rounded half up with Floor(x + 0.5). Left and
        /// right use the X ratio; top and bottom use the Y ratio. For example, left 100 with ratio
        /// 0.5 and offset 10 gives Floor(10 + 50 + 0.5) = 60. The result is written into rcResize's
        /// fields.
        /// </summary>
        public static void ResizeRect(Area rcSrc, ref Area rcResize, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY)
        {
            rcResize.left = (int)System.Math.Floor((nOffsetX + rcSrc.left * fRatioX + 0.5f));
            rcResize.right = (int)System.Math.Floor((nOffsetX + rcSrc.right * fRatioX + 0.5f));
            rcResize.top = (int)System.Math.Floor((nOffsetY + rcSrc.top * fRatioY + 0.5f));
            rcResize.bottom = (int)System.Math.Floor((nOffsetY + rcSrc.bottom * fRatioY + 0.5f));
        }

        /// <summary>
        /// The caller owns the returned pen and must dispose it. A dash type not listed here keeps
        /// the Pen's default solid style.
        /// </summary>
        public static Pen GiveMeAPen(Color clr, float fWidth, NotePenDashType nDashType)
        {
            Pen pen = new Pen(clr, fWidth);

            switch (nDashType)
            {
                case NotePenDashType.Solid:
                    pen.DashStyle = DashStyle.Solid;
                    break;
                case NotePenDashType.Dot:
                    pen.DashStyle = DashStyle.Dot;
                    break;
                case NotePenDashType.Dash:
                    pen.DashStyle = DashStyle.Dash;
                    break;
                case NotePenDashType.DashDot:
                    pen.DashStyle = DashStyle.DashDot;
                    break;
                case NotePenDashType.DashDotDot:
                    pen.DashStyle = DashStyle.DashDotDot;
                    break;
            }

            return pen;
        }

        /// <summary>
        /// Virtual so derived notes can supply their own handles. HitTest turns a handle's list
        /// position into its return value, so the order of the list matters.
        /// </summary>
        protected virtual void GenerateResizeHandle(Rectangle rect, List<Rectangle> listRect)
        {
            BasicGenerateResizeHandle(rect, listRect);
        }

        /// <summary>
        /// Adds eight handles clockwise from top-left: top-left, top-mid, top-right, right-mid,
        /// bottom-right, bottom-mid, bottom-left, left-mid. HitTest reports them as values 1 to 8
        /// in this order. For a rect with left 100 and top 50, the top-left handle is 7x7 at (97,
        /// 47).
        /// </summary>
        protected void BasicGenerateResizeHandle(Rectangle rect, List<Rectangle> listRect)
        {
            Rectangle rectTopLeftHandle = new Rectangle(rect.Left - CNoteObject.RESIZE_HANDLE_WIDTH / 2, rect.Top - CNoteObject.RESIZE_HANDLE_WIDTH / 2, CNoteObject.RESIZE_HANDLE_WIDTH, CNoteObject.RESIZE_HANDLE_WIDTH);
            Rectangle rectTopRightHandle = new Rectangle(rect.Right - CNoteObject.RESIZE_HANDLE_WIDTH / 2, rect.Top - CNoteObject.RESIZE_HANDLE_WIDTH / 2, CNoteObject.RESIZE_HANDLE_WIDTH, CNoteObject.RESIZE_HANDLE_WIDTH);
            Rectangle rectBottomRightHandle = new Rectangle(rect.Right - CNoteObject.RESIZE_HANDLE_WIDTH / 2, rect.Bottom - CNoteObject.RESIZE_HANDLE_WIDTH / 2, CNoteObject.RESIZE_HANDLE_WIDTH, CNoteObject.RESIZE_HANDLE_WIDTH);
            Rectangle rectBottomLeftHandle = new Rectangle(rect.Left - CNoteObject.RESIZE_HANDLE_WIDTH / 2, rect.Bottom - CNoteObject.RESIZE_HANDLE_WIDTH / 2, CNoteObject.RESIZE_HANDLE_WIDTH, CNoteObject.RESIZE_HANDLE_WIDTH);

            int nMidX = (rect.Left + rect.Right) / 2;
            int nMidY = (rect.Top + rect.Bottom) / 2;

            Rectangle rectTopMidHandle = new Rectangle(nMidX - CNoteObject.RESIZE_HANDLE_WIDTH / 2, rect.Top - CNoteObject.RESIZE_HANDLE_WIDTH / 2, CNoteObject.RESIZE_HANDLE_WIDTH, CNoteObject.RESIZE_HANDLE_WIDTH);
            Rectangle rectRightMidHandle = new Rectangle(rect.Right - CNoteObject.RESIZE_HANDLE_WIDTH / 2, nMidY - CNoteObject.RESIZE_HANDLE_WIDTH / 2, CNoteObject.RESIZE_HANDLE_WIDTH, CNoteObject.RESIZE_HANDLE_WIDTH);
            Rectangle rectBottomMidHandle = new Rectangle(nMidX - CNoteObject.RESIZE_HANDLE_WIDTH / 2, rect.Bottom - CNoteObject.RESIZE_HANDLE_WIDTH / 2, CNoteObject.RESIZE_HANDLE_WIDTH, CNoteObject.RESIZE_HANDLE_WIDTH);
            Rectangle rectLeftMidHandle = new Rectangle(rect.Left - CNoteObject.RESIZE_HANDLE_WIDTH / 2, nMidY - CNoteObject.RESIZE_HANDLE_WIDTH / 2, CNoteObject.RESIZE_HANDLE_WIDTH, CNoteObject.RESIZE_HANDLE_WIDTH);

            listRect.Add(rectTopLeftHandle);
            listRect.Add(rectTopMidHandle);
            listRect.Add(rectTopRightHandle);
            listRect.Add(rectRightMidHandle);
            listRect.Add(rectBottomRightHandle);
            listRect.Add(rectBottomMidHandle);
            listRect.Add(rectBottomLeftHandle);
            listRect.Add(rectLeftMidHandle);
        }

        protected virtual bool PtInObject(Point pt, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY, int nCurPos)
        {
            return BasicPtInObject(pt, nOffsetX, nOffsetY, fRatioX, fRatioY, nCurPos);
        }

        /// <summary>
        /// Maps the position for nCurPos with ratios the caller has already computed, then tests
        /// the point. Rectangle.Contains includes the left and top edges but excludes the right and
        /// bottom edges.
        /// </summary>
        protected bool BasicPtInObject(Point pt, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY, int nCurPos)
        {
            Area rcResized = new Area(0, 0, 0, 0);
            ResizeRect(GetObjPosition(nCurPos), ref rcResized, nOffsetX, nOffsetY, fRatioX, fRatioY); // resize rect according to the resize ratio
            Rectangle rect = new Rectangle(rcResized.left, rcResized.top, rcResized.right - rcResized.left, rcResized.bottom - rcResized.top);
            return rect.Contains(pt);
        }

        #endregion
        #region Drawing

        /// <summary>
        /// Draws when lCurTime is inside [start, end), when lCurTime is -1 (no playback time), or
        /// whenever an animation list exists. The Graphics transform is saved first and restored
        /// afterwards, so the fly or zoom transform of one note does not carry over to the next
        /// drawing on the same Graphics.
        /// </summary>
        public virtual void DrawNote(Graphics g, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, long  lCurTime = -1)
        {
            if ((m_nStartTime <= lCurTime && lCurTime < m_nEndTime) || lCurTime == -1 || m_AniInfoList != null)
            {
                Matrix oldTransform = g.Transform;
                ModifyTransform(g, lCurTime, nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight);
                DrawNoteRect(g, lCurTime, nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight);
                g.Transform = oldTransform;
            }
        }

        /// <summary>
        /// Empty in the base; derived notes draw their content here, inside the transform that
        /// DrawNote has set up.
        /// </summary>
        public virtual void DrawNoteRect(Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight)
        {
        }

        protected virtual void DrawSelectOutline(Graphics g, Rectangle rect, float fRatio)
        {
            BasicDrawSelectOutline(g, rect, fRatio);
        }

        /// <summary>
        /// Draws a black outline around the note, then each handle filled white with a black
        /// border. The border is drawn at width - 1 and height - 1 because DrawRectangle covers one
        /// pixel more than the given size, which keeps each handle at 7x7 pixels.
        /// </summary>
        protected void BasicDrawSelectOutline(Graphics g, Rectangle rect, float fRatio)
        {
            Pen pen = new Pen(Color.Black);
            Brush brush = new SolidBrush(Color.White);

            g.DrawRectangle(pen, rect);

            List<Rectangle> listRect = new List<Rectangle>();
            GenerateResizeHandle(rect, listRect);
            foreach (Rectangle objTmp in listRect)
            {
                g.FillRectangle(brush, objTmp.Left, objTmp.Top, objTmp.Width, objTmp.Height);
                g.DrawRectangle(pen, objTmp.Left, objTmp.Top, objTmp.Width - 1, objTmp.Height - 1);
            }

            // Pen and brush hold GDI+ resources, so they are released as soon as drawing is done.
            pen.Dispose();
            brush.Dispose();
        }

        /// <summary>
        /// Only selected notes get an outline. Each ratio is the view size with the offset removed
        /// from both sides, divided by the source size: width 800, offset 50 and source width 1400
        /// give 700 / 1400 = 0.5. The rectangle is taken at lCurTime, so the outline follows a note
        /// whose position changes over time.
        /// </summary>
        public void DrawNoteSelectOutline(Graphics g, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, long lCurTime = -1)
        {
            if (m_bSelected)
            {
                float fRatioX = ((float)(nWidth - nOffsetX * 2) / (float)nSrcWidth);
                float fRatioY = ((float)(nHeight - nOffsetY * 2) / (float)nSrcHeight);

                Area rcResized = new Area(0, 0, 0, 0);
                ResizeRect(GetObjPosition(lCurTime), ref rcResized, nOffsetX, nOffsetY, fRatioX, fRatioY); // resize rect according to the resize ratio

                Rectangle rect = new Rectangle(rcResized.left, rcResized.top, rcResized.right - rcResized.left, rcResized.bottom - rcResized.top);

                DrawSelectOutline(g, rect, fRatioX);
            }
        }

        #endregion

        /// <summary>
        /// Handles are tested before the body, so a click on a handle that overlaps the note
        /// returns that handle rather than All. A note that is not selected can only return All or
        /// None.
        /// </summary>
        public virtual TypeOfHandle HitTest(Point pt, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, int nCurPos = -1)
        {
            float fRatioX = ((float)(nWidth - nOffsetX * 2) / (float)nSrcWidth);
            float fRatioY = ((float)(nHeight - nOffsetY * 2) / (float)nSrcHeight);
            Area rcResized = new Area(0, 0, 0, 0);
            ResizeRect(GetObjPosition(nCurPos), ref rcResized, nOffsetX, nOffsetY, fRatioX, fRatioY); // resize rect according to the resize ratio

            Rectangle rect = new Rectangle(rcResized.left, rcResized.top, rcResized.right - rcResized.left, rcResized.bottom - rcResized.top);

            if (m_bSelected)
            {
                List<Rectangle> listRect = new List<Rectangle>();
                GenerateResizeHandle(rect, listRect);

                // Starts at 1 so the first handle in the list maps to TypeOfHandle value 1 and the
                // eighth to value 8.
                int nIndex = 0x01;
                foreach (Rectangle objTmp in listRect)
                {
                    if (objTmp.Contains(pt))
                    {
                        return (TypeOfHandle) nIndex;               
                    }
                    nIndex++;
                }
            }

            if (PtInObject(pt, nOffsetX, nOffsetY, fRatioX, fRatioY, nCurPos))
            {
                return TypeOfHandle.All;
            }

            return TypeOfHandle.None;
        }

        /// <summary>
        /// Delegates to Area's own NormalizeRect, which works on m_rcRect in source coordinates.
        /// </summary>
        public virtual void NormalizeRect()
        {
            m_rcRect.NormalizeRect();
        }

        /// <summary>
        /// The base returns null; a derived note has to override this to produce a real copy.
        /// </summary>
        public virtual CNoteObject Duplicate()
        {
            return null;
        }

        /// <summary>
        /// The type, rectangle, ID, and theme and layout flags are always copied. With
        /// bApplyAttribute true, the destination keeps its own times and animation settings. The
        /// selection flag and the animation list are not copied.
        /// </summary>
        public virtual void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            this.m_type = noteSrc.m_type;
            this.m_rcRect = noteSrc.m_rcRect;
            this.m_nID = noteSrc.m_nID;
            this.m_bThemeBK = noteSrc.m_bThemeBK;
            this.m_bLayoutObj = noteSrc.m_bLayoutObj;
            if (bApplyAttribute == false)
            {
                this.m_nStartTime = noteSrc.m_nStartTime;
                this.m_nEndTime = noteSrc.m_nEndTime;
                this.m_StartAni = noteSrc.m_StartAni;
                this.m_EndAni = noteSrc.m_EndAni;
                this.m_nStartAniDuration = noteSrc.m_nStartAniDuration;
                this.m_nEndAniDuration = noteSrc.m_nEndAniDuration;
                this.m_nStartAniOption = noteSrc.m_nStartAniOption;
                this.m_nEndAniOption = noteSrc.m_nEndAniOption;
            }
        }

        /// <summary>
        /// The base reports a size of 0 x 0.
        /// </summary>
        public virtual void GetSourceSize(ref int nWidth, ref int nHeight)
        {
            nWidth = 0;
            nHeight = 0;
        }


        /// <summary>
        /// The base ignores the time and always returns m_rcRect. Hit testing, the selection
        /// outline and the animation transform all get the note's position through this method.
        /// </summary>
        public virtual Area GetObjPosition(long lCurTime)
        {
            return m_rcRect;
        }

        /// <summary>
        /// -1 means no playback time and gives full opacity. Integer division truncates: with start
        /// 0, fade duration 500 and time 250, the result is 250 * 255 / 500 = 127. With end 1000,
        /// duration 500 and time 900, the result is 100 * 255 / 500 = 51. The start fade is checked
        /// first, so it wins where the two windows overlap.
        /// </summary>
        protected virtual int GetCurAlpha(int nCurTime)
        {
            if (nCurTime == -1)
                return 255;

            if (this.m_AniInfoList != null)
                return GetCurAlphaByAniList(nCurTime);
            else
            {
                if (!m_bAnimation)
                    return 255;

                if (m_StartAni == TypeOfNoteAni.Fade && m_nStartTime <= nCurTime && nCurTime < m_nStartTime + m_nStartAniDuration)
                    return ((nCurTime - m_nStartTime) * 255) / m_nStartAniDuration;
                else if (m_EndAni == TypeOfNoteAni.Fade && m_nEndTime - m_nEndAniDuration <= nCurTime && nCurTime < m_nEndTime)
                    return ((m_nEndTime - nCurTime) * 255) / m_nEndAniDuration;
                else
                    return 255;
            }
        }

        /// <summary>
        /// Collects this note's entries in list order. It then scans backwards for the last entry
        /// with a real start time (not -1) at or before nCurTime, and that entry's type sets the
        /// opacity. If no entry has started yet, the first entry decides: a later disappear or
        /// fade-out means the note is visible until then, otherwise it is hidden.
        /// </summary>
        protected int GetCurAlphaByAniList(int nCurTime)
        {
            List<AniInfo> myAniInfoList = new List<AniInfo>();
            foreach (AniInfo aniInfo in m_AniInfoList)
            {
                if (aniInfo.aniItem.ActObject == this)
                    myAniInfoList.Add(aniInfo);

            }

            if (myAniInfoList.Count == 0)
                return 255;

            int index;
            for (index = myAniInfoList.Count - 1; index >= 0; index --)
            {
                if (myAniInfoList[index].startTime != -1 && myAniInfoList[index].startTime <= nCurTime)
                    break;
            }

            if (index >= 0)
            {
                if (myAniInfoList[index].aniItem.AniType == TypeOfAni.disappear)
                    return 0;
                else if (myAniInfoList[index].aniItem.AniType == TypeOfAni.fadeOut)       // fade-out animation
                {
                    // Ramps down from 255 and is clamped at 0 once the duration is over. With
                    // start 1000, duration 400 and time 1100: 255 - 255 * 100 / 400 = 255 - 63 =
                    // 192.
                    int nRetValue = 255 - 255 * (nCurTime - myAniInfoList[index].startTime) / myAniInfoList[index].aniItem.Duration;
                    return System.Math.Max(0, nRetValue);
                }
                else if (myAniInfoList[index].aniItem.AniType == TypeOfAni.appear)
                    return 255;
                else if (myAniInfoList[index].aniItem.AniType == TypeOfAni.fadeIn)        // fade-in animation
                {
                    // Ramps up from 0 and is clamped at 255 once the duration has passed.
                    int nRetValue = 255 * (nCurTime - myAniInfoList[index].startTime) / myAniInfoList[index].aniItem.Duration; ;
                    return System.Math.Min(255, nRetValue);
                }
                else
                    return 255;
            }
            else
            {
                if (myAniInfoList[0].aniItem.AniType == TypeOfAni.disappear || myAniInfoList[0].aniItem.AniType == TypeOfAni.fadeOut)
                    return 255;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Scales the colour's own alpha rather than replacing it and keeps its RGB values. With
        /// base alpha 200 and ratio 127: 200 * 127 / 255 = 99.
        /// </summary>
        protected Color ComputeCurColor(int nAlphaRatio, Color clrBase)
        {
            return Color.FromArgb(clrBase.A * nAlphaRatio / 255, clrBase);
        }

        /// <summary>
        /// Applies at most one effect, checked in this order: start fly, end fly, start zoom, end
        /// zoom. The note's rectangle in view pixels at lCurTime is the base for the offsets and
        /// the zoom centre.
        /// </summary>
        protected void ModifyTransform(Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight)
        {
            if (!m_bAnimation)
                return ;

            float fRatioX = ((float)(nWidth - nOffsetX * 2) / (float)nSrcWidth);
            float fRatioY = ((float)(nHeight - nOffsetY * 2) / (float)nSrcHeight);

            Area rcResized = new Area(0, 0, 0, 0);
            ResizeRect(GetObjPosition(lCurTime), ref rcResized, nOffsetX, nOffsetY, fRatioX, fRatioY); // resize rect according to the resize ratio
            if (m_StartAni == TypeOfNoteAni.Fly && m_nStartTime <= lCurTime && lCurTime < m_nStartTime + m_nStartAniDuration)
            {
                int nMoveX = 0, nMoveY = 0;
                // The translation starts at (-nMoveX, -nMoveY) at the start time and shrinks
                // linearly to zero. With duration 500, time 100 and nMoveY 400: -400 * 400 / 500 =
                // -320. An option outside 0 to 3 leaves both moves at 0, so the note does not
                // move.
                switch (m_nStartAniOption)
                {
                    case 0: // from bottom
                        nMoveY = rcResized.bottom;
                        break;
                    case 1: // from left
                        nMoveX = rcResized.left - nWidth;
                        break;
                    case 2: // from top
                        nMoveY = rcResized.top - nHeight;
                        break;
                    case 3: // from right
                        nMoveX = rcResized.right;
                        break;
                }
                g.TranslateTransform(-nMoveX * (m_nStartAniDuration + m_nStartTime - lCurTime) / m_nStartAniDuration, -nMoveY * (m_nStartAniDuration + m_nStartTime - lCurTime) / m_nStartAniDuration);
            }
            else if (m_EndAni == TypeOfNoteAni.Fly && m_nEndTime - m_nEndAniDuration <= lCurTime && lCurTime < m_nEndTime)
            {
                int nMoveX = 0, nMoveY = 0;
                // The translation is zero at end - duration and grows to the full (-nMoveX,
                // -nMoveY) at the end time. With end 1000, duration 500 and time 900, the factor
                // is 400 / 500.
                switch (m_nEndAniOption)
                {
                    case 0: // to bottom
                        nMoveY = rcResized.bottom;
                        break;
                    case 1: // to left
                        nMoveX = rcResized.left - nWidth;
                        break;
                    case 2: // to top
                        nMoveY = rcResized.top - nHeight;
                        break;
                    case 3: // to right
                        nMoveX = rcResized.right;
                        break;
                }
                g.TranslateTransform(-nMoveX * (lCurTime - (m_nEndTime - m_nEndAniDuration)) / m_nEndAniDuration, -nMoveY * (lCurTime - (m_nEndTime - m_nEndAniDuration)) / m_nEndAniDuration);
            }
            else if (m_StartAni == TypeOfNoteAni.Zoom && m_nStartTime <= lCurTime && lCurTime < m_nStartTime + m_nStartAniDuration)
            {
                // The scale grows from 0 to 1 over the start animation. An exact 0 is replaced by
                // 0.01 because a zero scale would make the matrix singular. GDI+ prepends each
                // call by default, so drawn points are first moved so the rect centre is at the
                // origin, then scaled, then moved back, which keeps the centre fixed.
                float fRatio = ((float)(lCurTime - m_nStartTime) / (float)m_nStartAniDuration);
                if (fRatio == 0)
                    fRatio = 0.01f;
                g.TranslateTransform((rcResized.left + rcResized.right) / 2, (rcResized.top + rcResized.bottom) / 2);
                g.ScaleTransform(fRatio, fRatio);
                g.TranslateTransform(-(rcResized.left + rcResized.right) / 2, -(rcResized.top + rcResized.bottom) / 2);
            }
            else if (m_EndAni == TypeOfNoteAni.Zoom && m_nEndTime - m_nEndAniDuration <= lCurTime && lCurTime < m_nEndTime)
            {
                // The scale shrinks from 1 at end - duration toward 0 at the end time, using the
                // same centre-fixed scaling as the zoom-in.
                float fRatio = ((float)(m_nEndTime - lCurTime) / (float)m_nEndAniDuration);
                if (fRatio == 0)
                    fRatio = 0.01f;
                g.TranslateTransform((rcResized.left + rcResized.right) / 2, (rcResized.top + rcResized.bottom) / 2);
                g.ScaleTransform(fRatio, fRatio);
                g.TranslateTransform(-(rcResized.left + rcResized.right) / 2, -(rcResized.top + rcResized.bottom) / 2);
            }
        }
	}
}
