/*
 * Divides operand A's Value by operand B's; as doubles, a zero divisor gives infinity or NaN
 * rather than an exception.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    public class ComputedChannelCalculatorDivision : IComputedChannelCalculator
    {
        public double CalculateValue(Devices.ChannelValueEventArgs operandAEventArgs, Devices.ChannelValueEventArgs operandBEventArgs)
        {
            return operandAEventArgs.Value / operandBEventArgs.Value;
        }
    }
}
