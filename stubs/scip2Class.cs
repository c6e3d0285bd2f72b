// Stand-in for the upload component behind Axscip2 (FSSCIP2Lib's scip2 class, a sign-in and upload
// service): the Iscip2 that Stubs.AxHost creates for Axscip2's CLSID. A plain stand-in: it reaches
// no server and answers from what it is given.
// - LoginYouTube: ExecStatus 1 when account and password are both given, else 2 (wrong account or
//   password). GetYouTubeCategoryList: ExecStatus 1 and a category list with one assignable
//   category, "Education".
// - PutYouTubeFile: reads the file on a worker thread, YouTubeUploadingProgress going from 0 to 100
//   with the bytes read; then YouTubeReponse is an entry whose media:group/media:player url is the
//   file's own file:// URI (nothing is published anywhere) and, when nPrivate is 1, a yt:private
//   mark, or holds an errInfo when the file cannot be read, and OnPutFileFinished is raised on the
//   thread that started the upload.
//   CancelPutFile stops the reading; no event follows.
// - GetFolder, PutFile, getVersion, GetVersion2, Post talk to a server at a URL: there is none, so
//   ExecStatus is -1 (server unreachable), Response is empty and the finished event is raised.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;

namespace FSSCIP2Lib
{
    [Guid("7CBF1125-AEAF-4D83-9D4E-2FB2D7E447AE")]
    public class scip2Class : Iscip2, Stubs.IConnectionSource
    {
        private const string MediaNamespace = "http://search.yahoo.com/mrss/";
        private const string YtNamespace = "http://gdata.youtube.com/schemas/2007";

        private readonly List<_Iscip2Events> m_listSink = new List<_Iscip2Events>();
        private volatile int m_nExecStatus;
        private volatile int m_nYouTubeProgress;
        private volatile string m_strYouTubeResponse = "";
        private volatile bool m_bCancel;

        public int UploadingProgress
        {
            get { return 0; }
        }

        public string Response
        {
            get { return ""; }
        }

        public int YouTubeUploadingProgress
        {
            get { return m_nYouTubeProgress; }
        }

        public string YouTubeReponse
        {
            get { return m_strYouTubeResponse; }
        }

        public int ExecStatus
        {
            get { return m_nExecStatus; }
            set { m_nExecStatus = value; }
        }

        public void Advise(object sink)
        {
            lock (m_listSink)
            {
                m_listSink.Add((_Iscip2Events)sink);
            }
        }

        public void Unadvise(object sink)
        {
            lock (m_listSink)
            {
                m_listSink.Remove((_Iscip2Events)sink);
            }
        }

        public void LoginYouTube(string bstrAccount, string bstrPassword)
        {
            m_nExecStatus = (!string.IsNullOrEmpty(bstrAccount) && !string.IsNullOrEmpty(bstrPassword)) ? 1 : 2;
        }

        public string GetYouTubeCategoryList()
        {
            m_nExecStatus = 1;
            return "<app:categories xmlns:app=\"http://www.w3.org/2007/app\" xmlns:atom=\"http://www.w3.org/2005/Atom\" xmlns:yt=\"http://gdata.youtube.com/schemas/2007\">" +
                "<atom:category term=\"Education\" label=\"Education\"><yt:assignable/></atom:category></app:categories>";
        }

        public void PutYouTubeFile(string bstrCategory, string bstrTitle, string bstrKeywords, string bstrDescription, string bstrPath, int nPrivate)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            m_bCancel = false;
            m_nYouTubeProgress = 0;
            m_strYouTubeResponse = "";
            Thread thread = new Thread(delegate() { Upload(bstrTitle, bstrPath, nPrivate == 1, context); });
            thread.IsBackground = true;
            thread.Start();
        }

        public void CancelPutFile()
        {
            m_bCancel = true;
        }

        public void GetFolder(string bstrUrl, string bstrAccount, string bstrPassword, string bstrExParam)
        {
            NoServer(SynchronizationContext.Current, delegate(_Iscip2Events sink) { sink.OnGetFolderFinished(); });
        }

        public void PutFile(string bstrUrl, string bstrAccount, string bstrPassword, int folderID, int docID, string bstrPath)
        {
            NoServer(SynchronizationContext.Current, delegate(_Iscip2Events sink) { sink.OnPutFileFinished(); });
        }

        public void getVersion(string bstrUrl)
        {
            NoServer(SynchronizationContext.Current, delegate(_Iscip2Events sink) { sink.OnGetVersionFinished(); });
        }

        public void GetVersion2(string bstrUrl, string bstrAccount, string bstrPassword, int folderID, int docID, string bstrVer, string bstrExParam)
        {
            NoServer(SynchronizationContext.Current, delegate(_Iscip2Events sink) { sink.OnGetVersionFinished(); });
        }

        public void Post(string bstrUrl, string bstrParam)
        {
            NoServer(SynchronizationContext.Current, delegate(_Iscip2Events sink) { sink.OnPostFinished(); });
        }

        private void NoServer(SynchronizationContext context, Action<_Iscip2Events> finished)
        {
            m_nExecStatus = -1;
            Raise(context, finished);
        }

        private void Upload(string strTitle, string strPath, bool bPrivate, SynchronizationContext context)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement entry = doc.CreateElement("entry");
            entry.SetAttribute("xmlns:media", MediaNamespace);
            doc.AppendChild(entry);
            try
            {
                using (FileStream fs = File.OpenRead(strPath))
                {
                    byte[] buf = new byte[65536];
                    long lRead = 0;
                    int nRead;
                    while ((nRead = fs.Read(buf, 0, buf.Length)) > 0)
                    {
                        if (m_bCancel)
                        {
                            return;
                        }
                        lRead += nRead;
                        m_nYouTubeProgress = (int)Math.Min(99, lRead * 100 / fs.Length);
                    }
                }
                string strLocal = Path.DirectorySeparatorChar == '/' ? strPath.Replace('\\', '/') : strPath;
                XmlElement group = doc.CreateElement("media", "group", MediaNamespace);
                XmlElement title = doc.CreateElement("media", "title", MediaNamespace);
                XmlElement player = doc.CreateElement("media", "player", MediaNamespace);
                title.InnerText = strTitle;
                player.SetAttribute("url", new Uri(Path.GetFullPath(strLocal)).AbsoluteUri);
                group.AppendChild(title);
                group.AppendChild(player);
                if (bPrivate)
                {
                    group.AppendChild(doc.CreateElement("yt", "private", YtNamespace));
                }
                entry.AppendChild(group);
            }
            catch (Exception ex)
            {
                XmlElement errInfo = doc.CreateElement("errInfo");
                errInfo.InnerText = ex.Message;
                entry.AppendChild(errInfo);
            }
            m_strYouTubeResponse = doc.OuterXml;
            m_nYouTubeProgress = 100;
            Raise(context, delegate(_Iscip2Events sink) { sink.OnPutFileFinished(); });
        }

        /// <summary>
        /// Calls every advised sink, on the caller's thread when it had a context.
        /// </summary>
        private void Raise(SynchronizationContext context, Action<_Iscip2Events> finished)
        {
            _Iscip2Events[] sinks;
            lock (m_listSink)
            {
                sinks = m_listSink.ToArray();
            }
            SendOrPostCallback call = delegate(object state)
            {
                foreach (_Iscip2Events sink in sinks)
                {
                    finished(sink);
                }
            };
            if (context != null)
            {
                context.Post(call, null);
            }
            else
            {
                call(null);
            }
        }
    }
}
