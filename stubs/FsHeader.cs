// Helper of the stand-ins for the player (AxPLAYERLib.cs) and the editor (AxFSEDITORLib.cs): the
// one place that reads and writes the header of a .fs recording as these stand-ins know it.
//
// A .fs file is what the recorder stand-in (native/fsstub.c) writes; its header holds, as 32-bit
// little-endian ints: "FSTB", version, width, height, duration (ms), protection flag, audio
// bitrate, free tag, frame count N, then N frame times (ms). These stand-ins only read and write
// that header: a piece of a split keeps the frames in its range (shifted to start at 0), an append
// joins both frame lists. Bytes after the header, if any, are the body, copied by its share of
// time. A file without the magic is taken as all body, 100 bytes to the ms, with no sizes. There
// is no webcam track.
using System;
using System.IO;
using System.Text;

namespace Stubs
{
    internal class FsHeader
    {
        public const int HeaderSize = 36;
        public const int BytesPerMs = 100;
        private static readonly byte[] s_magic = Encoding.ASCII.GetBytes("FSTB");

        public bool m_bHasHeader;
        public int m_nDuration;
        public int m_nWidth;
        public int m_nHeight;
        public int m_nVideoWidth;
        public int m_nVideoHeight;
        public int[] m_aFields = new int[7];
        public int[] m_aFrameTimes = new int[0];
        public long m_lBodyOffset;
        public long m_lBodyLength;

        /// <summary>
        /// A missing file reads as an empty one: no header, duration 0.
        /// </summary>
        public static FsHeader Read(string strFile)
        {
            FsHeader header = new FsHeader();
            if (!File.Exists(strFile))
            {
                return header;
            }
            using (FileStream fs = File.OpenRead(strFile))
            {
                byte[] buf = new byte[HeaderSize];
                int nRead = fs.Read(buf, 0, HeaderSize);
                if (nRead == HeaderSize && buf[0] == s_magic[0] && buf[1] == s_magic[1] && buf[2] == s_magic[2] && buf[3] == s_magic[3])
                {
                    header.m_bHasHeader = true;
                    for (int i = 0; i < 7; i++)
                    {
                        header.m_aFields[i] = BitConverter.ToInt32(buf, 4 + i * 4);
                    }
                    header.m_nWidth = header.m_aFields[1];
                    header.m_nHeight = header.m_aFields[2];
                    header.m_nDuration = header.m_aFields[3];
                    int nFrames = Math.Max(0, Math.Min(BitConverter.ToInt32(buf, 32), (int)((fs.Length - HeaderSize) / 4)));
                    byte[] frames = new byte[nFrames * 4];
                    fs.Read(frames, 0, frames.Length);
                    header.m_aFrameTimes = new int[nFrames];
                    Buffer.BlockCopy(frames, 0, header.m_aFrameTimes, 0, frames.Length);
                    header.m_lBodyOffset = HeaderSize + frames.Length;
                    header.m_lBodyLength = fs.Length - header.m_lBodyOffset;
                }
                else
                {
                    header.m_lBodyLength = fs.Length;
                    header.m_nDuration = (int)Math.Min(int.MaxValue, fs.Length / BytesPerMs);
                }
            }
            return header;
        }

        /// <summary>
        /// Writes this header (when the source had one) for the piece [nStartMs, nEndMs), followed
        /// by the frames of `appended` shifted by that piece's length, then leaves the stream at the
        /// start of the body.
        /// </summary>
        public void Write(Stream fs, int nStartMs, int nEndMs, FsHeader appended = null)
        {
            if (!m_bHasHeader)
            {
                return;
            }
            int nLength = nEndMs - nStartMs;
            System.Collections.Generic.List<int> frames = new System.Collections.Generic.List<int>();
            foreach (int t in m_aFrameTimes)
            {
                if (t >= nStartMs && t < nEndMs)
                {
                    frames.Add(t - nStartMs);
                }
            }
            if (appended != null)
            {
                nLength += appended.m_nDuration;
                foreach (int t in appended.m_aFrameTimes)
                {
                    frames.Add(t + nEndMs - nStartMs);
                }
            }
            int[] fields = (int[])m_aFields.Clone();
            fields[3] = nLength;
            fs.Write(s_magic, 0, 4);
            foreach (int n in fields)
            {
                fs.Write(BitConverter.GetBytes(n), 0, 4);
            }
            fs.Write(BitConverter.GetBytes(frames.Count), 0, 4);
            foreach (int n in frames)
            {
                fs.Write(BitConverter.GetBytes(n), 0, 4);
            }
        }

        /// <summary>
        /// Copies the body bytes that fall in [nStartMs, nEndMs) of strFile into dst.
        /// </summary>
        public void CopyBody(string strFile, Stream dst, int nStartMs, int nEndMs)
        {
            if (m_lBodyLength <= 0 || m_nDuration <= 0)
            {
                return;
            }
            long lFrom = m_lBodyLength * Math.Max(0, Math.Min(nStartMs, m_nDuration)) / m_nDuration;
            long lTo = m_lBodyLength * Math.Max(0, Math.Min(nEndMs, m_nDuration)) / m_nDuration;
            using (FileStream src = File.OpenRead(strFile))
            {
                src.Seek(m_lBodyOffset + lFrom, SeekOrigin.Begin);
                byte[] buf = new byte[65536];
                long lLeft = lTo - lFrom;
                while (lLeft > 0)
                {
                    int nRead = src.Read(buf, 0, (int)Math.Min(buf.Length, lLeft));
                    if (nRead <= 0)
                    {
                        break;
                    }
                    dst.Write(buf, 0, nRead);
                    lLeft -= nRead;
                }
            }
        }
    }
}
