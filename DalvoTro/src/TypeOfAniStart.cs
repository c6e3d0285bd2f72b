namespace DalvoTro
{
    /// <summary>
    /// When an animation starts; the order is the order of FrmDesignAni's start combo.
    /// </summary>
    public enum TypeOfAniStart
    {
        onClick = 0,
        withPrev = 1,
        afterPrev = 2
    }
}
