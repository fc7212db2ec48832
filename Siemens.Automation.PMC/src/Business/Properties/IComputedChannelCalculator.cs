/*
 * Combines the event arguments of two channel values into one double result.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    using Siemens.Automation.PMC.Business.Devices;

    public interface IComputedChannelCalculator
    {
        double CalculateValue(ChannelValueEventArgs operandAEventArgs, ChannelValueEventArgs operandBEventArgs);
    }
}
