/*
 * A note that shows one frame of a recording, optionally with that recording's cursor drawn over
 * it. A single shared player control paints the frame into a reused bitmap. GetSourceBitmap asks
 * the player to paint into that bitmap's device context. DrawNoteRect adds the cursor through
 * DrawCursor when the layer is not being moved or resized and is not drawn as a thumbnail.
 */
using System;
using System.Drawing;

namespace DalvoTro.Notes
{
    public class CNoteFsPlayer : CNoteMultiPos
    {
        /// <summary>
        /// Static, so every instance renders through the same player. Each call identifies the note
        /// by Global.GetTotalIndex(this).
        /// </summary>
        public static AxPLAYERLib.AxocxPlayer fsplayer;

        /// <summary>
        /// Frame buffer shared by all instances. It is reallocated whenever the requested source
        /// size differs from its current size. Callers receive this same object, so the next call
        /// overwrites it.
        /// </summary>
        public static Bitmap m_bmpSrc;
        public static Bitmap m_bmpFsObject;
        public Bitmap m_bmpThumbnail;

        public Boolean m_bShowCursor;
        public Boolean m_bHideOnlyFs;

        // the recording's frame size, which is this note's source size
        public int m_FsSrcWidth { get { return m_nSrcWidth; } set { m_nSrcWidth = value; } }
        public int m_FsSrcHeight { get { return m_nSrcHeight; } set { m_nSrcHeight = value; } }

        public CNoteFsPlayer(string strReferencePath = "")
            : base(strReferencePath, TypeOfNote.FsPlayer)
        {
            m_bShowCursor = true;
            m_bHideOnlyFs = false;
        }

        public override Bitmap GetSourceBitmap()
        {
            if (LayerWnd.m_DrawMode == NoteDrawMode.Draw_Thumbnail)
            {
                // Thumbnail drawing uses the stored thumbnail and never asks the player for a
                // frame.
                return m_bmpThumbnail;
            }

            if (m_bmpSrc == null || m_bmpSrc.Width != m_nSrcWidth || m_bmpSrc.Height != m_nSrcHeight)
                m_bmpSrc = new Bitmap(m_nSrcWidth, m_nSrcHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            using (Graphics g = Graphics.FromImage(m_bmpSrc))
            {
                IntPtr hdc = g.GetHdc();

                fsplayer.ExportNoteFrame(hdc, 0, Global.GetTotalIndex(this));

                g.ReleaseHdc(hdc);
            }

            return m_bmpSrc;
        }

        public override void DrawNoteRect(Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, int nBasicAlpha)
        {
            base.DrawNoteRect(g, lCurTime, nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight, nBasicAlpha);

            if (!LayerWnd.m_bResizingMode && !LayerWnd.m_bMovingMode && LayerWnd.m_DrawMode != NoteDrawMode.Draw_Thumbnail && !m_bMainRole)
            {
                DrawCursor(g, lCurTime, nOffsetX, nOffsetY, nWidth, nHeight, nSrcWidth, nSrcHeight);
            }
        }

        /// <summary>
        /// A device context taken from Graphics ignores the Graphics transform. The viewport origin
        /// is therefore shifted by the transform's translation before the player draws and shifted
        /// back afterwards. Any scaling or rotation in the transform is not applied to the cursor.
        /// </summary>
        public void DrawCursor(Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight)
        {
            System.Drawing.Drawing2D.Matrix orgMatrix = g.Transform.Clone();
            IntPtr hdc = g.GetHdc();
            Win32API.POINT orgPT;
            Win32API.OffsetViewportOrgEx(hdc, (int) orgMatrix.OffsetX, (int) orgMatrix.OffsetY, out orgPT);

            fsplayer.DrawNoteCursor(hdc, 0, Global.GetTotalIndex(this));

            Win32API.OffsetViewportOrgEx(hdc, -(int)orgMatrix.OffsetX, -(int)orgMatrix.OffsetY, out orgPT);
            g.ReleaseHdc();
        }

        public override CNoteObject Duplicate()
        {
            CNoteFsPlayer noteDulicate = new CNoteFsPlayer(this.m_strReferencePath);
            noteDulicate.CopyData(this);
            return noteDulicate;
        }

        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);
            
            // Only the two flags are copied here; the bitmaps are not.
            if (noteSrc is CNoteFsPlayer)
            {
                CNoteFsPlayer noteFsp = (CNoteFsPlayer)noteSrc;
                m_bShowCursor = noteFsp.m_bShowCursor;
                m_bHideOnlyFs = noteFsp.m_bHideOnlyFs;
            }
        }
    }
}
