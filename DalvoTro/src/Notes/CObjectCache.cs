/*
 * Keeps one rendered bitmap together with the settings it was made with: position, alpha,
 * chroma-key array, chroma-key color space type and crop rectangle. SetCache stores a new entry
 * and takes ownership of its bitmap, disposing any previous one. GetCache returns the stored
 * bitmap only when every setting matches and, if asked, its size is within one pixel of the
 * target. On any mismatch it disposes and drops the bitmap and returns null, so the caller has to
 * render again and call SetCache. GetPixelAlpha reads from the stored bitmap, and ClearCache
 * empties it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace DalvoTro.Notes
{
    public class CObjectCache
    {
        /// <summary>
        /// Owned by the cache; disposed whenever it is replaced, invalidated or cleared.
        /// </summary>
        private Bitmap m_bmpCache;      //內容bmp
        private int m_nCachePos;        //放影片時間
        private int m_nCacheAlpha;      //透明度
        private FsApi.ChromaKeyInfo[] m_arrayCacheChromaKeyInfo;        //去背資訊
        private int m_nCacheChromaKeyColorSpaceType;
        private RectangleF m_rcfCacheCrop;      //block bmp裁切區塊


        public CObjectCache()       //建構子 初始化
        {
            InitialValue();
        }
        private void InitialValue()
        {
            // Integer keys start at -1; with no bitmap stored, GetCache misses anyway.
            m_nCachePos = -1;
            m_nCacheAlpha = -1;
            m_arrayCacheChromaKeyInfo = null;
            m_nCacheChromaKeyColorSpaceType = -1;
            m_rcfCacheCrop = new RectangleF();
        }

        /// <summary>
        /// 傳參數給set及get的變數，確保去背參數類型相同。(set時，加入快取的去背數值。get時,取得快取的去背數值。)
        /// </summary>
        public bool ChromakeyTheSame(FsApi.ChromaKeyInfo[] arrayChromaKeyInfo)
        {
            // Both null counts as equal; exactly one null counts as different.
            if (m_arrayCacheChromaKeyInfo == null && arrayChromaKeyInfo == null)
            {
                return true;
            }
            if (m_arrayCacheChromaKeyInfo == null && arrayChromaKeyInfo != null ||
                m_arrayCacheChromaKeyInfo != null && arrayChromaKeyInfo == null)
            {
                return false;
            }
            if (m_arrayCacheChromaKeyInfo.Length != arrayChromaKeyInfo.Length)
            {
                return false;
            }
            // Compares elements pairwise by index on nChromaKey, nTolerance and nHueTolerance, so
            // the same settings in a different order count as different.
            for (int i = 0; i < m_arrayCacheChromaKeyInfo.Length; i++)
            {
                if (m_arrayCacheChromaKeyInfo[i].nChromaKey != arrayChromaKeyInfo[i].nChromaKey ||
                    m_arrayCacheChromaKeyInfo[i].nTolerance != arrayChromaKeyInfo[i].nTolerance ||
                    m_arrayCacheChromaKeyInfo[i].nHueTolerance != arrayChromaKeyInfo[i].nHueTolerance)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 取Cache
        /// </summary>
        public Bitmap GetCache(int nCurPos, int nAlpha, Rectangle rcCur, FsApi.ChromaKeyInfo[] arrayChromaKeyInfo, int nChromaKeyColorSpaceType, RectangleF rcCrop, bool bCheckSize)
        {
            if (m_bmpCache == null)
            {
                return null;
            }
            // Any key mismatch drops the entry, so a later call with the old keys also misses
            // until SetCache runs again.
            if (nCurPos != m_nCachePos || nAlpha != m_nCacheAlpha ||
                m_nCacheChromaKeyColorSpaceType != nChromaKeyColorSpaceType || rcCrop != m_rcfCacheCrop)
            {
                m_bmpCache.Dispose();
                m_bmpCache = null;
                return null;
            }
            if (!ChromakeyTheSame(arrayChromaKeyInfo))
            {
                m_bmpCache.Dispose();
                m_bmpCache = null;
                return null;
            }
            if (bCheckSize)
            {
                // Allows one pixel of difference: a cached 100x50 against rcCur 101x50 is a hit,
                // but against 102x50 it is a miss. rcCur itself is never stored as a key.
                if (Math.Abs(rcCur.Width - m_bmpCache.Width) >= 2 || Math.Abs(rcCur.Height - m_bmpCache.Height) >= 2)
                {
                    m_bmpCache.Dispose();
                    m_bmpCache = null;
                    return null;
                }
            }
            // The returned bitmap stays owned by the cache and is disposed on the next miss,
            // SetCache or ClearCache.
            return m_bmpCache;
        }

        /// <summary>
        /// 設定Cache
        /// </summary>
        public void SetCache(Bitmap bmpCache, int nCurPos, int nAlpha, FsApi.ChromaKeyInfo[] arrayChromaKeyInfo, int nChromaKeyColorSpaceType, RectangleF rcCrop)
        {
            // The previous bitmap is disposed before the new one is taken over.
            if (m_bmpCache != null)
            {
                m_bmpCache.Dispose();
                m_bmpCache = null;
            }
            m_bmpCache = bmpCache;
            m_nCachePos = nCurPos;
            m_nCacheAlpha = nAlpha;
            m_nCacheChromaKeyColorSpaceType = nChromaKeyColorSpaceType;
            if (arrayChromaKeyInfo == null)
            {
                m_arrayCacheChromaKeyInfo = null;
            }
            else
            {
                // Stores its own array, so replacing slots in the caller's array later does not
                // change the stored key.
                m_arrayCacheChromaKeyInfo = new FsApi.ChromaKeyInfo[arrayChromaKeyInfo.Length];
                Array.Copy(arrayChromaKeyInfo, m_arrayCacheChromaKeyInfo, arrayChromaKeyInfo.Length);
            }
            m_rcfCacheCrop = rcCrop;
        }
        
        /// <summary>
        /// 取得某點的alpha值
        /// </summary>
        public int GetPixelAlpha(int nX, int nY)
        {
            // Returns -1 with no cache, 0 outside the cached bitmap, and otherwise the pixel's
            // alpha from 0 to 255; coordinates are in the cached bitmap's pixels.
            if (m_bmpCache == null)
            {
                return -1;
            }
            if (nX < 0 || nY < 0 || nX >= m_bmpCache.Width || nY >= m_bmpCache.Height)
            {
                return 0;
            }
            Color clrPixel = m_bmpCache.GetPixel(nX, nY);
            return (int)clrPixel.A;
        }


        /// <summary>
        /// 清除快取
        /// </summary>
        public void ClearCache()
        {
            // Resets the keys to their initial values and then disposes the bitmap.
            InitialValue();
            if (m_bmpCache != null)
            {
                m_bmpCache.Dispose();
                m_bmpCache = null;
            }
        }
    }
}
