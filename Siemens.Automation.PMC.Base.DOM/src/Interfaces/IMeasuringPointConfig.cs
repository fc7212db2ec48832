/*
 * Declares the configuration contract for a measuring point, on top of IProjectElement. Only
 * Configuration, HysteresisType and HysteresisValue have setters; every other property is
 * get-only. ConfigurationPropertyChanged takes an old and a new value as plain objects, and
 * GetBusinessObject returns a BusinessObject. RawMessages exposes read-only IRawMessageConfig
 * entries keyed by int, the same type and name as the RawMessages member of
 * IMessageConfigProvider, which is the type MessageProvider returns.
 */
using System;
using System.ComponentModel;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Datatypes.Common;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    /// <summary>
    /// Interface for path "MeasutingPoint", describes all input measuring points that are measured in a machine.
    /// </summary>
    public interface IMeasuringPointConfig : IProjectElement
    { 
        bool Active { get; }
        bool Archived { get; }
        bool UseRingBuffer { get; }
        string Configuration { get; set; }
        string Description { get; }
        DriverInfo OwnerInfo { get; }
        /// <summary>
        /// Consumer and provider ids are two separate ints, and
        /// IMeasuringPointConfigProvider.RemoveMeasuringPoint takes the provider one.
        /// </summary>
        int IDFromConsumer { get; }
        int IDFromProvider { get; }
        IMessageConfigProvider MessageProvider { get; }
        LimitSet LimitSet { get; }
        double ScaleMinValue { get; }
        double ScaleMaxValue { get; }
        HysteresisTypeEnum HysteresisType { get; set; }
        double HysteresisValue { get; set; }
        AcquisitionPriorityEnum AcquisitionPriority { get; }
        double SubstituteValueFixed { get; }
        SubstituteValueTypeEnum SubstituteValueType { get; }
        Device Device { get; }
        Unit Unit { get; }
        Medium Medium { get; }
        LimitCheckAgainst ValueType { get; }
        bool IsCounter { get; }
        void ConfigurationPropertyChanged(object propertyOldValue, object propertyNewValue);        
        BusinessObject GetBusinessObject();
        ReadOnlyDictionary<int, IRawMessageConfig> RawMessages { get; }
    }
}
