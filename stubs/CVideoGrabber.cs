// Stand-in for CVideoGrabber, the wrapper of a video decoder and renderer that VideoPlayerWnd and
// CNoteVideoPlayer use for imported videos. A plain stand-in: it decodes nothing. Duration and
// size come from the file's MP4/MOV header (the movie header's duration, the first track header
// with a size); a file without them plays for 0 ms at 320x240. The position follows seeks and runs
// with the clock while playing; every sample it exports is a plain white frame. While playing it
// has the window it was given repaint 25 times a second, as a renderer would, so that window's own
// paint shows each frame; it stops at Pause, at the end and on Dispose.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DalvoTro
{
    public class CVideoGrabber : IDisposable
    {
        private readonly Stopwatch m_watch = new Stopwatch();
        private readonly Timer m_timerFrame = new Timer { Interval = 40 };
        private readonly IntPtr m_hWnd;
        private int m_nDuration;
        private int m_nWidth = 320;
        private int m_nHeight = 240;
        private int m_nPos;
        private bool m_bSizeFound;

        /// <summary>
        /// hWnd is the window the frames go to: it is repainted while playing.
        /// </summary>
        public CVideoGrabber(string strFile, IntPtr hWnd)
        {
            m_hWnd = hWnd;
            m_timerFrame.Tick += OnFrame;
            if (File.Exists(strFile))
            {
                using (FileStream fs = File.OpenRead(strFile))
                {
                    ReadBoxes(new BinaryReader(fs), fs.Length);
                }
            }
        }

        public void GetDuration(ref int nDuration)
        {
            nDuration = m_nDuration;
        }

        public void GetSize(ref int nWidth, ref int nHeight)
        {
            nWidth = m_nWidth;
            nHeight = m_nHeight;
        }

        public void Play()
        {
            if (!m_watch.IsRunning)
            {
                m_watch.Restart();
            }
            m_timerFrame.Start();
        }

        public void Pause()
        {
            m_nPos = GetCurPos();
            m_watch.Reset();
            m_timerFrame.Stop();
        }

        /// <summary>
        /// One frame while playing: the window is repainted; at the end the frames stop.
        /// </summary>
        private void OnFrame(object sender, EventArgs e)
        {
            if (GetCurPos() >= m_nDuration)
            {
                m_timerFrame.Stop();
            }
            Control.FromHandle(m_hWnd)?.Invalidate();
        }

        public void SeekPos(int nPos)
        {
            m_nPos = Math.Max(0, Math.Min(nPos, m_nDuration));
            if (m_watch.IsRunning)
            {
                m_watch.Restart();
            }
        }

        /// <summary>
        /// Time in ms; while playing it runs with the clock and stops at the end.
        /// </summary>
        public int GetCurPos()
        {
            if (m_watch.IsRunning)
            {
                long lPos = m_nPos + m_watch.ElapsedMilliseconds;
                if (lPos >= m_nDuration)
                {
                    m_nPos = m_nDuration;
                    m_watch.Reset();
                }
                else
                {
                    return (int)lPos;
                }
            }
            return m_nPos;
        }

        public void ExportSample(IntPtr hdc)
        {
            using (Graphics g = Graphics.FromHdc(hdc))
            {
                g.FillRectangle(Brushes.White, g.VisibleClipBounds);
            }
        }

        public void Dispose()
        {
            m_watch.Reset();
            m_timerFrame.Dispose();
        }

        /// <summary>
        /// Walks the MP4 boxes up to lEnd: "mvhd" gives the duration, the first "tkhd" with a size
        /// gives the size; the containers moov and trak are entered.
        /// </summary>
        private void ReadBoxes(BinaryReader reader, long lEnd)
        {
            Stream fs = reader.BaseStream;
            while (fs.Position + 8 <= lEnd)
            {
                long lStart = fs.Position;
                long lSize = ReadUInt32(reader);
                string strType = Encoding.ASCII.GetString(reader.ReadBytes(4));
                if (lSize == 1)
                {
                    lSize = ((long)ReadUInt32(reader) << 32) | ReadUInt32(reader);
                }
                else if (lSize == 0)
                {
                    lSize = lEnd - lStart;
                }
                if (lSize < 8 || lStart + lSize > lEnd)
                {
                    return;
                }
                if (strType == "moov" || strType == "trak")
                {
                    ReadBoxes(reader, lStart + lSize);
                }
                else if (strType == "mvhd")
                {
                    int nVersion = reader.ReadByte();
                    reader.ReadBytes(3 + (nVersion == 1 ? 16 : 8));
                    long lScale = ReadUInt32(reader);
                    long lDuration = nVersion == 1 ? ((long)ReadUInt32(reader) << 32) | ReadUInt32(reader) : ReadUInt32(reader);
                    if (lScale > 0)
                    {
                        m_nDuration = (int)Math.Min(int.MaxValue, lDuration * 1000 / lScale);
                    }
                }
                else if (strType == "tkhd" && !m_bSizeFound)
                {
                    // width and height are the last 8 bytes of the box, 16.16 fixed point
                    fs.Position = lStart + lSize - 8;
                    int nWidth = (int)(ReadUInt32(reader) >> 16);
                    int nHeight = (int)(ReadUInt32(reader) >> 16);
                    if (nWidth > 0 && nHeight > 0)
                    {
                        m_nWidth = nWidth;
                        m_nHeight = nHeight;
                        m_bSizeFound = true;
                    }
                }
                fs.Position = lStart + lSize;
            }
        }

        private static uint ReadUInt32(BinaryReader reader)
        {
            byte[] b = reader.ReadBytes(4);
            return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
        }
    }
}
