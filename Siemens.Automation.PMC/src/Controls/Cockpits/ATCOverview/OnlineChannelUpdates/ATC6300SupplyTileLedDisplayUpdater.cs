/*
 * Drives the AC and DC supply LEDs on an ATC 6300 tile from values the device already reports,
 * without sending any request. Each change of the general-status channel runs OnValueChanged. That
 * handler decodes two supply-present entries from the same channel event and sets each LED
 * independently. CheckIn and CheckOut attach and detach the handler. Setting ForceOfflineValue to
 * true blanks both LEDs and mutes the handler.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.TileComponents;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates
{
  internal class ATC6300SupplyTileLedDisplayUpdater : IATCOnlineChannelUpdate
  {
    private readonly ATCOverviewDisplayControl m_Display;
    private readonly ILEDDisplay m_ACLedDisplay;
    private readonly ILEDDisplay m_DCLedDisplay;
    private readonly IRuntimeInfo m_Channel;
    private readonly Device m_Device;
    private bool m_ForceOfflineValue;

    public ATC6300SupplyTileLedDisplayUpdater(ATCOverviewDisplayControl display, Device device, ILEDDisplay acLedDisplay, ILEDDisplay dcLedDisplay)
    {
      m_Display = display;
      m_ACLedDisplay = acLedDisplay;
      m_DCLedDisplay = dcLedDisplay;
      m_Device = device;
      m_Channel = device.ParameterSetChannels.Get<IRuntimeInfo>("ControllerGeneralStatus");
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

        if (value)
        {
          SetOfflineValue();
        }
      }
    }

    /// <summary>
    /// Also reached from the ForceOfflineValue setter and from an offline event.
    /// </summary>
    public void SetOfflineValue()
    {
      m_ACLedDisplay.LedColor = ATCOnlineLEDDisplayUpdate.ColorLedOff;
      m_DCLedDisplay.LedColor = ATCOnlineLEDDisplayUpdate.ColorLedOff;
    }

    private void OnValueChanged(object sender, ChannelValueEventArgs e)
    {
      if (!m_ForceOfflineValue)
      {
        m_Display.CheckCommunicationError();

        // No connection-state check is made here; only an offline event blanks the LEDs, and every
        // other transfer state goes on to decoding.
        if (e.DataTransfer == DataTransfer.Offline)
        {
          SetOfflineValue();
          return;
        }

        // Both entries are decoded from the last value event of the channel that raised this
        // event, as raw values. Only the exact text "1" counts as present, so both LEDs can be
        // green at once, or both off.
        var acPowerSupplyPresentActual = m_Device.ParameterSetChannels.Get<IRuntimeInfo>("ACPowerSupplyPresent").ToOnlineValue(e.Channel.LastValueEventArgs, RuntimeDisplayValue.RawValue);
        var dcPowerSupplyPresentActual = m_Device.ParameterSetChannels.Get<IRuntimeInfo>("DCPowerSupplyPresent").ToOnlineValue(e.Channel.LastValueEventArgs, RuntimeDisplayValue.RawValue);

        m_ACLedDisplay.LedColor = (acPowerSupplyPresentActual == "1" ? ATCOnlineLEDDisplayUpdate.ColorLedGreen : ATCOnlineLEDDisplayUpdate.ColorLedOff);
        m_DCLedDisplay.LedColor = (dcPowerSupplyPresentActual == "1" ? ATCOnlineLEDDisplayUpdate.ColorLedGreen : ATCOnlineLEDDisplayUpdate.ColorLedOff);
      }
    }
  }
}
