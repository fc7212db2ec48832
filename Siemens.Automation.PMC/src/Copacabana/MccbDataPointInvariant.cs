/*
 * Holds the data point fields that stay the same across breaker variants, such as texts, source,
 * register location, data type and the AccessViaTd and AccessViaCom route arrays.
 */
using System.Diagnostics;

namespace Siemens.Automation.PMC.Copacabana
{
    [DebuggerDisplay("Mnemonic = {Mnemonic}")]
    public class MccbDataPointInvariant
    {
        public string Mnemonic { get; set; }
        public BoilerPlate Text { get; set; }
        public BoilerPlate Abbreviation { get; set; }
        public BoilerPlate Description { get; set; }
        public DataPointTypes DataPointType { get; set; }
        public string SourceId { get; set; }
        public ushort ModbusAddress { get; set; }
        public ushort RegisterCount { get; set; }
        public string Unit { get; set; }
        public TypeEnum DataType { get; set; }
        public DataSources DataSource { get; set; }
        public AccessRoute[] AccessViaTd { get; set; }
        public AccessRoute[] AccessViaCom { get; set; }
        public string LimitMonitoring { get; set; }
        public string Versions { get; set; }

        /// <summary>
        /// Unlike MccbBreakerVariant, this constructor leaves AccessViaTd and AccessViaCom null, so
        /// readers must check them before they iterate.
        /// </summary>
        public MccbDataPointInvariant()
        {
        }
    }
}
