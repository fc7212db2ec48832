namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// One calculator per operator; an unknown operator gives null.
    /// </summary>
    public class ComputedChannelCalculatorFactory : IComputedChannelCalculatorFactory
    {
        public IComputedChannelCalculator Create(ComputedValueOperator computedValueOperator)
        {
            switch (computedValueOperator)
            {
                case ComputedValueOperator.Addition:
                    return new ComputedChannelCalculatorAddition();
                case ComputedValueOperator.Subtraction:
                    return new ComputedChannelCalculatorSubtraction();
                case ComputedValueOperator.Multiplication:
                    return new ComputedChannelCalculatorMultiplication();
                case ComputedValueOperator.Division:
                    return new ComputedChannelCalculatorDivision();
                default:
                    return null;
            }
        }
    }
}
