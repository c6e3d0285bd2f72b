/*
 * Keeps a video player note whose source image is either its stored thumbnail (in thumbnail draw
 * mode) or a frame that the static player control paints into a static 24-bit bitmap. That bitmap
 * and the player are shared by every instance, and the bitmap is rebuilt only when the needed size
 * differs from its current size.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using AxPLAYERLib;

namespace DalvoTro.Notes
{
    public class CNoteVideoPlayer : CNoteMultiPos
    {
        public static Bitmap m_bmpSrc = null;

        public Bitmap m_bmpThumbnail;

        public static AxocxPlayer fsplayer;



        public CNoteVideoPlayer(string strReferencePath)
            : base(strReferencePath, TypeOfNote.VideoPlayer)
        {

        }


        public override Bitmap GetSourceBitmap()
        {
            Bitmap bmpTemp = null;

            if (LayerWnd.m_DrawMode == NoteDrawMode.Draw_Thumbnail)
            {
                bmpTemp = m_bmpThumbnail;
            }
            else
            {
                // Because the bitmap is shared, the next call on any instance paints over the
                // image returned here.
                if (m_bmpSrc == null || m_bmpSrc.Width != m_nSrcWidth || m_bmpSrc.Height != m_nSrcHeight)
                {
                    if (m_bmpSrc != null) m_bmpSrc.Dispose();
                    m_bmpSrc = new Bitmap(m_nSrcWidth, m_nSrcHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                }

                using (Graphics g = Graphics.FromImage(m_bmpSrc))
                {
                    // The player draws through the raw device context, which is released before
                    // the Graphics is disposed; GDI+ calls on g aren't allowed while the handle is
                    // held.
                    IntPtr hdc = g.GetHdc();
                    fsplayer.ExportNoteFrame(hdc, 0, Global.GetTotalIndex(this));
                    g.ReleaseHdc(hdc);
                }

                bmpTemp = m_bmpSrc;
            }
            return bmpTemp;
        }

        public override CNoteObject Duplicate()
        {
            // The copy is built with the same reference path before the remaining data is copied.
            CNoteVideoPlayer note = new CNoteVideoPlayer(m_strReferencePath);
            note.CopyData(this);

            return note;
        }
    }
}
