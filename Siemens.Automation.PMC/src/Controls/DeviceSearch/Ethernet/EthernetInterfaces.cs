/*
 * Contracts for the Ethernet device search. IIpLessDevice adds a MAC address, the old address and
 * a callback that confirms an address change with its result. IPollingCycle queues requests,
 * checks and cancels them by pathway, closes, and raises events for received data, timeouts,
 * errors and reboot requests. IUdpClientAdapter sends and receives raw bytes for one host address.
 */
using System;
using System.Net;
using Siemens.Automation.PMC.Controls.DeviceSearch.Interfaces;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet
{
    public interface IIpLessDevice : IIpLessDeviceInfo, IDeviceInfo
    {
        byte[] MacAddress { get; }

        void ConfirmNewAddress(IpLessDevice.ChangeAddressData changeAddressData, bool result);

        IpLessDevice.Address OldAddress { get; }
    }

    public interface IPollingCycle
    {
        Clock Clock { get; }
        IPAddress HostIpAddress { get; }

        void EnqueRequest(Request entry);
        bool Pending(RequestPathway requestPathway);
        void Cancel(RequestPathway requestPathway);
        void Close();

        event EventHandler<DataRecievedEventArgs> DataReceived;
        event EventHandler<TimeOutEventArgs> TimeOut;
        event EventHandler<EventArgs> Error;
        event EventHandler<EventArgs> RebootRequestReceived;
    }

    public interface IUdpClientAdapter : IDisposable
    {
        /// <summary>
        /// Besides the received bytes, it reports through the out parameter how many milliseconds
        /// of receive timeout were used.
        /// </summary>
        byte[] ReceiveAndWait(out int consumedReceiveTimeoutMillisecs);
        void Send(byte[] message);
        IPAddress HostIpAddress { get; }
    }

    /// <summary>
    /// The values are distinct bits, so Configure | Discover is 3.
    /// </summary>
    [Flags]
    public enum RequestPathway
    {
        Configure = 1,
        Discover = 2
    }
}
