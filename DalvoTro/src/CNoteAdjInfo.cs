using System.Collections.Generic;

namespace DalvoTro
{
    /// <summary>
    /// Undo record of one slide's notes: copies of its notes, theme backgrounds and animations,
    /// the selected note indices and the hole offset; -1 means no current slide.
    /// </summary>
    public class CNoteAdjInfo : CUndoInfo
    {
        public int m_nCurrSlide;
        public List<CNoteObject> m_listNote;
        public List<CNoteObject> m_listThemeBK;
        public List<int> m_listSelectedNoteIndex;
        public List<Animation> m_aniList;
        public int m_nHoleOffset;
        public CNoteAdjInfo() : base(UndoType.NoteAdjust)
        {
            m_nCurrSlide = -1;
            m_listNote = new List<CNoteObject>();
            m_listThemeBK = new List<CNoteObject>();
            m_listSelectedNoteIndex = new List<int>();
            m_aniList = new List<Animation>();
        }
    }
}
