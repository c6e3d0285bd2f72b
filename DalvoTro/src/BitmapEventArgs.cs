/*
 * Event data that carries one Bitmap in its obj property, which only the constructor sets.
 */
using System;
using System.Drawing;

namespace DalvoTro
{
    internal class BitmapEventArgs : EventArgs
    {
        public Bitmap obj { get; private set; }

        public BitmapEventArgs(Bitmap obj)
        {
            this.obj = obj;
        }
    }
}
