/*
 * Connects .NET delegates to the suspend and resume events of a COM object's outgoing interface.
 * On the first handler added, the provider asks the container for the connection point and starts
 * a list of sink helpers. Every handler gets its own helper, advised separately, whose cookie is
 * stored for later Unadvise calls. The COM source calls PrxSuspend or PrxResume on each helper,
 * which invokes its delegate if set. Removing the last handler, or Dispose, releases the
 * connection point, and all of this runs under a lock on the provider.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace STATMGRLib
{
    /// <summary>
    /// The provider fills exactly one delegate per instance; the other stays null, so that event is
    /// ignored here.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IStatMgrPrxEvents_SinkHelper : _IStatMgrPrxEvents
    {
        public _IStatMgrPrxEvents_PrxSuspendEventHandler m_PrxSuspendDelegate = null;
        public _IStatMgrPrxEvents_PrxResumeEventHandler m_PrxResumeDelegate = null;

        /// <summary>
        /// Cookie from Advise, required to Unadvise this helper alone.
        /// </summary>
        public int m_dwCookie = 0;

        internal _IStatMgrPrxEvents_SinkHelper()
        {
        }

        public void PrxSuspend()
        {
            if (m_PrxSuspendDelegate != null)
                m_PrxSuspendDelegate();
        }

        public void PrxResume()
        {
            if (m_PrxResumeDelegate != null)
                m_PrxResumeDelegate();
        }
    }

    /// <summary>
    /// Init sets the connection point and helper list together, and each teardown clears them
    /// together; Dispose relies on that pairing.
    /// </summary>
    sealed internal class _IStatMgrPrxEvents_EventProvider : _IStatMgrPrxEvents_Event, IDisposable
    {
        System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        ArrayList m_aEventSinkHelpers;
        System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        event _IStatMgrPrxEvents_PrxSuspendEventHandler _IStatMgrPrxEvents_Event.PrxSuspend { add { add_PrxSuspend(value); } remove { remove_PrxSuspend(value); } }
        event _IStatMgrPrxEvents_PrxResumeEventHandler _IStatMgrPrxEvents_Event.PrxResume { add { add_PrxResume(value); } remove { remove_PrxResume(value); } }

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // The GUID picks the outgoing event interface whose connection point is requested.
            Guid tmp = new Guid(0xa1bfdf32, 0xf4d2, 0x11d3, 0x91, 0x40, 0, 0x10, 0x5a, 0xaf, 0xf7, 0x83);
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out pCP);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pCP;

            m_aEventSinkHelpers = new ArrayList();
        }

        public void add_PrxSuspend(_IStatMgrPrxEvents_PrxSuspendEventHandler handler)
        {
            // Holding the provider's lock keeps Init and the list update from interleaving with
            // another add, remove or Dispose.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _IStatMgrPrxEvents_SinkHelper helper = new _IStatMgrPrxEvents_SinkHelper();

                int cookie;
                // One Advise per handler, so the same delegate added twice is called twice per
                // event.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;

                helper.m_PrxSuspendDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        public void remove_PrxSuspend(_IStatMgrPrxEvents_PrxSuspendEventHandler handler)
        {
            lock (this)
            {
                if (null != m_aEventSinkHelpers)
                {
                    // len is taken before RemoveAt, so the release below fires only when the last
                    // helper goes: with one helper len is 1 and the connection point is released,
                    // and the next add calls Init again.
                    int len = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < len; i++)
                    {
                        _IStatMgrPrxEvents_SinkHelper helper = (_IStatMgrPrxEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != helper.m_PrxSuspendDelegate && helper.m_PrxSuspendDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (len <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Leaving after the first match avoids indexing the shortened list
                            // with the old len.
                            break;
                        }
                    }
                }
            }
        }

        public void add_PrxResume(_IStatMgrPrxEvents_PrxResumeEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _IStatMgrPrxEvents_SinkHelper helper = new _IStatMgrPrxEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_PrxResumeDelegate = handler;

                m_aEventSinkHelpers.Add(helper);
            }
        }

        public void remove_PrxResume(_IStatMgrPrxEvents_PrxResumeEventHandler handler)
        {
            lock (this)
            {
                if (null != m_aEventSinkHelpers)
                {
                    int len = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < len; i++)
                    {
                        _IStatMgrPrxEvents_SinkHelper helper = (_IStatMgrPrxEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != helper.m_PrxResumeDelegate && helper.m_PrxResumeDelegate.Equals(handler))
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

        public _IStatMgrPrxEvents_EventProvider(Object container)
        {
            // Keeps the container for the lazy Init; the cast throws InvalidCastException if the
            // object lacks IConnectionPointContainer.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        public void Dispose()
        {
            lock (this)
            {
                if (m_ConnectionPoint != null)
                {
                    // The list is not null-checked here; it is non-null whenever the connection
                    // point is, because Init sets both and each teardown clears both.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IStatMgrPrxEvents_SinkHelper helper = (_IStatMgrPrxEvents_SinkHelper)m_aEventSinkHelpers[i];
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            GC.SuppressFinalize(this);
        }
    }
}
