/*
 * Connects managed event handlers to the player's COM events through the connection-point
 * protocol. The constructor stores the event source's IConnectionPointContainer. The first add_
 * call runs Init, which looks up the connection point and creates the helper list. Each add_
 * creates a new sink helper, registers it with Advise, and stores the returned cookie and the one
 * handler in it before keeping it in the list. Each remove_ finds the first helper holding an
 * equal handler for that event and unadvises it. If that was the last helper, it releases the
 * connection point and drops the list, so the next add_ starts from scratch. Every add_ and
 * remove_ runs under a lock on the instance.
 */
namespace PLAYERLib
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.CompilerServices;

    internal sealed partial class _IocxPlayerEvents_EventProvider : _IocxPlayerEvents_Event, IDisposable
    {
        /// <summary>
        /// Set by the constructor and never cleared in this file. Init queries it again each time
        /// the connection point has been released.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per registered handler, across all events together. It is null
        /// before the first add_ and again after the last helper is removed, which is why each
        /// remove_ checks it first.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Also serves as the "initialised" flag, because the add_ methods call Init whenever it is
        /// null.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Needs m_ConnectionPointContainer to be set. It replaces both the connection point and
        /// the helper list, so it is called only while m_ConnectionPoint is null; otherwise helpers
        /// that are still advised would be dropped.
        /// </summary>
        private void Init()
        {
            IConnectionPoint point = null;
            // Builds the event interface ID from sixteen bytes in the order Guid(byte[]) expects.
            // It has to identify the event interface that the native container exposes.
            Guid riid = new Guid(new byte[] { 0x8c, 0x77, 0x3a, 0xf1, 170, 0xf9, 0x91, 0x46, 160, 0x16, 70, 0, 0xd7, 0xce, 0x1d, 0x52 });
            // If the container has no connection point for this ID, the failing HRESULT surfaces
            // as an exception. In that case m_ConnectionPoint stays null and no list is created,
            // so the add_ call fails too.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out point);
            this.m_ConnectionPoint = (IConnectionPoint)point;
            // The list is created together with the new connection point, so every cookie in it
            // belongs to the current m_ConnectionPoint.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Registers a menu-click handler, and the other add_ methods follow the same steps. Adding
        /// the same handler twice advises two separate helpers, so it runs twice per event and
        /// takes two remove calls to undo.
        /// </summary>
        public void add_OnMenuClick(_IocxPlayerEvents_OnMenuClickEventHandler handler)
        {
            // Locking on the instance serialises every add_ and remove_ call. This stops Init from
            // running twice at once and keeps the list from being changed concurrently.
            lock (this)
            {
                _IocxPlayerEvents_SinkHelper item;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                item = new _IocxPlayerEvents_SinkHelper();
                int pdwCookie = 0;
                // Advise runs before the delegate is stored. If the source raises an event before
                // the delegate is set, the helper's null check skips it.
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                // The cookie identifies this single Advise call and is what remove_ later passes
                // to Unadvise.
                item.m_dwCookie = pdwCookie;
                item.m_OnMenuClickDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Removes at most one registration: the first helper whose menu-click delegate equals the
        /// handler. A handler that was never added, or a call made after everything was removed,
        /// changes nothing.
        /// </summary>
        public void remove_OnMenuClick(_IocxPlayerEvents_OnMenuClickEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // count is read before any removal. The loop returns right after removing, so
                    // it never indexes past the shortened list.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IocxPlayerEvents_SinkHelper helper = (_IocxPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // Helpers registered for other events have null here and are skipped.
                        // Delegate equality compares target and method, so a new delegate over the
                        // same instance and method also matches.
                        if ((helper.m_OnMenuClickDelegate != null) && helper.m_OnMenuClickDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // count is the size before removal, so count == 1 means the list is
                            // now empty. Example: with two handlers added, the first remove sees
                            // count 2 and keeps the connection point. The second sees count 1,
                            // releases it and nulls both fields, so the next add_ runs Init again.
                            if (count == 1)
                            {
                                // Releases the runtime wrapper's reference to the connection
                                // point. The object must not be used after this, which is why the
                                // field is nulled next.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                // Nulling the list as well makes later remove_ calls stop at the
                                // null check instead of scanning helpers tied to the released
                                // connection point.
                                this.m_aEventSinkHelpers = null;
                            }
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as add_OnMenuClick, with the handler stored in the download-finish slot. Each
        /// event gets its own helper even when one object handles several events.
        /// </summary>
        public void add_OnDownloadFinish(_IocxPlayerEvents_OnDownloadFinishEventHandler handler)
        {
            lock (this)
            {
                _IocxPlayerEvents_SinkHelper item;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                item = new _IocxPlayerEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_OnDownloadFinishDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Matches only the download-finish slot. Helpers for every event count toward count, so
        /// the connection point is released only when no helper for any event remains.
        /// </summary>
        public void remove_OnDownloadFinish(_IocxPlayerEvents_OnDownloadFinishEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IocxPlayerEvents_SinkHelper helper = (_IocxPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        if ((helper.m_OnDownloadFinishDelegate != null) && helper.m_OnDownloadFinishDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seek-finish registration, using the same lazy Init and one Advise per handler as the
        /// other add_ methods.
        /// </summary>
        public void add_OnSeekFinish(_IocxPlayerEvents_OnSeekFinishEventHandler handler)
        {
            lock (this)
            {
                _IocxPlayerEvents_SinkHelper item;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                item = new _IocxPlayerEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_OnSeekFinishDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Seek-finish removal. A matching helper is unadvised by its own cookie, so other
        /// registrations of the same handler stay active.
        /// </summary>
        public void remove_OnSeekFinish(_IocxPlayerEvents_OnSeekFinishEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IocxPlayerEvents_SinkHelper helper = (_IocxPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        if ((helper.m_OnSeekFinishDelegate != null) && helper.m_OnSeekFinishDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loading-finish registration. Each call adds a new list entry, even for a handler that is
        /// already present.
        /// </summary>
        public void add_OnLoadingFinish(_IocxPlayerEvents_OnLoadingFinishEventHandler handler)
        {
            lock (this)
            {
                _IocxPlayerEvents_SinkHelper item;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                item = new _IocxPlayerEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_OnLoadingFinishDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Loading-finish removal, with the same last-helper release rule as remove_OnMenuClick.
        /// </summary>
        public void remove_OnLoadingFinish(_IocxPlayerEvents_OnLoadingFinishEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IocxPlayerEvents_SinkHelper helper = (_IocxPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        if ((helper.m_OnLoadingFinishDelegate != null) && helper.m_OnLoadingFinishDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Data-finish registration. If Init throws, nothing is added and the lock is released as
        /// the exception leaves the block.
        /// </summary>
        public void add_OnDataFinish(_IocxPlayerEvents_OnDataFinishEventHandler handler)
        {
            lock (this)
            {
                _IocxPlayerEvents_SinkHelper item;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                item = new _IocxPlayerEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_OnDataFinishDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Data-finish removal. It returns after the first match, so duplicate registrations have
        /// to be removed one call at a time.
        /// </summary>
        public void remove_OnDataFinish(_IocxPlayerEvents_OnDataFinishEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IocxPlayerEvents_SinkHelper helper = (_IocxPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        if ((helper.m_OnDataFinishDelegate != null) && helper.m_OnDataFinishDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create-finish registration, following the same add_ steps.
        /// </summary>
        public void add_OnCreateFinish(_IocxPlayerEvents_OnCreateFinishEventHandler handler)
        {
            lock (this)
            {
                _IocxPlayerEvents_SinkHelper item;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                item = new _IocxPlayerEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_OnCreateFinishDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Create-finish removal, which does nothing when the list is already null.
        /// </summary>
        public void remove_OnCreateFinish(_IocxPlayerEvents_OnCreateFinishEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IocxPlayerEvents_SinkHelper helper = (_IocxPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        if ((helper.m_OnCreateFinishDelegate != null) && helper.m_OnCreateFinishDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Play-state registration. The helper forwards the int state value unchanged to this
        /// handler.
        /// </summary>
        public void add_OnPlayStateChange(_IocxPlayerEvents_OnPlayStateChangeEventHandler handler)
        {
            lock (this)
            {
                _IocxPlayerEvents_SinkHelper item;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                item = new _IocxPlayerEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_OnPlayStateChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Play-state removal, matched by delegate equality like the others.
        /// </summary>
        public void remove_OnPlayStateChange(_IocxPlayerEvents_OnPlayStateChangeEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IocxPlayerEvents_SinkHelper helper = (_IocxPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        if ((helper.m_OnPlayStateChangeDelegate != null) && helper.m_OnPlayStateChangeDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leave-full-screen registration, the last of the eight event pairs.
        /// </summary>
        public void add_OnLeaveFullScreen(_IocxPlayerEvents_OnLeaveFullScreenEventHandler handler)
        {
            lock (this)
            {
                _IocxPlayerEvents_SinkHelper item;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                item = new _IocxPlayerEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_OnLeaveFullScreenDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Leave-full-screen removal. As in every remove_, Unadvise runs on the connection point
        /// before it may be released.
        /// </summary>
        public void remove_OnLeaveFullScreen(_IocxPlayerEvents_OnLeaveFullScreenEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IocxPlayerEvents_SinkHelper helper = (_IocxPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        if ((helper.m_OnLeaveFullScreenDelegate != null) && helper.m_OnLeaveFullScreenDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The cast runs immediately, so an object that does not support IConnectionPointContainer
        /// throws InvalidCastException here, not at the first add_. No connection point is looked
        /// up until a handler is added.
        /// </summary>
        public _IocxPlayerEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        /// <summary>
        /// Runs the cleanup that the finalizer also runs, then suppresses finalization so it does
        /// not run a second time.
        /// </summary>
        public void Dispose()
        {
            this.Cleanup();
            GC.SuppressFinalize(this);
        }
    }
}
