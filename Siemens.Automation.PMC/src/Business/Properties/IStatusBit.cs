/*
 * Optional status bit kept as a compound element; EvaluateStatusBit turns it into a DataTransfer
 * result.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    using Siemens.Automation.PMC.Business.Devices;

    public interface IStatusBit
    {
        bool StatusBitPresent { get; }

        ICompoundElement StatusBit { get; }

        DataTransfer EvaluateStatusBit();
    }
}
