using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace DalvoTro
{
    /// <summary>
    /// A recording project (project.fsp beside its media.fs): the recording settings and the list
    /// of recorded segments. The file is XML:
    /// &lt;Project Version="7.0" Duration=".." MaxScreenSize="WxH" VideoSize=".." VideoBitrate=".."
    /// VideoPreview="0|1" AudioBitrate=".."&gt; with one &lt;Index Title=".." Pos="ms" RecDate=".."
    /// Length=".." Url=".."/&gt; per segment, in recording order.
    /// </summary>
    public class ProjectFsp
    {
        public List<FspIndex> IndexList = new List<FspIndex>();
        public int Duration;
        public string MaxScreenSize = "";
        public string VideoSize = "";
        public string VideoBitrate = "";
        public string VideoPreview = "0";
        public string AudioBitrate = "64";
        /// <summary>
        /// The file Load read; Save("") writes back to it.
        /// </summary>
        private string m_strFileName = "";

        public bool Load(string strFileName)
        {
            try
            {
                XElement root = XDocument.Load(strFileName).Root;
                Duration = (int?)root.Attribute("Duration") ?? 0;
                MaxScreenSize = (string)root.Attribute("MaxScreenSize") ?? "";
                VideoSize = (string)root.Attribute("VideoSize") ?? "";
                VideoBitrate = (string)root.Attribute("VideoBitrate") ?? "";
                VideoPreview = (string)root.Attribute("VideoPreview") ?? "0";
                AudioBitrate = (string)root.Attribute("AudioBitrate") ?? "64";
                IndexList.Clear();
                foreach (XElement index in root.Elements("Index"))
                {
                    IndexList.Add(new FspIndex((string)index.Attribute("Title"), (int)index.Attribute("Pos"),
                        (string)index.Attribute("RecDate"), (string)index.Attribute("Length"), (string)index.Attribute("Url")));
                }
            }
            catch (Exception)
            {
                return false;
            }
            m_strFileName = strFileName;
            return true;
        }

        /// <summary>
        /// An empty name saves to the file Load read.
        /// </summary>
        public void Save(string strFileName)
        {
            if (strFileName == "")
            {
                strFileName = m_strFileName;
            }
            XElement root = new XElement("Project",
                new XAttribute("Version", "7.0"),
                new XAttribute("Duration", Duration),
                new XAttribute("MaxScreenSize", MaxScreenSize),
                new XAttribute("VideoSize", VideoSize),
                new XAttribute("VideoBitrate", VideoBitrate),
                new XAttribute("VideoPreview", VideoPreview),
                new XAttribute("AudioBitrate", AudioBitrate));
            foreach (FspIndex index in IndexList)
            {
                root.Add(new XElement("Index",
                    new XAttribute("Title", index.Title ?? ""),
                    new XAttribute("Pos", index.Pos),
                    new XAttribute("RecDate", index.RecDate ?? ""),
                    new XAttribute("Length", index.Length ?? ""),
                    new XAttribute("Url", index.Url ?? "")));
            }
            new XDocument(root).Save(strFileName);
        }
    }
}
