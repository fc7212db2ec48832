#region Using Directives



#endregion

namespace Siemens.Automation.PMC.Base.Datatypes.Enums {
    /// <summary>
    /// Specifies whether the acquisition for a MeasuringPoint happens in 
    /// low or high priority.</summary>
    public enum AcquisitionPriorityEnum { low, high, periodic };
}
