using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace DalvoTro
{
    /// <summary>
    /// A recording project (.fsp) read for import: one item per recorded segment of the media.fs
    /// beside it, each running to the start of the next and the last to the end of the media.
    /// </summary>
    public class CProjectFile
    {
        public List<CItemIndex> IndexItem = new List<CItemIndex>();

        public void Load(string strFspFile)
        {
            ProjectFsp fsp = new ProjectFsp();
            fsp.Load(strFspFile);
            string strMedia = new FileInfo(strFspFile).DirectoryName + "\\media.fs";

            IndexItem.Clear();
            foreach (FspIndex index in fsp.IndexList)
            {
                CItemIndex item = new CItemIndex();
                item.mediaFileName = strMedia;
                item.title = index.Title;
                item.pos = index.Pos;
                item.RecDate = index.RecDate;
                item.Length = index.Length;
                item.Url = index.Url;
                item.hasFsVideo = FsApi.fsVideoExists(strMedia, item.pos, ref item.fsVideoWidth, ref item.fsVideoHeight) != 0;
                FsApi.GetKeyframeDim(strMedia, item.pos, ref item.nFsWidth, ref item.nFsHeight);
                IndexItem.Add(item);
            }
            int nEnd = FsApi.GetLength(strMedia);
            for (int i = IndexItem.Count - 1; i >= 0; i--)
            {
                // Segments without a place in the media (pos -1) take no span.
                if (IndexItem[i].pos < 0)
                    continue;
                IndexItem[i].PosEnd = nEnd;
                nEnd = IndexItem[i].pos;
            }
        }

        /// <summary>
        /// The Version of the recording project, "" when it has none.
        /// </summary>
        public static string GetFspVer(string strFspFile)
        {
            return (string)XDocument.Load(strFspFile).Root.Attribute("Version") ?? "";
        }
    }
}
