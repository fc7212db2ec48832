using System;

namespace Siemens.Automation.PMC.Base.DomRepository
{
#pragma warning disable 1591
    /// <summary>
    /// This Enum is describing the Dom data object types, which are serialized as integer index.
    /// </summary>
    [Serializable()]
    public enum DataObjectType
    {
        None = 0,
        _Root = 1,
        PLC,
        MD,
        MP,
        Switch,
        Unknown,
    } ;

#pragma warning restore 1591

}
