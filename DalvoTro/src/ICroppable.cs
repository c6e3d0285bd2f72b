/*
 * Defines a crop contract in which a crop is started with scale ratios, adjusted by pixel offsets
 * and ended, each at a given time, with saved crop rectangles stored and read back.
 */
using System.Drawing;

namespace DalvoTro
{
    interface ICroppable
    {
        Rectangle m_rcOldCropArea { get; set; }
        void CropAreaAdjust(int nOffsetX, int nOffsetY, long lCurTime);
        void InitialCrop(long lcurTime, float fRatioX, float fRatioY);
        void EndCrop(long lcurTime);
        void SetSavedCrop(float X, float Y, float width, float height);
        RectangleF GetSavedCrop(long curTime);
    }
}
