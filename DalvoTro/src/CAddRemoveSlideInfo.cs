using System.Collections.Generic;

namespace DalvoTro
{
    /// <summary>
    /// Undo record for added or removed slides: their indices in ascending order and, for a
    /// removal, the slides themselves; -1 means no current slide.
    /// </summary>
    public class CAddRemoveSlideInfo : CUndoInfo
    {
        public int m_nCurrSlide;
        public List<int> m_nSelectedSlideIndex;
        public List<Slide> m_SelectedSlide;
        public CAddRemoveSlideInfo() : base(UndoType.AddSlide)
        {
            m_nCurrSlide = -1;
            m_nSelectedSlideIndex = new List<int>();
            m_SelectedSlide = new List<Slide>();
        }
    }
}
