// Stand-in for the .fs editor ActiveX control (AxFSEDITORLib.AxEditor, used by FrmExtract). A
// plain stand-in: a Control (Mono cannot host the ActiveX) that cuts and joins .fs files by copying
// bytes (FsHeader.cs has the layout it reads and writes), works synchronously and raises its
// finished event before the call returns.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Stubs;

namespace AxFSEDITORLib
{
    public class AxEditor : Control, ISupportInitialize
    {
        private int m_nSplitFrameTime;

        public event EventHandler OnSplitFinished;

        public event EventHandler OnAppendFinish;

        public System.Windows.Forms.AxHost.State OcxState { get; set; }

        /// <summary>
        /// The time (ms) in the source reached by the running split.
        /// </summary>
        public int SplitFrameTime
        {
            get { return m_nSplitFrameTime; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// strSplitTxt holds one line per piece, "start,end,destination": each destination gets the
        /// part of strSrcFile from start to end (ms).
        /// </summary>
        public void Split(string strSrcFile, string strSplitTxt)
        {
            FsHeader header = FsHeader.Read(strSrcFile);
            m_nSplitFrameTime = 0;
            foreach (string strLine in File.ReadAllLines(strSplitTxt))
            {
                string[] parts = strLine.Split(new char[] { ',' }, 3);
                if (parts.Length < 3)
                {
                    continue;
                }
                int nStart = Convert.ToInt32(parts[0]);
                int nEnd = Convert.ToInt32(parts[1]);
                using (FileStream dst = File.Create(parts[2]))
                {
                    header.Write(dst, nStart, nEnd);
                    header.CopyBody(strSrcFile, dst, nStart, nEnd);
                }
                m_nSplitFrameTime = nEnd;
            }
            if (OnSplitFinished != null)
            {
                OnSplitFinished(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// strDstFile gets strFirstFile followed by strSecondFile; its duration is the sum of theirs.
        /// </summary>
        public void Append(string strFirstFile, string strSecondFile, string strDstFile)
        {
            FsHeader first = FsHeader.Read(strFirstFile);
            FsHeader second = FsHeader.Read(strSecondFile);
            using (FileStream dst = File.Create(strDstFile))
            {
                first.Write(dst, 0, first.m_nDuration, second);
                first.CopyBody(strFirstFile, dst, 0, first.m_nDuration);
                second.CopyBody(strSecondFile, dst, 0, second.m_nDuration);
            }
            if (OnAppendFinish != null)
            {
                OnAppendFinish(this, EventArgs.Empty);
            }
        }
    }
}
