namespace DalvoTro
{
    /// <summary>
    /// Time texts of the recorder toolbar.
    /// </summary>
    public static class FsTime
    {
        /// <summary>
        /// Milliseconds as h:mm:ss, seconds truncated, e.g. 3723456 gives 1:02:03 and 0 gives
        /// 0:00:00.
        /// </summary>
        public static string GetInfoTimeStr(int nMilliSec)
        {
            int nSec = nMilliSec / 1000;
            return string.Format("{0}:{1:00}:{2:00}", nSec / 3600, nSec % 3600 / 60, nSec % 60);
        }
    }
}
