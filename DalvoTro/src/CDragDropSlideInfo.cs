/*
 * Undo record for a slide drag-and-drop, holding two integer lists, the selected slide indices and
 * the drop indices, both created empty.
 */
using System.Collections.Generic;

namespace DalvoTro
{
    public class CDragDropSlideInfo : CUndoInfo
    {
        public List<int> m_nSelectedSlideIndex;
        public List<int> m_DropList;
        public CDragDropSlideInfo() : base(UndoType.DragDropSlide)
        {
            m_DropList = new List<int>();
            m_nSelectedSlideIndex = new List<int>();
        }
    }
}
