using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Siemens.Automation.PMC.Comm;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part004CommTests
    {
        [Fact]
        public void ModbusRtuReadRequestCarriesCrc()
        {
            ModbusPort port = new ModbusPort(ConnectionTypes.COMPort);
            ModbusPacket pkt = new ModbusPacket();
            pkt.Addr = 1;
            pkt.MsgT = 3;
            pkt.Len = 4;
            pkt.Data = new byte[] { 0x00, 0x00, 0x00, 0x0A };
            pkt.Response = true;
            new ModbusProtocol(port).SendPacket(pkt, null, null, null, "test");

            ValidPacket sent = (ValidPacket)port.TxPktQ.Dequeue();
            Assert.Equal(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A, 0xC5, 0xCD }, sent.Byte);
        }

        [Fact]
        public void ModbusTcpPortPollsDeviceOnBufferEmpty()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int tcpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            byte[] request = new byte[12];
            Thread device = new Thread(() =>
            {
                using (TcpClient c = listener.AcceptTcpClient())
                {
                    NetworkStream s = c.GetStream();
                    int n = 0;
                    while (n < 12) n += s.Read(request, n, 12 - n);
                    // holding registers 0x0102, 0x0304
                    byte[] reply = { request[0], request[1], 0, 0, 0, 7, request[6], 3, 4, 0x01, 0x02, 0x03, 0x04 };
                    s.Write(reply, 0, reply.Length);
                    Thread.Sleep(500);
                }
            });
            device.IsBackground = true;
            device.Start();

            ModbusPort port = new ModbusPort(ConnectionTypes.Socket);
            port.ModbusTCP = true;
            port.SetPortConfig(IPAddress.Loopback, (ushort)tcpPort);
            ModbusProtocol protocol = new ModbusProtocol(port);
            ManualResetEvent done = new ManualResetEvent(false);
            RawPacket answer = new RawPacket();
            uint error = 99;
            int polls = 0;
            port.BufferEmpty += (sender, e) =>
            {
                if (Interlocked.Increment(ref polls) != 1) return;
                ModbusPacket pkt = new ModbusPacket();
                pkt.SeqNum = 0x2A;
                pkt.Addr = 1;
                pkt.MsgT = 3;
                pkt.Len = 6;
                pkt.Data = new byte[] { 0x00, 0x10, 0x00, 0x02 };
                pkt.Response = true;
                protocol.SendPacket(pkt, (p, err, cbp, cbp2, frm) => { answer = p; error = err; done.Set(); }, null, null, "meter");
            };
            try
            {
                port.Startup();
                Assert.True(done.WaitOne(5000));
            }
            finally
            {
                port.Dispose();
                listener.Stop();
            }

            Assert.Equal(new byte[] { 0x00, 0x2A, 0, 0, 0, 6, 1, 3, 0x00, 0x10, 0x00, 0x02 }, request);
            Assert.Equal(0u, error);
            Assert.Equal(3, answer.MsgT);
            Assert.Equal(new byte[] { 0x01, 0x02, 0x03, 0x04 }, new[] { answer.Data[0], answer.Data[1], answer.Data[2], answer.Data[3] });
        }
    }
}
