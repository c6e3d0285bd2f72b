using System;
using System.Windows.Forms;

namespace DalvoTro
{
    /// <summary>
    /// ListView whose columns keep the width they were given: dragging a header divider does
    /// nothing.
    /// </summary>
    public class FixedColumnWidthListView : ListView
    {
        protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
        {
            e.Cancel = true;
            e.NewWidth = this.Columns[e.ColumnIndex].Width;
            base.OnColumnWidthChanging(e);
        }
    }
}
