namespace DalvoTro
{
    /// <summary>
    /// Kind of an undo step. NoteAdjust is 1, the number most editors check in with.
    /// </summary>
    public enum UndoType
    {
        EditTheme,
        NoteAdjust,
        AddSlide,
        RemoveSlide,
        MoveSlide,
        InOutwardsSlide,
        EditSlideTitle,
        DragDropSlide,
        EditSlideTrans,
        SplitSlide
    }
}
