/*
 * Holds two plain value types. VideoInfo records a video file's format, frame size, display ratio,
 * duration and bit rate. Area is a rectangle stored as four edges that can be reordered in place.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace DalvoTro
{
	public struct VideoInfo
	{
		public string FilePath;
		public string FormatString;
		public bool Interlaced;		// True: script. False: Progress
		public int Width;
		public int Height;
		public int DisplayRatioW;
		public int DisplayRatioH;
		public int DurationInSec;
		public int BitRateInKb;

		public VideoInfo( string Filename )
		{
			FilePath = Filename;
			FormatString = "";
			Interlaced = false;		// True: script. False: Progress
			Width = 0;
			Height = 0;
			DisplayRatioW = 0;
			DisplayRatioH = 0;
			// DurationInSec starts at -1 rather than 0, unlike the other numeric fields, so an
			// unset duration differs from a zero one.
			DurationInSec = -1;
			BitRateInKb = 0;
		}
	}

	public struct Area
	{
		public int top;
		public int right;
		public int bottom;
		public int left;

		public Area( int left, int top, int right, int bottom )
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}

		/// <summary>
		/// Each axis is checked on its own. For example, left 10 and right 4 become left 4 and
		/// right 10, and top and bottom stay as they are if already ordered.
		/// </summary>
		public void NormalizeRect()
		{
			if (left > right)
			{
				int t = left;
				left = right;
				right = t;
			}
			if (top > bottom)
			{
				int t = top;
				top = bottom;
				bottom = t;
			}
		}
	}
}
