// Stands in for the web interface of a BCM (PAC1200 branch circuit monitor) that 009's HttpRequestDispatcher talks to.
using System;
using System.IO;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace BcmDeviceStandIn
{
    internal static class Program
    {
        /// <summary>
        /// BcmDeviceStandIn.exe data.json [address]: serves the contexts of data.json on http://address:80/
        /// (127.0.0.1 when not given; the program asks a BCM on port 80) until the process is ended.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: BcmDeviceStandIn data.json [address]");
                return 1;
            }
            using (var device = new BcmDevice(JObject.Parse(File.ReadAllText(args[0])), args.Length > 1 ? args[1] : "127.0.0.1"))
            {
                device.Start();
                Console.WriteLine("BCM device stand-in listening on " + device.BaseAddress);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
