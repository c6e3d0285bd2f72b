/*
 * Event data carrying a rectangle fixed at construction, plus a Cancel flag that the constructor
 * sets and that handlers can change later.
 */
using System;
using System.Drawing;

namespace DalvoTro
{
    public class RegionBondaryChangedEventArgs : EventArgs
    {
        Rectangle newRegion;

        public RegionBondaryChangedEventArgs(Rectangle rect, bool cancel = false)
        {
            newRegion = rect;
            Cancel = cancel;
        }
        public Rectangle NewRegion
        {
            get
            {
                return newRegion;
            }
        }
        public bool Cancel { get; set; }
    }
}
