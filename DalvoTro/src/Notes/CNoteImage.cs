/*
 * Draws an image note loaded from a file under a reference folder and lets the user crop it
 * interactively. DrawNoteRect loads the bitmap on first use and builds a resized, cropped,
 * alpha-applied cache. It can pass that cache through FsApi.ChromaKey, then composes it with a
 * border and shadow in an off-screen bitmap before drawing it to the target. A crop runs
 * InitialCrop, then CropAreaAdjust while the user drags m_rcRect inside a rectangle standing for
 * the whole image, then EndCrop, which turns m_rcRect back into source-pixel coordinates kept in
 * m_rcSavedCrop. PtInObject hit-tests against the border and the cached pixels.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Newtonsoft.Json;

namespace DalvoTro.Notes
{
    public class CNoteImage : CNoteObject, ICroppable
    {
        public string m_strReferencePath;
        /// <summary>
        /// Joined to m_strReferencePath with a backslash when the bitmap is loaded.
        /// </summary>
        public string m_strFilePath;
        public Bitmap m_bmpSrc;
        public int m_nAlpha;
        public int m_nBorderWidth;
        public Color m_clrBorderColor;
        public NotePenDashType m_BorderDashType;
        public FsApi.ChromaKeyInfo[] m_arrayChromaKeyInfo;
        public int m_nChromaKeyColorSpaceType;

        // crop 
        private RectangleF m_rcSavedCrop;
        /// <summary>
        /// Object rectangle at the start of a crop drag; CropAreaAdjust offsets it by the drag
        /// distance. InitialCrop resets it to empty.
        /// </summary>
        public Rectangle m_rcOldCropArea
        {
            get; set;
        }
        /// <summary>
        /// Source-pixel crop used to build the draw cache; DrawNoteRect resets it from the saved
        /// crop on every call.
        /// </summary>
        public RectangleF m_rcCrop
        {
            get; private set;
        }
        /// <summary>
        /// Where the whole source image would lie, in object coordinates, while a crop is in
        /// progress; it bounds every crop drag and maps m_rcRect back to source pixels.
        /// </summary>
        private Rectangle m_rcCropBackGround;
        private ColorMatrix m_colorMatrix;
        private ImageAttributes m_grascalingAttributes;
        /// <summary>
        /// Full image and its gray copy at background size, drawn in place of the note while it is
        /// selected in crop mode.
        /// </summary>
        private Bitmap m_bmpCacheForCrop;
        private Bitmap m_bmpGrayScaleCacheForCrop;

        // drawing
        private Bitmap m_bmpCache;
        /// <summary>
        /// Together with m_rcCacheCrop and the cache's size, this identifies what m_bmpCache holds,
        /// so DrawNoteRect can tell when it must rebuild it.
        /// </summary>
        private int m_nCacheAlpha;
        private Bitmap m_bmpChromaKey;
        private RectangleF m_rcCacheCrop;

        /// <summary>
        /// Starts fully opaque with no border and a saved crop of (0,0,-1,-1). DrawNoteRect
        /// replaces that marker with the full image bounds once the bitmap first loads.
        /// </summary>
        public CNoteImage(string strReferencePath) : base(TypeOfNote.Image)
        {
            m_nAlpha = 255;
            m_strReferencePath = strReferencePath;
            m_nBorderWidth = 0;
            m_clrBorderColor = Color.Black;
            m_BorderDashType = NotePenDashType.Solid;
            m_nChromaKeyColorSpaceType = 1;

            // for Crop
            m_rcSavedCrop = new RectangleF(0, 0, -1, -1);
        }

        public override void DrawNoteRect(Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight, int nBasicAlpha)
        {
            // Bitmap is needed
            if(m_bmpSrc == null)
            {
                // The bitmap is loaded lazily here and again after ClearCache disposes it; if the
                // file is missing, m_bmpSrc stays null and only the early-exit checks run.
                string strFilePath = m_strReferencePath + "\\" + m_strFilePath;
             
                if (System.IO.File.Exists(strFilePath) == true)
                {
                    m_bmpSrc = Global.LoadUnlockedBitmap(strFilePath);
                }

                // Only an unset crop is replaced, so a crop copied from another note or restored
                // earlier is kept.
                if(m_bmpSrc != null && m_rcSavedCrop == new RectangleF(0,0,-1,-1))
                {
                    SetSavedCrop(0, 0, m_bmpSrc.Width, m_bmpSrc.Height);
                }
            }

            // Rebuilding the cache below always uses the saved crop, not a crop still being
            // dragged.
            Set_rcCrop(GetSavedCrop(lCurTime));

            int nAlpha = GetCurAlpha((int)lCurTime);
            // Scales the time-based alpha by the caller's base alpha with integer division: 200 *
            // 128 / 255 = 100.
            nAlpha = nAlpha * nBasicAlpha / 255;

            if (nAlpha == 0)
                return;

            // 현재 해상도와 원래의 비율
            float fRatioX = (float)(nWidth - nOffsetX * 2) / (float)nSrcWidth;
            float fRatioY = (float)(nHeight - nOffsetY * 2) / (float)nSrcHeight;

            Area area = new Area(0, 0, 0, 0);
            CNoteObject.ResizeRect(m_rcRect, ref area, nOffsetX, nOffsetY, fRatioX, fRatioY);

            // Calculate m_rcCropBackGround Position for Move 
            Area cropArea = new Area(0, 0, 0, 0);

            // The crop background is only needed when this note is the selected one in crop mode.
            if (LayerWnd.m_DrawMode == NoteDrawMode.Draw_CropImage && m_bSelected)
            {
                CNoteObject.ResizeRect(m_rcCropBackGround, ref cropArea, nOffsetX, nOffsetY, fRatioX, fRatioY);
            }

            Rectangle dstRc = new Rectangle(area.left, area.top, area.right - area.left, area.bottom - area.top);
            // A collapsed rectangle would make a zero-sized Bitmap below, so drawing stops here.
            if (dstRc.Width == 0 || dstRc.Height == 0)
                return;

            if (m_bmpSrc != null)
            {
                Bitmap bmpSrc = m_bmpSrc;
                Bitmap bmpDst;

                // Thumbnails skip the cache and keep the full source bitmap; later steps crop it
                // with m_rcSavedCrop.
                if (LayerWnd.m_DrawMode != NoteDrawMode.Draw_Thumbnail)
                {
                    // Reused when within one pixel of the target size and built with the same
                    // alpha and crop. A 300x200 cache serves a 301x200 target, and the target
                    // snaps to 300 so the pixels map 1:1.
                    if (m_bmpCache != null && Math.Abs(m_bmpCache.Width - dstRc.Width) < 2 && Math.Abs(m_bmpCache.Height - dstRc.Height) < 2
                        && m_nAlpha == m_nCacheAlpha && m_rcCrop == m_rcCacheCrop)
                    {
                        // 캐쉬가 있을 경우, 캐쉬를 리턴 한다.
                        dstRc.Width = m_bmpCache.Width;
                        dstRc.Height = m_bmpCache.Height;
                        bmpSrc = m_bmpCache; // 기존에 있던 캐쉬를 그대로 쓰기!
                    }
                    else
                    {
                        // 알파값에 대한 식이 적용된 이미지를 리턴
                        if (m_bmpCache != null)
                        {
                            m_bmpCache.Dispose();
                            m_bmpCache = null;
                        }

                        // The cache is built at the target size, so later draws need no scaling.
                        // Only m_nAlpha is baked in; the time-varying alpha is applied later.
                        m_bmpCache = new Bitmap(dstRc.Width, dstRc.Height, PixelFormat.Format32bppArgb);
                        using (Graphics graphics = Graphics.FromImage(m_bmpCache))
                        {
                            ImageAttributes grascalingAttributes = new ImageAttributes();
                            ColorMatrix colorMatrix = new ColorMatrix();
                            // Matrix33 scales the alpha channel: m_nAlpha 128 multiplies each
                            // pixel's alpha by about 0.5.
                            colorMatrix.Matrix33 = (float)m_nAlpha / 255;
                            grascalingAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

                            // The three points are the upper-left, upper-right and lower-left
                            // corners; DrawImage maps the crop rectangle onto that parallelogram,
                            // which scales it to fill the cache.
                            PointF[] ptD = new PointF[3];
                            ptD[0].X = 0;
                            ptD[0].Y = 0;
                            ptD[1] = ptD[0];
                            ptD[2] = ptD[0];
                            ptD[1].X = ptD[0].X + (float)m_bmpCache.Width;
                            ptD[2].Y = ptD[2].Y + m_bmpCache.Height;

                            m_rcCacheCrop = m_rcCrop;
                            graphics.DrawImage(m_bmpSrc, ptD, m_rcCacheCrop,
                                                                GraphicsUnit.Pixel, grascalingAttributes);

                            m_nCacheAlpha = m_nAlpha;
                        }

                        bmpSrc = m_bmpCache;
                    }
                }

                // With no key entries, the image is drawn as it is.
                if (m_arrayChromaKeyInfo == null || m_arrayChromaKeyInfo.Length < 1)
                {
                    bmpDst = bmpSrc;
                }
                else
                {
                    // The keyed buffer is reused while its size matches and reallocated only when
                    // the size changes.
                    if (m_bmpChromaKey == null || m_bmpChromaKey.Width != bmpSrc.Width || m_bmpChromaKey.Height != bmpSrc.Height)
                    {
                        if (m_bmpChromaKey != null)
                        {
                            m_bmpChromaKey.Dispose();
                        }
                        m_bmpChromaKey = new Bitmap(bmpSrc.Width, bmpSrc.Height, PixelFormat.Format32bppArgb);
                    }

                    // compute Chroma Key
                    BitmapData bdSrc = bmpSrc.LockBits(new Rectangle(0, 0, bmpSrc.Width, bmpSrc.Height), ImageLockMode.ReadOnly, bmpSrc.PixelFormat);
                    BitmapData bdDst = m_bmpChromaKey.LockBits(new Rectangle(0, 0, m_bmpChromaKey.Width, m_bmpChromaKey.Height), ImageLockMode.ReadWrite, m_bmpChromaKey.PixelFormat);

                    // Any format other than 32bpp ARGB is passed as 24 bits per pixel.
                    int nBitCount = bmpSrc.PixelFormat == PixelFormat.Format32bppArgb ? 32 : 24;
                    int nStride = bdSrc.Stride;
                    // Only the source stride and bit count are passed; the result is then drawn
                    // from m_bmpChromaKey.
                    FsApi.ChromaKey(bdSrc.Scan0, bmpSrc.Width, bmpSrc.Height, nStride, nBitCount, bdDst.Scan0,
                        m_arrayChromaKeyInfo, m_arrayChromaKeyInfo.Length, m_nChromaKeyColorSpaceType, IntPtr.Zero);

                    // Both bitmaps are unlocked before use, because GDI+ cannot draw a bitmap
                    // whose bits are still locked.
                    bmpSrc.UnlockBits(bdSrc);
                    m_bmpChromaKey.UnlockBits(bdDst);
                    bmpDst = m_bmpChromaKey;
                }

                // Crop
                // 원래 크기를 기준으로
                RectangleF dstRcChlid = (RectangleF)dstRc;
                // The image sits inside bmpDraw at an inset of the scaled border width, so the
                // border stroke, centered on its edge, is not clipped. Border 5 at ratio 2 insets
                // by 10 and widens bmpDraw by 20.
                dstRcChlid.X = m_nBorderWidth * fRatioX;
                dstRcChlid.Y = m_nBorderWidth * fRatioY;

                using (Bitmap bmpDraw = new Bitmap(dstRc.Width + (int)Math.Ceiling(m_nBorderWidth * fRatioX * 2), dstRc.Height + (int)Math.Ceiling(m_nBorderWidth * fRatioY * 2)))
                {
                    using (var thisGraphics = Graphics.FromImage(bmpDraw))
                    {
                        // In crop mode the selected note is drawn straight onto g: the whole image
                        // in gray at the background position, then the colored image only inside
                        // the current crop rectangle. bmpDraw is left out (see the check further
                        // down).
                        if (LayerWnd.m_DrawMode == NoteDrawMode.Draw_CropImage && m_bSelected)
                        {
                            g.DrawImage(m_bmpGrayScaleCacheForCrop, cropArea.left, cropArea.top);
                            // The source rectangle is the crop rectangle's offset from the
                            // background origin, so the colored part lines up exactly over the
                            // gray one.
                            g.DrawImage(m_bmpCacheForCrop, dstRc, new Rectangle(dstRc.Left - cropArea.left, dstRc.Top - cropArea.top, dstRc.Width, dstRc.Height), GraphicsUnit.Pixel);
                        }
                        else if (nAlpha == 255)
                        {
                            // Thumbnails draw from the uncropped source, so the saved crop selects
                            // the region here.
                            if (LayerWnd.m_DrawMode == NoteDrawMode.Draw_Thumbnail)
                            {
                                // Thumnail로 보내저야 할때는 원본으로 전송해야한다.
                                thisGraphics.DrawImage(bmpDst, dstRcChlid, m_rcSavedCrop, GraphicsUnit.Pixel);
                            }
                            else
                            {
                                // Otherwise bmpDst is already cropped and sized, so it is drawn at
                                // its own size.
                                thisGraphics.DrawImage(bmpDst, dstRcChlid);
                            }
                        }
                        else
                        {
                            // For partial opacity the current alpha is applied as an alpha-channel
                            // scale on top of whatever the cache already holds.
                            ImageAttributes grascalingAttributes = new ImageAttributes();
                            ColorMatrix colorMatrix = new ColorMatrix();
                            colorMatrix.Matrix33 = (float)nAlpha / 255;
                            grascalingAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

                            PointF[] ptD = new PointF[3];
                            ptD[0] = dstRcChlid.Location;
                            ptD[1] = ptD[0];
                            ptD[2] = ptD[0];
                            ptD[1].X = ptD[0].X + dstRcChlid.Width;
                            ptD[2].Y = ptD[2].Y + dstRcChlid.Height;

                            thisGraphics.DrawImage(bmpDst, ptD, LayerWnd.m_DrawMode == NoteDrawMode.Draw_Thumbnail ? m_rcSavedCrop : new RectangleF(0, 0, bmpDst.Width, bmpDst.Height), GraphicsUnit.Pixel, grascalingAttributes);
                        }

                        if (m_nBorderWidth > 0)
                        {
                            // The pen width scales with the horizontal ratio only, and its color
                            // is faded by the current alpha.
                            Pen pNote = CNoteObject.GiveMeAPen(ComputeCurColor(nAlpha, m_clrBorderColor), m_nBorderWidth * fRatioX, m_BorderDashType);
                            thisGraphics.DrawRectangle(pNote, dstRcChlid.X, dstRcChlid.Y, dstRcChlid.Width, dstRcChlid.Height);
                            pNote.Dispose();
                        }

                        if (LayerWnd.m_DrawMode != NoteDrawMode.Draw_CropImage || !m_bSelected)
                        {
                            // The shadow and the composed image are drawn unless this image is the
                            // one being cropped; the shadow goes first so that it sits underneath.
                            if (m_Shadow.Visible)
                            {
                                // The shadow is made from bmpDraw, so it includes the border.
                                PointF ptShadow = m_Shadow.GetShadowPosition(dstRc, fRatioX, fRatioY);

                                g.DrawImage(m_Shadow.GetShadow(bmpDraw, fRatioX, nAlpha), ptShadow);
                            }

                            // Shifted back by the border inset so that the image part of bmpDraw
                            // lands exactly on dstRc.
                            g.DrawImage(bmpDraw, dstRc.X - m_nBorderWidth * fRatioX, dstRc.Y - m_nBorderWidth * fRatioY);
                        }
                    }
                }
            }
        }

        protected override bool PtInObject(Point pt, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY, int nCurPos)
        {
            // 현재 위치에 대한 조정

            Area area = new Area(0, 0, 0, 0);
            // Tests against the object's position at nCurPos rather than its stored rectangle.
            CNoteObject.ResizeRect(GetObjPosition(nCurPos), ref area, nOffsetX, nOffsetY, fRatioX, fRatioY);

            // border check
            if (m_nBorderWidth > 0)
            {
                Rectangle dstRc = new Rectangle(area.left, area.top, area.right - area.left, area.bottom - area.top);
                if (dstRc.Width > 0 && dstRc.Height > 0)
                {
                    GraphicsPath gp = new GraphicsPath();
                    gp.AddRectangle(dstRc);

                    // The pen is 4 units wider than the scaled border, which widens the clickable
                    // band around the edge.
                    if (gp.IsOutlineVisible(pt, new Pen(Color.Black, m_nBorderWidth * fRatioX + 4)))
                        return true;
                }
            }

            // Before the first draw there are no pixels to test, so the base class decides.
            if (m_bmpCache == null)
            {
                return base.PtInObject(pt, nOffsetX, nOffsetY, fRatioX, fRatioY, nCurPos);
            }

            // image pixel check
            int x = pt.X - area.left;
            int y = pt.Y - area.top;
            if (x < 0 || y < 0 || x >= m_bmpCache.Width || y >= m_bmpCache.Height)
                return false;

            return m_bmpCache.GetPixel(x, y).A != 0;
        }

        public override CNoteObject Duplicate()
        {
            CNoteImage newNote = new CNoteImage(m_strReferencePath);
            newNote.CopyData(this);
            return newNote;
        }
        /// <summary>
        /// Copies settings and the saved crop but no bitmaps, so the copy loads its own image on
        /// first draw. The chroma key array is cloned, so replacing entries in one note's array
        /// does not change the other's.
        /// </summary>
        public override void CopyData(CNoteObject noteSrc, bool bApplyAttribute = false)
        {
            base.CopyData(noteSrc, bApplyAttribute);
            if (noteSrc is CNoteImage)
            {
                CNoteImage noteImg = (CNoteImage)noteSrc;
                m_strFilePath = noteImg.m_strFilePath;
                m_nAlpha = noteImg.m_nAlpha;
                m_strReferencePath = noteImg.m_strReferencePath;
                m_nBorderWidth = noteImg.m_nBorderWidth;
                m_clrBorderColor = noteImg.m_clrBorderColor;
                m_BorderDashType = noteImg.m_BorderDashType;
                m_arrayChromaKeyInfo = noteImg.m_arrayChromaKeyInfo == null ? null : (FsApi.ChromaKeyInfo[])noteImg.m_arrayChromaKeyInfo.Clone();
                m_nChromaKeyColorSpaceType = noteImg.m_nChromaKeyColorSpaceType;

                m_rcSavedCrop = noteImg.m_rcSavedCrop;
            }
        }
        
        /// <summary>
        /// Also disposes the source bitmap, so the next DrawNoteRect reloads it from disk.
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();

            if (m_bmpSrc != null)
            {
                m_bmpSrc.Dispose();
                m_bmpSrc = null;
            }

            if (m_bmpCache != null)
            {
                m_bmpCache.Dispose();
                m_bmpCache = null;
            }

            if (m_bmpChromaKey != null)
            {
                m_bmpChromaKey.Dispose();
                m_bmpChromaKey = null;
            }
        }

        /// <summary>
        /// Requires m_bmpSrc to be loaded, which DrawNoteRect does on first draw; otherwise this
        /// throws.
        /// </summary>
        public override void GetSourceSize(ref int nWidth, ref int nHeight)
        {
            nWidth = m_bmpSrc.Width;
            nHeight = m_bmpSrc.Height;
        }

        /// <summary>
        /// Must run before crop mode draws the note and before EndCrop, since both use the
        /// background and the caches made here.
        /// </summary>
        public void InitialCrop(long lcurTime, float fRatioX, float fRatioY)
        {
            int nWidth = 0;
            int nHeight = 0;
            GetSourceSize(ref nWidth, ref nHeight);

            var objectRC = new Rectangle(m_rcRect.left, m_rcRect.top, m_rcRect.right-m_rcRect.left , m_rcRect.bottom-m_rcRect.top);

             // Scales the saved crop back up to the whole image. Object (100,100,200x100) showing
             // crop (50,0,400x200) of an 800x400 image has a scale of 0.5, giving a background of
             // (75,100,400x200).
             m_rcCropBackGround = new Rectangle((int)Math.Round((float)objectRC.X - m_rcSavedCrop.X * objectRC.Width / m_rcSavedCrop.Width),
                 (int)Math.Round((float)objectRC.Y - m_rcSavedCrop.Y * objectRC.Height / m_rcSavedCrop.Height),
                 (int)Math.Round((float)objectRC.Width * nWidth / m_rcSavedCrop.Width), (int)Math.Round((float)objectRC.Height * nHeight / m_rcSavedCrop.Height));

            m_rcOldCropArea = new Rectangle();

            // save crop result
            m_rcCrop = m_rcSavedCrop;

            // Every output channel gets the same value, 0.1R+0.1G+0.11B, giving a dark gray; alpha
            // passes through unchanged.
            m_colorMatrix = new ColorMatrix(
                                        new float[][]
                                        {
                                            new float[] {.1F, .1F, .1F, 0, 0},
                                            new float[] {.1F, .1F, .1F, 0, 0},
                                            new float[] {.11F, .11F, .11F, 0, 0},
                                            new float[] {0, 0, 0, 1F, 0},
                                            new float[] {0, 0, 0, 0, 1F}
                                        });
            m_grascalingAttributes = new ImageAttributes();
            m_grascalingAttributes.SetColorMatrix(m_colorMatrix);

            //prepare gray source
            Area area = new Area();
            // The caches are sized to the background after display scaling, with no offset, so
            // they can be drawn at display size.
            CNoteObject.ResizeRect(m_rcCropBackGround, ref area, 0, 0, fRatioX, fRatioY);
            m_bmpCacheForCrop = new Bitmap(area.right - area.left, area.bottom - area.top);
            m_bmpGrayScaleCacheForCrop = new Bitmap(area.right - area.left, area.bottom - area.top);

            using (var graphics1 = Graphics.FromImage(m_bmpCacheForCrop))
            {
                graphics1.DrawImage(m_bmpSrc, new Rectangle(0, 0, m_bmpCacheForCrop.Width, m_bmpCacheForCrop.Height));
            }

            using (var graphics2 = Graphics.FromImage(m_bmpGrayScaleCacheForCrop))
            {
                graphics2.DrawImage(m_bmpSrc,
                                    new Rectangle(0, 0, m_bmpCacheForCrop.Width, m_bmpCacheForCrop.Height),
                                    0, 0, m_bmpSrc.Width, m_bmpSrc.Height,
                                    GraphicsUnit.Pixel,
                                    m_grascalingAttributes);
            }
        }

        /// <summary>
        /// Reads m_rcCropBackGround from InitialCrop, so the two must be paired; the crop caches
        /// become unusable after this.
        /// </summary>
        public void EndCrop(long lcurTime)
        {
            Set_rcCrop(lcurTime);

            m_bmpCacheForCrop.Dispose();
            m_bmpGrayScaleCacheForCrop.Dispose();

            // save crop result
            m_rcSavedCrop = m_rcCrop;
        }

        private void Set_rcCrop(RectangleF CropArea)
        {
            // 현재 크롭의대한 정보를 기준으로 작업.
            m_rcCrop = CropArea;
        }

        /// <summary>
        /// Inverse of the mapping in InitialCrop. Background left 75, width 400 for an 800-wide
        /// image gives a scale of 0.5, so m_rcRect left 100 becomes (100-75)/0.5 = 50 and width 200
        /// becomes 400. The last two values are a width and a height, not end points.
        /// </summary>
        private void Set_rcCrop(long curTime)
        {
            int nWidth = 0;
            int nHeight = 0;
            GetSourceSize(ref nWidth, ref nHeight);

            float fStartX = ((float)m_rcRect.left - m_rcCropBackGround.Left) / ((float)m_rcCropBackGround.Width /(float)nWidth);
            float fStartY = ((float)m_rcRect.top - m_rcCropBackGround.Top) / ((float)m_rcCropBackGround.Height / (float)nHeight);
            float fEndX = ((float)m_rcRect.right - m_rcRect.left) / ((float)m_rcCropBackGround.Width / (float)nWidth);
            float fEndY = ((float)m_rcRect.bottom - m_rcRect.top) / ((float)m_rcCropBackGround.Height / (float)nHeight);

            m_rcCrop = new RectangleF(fStartX, fStartY, fEndX, fEndY);
        }

        public void SetSavedCrop(float X, float Y, float width, float height)
        {
            m_rcSavedCrop.X = X;
            m_rcSavedCrop.Y = Y;
            m_rcSavedCrop.Width = width;
            m_rcSavedCrop.Height = height;
        }

        public RectangleF GetSavedCrop(long curTime)
        {
            return m_rcSavedCrop;
        }

        /// <summary>
        /// Offsets are measured from the rectangle at the drag start, not accumulated per call.
        /// </summary>
        public void CropAreaAdjust(int nOffsetX, int nOffsetY, long lCurTime)
        {
            if (m_handletype == TypeOfHandle.All)
            {
                // A move keeps the size and stops at the background edge. Old left 80, offset -10
                // and background left 75 give 70 < 75, so left becomes 75 and right 75 plus the
                // width.
                if (m_rcOldCropArea.Left + nOffsetX < m_rcCropBackGround.Left)
                {
                    m_rcRect.left = m_rcCropBackGround.Left;
                    m_rcRect.right = m_rcRect.left + m_rcOldCropArea.Width;
                }
                else if (m_rcOldCropArea.Right + nOffsetX > m_rcCropBackGround.Right)
                {
                    m_rcRect.right = m_rcCropBackGround.Right;
                    m_rcRect.left = m_rcRect.right - m_rcOldCropArea.Width;
                }
                else
                {
                    m_rcRect.left = m_rcOldCropArea.Left + nOffsetX;
                    m_rcRect.right = m_rcOldCropArea.Right + nOffsetX;
                }

                if (m_rcOldCropArea.Top + nOffsetY < m_rcCropBackGround.Top)
                {
                    m_rcRect.top = m_rcCropBackGround.Top;
                    m_rcRect.bottom = m_rcRect.top + m_rcOldCropArea.Height;
                }
                else if (m_rcOldCropArea.Bottom + nOffsetY > m_rcCropBackGround.Bottom)
                {
                    m_rcRect.bottom = m_rcCropBackGround.Bottom;
                    m_rcRect.top = m_rcRect.bottom - m_rcOldCropArea.Height;
                }
                else
                {
                    m_rcRect.top = m_rcOldCropArea.Top + nOffsetY;
                    m_rcRect.bottom = m_rcOldCropArea.Bottom + nOffsetY;
                }
            }
            else
            {
                // Corner handles match a case in both switches, so they move one horizontal and
                // one vertical edge.
                switch (m_handletype)
                {
                    case TypeOfHandle.NW:
                    case TypeOfHandle.W:
                    case TypeOfHandle.SW:
                        {
                            // The dragged edge is clamped to the background and kept at least 2
                            // units from the opposite edge, so the crop never inverts or
                            // collapses.
                            m_rcRect.left = Math.Max(m_rcOldCropArea.Left + nOffsetX, m_rcCropBackGround.Left);
                            m_rcRect.left = Math.Min(m_rcRect.left, m_rcOldCropArea.Right - 2);
                            break;
                        }
                    case TypeOfHandle.NE:
                    case TypeOfHandle.E:
                    case TypeOfHandle.SE:
                        {
                            m_rcRect.right = Math.Min(m_rcOldCropArea.Right + nOffsetX, m_rcCropBackGround.Right);
                            m_rcRect.right = Math.Max(m_rcRect.right, m_rcOldCropArea.Left + 2);
                            break;
                        }
                }

                switch (m_handletype)
                {
                    case TypeOfHandle.NW:
                    case TypeOfHandle.N:
                    case TypeOfHandle.NE:
                        {
                            m_rcRect.top = Math.Max(m_rcOldCropArea.Top + nOffsetY, m_rcCropBackGround.Top);
                            m_rcRect.top = Math.Min(m_rcRect.top, m_rcOldCropArea.Bottom - 2);
                            break;
                        }
                    case TypeOfHandle.SW:
                    case TypeOfHandle.S:
                    case TypeOfHandle.SE:
                        {
                            m_rcRect.bottom = Math.Min(m_rcOldCropArea.Bottom + nOffsetY, m_rcCropBackGround.Bottom);
                            m_rcRect.bottom = Math.Max(m_rcRect.bottom, m_rcOldCropArea.Top + 2);
                            break;
                        }
                }
            }
        }
    }
}
