// Stand-in for Gma.UserActivityMonitor (HookManager and MouseEventExtArgs), the global mouse and
// keyboard hooks used by SerialScreenCapture, WindowRegionIndicator and AutoHide. Windows' global
// hooks do not exist under Mono/X11, so this plain stand-in polls instead: while any handler is
// attached, a 15 ms timer on the UI thread reads the pointer (Control.MousePosition, in screen
// coordinates) and the button state of the whole display (XQueryPointer through libX11; where X
// cannot be reached, Control.MouseButtons, which sees only this program's windows) and raises
// MouseMove, MouseDown, MouseUp and then MouseClick from the changes it sees. KeyDown is raised
// from the key presses that reach this program's own windows (a message filter); keys pressed in
// other programs are not seen.
// Swallowing: a mouse event cannot be swallowed; setting MouseEventExtArgs.Handled has no effect
// and the press still reaches the window under the pointer. A KeyDown whose handler sets Handled
// (or SuppressKeyPress) is swallowed: the window does not get that key.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Gma.UserActivityMonitor
{
    public class MouseEventExtArgs : MouseEventArgs
    {
        public MouseEventExtArgs(MouseButtons buttons, int clicks, int x, int y, int delta)
            : base(buttons, clicks, x, y, delta)
        {
        }

        /// <summary>
        /// Polled events cannot be swallowed: this is kept for the callers and has no effect.
        /// </summary>
        public bool Handled { get; set; }
    }

    public static class HookManager
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;
        private const uint Button1Mask = 1 << 8;
        private const uint Button2Mask = 1 << 9;
        private const uint Button3Mask = 1 << 10;

        private static MouseEventHandler s_MouseMove;
        private static MouseEventHandler s_MouseDown;
        private static MouseEventHandler s_MouseUp;
        private static MouseEventHandler s_MouseClick;
        private static KeyEventHandler s_KeyDown;

        private static Timer s_timer;
        private static KeyFilter s_keyFilter;
        private static System.Drawing.Point s_ptLast;
        private static MouseButtons s_buttonsLast;
        private static IntPtr s_display;
        private static bool s_bNoX;

        public static event MouseEventHandler MouseMove
        {
            add { s_MouseMove += value; Update(); }
            remove { s_MouseMove -= value; Update(); }
        }

        public static event MouseEventHandler MouseDown
        {
            add { s_MouseDown += value; Update(); }
            remove { s_MouseDown -= value; Update(); }
        }

        public static event MouseEventHandler MouseUp
        {
            add { s_MouseUp += value; Update(); }
            remove { s_MouseUp -= value; Update(); }
        }

        public static event MouseEventHandler MouseClick
        {
            add { s_MouseClick += value; Update(); }
            remove { s_MouseClick -= value; Update(); }
        }

        public static event KeyEventHandler KeyDown
        {
            add { s_KeyDown += value; Update(); }
            remove { s_KeyDown -= value; Update(); }
        }

        /// <summary>
        /// Starts the polling and the key filter with the first handler, stops them with the last.
        /// </summary>
        private static void Update()
        {
            bool bMouse = s_MouseMove != null || s_MouseDown != null || s_MouseUp != null || s_MouseClick != null;
            if (bMouse && s_timer == null)
            {
                s_ptLast = Control.MousePosition;
                s_buttonsLast = GetButtons();
                s_timer = new Timer();
                s_timer.Interval = 15;
                s_timer.Tick += new EventHandler(Poll);
                s_timer.Start();
            }
            else if (!bMouse && s_timer != null)
            {
                s_timer.Dispose();
                s_timer = null;
            }

            if (s_KeyDown != null && s_keyFilter == null)
            {
                s_keyFilter = new KeyFilter();
                Application.AddMessageFilter(s_keyFilter);
            }
            else if (s_KeyDown == null && s_keyFilter != null)
            {
                Application.RemoveMessageFilter(s_keyFilter);
                s_keyFilter = null;
            }
        }

        private static void Poll(object sender, EventArgs e)
        {
            System.Drawing.Point pt = Control.MousePosition;
            MouseButtons buttons = GetButtons();

            if (pt != s_ptLast)
            {
                s_ptLast = pt;
                Raise(s_MouseMove, MouseButtons.None, 0, pt);
            }
            foreach (MouseButtons button in new MouseButtons[] { MouseButtons.Left, MouseButtons.Right, MouseButtons.Middle })
            {
                bool bWas = (s_buttonsLast & button) != 0;
                bool bIs = (buttons & button) != 0;
                if (!bWas && bIs)
                {
                    Raise(s_MouseDown, button, 1, pt);
                }
                else if (bWas && !bIs)
                {
                    Raise(s_MouseUp, button, 1, pt);
                    Raise(s_MouseClick, button, 1, pt);
                }
            }
            s_buttonsLast = buttons;
        }

        private static void Raise(MouseEventHandler handler, MouseButtons button, int nClicks, System.Drawing.Point pt)
        {
            if (handler != null)
            {
                handler(null, new MouseEventExtArgs(button, nClicks, pt.X, pt.Y, 0));
            }
        }

        /// <summary>
        /// The buttons held anywhere on the X display; Control.MouseButtons where X is not there.
        /// </summary>
        private static MouseButtons GetButtons()
        {
            if (!s_bNoX)
            {
                try
                {
                    if (s_display == IntPtr.Zero)
                    {
                        s_display = XOpenDisplay(IntPtr.Zero);
                    }
                    IntPtr root, child;
                    int nRootX, nRootY, nWinX, nWinY;
                    uint nMask;
                    if (s_display != IntPtr.Zero &&
                        XQueryPointer(s_display, XDefaultRootWindow(s_display), out root, out child, out nRootX, out nRootY, out nWinX, out nWinY, out nMask))
                    {
                        MouseButtons buttons = MouseButtons.None;
                        if ((nMask & Button1Mask) != 0) buttons |= MouseButtons.Left;
                        if ((nMask & Button2Mask) != 0) buttons |= MouseButtons.Middle;
                        if ((nMask & Button3Mask) != 0) buttons |= MouseButtons.Right;
                        return buttons;
                    }
                }
                catch (DllNotFoundException)
                {
                }
                catch (EntryPointNotFoundException)
                {
                }
                s_bNoX = true;
            }
            return Control.MouseButtons;
        }

        private class KeyFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                if ((m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN) || s_KeyDown == null)
                {
                    return false;
                }
                KeyEventArgs e = new KeyEventArgs((Keys)(int)m.WParam | Control.ModifierKeys);
                s_KeyDown(null, e);
                return e.Handled || e.SuppressKeyPress;
            }
        }

        [DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(IntPtr display);

        [DllImport("libX11")]
        private static extern IntPtr XDefaultRootWindow(IntPtr display);

        [DllImport("libX11")]
        private static extern bool XQueryPointer(IntPtr display, IntPtr window, out IntPtr root, out IntPtr child,
            out int rootX, out int rootY, out int winX, out int winY, out uint mask);
    }
}
