/*
 * Shows a video slide inside a layer window and draws it over a letterboxed preview area. A frame
 * grabber opened on a file supplies the duration, size, position and frames. Painting draws, in
 * order, the shadow, the theme background, the current video frame, the notes active at the
 * current time, and then selection outlines. SetVideoName must run before playback, seek, paint or
 * default-position calls, because they all use the grabber it creates. If a video-player note
 * exists, SetVideoName hands it the grabber, and the window then stops drawing the frame itself.
 * Position changes noticed while painting are reported through OnCurPosChange.
 */
#region --Using
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.VisualStyles;
#endregion

namespace DalvoTro
{
    class VideoPlayerWnd : LayerWnd
    {
        private System.ComponentModel.IContainer components = null;

        Bitmap m_bmpVideo;
        CVideoGrabber m_pVideoGrabber;

        /// <summary>
        /// Set by Play and cleared by Pause. While true, notes draw with animation on, grid notes
        /// are skipped and selection outlines are not drawn.
        /// </summary>
        bool m_bPlaying;
        /// <summary>
        /// True once a CNoteVideoPlayer has been given the grabber; while true, HandlePaint skips
        /// drawing the frame itself.
        /// </summary>
        bool m_bHasVideoObject;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        /// <summary>
        /// Raised from HandlePaint when the grabber position differs from the last painted
        /// m_nCurPos, and only while the window draws the frame itself.
        /// </summary>
        public event EventHandler OnCurPosChange;


        public VideoPlayerWnd()
            :base()
        {
            InitializeComponent();

            m_strImgReferencePath = "\\video\\video";

            m_handleSlideType = TypeOfSlide.video;
            m_bHasVideoObject = false;
        }

        public void SetVideoName(string strFileName)
        {
            // Disposes any previous grabber and bitmap so that reopening a file replaces them.
            ReleaseVideoGrabber();
            m_pVideoGrabber = new CVideoGrabber(strFileName, Handle);

            m_nCurPos = 0;

            // The duration lands in m_nStopPos, which GetDuration returns and ExecuteObjectItem
            // uses as a new note's end time.
            m_pVideoGrabber.GetDuration(ref m_nStopPos);

            int nWidth = 0;
            int nHeight = 0;

            m_pVideoGrabber.GetSize(ref nWidth, ref nHeight);
            // The bitmap has the video's native frame size; HandlePaint renders each frame into
            // it.
            m_bmpVideo = new Bitmap(nWidth, nHeight);

            // The preview rectangle follows the slide canvas aspect ratio, not the video's.
            UpdatePreviewRect(Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);

            // Only the first video-player note in m_listNote is linked; with none, the flag stays
            // false and the window draws frames itself.
            m_bHasVideoObject = false;
            foreach (CNoteObject obj in m_listNote)
            {
                if (obj is CNoteVideoPlayer)
                {
                    CNoteVideoPlayer notePlayer = (CNoteVideoPlayer)obj;
                    InitialVideoPlayerObj(notePlayer);
                    break;
                }
            }
        }

        /// <summary>
        /// Needs m_bmpVideo and m_pVideoGrabber already set by SetVideoName; the note receives the
        /// window's own grabber reference.
        /// </summary>
        void InitialVideoPlayerObj(CNoteVideoPlayer notePlayer)
        {
            notePlayer.m_nVideoWidth = m_bmpVideo.Width;
            notePlayer.m_nVideoHeight = m_bmpVideo.Height;
            notePlayer.m_pVideoGrabber = m_pVideoGrabber;
            m_bHasVideoObject = true;
        }

        public void ReleaseVideoGrabber()
        {
            if (m_pVideoGrabber != null)
            {
                m_pVideoGrabber.Dispose();
                m_pVideoGrabber = null;
            }
            if (m_bmpVideo != null)
            {
                m_bmpVideo.Dispose();
                m_bmpVideo = null;
            }
        }

        public int GetDuration()
        {
            return m_nStopPos;
        }

        public override void SetCurPos(int nCurPos, int nStartPos, int nStopPos)
        {
            base.SetCurPos(nCurPos, nStartPos, nStopPos);
            // The base class stores the positions first, then the grabber seeks; a grabber must
            // already exist.
            m_pVideoGrabber.SeekPos(nCurPos);
        }

        public int GetVideoPos()
        {
            // Refreshes m_nCurPos from the grabber so later paints and note filtering use the real
            // playback position.
            m_nCurPos = m_pVideoGrabber.GetCurPos();
            return m_nCurPos;
        }

        public void Play()
        {
            m_bPlaying = true;
            m_pVideoGrabber.Play();
        }

        public void Pause()
        {
            m_bPlaying = false;
            m_pVideoGrabber.Pause();
        }

        public void UpdatePreviewRect(int nSrcWidth, int nSrcHeight)
        {
            // Leaves 20 pixels of padding on every side of the client area.
            Rectangle rectPrev = CalcPreviewRect(ClientRectangle, 20, nSrcWidth, nSrcHeight);

            SetSizeInfo(rectPrev.Left, rectPrev.Top, rectPrev.Width, rectPrev.Height, nSrcWidth, nSrcHeight);
        }

        /// <summary>
        /// Fits the source aspect ratio into the padded stage and centers it. For example, with an
        /// 800x600 client the padded area is (20,20,760,560) at ratio 1.357, and a 1920x1080 source
        /// has ratio 1.778. The destination is narrower, so the width is 760 and the height is
        /// 760*1080/1920 = 427. The y offset is (560-427)/2 = 66, giving (20,86,760,427).
        /// </summary>
        Rectangle CalcPreviewRect(Rectangle stageRect, int slideDisplayPadding, int nSrcWidth, int nSrcHeight)
        {
            float fScreenWHRatio = (float)nSrcWidth / (float)nSrcHeight;
            Rectangle destRc = stageRect;
            destRc.Inflate(0 - slideDisplayPadding, 0 - slideDisplayPadding);
            float fDestWHRatio = (float)destRc.Width / (float)destRc.Height;

            int nNewWidth;
            int nNewHeight;
            // If the destination is relatively wider (or equal), height is the limit; otherwise
            // width is.
            if (fDestWHRatio >= fScreenWHRatio)
            {
                nNewHeight = destRc.Height;
                nNewWidth = nNewHeight * nSrcWidth / nSrcHeight;
            }
            else
            {
                nNewWidth = destRc.Width;
                nNewHeight = nNewWidth * nSrcHeight / nSrcWidth;
            }

            // The offset uses the padded size before it is replaced by the fitted size, which
            // centers the fitted rectangle.
            destRc.Offset((destRc.Width - nNewWidth) / 2, (destRc.Height - nNewHeight) / 2);

            destRc.Width = nNewWidth;
            destRc.Height = nNewHeight;

            return destRc;
        }

        protected override void HandlePaint(object sender, PaintEventArgs e)
        {
            //draw shadow
            Rectangle shadowDestRect = new Rectangle(m_ptPreview.X - 6, m_ptPreview.Y - 6,
                                                     m_sizePreview.Width + 6 + 14, m_sizePreview.Height + 6 + 14);
            // Nine-grid shadow extends 6 pixels left and top and 14 pixels right and bottom beyond
            // the preview.
            Global.DrawNineGrid(e.Graphics, shadowDestRect, m_bmpShadow, 6, 6, 14, 14);

            // Everything until the matching negative translate draws in preview-local coordinates.
            e.Graphics.TranslateTransform(m_ptPreview.X, m_ptPreview.Y);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            //Draw BK
            if (m_listThemeBK != null)
            {
                foreach (CNoteObject obj in m_listThemeBK)
                {
                    // Half-open time test: a note shows from its start time up to, but not
                    // including, its end time.
                    if (obj.m_nStartTime <= m_nCurPos && m_nCurPos < obj.m_nEndTime)
                    {
                        obj.DrawNote(e.Graphics, 0, 0, m_sizePreview.Width, m_sizePreview.Height,
                                     m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);
                    }
                }
            }

            //Draw Video
            if (!m_bHasVideoObject && m_bmpVideo != null)
            {
                // The event fires only when the grabber position moved since the last paint.
                int nCurrentPos = m_pVideoGrabber.GetCurPos();
                if (m_nCurPos != nCurrentPos && OnCurPosChange != null)
                {
                    OnCurPosChange(this, new EventArgs());
                }
                m_nCurPos = nCurrentPos;

                using (System.Drawing.Graphics ga = Graphics.FromImage(m_bmpVideo))
                {
                    // ExportSample renders the current frame through the bitmap's device context,
                    // which must be released before the Graphics is disposed.
                    IntPtr hdc = ga.GetHdc();
                    m_pVideoGrabber.ExportSample(hdc);
                    ga.ReleaseHdc(hdc);
                }

                // The default area is in slide-canvas units and is scaled by preview-to-canvas
                // ratios, e.g. 760/1920 ≈ 0.396 horizontally.
                Area area = GetDefaultVideoPos();
                float fRatioH = (float)m_sizePreview.Width / (float)Global.nSlideCanvasWidth;
                float fRatioV = (float)m_sizePreview.Height / (float)Global.nSlideCanvasHeight;

                Area outArea = new Area(0, 0, 0, 0);
                CNoteObject.ResizeRect(area, ref outArea, 0, 0, fRatioH, fRatioV);
                Rectangle destRect = new Rectangle(outArea.left, outArea.top,
                                                    outArea.right - outArea.left, outArea.bottom - outArea.top);
                e.Graphics.DrawImage(m_bmpVideo, destRect, 0, 0, m_bmpVideo.Width, m_bmpVideo.Height, GraphicsUnit.Pixel);
            }

            //Draw Note
            if (m_listNote != null)
            {
                // The animation flag is static on CNoteObject, so it is set only around this loop
                // while playing and cleared afterwards.
                if (m_bPlaying) CNoteObject.m_bAnimation = true;

                foreach (CNoteObject obj in m_listNote)
                {
                    if (m_bPlaying && obj is CNoteGrid) continue;

                    if (obj.m_nStartTime <= m_nCurPos && m_nCurPos < obj.m_nEndTime)
                    {
                        // While snapping, the edited note is skipped in its own slot and drawn
                        // just before the snap grid instead, so it sits under the grid.
                        if (m_curSnapGrid == null || obj != m_curEditNote)
                        {
                            if (m_curSnapGrid != null && obj == m_curSnapGrid)
                            {
                                m_curEditNote.DrawNote(e.Graphics, 0, 0, m_sizePreview.Width, m_sizePreview.Height, m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);
                            }
                            obj.DrawNote(e.Graphics, 0, 0, m_sizePreview.Width, m_sizePreview.Height, m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);
                        }
                    }
                }

                if (m_bPlaying) CNoteObject.m_bAnimation = false;

                // Outlines are drawn in a second pass so they appear above all notes.
                if (!m_bPlaying)
                {
                    foreach (CNoteObject obj in m_listNote)
                    {
                        if (obj.m_nStartTime <= m_nCurPos && m_nCurPos < obj.m_nEndTime)
                        {
                            obj.DrawNoteSelectOutline(e.Graphics, 0, 0, m_sizePreview.Width, m_sizePreview.Height,
                                                      m_sizeSrc.Width, m_sizeSrc.Height, m_nCurPos);
                        }
                    }
                }

            }

            e.Graphics.TranslateTransform(-m_ptPreview.X, -m_ptPreview.Y);

            //Edit operation
            if (m_EditMode == LayerWndEditMode.Edit_DragSel)
            {
                Rectangle dragSelRc = new Rectangle();
                // Min and Abs handle a drag in any direction; the +1 makes a zero-length drag
                // still cover one pixel.
                dragSelRc.X = Math.Min(m_nDragSelEndX, m_nDragSelBeginX);
                dragSelRc.Y = Math.Min(m_nDragSelEndY, m_nDragSelBeginY);
                dragSelRc.Width = Math.Abs(m_nDragSelEndX - m_nDragSelBeginX) + 1;
                dragSelRc.Height = Math.Abs(m_nDragSelEndY - m_nDragSelBeginY) + 1;
                SolidBrush skin_fillbrush = new SolidBrush(Color.FromArgb(66, 50, 155, 255));
                e.Graphics.FillRectangle(skin_fillbrush, dragSelRc);
                Pen skin_selrectFrmpen = new Pen(Color.FromArgb(128, 50, 155, 255), 2);
                e.Graphics.DrawRectangle(skin_selrectFrmpen, dragSelRc);

                skin_fillbrush.Dispose();
            }
        }

        protected override void ExecuteResetVideoPosition()
        {
            base.ExecuteResetVideoPosition();

            // Only a video-player note is moved back to the default video area.
            if (!(m_curEditNote is CNoteVideoPlayer)) return;

            m_curEditNote.m_rcRect = GetDefaultVideoPos();
        }

        /// <summary>
        /// Fits the video's native size into the full canvas through Global.CalcFsObjRulePos and
        /// converts the result to an edge-based Area.
        /// </summary>
        Area GetDefaultVideoPos()
        {
            Rectangle rcSlide = new Rectangle(0, 0, Global.nSlideCanvasWidth, Global.nSlideCanvasHeight);

            int nVideoWidth = 0;
            int nVideoHeight = 0;
            m_pVideoGrabber.GetSize(ref nVideoWidth, ref nVideoHeight);

            rcSlide = Global.CalcFsObjRulePos(rcSlide, nVideoWidth, nVideoHeight);
            return new Area(rcSlide.Left, rcSlide.Top, rcSlide.Right, rcSlide.Bottom);
        }

        protected override void ExecuteObjectItem()
        {
            CNoteVideoPlayer notePlayer = new CNoteVideoPlayer();

            // Index 0 makes the player draw first, beneath every other note.
            m_listNote.Insert(0, notePlayer);

            m_curEditNote = notePlayer;
            m_curEditNote.m_bSelected = true;

            // The new player spans the whole timeline, from m_nStartPos to m_nStopPos.
            m_curEditNote.m_nStartTime = m_nStartPos;
            m_curEditNote.m_nEndTime = m_nStopPos;

            m_curEditNote.m_rcRect = GetDefaultVideoPos();

            // Linking sets m_bHasVideoObject, so HandlePaint stops drawing the frame itself.
            InitialVideoPlayerObj(notePlayer);
        }
    }
}
