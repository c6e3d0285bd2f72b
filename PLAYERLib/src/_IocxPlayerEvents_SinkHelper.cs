/*
 * Serves as the COM event sink. The provider creates one instance per registered handler and
 * passes it to Advise, and the source then calls its methods when events occur. Each method reads
 * its own delegate field into a local and invokes it only when that local is not null. Because the
 * provider fills in one field per instance, each helper forwards one event and ignores the others
 * it receives.
 */
namespace PLAYERLib
{
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// With ClassInterface set to None, COM sees only the interfaces the class implements and no
    /// generated class interface. FHidden marks the class as hidden in the type library.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IocxPlayerEvents_SinkHelper : _IocxPlayerEvents
    {
        public _IocxPlayerEvents_OnMenuClickEventHandler m_OnMenuClickDelegate;
        public _IocxPlayerEvents_OnDownloadFinishEventHandler m_OnDownloadFinishDelegate;
        public _IocxPlayerEvents_OnSeekFinishEventHandler m_OnSeekFinishDelegate;
        public _IocxPlayerEvents_OnLoadingFinishEventHandler m_OnLoadingFinishDelegate;
        public _IocxPlayerEvents_OnDataFinishEventHandler m_OnDataFinishDelegate;
        public _IocxPlayerEvents_OnCreateFinishEventHandler m_OnCreateFinishDelegate;
        public _IocxPlayerEvents_OnPlayStateChangeEventHandler m_OnPlayStateChangeDelegate;
        public _IocxPlayerEvents_OnLeaveFullScreenEventHandler m_OnLeaveFullScreenDelegate;
        /// <summary>
        /// The cookie Advise returned for this instance. It is zero until the provider stores it,
        /// and the provider passes it to Unadvise on removal.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Copying the field to a local before the null check means that if the field changes after
        /// the check, the call still goes to a non-null delegate.
        /// </summary>
        public void OnMenuClick(int a)
        {
            _IocxPlayerEvents_OnMenuClickEventHandler handler6 = this.m_OnMenuClickDelegate;
            if (handler6 != null)
            {
                handler6(a);
            }
        }

        /// <summary>
        /// The string argument arrives already converted from the COM side and is passed to the
        /// handler unchanged.
        /// </summary>
        public void OnDownloadFinish(string a)
        {
            _IocxPlayerEvents_OnDownloadFinishEventHandler handler6 = this.m_OnDownloadFinishDelegate;
            if (handler6 != null)
            {
                handler6(a);
            }
        }

        public void OnSeekFinish()
        {
            _IocxPlayerEvents_OnSeekFinishEventHandler handler6 = this.m_OnSeekFinishDelegate;
            if (handler6 != null)
            {
                handler6();
            }
        }

        public void OnLoadingFinish()
        {
            _IocxPlayerEvents_OnLoadingFinishEventHandler handler6 = this.m_OnLoadingFinishDelegate;
            if (handler6 != null)
            {
                handler6();
            }
        }

        public void OnDataFinish()
        {
            _IocxPlayerEvents_OnDataFinishEventHandler handler6 = this.m_OnDataFinishDelegate;
            if (handler6 != null)
            {
                handler6();
            }
        }

        public void OnCreateFinish()
        {
            _IocxPlayerEvents_OnCreateFinishEventHandler handler6 = this.m_OnCreateFinishDelegate;
            if (handler6 != null)
            {
                handler6();
            }
        }

        /// <summary>
        /// The int is forwarded exactly as received, with no mapping of its values here.
        /// </summary>
        public void OnPlayStateChange(int a)
        {
            _IocxPlayerEvents_OnPlayStateChangeEventHandler handler6 = this.m_OnPlayStateChangeDelegate;
            if (handler6 != null)
            {
                handler6(a);
            }
        }

        public void OnLeaveFullScreen()
        {
            _IocxPlayerEvents_OnLeaveFullScreenEventHandler handler6 = this.m_OnLeaveFullScreenDelegate;
            if (handler6 != null)
            {
                handler6();
            }
        }

        /// <summary>
        /// Internal, so only this assembly creates helpers. The assignments repeat the fields'
        /// default values, leaving every delegate null until the provider sets exactly one of them.
        /// </summary>
        internal _IocxPlayerEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnMenuClickDelegate = null;
            this.m_OnDownloadFinishDelegate = null;
            this.m_OnSeekFinishDelegate = null;
            this.m_OnLoadingFinishDelegate = null;
            this.m_OnDataFinishDelegate = null;
            this.m_OnCreateFinishDelegate = null;
            this.m_OnPlayStateChangeDelegate = null;
            this.m_OnLeaveFullScreenDelegate = null;
        }
    }
}
