/*
 * Writes the configured RS485 address, baud rate and parity into the 3WL. It reads the 39-register
 * block starting at 0xA000, patches register index 2 with the address and index 24 with the baud
 * and parity code, and writes the whole block back with SendToDevice. Reading first keeps every
 * other register in the block at its current device value, because the write covers all 39
 * registers.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Serial;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;
using log4net;
using System.Reflection;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Driver.Sentron3WL.Configuration;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using System.Threading;

namespace Siemens.Automation.PMC.Driver.Sentron3WL.Actions
{
    public class ActionDownloadDeviceConfig: _3WLDeviceAction
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ActionDownloadDeviceConfig(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public ActionDownloadDeviceConfig(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        public override bool Execute()
        {
            if (CommunicationEstablished == false)
                return false;

            try
            {
                // Set before the read. Nothing resets it here, so it also applies to the
                // SendToDevice write that follows.
                Master.ResponseTimeout = 10000;

                IModbusResponseWithData<ushort[]> responseWithMem = Master.ReadHoldingRegisters(0xA000, 0x27); 
                if (responseWithMem.CallState != CallStateEnum.Finished)
                {
                    if (logger.IsWarnEnabled) logger.Warn("Execute: ReadHoldingRegisters(0xA000, 39) failed: Callstate." + responseWithMem.CallState);
                    CommunicationState = responseWithMem.CallState;
                    return false;
                }

                ushort[] parameters = responseWithMem.Result;

                ushort commParam1 = parameters[2];
                // Keeps the high byte and replaces the low byte with the address. For example,
                // register 0x0305 with address 17 gives 0x03 * 0x100 + 17 = 0x0311. The byte cast
                // keeps only the low 8 bits of the address.
                byte temp = (byte)(commParam1 / 0x00000100);
                parameters[2] = (ushort)(temp * 0x00000100 + (byte)RS485Interface.Address);

                // The high byte is the baud-rate code from ParameterHelper and the low byte is the
                // parity byte, so this register is rebuilt in full rather than patched.
                ushort commParam2 = (ushort)(ParameterHelper.BaudrateToRegParam(RS485Interface.BaudRate) * 0x00000100 +
                                              ParameterHelper.ParityToByte(RS485Interface.Parity));
                parameters[24] = commParam2;

                // Waits 300 ms between the read and the write.
                Thread.Sleep(300);
                return SendToDevice(0xA000, parameters);
            }
            catch (Exception _ex)
            {
                // Any exception during the exchange is logged with its message only and reported
                // as a false result.
                logger.Error(_ex.Message);
                return false;
            }
        }
    }
}
