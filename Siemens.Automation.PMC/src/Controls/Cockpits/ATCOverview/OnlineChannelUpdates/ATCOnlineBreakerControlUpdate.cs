/*
 * Keeps a breaker graphic's combined CBStatus flags in step with two or three online channels:
 * open/closed state, trip alarm and, when given, the withdrawn position. Each channel has its own
 * handler. A handler rewrites only its own flag group and copies the other groups from the
 * control's current DisplayStatus, so the control is the shared state that merges the feeds. Any
 * non-valid transfer state on any channel resets the whole status to empty. ForceOfflineValue does
 * the same and makes every handler return early. CheckIn, CheckOut and GetCheckedInChannels touch
 * the withdraw channel only when one was passed.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates
{
  public class ATCOnlineBreakerControlUpdate : IATCOnlineChannelUpdate
  {
    /// <summary>
    /// Empty status, written on offline or unusable data; the trip handler also ORs it in when no
    /// trip is reported.
    /// </summary>
    private const CBStatus m_OfflineState = CBStatus.StatusEmpty;
    private readonly ATCOverviewDisplayControl m_Display;
    private BreakerControl m_BreakerControl;
    private ICompoundElement m_BreakerStatus;
    private ICompoundElement m_BreakerTripAlarm;
    private ICompoundElement m_BreakerWithdraw;
    private bool m_ForceOfflineValue;

    /// <summary>
    /// breakerWithdraw may be null; every subscription path checks for that, so its handler is
    /// never attached in that case.
    /// </summary>
    public ATCOnlineBreakerControlUpdate(ATCOverviewDisplayControl display, BreakerControl breakerControl, ICompoundElement breakerStatus, ICompoundElement breakerTripAlarm, ICompoundElement breakerWithdraw = null)
    {
      m_Display = display;
      m_BreakerControl = breakerControl;
      m_BreakerStatus = breakerStatus;
      m_BreakerTripAlarm = breakerTripAlarm;
      m_BreakerWithdraw = breakerWithdraw;
    }

    /// <summary>
    /// The compound elements are cast to IRuntimeInfo, so each must also implement it or an
    /// InvalidCastException is thrown here.
    /// </summary>
    void IATCOnlineChannelUpdate.CheckIn()
    {
      ((IRuntimeInfo)m_BreakerStatus).CheckIn(OnValueChangedStatus, false);
      ((IRuntimeInfo)m_BreakerTripAlarm).CheckIn(OnValueChangedAlarm, false);
      if (m_BreakerWithdraw != null)
      {
        ((IRuntimeInfo)m_BreakerWithdraw).CheckIn(OnValueChangedWithdraw, false);
      }
    }

    void IATCOnlineChannelUpdate.CheckOut()
    {
      ((IRuntimeInfo)m_BreakerStatus).CheckOut(OnValueChangedStatus);
      ((IRuntimeInfo)m_BreakerTripAlarm).CheckOut(OnValueChangedAlarm);
      if (m_BreakerWithdraw != null)
      {
        ((IRuntimeInfo)m_BreakerWithdraw).CheckOut(OnValueChangedWithdraw);
      }
    }

    IEnumerable<IRuntimeInfo> IATCOnlineChannelUpdate.GetCheckedInChannels()
    {
      yield return (IRuntimeInfo)m_BreakerStatus;
      yield return (IRuntimeInfo)m_BreakerTripAlarm;
      if (m_BreakerWithdraw != null)
      {
        yield return (IRuntimeInfo)m_BreakerWithdraw;
      }
    }

    public bool ForceOfflineValue
    {
      get { return m_ForceOfflineValue; }
      set
      {
        m_ForceOfflineValue = value;

        if (value)
        {
          SetOfflineValue();
        }
      }
    }

    public void SetOfflineValue()
    {
      m_BreakerControl.DisplayStatus = m_OfflineState;
    }

    private void OnValueChangedStatus(object sender, ChannelValueEventArgs e)
    {
      if (!m_ForceOfflineValue)
      {
        m_Display.CheckCommunicationError();

        switch (e.DataTransfer)
        {
          case DataTransfer.ValidData:
            // GetBitCrumbValue extracts this element's bits from the raw channel value; any
            // non-zero result counts as closed.
            int status = (int)m_BreakerStatus.GetBitCrumbValue(e.Value);
            // The closed bit set means closed, as the device's online status reads it. The tripped and
            // position bits are copied from the current status so that an open/closed update keeps
            // them. Example: tripped and connected, then status 0, gives opened | tripped | connected.
            m_BreakerControl.DisplayStatus = (status == 0 ? CBStatus.StatusOpened : CBStatus.StatusClosed) | (m_BreakerControl.DisplayStatus & CBStatus.StatusTripped) | (m_BreakerControl.DisplayStatus & CBStatus.PositionAll);
            break;
          // Unusable data on this one channel resets all flags, including those set from the trip
          // and withdraw channels.
          case DataTransfer.InvalidData:
          case DataTransfer.Offline:
          case DataTransfer.NotAvailable:
          case DataTransfer.CommunicationFault:
          case DataTransfer.InvalidDataNoValue:
            m_BreakerControl.DisplayStatus = m_OfflineState;
            break;
          default:
            // A DataTransfer member not listed here throws from inside the event handler.
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    private void OnValueChangedAlarm(object sender, ChannelValueEventArgs e)
    {
      if (m_ForceOfflineValue)
      {
        return;
      }
      m_Display.CheckCommunicationError();
      switch (e.DataTransfer)
      {
        case DataTransfer.ValidData:
          // A non-zero value sets the tripped flag; zero leaves it clear.
          int trip = (int)m_BreakerTripAlarm.GetBitCrumbValue(e.Value);
          // Opened, closed and position flags are carried over from the current status. Example:
          // closed and connected, then trip 1, gives tripped | closed | connected.
          m_BreakerControl.DisplayStatus = (trip == 0 ? CBStatus.StatusEmpty : CBStatus.StatusTripped) | (m_BreakerControl.DisplayStatus & CBStatus.StatusOpened) | (m_BreakerControl.DisplayStatus & CBStatus.StatusClosed) | (m_BreakerControl.DisplayStatus & CBStatus.PositionAll);
          break;
        case DataTransfer.InvalidData:
        case DataTransfer.Offline:
        case DataTransfer.NotAvailable:
        case DataTransfer.CommunicationFault:
        case DataTransfer.InvalidDataNoValue:
          // As with the status channel, this clears the open/closed and position flags too.
          m_BreakerControl.DisplayStatus = m_OfflineState;
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    private void OnValueChangedWithdraw(object sender, ChannelValueEventArgs e)
    {
      if (m_ForceOfflineValue)
      {
        return;
      }
      m_Display.CheckCommunicationError();
      switch (e.DataTransfer)
      {
        case DataTransfer.ValidData:
          int withdraw = (int)m_BreakerWithdraw.GetBitCrumbValue(e.Value);
          // Bits inside StatusAll are kept and the position part is replaced. Example: withdraw 0
          // gives PositionConnected plus whatever StatusAll bits are currently shown.
          m_BreakerControl.DisplayStatus = (withdraw == 0 ? CBStatus.PositionConnected : CBStatus.PositionDisconnected) | (m_BreakerControl.DisplayStatus & CBStatus.StatusAll);
          break;
        case DataTransfer.InvalidData:
        case DataTransfer.Offline:
        case DataTransfer.NotAvailable:
        case DataTransfer.CommunicationFault:
        case DataTransfer.InvalidDataNoValue:
          m_BreakerControl.DisplayStatus = m_OfflineState;
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }
  }
}
