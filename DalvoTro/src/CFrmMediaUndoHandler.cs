/*
 * Connects the shared undo logic to the media form: the base gets the form's slide list, slide
 * list view and stage when it is built, and each UI step it hands back (thumbnail, empty status,
 * undo buttons, note selection, reading and setting the playhead) is passed straight on to the
 * same FrmMedia.
 */
using System.Collections.Generic;

namespace DalvoTro
{
	/// <summary>
	/// Forwards the base undo handler's UI callbacks to the media form, which also keeps the
	/// playhead across a restore.
	/// </summary>
	class CFrmMediaUndoHandler: CBaseUndoHandler
	{
		FrmMedia m_frmMedia;
		/// <summary>
		/// frmMedia must not be null, since its members are read for the base call before this body
		/// runs.
		/// </summary>
		internal CFrmMediaUndoHandler( FrmMedia frmMedia ): base( frmMedia.SlideList, frmMedia.MediaSlideListView, frmMedia.ucStage )
		{
			m_frmMedia = frmMedia;
		}

		protected override void GenerateSlideThumbnail( int nSlideIndex )
		{
			m_frmMedia.GenerateSlideThumbnail( nSlideIndex );
		}

		protected override void UpdateToEmptySlideStatus()
		{
			m_frmMedia.UpdateToEmptySlideStatus();
		}

        public override void UpdateUndoRedoBtnStatus()
        {
            m_frmMedia.UpdateUndoRedoBtnStatus();
        }

        protected override void SelectNote(List<int> listSelectedNoteIndex)
        {
            m_frmMedia.SelectNote(listSelectedNoteIndex);
        }

        protected override int GetCurPos()
        {
            return m_frmMedia.GetCurPos();
        }

        protected override void SetNextCurPos(int nCurPos)
        {
            m_frmMedia.SetNextCurPos(nCurPos);
        }
    }
}
