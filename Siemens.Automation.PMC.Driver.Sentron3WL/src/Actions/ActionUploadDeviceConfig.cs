using System;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Parameter;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;

namespace Siemens.Automation.PMC.Driver.Sentron3WL.Actions
{
    /// <summary>
    /// Reads every parameter of the 3WL that has registers from the device into its parameter set.
    /// The first request that fails ends the upload.
    /// </summary>
    public class ActionUploadDeviceConfig : _3WLDeviceAction
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ActionUploadDeviceConfig(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public override bool Execute()
        {
            if (!CommunicationEstablished)
                return false;

            ModbusRequestProcessor processor = new ModbusRequestProcessor(Master);
            foreach (Property property in ParameterSet.Parameters.Values)
            {
                if (property.DeviceConnector == null)
                    continue;
                IRequestInfo request = property.DeviceConnector.RequestInfoProvider.CreateRequestInfo(RequestTypeEnum.Read);
                if (request == null)
                    continue;
                processor.ProcessSingleRequest(request);
                if (request.RequestState != RequestStateEnum.Finished)
                {
                    logger.Warn("Execute: " + request);
                    CommunicationState = request.RequestState == RequestStateEnum.Timeout ? CallStateEnum.Timeout
                        : request.RequestState == RequestStateEnum.ProtocolError ? CallStateEnum.ModbusException : CallStateEnum.NetworkBroken;
                    return false;
                }
            }
            return true;
        }
    }
}
