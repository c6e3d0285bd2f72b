using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Stubs;

namespace DalvoTro
{
    /// <summary>
    /// The user32/gdi32/dwmapi calls the program makes. Under Mono only gdi32's BitBlt exists (in
    /// libgdiplus, where an HDC is the pointer Graphics.GetHdc returns); the rest is done here with
    /// WinForms and GDI+: the viewport origin (in Stubs.ViewportOrg) and the selected bitmap are
    /// kept per HDC, windows are the program's own forms and controls, and there is no desktop
    /// composition.
    /// </summary>
    public static class Win32API
    {
        public const int GWL_EXSTYLE = -20;
        public const int WS_EX_TOPMOST = 0x00000008;
        public const int WM_WINDOWPOSCHANGING = 0x0046;
        public const uint SWP_NOSIZE = 0x0001;
        public const uint SWP_NOMOVE = 0x0002;
        public const CONSTANTS_SRC SRCCOPY = CONSTANTS_SRC.SRCCOPY;
        public static readonly IntPtr HWND_TOP = IntPtr.Zero;
        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        public static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
        const int SC_CLOSE = 0xF060;
        const int MF_GRAYED = 0x0001;

        public enum CONSTANTS_SRC : uint
        {
            SRCCOPY = 0x00CC0020
        }

        public enum CompositionAction : uint
        {
            DWM_EC_DISABLECOMPOSITION = 0,
            DWM_EC_ENABLECOMPOSITION = 1
        }

        public enum DWMWINDOWATTRIBUTE
        {
            DWMWA_NCRENDERING_ENABLED = 1,
            DWMWA_NCRENDERING_POLICY,
            DWMWA_TRANSITIONS_FORCEDISABLED
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPOS
        {
            public IntPtr hwnd;
            public IntPtr hWndInsertAfter;
            public int x;
            public int y;
            public int cx;
            public int cy;
            public uint flags;
        }

        // selected bitmap of each HDC that has one
        static Dictionary<IntPtr, IntPtr> m_dicSelected = new Dictionary<IntPtr, IntPtr>();

        [DllImport("gdi32.dll", EntryPoint = "BitBlt")]
        static extern bool GdiBitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, CONSTANTS_SRC dwRop);

        [DllImport("gdiplus.dll")]
        static extern int GdipDisposeImage(IntPtr image);

        /// <summary>
        /// Moves the HDC's viewport origin by (nX, nY); lpPoint gets the origin before. The origin
        /// is kept in Stubs.ViewportOrg, where the player stand-in reads it.
        /// </summary>
        public static bool OffsetViewportOrgEx(IntPtr hdc, int nX, int nY, out POINT lpPoint)
        {
            Point ptOld = ViewportOrg.Offset(hdc, nX, nY);
            lpPoint.X = ptOld.X;
            lpPoint.Y = ptOld.Y;
            return true;
        }

        /// <summary>
        /// Selects a bitmap (from Bitmap.GetHbitmap) into the HDC, so that BitBlt reads from it
        /// instead of the HDC's own surface; returns the one selected before.
        /// </summary>
        public static IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj)
        {
            IntPtr hOld;
            lock (m_dicSelected)
            {
                m_dicSelected.TryGetValue(hdc, out hOld);
                if (hgdiobj == IntPtr.Zero)
                    m_dicSelected.Remove(hdc);
                else
                    m_dicSelected[hdc] = hgdiobj;
            }
            return hOld;
        }

        public static bool DeleteObject(IntPtr hObject)
        {
            return GdipDisposeImage(hObject) == 0;
        }

        /// <summary>
        /// Copies a block between two HDCs; the coordinates are logical, that is moved by each
        /// HDC's viewport origin.
        /// </summary>
        public static bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, CONSTANTS_SRC dwRop)
        {
            Point ptDest = ViewportOrg.Get(hdcDest);
            Point ptSrc = ViewportOrg.Get(hdcSrc);
            IntPtr hBmp;
            lock (m_dicSelected)
            {
                m_dicSelected.TryGetValue(hdcSrc, out hBmp);
            }
            if (hBmp == IntPtr.Zero)
                return GdiBitBlt(hdcDest, nXDest + ptDest.X, nYDest + ptDest.Y, nWidth, nHeight, hdcSrc, nXSrc + ptSrc.X, nYSrc + ptSrc.Y, dwRop);

            using (Bitmap bmp = Image.FromHbitmap(hBmp))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                IntPtr hdcBmp = g.GetHdc();
                bool bRet = GdiBitBlt(hdcDest, nXDest + ptDest.X, nYDest + ptDest.Y, nWidth, nHeight, hdcBmp, nXSrc + ptSrc.X, nYSrc + ptSrc.Y, dwRop);
                g.ReleaseHdc(hdcBmp);
                return bRet;
            }
        }

        /// <summary>
        /// The deepest visible, enabled window of the program at the screen point; forms with a
        /// transparency key are see-through, as layered windows are to the mouse.
        /// </summary>
        public static IntPtr WindowFromPoint(Point Point)
        {
            List<Form> listForm = new List<Form>();
            foreach (Form f in Application.OpenForms)
            {
                if (f.Visible && f.Enabled && f.TransparencyKey.IsEmpty && f.Bounds.Contains(Point))
                    listForm.Add(f);
            }
            if (listForm.Count == 0)
                return IntPtr.Zero;

            // topmost forms first, then the active one, then the last opened
            Form form = listForm.FindLast(f => f.TopMost);
            if (form == null)
                form = listForm.Contains(Form.ActiveForm) ? Form.ActiveForm : listForm[listForm.Count - 1];

            Control ctrl = form;
            Control child;
            while ((child = ctrl.GetChildAtPoint(ctrl.PointToClient(Point), GetChildAtPointSkip.Invisible | GetChildAtPointSkip.Disabled)) != null)
                ctrl = child;
            return ctrl.Handle;
        }

        public static bool GetWindowRect(IntPtr hWnd, out RECT lpRect)
        {
            lpRect = new RECT();
            Control ctrl = Control.FromHandle(hWnd);
            if (ctrl == null)
                return false;

            Rectangle rc = ctrl.Parent == null ? ctrl.Bounds : ctrl.Parent.RectangleToScreen(ctrl.Bounds);
            lpRect.Left = rc.Left;
            lpRect.Top = rc.Top;
            lpRect.Right = rc.Right;
            lpRect.Bottom = rc.Bottom;
            return true;
        }

        public static int GetWindowLong(IntPtr hWnd, int nIndex)
        {
            Form form = Control.FromHandle(hWnd) as Form;
            if (nIndex == GWL_EXSTYLE && form != null && form.TopMost)
                return WS_EX_TOPMOST;
            return 0;
        }

        public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags)
        {
            Control ctrl = Control.FromHandle(hWnd);
            if (ctrl == null)
                return false;

            if ((uFlags & SWP_NOMOVE) == 0)
                ctrl.Location = new Point(X, Y);
            if ((uFlags & SWP_NOSIZE) == 0)
                ctrl.Size = new Size(cx, cy);
            Form form = ctrl as Form;
            if (form != null && hWndInsertAfter == HWND_TOPMOST)
                form.TopMost = true;
            else if (form != null && hWndInsertAfter == HWND_NOTOPMOST)
                form.TopMost = false;
            else if (hWndInsertAfter == HWND_TOP)
                ctrl.BringToFront();
            return true;
        }

        public static void SetCapture(IntPtr hWnd)
        {
            Control.FromHandle(hWnd).Capture = true;
        }

        /// <summary>
        /// The system menu is the form's caption box; its handle is the form's.
        /// </summary>
        public static IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert)
        {
            return hWnd;
        }

        /// <summary>
        /// Greying SC_CLOSE takes the close box away from the form, enabling it gives it back.
        /// </summary>
        public static bool EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable)
        {
            Form form = Control.FromHandle(hMenu) as Form;
            if (form == null || uIDEnableItem != SC_CLOSE)
                return false;

            form.ControlBox = (uEnable & MF_GRAYED) == 0;
            return true;
        }

        // No desktop composition under X11: it is never on, and cannot be turned on.
        public static int DwmIsCompositionEnabled(out bool enabled)
        {
            enabled = false;
            return 0;
        }

        public static int DwmEnableComposition(CompositionAction uCompositionAction)
        {
            return uCompositionAction == CompositionAction.DWM_EC_DISABLECOMPOSITION ? 0 : unchecked((int)0x80004005);
        }

        // Windows have no show/hide transitions here, so every attribute is already as asked.
        public static int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize)
        {
            return 0;
        }
    }
}
