// Stand-in for the viewport origin of a GDI device context (what gdi32's OffsetViewportOrgEx
// moves), which libgdiplus does not have: under Mono an "hdc" from Graphics.GetHdc is a handle
// with no origin of its own. Win32API.OffsetViewportOrgEx can keep the origin here; the player
// stand-in (AxPLAYERLib.cs) draws its frames at it.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Stubs
{
    public static class ViewportOrg
    {
        private static readonly Dictionary<IntPtr, Point> s_dictOrg = new Dictionary<IntPtr, Point>();

        /// <summary>
        /// Moves the origin of hdc by (nX, nY) and returns the origin it had before.
        /// </summary>
        public static Point Offset(IntPtr hdc, int nX, int nY)
        {
            lock (s_dictOrg)
            {
                Point ptOld = Get(hdc);
                Point ptNew = new Point(ptOld.X + nX, ptOld.Y + nY);
                // An origin moved back to 0,0 is dropped, since the handle may later name another
                // context.
                if (ptNew.IsEmpty)
                {
                    s_dictOrg.Remove(hdc);
                }
                else
                {
                    s_dictOrg[hdc] = ptNew;
                }
                return ptOld;
            }
        }

        public static Point Get(IntPtr hdc)
        {
            lock (s_dictOrg)
            {
                Point pt;
                return s_dictOrg.TryGetValue(hdc, out pt) ? pt : Point.Empty;
            }
        }
    }
}
