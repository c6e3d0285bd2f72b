namespace DalvoTro
{
    /// <summary>
    /// Animation kinds: even values start a note, the odd value after each ends it again
    /// (FrmDesignAni lists them by that rule).
    /// </summary>
    public enum TypeOfAni
    {
        appear = 0,
        disappear = 1,
        fadeIn = 2,
        fadeOut = 3,
        flyIn = 4,
        flyOut = 5,
        ZoomIn = 6,
        ZoomOut = 7
    }
}
