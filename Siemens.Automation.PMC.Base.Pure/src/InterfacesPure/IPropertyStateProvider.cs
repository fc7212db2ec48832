/*
 * Holds a Property's state and its allowed range, which SetRange sets as border values and
 * ClearRange clears, with checks of range validity and of type validity, optionally strict.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Properties;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    public interface IPropertyStateProvider : ICloneable
    {
        ParameterState State { get; set; }

        Property Parameter { get; set; }

        RangeType RangeType { get; set; }

        object[] Range{ get; }

        void SetRange(params object[] borders);

        void ClearRange();

        bool IsRangeValid();

        bool IsTypeValid();

        bool IsTypeValid(bool strict);
    }
}
