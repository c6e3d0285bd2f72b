/*
 * Paints a media track as the base track plus, once SetWaveGenEngine has attached a wave engine, a
 * waveform drawn through a raw device context clipped to the area right of the track header,
 * covering only the time range the ruler reports as visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro.TimeLineWndCtrl
{
	internal class CMediaTrack: CBaseTrack
	{

		internal CMediaTrack(Control ctrlParent, Color clrTrackHeader, Color clrTrackBK, string strTrackText, CRulerCtrl pRuler):base(ctrlParent, clrTrackHeader, clrTrackBK, strTrackText, pRuler)
		{
		}

		internal override void OnPaint(Graphics g)
		{
			base.OnPaint(g);

			if(m_pWaveGenEngine != null)
			{
				Rectangle rcClip = m_rcCtrl;
				rcClip.X += m_nTrackHeaderWidth;
				rcClip.Width -= m_nTrackHeaderWidth;
				g.SetClip(rcClip);
				IntPtr pDC = g.GetHdc();

				int nStartTime = 0;
				int nEndTime = 0;
				m_pRuler.GetVisibleRange(ref nStartTime, ref nEndTime);
				m_pWaveGenEngine.DrawWave(pDC, (int)rcClip.Left, (int)rcClip.Top, (int)rcClip.Right, (int)rcClip.Bottom, (int)nStartTime, (int)nEndTime);

				// The device context handle has to be released before this Graphics can be used
				// again.
				g.ReleaseHdc(pDC);
			}
		}

		internal void SetWaveGenEngine(CWaveGenEngine pWaveGenEngine)
		{
			m_pWaveGenEngine = pWaveGenEngine;
		}

		private CWaveGenEngine m_pWaveGenEngine;
	}
}
