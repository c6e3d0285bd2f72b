namespace DalvoTro
{
    /// <summary>
    /// What starts a design-mode animation: a click, the previous animation's start, or the
    /// previous animation's end. FrmDesignAni's trigger list is in this order.
    /// </summary>
    public enum TypeOfAniStart
    {
        onClick,
        withPrev,
        afterPrev
    }
}
