/*
 * Declares two delegate types: one that takes a Color, and one that takes a bool.
 */
using System.Windows.Forms;
using System.Drawing;

namespace DalvoTro
{
    public delegate void ColorPreviewHandler(Color clr);
    public delegate void RestoreColorPreviewHandler(bool bClick);

}
