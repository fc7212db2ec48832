using System;
using System.Linq;
using System.Net;
using log4net;
using PcapDotNet.Core;
using PcapDotNet.Core.Extensions;
using PcapDotNet.Packets;
using PcapDotNet.Packets.Ethernet;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Network;

namespace Siemens.Automation.PMC.Protocols.Dcp {
    
    public class DcpResolver : IResolver {
        
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly LivePacketDevice m_SelectedDevice;

        public DcpResolver(string id) {
            var selectedDevice = PcapDotNetImpl.Instance.GetInterfaces().FirstOrDefault(x => x.GetNetworkInterface().Id == id) ??
                                 PcapDotNetImpl.Instance.GetInterfaces().FirstOrDefault();
            m_SelectedDevice = selectedDevice.Get() as LivePacketDevice; // Only to do for live devices - don't like this cast in application code
        }

        string IResolver.ResolveByName(string name) {
            if (m_SelectedDevice != null) {
                try {
                    using (var communicator = m_SelectedDevice.Open(1500, PacketDeviceOpenAttributes.Promiscuous, 1000)) {
                        var ethernetLayer = new EthernetLayer() { Source = m_SelectedDevice.GetMacAddress() };
                        // Muss immer die eigene MAC sein, weil sonst addressiert da was anderes
                        var dcpLayer = new DcpLayer();
                        dcpLayer.AddBlockNameOfStation(name);
                        var builder = new PacketBuilder(ethernetLayer, dcpLayer);
                        var packet = builder.Build(DateTime.Now);
                        communicator.SendPacket(packet);

                        communicator.SetFilter("ether dst {0}".FormatString(ethernetLayer.Source.ToString()));
                        while (true) {
                            Packet answerPacket;
                            var result = communicator.ReceivePacket(out answerPacket);
                            if (result == PacketCommunicatorReceiveResult.Ok) {
                                // Ergebnis vorhanden
                                var layers = DcpLayer.FromPacketBuffer(answerPacket.Buffer);
                                var ipInfo = layers.Block.OfType<DcpLayerBlockDeviceIPIP>().FirstOrDefault(); // OfType versteckt gleich ein Cast in Liste
                                if (ipInfo != null) {
                                    return ipInfo.IpAddress.ToString();
                                }
                            }
                            break;
                        }
                    }
                }
                catch (Exception ex) {
                    s_Logger.ErrorFormat("Could not resolve name \"{0}\" via DCP: {1}", name, ex);
                }
            }
            return "";
        }

        public IPAddress ResolveToIpAddress(string name) {
            var result = ((IResolver)this).ResolveByName(name);
            if (result.IsNotNullOrEmpty()) {
                IPAddress address;
                IPAddress.TryParse(result, out address);
                return address;
            }
            return IPAddress.None;
        }
    }
}
