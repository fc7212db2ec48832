using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests._Interfaces
{
    /// <summary>
    /// Interface for the internal TdStatus control.
    /// </summary>
    internal interface ITdStatus
    {
        /// <summary>
        /// Determines whether the ETU is ready.
        /// </summary>
        bool IsEtuReady();

        /// <summary>
        /// Determines whether the TdLog is full.
        /// </summary>
        bool IsTdLogFull();
    }
}
