using System.Collections.Generic;

namespace DalvoTro
{
    /// <summary>
    /// Undo record of the inwards flag of the selected slides, one flag per index.
    /// </summary>
    public class CInOutwardsSlideInfo : CUndoInfo
    {
        public List<int> m_nSelectedSlideIndex;
        public List<bool> m_listInwards;
        public CInOutwardsSlideInfo() : base(UndoType.InOutwardsSlide)
        {
            m_nSelectedSlideIndex = new List<int>();
            m_listInwards = new List<bool>();
        }
    }
}
