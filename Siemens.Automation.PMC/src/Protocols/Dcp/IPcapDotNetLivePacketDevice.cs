namespace Siemens.Automation.PMC.Protocols.Dcp
{
    public interface IPcapDotNetLivePacketDevice
    {
        /// <summary>
        /// The wrapped capture device.
        /// </summary>
        object Get();

        IPcapDotNetNetworkInterface GetNetworkInterface();
    }
}
