using System;
using System.Drawing;

namespace DalvoTro
{
    /// <summary>
    /// One mouse event recorded on the stage: its kind, its window position and its time in
    /// milliseconds from the start of play.
    /// </summary>
    public class MouseEvent
    {
        private TypeOfMouseEvent evtType;
        private int screenX;
        private int screenY;
        private int time;
        private int realX;
        private int realY;

        internal MouseEvent( TypeOfMouseEvent evtType, int screenX, int screenY, int time )
        {
            this.evtType = evtType;
            this.screenX = screenX;
            this.screenY = screenY;
            this.time = time;
        }

        /// <summary>
        /// Works out the position on the slide from the window position, the slide's top-left
        /// corner in the window and the display ratio.
        /// </summary>
        internal void SetRealPosAuto( Point ptSlideOrigin, double ratio )
        {
            realX = Convert.ToInt32( ( screenX - ptSlideOrigin.X ) / ratio );
            realY = Convert.ToInt32( ( screenY - ptSlideOrigin.Y ) / ratio );
        }

        internal TypeOfMouseEvent EvtType { get { return evtType; } }

        internal int ScreenX { get { return screenX; } }

        internal int ScreenY { get { return screenY; } }

        internal int Time { get { return time; } }
    }
}
