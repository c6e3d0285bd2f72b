/*
 * Shows a rectangular region that the user can move and resize with the mouse, kept within size
 * limits and the control's client area. While the mouse hovers, HitTest picks the handle under the
 * pointer and sets the cursor. MouseDown saves the start point and the current rectangle, and
 * later left-button moves resize or move the region relative to that saved state, raising the
 * boundary-changed event each time. A click on the close icon raises the event with true and hides
 * the control. While m_bRecording is true, no handle is hit and no icons are drawn, so the region
 * is fixed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DalvoTro.Notes;

namespace DalvoTro
{
    class RecordRegionIndicator : RegionIndicator
    {
        #region Properties

         /// <summary>
         /// Size limits set once in the constructor. The setter clamps to all four, but
         /// RegionAdjust enforces only the minimums.
         /// </summary>
         readonly int WIDTHMIN;
         readonly int WIDTHMAX;
         readonly int HEIGHTMIN;
         readonly int HEIGHTMAX;
         /// <summary>
         /// When true, HitTest always reports None and OnPaint skips the move and close icons, so
         /// the region cannot be dragged, resized or closed.
         /// </summary>
         public bool m_bRecording { get; set; }
         
        public override Rectangle RegionBondary
        {
            get { return base.RegionBondary; }
            set
            {
                
                Rectangle rcToChange = value;

                // Width and height are first clamped into their min and max range, then rounded
                // down to a multiple of 4. Example: with limits 100 and 1920, a width of 803 stays
                // 803 after clamping and becomes 800.
                rcToChange.Width = Math.Min(value.Width, WIDTHMAX);
                rcToChange.Width = Math.Max(rcToChange.Width, WIDTHMIN);

                rcToChange.Height = Math.Min(value.Height, HEIGHTMAX);
                rcToChange.Height = Math.Max(rcToChange.Height, HEIGHTMIN);

                rcToChange.Width = rcToChange.Width - rcToChange.Width % 4;
                rcToChange.Height = rcToChange.Height - rcToChange.Height % 4;

                regionBondary = rcToChange;

                // Setting the boundary from code raises the change event with false, the same flag
                // used during mouse drags. Only the close click passes true.
                OnRegionBondaryChanged(new RegionBondaryChangedEventArgs(regionBondary, false));
            }
        }
        #endregion

        #region Member variables
        /// <summary>
        /// Handle under the pointer. It is set by HitTest while hovering and stays fixed during a
        /// drag, because the drag branch of MouseMove does not hit-test again.
        /// </summary>
        TypeOfHandle typeOfHandle = TypeOfHandle.None;
        /// <summary>
        /// Drag start point and the rectangle at that moment. Drag offsets are measured from these,
        /// so repeated MouseMove events do not build on each other.
        /// </summary>
        Point mouseDownPt = new Point();
        Rectangle oldRegionBondary = new Rectangle() ;
        #endregion

        #region Constructors
        public RecordRegionIndicator(int WIDTHMIN, int WIDTHMAX, int HEIGHTMIN, int HEIGHTMAX)
        {
            m_bRecording = false;
            this.WIDTHMIN   = WIDTHMIN;
            this.WIDTHMAX   = WIDTHMAX;
            this.HEIGHTMIN  = HEIGHTMIN;
            this.HEIGHTMAX  = HEIGHTMAX;
            this.MouseMove += new MouseEventHandler(RecordRegionIndicator_MouseMove);
            this.MouseLeave += new EventHandler(RecordRegionIndicator_MouseLeave);
            this.MouseDown += new MouseEventHandler(RecordRegionIndicator_MouseDown);
            this.MouseClick += new MouseEventHandler(RecordRegionIndicator_MouseClick);
        }
        #endregion

        #region Internal Methods
        void HitTest(Point pt, ref TypeOfHandle nHandleType)
        {
            Rectangle realRect = regionBondary;

            // The hit area is the region grown by the pen width on every side, so the border
            // strips lie over the drawn frame and not inside the region.
            realRect.Inflate((int)(penForDrawing.Width), (int)(penForDrawing.Width));

            // The move icon sits at the top-left and the close icon at the top-right of the grown
            // rectangle. OnPaint draws them at these same spots, so the two methods must change
            // together.
            Rectangle rcMove = new Rectangle(realRect.Location, Properties.Resources.MovingIcon.Size);
            Rectangle rcClose = new Rectangle(new Point(realRect.Right - Properties.Resources.CloseIcon.Width, realRect.Top), Properties.Resources.CloseIcon.Size);
            Rectangle rcNorthBorder = new Rectangle(realRect.Location, new Size(realRect.Width, (int)(penForDrawing.Width)));
            Rectangle rcSouthBorder = new Rectangle(new Point(realRect.Left, realRect.Bottom - (int)(penForDrawing.Width)), new Size(realRect.Width, (int)(penForDrawing.Width)));
            Rectangle rcWestBorder = new Rectangle(realRect.Location, new Size((int)(penForDrawing.Width), realRect.Height));
            Rectangle rcEastBorder = new Rectangle(new Point(realRect.Right - (int)(penForDrawing.Width), realRect.Top), new Size((int)(penForDrawing.Width), realRect.Height));

            #region For record, No need
            if (!m_bRecording)
            {
                // Order decides overlaps: the move icon is tested before the north and west strips
                // it overlaps, and the close icon before the north and east strips, so the icons
                // win at the corners.
                if (rcMove.Contains(pt))
                {
                    nHandleType = TypeOfHandle.All;
                    return;
                }
                if (rcClose.Contains(pt))
                {
                    // The close icon is reported as CalloutEnd, which MouseClick treats as a close
                    // request.
                    nHandleType = TypeOfHandle.CalloutEnd;
                    return;
                }

                if (rcNorthBorder.Contains(pt))
                {
                    nHandleType = TypeOfHandle.N;
                    return;
                }
                if (rcSouthBorder.Contains(pt))
                {
                    nHandleType = TypeOfHandle.S;
                    return;
                }
                if (rcWestBorder.Contains(pt))
                {
                    nHandleType = TypeOfHandle.W;
                    return;
                }
                if (rcEastBorder.Contains(pt))
                {
                    nHandleType = TypeOfHandle.E;
                    return;
                }
            }
            #endregion
            // Reached when recording or when the point hits nothing.
            nHandleType = TypeOfHandle.None;
        }
        void RegionAdjust(int nOffsetX, int nOffsetY, Rectangle regionBounds)
        {
            // A move shifts the saved rectangle by the offsets and keeps its size. An edge that
            // would leave regionBounds is pinned to it. Example: bounds 0 to 500 wide, old left
            // 100, width 200, offset -150 gives a left of -50, so X becomes 0. An offset of +250
            // pushes the right edge to 550, so X becomes 500 - 200 = 300.
            if (typeOfHandle == TypeOfHandle.All)
            {
                if ((oldRegionBondary.Left + nOffsetX) < regionBounds.Left)
                    regionBondary.X = regionBounds.Left;
                else if ((oldRegionBondary.Right + nOffsetX) > regionBounds.Right)
                    regionBondary.X = regionBounds.Right - regionBondary.Width;
                else
                    regionBondary.X = oldRegionBondary.Left + nOffsetX;

                if ((oldRegionBondary.Top + nOffsetY) < regionBounds.Top)
                    regionBondary.Y = regionBounds.Top;
                else if ((oldRegionBondary.Bottom + nOffsetY) > regionBounds.Bottom)
                    regionBondary.Y = regionBounds.Bottom - regionBondary.Height;
                else
                    regionBondary.Y = oldRegionBondary.Top + nOffsetY;
            }
            else
            {
                switch (typeOfHandle)
                {
                    case TypeOfHandle.NW:
                    case TypeOfHandle.SW:
                    case TypeOfHandle.W:
                        {
                            // West-side edges move only the left edge. X is kept at or inside the
                            // bounds and at least WIDTHMIN left of the old right edge. Width is
                            // then recomputed from the old right edge, so the right side stays
                            // fixed.
                            regionBondary.X = Math.Max(oldRegionBondary.Left + nOffsetX, regionBounds.Left);
                            regionBondary.X = Math.Min(regionBondary.X, oldRegionBondary.Right - WIDTHMIN);
                            regionBondary.Width = oldRegionBondary.Right - regionBondary.Left;
                        }
                        break;
                    case TypeOfHandle.NE:
                    case TypeOfHandle.E:
                    case TypeOfHandle.SE:
                        {
                            // East-side edges change only the width, keeping it at least WIDTHMIN
                            // and no further right than the bounds. When the space is narrower
                            // than WIDTHMIN, the bounds limit applies because it is taken last.
                            regionBondary.Width = Math.Max(oldRegionBondary.Width + nOffsetX, WIDTHMIN);
                            regionBondary.Width = Math.Min(regionBounds.Right - regionBondary.X, regionBondary.Width);
                        }
                        break;
                }
                // A second switch lets diagonal handles change both axes. The vertical cases
                // follow the same rules as the horizontal ones, using HEIGHTMIN and the top and
                // bottom bounds.
                switch (typeOfHandle)
                {
                    case TypeOfHandle.NW:
                    case TypeOfHandle.N:
                    case TypeOfHandle.NE:
                        {
                            regionBondary.Y = Math.Max(oldRegionBondary.Top + nOffsetY, regionBounds.Top);
                            regionBondary.Y = Math.Min(regionBondary.Y, oldRegionBondary.Bottom - HEIGHTMIN);
                            regionBondary.Height = oldRegionBondary.Bottom - regionBondary.Top;
                        }
                        break;
                    case TypeOfHandle.SE:
                    case TypeOfHandle.S:
                    case TypeOfHandle.SW:
                        {
                            regionBondary.Height = Math.Max(oldRegionBondary.Height + nOffsetY, HEIGHTMIN);
                            regionBondary.Height = Math.Min(regionBounds.Bottom - regionBondary.Y, regionBondary.Height);
                        }
                        break;
                }
            }
        }
        #endregion

        #region Event Handler
        void RecordRegionIndicator_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging needs the left button and a handle found by the last hover test. Otherwise
            // the move is treated as hover.
            if ((e.Button == MouseButtons.Left) && (typeOfHandle != TypeOfHandle.None))
            {
                int nOffsetX, nOffsetY;

                nOffsetX = e.Location.X - mouseDownPt.X;
                nOffsetY = e.Location.Y - mouseDownPt.Y;

                if ((nOffsetX != 0) || (nOffsetY != 0))
                {
                    // The drag is limited to the control's own client area.
                    RegionAdjust(nOffsetX, nOffsetY, this.ClientRectangle);
                    OnRegionBondaryChanged(new RegionBondaryChangedEventArgs(this.RegionBondary, false));
                }

                // Repaints even when the offset is zero.
                this.Refresh();
            }
            else
            {
                HitTest(e.Location, ref typeOfHandle);

                // CalloutEnd, meaning the close icon, falls through to the default cursor.
                switch (typeOfHandle)
                {
                    case TypeOfHandle.All:
                        Cursor = Cursors.SizeAll;
                        break;
                    case TypeOfHandle.N:
                    case TypeOfHandle.S:
                        Cursor = Cursors.SizeNS;
                        break;
                    case TypeOfHandle.E:
                    case TypeOfHandle.W:
                        Cursor = Cursors.SizeWE;
                        break;
                    default:
                        Cursor = Cursors.Default;
                        break;
                }
            }
        }
        void RecordRegionIndicator_MouseClick(object sender, EventArgs e)
        {
            // Acts only when the last hover test found the close icon. The event carries true
            // before the control hides.
            if (typeOfHandle == TypeOfHandle.CalloutEnd)
            {
                OnRegionBondaryChanged(new RegionBondaryChangedEventArgs(this.RegionBondary, true));
                Hide();
            }
        }
        void RecordRegionIndicator_MouseLeave(object sender, EventArgs e)
        {
            // Clears the handle so a later move or click does not act on a handle from before the
            // pointer left.
            typeOfHandle = TypeOfHandle.None;
            Cursor = Cursors.Default;
        }
        void RecordRegionIndicator_MouseDown(object sender, MouseEventArgs e)
        {
            // The start point is saved only over a handle. A press elsewhere leaves the earlier
            // snapshot in place, and the drag branch of MouseMove stays inactive because the
            // handle is None.
            if (typeOfHandle != TypeOfHandle.None)
            {
                mouseDownPt = e.Location;
                oldRegionBondary = this.regionBondary;
            }
        }
        #endregion

        #region Overrides Event Handler
        protected override void OnPaint(PaintEventArgs e)
        {
            // Uses the same pen-width inflation as HitTest, so the icons are drawn exactly where
            // clicks on them are detected.
            Rectangle realRect = this.regionBondary;

            realRect.Inflate((int)(this.penForDrawing.Width), (int)(this.penForDrawing.Width));

            if (!m_bRecording)
            {
                e.Graphics.DrawImageUnscaled(Properties.Resources.MovingIcon, realRect.Location);
                e.Graphics.DrawImageUnscaled(Properties.Resources.CloseIcon, new Point(realRect.Right - Properties.Resources.CloseIcon.Width, realRect.Top));
            }

            base.OnPaint(e);
        }
        #endregion

    }
}
