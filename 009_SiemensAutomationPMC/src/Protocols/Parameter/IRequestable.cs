using System;
using System.ComponentModel;

namespace Siemens.Automation.PMC.Protocols.Parameter
{
    public interface IRequestable
    {
        object Tag { get; set; }

        IRequestInfoProvider RequestInfoProvider { get; }

        TypeConverter ValueConverter { get; }

        object Value { get; set; }

        ushort[] TransportValue { get; set; }

        Type ValueType { get; }
    }
}
