/*
 * Turns configuration events raised by a COM object into calls on .NET delegates. The provider
 * looks up the connection point on the first handler added, then advises one sink helper per
 * handler and records it, with its cookie, in a shared list. The COM source calls Notify,
 * ShowUserMsgDlg or DlgAddComponent on each helper, and a helper forwards only to the delegate it
 * was built for, passing its by-reference arguments through. Removing a handler unadvises its
 * helper; removing the last one releases the connection point and resets the provider to its
 * initial state. A lock on the provider covers the adds, removes and Dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace STATMGRLib
{
    /// <summary>
    /// Every instance serves one handler; the provider fills one of the three delegate fields and
    /// leaves the others null.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IStatMgrCfgEvents_SinkHelper : _IStatMgrCfgEvents
    {
        public _IStatMgrCfgEvents_NotifyEventHandler m_NotifyDelegate = null;
        public _IStatMgrCfgEvents_ShowUserMsgDlgEventHandler m_ShowUserMsgDlgDelegate = null;
        public _IStatMgrCfgEvents_DlgAddComponentEventHandler m_DlgAddComponentDelegate = null;

        /// <summary>
        /// Advise hands back this cookie; it is the only key Unadvise accepts for this helper.
        /// </summary>
        public int m_dwCookie = 0;

        internal _IStatMgrCfgEvents_SinkHelper()
        {
        }

        public void Notify(uint dwEvent, ushort uCompType, ushort uAction, string bsParam)
        {
            // With no Notify delegate, the event is dropped silently.
            if (m_NotifyDelegate != null)
                m_NotifyDelegate(dwEvent, uCompType, uAction, bsParam);
        }

        /// <summary>
        /// plRetVal is passed by reference to the handler, so a value the handler stores there goes
        /// back to the COM caller; with no handler it comes back unchanged.
        /// </summary>
        public void ShowUserMsgDlg(string bsText, uint dwFlags, uint dwButtons, ref int plRetVal)
        {
            if (m_ShowUserMsgDlgDelegate != null)
                m_ShowUserMsgDlgDelegate(bsText, dwFlags, dwButtons, ref plRetVal);
        }

        /// <summary>
        /// pVal and lOption are by reference, so the handler can replace the object and the option
        /// that the COM caller reads once the call returns.
        /// </summary>
        public void DlgAddComponent(int lIndex, int lDataType, ref object pVal, ref int lOption)
        {
            if (null != m_DlgAddComponentDelegate)
                m_DlgAddComponentDelegate(lIndex, lDataType, ref pVal, ref lOption);
        }
    }

    /// <summary>
    /// Explicit event accessors route subscription through the add_ and remove_ methods. The
    /// connection point and the helper list are created by Init and cleared together, so a null
    /// connection point means an empty, unconnected provider.
    /// </summary>
    sealed internal class _IStatMgrCfgEvents_EventProvider : _IStatMgrCfgEvents_Event, IDisposable
    {
        System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        ArrayList m_aEventSinkHelpers;
        System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        event _IStatMgrCfgEvents_NotifyEventHandler _IStatMgrCfgEvents_Event.Notify { add { add_Notify(value); } remove { remove_Notify(value); } }
        event _IStatMgrCfgEvents_ShowUserMsgDlgEventHandler _IStatMgrCfgEvents_Event.ShowUserMsgDlg { add { add_ShowUserMsgDlg(value); } remove { remove_ShowUserMsgDlg(value); } }
        event _IStatMgrCfgEvents_DlgAddComponentEventHandler _IStatMgrCfgEvents_Event.DlgAddComponent { add { add_DlgAddComponent(value); } remove { remove_DlgAddComponent(value); } }

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // The GUID identifies the event interface whose connection point is requested from the
            // container.
            Guid tmp = new Guid(0xef1e93ad, 0xedb7, 0x11d3, 0x91, 0x2f, 0, 0x10, 0x5a, 0xaf, 0xf7, 0x83);
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out pCP);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pCP;

            m_aEventSinkHelpers = new ArrayList();
        }

        public void add_Notify(_IStatMgrCfgEvents_NotifyEventHandler handler)
        {
            // The lock makes the null check and Init atomic, so concurrent first subscriptions
            // find the connection point only once.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _IStatMgrCfgEvents_SinkHelper helper = new _IStatMgrCfgEvents_SinkHelper();
                int cookie;
                // The helper is advised before its delegate is assigned, so a Notify delivered in
                // that gap hits the null check and is lost.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_NotifyDelegate = handler;

                m_aEventSinkHelpers.Add(helper);
            }
        }

        public void remove_Notify(_IStatMgrCfgEvents_NotifyEventHandler handler)
        {
            lock (this)
            {
                // No list means no connection exists, so removal does nothing.
                if (null != m_aEventSinkHelpers)
                {
                    int len = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < len; i++)
                    {
                        _IStatMgrCfgEvents_SinkHelper helper = (_IStatMgrCfgEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Handlers are compared by delegate equality and only the first equal
                        // helper is removed; a duplicate handler added twice needs two removes.
                        if (null != helper.m_NotifyDelegate && helper.m_NotifyDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // The test uses the count taken before RemoveAt: one helper gives len
                            // 1, so its removal releases the connection point and nulls both
                            // fields, and a later add runs Init afresh; with three helpers len is
                            // 3 and the connection survives.
                            if (len <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Exiting right after RemoveAt keeps the loop from reading with a
                            // stale len past the list's new end.
                            break;
                        }
                    }
                }
            }
        }

        public void add_ShowUserMsgDlg(_IStatMgrCfgEvents_ShowUserMsgDlgEventHandler handler)
        {
            lock (this)
            {
                // A ShowUserMsgDlg handler is advised as its own sink, separate from any Notify or
                // DlgAddComponent handler.
                if (m_ConnectionPoint == null)
                    Init();

                _IStatMgrCfgEvents_SinkHelper helper = new _IStatMgrCfgEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ShowUserMsgDlgDelegate = handler;

                m_aEventSinkHelpers.Add(helper);
            }
        }

        public void remove_ShowUserMsgDlg(_IStatMgrCfgEvents_ShowUserMsgDlgEventHandler handler)
        {
            lock (this)
            {
                if (null != m_aEventSinkHelpers)
                {
                    int len = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < len; i++)
                    {
                        _IStatMgrCfgEvents_SinkHelper helper = (_IStatMgrCfgEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != helper.m_ShowUserMsgDlgDelegate && helper.m_ShowUserMsgDlgDelegate.Equals(handler))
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

        public void add_DlgAddComponent(_IStatMgrCfgEvents_DlgAddComponentEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _IStatMgrCfgEvents_SinkHelper helper = new _IStatMgrCfgEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_DlgAddComponentDelegate = handler;

                m_aEventSinkHelpers.Add(helper);
            }
        }

        public void remove_DlgAddComponent(_IStatMgrCfgEvents_DlgAddComponentEventHandler handler)
        {
            lock (this)
            {
                if (null != m_aEventSinkHelpers)
                {
                    int len = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < len; i++)
                    {
                        _IStatMgrCfgEvents_SinkHelper helper = (_IStatMgrCfgEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (null != helper.m_DlgAddComponentDelegate && helper.m_DlgAddComponentDelegate.Equals(handler))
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

        public _IStatMgrCfgEvents_EventProvider(Object container)
        {
            // Stores the container only; the connection is made lazily by the first add. The cast
            // throws InvalidCastException if the object lacks IConnectionPointContainer.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        /// <summary>
        /// Unadvises every helper, releases the connection point and suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                // If no handler was ever added, or all were removed, there is nothing to unadvise
                // or release.
                if (m_ConnectionPoint != null)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // Each helper still in the list is disconnected by its own cookie before
                        // the shared connection point is released.
                        foreach (_IStatMgrCfgEvents_SinkHelper helper in m_aEventSinkHelpers)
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
