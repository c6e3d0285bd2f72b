namespace DalvoTro
{
    /// <summary>
    /// Undo record of a slide's title; -1 means no current slide.
    /// </summary>
    public class CEditSlideTitleInfo : CUndoInfo
    {
        public int m_nCurrSlide;
        public string m_strTitle;
        public CEditSlideTitleInfo() : base(UndoType.EditSlideTitle)
        {
            m_nCurrSlide = -1;
        }
    }
}
