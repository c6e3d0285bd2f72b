using System;
using System.Windows.Forms;

namespace DalvoTro
{
    /// <summary>
    /// ListView that paints through a back buffer, so redrawing the thumbnails does not flicker.
    /// </summary>
    public class ListViewNF : ListView
    {
        /// <summary>
        /// Index where dragged items are dropped.
        /// </summary>
        public int m_nDropIndex;

        public ListViewNF()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
