/*
 * Defines a grid note: a rectangle drawn through CNoteShape's DrawShape and FillShape hooks, with
 * a dashed white border, no fill and red caption text by default. Hit testing treats the grid as
 * its four edges only. GetFitRect works out where a source of a given size should sit inside the
 * note's position at a given time: by fit height, fit width or stretch, and optionally no larger
 * than the source itself. Duplicate and CopyData carry the fit settings along with the base note
 * data.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalvoTro
{
	public class CNoteGrid : CNoteShape
	{
		public GridFitMethod m_gfmFitMethod;
		public bool m_bMax1bi1;

		public CNoteGrid()
			: base(TypeOfNote.Grid)
		{
			m_bFillBackground = false;		// No interior
			m_nBorderWidth = 2;
			m_clrBorderColor = Color.White;
			m_BorderDashType = NotePenDashType.Dash;
			m_gfmFitMethod = GridFitMethod.FitHeight;	// By default, source fits height of the rect.

			m_bMax1bi1 = false;
			m_ntNoteText.m_fFontSize = 28;
			m_ntNoteText.m_strText = Lang.GetResource( "Global", "DefaultGridText" );
			m_ntNoteText.m_clrColor = Color.Red;
		}

		protected override void DrawShape( Graphics g, Pen pen, Rectangle rect, float fRatio )
		{
			g.DrawRectangle( pen, rect );
		}

		protected override void FillShape( Graphics g, Brush brush, Rectangle rect, float fRatio )
		{
			g.FillRectangle( brush, rect );
		}

		/// <summary>
		/// The position at nCurPos is first scaled to stage coordinates. A point counts as a hit
		/// only within 4 pixels of an edge, so clicks in the interior fall through.
		/// </summary>
		protected override bool PtInObject( Point pt, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY, int nCurPos )
		{
			Area rcMe = new Area(0, 0, 0, 0);
			CNoteObject.ResizeRect( GetObjPosition( nCurPos ), ref rcMe, nOffsetX, nOffsetY, fRatioX, fRatioY );

			// Select Grid as linear shape.
			if (Global.DistanceToLine(pt, new Point(rcMe.left, rcMe.top), new Point(rcMe.right, rcMe.top)) < 4 ||
				Global.DistanceToLine(pt, new Point(rcMe.right, rcMe.top), new Point(rcMe.right, rcMe.bottom)) < 4 ||
				Global.DistanceToLine(pt, new Point(rcMe.right, rcMe.bottom), new Point(rcMe.left, rcMe.bottom)) < 4 ||
				Global.DistanceToLine(pt, new Point(rcMe.left, rcMe.bottom), new Point(rcMe.left, rcMe.top)) < 4 )
			{
				return true;
			}
			return false;
		}

		public Area GetFitRect( int nCurPos, int nSrcWidth, int nSrcHeight)
		{
			Area rcCurDest = GetObjPosition( nCurPos );
			Area rcTmpDest = rcCurDest;
			switch (m_gfmFitMethod)
			{
				case GridFitMethod.FitHeight:
					// Keeps the height and resizes the width around the same centre. For example,
					// a 100x100 rect at left 0 with a 1920x1080 source gives width 100*1920/1080 =
					// 177, left 0-(177-100)/2 = -38 and right -38+177 = 139.
					int nTmpWidth = (rcCurDest.bottom - rcCurDest.top) * nSrcWidth / nSrcHeight;
					rcTmpDest.left = rcTmpDest.left - (int)((nTmpWidth - (rcCurDest.right - rcCurDest.left)) / 2);
					rcTmpDest.right = rcTmpDest.left + nTmpWidth;
					break;
				case GridFitMethod.FitWidth:
					// Mirror of the fit-height case: the width is kept and the height is derived
					// from the source ratio, centred vertically.
					int nTmpHeight = (rcCurDest.right - rcCurDest.left) * nSrcHeight / nSrcWidth;
					rcTmpDest.top = rcTmpDest.top - (int)((nTmpHeight - (rcCurDest.bottom - rcCurDest.top)) / 2);
					rcTmpDest.bottom = rcTmpDest.top + nTmpHeight;
					break;
				case GridFitMethod.StretchFit:
					// No need to change
					break;
			}

			// When set, a fitted rect wider or taller than the source becomes exactly source-sized
			// and is centred on the same point. Stretch fit is never capped.
			if (m_bMax1bi1)
			{
				if (m_gfmFitMethod == GridFitMethod.FitHeight || m_gfmFitMethod == GridFitMethod.FitWidth)
				{
					if ((rcTmpDest.right - rcTmpDest.left) > nSrcWidth || (rcTmpDest.bottom - rcTmpDest.top) > nSrcHeight)
					{
						// Shrink the rect
						rcTmpDest.left = rcTmpDest.left - (int)((nSrcWidth - (rcTmpDest.right - rcTmpDest.left)) / 2);
						rcTmpDest.right = rcTmpDest.left + nSrcWidth;
						rcTmpDest.top = rcTmpDest.top - (int)((nSrcHeight - (rcTmpDest.bottom - rcTmpDest.top)) / 2);
						rcTmpDest.bottom = rcTmpDest.top + nSrcHeight;
					}
				}
			}
			return rcTmpDest;
		}

		public override CNoteObject Duplicate()
		{
			CNoteGrid note = new CNoteGrid();
			note.CopyData( this );
			return note;
		}

		public override void CopyData( CNoteObject noteSrc, bool bApplyAttribute = false )
		{
			if (bApplyAttribute)
			{
				MessageBox.Show("CNoteGrid not implement applyAttribute");
				return;
			}

			base.CopyData( noteSrc, bApplyAttribute );
			// The grid fields are copied only from another grid; any other source note leaves them
			// as they were.
			if (noteSrc is CNoteGrid)
			{
				CNoteGrid noteGridSrc = (CNoteGrid)noteSrc;
				m_gfmFitMethod = noteGridSrc.m_gfmFitMethod;
				m_bMax1bi1 = noteGridSrc.m_bMax1bi1;
			}
		}
	}
}
