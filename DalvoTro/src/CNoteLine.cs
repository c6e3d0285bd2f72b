/*
 * Draws a straight line note from the top-left to the bottom-right corner of its rectangle, with
 * pen width, colour, dash style and an optional cap at each end. DrawNoteRect scales the stored
 * rectangle to the stage and fades the colour by the note's current alpha. It then attaches caps
 * built by GetPenCap. Selection shows only two endpoint handles, and hit testing measures distance
 * to the segment rather than to a box. NormalizeRect is overridden to do nothing, so the two
 * stored corners stay as the line's endpoints.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DalvoTro
{
	public class CNoteLine : CNoteObject
	{
		private const float BASE_CIRCLE_WIDTH = 3;
		public int m_nPenWidth;
		public Color m_clrPenColor;

		// For arrow.
		public TypeOfPenCap m_penStartCap;
		public TypeOfPenCap m_penEndCap;
		public NotePenDashType m_nDashType;
		public bool m_bArrow;	// This attribute duplicates with m_penStartCap and m_penEndCap. Use Cap to represent the arrow. obsolete after version 1.2.

		public CNoteLine( TypeOfNote type = TypeOfNote.Line )
			: base(type)
		{
			m_nPenWidth = 1;
			m_clrPenColor = Color.Black;
			m_penStartCap = TypeOfPenCap.NoArrow;
			m_penEndCap = TypeOfPenCap.NoArrow;
			m_nDashType = NotePenDashType.Solid;
			m_bArrow = false;
		}

		/// <summary>
		/// Six of the eight slots hold zero-size rectangles, so only slot 0 (start) and slot 4
		/// (end) carry 7x7 handles centred on the endpoints.
		/// </summary>
		protected override void GenerateResizeHandle( Rectangle rect, List<Rectangle> listRect )
		{
			// Top-left and bottom-right endpoints.
			Rectangle rectLeft = new Rectangle(rect.Left - 3, rect.Top - 3, 7, 7);
			Rectangle rectRight = new Rectangle(rect.Right - 3, rect.Bottom - 3, 7, 7);

			Rectangle rectEmpty = new Rectangle(0, 0, 0, 0);
			listRect.Add(rectLeft);
			listRect.Add(rectEmpty);
			listRect.Add(rectEmpty);
			listRect.Add(rectEmpty);
			listRect.Add(rectRight);
			listRect.Add(rectEmpty);
			listRect.Add(rectEmpty);
			listRect.Add(rectEmpty);
		}

		public override void DrawNoteRect( Graphics g, long lCurTime, int nOffsetX, int nOffsetY, int nWidth, int nHeight, int nSrcWidth, int nSrcHeight )
		{
			// Adjust the rect to the Stage control.
			float fRatioX = (float)(nWidth - nOffsetX * 2) / (float)nSrcWidth;
			float fRatioY = (float)(nHeight - nOffsetY * 2) / (float)nSrcHeight;

			// Zero alpha means the note is invisible at this time, so the method returns before
			// any pen is created.
			int nPercentage = GetCurAlpha((int)lCurTime);
			if (nPercentage == 0)
				return;

			// Create a pen
			Pen pen = CNoteObject.GiveMeAPen(ComputeCurColor(nPercentage, m_clrPenColor), m_nPenWidth * fRatioX, m_nDashType);

			// GetPenCap returns null for NoArrow, in which case this end of the pen keeps its
			// default cap.
			using (CustomLineCap startCap = GetPenCap(m_penStartCap))
			{
				if (startCap != null)
				{
					pen.CustomStartCap = startCap;
				}
			}

			using (CustomLineCap endCap = GetPenCap(m_penEndCap))
			{
				if (endCap != null)
				{
					pen.CustomEndCap = endCap;
				}
			}

			Area rcLine = new Area(0, 0, 0, 0);
			CNoteObject.ResizeRect(m_rcRect, ref rcLine, nOffsetX, nOffsetY, fRatioX, fRatioY);

			g.DrawLine(pen, new Point(rcLine.left, rcLine.top), new Point(rcLine.right, rcLine.bottom));
			pen.Dispose();
		}

		public override void NormalizeRect()
		{
		}

		protected override bool PtInObject( Point pt, int nOffsetX, int nOffsetY, float fRatioX, float fRatioY, int nCurPos )
		{
			Area rcMe = new Area(0, 0, 0, 0);
			CNoteObject.ResizeRect( GetObjPosition( nCurPos ), ref rcMe, nOffsetX, nOffsetY, fRatioX, fRatioY );

			// Use touch distance. for tablet.
			if (Global.DistanceToLine(pt, new Point(rcMe.left, rcMe.top), new Point(rcMe.right, rcMe.bottom)) - m_nPenWidth / 2 < BASE_CIRCLE_WIDTH)
				return true;
			return false;
		}

		protected override void DrawSelectOutline( Graphics g, Rectangle rect, float fRatio )
		{
			// For selected line, we just draw the two endpoints, using resize handle.
			Pen pen = new Pen( Color.Black );
			Brush brush = new SolidBrush( Color.White );

			List<Rectangle> listHandle = new List<Rectangle>();
			GenerateResizeHandle( rect, listHandle);
			foreach (Rectangle rctHandle in listHandle)
			{
				// The zero-width test skips the six empty handle slots.
				if (rctHandle.Width > 0)
				{
					g.FillRectangle( brush, rctHandle.Left, rctHandle.Top, rctHandle.Width, rctHandle.Height );
					g.DrawRectangle( pen, rctHandle.Left, rctHandle.Top, rctHandle.Width - 1, rctHandle.Height - 1);
				}
			}

			pen.Dispose();
			brush.Dispose();
		}

		/// <summary>
		/// AdjustableArrowCap sizes are multiples of the pen width, so the factor shrinks as the
		/// pen thickens. Width 1 gives a head 6 wide, while width 5 gives 4 x 5 = 20.
		/// </summary>
		private float GetArrowCapWidth()
		{
			if (m_nPenWidth == 1)
				return 6;
			if (m_nPenWidth == 2)
				return 5;
			return 4;
		}

		protected CustomLineCap GetPenCap( TypeOfPenCap penCap )
		{
			switch(penCap)
			{
				case TypeOfPenCap.OpenArrow:
					float fOpenArrowWidth = GetArrowCapWidth();
					// Passing false leaves the head unfilled, giving an open arrow; the Arrow case
					// below uses the filled default.
					return new AdjustableArrowCap(fOpenArrowWidth, fOpenArrowWidth, false);
				case TypeOfPenCap.Arrow:
					float fArrowWidth = GetArrowCapWidth();
					return new AdjustableArrowCap( fArrowWidth, fArrowWidth );
				case TypeOfPenCap.OvalArrow:
					{
						// Create an oval cap anchor 
						GraphicsPath ptOval = new GraphicsPath();
						const float fOvalRadius = 3;
						// The ellipse is centred on the line's end point, with a diameter of 3 pen
						// widths. It is passed as the fill path, so it draws as a solid dot.
						ptOval.AddEllipse( -fOvalRadius/2, -fOvalRadius/2, fOvalRadius, fOvalRadius );

						CustomLineCap ovalCap = new CustomLineCap( ptOval, null );
						return ovalCap;
					}
			}
			// NoArrow and any unlisted value give null, meaning no custom cap.
			return null;
		}

		public override CNoteObject Duplicate()
		{
			CNoteLine note = new CNoteLine( TypeOfNote.Line );
			note.CopyData( this );
			return note;
		}

		public override void CopyData( CNoteObject noteSrc,bool bApplyAttribute=false )
		{
			base.CopyData( noteSrc, bApplyAttribute );
			// Line fields are copied only from another line note, including the obsolete m_bArrow.
			if (noteSrc is CNoteLine)
			{
				CNoteLine noteLineSrc = (CNoteLine)noteSrc;
				m_nPenWidth = noteLineSrc.m_nPenWidth;
				m_clrPenColor = noteLineSrc.m_clrPenColor;
				m_penStartCap = noteLineSrc.m_penStartCap;
				m_penEndCap = noteLineSrc.m_penEndCap;
				m_nDashType = noteLineSrc.m_nDashType;
				m_bArrow = noteLineSrc.m_bArrow;
			}
		}
	}
}
