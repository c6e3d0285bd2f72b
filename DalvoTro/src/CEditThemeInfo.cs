using System.Collections.Generic;

namespace DalvoTro
{
    /// <summary>
    /// Undo record of a theme change: the theme and a copy of every slide.
    /// </summary>
    public class CEditThemeInfo : CUndoInfo
    {
        public ThemeInfo m_ThemeInfo;
        public List<Slide> m_SlideList;
        public CEditThemeInfo() : base(UndoType.EditTheme)
        {
            m_SlideList = new List<Slide>();
        }
    }
}
