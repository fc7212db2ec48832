/*
 * Reboots the gateway after a standard confirmation and a write-protection check by sending the
 * activate-IP-configuration command without awaiting a reply, then waiting for the device to come
 * back.
 */
using System;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
  public class Reboot : BDSDeviceAction
  {
    public Reboot(Device device, string actionText)
      : base(device, actionText)
    {
    }

    protected override bool Confirmation()
    {
        return StandardConfirmation();
    }

    public override void Execute()
    {
      ProgressBarDialog.SetCurrentProgress(10.0);

      // If write protection blocks the action, Execute returns with progress left at 10.
      if (!CheckWriteProtection())
      {
        return;
      }

      ProgressBarDialog.SetCurrentProgress(20.0);

      var command = DeviceCommandFactory.CreateActivateIPConfiguration(Device);
      SendToDeviceNoResponse(command.Item1, command.Item2);

      ProgressBarDialog.SetCurrentProgress(50.0);

      WaitForDeviceToReboot(90000);
    }
  }
}
