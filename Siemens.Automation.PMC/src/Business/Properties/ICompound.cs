/*
 * Device property that is addressed through a selector address and id; ICompoundElement.Compound
 * points back to it.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    using Siemens.Automation.PMC.Protocols;

    public interface ICompound : IDeviceProperty
    {
        MeasurementFormatType MeasurementFormatType { get; }

        ushort SelectorAddress { get; }

        ushort SelectorId { get; }
    }
}
