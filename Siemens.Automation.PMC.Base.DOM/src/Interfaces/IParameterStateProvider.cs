using System;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    /// <summary>
    /// Every provider of parameters has to set it's parameter state.
    /// Default is OffLine. Using this information it can be determined if it makes sense to get or
    /// set values.
    /// </summary>
    public interface IParameterStateProvider
    {
        /// <summary>
        /// Callers check this state before getting or setting values.
        /// </summary>
        ParameterState State { get; set; }
        /// <summary>
        /// In order to check the provided value(s) it must be 
        /// possible to get the type of range. This is used by the
        /// compiler.
        /// </summary>
        RangeType RangeType { get; set; }
        /// <summary>
        /// The ranges depend on their RangeType.
        /// </summary>
        object[] Range { get; }
        /// <summary>
        /// If a Range is provided a range type must be also given.
        /// </summary>
        void SetRange(params object[] borders);
        /// <summary>
        /// Clears the range; after this no range applies until SetRange is called again.
        /// </summary>
        void ClearRange();
        /// <summary>
        /// Returns if the provided ranges are valid (min &lt;= max etc).
        /// </summary>
        bool IsRangeValid();
        /// <summary>
        /// Returns if all provided data are corresponding.
        /// Lazy checking. Checks whether the value(s) assigned to a
        /// ParameterStateProvider are of the ParameterFormatType 
        /// defined in the same object.
        /// Will only fail if it knows that something is wrong. If it
        /// believes that everything is okay it will not check it anymore.
        /// If the type cannot be determined it will return false.
        /// </summary>
        bool IsTypeValid();
        /// <summary>
        /// Like IsTypeValid but never makes assumptions. If the type
        /// cannot be checked it will return false.
        /// In order to get the correct results of the lazy checking
        /// it might be necessary to change the values of members or
        /// call (once or twice) IsTypeValid.
        /// </summary>
        bool IsTypeValid(bool strict);
    }
}
