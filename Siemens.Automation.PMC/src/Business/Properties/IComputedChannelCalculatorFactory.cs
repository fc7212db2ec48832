/*
 * Creates a calculator for a given operator.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    public interface IComputedChannelCalculatorFactory
    {
        IComputedChannelCalculator Create(ComputedValueOperator computedValueOperator);
    }
}
