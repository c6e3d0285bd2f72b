/*
 * Undo record tagged as a slide split, keeping a slide index starting at -1 and an initially empty
 * list of slides.
 */
using System.Collections.Generic;

namespace DalvoTro
{
    public class CSplitMergeSlideInfo : CUndoInfo
    {
        public int m_nCurrSlide;
        public List<Slide> m_SlideList;
        public CSplitMergeSlideInfo() : base(UndoType.SplitSlide)
        {
            m_nCurrSlide = -1;
            m_SlideList = new List<Slide>();
        }
    }
}
