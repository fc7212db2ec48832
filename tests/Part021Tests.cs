using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Util.Collections;
using Siemens.Automation.PMC.Base.Util.ExtensionMethods;
using Siemens.Automation.PMC.Base.Util.TFTP;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part021Tests
    {
        private static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void TftpServerServesBinFileToReadRequest()
        {
            string dir = NewTempDir();
            byte[] image = new byte[1300];
            new Random(1).NextBytes(image);
            File.WriteAllBytes(Path.Combine(dir, "fw.bin"), image);
            using (TFTPServer server = new TFTPServer(dir))
            using (UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                Assert.True(server.IsRunning);
                client.Client.ReceiveTimeout = 5000;
                byte[] rrq = Encoding.ASCII.GetBytes("\0\u0001fw.bin\0octet\0");
                client.Send(rrq, rrq.Length, new IPEndPoint(IPAddress.Loopback, 69));
                MemoryStream received = new MemoryStream();
                byte[] data;
                do
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    data = client.Receive(ref from);
                    Assert.Equal(3, data[1]);
                    received.Write(data, 4, data.Length - 4);
                    byte[] ack = { 0, 4, data[2], data[3] };
                    client.Send(ack, ack.Length, from);
                }
                while (data.Length == 516);
                Assert.Equal(image, received.ToArray());

                // Anything but a .bin file is refused with "file not found".
                rrq = Encoding.ASCII.GetBytes("\0\u0001fw.txt\0octet\0");
                client.Send(rrq, rrq.Length, new IPEndPoint(IPAddress.Loopback, 69));
                IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                data = client.Receive(ref sender);
                Assert.Equal(new byte[] { 0, 5, 0, 1 }, new[] { data[0], data[1], data[2], data[3] });
            }
        }

        [Fact]
        public void FirmwareFileIsCheckedByCrc32AndSize()
        {
            string file = Path.Combine(NewTempDir(), "fw.bin");
            // 250 sectors of zeros ending in the generator polynomial: CRC 0, the valid residue.
            byte[] image = new byte[250 * 4096];
            byte[] tail = { 0, 0, 0, 1, 0x04, 0xC1, 0x1D, 0xB7 };
            Array.Copy(tail, 0, image, image.Length - 8, 8);
            File.WriteAllBytes(file, image);
            Assert.True(PmcCrc32.IsFirmwareFileValid(file));

            image[100] = 1;
            File.WriteAllBytes(file, image);
            Assert.False(PmcCrc32.IsFirmwareFileValid(file));
        }

        [Fact]
        public void SerializerHelpersRoundTripXmlAndBinary()
        {
            List<string> items = new List<string> { "feeder", "meter" };
            string xml = SerializerHelpers.SerializeObjectToXML(items);
            Assert.Equal(items, (List<string>)SerializerHelpers.DeserializeObjectFromXML(typeof(List<string>), xml));

            string file = Path.Combine(NewTempDir(), "items.bin");
            SerializerHelpers.SerializeObjectToBin(items, file);
            Assert.Equal(items, (List<string>)SerializerHelpers.DeserializeObjectFromBin(file));
        }

        [Fact]
        public void QueuesKeepOrderAndBounds()
        {
            RingBuffer<int> ring = new RingBuffer<int>(3);
            for (int i = 1; i <= 5; i++)
                ring.Enqueue(i);
            Assert.Equal(new[] { 3, 4, 5 }, ring.DequeueAll());

            BlockingQueue<string> blocking = new BlockingQueue<string>();
            blocking.Enqueue("a");
            blocking.Enqueue("b");
            Assert.Equal("a", blocking.Dequeue(0));
            Assert.Equal("b", blocking.Dequeue(0));
            Assert.Throws<TimeoutException>(() => blocking.Dequeue(10));

            List<string> done = new List<string>();
            AsyncQueue<string> async = new AsyncQueue<string>(s => { lock (done) done.Add(s); }, "test", ThreadPriority.Normal, 2);
            async.Enqueue("x");
            async.Enqueue("y");
            async.Enqueue("z");
            Assert.Equal(2, async.Count);
            async.Start();
            async.Stop(5000);
            Assert.Equal(new[] { "x", "y" }, done);
        }

        [Fact]
        public void AsyncQueueGoesOnProcessingAfterAForcedStopAndRestart()
        {
            List<string> done = new List<string>();
            AsyncQueue<string> async = new AsyncQueue<string>(s => { if (s == "slow") Thread.Sleep(2000); lock (done) done.Add(s); }, "test", ThreadPriority.Normal, -1);
            async.Start();
            async.Enqueue("slow");
            Thread.Sleep(200);
            // The callback outlasts the wait, so the worker is aborted and its stop marker stays queued.
            async.Stop(50);
            async.Start();
            async.Enqueue("next");
            for (int i = 0; i < 100 && !done.Contains("next"); i++)
                Thread.Sleep(50);
            async.Stop(5000);
            Assert.Equal(new[] { "next" }, done);
        }

        [Fact]
        public void EnumValueNameIsFoundByTypeName()
        {
            Assert.Equal("Monday", EnumHelper.GetValueName("System.DayOfWeek", 1));
        }

        [Fact]
        public void TwoStopBitFormatsGiveTwoStopBits()
        {
            Assert.Equal(2, "8N2".GetStopBitsAsByte());
            Assert.Equal(2, "8E2".GetStopBitsAsByte());
            Assert.Equal(0, "8N1".GetStopBitsAsByte());
        }
    }
}
