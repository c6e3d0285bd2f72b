namespace DalvoTro
{
    /// <summary>
    /// Kind of a recorded mouse event on the stage.
    /// </summary>
    public enum TypeOfMouseEvent
    {
        MouseDown,
        MouseMove,
        MouseUp,
        MouseModeChanged
    }
}
