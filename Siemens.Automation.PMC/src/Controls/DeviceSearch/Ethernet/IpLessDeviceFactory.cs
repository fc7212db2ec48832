/*
 * Builds an IpLessDevice from a received IP-less message. A discover response yields a bare
 * device, and a query response also fills in firmware, bootloader, port and role. Any other
 * message, or null, yields null.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet
{
    using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages;

    public static class IpLessDeviceFactory
    {
        internal static IpLessDevice Create(IIpLessDeviceInfo message)
        {
            if (message is IpLessDiscoverResponse)
            {
                return new IpLessDevice(message);
            }

            if (message is IpLessQueryResponse queryResponse)
            {
                // A port of zero or less is stored as an empty string.
                return new IpLessDevice(message)
                {
                    FirmwareVersion = queryResponse.FirmwareVersion,
                    BootLoaderVersion = queryResponse.BootLoaderVersion,
                    Port = queryResponse.Port > 0 ? queryResponse.Port.ToString() : "",
                    Role = queryResponse.Role
                };
            }

            return null;
        }
    }
}
