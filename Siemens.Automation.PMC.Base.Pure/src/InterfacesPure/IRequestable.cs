using System;
using System.ComponentModel;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    /// <summary>
    /// Links one communication direction to its request information, its raw UInt16[] transport
    /// value and the converted value; Value and TransportValue are set locally without
    /// communicating.
    /// </summary>
    public interface IRequestable
    {
        /// <summary>
        /// Allow to link additional user defined data object to the communication direction (e.g. a reference to the IMeasuringPoint).
        /// </summary>
        object Tag { get; set; }

        /// <summary>
        /// Supplies the request information for this direction; read-only, so the provider is fixed
        /// by the implementation.
        /// </summary>
        IRequestInfoProvider RequestInfoProvider { get; }

        /// <summary>
        /// get a converter to interpret the UInt16[] value as real (e.g. float, decimal, string) value
        /// </summary>
        System.ComponentModel.TypeConverter ValueConverter { get; }

        /// <summary>
        /// get or set the real value (e.g. float, decimal, string) (no Communication)
        /// </summary>
        object Value { get; set; }
        /// <summary>
        /// get or set the raw values of the communication directions as UInt16[] value (no Communication)
        /// </summary>
        UInt16[] TransportValue { get; set; }

        /// <summary>
        /// get the type of the result of Value get method (type of Variable)
        /// </summary>
        Type ValueType { get; }
    }
}
