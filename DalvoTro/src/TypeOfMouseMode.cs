namespace DalvoTro
{
    /// <summary>
    /// What the mouse does during a slide show: point, or draw with the pen.
    /// </summary>
    public enum TypeOfMouseMode
    {
        pointer,
        slideshowPen
    }
}
