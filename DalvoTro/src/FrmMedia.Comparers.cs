/*
 * Two IComparer implementations for ListViewItem objects, used to order list items either by their
 * current index in the ListView or by the start time of the note stored in each item's Tag. Both
 * expect non-null ListViewItem arguments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using AxFSSCIP2Lib;

namespace DalvoTro
{
	public partial class FrmMedia : Form
    {	

        public class listViewItemComparer : IComparer
        {
            public int Compare(Object x, Object y)
            {
                ListViewItem lvItemLHS = x as ListViewItem;
                ListViewItem lvItemRHS = y as ListViewItem;

                if (lvItemLHS.Index < lvItemRHS.Index)
                    return -1;
                else if (lvItemLHS.Index > lvItemRHS.Index)
                    return 1;
                else 
                    return 0;
            }
        }

        public class NoteTimeComparer : IComparer
        {
            public int Compare(Object x, Object y)
            {
                ListViewItem lvItemLHS = x as ListViewItem;
                ListViewItem lvItemRHS = y as ListViewItem;

                // Tag must hold a CNoteObject, otherwise this cast throws. Notes with equal start
                // times compare as 0, so their relative order depends on the sort that uses this
                // comparer.
                CNoteObject noteLHS = (CNoteObject)lvItemLHS.Tag;
                CNoteObject noteRHS = (CNoteObject)lvItemRHS.Tag;


                if (noteLHS.m_nStartTime < noteRHS.m_nStartTime)
                    return -1;
                else if (noteLHS.m_nStartTime > noteRHS.m_nStartTime)
                    return 1;
                else
                    return 0;
            }
        }
    }
}
