/*
 * Owner-draws list items as thumbnails framed by a nine-grid shadow, with a centered label below
 * each. The thumbnail comes from a Slide's BmpThumb or from a Bitmap stored in the item's Tag, and
 * slides marked Inwards get a "..." prefix. The label-edit overrides record which item is being
 * edited so drawing skips its text. WndProc drops mouse button messages that land outside every
 * item unless m_bEnableSelectEmpty is set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DalvoTro
{
	public class SlideListView : ListViewNF
	{
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SlideListView
			// 
			this.LabelEdit = true;
			this.OwnerDraw = true;
			this.ResumeLayout(false);

		}

		public SlideListView()
		{
			// -1 marks that no label is being edited, since item indices start at zero.
			this.m_nEditingLabel = -1;
		}

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            if (this.Enabled)
            {
                e.DrawBackground();
            }
            else
            {
                // A disabled list gets a flat light gray background instead of the normal one.
                Brush brush = new SolidBrush(Color.FromArgb(240, 240, 240));
                e.Graphics.FillRectangle(brush, e.Bounds);
                brush.Dispose();
            }

            Bitmap bmpThumb = null;
            if (e.Item.Tag is Slide)
                bmpThumb = ((Slide)e.Item.Tag).BmpThumb;
            else if (e.Item.Tag is Bitmap)
                bmpThumb = (Bitmap)e.Item.Tag;
            if (bmpThumb != null && this.LargeImageList != null)
            {
                Rectangle rcIcon = e.Item.GetBounds(ItemBoundsPortion.Icon);
                rcIcon.Inflate(-6, -6);
                // The icon area, shrunk 6 pixels per side, gets a box 12 pixels smaller than the
                // image list's image size centered in it; a 120 by 90 image size gives a 108 by 78
                // box that the thumbnail is then fitted into.
                Rectangle rcDrawDest = new Rectangle(rcIcon.Left + (rcIcon.Width - (this.LargeImageList.ImageSize.Width - 12)) / 2, rcIcon.Top + (rcIcon.Height - (this.LargeImageList.ImageSize.Height - 12)) / 2, this.LargeImageList.ImageSize.Width - 12, this.LargeImageList.ImageSize.Height - 12);
                Rectangle rcDest = Global.ComputeFitRect(rcDrawDest, bmpThumb.Width, bmpThumb.Height);
                Rectangle rcShadow = rcDest;
                // Growing the fitted rectangle by 6 on each side leaves room for the shadow's 6
                // pixel nine-grid edges around the thumbnail.
                rcShadow.Inflate(6, 6);

                Image imgShadow = Properties.Resources.listview_shadow;
                if (!this.Enabled)
                    imgShadow = Properties.Resources.listview_disable_shadow;
                Global.DrawNineGrid(e.Graphics, rcShadow, imgShadow, 6, 6, 6, 6);

                e.Graphics.DrawImage(bmpThumb, rcDest);
                if (e.Item.Selected)
                {
                    // A half-transparent blue layer over the thumbnail marks selection.
                    Brush brush = new SolidBrush(Color.FromArgb(127, 50, 152, 255));
                    e.Graphics.FillRectangle(brush, rcDest);
                }
            }

            Rectangle rcLabel;
            rcLabel = e.Item.GetBounds(ItemBoundsPortion.Label);
            Rectangle rcIcon2 = e.Item.GetBounds(ItemBoundsPortion.Icon);
            // The label takes the icon's horizontal span so the text is centered under the
            // thumbnail.
            rcLabel.X = rcIcon2.X;
            rcLabel.Width = rcIcon2.Width;

            string text = "";
            if (e.Item.Tag is Slide)
            {
                Slide pPage = (Slide)e.Item.Tag;
                text = pPage.Inwards ? "..." : "";
            }

            // The item being edited is left without text so it does not show behind the edit box.
            if (e.ItemIndex != this.m_nEditingLabel)
            {
                TextRenderer.DrawText(e.Graphics, text + e.Item.Text, e.Item.Font, rcLabel, e.Item.ForeColor, TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
            }
        }

		protected override void OnAfterLabelEdit(LabelEditEventArgs e)
		{
			this.m_nEditingLabel = -1;
			base.OnAfterLabelEdit(e);
		}

		protected override void OnBeforeLabelEdit(LabelEditEventArgs e)
		{
			this.m_nEditingLabel = e.Item;
			base.OnBeforeLabelEdit(e);
		}

		protected override void WndProc(ref Message m)
		{
			// Messages 513 to 521 are the Win32 mouse button down, up and double-click messages.
			if (!m_bEnableSelectEmpty && m.Msg >= 513 && m.Msg <= 521)
			{
                Point pt;
                ListViewHitTestInfo info;
                IntPtr lParam = m.LParam;
                // lParam holds x in its low 16 bits and y in its high 16 bits, so 0x00280064 gives
                // the point (100, 40).
                pt = new Point(lParam.ToInt32() & 65535, m.LParam.ToInt32() >> 16);

				info = this.HitTest(pt);
				switch (info.Location)
				{
				// A press or click that misses every item returns without reaching the base class,
				// so clicking empty space does not clear the selection.
				case ListViewHitTestLocations.None:
				case ListViewHitTestLocations.BelowClientArea:
				case ListViewHitTestLocations.RightOfClientArea:
				case ListViewHitTestLocations.LeftOfClientArea:
				case ListViewHitTestLocations.AboveClientArea:
					return;
				}
			}

			base.WndProc(ref m);
		}

		int m_nEditingLabel;

		/// <summary>
		/// When set, clicks on empty space reach the list too (and clear the selection).
		/// </summary>
		public bool m_bEnableSelectEmpty;
	}
}
