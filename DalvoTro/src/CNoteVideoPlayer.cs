/*
 * A video note whose picture comes from a video grabber. When thumbnails are drawn it returns the
 * stored first-frame picture. Otherwise it paints the grabber's current frame into one bitmap
 * shared by all video notes. The size it reports as its source is the video's own size, not the
 * note's drawn size. Copies share the thumbnail and the grabber with the note they came from.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace DalvoTro.Notes
{
    class CNoteVideoPlayer : CNoteMultiPos
    {
        //m_nVideoWidth和m_nVideoHeight保存的是视频文件的真实大小，
        //而m_nWidth，m_nHeight是图片笔记的大小，在绘制时保证图片拉伸到这个大小
        public int m_nVideoWidth;
        public int m_nVideoHeight;
        /// <summary>
        /// Static, so one buffer serves every video note. A bitmap returned by GetSourceBitmap is
        /// overwritten by the next non-thumbnail call from any video note, and disposed if that
        /// note's video size differs.
        /// </summary>
        public static Bitmap m_bmpSrc;//用保存截取视频之后的图片
        public Bitmap m_bmpThumbnail;//视频笔记上创建时候，会创建一个视频的initial画面显示给用户，这个画面从ft1的metadata中截取
        public CVideoGrabber m_pVideoGrabber;  //视频截取类

        public CNoteVideoPlayer()
            : base(TypeOfNote.VideoPlayer)
        {
        }

        //创建视频笔记的时候，取的是带有两张图片的Initial View图片，实际进入到场景时，是截取到视频的那一帧

        public override Bitmap GetSourceBitmap()
        {
            //返回实施绘制时的图片资源（不带两边阴影），计算是按照此图片进行的
            Bitmap bmp = null;
            // Returns the thumbnail field as it is, null if it was never set.
            if (LayerWnd.m_DrawMode == NoteDrawMode.Draw_Thumbnail)
            {
                bmp = m_bmpThumbnail;
            }
            else
            {
                // The shared buffer is recreated whenever it is missing or its size differs from
                // this video's size. The old bitmap is disposed first.
                if (m_bmpSrc == null ||                                     //视频的大小，和图片的大小不一样，这里必须要重新创建图片
                    m_bmpSrc.Width != m_nVideoWidth ||
                    m_bmpSrc.Height != m_nVideoHeight)
                {
                    // Two notes of 1280x720 and 640x480 drawn in turn make this dispose the old
                    // buffer and build a new one on every call.
                    if (m_bmpSrc != null) m_bmpSrc.Dispose();
                    m_bmpSrc = new Bitmap(m_nVideoWidth, m_nVideoHeight, PixelFormat.Format24bppRgb);
                }

                using (Graphics g = Graphics.FromImage(m_bmpSrc))
                {
                    // ExportSample draws through a device context, so one is taken from the
                    // bitmap's Graphics. It must be released before the Graphics is disposed and
                    // the bitmap used.
                    IntPtr iHdc = g.GetHdc();   //拿到图片的HDC
                    m_pVideoGrabber.ExportSample(iHdc); //根据其他东西，截取视频中的信息，写入到图片中去 
                    g.ReleaseHdc(iHdc);
                }
                bmp = m_bmpSrc;
            }
            return bmp;
        }

        /// <summary>
        /// 通用克隆方法。子类要扩展可以重载
        /// 并调用父类的拷贝方法Copydata(noteSrc)
        /// </summary>
        /// <returns></returns>
        public override CNoteObject Duplicate()
        {
            CNoteVideoPlayer noteNew = new CNoteVideoPlayer();
            // A fresh note of this type passes CopyData's type check, so the video fields are
            // copied as well as the base ones.
            noteNew.CopyData(this, false);
            return noteNew;
        }

        /// <summary>
        /// 通用拷贝方法。子类要扩展可以重载
        /// </summary>
        /// <returns></returns>
        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);
            // Base fields are copied from any source. The video fields are copied only from
            // another video note; otherwise they keep their current values.
            if (noteSrc is CNoteVideoPlayer)
            {
                CNoteVideoPlayer aNoteSrc = (CNoteVideoPlayer)noteSrc;
                this.m_nVideoWidth = aNoteSrc.m_nVideoWidth;
                this.m_nVideoHeight = aNoteSrc.m_nVideoHeight;
                // References are shared, not copied, so both notes use one thumbnail and one
                // grabber.
                this.m_bmpThumbnail = aNoteSrc.m_bmpThumbnail;
                this.m_pVideoGrabber = aNoteSrc.m_pVideoGrabber;
            }
        }

        /// <summary>
        /// Gives the video's real size, the same size as the buffer GetSourceBitmap fills.
        /// </summary>
        public override void GetSourceSize(ref int nWidth, ref int nHeight)
        {
            nWidth = m_nVideoWidth;
            nHeight = m_nVideoHeight;
        }
    }
}
