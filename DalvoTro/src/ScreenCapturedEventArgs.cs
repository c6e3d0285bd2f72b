using System;
using System.Drawing;

namespace DalvoTro
{
    /// <summary>
    /// One screen capture. The screen rectangle it was taken from is passed too; no listener
    /// reads it.
    /// </summary>
    internal class ScreenCapturedEventArgs : EventArgs
    {
        public Bitmap CapturedScreen { get; private set; }

        public ScreenCapturedEventArgs(Bitmap bmp, Rectangle rect)
        {
            CapturedScreen = bmp;
        }

        /// <summary>
        /// True when there is no picture or it has no pixels.
        /// </summary>
        public bool IsEmpty
        {
            get { return CapturedScreen == null || CapturedScreen.Width == 0 || CapturedScreen.Height == 0; }
        }
    }
}
