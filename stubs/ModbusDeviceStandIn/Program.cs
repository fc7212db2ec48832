// Stands in for a meter answering Modbus TCP or SEAbus TCP (the device that 016's and 009's Modbus stacks and the drivers talk to).
using System;
using System.IO;
using System.Threading;

namespace ModbusDeviceStandIn
{
    internal static class Program
    {
        /// <summary>
        /// ModbusDeviceStandIn.exe map.txt [port]: answers Modbus TCP (SEAbus IP frames when the map says "seabus 1") on
        /// 127.0.0.1:port (502 when not given) from the register map (and the IP-less query on UDP 17008 when the map has an "ipless" line) until the process is ended.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: ModbusDeviceStandIn map.txt [port]");
                return 1;
            }
            using (var device = new ModbusDevice(args.Length > 1 ? int.Parse(args[1]) : 502))
            {
                using (var map = File.OpenText(args[0]))
                {
                    device.Load(map);
                }
                device.Start();
                Console.WriteLine("Modbus device stand-in listening on 127.0.0.1:" + device.Port);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
