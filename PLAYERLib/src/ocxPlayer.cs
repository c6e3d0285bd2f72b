namespace PLAYERLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The coclass interface of the player: the player interface together with its events, as
    /// ocxPlayerClass implements it.
    /// </summary>
    [ComImport()]
    [Guid("91B3BD54-170E-4AE4-85FB-4894CC694894")]
    [CoClass(typeof(ocxPlayerClass))]
    public interface ocxPlayer : IocxPlayer, _IocxPlayerEvents_Event
    {
    }

    /// <summary>
    /// The managed event side of _IocxPlayerEvents. Handlers are connected through the
    /// add_/remove_ methods of _IocxPlayerEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(_IocxPlayerEvents), typeof(_IocxPlayerEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IocxPlayerEvents_Event
    {
    }

    internal sealed partial class _IocxPlayerEvents_EventProvider
    {
        ~_IocxPlayerEvents_EventProvider()
        {
            Cleanup();
        }

        /// <summary>
        /// Unadvises every sink still connected and releases the connection point.
        /// </summary>
        private void Cleanup()
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    return;
                }
                foreach (_IocxPlayerEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                {
                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                }
                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                this.m_ConnectionPoint = null;
                this.m_aEventSinkHelpers = null;
            }
        }
    }
}
