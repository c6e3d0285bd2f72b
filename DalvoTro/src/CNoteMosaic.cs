/*
 * Draws a mosaic note by copying the pixels already under its scaled rectangle into a 24-bit
 * bitmap, averaging them over square blocks and painting the result back in place. The pixels come
 * from the target Graphics' device context. In thumbnail mode, when m_bmpThumbBK is set, they come
 * from that shared background selected into the context. Nothing is drawn when the current alpha
 * is 0 or the rectangle has no area.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/******************************************
 * 모자이크 그리기
 * 
 * *************************************/

namespace DalvoTro
{
    public class CNoteMosaic : CNoteObject
    {
        /// <summary>
        /// Shared by all mosaic notes; used as the pixel source only in thumbnail draw mode.
        /// </summary>
        public static Bitmap m_bmpThumbBK = null;

        // 픽셀 블럭의 한 줄 길이
        private int m_blockWidth = 8;

        public CNoteMosaic()
            : base(TypeOfNote.Mosaic)
        {
        }

        public override void DrawNoteRect(Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight)
        {
            int nAlpha = GetCurAlpha((int)lCurTime);
            if (nAlpha == 0)
                return;
            // Example: nWidth 1000, nOffsetX 100 and nSrcWidth 400 give a ratio of 800 / 400 =
            // 2.0.
            float fRatioX = (float)(nWidth - nOffsetX * 2) / (float)nSrcWidth;
            float fRatioY = (float)(nHeight - nOffsetY * 2) / (float)nSrcHeight;
            Area mosaicRect = new Area(0, 0, 0, 0);
            ResizeRect(m_rcRect, ref mosaicRect, nOffsetX, nOffsetY, fRatioX, fRatioY);
            int nCurWidth = mosaicRect.right - mosaicRect.left;
            int nCurHeight = mosaicRect.bottom - mosaicRect.top;
            if (nCurWidth * nCurHeight == 0)
                return;
            using (Bitmap bmpOrg = new Bitmap(nCurWidth, nCurHeight, PixelFormat.Format24bppRgb))
            {
                using (Graphics gOrg = Graphics.FromImage(bmpOrg))
                {
                    if ((LayerWnd.m_DrawMode == NoteDrawMode.Draw_Thumbnail) && (m_bmpThumbBK != null))
                    {
                        Matrix mat = g.Transform.Clone();
                        IntPtr hGBK = g.GetHdc(); ;
                        IntPtr hGOrg = gOrg.GetHdc();
                        // GetHbitmap creates a new GDI bitmap on each call, so after the copy the
                        // old object is selected back and this handle is deleted.
                        IntPtr hBmpThumbBK = m_bmpThumbBK.GetHbitmap();
                        IntPtr hOldObj = Win32API.SelectObject(hGBK, hBmpThumbBK);
                        Win32API.POINT pointOrg;
                        // Shifting the viewport origin by the transform's translation aligns
                        // mosaicRect with the transformed drawing; the opposite shift restores it.
                        Win32API.OffsetViewportOrgEx(hGBK, (int)(mat.OffsetX), (int)(mat.OffsetY), out pointOrg);
                        Win32API.BitBlt(hGOrg, 0, 0, nCurWidth, nCurHeight, hGBK, mosaicRect.left, mosaicRect.top, Win32API.SRCCOPY);
                        Win32API.OffsetViewportOrgEx(hGBK, -(int)(mat.OffsetX), -(int)(mat.OffsetY), out pointOrg);
                        Win32API.SelectObject(hGBK, hOldObj);
                        Win32API.DeleteObject(hBmpThumbBK);
                        // Both device contexts are released before g draws again.
                        gOrg.ReleaseHdc();
                        g.ReleaseHdc();
                    }
                    else
                    {
                        Matrix mat = g.Transform.Clone();
                        IntPtr hGBK = g.GetHdc();
                        IntPtr hGOrg = gOrg.GetHdc();
                        Win32API.POINT pointOrg;
                        Win32API.OffsetViewportOrgEx(hGBK, (int)(mat.OffsetX), (int)(mat.OffsetY), out pointOrg);

                        Win32API.BitBlt(hGOrg, 0, 0, nCurWidth, nCurHeight, hGBK, mosaicRect.left, mosaicRect.top, Win32API.SRCCOPY);

                        Win32API.OffsetViewportOrgEx(hGBK, -(int)(mat.OffsetX), -(int)(mat.OffsetY), out pointOrg);
                        gOrg.ReleaseHdc();
                        g.ReleaseHdc();
                    }
                    // 모자이크 효과준다.
                    BitmapData bitmapData = bmpOrg.LockBits(new Rectangle(0, 0, nCurWidth, nCurHeight), ImageLockMode.ReadWrite, bmpOrg.PixelFormat);
                    // Rows are addressed through Stride because it can include padding beyond
                    // width * 3.
                    int bytesPerPixel = Bitmap.GetPixelFormatSize(bmpOrg.PixelFormat) / 8;
                    int byteCount = bitmapData.Stride * bitmapData.Height;
                    byte[] pixels = new byte[byteCount];
                    IntPtr ptrFirstPixel = bitmapData.Scan0;
                    Marshal.Copy(ptrFirstPixel, pixels, 0, byteCount);
                    // The grid rounds up to keep partial edge blocks; for example, width 20 with
                    // 8-pixel blocks gives 3 columns, the last covering x 16 to 19.
                    int nBitmapBlockWidth = (int)Math.Ceiling((float)nCurWidth / m_blockWidth);
                    int nBitmapBlockHeight = (int)Math.Ceiling((float)nCurHeight / m_blockWidth);
                    int nTotalBlockCount = nBitmapBlockWidth * nBitmapBlockHeight;
                    int[] nTotalR = new int[nTotalBlockCount];
                    int[] nTotalG = new int[nTotalBlockCount];
                    int[] nTotalB = new int[nTotalBlockCount];
                    int[] nTotalCount = new int[nTotalBlockCount];
                    for (int y = 0; y < nCurHeight; y++)
                    {
                        for (int x = 0; x < nCurWidth; x++)
                        {
                            int currentLine = y * bitmapData.Stride;
                            int currentPixel = x * bytesPerPixel;
                            // This is a row-major block index; with 3 columns, x 17 and y 9 give 1
                            // * 3 + 2 = 5.
                            int nCurBlock = y / m_blockWidth * nBitmapBlockWidth + x / m_blockWidth;
                            // Each byte offset is summed and written back at the same offset, so
                            // the channel order in memory does not change the result.
                            nTotalR[nCurBlock] += pixels[currentLine + currentPixel];//r
                            nTotalG[nCurBlock] += pixels[currentLine + currentPixel + 1];//g
                            nTotalB[nCurBlock] += pixels[currentLine + currentPixel + 2];//b
                            nTotalCount[nCurBlock]++;
                        }
                    }
                    // With a positive block width every block starts inside the image, so each
                    // count is at least 1, and smaller edge blocks average over their real pixel
                    // count.
                    for (int i = 0; i < nTotalBlockCount; i++)
                    {
                        nTotalR[i] /= nTotalCount[i];
                        nTotalG[i] /= nTotalCount[i];
                        nTotalB[i] /= nTotalCount[i];
                    }

                    // Each average is at most 255, so it fits the byte cast.
                    for (int y = 0; y < nCurHeight; y++)
                    {
                        for (int x = 0; x < nCurWidth; x++)
                        {
                            int currentLine = y * bitmapData.Stride;
                            int currentPixel = x * bytesPerPixel;
                            int nCurBlock = y / m_blockWidth * nBitmapBlockWidth + x / m_blockWidth;
                            pixels[currentLine + currentPixel] = (byte)nTotalR[nCurBlock]; ;
                            pixels[currentLine + currentPixel + 1] = (byte)nTotalG[nCurBlock]; ;
                            pixels[currentLine + currentPixel + 2] = (byte)nTotalB[nCurBlock]; ;
                        }
                    }

                    // The edited bytes must be copied back before UnlockBits for the mosaic to
                    // reach bmpOrg.
                    Marshal.Copy(pixels, 0, ptrFirstPixel, byteCount);
                    bmpOrg.UnlockBits(bitmapData);
                    g.DrawImage(bmpOrg, new Rectangle(mosaicRect.left, mosaicRect.top, nCurWidth, nCurHeight));
                }
            }
        }
        #region [implement functions]
         
        public override CNoteObject Duplicate()
        {
            CNoteMosaic obj = new CNoteMosaic();
            obj.CopyData(this, false);
            return obj;
        }
        #endregion
        /// <summary>
        /// This is the edge length in pixels of each block, and larger values give a coarser
        /// mosaic. It is used as a divisor, so it must be positive.
        /// </summary>
        public int BlockWidth
        {
            set
            {
                m_blockWidth = value;
            }
            get
            {
                return m_blockWidth;
            }
        }
    }
}
