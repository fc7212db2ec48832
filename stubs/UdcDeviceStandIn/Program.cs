// Stands in for the UDC device's web API (HAL/JSON under /api/v1/items) that 035 UdcClient talks to.
using System;
using System.IO;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace UdcDeviceStandIn
{
    internal static class Program
    {
        /// <summary>
        /// UdcDeviceStandIn.exe data.json [port]: serves the items, parameters, messages and jobs of
        /// data.json on http://127.0.0.1:port/ (port 80 when not given) until the process is ended.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: UdcDeviceStandIn data.json [port]");
                return 1;
            }
            int port = args.Length > 1 ? int.Parse(args[1]) : 80;
            using (var device = new UdcDevice(JObject.Parse(File.ReadAllText(args[0])), port))
            {
                device.Start();
                Console.WriteLine("UDC device stand-in listening on " + device.BaseAddress);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
