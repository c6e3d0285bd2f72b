namespace DalvoTro
{
    /// <summary>
    /// Facts about the frames of a folder's media.fs.
    /// </summary>
    public static class modMediaFs
    {
        /// <summary>
        /// True when a frame of strFolder\media.fs starts exactly at nPos, so a piece can start
        /// there without a cut. The first kept piece (bFirst) starting at 0 starts the file, which
        /// is always whole there.
        /// </summary>
        public static bool IsKeyframe(int nPos, bool bFirst, string strFolder)
        {
            if (bFirst && nPos == 0)
            {
                return true;
            }
            return FsApi.GetNextFrameTs(strFolder + "\\media.fs", nPos - 1) == nPos;
        }
    }
}
