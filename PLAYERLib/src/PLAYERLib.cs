/*
 * Declares the managed view of a COM player control so .NET code can create it, call into it and
 * receive its notifications. ocxPlayerClass is the creatable class: constructing it makes the
 * runtime create the COM object from the class Guid, and each extern method has no managed body
 * but is forwarded to that object. Calls go the other way through _IocxPlayerEvents, which the
 * control invokes by dispatch id, and the eight delegates give managed handlers matching
 * signatures. A failing HRESULT from any forwarded call surfaces as an exception.
 */
namespace PLAYERLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Because this is an IDispatch interface, the control fires each event through Invoke with a
    /// numeric id. A sink is matched by DispId, not by method name or declaration order, so the ids
    /// must stay exactly as declared.
    /// </summary>
    [ComImport()]
    [Guid("F13A778C-F9AA-4691-A016-4600D7CE1D52")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IocxPlayerEvents
    {
        
        /// <summary>
        /// The integer index arrives unchanged from the control; nothing here checks its range.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnMenuClick([In()] int index);
        
        /// <summary>
        /// The BSTR passed by the control is converted to a managed string before the handler sees
        /// it.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnDownloadFinish([In(), MarshalAs(UnmanagedType.BStr)] string dst);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnSeekFinish();
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnLoadingFinish();
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnDataFinish();
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnCreateFinish();
        
        /// <summary>
        /// The state code is a plain integer from the control. This interface defines no names for
        /// its values.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnPlayStateChange([In()] int nPlayState);
        
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnLeaveFullScreen();
    }
    
    /// <summary>
    /// Handler types for managed subscribers, one per event method, with identical parameter lists
    /// so arguments pass straight through. ComVisible(false) keeps them out of anything exported to
    /// COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IocxPlayerEvents_OnCreateFinishEventHandler();
    
    [ComVisible(false)]
    public delegate void _IocxPlayerEvents_OnDataFinishEventHandler();
    
    /// <summary>
    /// Same BSTR-to-string parameter as _IocxPlayerEvents.OnDownloadFinish.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IocxPlayerEvents_OnDownloadFinishEventHandler([In(), MarshalAs(UnmanagedType.BStr)] string dst);
    
    [ComVisible(false)]
    public delegate void _IocxPlayerEvents_OnLeaveFullScreenEventHandler();
    
    [ComVisible(false)]
    public delegate void _IocxPlayerEvents_OnLoadingFinishEventHandler();
    
    /// <summary>
    /// Parameter mirrors _IocxPlayerEvents.OnMenuClick.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IocxPlayerEvents_OnMenuClickEventHandler([In()] int index);
    
    /// <summary>
    /// Parameter mirrors _IocxPlayerEvents.OnPlayStateChange.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IocxPlayerEvents_OnPlayStateChangeEventHandler([In()] int nPlayState);
    
    [ComVisible(false)]
    public delegate void _IocxPlayerEvents_OnSeekFinishEventHandler();
    
    /// <summary>
    /// ComSourceInterfaces takes a null-separated list of event interface names ending in a double
    /// null; here it names only _IocxPlayerEvents, the interface the control raises events on.
    /// ClassInterfaceType.None means no extra class interface is generated, so callers reach the
    /// object only through the implemented interfaces.
    /// </summary>
    [Guid("87BBD39C-FBF7-40D8-8A52-24F91E6BBA45")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("PLAYERLib._IocxPlayerEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class ocxPlayerClass : IocxPlayer, ocxPlayer, _IocxPlayerEvents_Event
    {
        
        /// <summary>
        /// The string is marshaled as a BSTR for the duration of the call.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetFile([In(), MarshalAs(UnmanagedType.BStr)] string szFilename);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Stop();
        
        /// <summary>
        /// The marshaler converts the returned BSTR to a managed string and frees the native copy.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetVersion();
        
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void InitPlayer();
        
        /// <summary>
        /// Width and height are passed as raw 32-bit integers; the control alone decides how it
        /// treats zero or negative sizes.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ResizeTo([In()] int nWidth, [In()] int nHeight);
        
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void EnableStatus();
        
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void DisableStatus();
        
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetStatus([MarshalAs(UnmanagedType.BStr)] string szMessage);
        
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void EnterFullScreen();
        
        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void LeaveFullScreen();
        
        /// <summary>
        /// Takes a 32-bit integer rather than bool, so no boolean marshaling conversion is applied.
        /// </summary>
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void EnableLoadingStatus([In()] int bEnable);
        
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void DownloadFile([In(), MarshalAs(UnmanagedType.BStr)] string szURI);
        
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void LoadCursorFile([In(), MarshalAs(UnmanagedType.BStr)] string szURI);
        
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Play();
        
        /// <summary>
        /// The timestamp uses the same integer scale that GetPos and GetDuration return, so a value
        /// from GetPos can be passed back here.
        /// </summary>
        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetPos([In()] int lTimestamp);
        
        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetPos();
        
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetDuration();
        
        [DispId(27)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Pause();
        
        [DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Resume();
        
        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int VideoExist();
        
        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetVideoWindowOffset(int nOffsetX, int nOffsetY, int nSizeX, int nSizeY);
        
        [DispId(33)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GotoNextFrame();
        
        [DispId(34)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GotoPrevFrame();
        
        /// <summary>
        /// ref byte passes the address of the referenced byte, so passing the first element of a
        /// byte array hands the control the start of that array's data. The control reads as many
        /// entries as the count arguments say, so each buffer must be at least that large. The
        /// element layout is defined by the control.
        /// </summary>
        [DispId(45)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetPlayList([In(), MarshalAs(UnmanagedType.BStr)] string bstrSrcFiles, int srcFileNum, ref byte pAudioSeg, int audioSegNum, ref byte pFrameSeg, int frameSegNum);
        
        [DispId(46)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RefreshPlayList();
        
        [DispId(47)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetNoteFile([In(), MarshalAs(UnmanagedType.BStr)] string szFilename);
        
        /// <summary>
        /// bRefresh and nHoleOffset are plain integers passed through unchanged, like
        /// EnableLoadingStatus's flag.
        /// </summary>
        [DispId(48)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetNoteBuffer([In(), MarshalAs(UnmanagedType.BStr)] string szBuffer, [In(), MarshalAs(UnmanagedType.BStr)] string szReferencePath, [In()] int bRefresh, [In()] int nHoleOffset);
        
        /// <summary>
        /// The device context handle goes through as a pointer-sized value. Nothing here acquires
        /// or releases it, so the caller must obtain it before the call and release it afterward.
        /// The same holds for every Export and Draw method below.
        /// </summary>
        [DispId(49)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ExportFrame([In()] IntPtr hdc);
        
        [DispId(50)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void DrawCursor([In()] IntPtr hdc);
        
        [DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ExportVideo([In()] IntPtr hdc);
        
        /// <summary>
        /// Both sizes are passed by reference to the caller's variables rather than as return
        /// values. The caller passes initialized ints and reads them after the call.
        /// </summary>
        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetCurVideoSize([In] ref int pnWidth, [In] ref int pnHeight);
        
        [DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ExportSrcFrame([In()] IntPtr hdc);
        
        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetPreviewCanvasSize([In()] int nPreviewCanvasWidth, [In()] int nPreviewCanvasHeight);
        
        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ExportVideoFileFrame([In()] IntPtr hdc);
        
        /// <summary>
        /// Adds a time argument on the same integer scale as SetPos, alongside the caller-owned
        /// device context.
        /// </summary>
        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ExportVideoFrame([In()] IntPtr hdc, int nTime);
    }
}
