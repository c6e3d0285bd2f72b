/*
 * Undo record for a slide transition edit, keeping transition type, duration, one parameter and a
 * slide index starting at -1.
 */
namespace DalvoTro
{
    public class CEditSlideTransInfo : CUndoInfo
    {
        internal TypeOfTrans m_ttTransType;
        internal int m_nTransDuration;
        internal int m_nTransParam0;

        public int m_nCurrSlide;

        public CEditSlideTransInfo() : base(UndoType.EditSlideTrans)
        {
            m_nCurrSlide = -1;
        }
    }
}
