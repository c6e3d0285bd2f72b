/*
 * Carries a note shadow's settings to event handlers: the constructor copies the bitmap reference
 * and five numeric or colour fields from a CNoteShadow into properties that only this class can
 * set.
 */
using System;
using System.Drawing;


namespace DalvoTro.Notes
{
    public class ShadowChangedEventArgs : EventArgs
    {
        public Bitmap Shadow { get; private set; }
        public int VerticalOffset { get; private set; }
        public int HorizontalOffset { get; private set; }
        public int BlurRadius { get; private set; }
        public Color ShadowColor { get; private set; }
        public int Transparency { get; private set; }

        public ShadowChangedEventArgs(CNoteShadow cNoteShadow)
        {
            // Only the reference is copied, so handlers see the same Bitmap object that the
            // CNoteShadow holds.
            this.Shadow = cNoteShadow.m_Shadow;
            this.HorizontalOffset = cNoteShadow.m_HorizontalOffset;
            this.VerticalOffset = cNoteShadow.m_VerticalOffset;
            this.BlurRadius = cNoteShadow.m_BlurRadius;
            this.ShadowColor = cNoteShadow.m_ShadowColor;
            this.Transparency = cNoteShadow.m_Transparency;
        }
    }
}
