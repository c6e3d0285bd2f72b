using System.Collections.Generic;

namespace DalvoTro
{
    /// <summary>
    /// Undo/redo history of one editor. The handler builds each pack and applies it; a new
    /// check-in empties the redo history.
    /// </summary>
    public class CUndoMgr
    {
        private IUndoHandler m_UndoHandler;
        private Stack<object> m_UndoStack;
        private Stack<object> m_RedoStack;

        public CUndoMgr(IUndoHandler undoHandler)
        {
            m_UndoHandler = undoHandler;
            m_UndoStack = new Stack<object>();
            m_RedoStack = new Stack<object>();
        }

        /// <summary>
        /// Records the state before a change of kind nType (an UndoType value).
        /// </summary>
        public void CheckInUndo(int nType, object extraInfo)
        {
            m_UndoStack.Push(m_UndoHandler.PrepareInfo(nType, extraInfo));
            m_RedoStack.Clear();
            m_UndoHandler.UpdateUndoRedoBtnStatus();
        }

        public void Undo()
        {
            if (!CanUndo())
            {
                return;
            }
            m_RedoStack.Push(m_UndoHandler.Undo(m_UndoStack.Pop()));
            m_UndoHandler.UpdateUndoRedoBtnStatus();
        }

        public void Redo()
        {
            if (!CanRedo())
            {
                return;
            }
            m_UndoStack.Push(m_UndoHandler.Redo(m_RedoStack.Pop()));
            m_UndoHandler.UpdateUndoRedoBtnStatus();
        }

        /// <summary>
        /// Takes back the last check-in whose change did not go through: Undo restores the state
        /// before it, and nothing is left to redo.
        /// </summary>
        public void CancelCheckIn()
        {
            Undo();
            m_RedoStack.Clear();
            m_UndoHandler.UpdateUndoRedoBtnStatus();
        }

        public void Reset()
        {
            m_UndoStack.Clear();
            m_RedoStack.Clear();
            m_UndoHandler.UpdateUndoRedoBtnStatus();
        }

        public bool CanUndo()
        {
            return m_UndoStack.Count > 0;
        }

        public bool CanRedo()
        {
            return m_RedoStack.Count > 0;
        }
    }
}
