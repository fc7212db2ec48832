namespace Siemens.Automation.PMC.Business.Devices.PAC5100
{
  using System.Diagnostics.CodeAnalysis;
  using System.Xml.Serialization;

  using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
  using Siemens.Automation.PMC.Utils;

  /// <summary>
  /// Extension Methods for the SN Event interface
  /// </summary>
  public static class ISnGEventExtensions
  {
    /// <summary>
    /// The datapoint in the log data which belongs to the event.
    /// </summary>
    /// <param name="sngEvent">The SN G-Event</param>
    /// <returns>Mnemonic of the datapoint of the event.</returns>
    public static string GetDataPointMnemonic(this ISnGEvent sngEvent)
    {
      // For example, a mnemonic "X" yields "X_EVENTPARAM".
      return sngEvent.Mnemonic + "_EVENTPARAM";
    }
  }
}
