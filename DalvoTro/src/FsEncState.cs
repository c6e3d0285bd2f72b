namespace DalvoTro
{
    /// <summary>
    /// States that FsApi.EncoderState reports while recording; FrmScreenRecord tests the same
    /// numbers without names. A crash is -1; from fsEvWriteFile on each state is an error.
    /// </summary>
    public enum FsEncState
    {
        fsEvErrCrash = -1,
        fsEvWriteFile = 3,
        fsEvWaveBufOverflow,
        fsEvVideoBufOverflow,
        fsEvAudioBufOverflow,
        fsEvCursorBufOverflow,
        fsEvScreenBufOverflow,
        fsEvErrAlloc,
        fsEvFSTooBig,
        fsEvErrCursorIcon,
        fsEvDeviceLost,
        fsEvSpaceLow
    }
}
