namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Modbus slave ids with a meaning of their own.
    /// </summary>
    public static class SlaveId
    {
        /// <summary>
        /// The undefined unit id 255: a device in update mode answers on it, whatever address it
        /// was given.
        /// </summary>
        public const byte Undef = 255;
    }
}
