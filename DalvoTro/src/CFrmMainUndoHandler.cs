/*
 * Connects the shared undo logic of CBaseUndoHandler to the main form. The base gets the form's
 * slide list, slide list view and stage, and the thumbnail, empty-slide and button-state hooks
 * call the matching FrmMain methods.
 */
using System.Collections.Generic;

namespace DalvoTro
{
	class CFrmMainUndoHandler: CBaseUndoHandler
	{
		FrmMain m_frmMain;
		internal CFrmMainUndoHandler( FrmMain frmMain ): base( frmMain.SlideList, frmMain.MediaSlideListView, frmMain.ucStage )
		{
			m_frmMain = frmMain;
		}

		protected override void GenerateSlideThumbnail( int nSlideIndex )
		{
			m_frmMain.GenerateSlideThumbnail( nSlideIndex );
		}

		protected override void UpdateToEmptySlideStatus()
		{
			m_frmMain.UpdateToEmptySlideStatus();
		}

        public override void UpdateUndoRedoBtnStatus()
        {
            m_frmMain.UpdateUndoRedoBtnStatus();
        }

        /// <summary>
        /// Left empty, so this handler restores no note selection.
        /// </summary>
        protected override void SelectNote(List<int> listSelectedNoteIndex)
        {
            
        }
    }
}
