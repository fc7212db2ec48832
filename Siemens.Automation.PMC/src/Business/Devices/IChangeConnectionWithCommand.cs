using System;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Implemented by devices which can change the ip address through a command.
    /// </summary>
    internal interface IChangeConnectionWithCommand : IConnectionProperties
    {
        /// <summary>
        /// Gets the address of the command which activates the changed ip address on the device.
        /// </summary>
        IAddress ActiavteChangedIpCommandAddress { get; }

        /// <summary>
        /// Gets the data (trigger) for the command to activate the changed ip address on the device.
        /// </summary>
        ActionCommand ActivateChangedIpCommandData { get; }
    }

    /// <summary>
    /// Properties which shares the connection part between all communication interfaces.
    /// </summary>
    internal interface IConnectionProperties
    {
        /// <summary>
        /// Gets or sets the connection properties.
        /// </summary>
        Func<PropertyGridProperties> ConnectionProperties { get; set; }
    }
}
