using System.Collections.Generic;

namespace DalvoTro
{
    /// <summary>
    /// Undo record for moving the selected slides up or down by m_nOffset places.
    /// </summary>
    public class CMoveSlideInfo : CUndoInfo
    {
        public int m_nOffset;
        public List<int> m_nSelectedSlideIndex;
        public CMoveSlideInfo() : base(UndoType.MoveSlide)
        {
            m_nSelectedSlideIndex = new List<int>();
        }
    }
}
