namespace DalvoTro
{
    /// <summary>
    /// A recorded switch between pointer and pen at the given time.
    /// </summary>
    public class MouseModeChangedEvent : MouseEvent
    {
        private TypeOfMouseMode mouseMode;

        internal MouseModeChangedEvent( TypeOfMouseMode mouseMode, int time )
            : base( TypeOfMouseEvent.MouseModeChanged, 0, 0, time )
        {
            this.mouseMode = mouseMode;
        }

        internal TypeOfMouseMode MouseMode { get { return mouseMode; } }
    }
}
