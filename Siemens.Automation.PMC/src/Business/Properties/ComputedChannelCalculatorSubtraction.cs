/*
 * Subtracts operand B's Value from operand A's, so the order of the two arguments matters.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    public class ComputedChannelCalculatorSubtraction : IComputedChannelCalculator
    {
        public double CalculateValue(Devices.ChannelValueEventArgs operandAEventArgs, Devices.ChannelValueEventArgs operandBEventArgs)
        {
            return operandAEventArgs.Value - operandBEventArgs.Value;
        }
    }
}
