/*
 * Pen note that adds nothing to its base except Duplicate, which builds a new pen note and copies
 * data into it.
 */
using System.Drawing;

namespace DalvoTro.Notes
{
    public class CNotePen : CNoteBasePen
    {
        public CNotePen() : base(TypeOfNote.Pen)
        {
        }
        public override CNoteObject Duplicate()
        {
            CNoteBasePen note = new CNotePen();
            note.CopyData(this);

            return note;
        }
    }
}
