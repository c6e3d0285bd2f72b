/*
 * Draws a 21-segment level meter as coloured picture boxes laid over a panel. The constructor
 * builds and positions them once, and SetVolume shows a leading run in proportion to a 0–100
 * value.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DalvoTro
{
	public class VolumeBar
	{
		private PictureBox[] _picBoxAry = new PictureBox[21];

		public VolumeBar(Panel backPanel)
		{

			for (int i = 0; i < _picBoxAry.Length; i++)
			{
				_picBoxAry[i] = new PictureBox();
				_picBoxAry[i].Visible = false;
				_picBoxAry[i].Parent = backPanel.Parent;
				_picBoxAry[i].BorderStyle = BorderStyle.Fixed3D;
				_picBoxAry[i].BringToFront();
				// A panel 274 pixels wide gives (274-64)/21 = 10, plus 4, for a 14-pixel segment.
				_picBoxAry[i].Width = Convert.ToInt32((backPanel.Width - 64) / 21.0) + 4;
				_picBoxAry[i].Height = backPanel.Height;
				_picBoxAry[i].Top = backPanel.Top;
				if (i == 0)
				{
					_picBoxAry[i].Left = backPanel.Left;
				}
				else
				{
					// Each segment overlaps the previous one by one pixel so that their borders
					// merge.
					_picBoxAry[i].Left = _picBoxAry[i - 1].Left + _picBoxAry[i - 1].Width - 1;
				}
				if (i < 2)
				{
					_picBoxAry[i].BackColor = Color.Yellow;
				}
				else if (i < 13)
				{
					_picBoxAry[i].BackColor = Color.Lime;
				}
				else
				{
					_picBoxAry[i].BackColor = Color.Red;
				}
			}
			// Resizes the panel so that it ends exactly at the last segment's right edge.
			backPanel.Width = _picBoxAry[20].Left + _picBoxAry[20].Width - backPanel.Left;
		}

		public void SetVolume(int value)
		{
			// The result is truncated: a value of 50 gives 10.5, so 10 segments show; 100 or more
			// shows all of them.
			int nLimit = (int)((value / 100.0) * _picBoxAry.Length);
			for (int i = 0; i < _picBoxAry.Length; i++)
			{
				if (i < nLimit)
				{
					_picBoxAry[i].Visible = true;
				}
				else
				{
					_picBoxAry[i].Visible = false;
				}
			}
		}
	}
}
