using System;
using System.Drawing;

namespace DalvoTro
{
    /// <summary>
    /// Carries the picture of the slide the stage has just drawn.
    /// </summary>
    internal class BmpEventArgs : EventArgs
    {
        public Bitmap Bmp { get; private set; }

        public BmpEventArgs(Bitmap bmp)
        {
            this.Bmp = bmp;
        }
    }
}
