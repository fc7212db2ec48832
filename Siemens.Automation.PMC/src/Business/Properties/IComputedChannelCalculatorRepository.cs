/*
 * Holds calculators keyed by operator: GetCalculator looks one up, GetOrAddCalculator looks up or
 * adds, and AddCalculator registers one explicitly.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    public interface IComputedChannelCalculatorRepository
    {
        IComputedChannelCalculator GetCalculator(ComputedValueOperator computedValueOperator);

        IComputedChannelCalculator GetOrAddCalculator(ComputedValueOperator computedValueOperator);

        void AddCalculator(ComputedValueOperator computedValueOperator, IComputedChannelCalculator calculator);
    }
}
