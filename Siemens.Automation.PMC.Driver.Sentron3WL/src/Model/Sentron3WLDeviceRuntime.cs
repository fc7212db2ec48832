using System;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Serial;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;

namespace Siemens.Automation.PMC.Driver.Sentron3WL.Model
{
    /// <summary>
    /// The connection of a 3WL: a Modbus master on the RS485 interface of its configuration, over
    /// a COM port or, without one, over the serial gateway it names.
    /// </summary>
    public class Sentron3WLDeviceRuntime : DeviceRuntime
    {
        private IModbusTransport transport;
        private IModbusMaster master;

        private Sentron3WLDeviceRuntime(IModbusMaster master, IModbusTransport transport)
        {
            this.master = master;
            this.transport = transport;
        }

        public static IDeviceRuntime CreateSentron3WLDeviceRuntime(IDeviceConfig deviceConfig)
        {
            RS485Interface rs485 = deviceConfig.GetRS485Interface();
            if (rs485 == null)
                throw new InvalidOperationException("The 3WL has no RS485 interface.");
            if (rs485.ComPort == null)
            {
                ModbusTcpTransport gateway = ModbusFactory.CreateModbusTcpTransport(rs485.IPAddressSerialGateway, rs485.PortSerialGateway);
                return new Sentron3WLDeviceRuntime(new ModbusTcpMaster((byte)rs485.Address, gateway), gateway);
            }
            ModbusSerialTransport transport = ModbusFactory.CreateModbusRtuTransport(rs485.ComPort, rs485.BaudRate, rs485.Parity, rs485.DataBits, rs485.StopBits);
            return new Sentron3WLDeviceRuntime(ModbusFactory.CreateSerialMaster((byte)rs485.Address, transport), transport);
        }

        public static void ReleaseSentron3WLDeviceRuntime(IDeviceRuntime deviceRuntime)
        {
            deviceRuntime.Dispose();
        }

        public override IModbusMaster Master
        {
            get { return master; }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && transport != null)
            {
                transport.Dispose();
                transport = null;
            }
        }
    }
}
