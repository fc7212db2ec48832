namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common
{
    using System.Collections.Generic;
    using System.Linq;

    using Siemens.Automation.PMC.Business;

    /// <summary>
    /// Answers questions about which device families are among the type ids found by one serial
    /// search.
    /// </summary>
    internal class SerialDeviceCategorizer
    {
        /// <summary>
        ///     list of all devices found during the current serial device search
        /// </summary>
        private readonly IEnumerable<TypeId> m_TypeIds;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SerialDeviceCategorizer" /> class.
        /// </summary>
        public SerialDeviceCategorizer(IEnumerable<TypeId> typeIds)
        {
            // A null list counts as empty, so every query then returns false instead of throwing.
            m_TypeIds = typeIds ?? new TypeId[0];
        }

        /// <summary>
        ///     Contains any supported ASCII slave device. <br />
        ///     - PAC1500 <br />
        ///     - ATC5300
        /// </summary>
        internal bool HasAsciiSlaveCapable()
        {
            // Besides the two listed types, any type for which IsATC6x00ATL is true also counts.
            return m_TypeIds.Any(x => x == TypeId.ATC5300 || x == TypeId.PAC1500 || x.IsATC6x00ATL());
        }

        /// <summary>
        ///     Contains any supported old breaker type. <br />
        ///     <list type="bullet">
        ///         <item>Sentron3VL</item>
        ///         <item>Sentron3WL</item>
        ///         <item>Sentron3WT</item>
        ///     </list>
        /// </summary>
        internal bool HasOldBreaker()
        {
            return m_TypeIds.Any(x => x == TypeId.Sentron3VL || x == TypeId.Sentron3WL || x == TypeId.Sentron3WT);
        }

        /// <summary>
        ///     Any supported new PAC like device <br />
        ///     <list type="bullet">
        ///         <item>PAC1600</item>
        ///         <item>PAC2200</item>
        ///         <item>PAC1020</item>
        ///         <item>PAC3100</item>
        ///         <item>PAC3120</item>
        ///         <item>PAC3200</item>
        ///         <item>PAC3220</item>
        ///         <item>PAC4200</item>
        ///         <item>TD500</item>
        ///         <item>TD400</item>
        ///         <item>Sentron3VA</item>
        ///     </list>
        /// </summary>
        internal bool HasPacProtocolLike()
        {
            // This list also includes COM100, COM800 and DSP800, which the summary above does not
            // mention.
            return m_TypeIds.Any(
                x =>
                    x == TypeId.PAC1600 || x == TypeId.PAC2200 || x == TypeId.PAC1020 || x == TypeId.PAC3100 || x == TypeId.PAC3120
                    || x == TypeId.PAC3200 || x == TypeId.PAC4200 || x == TypeId.PAC3220 || x == TypeId.COM100 || x == TypeId.COM800
                    || x == TypeId.DSP800 || x == TypeId.TD500 || x == TypeId.TD400 || x == TypeId.Sentron3VA);
        }

        /// <summary>
        ///     Detects if a Sentron3VA/3WL 1.0 device has been found.
        /// </summary>
        internal bool Has3WL10()
        {
            return m_TypeIds.Any(x => x == TypeId.Sentron3VA27 || x == TypeId.Sentron3WL10);
        }

        /// <summary>
        ///     Checks if a device with the requested type id exists in the given type ids.
        /// </summary>
        /// <param name="requestedTypeId">Type id of the device that should be checked</param>
        /// <returns>True if the device with the given type id exists</returns>
        internal bool HasDevice(TypeId requestedTypeId)
        {
            return m_TypeIds.Any(x => x == requestedTypeId);
        }
    }
}
