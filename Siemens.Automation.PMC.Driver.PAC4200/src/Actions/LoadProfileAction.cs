using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Driver.PAC4200.Actions.CustomModbusFunctions;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions
{
    /// <summary>
    /// This action reads the load profile memory in batches of 10 records, from the first object on
    /// until a batch comes back short, and writes one line per record (its bytes in hex) to the file
    /// named by the parameter NewFilePath.
    /// </summary>
    internal class LoadProfileAction : PAC4200DeviceAction
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public LoadProfileAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public LoadProfileAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        public override bool Execute()
        {
            IPAC4200CustomMaster iMaster = (IPAC4200CustomMaster)Master;
            StringBuilder resultText = new StringBuilder();
            ulong objectId = 0;
            int resultSize = 10;

            while (resultSize == 10)
            {
                IModbusResponseWithData<IList<byte[]>> records = iMaster.ReadLoadProfileMemory(objectId, 10);
                if (records.CallState != CallStateEnum.Finished)
                {
                    CommunicationState = records.CallState;
                    Parameters["FeedbackInfoFail"].Value = Resources.LoadProfileMemory_FailedMsg;
                    return false;
                }

                resultSize = records.Result.Count;
                foreach (byte[] record in records.Result)
                {
                    resultText.AppendLine(BitConverter.ToString(record));
                }
                objectId += (ulong)resultSize;
            }

            if (objectId == 0)
            {
                Parameters["FeedbackInfoFail"].Value = Resources.NoNewDataAvailable_Msg;
                return false;
            }

            File.WriteAllText(Parameters["NewFilePath"].Value.ToString(), resultText.ToString());
            CommunicationState = CallStateEnum.Finished;
            return true;
        }
    }
}
