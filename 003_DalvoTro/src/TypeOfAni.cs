namespace DalvoTro
{
    /// <summary>
    /// Effect of a design-mode animation. Start (entrance) effects have even values and their end
    /// (exit) pair the next odd one: FrmDesignAni lists and maps them by that rule, and Stage
    /// stores the value as a number.
    /// </summary>
    public enum TypeOfAni
    {
        appear,
        disappear,
        fadeIn,
        fadeOut,
        flyIn,
        flyOut,
        ZoomIn,
        ZoomOut
    }
}
