/*
 * Gives .NET code a typed view of a native COM player object so it can call it directly. Each
 * method is tied to a fixed dispatch ID and forwards its arguments through COM interop to the
 * native object, which does all the work. Strings cross as BSTRs, device-context handles as raw
 * IntPtr values, and on/off arguments as plain ints. The interface keeps no state of its own. A
 * caller gets an object that implements it, usually by casting a COM object, and then calls its
 * methods in whatever order the native player accepts.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.CompilerServices;

namespace PLAYERLib
{
	/// <summary>
	/// The GUID is the interface ID the runtime asks the COM object for when this interface is cast
	/// to or called. ComImport tells the runtime that no managed class implements it and that the
	/// native object does. Changing the GUID breaks the binding to the native object.
	/// </summary>
	[Guid("91B3BD54-170E-4AE4-85FB-4894CC694894")]
	[TypeLibType((short)4160)]
	[ComImport]
    public interface IocxPlayer
    {
        /// <summary>
        /// Calls through a ComImport interface use the COM vtable in declaration order. Reordering,
        /// inserting or removing a member shifts every later slot. The DispId values, which have
        /// gaps, matter only to late-bound callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void SetFile([MarshalAs(UnmanagedType.BStr), In] string szFilename);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void Stop();
        /// <summary>
        /// The marshaler turns the BSTR the native side returns into a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVersion();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        void InitPlayer();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        void ResizeTo([In] int nWidth, [In] int nHeight);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        void EnableStatus();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        void DisableStatus();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        void SetStatus([MarshalAs(UnmanagedType.BStr)] string szMessage);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        void EnterFullScreen();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        void LeaveFullScreen();
        /// <summary>
        /// The flag is declared as an int, so the callee gets exactly the number passed and not a
        /// normalised bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        void EnableLoadingStatus([In] int bEnable);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        void DownloadFile([MarshalAs(UnmanagedType.BStr), In] string szURI);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        void LoadCursorFile([MarshalAs(UnmanagedType.BStr), In] string szURI);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        void Play();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        void SetPos([In] int lTimestamp);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        int GetPos();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        int GetDuration();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(27)]
        void Pause();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(28)]
        void Resume();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(31)]
        int VideoExist();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x20)]
        void SetVideoWindowOffset(int nOffsetX, int nOffsetY, int nSizeX, int nSizeY);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x21)]
        int GotoNextFrame();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x22)]
        int GotoPrevFrame();
        /// <summary>
        /// Each ref byte argument gives the native side the address of the byte passed, so passing
        /// the first element of a byte array passes the start of that array. The counts beside them
        /// are separate ints, and this declaration does not tie them to any buffer length.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x2d)]
        void SetPlayList([MarshalAs(UnmanagedType.BStr), In] string bstrSrcFiles, int srcFileNum, ref byte pAudioSeg, int audioSegNum, ref byte pFrameSeg, int frameSegNum);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x2e)]
        void RefreshPlayList();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x2f)]
        void SetNoteFile([MarshalAs(UnmanagedType.BStr), In] string szFilename);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x30)]
        void SetNoteBuffer([MarshalAs(UnmanagedType.BStr), In] string szBuffer, [MarshalAs(UnmanagedType.BStr), In] string szReferencePath, [In] int bRefresh, [In] int nHoleOffset);
        /// <summary>
        /// The device-context handle is passed through as a raw pointer-sized value. The runtime
        /// neither checks it nor releases it, so the caller keeps it valid for the length of the
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x31)]
        void ExportFrame([In] IntPtr hdc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        void DrawCursor([In] IntPtr hdc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x33)]
        void ExportVideo([In] IntPtr hdc);
        /// <summary>
        /// Both ints are passed by reference, so the callee receives the addresses of the caller's
        /// two variables.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x34)]
        void GetCurVideoSize([In] ref int pnWidth, [In] ref int pnHeight);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x35)]
        void ExportSrcFrame([In] IntPtr hdc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x36)]
        void SetPreviewCanvasSize([In] int nPreviewCanvasWidth, [In] int nPreviewCanvasHeight);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x37)]
        void ExportVideoFileFrame([In] IntPtr hdc);
        /// <summary>
        /// Unlike the other export calls, this one also takes an int time value, which is forwarded
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x38)]
        void ExportVideoFrame([In] IntPtr hdc, int nTime);
    }
}
