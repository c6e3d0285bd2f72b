/*
 * Runs a dialog for choosing a slide transition type and an optional first parameter for it. The
 * constructor stores the incoming values and fills the image list and parameter menu. Load fills
 * the list and selects the current type. Each selection change rebuilds the parameter menu from
 * localized resources. OK writes the choices back into the internal fields, which the caller reads
 * after a DialogResult of OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DalvoTro
{
	public partial class FrmTransSetting : Form
	{
		private List<string> m_listTransID;
		internal TypeOfTrans m_ttTransType;
		internal int m_nTransDuration;
		internal int m_nTransParam0;

		internal FrmTransSetting(TypeOfTrans ttTransType, int nTransDuration, int nTransParam0)
		{
			InitializeComponent();

			m_ttTransType = ttTransType;
			m_nTransDuration = nTransDuration;
			m_nTransParam0 = nTransParam0;

			m_listTransID = new List<string>();
			// One ID per enum value from 0 through Cover. These IDs are the resource keys for the
			// list captions.
			for (int i = 0; i < (int)TypeOfTrans.Cover + 1; i++)
			{
				m_listTransID.Add(((TypeOfTrans)i).ToString());
			}

			// Images must be added in enum order, because each list item's ImageIndex is cast
			// straight back to TypeOfTrans, so the image slot doubles as the stored type.
			SlideImgList.Images.Add(Properties.Resources.TransNone);
			SlideImgList.Images.Add(Properties.Resources.TransFade);
			SlideImgList.Images.Add(Properties.Resources.TransPush);
			SlideImgList.Images.Add(Properties.Resources.TransWipe);
			SlideImgList.Images.Add(Properties.Resources.TransSplit);
			SlideImgList.Images.Add(Properties.Resources.TransUncover);
			SlideImgList.Images.Add(Properties.Resources.TransCover);

			// Each menu item's Tag is its own index, and that index becomes the stored parameter
			// on OK.
			for (int i = 0; i < Param0MenuStrip.Items.Count; i++)
			{
				Param0MenuStrip.Items[i].Tag = i;
				Param0MenuStrip.Items[i].Click += new EventHandler(Param0ToolStripMenuItem_Click);
			}
		}

		private void InitialText()
		{
			this.Text = Lang.GetResource(this.Name, "FrmTransSetting", "");

			BtnOk.Text = Lang.GetResource("frmCommon", "btnOK", "");
			BtnCancel.Text = Lang.GetResource("frmCommon", "btnCancel", "");
		}


		private void FrmTransSetting_Load(object sender, EventArgs e)
		{
			InitialText();
			ListViewTransType.m_bEnableSelectEmpty = false;
			for (int i = 0; i < m_listTransID.Count; i++)
			{
				// Uncover is never offered in the list, but it keeps its image slot so the indices
				// stay aligned.
				if (i != (int)TypeOfTrans.Uncover)
				{
					ListViewItem item = new ListViewItem(Lang.GetResource(this.Name, m_listTransID[i], ""));
					item.ImageIndex = i;
					ListViewTransType.Items.Add(item);
				}
			}

			foreach (ListViewItem item in ListViewTransType.Items)
			{
				// Setting Selected raises SelectedIndexChanged, which rebuilds the menu and resets
				// the button to slot 0; the block below then restores the stored parameter.
				if (item.ImageIndex == (int)m_ttTransType)
				{
					item.Selected = true;
					break;
				}
			}

			// An index past the four menu slots leaves the button at slot 0. For example,
			// m_nTransParam0 = 2 shows slot 2's localized text with Tag 2.
			if (Param0MenuStrip.Items.Count > m_nTransParam0)
			{
				BtnTransParam0.Text = Param0MenuStrip.Items[m_nTransParam0].Text;
				BtnTransParam0.Tag = Param0MenuStrip.Items[m_nTransParam0].Tag;
			}	
			

		}

		private void BtnOk_Click(object sender, EventArgs e)
		{
			ListViewItem item = ListViewTransType.SelectedItems[0];
			m_ttTransType = (TypeOfTrans)item.ImageIndex;

			// A hidden button means the chosen type has no parameter options, so 0 is stored.
			if (BtnTransParam0.Visible) 
			{
				m_nTransParam0 = (int)BtnTransParam0.Tag;	
			}
			else
			{
				m_nTransParam0 = 0;
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void ListViewTransType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ListViewTransType.SelectedItems.Count > 0)
			{
				ListViewItem item = ListViewTransType.SelectedItems[0];
				TypeOfTrans ttTransType = (TypeOfTrans)item.ImageIndex;
				int nParam0Items = 0;
				// Slot i is shown only when the resource "<type>_Param0_<i>" is non-empty. For
				// example, two such entries show slots 0 and 1 and hide slots 2 and 3.
				for (int i = 0; i < Param0MenuStrip.Items.Count; i++)
				{
					string param0Name = ttTransType.ToString() + "_Param0_" + i.ToString();
					string param0 = Lang.GetResource(this.Name, param0Name, "");
					if (param0 != "")
					{
						if (i == 0)
						{
							BtnTransParam0.Text = param0;
							BtnTransParam0.Tag = 0;
						}
						nParam0Items++;
						Param0MenuStrip.Items[i].Text = param0;
						Param0MenuStrip.Items[i].Visible = true;
					}
					else
					{
						Param0MenuStrip.Items[i].Visible = false;
					}
				}

				BtnTransParam0.Visible = nParam0Items > 0;

			}
		}

		void Param0ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// All four menu items share this handler, and the Tag set in the constructor carries
			// the slot index.
			ToolStripMenuItem item = (ToolStripMenuItem) sender;
			BtnTransParam0.Text = item.Text;
			BtnTransParam0.Tag = item.Tag;
		}

		private void BtnTransParam0_Click(object sender, EventArgs e)
		{
			// Opens the menu at the button's top-right corner, converted from form client
			// coordinates to screen coordinates.
			Point m_position = new Point(BtnTransParam0.Right, BtnTransParam0.Top);
			m_position = this.PointToScreen(m_position);
			Param0MenuStrip.Show(m_position);
		}

	}
}
