using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.SEA.Common;
using Siemens.Automation.PMC.Driver.SEA.Utils;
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

        /// <summary>
        /// An INCOM reply frame: STX, seven ASCII hex characters, then the two's complement of the
        /// summed character values as two hex digits, low digit first.
        /// </summary>
        private static byte[] IncomFrame(string text)
        {
            byte[] f = new byte[10];
            f[0] = 2;
            int sum = 2;
            for (int i = 0; i < 7; i++)
            {
                f[i + 1] = (byte)text[i];
                sum += Convert.ToInt32(text.Substring(i, 1), 16);
            }
            sum = (256 - sum) & 0xFF;
            f[8] = (byte)"0123456789ABCDEF"[sum % 16];
            f[9] = (byte)"0123456789ABCDEF"[sum / 16];
            return f;
        }

        [Fact]
        public void IncomReplyOf43FramesReachesTheCallerWhole()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int tcpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            Thread device = new Thread(() =>
            {
                using (TcpClient c = listener.AcceptTcpClient())
                {
                    NetworkStream s = c.GetStream();
                    byte[] request = new byte[10];
                    int n = 0;
                    while (n < 10) n += s.Read(request, n, 10 - n);
                    // ACK, a first frame that announces 0x2A further frames ('A' then '2'), and
                    // those 42 frames: 43 frames of six characters, 258 in all
                    byte[] reply = new byte[1 + 43 * 10];
                    reply[0] = 0x06;
                    Array.Copy(IncomFrame("0A20000"), 0, reply, 1, 10);
                    for (int k = 1; k < 43; k++)
                    {
                        Array.Copy(IncomFrame("0" + (k % 16).ToString("X") + "0000" + (k / 16).ToString("X")), 0, reply, 1 + k * 10, 10);
                    }
                    s.Write(reply, 0, reply.Length);
                    Thread.Sleep(500);
                }
            });
            device.IsBackground = true;
            device.Start();

            INCOMPort port = new INCOMPort(ConnectionTypes.Socket);
            port.SetPortConfig(IPAddress.Loopback, (ushort)tcpPort);
            INCOMProtocol protocol = new INCOMProtocol(port);
            ManualResetEvent done = new ManualResetEvent(false);
            RawPacket answer = new RawPacket();
            uint error = 99;
            int polls = 0;
            port.BufferEmpty += (sender, e) =>
            {
                if (Interlocked.Increment(ref polls) != 1) return;
                INCOMPacket pkt = new INCOMPacket();
                // configuration read 3 C 9, whose reply gives its own frame count
                pkt.CD = 1;
                pkt.INST = 3;
                pkt.COMM = 0xC;
                pkt.SCOMM = 9;
                pkt.Addr = 1;
                pkt.Data = new byte[3];
                pkt.SANum = new byte[3];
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

            Assert.Equal(0u, error);
            Assert.Equal(258, answer.Len);
            Assert.Equal("A20000", System.Text.Encoding.ASCII.GetString(answer.Data, 0, 6));
            // the last frame (42 = 0x2A) lands at 42 * 6
            Assert.Equal("A00002", System.Text.Encoding.ASCII.GetString(answer.Data, 252, 6));
        }

        [Fact]
        public void IonTelegramWhoseRestFillsOneFrameEndsWithTheCallersCallback()
        {
            SEAbusPort port = new SEAbusPort(ConnectionTypes.COMPort);
            IONPacket pkt = new IONPacket();
            // 478 data bytes: 238 in the first frame and 240 in the second
            pkt.Len = 482;
            pkt.Data = new byte[478];
            pkt.Addr = 1;
            pkt.SrcAddr = 2;
            pkt.Response = true;
            LLICallback cb = (p, err, cbp, cbp2, frm) => { };
            new IONProtocol(port).SendPacket(pkt, cb, null, null, "meter");

            Assert.Equal(2, port.TxPktQ.Count);
            ValidPacket first = (ValidPacket)port.TxPktQ.Dequeue();
            ValidPacket last = (ValidPacket)port.TxPktQ.Dequeue();
            // more frames follow the first (0x20), one of them (0x40 + 1); the last is final
            Assert.Equal(new byte[] { 0x20, 0x41 }, new[] { first.Byte[2], first.Byte[8] });
            Assert.Null(first.CallBack);
            Assert.Equal(new byte[] { 0x00, 0x00 }, new[] { last.Byte[2], last.Byte[8] });
            Assert.Same(cb, last.CallBack);
        }

        [Fact]
        public void SbeRequestChecksumCoversEveryByteAfterSync()
        {
            SEAbusPort port = new SEAbusPort(ConnectionTypes.COMPort);
            SBEPacket pkt = new SBEPacket();
            pkt.DevT = 0x33;
            pkt.MsgT = 0x01;
            pkt.Addr = 5;
            pkt.Len = 2;
            pkt.Data = new byte[] { 0x10, 0x20 };
            pkt.Response = true;
            new SBEProtocol(port).SendPacket(pkt, null, null, null, "meter");

            ValidPacket sent = (ValidPacket)port.TxPktQ.Dequeue();
            // 0x33 + 0x01 + 0x06 + 'A' + 'A' + 0x05 + 0x00 + 0x10 + 0x20 = 0xF1, inverted 0x0E
            Assert.Equal(new byte[] { 0x00, 0x33, 0x01, 0x06, 0x41, 0x41, 0x05, 0x00, 0x10, 0x20, 0x0E }, sent.Byte);
        }

        [Fact]
        public void SecurityKeyWithRepeatedOrBaseEntriesOpensItsLock()
        {
            SecPerm perm = new SecPerm();
            long key = perm.CreateKey(new[] { SecPermissions.SETUP_USERS, SecPermissions.SETUP_USERS, SecPermissions.BASE_SEC1 });
            Assert.True(perm.Check(perm.CreateLock(new[] { SecPermissions.SETUP_USERS, SecPermissions.SETUP_USERS }), key));
            Assert.False(perm.Check(perm.CreateLock(new[] { SecPermissions.SETUP_CONNECTIONS }), key));
        }

        [Fact]
        public void RegisterEqualityFollowsValueComparison()
        {
            RegDouble sum = new RegDouble(1, 1, 0.1 + 0.2);
            Assert.Equal(0, sum.Compare(new RegDouble(1, 2, 0.3)));
            Assert.True(sum.Equals(new RegDouble(2, 1, 0.1 + 0.2)));
            Assert.False(sum.Equals(new RegString(1, 1, "0.3")));
            Assert.NotEqual(0, new RegArray(1, 1, new string[] { "a" }).Compare(new RegArray(1, 1, new object[] { "a" })));
        }
    }
}
