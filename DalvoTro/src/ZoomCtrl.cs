/*
 * Combines a zoom slider, a percent label and out, in and fit buttons into one control that
 * reports zoom changes to its host. Slider moves and button steps update the label, leave fit mode
 * and raise ValueChange. The fit button enters fit mode and raises FitModeChange. Fit mode starts
 * on.
 */
using System;
using System.Windows.Forms;

namespace DalvoTro
{
	public partial class ZoomCtrl : UserControl
	{
		public event EventHandler FitModeChange;
		public event EventHandler ValueChange;

		public ZoomCtrl()
		{
			InitializeComponent();
			m_bFitMode = true;
		}

		#region Control Event
		private void zoomSlider_ValueChange(object sender, EventArgs e)
		{
			ZoomRatioLbl.Text = ZoomSlider.Value.ToString() + "%";
			m_bFitMode = false;
			if (ValueChange != null)
				ValueChange(this, new EventArgs());
		}

		/// <summary>
		/// Steps down to the next lower multiple of 10: 130 becomes 120, 137 becomes 130.
		/// </summary>
		private void ZoomOutBtn_Click(object sender, EventArgs e)
		{
			int iOldValue = ZoomSlider.Value;

			// Decrease 10 and make the value in a multiple 10
			if (ZoomSlider.Value % 10 == 0)
				ZoomSlider.Value -= 10;
			else
				ZoomSlider.Value = (ZoomSlider.Value / 10) * 10;

			ZoomRatioLbl.Text = ZoomSlider.Value.ToString() + "%";
			m_bFitMode = false;
			// Comparing with the old value means a step that leaves the value unchanged raises no
			// event.
			if (ValueChange != null && iOldValue != ZoomSlider.Value)
				ValueChange(this, new EventArgs());
		}

		/// <summary>
		/// Adds 10, then rounds down to a multiple of 10: 137 becomes 140, and 130 becomes 140.
		/// </summary>
		private void ZoomInBtn_Click(object sender, EventArgs e)
		{
			int iOldValue = ZoomSlider.Value;

			// Increase 10 and make the value in a multiple 10
			ZoomSlider.Value += 10;
			if (ZoomSlider.Value % 10 != 0)
				ZoomSlider.Value = (ZoomSlider.Value / 10) * 10;

			ZoomRatioLbl.Text = ZoomSlider.Value.ToString() + "%";
			m_bFitMode = false;
			if (ValueChange != null && iOldValue != ZoomSlider.Value)
				ValueChange(this, new EventArgs());
		}

		/// <summary>
		/// Raises FitModeChange only when switching into fit mode, so repeated clicks do nothing.
		/// </summary>
		private void ZoomFitBtn_Click(object sender, EventArgs e)
		{
			if (!m_bFitMode)
			{
				m_bFitMode = true;

				if (FitModeChange != null)
					FitModeChange(this, new EventArgs());
			}
		}
		#endregion

		#region Public Method
		public bool FitMode
		{
			get { return m_bFitMode; }
			set { m_bFitMode = value; }
		}

		public int Value
		{
			get { return ZoomSlider.Value; }

			// Updates the label here, but neither clears fit mode nor raises ValueChange itself.
			set
			{
				ZoomSlider.Value = value;
				ZoomRatioLbl.Text = ZoomSlider.Value.ToString() + "%";
			}
		}

		public int BlockedMaxSize
		{
			get { return ZoomSlider.BlockedMaxSize; }
			set { ZoomSlider.BlockedMaxSize = value; }
		}


		public int MinPosition
		{
			get { return ZoomSlider.MinPosition; }
			set { ZoomSlider.MinPosition = value; }
		}

		public int MaxPosition
		{
			get { return ZoomSlider.MaxPosition; }
			set { ZoomSlider.MaxPosition = value; }
		}

		public void SetPositionMap(float[] arrayPositionMap, int[] arrayRatioMap)
		{
			ZoomSlider.SetPositionMap(arrayPositionMap, arrayRatioMap);
		}
		#endregion

		#region Private
		private bool m_bFitMode = true;
		#endregion
	}
}
