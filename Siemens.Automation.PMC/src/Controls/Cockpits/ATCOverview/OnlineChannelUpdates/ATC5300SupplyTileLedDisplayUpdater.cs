/*
 * Drives the AC and DC supply LEDs on an ATC 5300 tile. A single channel from the device's
 * parameter set acts only as a trigger. Each change on it runs OnValueChanged, which sends a
 * ReadExceptionStatus request over the device's communication channel and lights at most one LED
 * from bits in the result. CheckIn attaches that handler and CheckOut detaches the same delegate.
 * Setting ForceOfflineValue to true blanks both LEDs, and the handler then ignores changes until
 * the flag is cleared.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.TileComponents;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates
{
  internal class ATC5300SupplyTileLedDisplayUpdater : IATCOnlineChannelUpdate
  {
    private readonly ATCOverviewDisplayControl m_Display;

    private readonly Device m_Device;
    private readonly ILEDDisplay m_ACLedDisplay;
    private readonly ILEDDisplay m_DCLedDisplay;
    private readonly IRuntimeInfo m_Channel;
    /// <summary>
    /// While true, OnValueChanged does nothing, so the LEDs stay as SetOfflineValue left them.
    /// </summary>
    private bool m_ForceOfflineValue;

    public ATC5300SupplyTileLedDisplayUpdater(ATCOverviewDisplayControl display, Device device, ILEDDisplay acLedDisplay, ILEDDisplay dcLedDisplay)
    {
      m_Display = display;
      m_Device = device;
      m_ACLedDisplay = acLedDisplay;
      m_DCLedDisplay = dcLedDisplay;
      // This channel's value is never decoded; its change events only prompt a fresh status
      // request to the device.
      m_Channel = device.ParameterSetChannels.Get<IRuntimeInfo>("V_LN/Inst/Value/L1N_L1");
    }

    void IATCOnlineChannelUpdate.CheckIn()
    {
      m_Channel.CheckIn(OnValueChanged, false);
    }

    void IATCOnlineChannelUpdate.CheckOut()
    {
      m_Channel.CheckOut(OnValueChanged);
    }

    IEnumerable<IRuntimeInfo> IATCOnlineChannelUpdate.GetCheckedInChannels()
    {
      yield return m_Channel;
    }

    public bool ForceOfflineValue
    {
      get { return m_ForceOfflineValue; }
      set
      {
        m_ForceOfflineValue = value;

        // Clearing the flag does not repaint anything; the LEDs change again only on the next
        // channel event.
        if (value)
        {
          SetOfflineValue();
        }
      }
    }

    private void SetOfflineValue()
    {
      m_ACLedDisplay.LedColor = ATCOnlineLEDDisplayUpdate.ColorLedOff;
      m_DCLedDisplay.LedColor = ATCOnlineLEDDisplayUpdate.ColorLedOff;
    }

    private void OnValueChanged(object sender, ChannelValueEventArgs e)
    {
      if (!m_ForceOfflineValue)
      {
        m_Display.CheckCommunicationError();

        // A lost connection or an offline event blanks both LEDs before any request is sent.
        if (!m_Device.CommunicationChannel.State().IsConnected() || (e.DataTransfer == DataTransfer.Offline))
        {
          SetOfflineValue();
          return;
        }

        ReadExceptionStatus receiveFromDeviceRequest = (ReadExceptionStatus)m_Device.CommunicationChannel.CreateRequest("ReadExceptionStatus");
        // The outcome is read from CallState right after Process returns; any state other than
        // Finished falls through to the blanking at the end.
        m_Device.CommunicationChannel.Process(receiveFromDeviceRequest);

        if (receiveFromDeviceRequest.CallState == CallStateEnum.Finished)
        {
          // AC is tested first, so a result with both bits set, e.g. 0x60, lights only the AC LED.
          if (IsACSupply(receiveFromDeviceRequest))
          {
            m_ACLedDisplay.LedColor = ATCOnlineLEDDisplayUpdate.ColorLedGreen;
            m_DCLedDisplay.LedColor = ATCOnlineLEDDisplayUpdate.ColorLedOff;
            return;

          }

          if (IsDCSupply(receiveFromDeviceRequest))
          {
            m_ACLedDisplay.LedColor = ATCOnlineLEDDisplayUpdate.ColorLedOff;
            m_DCLedDisplay.LedColor = ATCOnlineLEDDisplayUpdate.ColorLedGreen;
            return;
          }
        }

        // Reached when the request did not finish or neither supply bit is set, e.g. a result of
        // 0x00 or 0x10.
        SetOfflineValue();
      }
    }

    private static bool IsDCSupply(ReadExceptionStatus receiveFromDeviceRequest)
    {
      // Tests bit 6 alone: a result of 0x41 gives 0x41 & 0x40 = 0x40, so true.
      return ((receiveFromDeviceRequest.Result & 0x40) == 0x40);
    }

    private static bool IsACSupply(ReadExceptionStatus receiveFromDeviceRequest)
    {
      return ((receiveFromDeviceRequest.Result & 0x20) == 0x20);
    }
  }
}
