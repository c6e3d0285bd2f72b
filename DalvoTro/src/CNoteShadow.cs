using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DalvoTro.Notes
{
    /// <summary>
    /// Drop shadow of a note: the drawn note's coverage in m_ShadowColor, blurred by m_BlurRadius
    /// and moved by the offsets (source units, scaled by the display ratio). m_Transparency is a
    /// percentage. Off until Visible is set.
    /// </summary>
    [Serializable]
    public class CNoteShadow : ICloneable
    {
        public const int GLOBALALPHAMAX = 255;
        // sum of the width and height changes, in source units, that still reuses a cached shadow
        protected const int SIZE_DIFFERENT_THRESOULD = 10;

        public bool Visible;
        public int m_HorizontalOffset;
        public int m_VerticalOffset;
        public Color m_ShadowColor;
        public int m_Transparency;
        protected int m_blurRadius;

        [NonSerialized]
        protected CNoteObject m_ownerObject;
        [NonSerialized]
        protected CNoteObject m_displayingObject;
        [NonSerialized]
        protected float m_displayRatio;
        [NonSerialized]
        protected Bitmap m_shadow;
        [NonSerialized]
        protected Bitmap m_source;

        public CNoteShadow(CNoteObject ownerObject)
        {
            m_ownerObject = ownerObject;
            Visible = false;
            m_HorizontalOffset = 5;
            m_VerticalOffset = 5;
            m_ShadowColor = Color.Black;
            m_Transparency = 50;
            m_blurRadius = 3;
        }

        public int m_BlurRadius
        {
            get { return m_blurRadius; }
            set { m_blurRadius = value; }
        }

        /// <summary>
        /// The last shadow built; the next GetShadow may dispose it.
        /// </summary>
        public Bitmap m_Shadow
        {
            get { return m_shadow; }
        }

        public virtual void SetOwner(CNoteObject ownerObject)
        {
            m_ownerObject = ownerObject;
        }

        /// <summary>
        /// The settings are copied; the cached bitmaps stay with this shadow.
        /// </summary>
        public object Clone()
        {
            CNoteShadow shadow = (CNoteShadow)MemberwiseClone();
            shadow.m_displayingObject = null;
            shadow.m_shadow = null;
            shadow.m_source = null;
            return shadow;
        }

        /// <summary>
        /// A plain shadow cannot tell whether its source changed, so it never reuses the last one.
        /// </summary>
        protected virtual bool UseCache()
        {
            return false;
        }

        public virtual Bitmap GetShadow(Bitmap sourceBmp, float displayRatio, int nGlobalAlpha)
        {
            if (UseCache() && m_displayRatio == displayRatio && nGlobalAlpha == GLOBALALPHAMAX)
                return m_shadow;

            m_displayRatio = displayRatio;
            if (m_shadow != null)
                m_shadow.Dispose();
            m_shadow = ConvertToShadow(sourceBmp);
            return m_shadow;
        }

        /// <summary>
        /// Where to draw the shadow of a note drawn at rcSource: moved by the offsets and back by
        /// the blur margin that ConvertToShadow adds on each side.
        /// </summary>
        public PointF GetShadowPosition(RectangleF rcSource, float fRatioX, float fRatioY)
        {
            int nMargin = GetBlurPixels();
            return new PointF(rcSource.X + m_HorizontalOffset * fRatioX - nMargin, rcSource.Y + m_VerticalOffset * fRatioY - nMargin);
        }

        private int GetBlurPixels()
        {
            float fRatio = m_displayRatio > 0 ? m_displayRatio : 1f;
            return Math.Max(0, (int)(m_blurRadius * fRatio + 0.5f));
        }

        /// <summary>
        /// Builds a bitmap larger than the source by the blur margin on each side, whose alpha is
        /// the source alpha box-blurred and scaled by the opacity.
        /// </summary>
        protected Bitmap ConvertToShadow(Bitmap sourceBmp)
        {
            int nMargin = GetBlurPixels();
            int nWidth = sourceBmp.Width + nMargin * 2;
            int nHeight = sourceBmp.Height + nMargin * 2;
            int[] arrayAlpha = new int[nWidth * nHeight];

            BitmapData dataSrc = sourceBmp.LockBits(new Rectangle(0, 0, sourceBmp.Width, sourceBmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            byte[] arraySrc = new byte[dataSrc.Stride * sourceBmp.Height];
            Marshal.Copy(dataSrc.Scan0, arraySrc, 0, arraySrc.Length);
            sourceBmp.UnlockBits(dataSrc);
            for (int y = 0; y < sourceBmp.Height; y++)
            {
                for (int x = 0; x < sourceBmp.Width; x++)
                {
                    arrayAlpha[(y + nMargin) * nWidth + x + nMargin] = arraySrc[y * dataSrc.Stride + x * 4 + 3];
                }
            }

            if (nMargin > 0)
            {
                BoxBlur(arrayAlpha, nWidth, nHeight, nMargin, 1, nWidth);
                BoxBlur(arrayAlpha, nHeight, nWidth, nMargin, nWidth, 1);
            }

            int nOpacity = (100 - Math.Max(0, Math.Min(100, m_Transparency))) * m_ShadowColor.A / 100;
            Bitmap bmpShadow = new Bitmap(nWidth, nHeight, PixelFormat.Format32bppArgb);
            BitmapData dataDst = bmpShadow.LockBits(new Rectangle(0, 0, nWidth, nHeight), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            byte[] arrayDst = new byte[dataDst.Stride * nHeight];
            for (int y = 0; y < nHeight; y++)
            {
                for (int x = 0; x < nWidth; x++)
                {
                    int nIndex = y * dataDst.Stride + x * 4;
                    arrayDst[nIndex] = m_ShadowColor.B;
                    arrayDst[nIndex + 1] = m_ShadowColor.G;
                    arrayDst[nIndex + 2] = m_ShadowColor.R;
                    arrayDst[nIndex + 3] = (byte)(arrayAlpha[y * nWidth + x] * nOpacity / 255);
                }
            }
            Marshal.Copy(arrayDst, 0, dataDst.Scan0, arrayDst.Length);
            bmpShadow.UnlockBits(dataDst);
            return bmpShadow;
        }

        // Running mean over 2 * nRadius + 1 values along each of nLines lines of nLength values.
        private static void BoxBlur(int[] arrayValue, int nLength, int nLines, int nRadius, int nStep, int nLineStep)
        {
            int[] arrayLine = new int[nLength];
            int nCount = nRadius * 2 + 1;
            for (int line = 0; line < nLines; line++)
            {
                int nStart = line * nLineStep;
                for (int i = 0; i < nLength; i++)
                    arrayLine[i] = arrayValue[nStart + i * nStep];
                int nSum = 0;
                for (int i = -nRadius; i <= nRadius; i++)
                    nSum += (i >= 0 && i < nLength) ? arrayLine[i] : 0;
                for (int i = 0; i < nLength; i++)
                {
                    arrayValue[nStart + i * nStep] = nSum / nCount;
                    int nOut = i - nRadius;
                    int nIn = i + nRadius + 1;
                    nSum += (nIn < nLength ? arrayLine[nIn] : 0) - (nOut >= 0 ? arrayLine[nOut] : 0);
                }
            }
        }
    }
}
