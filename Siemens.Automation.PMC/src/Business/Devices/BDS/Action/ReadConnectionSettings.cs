/*
 * Reads the gateway's communication settings by passing this action, the class logger and the
 * property grid from the ConnectionProperties delegate to ReadCommunicationPropertiesStrategy.
 */
using System;
using log4net;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
  public class ReadConnectionSettings : BDSDeviceAction, IConnectionProperties
  {
    private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    public ReadConnectionSettings(Device device, string actionText)
      : base(device, actionText)
    {
    }

    public Func<PropertyGridProperties> ConnectionProperties { get; set; }

    public override void Execute()
    {
      // ConnectionProperties must be set before Execute, and it is invoked again on every run.
      new ReadCommunicationPropertiesStrategy(this, s_Logger, ConnectionProperties.Invoke()).Execute();
    }
  }
}
