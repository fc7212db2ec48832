/*
 * Bridges a COM object's outgoing application events to .NET delegates. The event provider wraps
 * the object's connection point container. Adding a handler finds the connection point on first
 * use, creates one sink helper per handler, advises it and keeps the helper with its cookie in a
 * list. When COM fires AppSuspend, AppResume or AppShutdown on a helper, the helper invokes the
 * single delegate it holds. Removing a handler unadvises its helper, and removing the last one
 * releases the connection point so the next add starts over; a lock on the provider guards this
 * state.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace STATMGRLib
{
    /// <summary>
    /// The provider sets only one delegate per instance, so COM calls for the other two events
    /// reach this helper and do nothing.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IStatMgrAppEvents_SinkHelper : _IStatMgrAppEvents
    {
        public _IStatMgrAppEvents_AppSuspendEventHandler m_AppSuspendDelegate = null;
        public _IStatMgrAppEvents_AppResumeEventHandler m_AppResumeDelegate = null;
        public _IStatMgrAppEvents_AppShutdownEventHandler m_AppShutdownDelegate = null;

        /// <summary>
        /// Cookie returned by Advise; removal and Dispose pass it back to Unadvise to disconnect
        /// exactly this helper.
        /// </summary>
        public int m_dwCookie = 0;

        internal _IStatMgrAppEvents_SinkHelper()
        {
        }

        public void AppSuspend()
        {
            // A null delegate means this helper was created for another event, so the call returns
            // without effect.
            if (m_AppSuspendDelegate != null)
                m_AppSuspendDelegate();
        }

        public void AppResume()
        {
            if (m_AppResumeDelegate != null)
                m_AppResumeDelegate();
        }

        public void AppShutdown()
        {
            if (m_AppShutdownDelegate != null)
                m_AppShutdownDelegate();
        }
    }

    /// <summary>
    /// Explicit event accessors forward to the add_ and remove_ methods below. Init sets the
    /// connection point and helper list together, and removal or Dispose clears them together, so
    /// both are null or both set.
    /// </summary>
    sealed internal class _IStatMgrAppEvents_EventProvider : _IStatMgrAppEvents_Event, IDisposable
    {
        System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        ArrayList m_aEventSinkHelpers;
        System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        event _IStatMgrAppEvents_AppSuspendEventHandler _IStatMgrAppEvents_Event.AppSuspend { add { add_AppSuspend(value); } remove { remove_AppSuspend(value); } }
        event _IStatMgrAppEvents_AppResumeEventHandler _IStatMgrAppEvents_Event.AppResume { add { add_AppResume(value); } remove { remove_AppResume(value); } }
        event _IStatMgrAppEvents_AppShutdownEventHandler _IStatMgrAppEvents_Event.AppShutdown { add { add_AppShutdown(value); } remove { remove_AppShutdown(value); } }

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // The GUID names the outgoing event interface whose connection point the container is
            // asked for.
            Guid tmp = new Guid(0xd1990bb0, 0x8595, 0x11d4, 0x91, 0xe6, 0, 0x10, 0x5a, 0xaf, 0xf7, 0x83);
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out pCP);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pCP;

            m_aEventSinkHelpers = new ArrayList();
        }

        public void add_AppSuspend(_IStatMgrAppEvents_AppSuspendEventHandler handler)
        {
            // Locking the provider serializes adds, removes and Dispose, so two first adds cannot
            // both run Init or change the list at once.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _IStatMgrAppEvents_SinkHelper helper = new _IStatMgrAppEvents_SinkHelper();
                int cookie;
                // Each handler gets a fresh helper and its own connection, so adding the same
                // delegate twice gives two connections and two calls per event.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // The delegate is set after Advise; an event arriving in between finds it null and
                // is ignored.
                helper.m_AppSuspendDelegate = handler;

                m_aEventSinkHelpers.Add(helper);
            }
        }

        public void remove_AppSuspend(_IStatMgrAppEvents_AppSuspendEventHandler handler)
        {
            lock (this)
            {
                // A null list means nothing is connected, so removing a handler then does nothing.
                if (null != m_aEventSinkHelpers)
                {
                    int len = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < len; i++)
                    {
                        _IStatMgrAppEvents_SinkHelper helper = (_IStatMgrAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Delegate equality picks the first matching helper only; a handler that
                        // was never added leaves everything as it was.
                        if (null != helper.m_AppSuspendDelegate && helper.m_AppSuspendDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // len is the count before RemoveAt, so this runs only when the removed
                            // helper was the last: with two helpers len is 2 and the connection
                            // stays; removing the other one later sees len 1, releases the
                            // connection point and nulls both fields, so the next add calls Init
                            // again.
                            if (len <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Leaving the loop here stops it from indexing past the shortened
                            // list, since len is not updated after RemoveAt.
                            break;
                        }
                    }
                }
            }
        }

        public void add_AppResume(_IStatMgrAppEvents_AppResumeEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _IStatMgrAppEvents_SinkHelper helper = new _IStatMgrAppEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_AppResumeDelegate = handler;

                m_aEventSinkHelpers.Add(helper);
            }
        }

        public void remove_AppResume(_IStatMgrAppEvents_AppResumeEventHandler handler)
        {
            lock (this)
            {
                if (null != m_aEventSinkHelpers)
                {
                    int len = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < len; i++)
                    {
                        _IStatMgrAppEvents_SinkHelper helper = (_IStatMgrAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != helper.m_AppResumeDelegate && helper.m_AppResumeDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (len <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        public void add_AppShutdown(_IStatMgrAppEvents_AppShutdownEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _IStatMgrAppEvents_SinkHelper helper = new _IStatMgrAppEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_AppShutdownDelegate = handler;

                m_aEventSinkHelpers.Add(helper);
            }
        }

        public void remove_AppShutdown(_IStatMgrAppEvents_AppShutdownEventHandler handler)
        {
            lock (this)
            {
                if (null != m_aEventSinkHelpers)
                {
                    int len = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < len; i++)
                    {
                        _IStatMgrAppEvents_SinkHelper helper = (_IStatMgrAppEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != helper.m_AppShutdownDelegate && helper.m_AppShutdownDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (len <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        public _IStatMgrAppEvents_EventProvider(Object container)
        {
            // Only keeps the container; no connection point is sought until the first handler is
            // added. An object without IConnectionPointContainer makes this cast throw
            // InvalidCastException.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        /// <summary>
        /// Unadvises every helper still attached, releases the connection point and suppresses
        /// finalization.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                // With no connection point nothing is advised, so only SuppressFinalize runs.
                if (m_ConnectionPoint != null)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        foreach (_IStatMgrAppEvents_SinkHelper helper in m_aEventSinkHelpers)
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        m_aEventSinkHelpers = null;
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                }
            }
            GC.SuppressFinalize(this);
        }
    }
}
