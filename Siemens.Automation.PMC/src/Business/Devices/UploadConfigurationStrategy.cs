/*
 * Reads the action's device properties from the device with a Read request through DoLoad.
 * FinalizeAction then adjusts the device parameters, raises the parameter-set change and sets
 * EditStatus to Undefined when the status is problematic, otherwise Synchron.
 */
using log4net;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices
{
  public class UploadConfigurationStrategy : DeviceActionStrategy
  {
    public UploadConfigurationStrategy( DeviceAction action, ILog logger ) : base( action, logger )
    {
    }

    public override void FinalizeAction()
    {
      this.m_Action.Device.AdjustParameter();
      this.m_Action.Device.TriggerParameterSetChanged();
      this.m_Action.Device.EditStatus = this.m_Action.Status.IsProblematic ? EditStatusEnum.Undefined : EditStatusEnum.Synchron;
    }

    public override void Execute()
    {
      var deviceProperties = new TrackableDeviceProperties( m_Action.GetDevicePropertiesToBeRead(), m_Logger );
      DoLoad( RequestTypeEnum.Read, deviceProperties );
    }
  }
}
