/*
 * Caches one calculator per ComputedValueOperator, filled either by AddCalculator or on demand by
 * GetOrAddCalculator through the factory, which defaults lazily to
 * ComputedChannelCalculatorFactory.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Properties
{
    public class ComputedChannelCalculatorRepositoryImpl : IComputedChannelCalculatorRepository
    {
        private readonly Dictionary<ComputedValueOperator, IComputedChannelCalculator> m_Calculators = new Dictionary<ComputedValueOperator, IComputedChannelCalculator>();
        private IComputedChannelCalculatorFactory m_CalculatorFactory;

        public IComputedChannelCalculatorFactory CalculatorFactory
        {
            get
            {
                if (m_CalculatorFactory == null)
                    m_CalculatorFactory = new ComputedChannelCalculatorFactory();

                return m_CalculatorFactory;
            }
            set
            {
                m_CalculatorFactory = value;
            }
        }

        public IComputedChannelCalculator GetCalculator(ComputedValueOperator computedValueOperator)
        {
            // Returns null when nothing is cached for the operator, because TryGetValue leaves the
            // out value at its default.
            m_Calculators.TryGetValue(computedValueOperator, out var result);
            return result;
        }

        public IComputedChannelCalculator GetOrAddCalculator(ComputedValueOperator computedValueOperator)
        {
            if (!m_Calculators.TryGetValue(computedValueOperator, out var result))
            {
                // Whatever the factory returns, null included, is cached, so later calls reuse it
                // without asking the factory again.
                result = CalculatorFactory.Create(computedValueOperator);
                m_Calculators.Add(computedValueOperator, result);
            }
            return result;
        }

        public void AddCalculator(ComputedValueOperator computedValueOperator, IComputedChannelCalculator calculator)
        {
            // The indexer replaces an existing entry, so a duplicate operator does not throw.
            m_Calculators[computedValueOperator] = calculator;
        }
    }
}
