using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace DalvoTro
{
    /// <summary>
    /// A recording project (project.fsp) as the import reads it: one CItemIndex per recorded
    /// segment of the media.fs beside it, with the range it covers in that file.
    /// </summary>
    public class CProjectFile
    {
        public List<CItemIndex> IndexItem = new List<CItemIndex>();

        /// <summary>
        /// A segment runs to the start of the next one, the last one to the project's duration.
        /// A Length the file leaves empty is worked out from that range.
        /// </summary>
        public void Load(string strFileName)
        {
            ProjectFsp fsp = new ProjectFsp();
            fsp.Load(strFileName);
            string strMediaFile = new FileInfo(strFileName).DirectoryName + "\\media.fs";
            IndexItem.Clear();
            for (int i = 0; i < fsp.IndexList.Count; i++)
            {
                FspIndex index = fsp.IndexList[i];
                CItemIndex item = new CItemIndex();
                item.mediaFileName = strMediaFile;
                item.title = index.Title;
                item.pos = index.Pos;
                item.PosEnd = (i + 1 < fsp.IndexList.Count) ? fsp.IndexList[i + 1].Pos : fsp.Duration;
                item.RecDate = index.RecDate;
                item.Length = (index.Length != "") ? index.Length : FsTime.GetInfoTimeStr(item.PosEnd - item.pos);
                item.Url = index.Url;
                item.hasFsVideo = Convert.ToBoolean(FsApi.fsVideoExists(strMediaFile, item.pos, ref item.fsVideoWidth, ref item.fsVideoHeight));
                FsApi.GetKeyframeDim(strMediaFile, item.pos, ref item.nFsWidth, ref item.nFsHeight);
                IndexItem.Add(item);
            }
        }

        /// <summary>
        /// A file that is not XML, or has no Version, gives "0": a version the import turns down.
        /// </summary>
        public static string GetFspVer(string strFileName)
        {
            try
            {
                string strVer = (string)XDocument.Load(strFileName).Root.Attribute("Version");
                return String.IsNullOrEmpty(strVer) ? "0" : strVer;
            }
            catch (Exception)
            {
                return "0";
            }
        }
    }
}
