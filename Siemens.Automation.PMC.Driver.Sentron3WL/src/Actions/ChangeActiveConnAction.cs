/*
 * Sends a new RS485 address, baud rate and parity to the 3WL over the current connection, taking
 * them from NewRS485Interface rather than the configured interface. It uses the same
 * read-modify-write of the 39-register block at 0xA000 as the download action. On each of its two
 * failure paths it fills the FeedbackInfoFail parameter with a localized message. Execute reads
 * only the RS485 value; NewEthernetInterface is only stored.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Driver.Sentron3WL.Configuration;
using log4net;
using System.Reflection;
using System.Threading;
using Resources = Siemens.Automation.PMC.Properties.Resources;

namespace Siemens.Automation.PMC.Driver.Sentron3WL.Actions
{
    internal class ChangeActiveConnAction: _3WLDeviceAction, INewDeviceCom
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private EthernetInterface newEthernetInterface;

        private RS485Interface newRS485Interface;

        public EthernetInterface NewEthernetInterface
        {
            get
            {
                return newEthernetInterface;
            }
            set
            {
                newEthernetInterface = value;
            }
        }

        public RS485Interface NewRS485Interface
        {
            get
            {
                return newRS485Interface;
            }
            set
            {
                newRS485Interface = value;
            }
        }

        public ChangeActiveConnAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
            
        }

        public ChangeActiveConnAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {

        }

        public override bool Execute()
        {
            // NewRS485Interface must be assigned before Execute. When it is null, nothing is read
            // or sent and FeedbackInfoFail says why.
            if (NewRS485Interface == null)
            {
                Parameters["FeedbackInfoFail"].Value = Resources.strInvalidCommParams;
                return false;
            }

            // There is no CommunicationEstablished check, timeout change or catch here. The read
            // runs on Master as currently configured, and any exception it throws reaches the
            // caller.
            IModbusResponseWithData<ushort[]> responseWithMem = Master.ReadHoldingRegisters(0xA000, 0x27);
            if (responseWithMem.CallState != CallStateEnum.Finished)
            {
                Parameters["FeedbackInfoFail"].Value = Resources.strNewRS485ConnFailed;
                CommunicationState = responseWithMem.CallState;
                return false;
            }

            ushort[] parameters = responseWithMem.Result;

            // Same byte split as in the download action: the high byte of index 2 is kept and the
            // low byte becomes the new address, truncated to 8 bits.
            ushort commParam1 = parameters[2];
            byte temp = (byte)(commParam1 / 0x00000100 );
            parameters[2] = (ushort)(temp * 0x00000100 + (byte)NewRS485Interface.Address);

            ushort commParam2 = (ushort)(ParameterHelper.BaudrateToRegParam(NewRS485Interface.BaudRate) * 0x00000100 +
                                          ParameterHelper.ParityToByte(NewRS485Interface.Parity));
            // Index 24 is replaced whole, with the baud-rate code in the high byte and the parity
            // byte in the low byte.
            parameters[24] = commParam2;

            // Pauses 200 ms before the write-back.
            Thread.Sleep(200);
            return SendToDevice(0xA000, parameters);
        }
    }
}
