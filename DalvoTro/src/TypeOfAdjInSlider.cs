namespace DalvoTro
{
    /// <summary>
    /// What a drag on a slider moves: the current position, the object's begin or end, a
    /// marker, or the whole object span.
    /// </summary>
    public enum TypeOfAdjInSlider
    {
        None,
        CurPos,
        ObjBeginPos,
        ObjEndPos,
        Marker,
        ObjMovePos
    }
}
