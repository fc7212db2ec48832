/*
 * Holds one static calculator repository, created on first read as
 * ComputedChannelCalculatorRepositoryImpl unless a caller assigns another one first.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    public static class ComputedChannelCalculatorRepository
    {
        private static IComputedChannelCalculatorRepository m_Repository;

        public static IComputedChannelCalculatorRepository Repository
        {
            get
            {
                if (m_Repository == null)
                    m_Repository = new ComputedChannelCalculatorRepositoryImpl();

                return m_Repository;
            }
            // Assigning null makes the next read create a fresh default repository.
            set
            {
                m_Repository = value;
            }
        }
    }
}
