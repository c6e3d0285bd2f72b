namespace DalvoTro
{
    /// <summary>
    /// Which animation kinds FrmDesignAni may offer, given the neighbouring animations of the
    /// same note: none, start effects only, end effects only, or both.
    /// </summary>
    public enum TypeOfAllowAni
    {
        None,
        Start,
        End,
        StartAndEnd
    }
}
