using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface IRawMeasuringPointConfig
    {
        /// <summary>
        /// Id in general assigned by the encapsulating entity.
        /// </summary>
        int IDFromProvider { get; }
        /// <summary>
        /// Returns the name of the messages.
        /// Displayed in measuring point list in MES3000 configuration user interface, e.g. in assignment to switching or measurement devices.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Returns the description of the message.
        /// Not displayed in measuring point list in MES3000 configuration user interface, just a comment.
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Read-only here, unlike IMeasuringPointConfig, which has a setter for Configuration.
        /// </summary>
        string Configuration { get; }
        /// <summary>
        /// The unit and its prefix together give the full unit, for example a kilo prefix on a watt
        /// unit.
        /// </summary>
        StandardUnitEnum StandardUnit { get; }
        QuantityPrefixEnum StandardUnitPrefix { get; }
    }
}
