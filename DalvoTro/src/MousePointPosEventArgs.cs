/*
 * Event data holding a mouse point and an integer position, both set only through the constructor.
 */
using System;
using System.Drawing;

namespace DalvoTro
{
    class MousePointPosEventArgs : EventArgs
    {
        public System.Drawing.Point MousePoint { get; private set; }
        public int MousePos { get; private set; }

        public MousePointPosEventArgs(System.Drawing.Point mousePoint, int mousePos)
        {
            this.MousePoint = mousePoint;
            this.MousePos = mousePos;
        }
    }
}
