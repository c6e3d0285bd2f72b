namespace DalvoTro
{
    /// <summary>
    /// Base of the undo records: the kind of change and the cursor position to restore;
    /// -1 means no position.
    /// </summary>
    public class CUndoInfo
    {
        public UndoType m_nType;
        public int m_nCurPos;

        public CUndoInfo(UndoType nType)
        {
            m_nType = nType;
            m_nCurPos = -1;
        }
    }
}
