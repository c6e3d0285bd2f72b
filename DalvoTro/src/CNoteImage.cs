/*
 * Draws an image note scaled into a target area, fading it by a time-based alpha and optionally
 * outlining it with a border. On the first draw the bitmap is loaded from the reference directory
 * joined with the file path. Outside thumbnail mode it is first redrawn into a cache bitmap at
 * on-screen size with m_nAlpha applied. When chroma key entries exist, the bitmap is then passed
 * through FsApi.ChromaKey into a second cached bitmap before it is drawn. Hit testing reads the
 * border outline and then the alpha of the cache's pixels, so it depends on a prior non-thumbnail
 * draw having filled the cache.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DalvoTro
{
    public class CNoteImage : CNoteObject
    {
        public string m_strReferencePath;        // 不要改动，参考目录
        public string m_strFilePath;
        /// <summary>
        /// Stays null while the file is missing, in which case only the border is drawn.
        /// </summary>
        public Bitmap m_bmpSrc;                    // 原图像
        /// <summary>
        /// Static opacity from 0 to 255 that is baked into m_bmpCache; it is separate from the
        /// time-based alpha returned by GetCurAlpha.
        /// </summary>
        public int m_nAlpha;

        /// <summary>
        /// Given in source units and scaled by fRatioX when drawn; 0 turns off both the border and
        /// its hit test.
        /// </summary>
        public int m_nBorderWidth;
        public Color m_clrBorderColor;
        public NotePenDashType m_BorderDashType;

        /// <summary>
        /// When non-null and non-empty, every image draw passes the current bitmap through
        /// FsApi.ChromaKey.
        /// </summary>
        public FsApi.ChromaKeyInfo[] m_arrayChromaKeyInfo;  // 色度键
        public int m_nChromaKeyColorSpaceType;              // 色度键色彩空间类型

        /// <summary>
        /// Scaled copy at the drawn size with m_nAlpha applied; it is reused while both sides are
        /// within one pixel of the target and the alpha is unchanged.
        /// </summary>
        private Bitmap m_bmpCache;                     // 缓存
        private int m_nCacheAlpha;                               // 缓存时候的Alpha值

        /// <summary>
        /// Reallocated only when its size differs from the bitmap being keyed.
        /// </summary>
        private Bitmap m_bmpChromaKey;                // 缓存色彩转换后的结果

        public CNoteImage(string strReferencePath)
            : base(TypeOfNote.Image)
        {
            m_nAlpha = 255;
            m_strReferencePath = strReferencePath;      // 用m_strReferencePath + "\\" + m_strFilePath加载图片

            m_nBorderWidth = 0;
            m_clrBorderColor = Color.Black;
            m_BorderDashType = NotePenDashType.Solid;

            m_nChromaKeyColorSpaceType = 1;
        }

        public override void DrawNoteRect(Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight)
        {
            if (m_bmpSrc == null)
            {
                string sPath = m_strReferencePath + "\\" + m_strFilePath;
                if (File.Exists(sPath))
                {
                    m_bmpSrc = Global.LoadUnlockedBitmap(sPath);
                }
            }
            // An alpha of 0 skips everything, including the border.
            int nCurAlpha = GetCurAlpha((int)lCurTime);
            if (nCurAlpha == 0)
            {
                return;
            }


            // Scale from source space to the area inside the offsets, e.g. nWidth 820, nOffsetX
            // 10, nSrcWidth 400 gives (820 - 20) / 400 = 2.0.
            float fRatioX = (float)(nWidth - nOffsetX * 2) / (float)nSrcWidth;
            float fRatioY = (float)(nHeight - nOffsetY * 2) / (float)nSrcHeight;
            Area rcArea = new Area(0, 0, 0, 0);
            CNoteObject.ResizeRect(m_rcRect, ref rcArea, nOffsetX, nOffsetY, fRatioX, fRatioY);
            Rectangle rcRect = new Rectangle(rcArea.left, rcArea.top, rcArea.right - rcArea.left, rcArea.bottom - rcArea.top);
            // Returning here avoids creating a zero-sized Bitmap, which GDI+ rejects.
            if (rcRect.Width == 0 || rcRect.Height == 0)
            {
                return;
            }
            if (m_bmpSrc != null)
            {
                Bitmap bmpSrc = m_bmpSrc;
                // In thumbnail mode the full-size source is drawn directly, so the screen-sized
                // cache is not replaced by one at thumbnail size.
                if (LayerWnd.m_DrawMode != NoteDrawMode.Draw_Thumbnail)
                {
                    // E.g. a 300x200 cache serves a 301x199 target; rcRect is snapped to the cache
                    // size so that it is drawn 1:1 without resampling.
                    if (m_bmpCache != null && Math.Abs(m_bmpCache.Width - rcRect.Width) < 2 && Math.Abs(m_bmpCache.Height - rcRect.Height) < 2 && m_nAlpha == m_nCacheAlpha)
                    {
                        rcRect.Width = m_bmpCache.Width;
                        rcRect.Height = m_bmpCache.Height;
                        bmpSrc = m_bmpCache;
                    }
                    else
                    {
                        // 释放占用的内存
                        if (m_bmpCache != null)
                        {
                            m_bmpCache.Dispose();
                        }

                        m_bmpCache = new Bitmap(rcRect.Width, rcRect.Height, PixelFormat.Format32bppArgb);
                        using (Graphics gg = Graphics.FromImage(m_bmpCache))
                        {
                            ImageAttributes imageAttributes = new ImageAttributes();
                            ColorMatrix colorMatrix = new ColorMatrix();
                            // Matrix33 scales the alpha channel, e.g. m_nAlpha 128 gives about
                            // 0.502.
                            colorMatrix.Matrix33 = (float)m_nAlpha / 255.0f;
                            imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

                            gg.DrawImage(m_bmpSrc, new Rectangle(0, 0, m_bmpCache.Width, m_bmpCache.Height), 0, 0, m_bmpSrc.Width, m_bmpSrc.Height, GraphicsUnit.Pixel, imageAttributes);

                            m_nCacheAlpha = m_nAlpha;
                        }

                        bmpSrc = m_bmpCache;
                    }
                }

                if (m_arrayChromaKeyInfo != null && m_arrayChromaKeyInfo.Length > 0)
                {
                    if (m_bmpChromaKey == null || m_bmpChromaKey.Width != bmpSrc.Width || m_bmpChromaKey.Height != bmpSrc.Height)
                    {
                        if (m_bmpChromaKey != null)
                        {
                            m_bmpChromaKey.Dispose();
                        }
                        m_bmpChromaKey = new Bitmap(bmpSrc.Width, bmpSrc.Height, PixelFormat.Format32bppArgb);
                    }

                    // Any source format other than 32bppArgb is reported to the native call as
                    // 24-bit; only the source stride is passed, and the destination is always
                    // 32bppArgb with the same dimensions.
                    BitmapData srcData = bmpSrc.LockBits(new Rectangle(0, 0, bmpSrc.Width, bmpSrc.Height), ImageLockMode.ReadOnly, bmpSrc.PixelFormat);
                    BitmapData destData = m_bmpChromaKey.LockBits(new Rectangle(0, 0, m_bmpChromaKey.Width, m_bmpChromaKey.Height), ImageLockMode.ReadWrite, m_bmpChromaKey.PixelFormat);

                    int nSrcFormatBitCount = bmpSrc.PixelFormat == PixelFormat.Format32bppArgb ? 32 : 24;
                    int nSrcStride = srcData.Stride;
                    FsApi.ChromaKey(srcData.Scan0, bmpSrc.Width, bmpSrc.Height, nSrcStride, nSrcFormatBitCount, destData.Scan0, m_arrayChromaKeyInfo, m_arrayChromaKeyInfo.Length, m_nChromaKeyColorSpaceType, IntPtr.Zero);

                    // Both bitmaps must be unlocked before DrawImage can use them.
                    bmpSrc.UnlockBits(srcData);
                    m_bmpChromaKey.UnlockBits(destData);

                    bmpSrc = m_bmpChromaKey;
                }

                // At full alpha no ImageAttributes is needed; otherwise nCurAlpha multiplies on
                // top of any m_nAlpha already in the cache, e.g. 128 and 128 give about a quarter
                // of full opacity.
                if (nCurAlpha == 255)
                {
                    g.DrawImage(bmpSrc, rcRect, 0, 0, bmpSrc.Width, bmpSrc.Height, GraphicsUnit.Pixel);
                }
                else
                {
                    ImageAttributes imageAttributes = new ImageAttributes();
                    ColorMatrix colorMatrix = new ColorMatrix();
                    colorMatrix.Matrix33 = (float)nCurAlpha / 255.0f;
                    imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

                    g.DrawImage(bmpSrc, rcRect, 0, 0, bmpSrc.Width, bmpSrc.Height, GraphicsUnit.Pixel, imageAttributes);
                }
            }

            // 外框
            if (m_nBorderWidth > 0)
            {
                // The pen color comes from ComputeCurColor so that the border fades with the
                // image; the rectangle is the unsnapped rcArea.
                Pen pen = CNoteObject.GiveMeAPen(ComputeCurColor(nCurAlpha, m_clrBorderColor), (float)m_nBorderWidth * fRatioX, m_BorderDashType);
                Rectangle rect = new Rectangle(rcArea.left, rcArea.top, rcArea.right - rcArea.left, rcArea.bottom - rcArea.top);
                g.DrawRectangle(pen, rect);

                pen.Dispose();
            }
        }

        /// <summary>
        /// Hit test at the object's position for nCurPos: a hit on the border outline counts first,
        /// then an opaque pixel of the cached bitmap.
        /// </summary>
        protected override bool PtInObject(Point pt, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY, int nCurPos)
        {
            Area rcArea = new Area(0, 0, 0, 0);
            CNoteObject.ResizeRect(GetObjPosition(nCurPos), ref rcArea, nOffsetX, nOffsetY, fRatioX, fRatioY);

            if (m_nBorderWidth > 0)
            {
                Rectangle rect = new Rectangle(rcArea.left, rcArea.top, rcArea.right - rcArea.left, rcArea.bottom - rcArea.top);
                if (rect.Width > 0 && rect.Height > 0)
                {
                    System.Drawing.Drawing2D.GraphicsPath graphicPath = new System.Drawing.Drawing2D.GraphicsPath();
                    graphicPath.AddRectangle(rect);
                    // The extra 4 widens the clickable band by about 2 pixels on each side of the
                    // border.
                    Pen pen = new Pen(new SolidBrush(Color.Black), (float)m_nBorderWidth * fRatioX + 4.0f);
                    if (graphicPath.IsOutlineVisible(pt, pen))
                    {
                        return true;
                    }
                }
            }

            // With no cache yet, the hit test falls back to the base class.
            if (m_bmpCache == null)
            {
                return base.PtInObject(pt, nOffsetX, nOffsetY, fRatioX, fRatioY, nCurPos);
            }
            else
            {
                // Offsets into the cache, whose size matches the drawn rectangle to within a
                // pixel.
                int xxx = pt.X - rcArea.left;
                int yyy = pt.Y - rcArea.top;
                if (xxx < 0 || yyy < 0 || xxx >= m_bmpCache.Width || yyy >= m_bmpCache.Height)
                {
                    return false;
                }

                Color col = m_bmpCache.GetPixel(xxx, yyy);
                // Fully transparent pixels do not count as hits; with m_nAlpha 0 every cached
                // pixel has A = 0.
                return col.A != 0;
            }
        }

        /// <summary>
        /// The copy gets no bitmaps and loads its own on its first draw.
        /// </summary>
        public override CNoteObject Duplicate()
        {
            CNoteImage note = new CNoteImage(this.m_strReferencePath);
            note.CopyData(this, false);
            return note;
        }

        /// <summary>
        /// A source that is not a CNoteImage copies only the base fields; the chroma key settings
        /// are not copied here.
        /// </summary>
        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);

            if (noteSrc is CNoteImage)
            {
                CNoteImage src = (CNoteImage)noteSrc;

                m_strFilePath = src.m_strFilePath;
                m_nAlpha = src.m_nAlpha;
                this.m_strReferencePath = src.m_strReferencePath;

                m_nBorderWidth = src.m_nBorderWidth;
                m_clrBorderColor = src.m_clrBorderColor;
                m_BorderDashType = src.m_BorderDashType;
            }
        }

        /// <summary>
        /// Pixel size of the loaded source bitmap.
        /// </summary>
        public override void GetSourceSize(ref int nWidth, ref int nHeight)
        {
            nWidth = m_bmpSrc.Width;
            nHeight = m_bmpSrc.Height;
        }
    }
}
