/*
 * Writes the action's pending device properties through DoLoad, using a single-write request
 * unless another request type is passed, and marks the device Modified when the resulting status
 * is problematic, otherwise Synchron. FinalizeAction does nothing.
 */
using log4net;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices
{
  public class DownloadConfigurationStrategy : DeviceActionStrategy
  {
    private readonly RequestTypeEnum m_WriteRequestType;

    public DownloadConfigurationStrategy( DeviceAction action, ILog logger, RequestTypeEnum writeRequestType = RequestTypeEnum.SingleWrite )
      : base( action, logger )
    {
      m_WriteRequestType = writeRequestType;
    }

    public override void FinalizeAction()
    {
    }

    public override void Execute()
    {
      var deviceProperties = new TrackableDeviceProperties( m_Action.GetDevicePropertiesToBeWritten(), m_Logger );
      DoLoad( m_WriteRequestType, deviceProperties );
      m_Action.Device.EditStatus = m_Action.Status.IsProblematic ? EditStatusEnum.Modified : EditStatusEnum.Synchron;
    }
  }
}
