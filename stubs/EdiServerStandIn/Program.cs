// Stands in for the EDI server program that 010's .NET Remoting client (ServerConnector, SessionDataDistributor) connects to.
using System;
using System.IO;
using System.Threading;

namespace EdiServerStandIn
{
    internal static class Program
    {
        /// <summary>
        /// EdiServerStandIn.exe data.txt [port]: serves EDIServer/EDIMain over .NET Remoting TCP on 127.0.0.1:port
        /// (8888 when not given) from the data file until the process is ended.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: EdiServerStandIn data.txt [port]");
                return 1;
            }
            using (var server = new EdiServer(args.Length > 1 ? int.Parse(args[1]) : 8888))
            {
                using (var data = File.OpenText(args[0]))
                {
                    server.Load(data);
                }
                server.Start();
                Console.WriteLine("EDI server stand-in listening on tcp://127.0.0.1:" + server.Port + "/EDIServer/EDIMain");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
