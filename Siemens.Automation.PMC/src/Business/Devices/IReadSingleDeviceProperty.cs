/*
 * Pairs one device property to read with a result that holds its raw ushort content.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal interface IReadSingleDeviceProperty
    {
        IDeviceProperty DeviceProperty { get; set; }
        IResult Result { get; }
    }

    internal interface IResult
    {
        ushort[] Content { get; set; }
    }
}
