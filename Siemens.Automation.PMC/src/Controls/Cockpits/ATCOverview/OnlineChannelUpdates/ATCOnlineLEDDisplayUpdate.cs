/*
 * Shows one bit field of an online channel as a single LED. The LED takes a chosen colour when the
 * decoded value differs from a configured off value, and the off colour otherwise. The static
 * colours here are also used by the supply-tile updaters. CheckIn attaches OnValueChanged, and
 * non-valid transfer states blank the LED. ForceOfflineValue blanks it and mutes the handler until
 * cleared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.TileComponents;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates
{
  public class ATCOnlineLEDDisplayUpdate : IATCOnlineChannelUpdate
  {

    /// <summary>
    /// Shared with the 5300 and 6300 supply updaters, which assign LED colours straight from these
    /// fields; off is shown as white.
    /// </summary>
    internal static Color ColorLedGreen = Color.FromArgb(18, 139, 81);
    internal static Color ColorLedRed = Color.FromArgb(168, 38, 17);
    internal static Color ColorLedYellow = Color.Gold;
    internal static Color ColorLedOff = Color.White;

    public enum Colors
    {
      Green,
      Red,
      Yellow
    }

    private readonly ATCOverviewDisplayControl m_Display;
    private readonly ILEDDisplay m_LEDDisplay;
    private readonly ICompoundElement m_Channel;
    private readonly Color m_OnColor;
    private readonly int m_OffValue;
    private bool m_ForceOfflineValue;

    /// <summary>
    /// green selects the lit colour from Colors, and a value outside the enum throws here at
    /// construction. offValue is the decoded value shown as unlit; e.g. offValue 1 shows 1 as white
    /// and 0 as lit.
    /// </summary>
    public ATCOnlineLEDDisplayUpdate(ATCOverviewDisplayControl display, ILEDDisplay ledDisplay, ICompoundElement channel, Colors green = Colors.Green, int offValue = 0)
    {
      m_Display = display;
      m_LEDDisplay = ledDisplay;
      m_Channel = channel;

      switch (green)
      {
        case Colors.Green:
          m_OnColor = ColorLedGreen;
          break;
        case Colors.Red:
          m_OnColor = ColorLedRed;
          break;
        case Colors.Yellow:
          m_OnColor = ColorLedYellow;
          break;
        default:
          throw new ArgumentOutOfRangeException("green");
      }

      m_OffValue = offValue;
    }

    void IATCOnlineChannelUpdate.CheckIn()
    {
      ((IRuntimeInfo)m_Channel).CheckIn(OnValueChanged, false);
    }

    void IATCOnlineChannelUpdate.CheckOut()
    {
      ((IRuntimeInfo)m_Channel).CheckOut(OnValueChanged);
    }

    IEnumerable<IRuntimeInfo> IATCOnlineChannelUpdate.GetCheckedInChannels()
    {
      yield return (IRuntimeInfo)m_Channel;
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
      m_LEDDisplay.LedColor = ColorLedOff;
    }

    private void OnValueChanged(object sender, ChannelValueEventArgs e)
    {
      if (!m_ForceOfflineValue)
      {
        m_Display.CheckCommunicationError();

        switch (e.DataTransfer)
        {
          case DataTransfer.ValidData:
            int value = (int)m_Channel.GetBitCrumbValue(e.Value);
            // Only an exact match with m_OffValue counts as off, so with the default 0 any other
            // value, e.g. 2 or 3, lights the LED.
            m_LEDDisplay.LedColor = (value == m_OffValue ? ColorLedOff : m_OnColor);
            break;
          case DataTransfer.InvalidData:
          case DataTransfer.Offline:
          case DataTransfer.NotAvailable:
          case DataTransfer.CommunicationFault:
          case DataTransfer.InvalidDataNoValue:
            SetOfflineValue();
            break;
          default:
            // An unlisted DataTransfer member throws from the event handler.
            throw new ArgumentOutOfRangeException();
        }
      }
    }
  }
}
