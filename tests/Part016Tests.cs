using System;
using System.IO;
using System.Net;
using System.Reflection;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Serial;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part016ModbusTests : IDisposable
    {
        private readonly ModbusDevice m_Device = new ModbusDevice(0);

        public Part016ModbusTests()
        {
            m_Device.Load(new StringReader("unit 1\nholding 100 0\nholding 101 0\n"));
            m_Device.Start();
        }

        public void Dispose()
        {
            m_Device.Dispose();
        }

        private ModbusTcpMaster Master(byte unitId)
        {
            return new ModbusTcpMaster(unitId, ModbusFactory.CreateModbusTcpTransport(IPAddress.Loopback, m_Device.Port));
        }

        [Fact]
        public void TcpMasterWritesAndReadsHoldingRegisters()
        {
            using (ModbusTcpMaster master = Master(1))
            {
                Assert.Equal(CallStateEnum.Finished, master.WriteMultipleRegisters(100, new ushort[] { 0x1234, 7 }).CallState);
                IModbusResponseWithData<ushort[]> read = master.ReadHoldingRegisters(100, 2);
                Assert.Equal(CallStateEnum.Finished, read.CallState);
                Assert.Equal(new ushort[] { 0x1234, 7 }, read.Result);
            }
        }

        [Fact]
        public void TcpMasterReportsExceptionResponseAndTimeout()
        {
            using (ModbusTcpMaster master = Master(1))
            {
                IModbusResponseWithData<ushort[]> read = master.ReadHoldingRegisters(200, 1);
                Assert.Equal(CallStateEnum.ModbusException, read.CallState);
                Assert.Equal(ModbusExceptionEnum.IllegalDataAddress, read.ExceptionCode);
                Assert.Null(read.Result);
            }
            using (ModbusTcpMaster master = Master(9))
            {
                master.ResponseTimeout = 300;
                Assert.Equal(CallStateEnum.Timeout, master.ReadHoldingRegisters(100, 1).CallState);
            }
        }

        /// <summary>
        /// A serial line with the stand-in's register logic behind it: takes RTU frames, answers RTU frames.
        /// </summary>
        private class RtuLine : WriteThroughStream
        {
            public byte[] LastFrame;
            private readonly ModbusDevice m_Device;

            public RtuLine(ModbusDevice device) : base("rtu", 1024) { m_Device = device; }

            public override void Write(byte[] buffer, int offset, int count)
            {
                LastFrame = new byte[count];
                Array.Copy(buffer, offset, LastFrame, 0, count);
                byte[] pdu = new byte[count - 3];
                Array.Copy(buffer, offset + 1, pdu, 0, pdu.Length);
                byte[] answer = m_Device.Answer(pdu);
                byte[] frame = new byte[answer.Length + 3];
                frame[0] = buffer[offset];
                Array.Copy(answer, 0, frame, 1, answer.Length);
                Array.Copy(CRC16.CalculateCrc(frame, 0, frame.Length - 2), 0, frame, frame.Length - 2, 2);
                FillBuffer(frame, 0, frame.Length);
            }

            public override bool IsConnected { get { return true; } }
            public override int InfiniteTimeout { get { return -1; } }
            public override int ReadTimeout { get { return readTimeout; } set { readTimeout = value; } }
            public override event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChangedEvent { add { } remove { } }
        }

        [Fact]
        public void SerialMasterFramesRtuWithCrc()
        {
            m_Device.HoldingRegisters[100] = 0x000A;
            m_Device.HoldingRegisters[101] = 0x000B;
            RtuLine line = new RtuLine(m_Device);
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            object dispatcher = Activator.CreateInstance(typeof(ModbusSerialTransportDispatcher), flags, null, new object[] { line }, null);
            ModbusSerialTransport transport = (ModbusSerialTransport)Activator.CreateInstance(typeof(ModbusSerialTransport), flags, null, new[] { dispatcher }, null);
            ((IModbusTransportDispatcher)dispatcher).AddTransport(transport);
            using (ModbusSerialMaster master = ModbusFactory.CreateSerialMaster(1, transport))
            {
                IModbusResponseWithData<ushort[]> read = master.ReadHoldingRegisters(100, 2);
                Assert.Equal(new byte[] { 0x01, 0x03, 0x00, 0x64, 0x00, 0x02, 0x85, 0xD4 }, line.LastFrame);
                Assert.Equal(CallStateEnum.Finished, read.CallState);
                Assert.Equal(new ushort[] { 0x000A, 0x000B }, read.Result);
            }
        }
    }
}
