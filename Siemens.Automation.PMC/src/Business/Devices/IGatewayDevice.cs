using System;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Represents the interface describing a gateway device.
    /// </summary>
    public interface IGatewayDevice
    {
        /// <summary>
        /// Settles a new gateway connection to this gateway.
        /// </summary>
        /// <param name="slaveHandle">handle to the slave device</param>
        /// <param name="isForce">indicates if force tag set</param>
        void AddSlave(IProjectItemHandle slaveHandle, bool isForce = false);

        /// <summary>
        /// indicates if the gateway obove is valid for the slave type
        /// </summary>
        bool IsValidGatewayFor(TypeId typeId);

        /// <summary>
        /// indicates if Gateway is configured as a Gateway
        /// </summary>
        /// <returns>true when configured as Gateway</returns>
        bool IsConfiguredAsGateway();

        /// <summary>
        /// indicates if Gateway can be configured as a Gateway
        /// </summary>
        /// <returns>true if can be configured</returns>
        bool CanBeConfiguredAsGateway(out Func<string> errorMsgGenerator);

        /// <summary>
        /// indicates if this device can be configured as a slave
        /// </summary>
        /// <param name="gatewayType">TypeId of the gateway</param>
        /// <returns>true if possible</returns>
        bool CanBeConfiguredAsSlave(out Func<string> errorMsgGenerator, TypeId gatewayType);
    }
}
