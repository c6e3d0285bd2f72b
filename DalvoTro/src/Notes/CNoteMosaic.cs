/*
 * Draws a pixelated (mosaic) overlay for a note. It reads back the pixels already drawn under the
 * note's scaled rectangle, or those of a shared thumbnail background in thumbnail mode. It
 * averages them over square blocks and paints the blocky result over the same area.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DalvoTro.Notes
{
    public class CNoteMosaic : CNoteObject
    {
        /// <summary>
        /// Shared by every mosaic note; only read when the draw mode is thumbnail.
        /// </summary>
        public static Bitmap m_bmpThumbBK = null;

        /// <summary>
        /// Block edge in source units; drawing scales it by the horizontal display factor.
        /// </summary>
        private int m_blockWidth = 8;
        /// <summary>
        /// Mosaic notes start and end with no animation effect.
        /// </summary>
        public CNoteMosaic()
            : base(TypeOfNote.Mosaic)
        {
            m_StartAni = TypeOfNoteAni.NoEffect;
            m_EndAni = TypeOfNoteAni.NoEffect;
        }
        public override void DrawNoteRect(Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, int nBasicAlpha)
        {
            // Skips all drawing when the time-dependent alpha, scaled by nBasicAlpha, is zero.
            int nAlpha = GetCurAlpha((int)lCurTime) * nBasicAlpha / 255;
            if (nAlpha == 0)
                return;

            // Display scale after removing the margin on both sides, e.g. (820 - 2*10) / 1600 =
            // 0.5.
            float fx = (float)(nWidth - nOffsetX * 2) / nSrcWidth;
            float fy = (float)(nHeight - nOffsetY * 2) / nSrcHeight;

            Area rcShow = new Area(0, 0, 0, 0);
            ResizeRect(m_rcRect, ref rcShow, nOffsetX, nOffsetY, fx, fy);
            
            int nShowWidth = rcShow.right - rcShow.left;
            int nShowHeight = rcShow.bottom - rcShow.top;
            // A zero width or height means nothing to draw; the Bitmap constructor would also
            // reject a zero size.
            if (nShowWidth * nShowHeight == 0)
                return;

            using (Bitmap tmpBmp = new Bitmap(nShowWidth, nShowHeight, PixelFormat.Format24bppRgb))
            using (Graphics tmpG = Graphics.FromImage(tmpBmp))
            {
                // Here the thumbnail bitmap is selected into the target DC, so the copy reads its
                // pixels rather than what is on screen.
                if (LayerWnd.m_DrawMode == NoteDrawMode.Draw_Thumbnail && m_bmpThumbBK != null)
                {
                    Win32API.POINT p;
                    System.Drawing.Drawing2D.Matrix m = g.Transform.Clone();
                    IntPtr hDC = g.GetHdc();
                    IntPtr hTmpDC = tmpG.GetHdc();
                    IntPtr hTmpBmp = m_bmpThumbBK.GetHbitmap();
                    IntPtr hOldTmpBmp = Win32API.SelectObject(hDC, hTmpBmp);
                    // Shifts the viewport by the graphics translation so rcShow's coordinates
                    // address the same device pixels; the next offset undoes it.
                    Win32API.OffsetViewportOrgEx(hDC, (int)m.OffsetX, (int)m.OffsetY, out p);
                    Win32API.BitBlt(hTmpDC, 0, 0, nShowWidth, nShowHeight, hDC, rcShow.left, rcShow.top, Win32API.SRCCOPY);
                    Win32API.OffsetViewportOrgEx(hDC, -(int)m.OffsetX, -(int)m.OffsetY, out p);
                    Win32API.SelectObject(hDC, hOldTmpBmp);
                    Win32API.DeleteObject(hTmpBmp);
                    // Both HDCs must be released before GDI+ can use either Graphics again.
                    tmpG.ReleaseHdc();
                    g.ReleaseHdc();
                }
                else
                {
                    Win32API.POINT p;
                    System.Drawing.Drawing2D.Matrix m = g.Transform.Clone();
                    IntPtr hDC = g.GetHdc();
                    IntPtr hTmpDC = tmpG.GetHdc();
                    Win32API.OffsetViewportOrgEx(hDC, (int)m.OffsetX, (int)m.OffsetY, out p);
                    Win32API.BitBlt(hTmpDC, 0, 0, nShowWidth, nShowHeight, hDC, rcShow.left, rcShow.top, Win32API.SRCCOPY);
                    Win32API.OffsetViewportOrgEx(hDC, -(int)m.OffsetX, -(int)m.OffsetY, out p);
                    tmpG.ReleaseHdc();
                    g.ReleaseHdc();
                }
                BitmapData tmpBD = tmpBmp.LockBits(new Rectangle(0, 0, nShowWidth, nShowHeight), ImageLockMode.ReadWrite, tmpBmp.PixelFormat);
                // Stride includes row padding, so offsets use Stride rather than width * 3.
                int nBmpNum = tmpBD.Stride * tmpBD.Height;
                byte[] pixelValues = new byte[nBmpNum];

                // コピー: ビットマップデータ -> 配列
                Marshal.Copy(tmpBD.Scan0, pixelValues, 0, nBmpNum);
                // Block size follows the zoom but never drops below 2, so a zero or negative
                // BlockWidth still works. For example, 8 * 0.5 gives 4.
                int blockSize = Math.Max(2, (int)Math.Round((double)(m_blockWidth * fx)));
                // Ceiling adds a partial block at the edge. With width 10 and block 4 there are 3
                // columns, the last only 2 pixels wide.
                int sizeWidthCount = (int)Math.Ceiling((double)nShowWidth / blockSize);
                int sizeHeightCount = (int)Math.Ceiling((double)nShowHeight / blockSize);
                int block_n = sizeWidthCount * sizeHeightCount;

                int[] r_sum = new int[block_n];
                int[] g_sum = new int[block_n];
                int[] b_sum = new int[block_n];
                int[] count = new int[block_n];

                // First pass sums each of the three bytes per pixel into its block.
                for (int y = 0; y < nShowHeight; y++)
                {
                    for (int x = 0; x < nShowWidth; x++)
                    {
                        int offsetH = y * tmpBD.Stride + x * 3;
                        int blockIndex = (y / blockSize) * sizeWidthCount + x / blockSize;
                        r_sum[blockIndex] += pixelValues[offsetH];
                        g_sum[blockIndex] += pixelValues[offsetH + 1];
                        b_sum[blockIndex] += pixelValues[offsetH + 2];
                        count[blockIndex]++;
                    }
                }

                // Every block holds at least one pixel because of the ceiling, so count is never
                // zero here.
                for (int i = 0; i < block_n; ++i)
                {
                    r_sum[i] /= count[i];
                    g_sum[i] /= count[i];
                    b_sum[i] /= count[i];
                }
                // Second pass writes each block's average back to all its pixels.
                for (int y = 0; y < nShowHeight; y++)
                {
                    for (int x = 0; x < nShowWidth; x++)
                    {
                        int offsetH = y * tmpBD.Stride + x * 3;
                        int blockIndex = (y / blockSize) * sizeWidthCount + x / blockSize;
                        pixelValues[offsetH] = (byte)r_sum[blockIndex];
                        pixelValues[offsetH + 1] = (byte)g_sum[blockIndex];
                        pixelValues[offsetH + 2] = (byte)b_sum[blockIndex];
                    }
                }

                // コピー: 配列 -> ビットマップデータ
                Marshal.Copy(pixelValues, 0, tmpBD.Scan0, nBmpNum);
                tmpBmp.UnlockBits(tmpBD);

                // Draws the mosaic at the same place the pixels were read from.
                g.DrawImage(tmpBmp, new Rectangle(rcShow.left, rcShow.top, nShowWidth, nShowHeight));
            }
        }
        public override CNoteObject Duplicate()
        {
            CNoteMosaic newNote = new CNoteMosaic();
            // Copies this note's data into the fresh instance.
            newNote.CopyData(this, false);
            return newNote;
        }
        public int BlockWidth
        {
            get { return m_blockWidth; }
            set { m_blockWidth = value; }
        }
    }
}
