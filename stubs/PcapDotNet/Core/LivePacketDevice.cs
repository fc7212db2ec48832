// Stands in for PcapDotNet.Core's LivePacketDevice: one capture device per network interface of this machine.
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;

namespace PcapDotNet.Core
{
    public sealed class LivePacketDevice
    {
        private const string NamePrefix = @"rpcap://\Device\NPF_";

        private LivePacketDevice(string name)
        {
            Name = name;
        }

        public static ReadOnlyCollection<LivePacketDevice> AllLocalMachine
        {
            get
            {
                return NetworkInterface.GetAllNetworkInterfaces().Select(x => new LivePacketDevice(NamePrefix + x.Id)).ToList().AsReadOnly();
            }
        }

        public string Name { get; private set; }

        public PacketCommunicator Open(int snapshotLength, PacketDeviceOpenAttributes attributes, int readTimeout)
        {
            return new PacketCommunicator(readTimeout);
        }

        internal string InterfaceId
        {
            get { return Name.Substring(NamePrefix.Length); }
        }
    }

    [System.Flags]
    public enum PacketDeviceOpenAttributes
    {
        Promiscuous = 1
    }
}
