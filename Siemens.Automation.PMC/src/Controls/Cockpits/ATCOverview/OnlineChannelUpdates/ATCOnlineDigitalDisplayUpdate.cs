/*
 * Binds one runtime channel to the caption of a digital display. CheckIn registers OnValueChanged
 * with the channel and CheckOut removes it. Unless ForceOfflineValue is set, each notification
 * first asks the overview control to check for communication errors, then writes a formatted value
 * or "---". Clearing the flag does not redraw, so "---" stays until the next value change.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.TileComponents;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates
{
  /// <summary>
  /// Shows a channel value as text, with "---" shown whenever no valid value is available.
  /// </summary>
  public class ATCOnlineDigitalDisplayUpdate : IATCOnlineChannelUpdate
  {
    private readonly ATCOverviewDisplayControl m_Display;
    private readonly IDigitalDisplay m_DigitalDisplay;
    private readonly IRuntimeInfo m_Channel;
    /// <summary>
    /// While true, value changes are ignored completely, including the communication error check.
    /// </summary>
    private bool m_ForceOfflineValue;

    public ATCOnlineDigitalDisplayUpdate(ATCOverviewDisplayControl display, IDigitalDisplay digitalDisplay, IRuntimeInfo channel)
    {
      m_Display = display;
      m_DigitalDisplay = digitalDisplay;
      m_Channel = channel;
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
      // Lists the one channel that CheckIn subscribes to.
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

    public void SetOfflineValue()
    {
      m_DigitalDisplay.ValueCaption = "---";
    }

    private void OnValueChanged(object sender, ChannelValueEventArgs e)
    {
      if (!m_ForceOfflineValue)
      {
        m_Display.CheckCommunicationError();

        // The cast throws InvalidCastException if the event's channel is not an IChannel.
        var channel = (IChannel)e.Channel;
        // A channel filtered out for the current connection type shows "---" whatever its transfer
        // state.
        if (channel.FilteredBySupportedConnectionType())
        {
          SetOfflineValue();
          return;
        }

        switch (e.DataTransfer)
        {
          case DataTransfer.ValidData:
            m_DigitalDisplay.ValueCaption = DisplayValue(e.Value, channel.DisplayFormat);
            break;
          case DataTransfer.InvalidData:
          case DataTransfer.Offline:
          case DataTransfer.NotAvailable:
          case DataTransfer.CommunicationFault:
          case DataTransfer.InvalidDataNoValue:
            SetOfflineValue();
            break;
          default:
            // Any DataTransfer value not listed above throws from inside the value-change handler.
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    /// <summary>
    /// X_Div_10 values arrive scaled by ten and show one decimal. Example: 237 becomes "23.7".
    /// Other formats use the default ToString of the current culture.
    /// </summary>
    private string DisplayValue(double value, DisplayFormatType displayFormat)
    {
      if (displayFormat == DisplayFormatType.X_Div_10)
      {
        // The format always gives exactly one decimal, rounding any finer value, and uses the
        // current culture's separator. Example: 5 becomes "0.5".
        return (value / 10.0).ToString("0.0");
      }
      else
      {
        return value.ToString();
      }
    }
  }
}
