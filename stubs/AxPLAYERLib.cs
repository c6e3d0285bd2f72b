// Stand-in for the .fs video player ActiveX control (AxPLAYERLib.AxocxPlayer, the wrapper of
// PLAYERLib's ocxPlayer). A plain stand-in: a Control (Mono cannot host the ActiveX) with only the
// members the program uses. It decodes nothing: SetFile reads the header of the .fs (FsHeader.cs
// has the layout: "FSSI", duration ms, screen width/height, webcam width/height), the position
// follows seeks and runs with the clock while playing, and every frame it exports is a plain white
// rectangle drawn into the target at the target's viewport origin (ViewportOrg.cs). It draws no
// cursor and no notes, so SetNoteBuffer, LoadCursorFile, SetPreviewCanvasSize, DrawCursor and
// DrawNoteCursor accept their arguments and do nothing with them.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Stubs;

namespace AxPLAYERLib
{
    public class AxocxPlayer : Control, ISupportInitialize
    {
        private static readonly Color s_clrFrame = Color.White;

        private readonly object m_lock = new object();
        private readonly Stopwatch m_watch = new Stopwatch();
        private FsHeader m_header = new FsHeader();
        private int m_nPos;
        private bool m_bPlaying;
        private Size m_sizeFrame;

        public event EventHandler OnSeekFinish;

        public AxocxPlayer()
        {
            BackColor = s_clrFrame;
        }

        public System.Windows.Forms.AxHost.State OcxState { get; set; }

        public int uiMode { get; set; }

        public int ShowMenu { get; set; }

        public int RealCursor { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void SetFile(string strFile)
        {
            lock (m_lock)
            {
                m_header = FsHeader.Read(strFile);
                m_nPos = 0;
                m_bPlaying = false;
                m_watch.Reset();
            }
        }

        public void ResizeTo(int nWidth, int nHeight)
        {
            m_sizeFrame = new Size(nWidth, nHeight);
        }

        public void SetPreviewCanvasSize(int nWidth, int nHeight)
        {
        }

        public void SetNoteBuffer(string strNoteXml, string strRefPath, int bRefresh, int nHoleOffset)
        {
        }

        public void LoadCursorFile(string strCursorFile)
        {
        }

        public void Play()
        {
            lock (m_lock)
            {
                if (!m_bPlaying && m_nPos < m_header.m_nDuration)
                {
                    m_bPlaying = true;
                    m_watch.Restart();
                }
            }
        }

        public void Pause()
        {
            lock (m_lock)
            {
                m_nPos = CurPos();
                m_bPlaying = false;
                m_watch.Reset();
            }
        }

        /// <summary>
        /// Current time in ms; while playing it runs with the clock and stops at the end.
        /// </summary>
        public int GetPos()
        {
            lock (m_lock)
            {
                return CurPos();
            }
        }

        /// <summary>
        /// Seeks (within the file's length) and then raises OnSeekFinish, posted to the UI thread
        /// when the control has a window.
        /// </summary>
        public void SetPos(int nPos)
        {
            lock (m_lock)
            {
                m_nPos = Math.Max(0, Math.Min(nPos, m_header.m_nDuration));
                if (m_bPlaying)
                {
                    m_watch.Restart();
                }
            }
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(RaiseSeekFinish));
            }
            else
            {
                RaiseSeekFinish();
            }
        }

        public void GetCurVideoSize(ref int nWidth, ref int nHeight)
        {
            nWidth = m_header.m_nVideoWidth;
            nHeight = m_header.m_nVideoHeight;
        }

        /// <summary>
        /// The screen frame at the current time, at the size given to ResizeTo (else the control's).
        /// </summary>
        public void ExportFrame(IntPtr hdc)
        {
            Size size = m_sizeFrame.IsEmpty ? Size : m_sizeFrame;
            DrawFrame(hdc, new Rectangle(Point.Empty, size));
        }

        public void DrawCursor(IntPtr hdc)
        {
        }

        public void ExportVideoFrame(IntPtr hdc, int nPos)
        {
            DrawFrame(hdc, Rectangle.Empty);
        }

        public void ExportVideoFileFrame(IntPtr hdc)
        {
            DrawFrame(hdc, Rectangle.Empty);
        }

        public void ExportNoteFrame(IntPtr hdc, int nReserved, int nNoteIndex)
        {
            DrawFrame(hdc, Rectangle.Empty);
        }

        public void DrawNoteCursor(IntPtr hdc, int nReserved, int nNoteIndex)
        {
        }

        private int CurPos()
        {
            if (m_bPlaying)
            {
                long lPos = m_nPos + m_watch.ElapsedMilliseconds;
                if (lPos >= m_header.m_nDuration)
                {
                    m_nPos = m_header.m_nDuration;
                    m_bPlaying = false;
                    m_watch.Reset();
                    return m_nPos;
                }
                return (int)lPos;
            }
            return m_nPos;
        }

        private void RaiseSeekFinish()
        {
            if (OnSeekFinish != null)
            {
                OnSeekFinish(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Draws at the target's viewport origin (ViewportOrg.cs); an empty rectangle fills all of
        /// the target that can be drawn on (a bitmap's whole area).
        /// </summary>
        private static void DrawFrame(IntPtr hdc, Rectangle rc)
        {
            using (Graphics g = Graphics.FromHdc(hdc))
            using (SolidBrush brush = new SolidBrush(s_clrFrame))
            {
                Point ptOrg = ViewportOrg.Get(hdc);
                g.TranslateTransform(ptOrg.X, ptOrg.Y);
                if (rc.IsEmpty)
                {
                    g.FillRectangle(brush, g.VisibleClipBounds);
                }
                else
                {
                    g.FillRectangle(brush, rc);
                }
            }
        }
    }
}
