/*
 * Finds an RS485 3WL whose serial settings are unknown by trying parity and baud-rate combinations
 * on the configured COM port until the device answers. For each attempt,
 * SetModbusAddressViaBroadCast rebuilds Master as a new RTU master with those settings. It
 * broadcasts address 126 to register 0xA002 without waiting for a reply, then checks the device
 * with a Modbus diagnostics echo at address 126. The first combination that echoes correctly is
 * copied into RS485Interface and saved to the parameter set. An abort, the timeout or a denied COM
 * port ends the search with false.
 */
using System.IO.Ports;
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Serial;
using log4net;
using System;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Driver.Sentron3WL.Configuration;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;

namespace Siemens.Automation.PMC.Driver.Sentron3WL.Actions
{
    public class CommParamsAutoDectection : _3WLDeviceAction
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public CommParamsAutoDectection(string _name, string _localizedName, string _menuName, DeviceActionTypeEnum _type)
            : base(_name, _localizedName, _menuName, _type)
        {
        }

        public CommParamsAutoDectection(string _name, string _localizedName, string _menuName, DeviceActionTypeEnum _type, TimeSpan timeout)
            : base(_name, _localizedName, _menuName, _type, timeout)
        {
        }

        public override bool Execute()
        {
            string comPort = RS485Interface.ComPort;
            // The deadline is fixed once, at start, from the action's timeout (three minutes as
            // the provider registers it). It is checked only before each attempt, not while an
            // attempt is running.
            DateTime execTimeout = DateTime.UtcNow.Add(timeout);
            aborted = false;

            // At most fifteen attempts: three parities times five baud rates. Even parity comes
            // first, so the order is Even/1200 through Even/19200, then Odd, and finally
            // None/19200.
            Parity[] parityValues = new Parity[]{Parity.Even, Parity.Odd, Parity.None};
            foreach (Parity parity in parityValues)
            {
                // Parity None is tried with two stop bits and the others with one, which gives
                // 8N2, 8E1 and 8O1. The 8N1 combination is never tried.
                StopBits stopBits = parity == Parity.None ? StopBits.Two : StopBits.One;
                int[] baudRates = new int[]{ 1200, 2400, 4800, 9600, 19200};
                foreach (int baudRate in baudRates)
                {
                    // Check if Action was aborted or timeout is reached 
                    if (Aborted || DateTime.UtcNow >= execTimeout)
                    {
                        return false;
                    }

                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("StopBits & Parity: " + parity.EvaluateEnumMemberValueString());
                        logger.Debug("BaudRate: " + baudRate);
                    }

                    // Data bits are always 8 here, so a hit maps onto one of the parameter set's
                    // 8-data-bit setting strings.
                    bool addressSet = SetModbusAddressViaBroadCast(comPort, 
                                                             baudRate, 
                                                             parity, 
                                                             8, 
                                                             stopBits);

                    if (addressSet)
                    {
                        // On success, the working settings and the broadcast address 126 are
                        // copied into the configured interface. They are then persisted through
                        // ParameterSet.SetRS485Interface, which turns parity and stop bits back
                        // into a bit-settings string.
                        RS485Interface.Parity = parity;
                        RS485Interface.DataBits = 8;
                        RS485Interface.StopBits = stopBits;
                        RS485Interface.BaudRate = baudRate;
                        RS485Interface.Address = 126;
                        ParameterSet.SetRS485Interface(RS485Interface);

                        return true;
                    }

                    // A denied COM port ends the search at once instead of trying the remaining
                    // combinations.
                    if (CommunicationState.Equals(CallStateEnum.ComPortAccessDenied))
                        return false;
                }
            }

            return false;
        }

        /// <summary>
        /// broadcast Id --126 is used to set the modbus address for unknown devices on RS485
        /// </summary>
        private bool SetModbusAddressViaBroadCast(string portName, int baudRate, Parity parity, int databits, StopBits stopBits)
        {
            // A null port name throws, unlike the other failure paths, which return false.
            if (portName == null)
                throw new ArgumentNullException("portName");

            // device has to be identified before set modbus address
            if (!CommunicationEstablished)
                return false;

            if(logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: SetParameter broadCastAddress.");

            // The old master is disposed before a transport with this attempt's baud rate, parity,
            // data bits and stop bits replaces it, so each attempt runs on its own serial
            // settings.
            Master.Dispose();
            ModbusSerialTransport transport = ModbusFactory.CreateModbusRtuTransport(portName, baudRate, parity, databits, stopBits);
            Master = ModbusFactory.CreateSerialMaster(241, transport);

            // The using block disposes this new master when the attempt ends, whether or not it
            // succeeded. The next attempt then calls Master.Dispose on that same object before
            // replacing it.
            using (IModbusMaster master = Master)
            {
                if(logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: write broadCastAddress start. ");

                // set modbus address to 126
                IModbusResponse response = master.WriteMultipleRegistersNoResponse(0xA002, new ushort[] { 126 });

                // OneWayCall is the expected outcome of a write that waits for no response. Any
                // other state is logged and recorded, but the echo check still runs. Access denied
                // returns at once without updating CommunicationState.
                switch (response.CallState)
                {
                    case CallStateEnum.OneWayCall:
                        if(logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: write broadCastAddress end: NoResponseExpected. ");
                        CommunicationState = response.CallState;
                        break;
                    case CallStateEnum.ComPortAccessDenied:
                        if(logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: write broadCastAddress end: Access Denied! ");
                        return false;
                    default:
                        if(logger.IsWarnEnabled) logger.Warn("SetModbusAddressViaBroadCast: write broadCastAddress didn't end with status OneWayCall.");
                        CommunicationState = response.CallState;
                        break;
                }

                // assume the device's modbus address has been changed to 126 through broadcasting
                ((ModbusSerialMaster)Master).SlaveId = 126;


                if(logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: Diagnostics start.");

                // Diagnostics
                var response2 = ((ModbusSerialMaster)Master).Diagnostics(DiagnosticsSubFuncCodeEnum.ReturnQueryData, 0x1234);
                // ReturnQueryData asks the device to echo 0x1234 back, and success needs both a
                // finished call and the exact echoed value. A finished call that returns another
                // value falls through to false, leaving CommunicationState as it was set after the
                // write.
                switch (response2.CallState)
                {
                    case CallStateEnum.Finished:
                        if(logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: Diagnostics Finished.");
                        if (response2.Result == 0x1234)
                        {
                            if(logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: Diagnostics Finished and OK.");
                            CommunicationState = response2.CallState;
                            return true;
                        }
                        else
                        {
                            break;
                        }

                    default:
                        {
                            if(logger.IsDebugEnabled) logger.Debug("SetModbusAddressViaBroadCast: Diagnostics end didn't end.");
                            CommunicationState = response2.CallState;
                            break;
                        }
                }
            }

            return false;
        }
    }
}
