/*
 * Keeps a timed media note whose place, visibility and 3D angle can change over time, and draws
 * its current frame. Reads go through GetKeyFrameIndex, which picks the last keyframe at or before
 * a time. Edits go through GetKeyFrameForEdit, which either changes the note's own starting values
 * or finds or inserts the keyframe for that time, keeping the list in time order. The trim methods
 * turn the keyframes and the source range into drag limits. DrawNoteRect combines position, status
 * and alpha with an optional chroma key and border.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace DalvoTro.Notes
{
    /// <summary>
    /// A video-like note with a position per time: m_rcRect and m_nStatus hold from the start,
    /// and each keyframe in m_listPosInfo (sorted by time) holds from its own time on. The source
    /// starts playing at m_nStartTime - m_nSrcHeadOffset on the timeline.
    /// </summary>
    public class CNoteMultiPos : CNoteObject
    {
        public string m_strReferencePath;
        public List<PositionInfo> m_listPosInfo;
        public PosStatus m_nStatus;
        public float m_f3DRotateDegree;
        public float m_fAudioVolume;
        public bool m_bMainRole;

        /// <summary>
        /// Distance in ms from the source's start to m_nStartTime; both trim bounds subtract it
        /// from m_nStartTime.
        /// </summary>
        public int m_nSrcHeadOffset;
        /// <summary>
        /// The source's begin and end; the range counts as known only when the end is greater than
        /// the begin, which is what GetTrimTailBoundPos checks.
        /// </summary>
        public int m_nSrcBeginPos;
        public int m_nSrcEndPos;
        /// <summary>
        /// GetSourceSize reports these as the note's source size.
        /// </summary>
        public int m_nSrcWidth;
        public int m_nSrcHeight;

        public int m_nBorderWidth;
        public Color m_clrBorderColor;
        public NotePenDashType m_BorderDashType;
        /// <summary>
        /// When non-empty, each frame is chroma-keyed with these entries before it is drawn.
        /// </summary>
        public FsApi.ChromaKeyInfo[] m_arrayChromaKeyInfo;
        public int m_nChromaKeyColorSpaceType;

        /// <summary>
        /// Reused output of the chroma key, replaced only when the frame size changes; CopyData
        /// does not copy it.
        /// </summary>
        private Bitmap m_bmpChromaKey;

        public CNoteMultiPos(TypeOfNote type)
            : this("", type)
        {
        }

        public CNoteMultiPos(string strReferencePath, TypeOfNote type)
            : base(type)
        {
            m_strReferencePath = strReferencePath;
            m_listPosInfo = new List<PositionInfo>();
            m_nStatus = PosStatus.Show;
            m_f3DRotateDegree = 0f;
            m_fAudioVolume = 1.0f;
            m_bMainRole = false;
            m_nBorderWidth = 0;
            m_clrBorderColor = Color.Black;
            m_BorderDashType = NotePenDashType.Solid;
            // Passed unchanged to FsApi.ChromaKey.
            m_nChromaKeyColorSpaceType = 1;
        }

        /// <summary>
        /// The frame to show now; null when there is none.
        /// </summary>
        public virtual Bitmap GetSourceBitmap()
        {
            // Here there is no frame, so DrawNoteRect draws only the border unless a derived class
            // returns one.
            return null;
        }

        public override void GetSourceSize(ref int nWidth, ref int nHeight)
        {
            nWidth = m_nSrcWidth;
            nHeight = m_nSrcHeight;
        }

        // index of the keyframe in force at nCurPos, -1 before the first one
        private int GetKeyFrameIndex(long nCurPos)
        {
            int nIndex = -1;
            for (int i = 0; i < m_listPosInfo.Count; i++)
            {
                // The loop keeps the last match rather than stopping at the first, so it relies on
                // the list being in time order. With keyframes at 1000 and 3000, a time of 500
                // gives -1, 2000 gives 0 and 3000 gives 1.
                if (m_listPosInfo[i].m_nTime <= nCurPos)
                    nIndex = i;
            }
            return nIndex;
        }

        public override Area GetObjPosition(long lCurTime)
        {
            int nIndex = GetKeyFrameIndex(lCurTime);
            // Before the first keyframe the note's own rectangle holds.
            return nIndex < 0 ? m_rcRect : m_listPosInfo[nIndex].m_rcRect;
        }

        public PosStatus GetStatus(int nCurPos)
        {
            int nIndex = GetKeyFrameIndex(nCurPos);
            return nIndex < 0 ? m_nStatus : m_listPosInfo[nIndex].m_nStatus;
        }

        /// <summary>
        /// The keyframe to change at nCurPos: null at or before the start (the note's own values
        /// are changed), the keyframe at exactly that time, or a new one that starts as a copy of
        /// what holds there.
        /// </summary>
        private PositionInfo GetKeyFrameForEdit(int nCurPos)
        {
            // At or before the note's start no keyframe is made, and the caller edits the starting
            // values instead.
            if (nCurPos <= m_nStartTime)
                return null;
            int nIndex = GetKeyFrameIndex(nCurPos);
            if (nIndex >= 0 && m_listPosInfo[nIndex].m_nTime == nCurPos)
                return m_listPosInfo[nIndex];

            // The new keyframe copies the values in force, so only the edited field changes. With
            // keyframes at 1000 and 3000, an edit at 2000 copies keyframe 0 and goes in at index
            // 1, which keeps the time order.
            PositionInfo posInfo = new PositionInfo();
            posInfo.m_nTime = nCurPos;
            posInfo.m_rcRect = GetObjPosition(nCurPos);
            posInfo.m_nStatus = GetStatus(nCurPos);
            posInfo.m_f3DRotateDegree = nIndex < 0 ? m_f3DRotateDegree : m_listPosInfo[nIndex].m_f3DRotateDegree;
            m_listPosInfo.Insert(nIndex + 1, posInfo);
            return posInfo;
        }

        public override void ModifyPosition(Area rcRect, int nCurPos)
        {
            // An edit after the start holds only until the next keyframe, whose own values take
            // over from its time.
            PositionInfo posInfo = GetKeyFrameForEdit(nCurPos);
            if (posInfo == null)
                m_rcRect = rcRect;
            else
                posInfo.m_rcRect = rcRect;
        }

        public void ModifyStatus(PosStatus status, int nCurPos)
        {
            // At or before the start, the note's initial status is changed, as in ModifyPosition.
            PositionInfo posInfo = GetKeyFrameForEdit(nCurPos);
            if (posInfo == null)
                m_nStatus = status;
            else
                posInfo.m_nStatus = status;
        }

        public void ModifyDegree(float fDegree, int nCurPos)
        {
            PositionInfo posInfo = GetKeyFrameForEdit(nCurPos);
            if (posInfo == null)
                m_f3DRotateDegree = fDegree;
            else
                posInfo.m_f3DRotateDegree = fDegree;
        }

        /// <summary>
        /// Removes the keyframe in force at nCurPos; before the first keyframe nothing changes.
        /// </summary>
        public void DeleteKeyFrame(int nCurPos)
        {
            // A time between keyframes removes the earlier one, so the keyframe before it, or the
            // note's own values, hold again.
            int nIndex = GetKeyFrameIndex(nCurPos);
            if (nIndex >= 0)
                m_listPosInfo.RemoveAt(nIndex);
        }

        /// <summary>
        /// Where the start may be dragged: not before the source's own start, and not past the
        /// first keyframe (or to within 100 ms of the end).
        /// </summary>
        public void GetTrimHeadBoundPos(ref int nMinPos, ref int nMaxPos)
        {
            // Example: a start of 5000 and a head offset of 2000 give a minimum of 3000, the point
            // where the source begins.
            nMinPos = m_nStartTime - m_nSrcHeadOffset;
            // With no keyframes and an end of 8000, the maximum is 7900.
            nMaxPos = m_listPosInfo.Count > 0 ? m_listPosInfo[0].m_nTime : m_nEndTime - 100;
        }

        /// <summary>
        /// Where the end may be dragged: not before the last keyframe (or within 100 ms of the
        /// start), and not past the source's end when its range is known.
        /// </summary>
        public void GetTrimTailBoundPos(ref int nMinPos, ref int nMaxPos)
        {
            nMinPos = m_listPosInfo.Count > 0 ? m_listPosInfo[m_listPosInfo.Count - 1].m_nTime : m_nStartTime + 100;
            // When the range is unknown, nMaxPos keeps the value the caller passed in. Example:
            // start 5000, head offset 2000 and a source from 0 to 10000 give a maximum of 13000.
            if (m_nSrcEndPos > m_nSrcBeginPos)
                nMaxPos = m_nStartTime - m_nSrcHeadOffset + m_nSrcEndPos - m_nSrcBeginPos;
        }

        public override void DrawNoteRect(Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, int nBasicAlpha)
        {
            // The note's own fade is scaled by the caller's alpha, both on a 0 to 255 scale: 128
            // with a basic alpha of 255 stays 128, and 255 with a basic alpha of 128 gives 128.
            int nAlpha = GetCurAlpha((int)lCurTime) * nBasicAlpha / 255;
            if (nAlpha == 0 || GetStatus((int)lCurTime) == PosStatus.Hide)
                return;

            // The ratios map source coordinates into the view area left after the offsets on both
            // sides. A width of 1000 with an offset of 100, over a source width of 1600, gives
            // 0.5.
            float fRatioX = (float)(nWidth - nOffsetX * 2) / (float)nSrcWidth;
            float fRatioY = (float)(nHeight - nOffsetY * 2) / (float)nSrcHeight;
            Area area = new Area(0, 0, 0, 0);
            ResizeRect(GetObjPosition(lCurTime), ref area, nOffsetX, nOffsetY, fRatioX, fRatioY);
            Rectangle dstRc = new Rectangle(area.left, area.top, area.right - area.left, area.bottom - area.top);
            // An empty rectangle stops drawing before a frame is fetched.
            if (dstRc.Width == 0 || dstRc.Height == 0)
                return;

            Bitmap bmpSrc = GetSourceBitmap();
            if (bmpSrc != null)
            {
                if (m_arrayChromaKeyInfo != null && m_arrayChromaKeyInfo.Length > 0)
                {
                    // The key is computed into a buffer that is kept while the frame size stays.
                    if (m_bmpChromaKey == null || m_bmpChromaKey.Width != bmpSrc.Width || m_bmpChromaKey.Height != bmpSrc.Height)
                    {
                        if (m_bmpChromaKey != null)
                            m_bmpChromaKey.Dispose();
                        m_bmpChromaKey = new Bitmap(bmpSrc.Width, bmpSrc.Height, PixelFormat.Format32bppArgb);
                    }
                    // Both bitmaps stay locked only for the FsApi.ChromaKey call, which reads the
                    // source rows through Scan0 and Stride and writes into the buffer's Scan0.
                    BitmapData bdSrc = bmpSrc.LockBits(new Rectangle(0, 0, bmpSrc.Width, bmpSrc.Height), ImageLockMode.ReadOnly, bmpSrc.PixelFormat);
                    BitmapData bdDst = m_bmpChromaKey.LockBits(new Rectangle(0, 0, bmpSrc.Width, bmpSrc.Height), ImageLockMode.ReadWrite, m_bmpChromaKey.PixelFormat);
                    // Any format other than 32-bit ARGB is passed as 24 bits per pixel.
                    int nBitCount = bmpSrc.PixelFormat == PixelFormat.Format32bppArgb ? 32 : 24;
                    FsApi.ChromaKey(bdSrc.Scan0, bmpSrc.Width, bmpSrc.Height, bdSrc.Stride, nBitCount, bdDst.Scan0,
                        m_arrayChromaKeyInfo, m_arrayChromaKeyInfo.Length, m_nChromaKeyColorSpaceType, IntPtr.Zero);
                    bmpSrc.UnlockBits(bdSrc);
                    m_bmpChromaKey.UnlockBits(bdDst);
                    // From here on, the keyed buffer is drawn in place of the frame.
                    bmpSrc = m_bmpChromaKey;
                }

                // Full alpha draws the frame directly. Otherwise the color matrix sets Matrix33 to
                // alpha / 255, which scales each pixel's alpha, so 128 draws at about half
                // opacity.
                if (nAlpha == 255)
                {
                    g.DrawImage(bmpSrc, dstRc);
                }
                else
                {
                    ImageAttributes imgAttribute = new ImageAttributes();
                    ColorMatrix colorMatrix = new ColorMatrix();
                    colorMatrix.Matrix33 = (float)nAlpha / 255;
                    imgAttribute.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                    g.DrawImage(bmpSrc, dstRc, 0, 0, bmpSrc.Width, bmpSrc.Height, GraphicsUnit.Pixel, imgAttribute);
                    imgAttribute.Dispose();
                }
            }

            // The border is drawn even when there is no frame. Its width is scaled by the
            // horizontal ratio only, and its color is passed through ComputeCurColor with nAlpha.
            if (m_nBorderWidth > 0)
            {
                Pen pen = GiveMeAPen(ComputeCurColor(nAlpha, m_clrBorderColor), m_nBorderWidth * fRatioX, m_BorderDashType);
                g.DrawRectangle(pen, dstRc);
                pen.Dispose();
            }
        }

        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            // The base copies the shared fields first. The rest is copied only from another
            // CNoteMultiPos, so any other source leaves these fields as they were.
            base.CopyData(noteSrc, bApplyAttribute);
            if (noteSrc is CNoteMultiPos)
            {
                CNoteMultiPos noteMultiPos = (CNoteMultiPos)noteSrc;
                m_strReferencePath = noteMultiPos.m_strReferencePath;
                m_nStatus = noteMultiPos.m_nStatus;
                m_f3DRotateDegree = noteMultiPos.m_f3DRotateDegree;
                m_fAudioVolume = noteMultiPos.m_fAudioVolume;
                m_bMainRole = noteMultiPos.m_bMainRole;
                m_nSrcHeadOffset = noteMultiPos.m_nSrcHeadOffset;
                m_nSrcBeginPos = noteMultiPos.m_nSrcBeginPos;
                m_nSrcEndPos = noteMultiPos.m_nSrcEndPos;
                m_nSrcWidth = noteMultiPos.m_nSrcWidth;
                m_nSrcHeight = noteMultiPos.m_nSrcHeight;
                m_nBorderWidth = noteMultiPos.m_nBorderWidth;
                m_clrBorderColor = noteMultiPos.m_clrBorderColor;
                m_BorderDashType = noteMultiPos.m_BorderDashType;
                // The array is cloned, so replacing an entry in one note leaves the other note's
                // entries alone.
                m_arrayChromaKeyInfo = noteMultiPos.m_arrayChromaKeyInfo == null ? null : (FsApi.ChromaKeyInfo[])noteMultiPos.m_arrayChromaKeyInfo.Clone();
                m_nChromaKeyColorSpaceType = noteMultiPos.m_nChromaKeyColorSpaceType;

                // Keyframes are copied, so moving one in the copy leaves the source as it was.
                m_listPosInfo = new List<PositionInfo>();
                foreach (PositionInfo posSrc in noteMultiPos.m_listPosInfo)
                {
                    PositionInfo posInfo = new PositionInfo();
                    posInfo.m_nTime = posSrc.m_nTime;
                    posInfo.m_rcRect = posSrc.m_rcRect;
                    posInfo.m_nStatus = posSrc.m_nStatus;
                    posInfo.m_f3DRotateDegree = posSrc.m_f3DRotateDegree;
                    posInfo.m_PrevEndAni = posSrc.m_PrevEndAni;
                    posInfo.m_StartAni = posSrc.m_StartAni;
                    posInfo.m_nPrevEndAniDuration = posSrc.m_nPrevEndAniDuration;
                    posInfo.m_nStartAniDuration = posSrc.m_nStartAniDuration;
                    posInfo.m_nPrevEndAniOption = posSrc.m_nPrevEndAniOption;
                    posInfo.m_nStartAniOption = posSrc.m_nStartAniOption;
                    posInfo.m_rcSavedCrop = posSrc.m_rcSavedCrop;
                    m_listPosInfo.Add(posInfo);
                }
            }
        }
    }
}
