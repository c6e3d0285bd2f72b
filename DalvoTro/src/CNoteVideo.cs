/*
 * Represents a video note whose pixels come from a shared player control. In thumbnail draw mode
 * it returns its stored thumbnail. Otherwise it has the static fsplayer paint the current frame
 * into a cached bitmap. That bitmap is static, so every video note shares it. Copying duplicates
 * the video settings and clones the thumbnail rather than sharing it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace DalvoTro.Notes
{
	public class CNoteVideo : CNoteMultiPos
	{
		public string m_strFilePath;
		public int m_nVideoWidth;
		public int m_nVideoHeight;
		public int m_nVideoDuration;
		public int m_nVideoStartPos;
		public bool m_bUseAudio;
		private static Bitmap m_bmpSrc = null;
		public Bitmap m_bmpThumbnail;
		public static AxPLAYERLib.AxocxPlayer fsplayer = null;

		public CNoteVideo( string strReferencePath ) : base( strReferencePath, TypeOfNote.Video )
		{
			m_bUseAudio = true;
		}

		public override Bitmap GetSourceBitmap()
		{
			Bitmap bmpRet = null;
			if (LayerWnd.m_DrawMode == NoteDrawMode.Draw_Thumbnail)
			{
				// This thumbnail has been scaled down.
				bmpRet = m_bmpThumbnail;
			}
			else
			{
				// The cache is reallocated only when the requested size differs. Otherwise the
				// same bitmap is overwritten, so a bitmap returned earlier by any video note
				// changes on the next call.
				if (m_bmpSrc == null || m_bmpSrc.Width != m_nVideoWidth || m_bmpSrc.Height != m_nVideoHeight)
				{
					// Compare with m_nVideoWidth & m_nVideoHeight to make sure they are equal to the cache size
					m_bmpSrc = new Bitmap( m_nVideoWidth, m_nVideoHeight, PixelFormat.Format24bppRgb );
				}
				using (Graphics g = Graphics.FromImage(m_bmpSrc))
				{
					// The player paints through a GDI device context, so the Graphics' HDC is
					// borrowed and released before the Graphics is disposed.
					IntPtr lDestDC = g.GetHdc();
					fsplayer.ExportVideoFileFrame( lDestDC );
					g.ReleaseHdc( lDestDC );
				}
				bmpRet = m_bmpSrc;
			}
			return bmpRet;
		}

		public override CNoteObject Duplicate()
		{
			CNoteVideo note = new CNoteVideo( m_strReferencePath );
			note.CopyData( this );
			return note;
		}

		public override void CopyData( CNoteObject noteSrc, bool bApplyAttribute = false )
		{
			base.CopyData( noteSrc, bApplyAttribute );
			if (noteSrc is CNoteVideo)
			{
				CNoteVideo noteVideoSrc = (CNoteVideo)noteSrc;
				m_strFilePath = noteVideoSrc.m_strFilePath;
				m_nVideoWidth = noteVideoSrc.m_nVideoWidth;
				m_nVideoHeight = noteVideoSrc.m_nVideoHeight;
				m_nVideoDuration = noteVideoSrc.m_nVideoDuration;
				m_nVideoStartPos = noteVideoSrc.m_nVideoStartPos;
				m_bUseAudio = noteVideoSrc.m_bUseAudio;
				if (noteVideoSrc.m_bmpThumbnail != null)
				{
					m_bmpThumbnail = (Bitmap)noteVideoSrc.m_bmpThumbnail.Clone();
				}
			}
		}

		public override void GetSourceSize( ref int nWidth, ref int nHeight )
		{
			nWidth = m_nVideoWidth;
			nHeight = m_nVideoHeight;
		}
	}
}
