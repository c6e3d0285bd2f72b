/*
 * Captures part of the screen as a Bitmap, stores the captured rectangle in the inherited
 * regionBondary field, and raises ScreenCaptured with the image and its rectangle. FullScreen uses
 * the primary screen bounds. Window takes a rectangle from a window-picking dialog. Region and
 * FixedRegion take a snapshot of the primary screen, let a picker form choose a rectangle, crop it
 * from the snapshot and return early. Repeat reuses the stored regionBondary, so it returns an
 * image only after an earlier capture has stored a non-empty rectangle. A cancelled dialog makes
 * the method return null.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace DalvoTro
{
    internal sealed class ScreenCaptureHelper : RegionIndicator
    {
        public event EventHandler<ScreenCapturedEventArgs> ScreenCaptured;

        /// <summary>
        /// Set only on the shared path at the end of CaptureABitmap. Region and FixedRegion return
        /// before reaching it, so they leave this value unchanged.
        /// </summary>
        private CaptureMethod lastTimeCaptureMethod;
        /// <summary>
        /// captureMethod == CaptureMethod.Repeat時はこのプロパティを見て判断してください
        /// </summary>
        public CaptureMethod LastTimeCaptureMethod
        {
            get { return lastTimeCaptureMethod; }
        }

        public ScreenCaptureHelper()
        {
        }

        /// <summary>
        /// Returns null when a dialog is cancelled or the rectangle to capture has an empty size.
        /// The returned bitmap is not disposed here.
        /// </summary>
        public Bitmap CaptureABitmap(CaptureMethod captureMethod)
        {
            Rectangle rect = new Rectangle();
            Bitmap srcimg, selectimg;

            // キー押し下げから未だ時間が短いとキャプチャ範囲がずれるため
            Thread.Sleep(100);
            switch (captureMethod)
            {
                case CaptureMethod.FullScreen:
                    // Covers the primary screen only; other monitors are outside this rectangle.
                    rect = Screen.PrimaryScreen.Bounds;
                    break;
                
                case CaptureMethod.Window:
                    using (WindowRegionIndicator wndIndi = new WindowRegionIndicator())
                    {
                        if (wndIndi.ShowDialog() == DialogResult.OK)
                        {
                            rect = wndIndi.RegionBondary;
                        }
                        else
                        {
                            // An empty size makes the check after the switch return null.
                            rect.Size = Size.Empty;
                        }
                    }
                    break;
                
                case CaptureMethod.Region:
                    // The snapshot is disposed when this block ends, after the selected part has
                    // been drawn into its own bitmap.
                    using (srcimg = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height))
                    {
                        using (Graphics g = Graphics.FromImage(srcimg))
                        {
                            g.CopyFromScreen(new Point(0, 0), new Point(0, 0), Screen.PrimaryScreen.Bounds.Size);      //スクリーンショットをsrcimgに取得
                            using (FrmPicPick frmPic = new FrmPicPick(srcimg, true))
                            {
                                if (frmPic.ShowDialog() == DialogResult.OK)
                                {
                                    // 範囲選択
                                    regionBondary = frmPic.GetResultRect();

                                    // 切りとり
                                    selectimg = new Bitmap(regionBondary.Width, regionBondary.Height);
                                    using (Graphics graph = Graphics.FromImage(selectimg))
                                    {
                                        // Copies the source rectangle regionBondary to the new
                                        // bitmap's origin. For example, a region at (100,50) sized
                                        // 200×80 gives a 200×80 image of those pixels.
                                        graph.DrawImage(srcimg, new Rectangle(0, 0, regionBondary.Width, regionBondary.Height), regionBondary, GraphicsUnit.Pixel);
                                    }

                                    // Handlers receive the same bitmap object that the method
                                    // returns.
                                    if (ScreenCaptured != null)
                                    {
                                        ScreenCaptured(this, new ScreenCapturedEventArgs(selectimg, regionBondary));
                                    }
                                    // Returning here skips the shared code below, so regionBondary
                                    // holds the new rectangle but lastTimeCaptureMethod is not
                                    // updated.
                                    return selectimg;
                                }
                                else
                                {
                                    rect.Size = Size.Empty;
                                }
                            }
                        }
                    }
                    break;
                
                case CaptureMethod.FixedRegion:
                    using (srcimg = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height))
                    {
                        using (Graphics g = Graphics.FromImage(srcimg))
                        {
                            g.CopyFromScreen(new Point(0, 0), new Point(0, 0), Screen.PrimaryScreen.Bounds.Size);      //スクリーンショットをsrcimgに取得
                            // Same snapshot, pick and crop flow as Region, using the fixed-region
                            // picker form.
                            using (FrmPicPickFixedRegion frmPic = new FrmPicPickFixedRegion(srcimg))
                            {
                                if (frmPic.ShowDialog() == DialogResult.OK)
                                {
                                    // 範囲選択
                                    regionBondary = frmPic.GetResultRect();

                                    // 切りとり
                                    selectimg = new Bitmap(regionBondary.Width, regionBondary.Height);
                                    using (Graphics graph = Graphics.FromImage(selectimg))
                                    {
                                        graph.DrawImage(srcimg, new Rectangle(0, 0, regionBondary.Width, regionBondary.Height), regionBondary, GraphicsUnit.Pixel);
                                    }

                                    if (ScreenCaptured != null)
                                    {
                                        ScreenCaptured(this, new ScreenCapturedEventArgs(selectimg, regionBondary));
                                    }
                                    return selectimg;
                                }
                                else
                                {
                                    rect.Size = Size.Empty;
                                }
                            }
                        }
                    }
                    break;

                // Repeat and any value not listed above fall through to reuse the stored
                // rectangle.
                case CaptureMethod.Repeat:
                default:
                    //指定矩形を取得し直す
                    rect = regionBondary;
                    break;
            }

            // An empty size comes from a cancelled Window dialog or from a stored rectangle with
            // no size.
            if (rect.Size.IsEmpty)
            {
                return null;
            }

            // Stores the rectangle so that a later Repeat captures the same area.
            regionBondary = rect;
            // Repeat leaves the previous method in place, so LastTimeCaptureMethod still tells
            // which method the repeat is based on.
            if (captureMethod != CaptureMethod.Repeat)
            {
                lastTimeCaptureMethod = captureMethod;
            }

            selectimg = new Bitmap(regionBondary.Width, regionBondary.Height);
            using (Graphics g = Graphics.FromImage(selectimg))
            {
                //指定矩形をImageに取得
                g.CopyFromScreen(new Point(regionBondary.Left, regionBondary.Top), new Point(0, 0), new Size(regionBondary.Width, regionBondary.Height));

                // The event is raised while the Graphics object is still open; only the Graphics
                // is disposed afterwards, not the bitmap.
                if (ScreenCaptured != null)
                {
                    ScreenCaptured(this, new ScreenCapturedEventArgs(selectimg, regionBondary));
                }
            }

            return selectimg;
        }
    }
}
