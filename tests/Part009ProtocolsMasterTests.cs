using System;
using System.IO;
using System.Net;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>009's Modbus TCP master against the device stand-in on 127.0.0.1, through ICommunicationMaster.</summary>
    public class Part009ProtocolsMasterTests : IDisposable
    {
        private readonly ModbusDevice m_Device = new ModbusDevice(0);
        private readonly ICommunicationMaster m_Master;
        private readonly int m_Timeout = KernelSettings.Default.TimeoutForModbusTcp;

        public Part009ProtocolsMasterTests()
        {
            m_Device.Load(new StringReader("unit 1\nholding 100 0\nholding 101 0\n"));
            m_Device.Start();
            // a reply comes at once; the first call of a test host just started may take seconds to connect, which the 10 s
            // connect timeout below covers (the wait for a call ends with the call, whatever TimeoutForModbusTcp says)
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
            m_Master = new ModbusTcpMaster(1, ModbusFactory.CreateModbusTcpTransport(IPAddress.Loopback, m_Device.Port, 10000));
        }

        public void Dispose()
        {
            m_Master.Dispose();
            m_Device.Dispose();
            KernelSettings.Default.TimeoutForModbusTcp = m_Timeout;
        }

        [Fact]
        public void TcpMasterWritesAndReadsRegisters()
        {
            // Register addresses are 1-based in the master: 101 is the device's register 100.
            Assert.Equal(CallStateEnum.Finished, m_Master.WriteMultipleRegisters(new Address(101, 2), new ActionCommand(new ushort[] { 0x1234, 7 })).CallState);

            var read = m_Master.ReadHoldingRegisters(new Address(101, 2));
            Assert.Equal(CallStateEnum.Finished, read.CallState);
            Assert.Equal(new ushort[] { 0x1234, 7 }, read.Result);
            Assert.Equal((ushort)0x1234, m_Device.HoldingRegisters[100]);
        }

        [Fact]
        public void ExceptionReplyAndStopByUserEndAsCallStateSays()
        {
            var missing = m_Master.ReadHoldingRegisters(new Address(201, 1));
            Assert.Equal(CallStateEnum.ModbusException, missing.CallState);
            Assert.Equal(ModbusExceptionEnum.IllegalDataAddress, missing.ExceptionCode);
            Assert.Null(missing.Result);

            m_Master.StopCommunication();
            Assert.True(m_Master.IsStopped);
            Assert.Equal(CallStateEnum.StoppedByUser, m_Master.ReadHoldingRegisters(new Address(101, 1)).CallState);
            Assert.Equal(CallStateEnum.StoppedByUser, m_Master.WriteMultipleRegisters(new Address(101, 1), new ActionCommand((ushort)5)).CallState);
            Assert.Equal((ushort)0, m_Device.HoldingRegisters[100]);

            m_Master.ResumeCommunication();
            Assert.Equal(CallStateEnum.Finished, m_Master.ReadHoldingRegisters(new Address(101, 1)).CallState);
        }
    }
}
