// Helper of the stand-ins for the player (AxPLAYERLib.cs) and the editor (AxFSEDITORLib.cs): the
// one place that reads and writes the header of a .fs recording as these stand-ins know it.
//
// A .fs file, as the stand-ins read and write it (all numbers are 32-bit little-endian ints):
//   offset  0: the 4 ASCII bytes "FSSI"
//   offset  4: duration in ms
//   offset  8: screen width, offset 12: screen height (the recorded area)
//   offset 16: webcam width, offset 20: webcam height (0 and 0: no webcam track)
//   offset 24: the body; the stand-ins never read it, they only copy it (split keeps the share of
//              the body that falls in each time range, append joins the two bodies).
// A file without the magic is taken as all body, 100 bytes to the ms (its duration is its size
// divided by 100), with no sizes.
using System;
using System.IO;
using System.Text;

namespace Stubs
{
    internal class FsHeader
    {
        public const int HeaderSize = 24;
        public const int BytesPerMs = 100;
        private static readonly byte[] s_magic = Encoding.ASCII.GetBytes("FSSI");

        public bool m_bHasHeader;
        public int m_nDuration;
        public int m_nWidth;
        public int m_nHeight;
        public int m_nVideoWidth;
        public int m_nVideoHeight;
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
                    header.m_nDuration = BitConverter.ToInt32(buf, 4);
                    header.m_nWidth = BitConverter.ToInt32(buf, 8);
                    header.m_nHeight = BitConverter.ToInt32(buf, 12);
                    header.m_nVideoWidth = BitConverter.ToInt32(buf, 16);
                    header.m_nVideoHeight = BitConverter.ToInt32(buf, 20);
                    header.m_lBodyOffset = HeaderSize;
                    header.m_lBodyLength = fs.Length - HeaderSize;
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
        /// Writes this header (when the source had one) with the given duration, then leaves the
        /// stream at the start of the body.
        /// </summary>
        public void Write(Stream fs, int nDuration)
        {
            if (!m_bHasHeader)
            {
                return;
            }
            fs.Write(s_magic, 0, 4);
            foreach (int n in new int[] { nDuration, m_nWidth, m_nHeight, m_nVideoWidth, m_nVideoHeight })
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
