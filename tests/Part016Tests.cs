using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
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
            public bool BadCrc;
            private readonly ModbusDevice m_Device;

            public RtuLine(ModbusDevice device, int size = 1024) : base("rtu", size) { m_Device = device; }

            public void Fill(byte[] data) { FillBuffer(data, 0, data.Length); }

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
                if (BadCrc) frame[frame.Length - 1] ^= 0xFF;
                FillBuffer(frame, 0, frame.Length);
            }

            public override bool IsConnected { get { return true; } }
            public override int InfiniteTimeout { get { return -1; } }
            public override int ReadTimeout { get { return readTimeout; } set { readTimeout = value; } }
            public override event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChangedEvent { add { } remove { } }
        }

        private static ModbusSerialMaster SerialMaster(RtuLine line)
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            object dispatcher = Activator.CreateInstance(typeof(ModbusSerialTransportDispatcher), flags, null, new object[] { line }, null);
            ModbusSerialTransport transport = (ModbusSerialTransport)Activator.CreateInstance(typeof(ModbusSerialTransport), flags, null, new[] { dispatcher }, null);
            ((IModbusTransportDispatcher)dispatcher).AddTransport(transport);
            return ModbusFactory.CreateSerialMaster(1, transport);
        }

        [Fact]
        public void SerialMasterFramesRtuWithCrc()
        {
            m_Device.HoldingRegisters[100] = 0x000A;
            m_Device.HoldingRegisters[101] = 0x000B;
            RtuLine line = new RtuLine(m_Device);
            using (ModbusSerialMaster master = SerialMaster(line))
            {
                IModbusResponseWithData<ushort[]> read = master.ReadHoldingRegisters(100, 2);
                Assert.Equal(new byte[] { 0x01, 0x03, 0x00, 0x64, 0x00, 0x02, 0x85, 0xD4 }, line.LastFrame);
                Assert.Equal(CallStateEnum.Finished, read.CallState);
                Assert.Equal(new ushort[] { 0x000A, 0x000B }, read.Result);
            }
        }

        [Fact]
        public void SerialMasterReportsBadCrcAsCorruptedWithoutWaitingOut()
        {
            RtuLine line = new RtuLine(m_Device) { BadCrc = true };
            using (ModbusSerialMaster master = SerialMaster(line))
            {
                master.ResponseTimeout = 3000;
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                Assert.Equal(CallStateEnum.CorruptedDataReceived, master.ReadHoldingRegisters(100, 2).CallState);
                Assert.True(watch.ElapsedMilliseconds < 2000);
            }
        }

        [Fact]
        public void TcpMasterReportsReplyWithMoreRegistersThanAskedAsCorrupted()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task device = Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    byte[] request = new byte[12];
                    for (int got = 0; got < request.Length; ) got += stream.Read(request, got, request.Length - got);
                    // one register asked, two answered
                    byte[] reply = { request[0], request[1], 0, 0, 0, 7, request[6], 0x03, 0x04, 0x00, 0x01, 0x00, 0x02 };
                    stream.Write(reply, 0, reply.Length);
                    System.Threading.Thread.Sleep(3000);
                }
            });
            try
            {
                using (ModbusTcpMaster master = new ModbusTcpMaster(1, ModbusFactory.CreateModbusTcpTransport(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port)))
                {
                    master.ResponseTimeout = 1000;
                    Task<IModbusResponseWithData<ushort[]>> read = Task.Run(() => master.ReadHoldingRegisters(100, 1));
                    Assert.True(read.Wait(5000));
                    Assert.Equal(CallStateEnum.CorruptedDataReceived, read.Result.CallState);
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void StreamKeepsNewDataWhenAFillOverrunsItsBuffer()
        {
            // 8 buffered bytes: a 16-byte array
            RtuLine line = new RtuLine(m_Device, 8);
            byte[] read = new byte[16];
            line.Fill(new byte[] { 1, 2, 3, 4 });
            Assert.Equal(4, line.Read(read, 0, 4));
            line.Fill(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 });
            Assert.Equal(2, line.Read(read, 0, 2));
            // 11 bytes are still unread when 8 more come
            line.Fill(new byte[] { 21, 22, 23, 24, 25, 26, 27, 28 });
            Assert.Equal(8, line.Read(read, 0, 16));
            Assert.Equal(new byte[] { 21, 22, 23, 24, 25, 26, 27, 28 }, read.Take(8).ToArray());
        }
    }

    public class Part016TimeSpanNotifierTests
    {
        // the last handler leaves while another thread subscribes: the new subscriber still gets ticks
        [Fact]
        public void SubscriberArrivingWhileTheLastHandlerLeavesStillGetsTicks()
        {
            object sync = typeof(Siemens.Automation.PMC.Base.Driver.Util.TimeSpanNotifier).GetField("syncObject", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            EventHandler<EventArgs> first = (s, e) => { };
            ManualResetEvent ticked = new ManualResetEvent(false);
            EventHandler<EventArgs> second = (s, e) => ticked.Set();
            Siemens.Automation.PMC.Base.Driver.Util.TimeSpanNotifier.TimeSpanElapsed += first;
            Thread subscriber;
            // a tick running its handlers holds the lock; the subscriber arrives meanwhile and waits
            lock (sync)
            {
                subscriber = new Thread(() => Siemens.Automation.PMC.Base.Driver.Util.TimeSpanNotifier.TimeSpanElapsed += second);
                subscriber.Start();
                for (int i = 0; i < 200 && subscriber.ThreadState != ThreadState.WaitSleepJoin; i++) Thread.Sleep(10);
                Siemens.Automation.PMC.Base.Driver.Util.TimeSpanNotifier.TimeSpanElapsed -= first;
            }
            subscriber.Join();
            try
            {
                Assert.True(ticked.WaitOne(5000));
            }
            finally
            {
                Siemens.Automation.PMC.Base.Driver.Util.TimeSpanNotifier.TimeSpanElapsed -= second;
            }
        }
    }
}
