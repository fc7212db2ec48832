namespace Siemens.Automation.PMC.Business.Devices.ATC6300
{
    /// <summary>
    /// Available options for closing and opening breaker and for the test breaker.
    /// </summary>
    public enum OpenClose
    {
        /// <summary>
        /// closes the line breaker from line 1.
        /// </summary>
        CloseBreaker1 = 0x100,
        /// <summary>
        /// closes the line breaker from line 2.
        /// </summary>
        CloseBreaker2 = 0x200,
        /// <summary>
        /// opens the line breaker from line 1.
        /// </summary>
        OpenBreaker1 = 0x1,
        /// <summary>
        /// opens the line breaker from line 2.
        /// </summary>
        OpenBreaker2 = 0x2,
        /// <summary>
        /// closes the test breaker.
        /// </summary>
        CloseBreakerTB1 = 0x800,
        /// <summary>
        /// opens the test breaker.
        /// </summary>
        OpenBreakerTB1 = 0x8,
    }
}
