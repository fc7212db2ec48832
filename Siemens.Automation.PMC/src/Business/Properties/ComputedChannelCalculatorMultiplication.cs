/*
 * Multiplies the Value of the two channel event arguments to compute the derived channel value.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    public class ComputedChannelCalculatorMultiplication : IComputedChannelCalculator
    {
        public double CalculateValue(Devices.ChannelValueEventArgs operandAEventArgs, Devices.ChannelValueEventArgs operandBEventArgs)
        {
            return operandAEventArgs.Value * operandBEventArgs.Value;
        }
    }
}
