namespace Siemens.Automation.PMC.SetupWixBootstrapperApplication
{
    using System;
    using System.Threading;

    /// <summary>
    /// Matches a version that is newer than the version of this setup in its first fields (a
    /// downgrade). The result is read once matching has stopped, waiting at most the given time.
    /// </summary>
    internal class VersionMatcher : IVersionMatcher
    {
        #region Fields
        private readonly Version m_Version;
        private readonly int m_FieldCount;
        private readonly int m_Timeout;
        private readonly int m_PollInterval;
        private volatile bool m_IsMatchFound;
        private volatile bool m_IsStopped;
        #endregion

        #region Constructors and Destructors
        internal VersionMatcher(Version version, int fieldCount, int timeout, int pollInterval)
        {
            m_Version = version;
            m_FieldCount = fieldCount;
            m_Timeout = timeout;
            m_PollInterval = pollInterval;
        }
        #endregion

        #region Properties
        public bool IsMatchFound
        {
            get
            {
                for (int waited = 0; !m_IsStopped && waited < m_Timeout; waited += m_PollInterval)
                {
                    Thread.Sleep(m_PollInterval);
                }

                return m_IsMatchFound;
            }
        }
        #endregion

        #region Methods
        public bool Match(Version version)
        {
            if (m_IsStopped || version == null)
            {
                return false;
            }

            for (int i = 0; i < m_FieldCount; i++)
            {
                int compare = Field(version, i).CompareTo(Field(m_Version, i));
                if (compare != 0)
                {
                    m_IsMatchFound |= compare > 0;
                    return compare > 0;
                }
            }

            return false;
        }

        public void StopMatching()
        {
            m_IsStopped = true;
        }

        private static int Field(Version version, int index)
        {
            return Math.Max(0, new[] { version.Major, version.Minor, version.Build, version.Revision }[index]);
        }
        #endregion
    }
}
