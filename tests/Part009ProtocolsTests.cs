using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Modbus.Serial;
using Siemens.Automation.PMC.Protocols.Modbus.Util;
using Siemens.Automation.PMC.Protocols.Step7;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part009ProtocolsTests
    {
        /// <summary>Network stream holding bytes a slave sent.</summary>
        private class ReceivedStream : WriteThroughStream
        {
            public ReceivedStream(params byte[] received) : base("test", 256)
            {
                FillBuffer(received, 0, received.Length);
            }

            public override void Write(byte[] buffer, int offset, int count) { }

            public override int InfiniteTimeout { get { return -1; } }
        }

        /// <summary>Serial line whose slave answers a read of one holding register 600 ms after it is sent, with the register's address as its value.</summary>
        private class SlowSlaveStream : WriteThroughStream
        {
            public SlowSlaveStream() : base("slow", 256) { }

            public override void Write(byte[] buffer, int offset, int count)
            {
                var reply = new byte[] { buffer[offset], 0x03, 0x02, buffer[offset + 2], buffer[offset + 3], 0, 0 };
                CRC16.CalculateCrc(reply, 0, 5).CopyTo(reply, 5);
                new Thread(() => { Thread.Sleep(600); FillBuffer(reply, 0, reply.Length); }).Start();
            }

            public override int ReadTimeout { get { return readTimeout; } set { readTimeout = value; } }

            public override int InfiniteTimeout { get { return -1; } }
        }

        [Fact]
        public void RtuFrameCarriesSlaveIdPduAndCrc()
        {
            var frame = new ModbusRtuFrame(new ReadHoldingRegistersRequest(1, 1000, 0, 10)).NetworkFrame;

            Assert.Equal(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A, 0xC5, 0xCD }, frame);
            Assert.True(ModbusRtuFrame.IsCrcCorrect(frame, 0, frame.Length));
            frame[3] ^= 1;
            Assert.False(ModbusRtuFrame.IsCrcCorrect(frame, 0, frame.Length));
        }

        [Fact]
        public void HoldingRegistersReplyIsParsed()
        {
            var response = new ReadHoldingRegistersRequest(1, 1000, 0, 2)
                .Parse(new ReceivedStream(0x03, 0x04, 0x00, 0x01, 0x12, 0x34));

            Assert.Equal(CallStateEnum.Finished, response.CallState);
            Assert.Equal(new ushort[] { 1, 0x1234 }, ((IModbusResponseWithData<ushort[]>)response).Result);
        }

        [Fact]
        public void Step7WriteRequestCarriesItsData()
        {
            var requests = XDocument.Parse(RequestXml.WriteXml("ref", "1", "2", "0A0B")).Root.Elements().ToList();

            var write = Assert.Single(requests);
            Assert.Equal("WriteRequest", write.Name.LocalName);
            Assert.Equal("0A0B", write.Elements().Single(x => x.Name.LocalName == "CommunicationData").Attribute("byteArray").Value);
        }

        /// <summary>FDT communication server that answers each transaction 600 ms after it is sent: a write with success, a read with 0A0B.</summary>
        private class SlowFdtServer : Interop.Fdt100.IFdtCommunication
        {
            private Interop.Fdt100.IFdtCommunicationEvents m_Callback;

            public bool ConnectRequest(Interop.Fdt100.IFdtCommunicationEvents callback, string invokeId, string protocolId, string deviceParameter)
            {
                m_Callback = callback;
                callback.OnConnectResponse(invokeId, "<ConnectResponse errorCode=\"00\" communicationReference=\"ref\" />");
                return true;
            }

            public bool DisconnectRequest(string invokeId, string xmlData)
            {
                m_Callback.OnDisconnectResponse(invokeId, "<DisconnectResponse errorCode=\"00\" />");
                return true;
            }

            public bool TransactionRequest(string invokeId, string xmlData)
            {
                string reply = xmlData.Contains("WriteRequest") ? "<WriteResponse errorCode=\"00\" />" : "<ReadResponse errorCode=\"00\"><CommunicationData byteArray=\"0A0B\" /></ReadResponse>";
                new Thread(() => { Thread.Sleep(600); m_Callback.OnTransactionResponse(invokeId, reply); }).Start();
                return true;
            }
        }

        /// <summary>
        /// A PROFIBUS write-read through the Step 7 dispatcher (timeout 1 s) whose write and read are each answered in 600 ms, 400 ms
        /// apart: it takes longer than one timeout in all, and the caller still gets its read data.
        /// </summary>
        [Fact]
        public void Step7WriteReadLongerThanTheTimeoutEndsWithItsData()
        {
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // no communication server is registered here: the server is put in as its ProgID would create it, and the worker started
            var dispatcher = (Step7RequestDispatcher)System.Activator.CreateInstance(typeof(Step7RequestDispatcher), flags, null, new object[] { "dev", "No.Such.Server", 1000 }, null);
            typeof(Step7RequestDispatcher).GetField("m_FdtCommunication", flags).SetValue(dispatcher, new SlowFdtServer());
            var worker = new Thread((ThreadStart)System.Delegate.CreateDelegate(typeof(ThreadStart), dispatcher, typeof(Step7RequestDispatcher).GetMethod("ProcessRequest", flags))) { IsBackground = true };
            typeof(Step7RequestDispatcher).GetField("m_WorkerThread", flags).SetValue(dispatcher, worker);
            worker.Start();
            try
            {
                Assert.Equal("ref", dispatcher.Open());
                var request = new Siemens.Automation.PMC.Protocols.Profibus.ProfibusFlexibleAccessRequest("ref", "2", "1", "1", "5", "0102");

                dispatcher.BeginRequest(request);
                dispatcher.EndRequest(request);

                Assert.True(request.Success, request.LastError.ErrorType.ToString());
                Assert.Equal("0A0B", request.ResponseData);
            }
            finally
            {
                dispatcher.Dispose();
                worker.Join(3000);
            }
        }

        [Fact]
        public void ExceptionReplyEndsAsModbusException()
        {
            var response = new ReadHoldingRegistersRequest(1, 1000, 0, 2).Parse(new ReceivedStream(0x83, 0x02));

            Assert.Equal(CallStateEnum.ModbusException, response.CallState);
            Assert.Equal(ModbusExceptionEnum.IllegalDataAddress, response.ExceptionCode);
        }

        [Fact]
        public void ExceptionStatusExceptionReplyCarriesItsCode()
        {
            var response = new ReadExceptionStatusRequest(1, 1000).Parse(new ReceivedStream(0x87, 0x01));

            Assert.Equal(CallStateEnum.ModbusException, response.CallState);
            Assert.Equal(ModbusExceptionEnum.IllegalFunction, response.ExceptionCode);
        }

        [Fact]
        public void OddByteCountIsWrittenAsPaddedRegisters()
        {
            var frame = new WriteMultipleRegistersRequest(1, 1000, 0, new byte[] { 1, 2, 3 }).PduFrame;

            Assert.Equal(new byte[] { 0x10, 0x00, 0x00, 0x00, 0x02, 0x04, 1, 2, 3, 0 }, frame);
        }

        [Fact]
        public void SerialRequestQueuedBehindOthersEndsWithItsReply()
        {
            int timeout = KernelSettings.Default.TimeoutForModbusRtu;
            KernelSettings.Default.TimeoutForModbusRtu = 1000;
            var dispatcher = new ModbusSerialTransportDispatcher(new SlowSlaveStream());
            try
            {
                var transport = new ModbusSerialTransport(dispatcher);
                // the third request is sent about 1.3 s after it was queued and answered 0.6 s later
                var requests = new ushort[] { 1, 2, 3 }.Select(a => transport.BeginRequest(new ReadHoldingRegistersRequest(1, 5000, a, 1), null)).ToList();

                var response = transport.EndRequest(requests[2]);
                Assert.Equal(CallStateEnum.Finished, response.CallState);
                Assert.Equal(new ushort[] { 3 }, ((IModbusResponseWithData<ushort[]>)response).Result);
            }
            finally
            {
                dispatcher.Dispose();
                KernelSettings.Default.TimeoutForModbusRtu = timeout;
            }
        }

        [Fact]
        public void DataLogReadThatNeverAnswersEndsWithItsCallState()
        {
            // every attempt for the first OID times out (five attempts, 2 s apart)
            var response = new ModbusHelper(null, null).ReadDataLog(1, 3, null, (oid, progress) => new ModbusResponse(CallStateEnum.Timeout, null));

            Assert.Equal(CallStateEnum.Timeout, response.CallState);
            Assert.Empty(response.Result);
        }
    }
}
