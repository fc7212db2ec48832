/*
 * Exposes the DeviceAction currently held by the implementer of a packaged action.
 */
using Siemens.Automation.PMC.Business.Devices;
using System;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    internal interface IPackagedDeviceAction
    {
        DeviceAction CurrentDeviceAction { get; }
    }
}
