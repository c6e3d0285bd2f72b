namespace DalvoTro
{
    /// <summary>
    /// One recorded segment of a recording project (.fsp): its title and where it starts in
    /// media.fs.
    /// </summary>
    public class FspIndex
    {
        public string Title;
        public int Pos;
        public string RecDate;
        public string Length;
        public string Url;

        public FspIndex(string strTitle, int nPos, string strRecDate, string strLength, string strUrl)
        {
            Title = strTitle;
            Pos = nPos;
            RecDate = strRecDate;
            Length = strLength;
            Url = strUrl;
        }
    }
}
