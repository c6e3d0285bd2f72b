/*
 * Wraps a COM control in a host class so it can be used like a Windows Forms ActiveX control.
 * Every public property and method first checks that the control's interface has been obtained,
 * then forwards the call unchanged; if the interface is missing it throws
 * InvalidActiveXStateException. AttachInterfaces obtains that interface. CreateSink connects an
 * Axscip2EventMulticaster to the control's _Iscip2Events callbacks, and DetachSink disconnects it.
 * CreateSink passes ocx to the connection cookie, so it depends on AttachInterfaces having run
 * first. Each callback from the control goes through the multicaster to an internal Raise method,
 * which invokes the matching .NET event.
 */
using System.ComponentModel;
using System;
using System.Runtime.InteropServices;

namespace AxFSSCIP2Lib
{
    /// <summary>
    /// With ClassInterfaceType.None, COM sees only the implemented _Iscip2Events interface, not a
    /// generated class interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class Axscip2EventMulticaster : FSSCIP2Lib._Iscip2Events
    {
        /// <summary>
        /// Set once in the constructor. Every callback relays through it, and it is never checked
        /// for null.
        /// </summary>
        private Axscip2 parent;

        public Axscip2EventMulticaster(Axscip2 parent)
        {
            this.parent = parent;
        }

        #region _Iscip2Events Members

        /// <summary>
        /// The control's callbacks carry no arguments, so each one passes an empty EventArgs. The
        /// sender is parent, so handlers receive the Axscip2 instance and not this multicaster.
        /// </summary>
        public virtual void OnPutFileFinished()
        {
            EventArgs eventArgs = new EventArgs();
            parent.RaiseOnOnPutFileFinished(parent, eventArgs);
        }

        public virtual void OnGetFolderFinished()
        {
            EventArgs eventArgs = new EventArgs();
            parent.RaiseOnOnGetFolderFinished(parent, eventArgs);
        }

        public virtual void OnGetVersionFinished()
        {
            EventArgs eventArgs = new EventArgs();
            parent.RaiseOnOnGetVersionFinished(parent, eventArgs);
        }

        public virtual void OnPostFinished()
        {
            EventArgs eventArgs = new EventArgs();
            parent.RaiseOnOnPostFinished(parent, eventArgs);
        }

        #endregion
    }

    /// <summary>
    /// The GUID in ClsidAttribute is the same value as the string passed to the base constructor,
    /// written in a different format. OnPutFileFinished is marked as the default event.
    /// </summary>
    [DefaultEvent("OnPutFileFinished"),
     System.Windows.Forms.AxHost.ClsidAttribute("{7CBF1125-AEAF-4D83-9D4E-2FB2D7E447AE}"),
     DesignTimeVisible(true)]
    public class Axscip2 : Stubs.AxHost
    {
        /// <summary>
        /// Stays null until AttachInterfaces succeeds. Each property and method checks this field
        /// before touching the control.
        /// </summary>
        private FSSCIP2Lib.Iscip2 ocx = null;

        /// <summary>
        /// Holds the sink object that CreateSink hands to the connection cookie.
        /// </summary>
        private Axscip2EventMulticaster eventMulticaster = null;

        /// <summary>
        /// Kept so DetachSink can disconnect the event sink. It stays null if CreateSink failed.
        /// </summary>
        private Stubs.AxHost.ConnectionPointCookie cookie = null;

        /// <summary>
        /// Gives the base class the control's class id, the same one declared in ClsidAttribute.
        /// </summary>
        public Axscip2()
            : base("7cbf1125-aeaf-4d83-9d4e-2fb2d7e447ae")
        {
        }

        /// <summary>
        /// All properties follow one pattern. They are hidden from designer serialization, so the
        /// designer generates no code that reads or assigns them. Each getter throws
        /// InvalidActiveXStateException with PropertyGet while ocx is null.
        /// </summary>
        [DispId(3),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int UploadingProgress
        {
            get
            {
                if (ocx == null)
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("UploadingProgress", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                return ocx.UploadingProgress;
            }
        }
        
        [DispId(4),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string Response
        {
            get
            {
                if (ocx == null)
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Response", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                return ocx.Response;
            }
        }
        
        [DispId(12),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int YouTubeUploadingProgress
        {
            get
            {
                if (ocx == null)
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("YouTubeUploadingProgress", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                return ocx.YouTubeUploadingProgress;
            }
        }
        
        [DispId(13),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string YouTubeReponse
        {
            get
            {
                if (ocx == null)
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("YouTubeReponse", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                return ocx.YouTubeReponse;
            }
        }
        
        [DispId(14),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int ExecStatus
        {
            get
            {
                if (ocx == null)
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ExecStatus", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                return ocx.ExecStatus;
            }
            // The only settable property here. It reports PropertySet as the failing kind of
            // access.
            set
            {
                if (ocx == null)
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ExecStatus", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                ocx.ExecStatus = value;
            }
        }
        
        /// <summary>
        /// These events fire only through the Raise methods below, and only after CreateSink has
        /// connected the multicaster.
        /// </summary>
        public event System.EventHandler OnPutFileFinished;

        public event System.EventHandler OnGetFolderFinished;

        public event System.EventHandler OnGetVersionFinished;

        public event System.EventHandler OnPostFinished;

        /// <summary>
        /// Each method throws InvalidActiveXStateException with MethodInvoke while ocx is null, and
        /// otherwise passes its arguments to the control unchanged. Completion of calls such as
        /// GetFolder, PutFile, getVersion and Post is signalled through the events above.
        /// </summary>
        public virtual void GetFolder(string bstrUrl, string bstrAccount, string bstrPassword, string bstrExParam)
        {
            if (ocx == null)
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetFolder", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.GetFolder(bstrUrl, bstrAccount, bstrPassword, bstrExParam);
        }

        public virtual void PutFile(string bstrUrl, string bstrAccount, string bstrPassword, int folderID, int docID, string bstrPath)
        {
            if (ocx == null)
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PutFile", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.PutFile(bstrUrl, bstrAccount, bstrPassword, folderID, docID, bstrPath);
        }

        public virtual void getVersion(string bstrUrl)
        {
            if (ocx == null)
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getVersion", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.getVersion(bstrUrl);
        }

        public virtual void CancelPutFile()
        {
            if (ocx == null)
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CancelPutFile", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.CancelPutFile();
        }

        public virtual void GetVersion2(string bstrUrl, string bstrAccount, string bstrPassword, int folderID, int docID, string bstrVer, string bstrExParam)
        {
            if (ocx == null)
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetVersion2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.GetVersion2(bstrUrl, bstrAccount, bstrPassword, folderID, docID, bstrVer, bstrExParam);
        }

        public virtual void Post(string bstrUrl, string bstrParam)
        {
            if (ocx == null)
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Post", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.Post(bstrUrl, bstrParam);
        }
        
        public virtual void LoginYouTube(string username, string password)
        {
            if (ocx == null)
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LoginYouTube", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.LoginYouTube(username, password);
        }

        /// <summary>
        /// Returns whatever string the control returns, without any checks or conversion.
        /// </summary>
        public virtual string GetYouTubeCategoryList()
        {
            if (ocx == null)
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetYouTubeCategoryList", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            string ret = ocx.GetYouTubeCategoryList();
            return ret;
        }
        
        public virtual void PutYouTubeFile(string category, string title, string keyword, string description, string bstrPath, int nPrivate)
        {
            if (ocx == null)
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PutYouTubeFile", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            ocx.PutYouTubeFile(category, title, keyword, description, bstrPath, nPrivate);
        }
        
        /// <summary>
        /// Any exception is caught and discarded. If creating the cookie fails, for example because
        /// ocx is still null, no events will ever fire and no error is reported.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                eventMulticaster = new Axscip2EventMulticaster(this);
                cookie = new Stubs.AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(FSSCIP2Lib._Iscip2Events));
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// If CreateSink never set cookie, Disconnect throws NullReferenceException. The catch
        /// absorbs it, so detaching never fails visibly.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                cookie.Disconnect();
            }
            catch (Exception ) 
            {
            }
        }
        
        /// <summary>
        /// If GetOcx throws, or its result does not implement Iscip2, the exception is discarded
        /// and ocx stays null. Every later member call then throws InvalidActiveXStateException.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                ocx = (FSSCIP2Lib.Iscip2)GetOcx();
            }
            catch (Exception ) 
            {
            }
        }
        
        /// <summary>
        /// The null check skips the call when no handler is subscribed. Subscribed handlers run
        /// synchronously on the thread that delivered the control's callback.
        /// </summary>
        internal void RaiseOnOnPutFileFinished(object sender, EventArgs e)
        {
            if(OnPutFileFinished != null) 
                OnPutFileFinished(sender, e);
        }

        internal void RaiseOnOnGetFolderFinished(object sender, EventArgs e)
        {
            if (OnGetFolderFinished != null)
                OnGetFolderFinished(sender, e);
        }

        internal void RaiseOnOnGetVersionFinished(object sender, EventArgs e)
        {
            if (OnGetVersionFinished != null)
                OnGetVersionFinished(sender, e);
        }

        internal void RaiseOnOnPostFinished(object sender, EventArgs e)
        {
            if (OnPostFinished != null)
                OnPostFinished(sender, e);
        }

    }
}
