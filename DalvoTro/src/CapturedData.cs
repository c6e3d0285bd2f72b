/*
 * Holds one captured bitmap together with the screen rectangle it was copied from.
 */
using System.Drawing;

namespace DalvoTro
{
    internal class CapturedData
    {
        public Bitmap m_bmp;
        public Rectangle m_rcRegion;

        public CapturedData(Bitmap bmp, Rectangle rcRegion)
        {
            m_bmp = bmp;
            m_rcRegion = rcRegion;
        }
    }
}
