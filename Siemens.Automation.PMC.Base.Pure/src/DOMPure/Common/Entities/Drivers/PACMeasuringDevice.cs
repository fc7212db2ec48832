/*
 * Defines a measuring device type that adds no state of its own to MeasuringDevice: its
 * constructors forward to the base constructors, cloning goes through the copy constructor, and
 * updating in place from another element is refused with NotSupportedException.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using log4net;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Drivers
{
    [System.Runtime.Serialization.DataContractAttribute(Name = "PACMeasuringDevice")]
    public class PACMeasuringDevice : MeasuringDevice
    {
        // Parameterconstructor for creating a new empty device
        public PACMeasuringDevice(string deviceName, string deviceDescription, DriverInfo driverInfo)
            : base(deviceName, deviceDescription, driverInfo)
        {
        }

        public PACMeasuringDevice(string deviceName, string deviceDescription, DriverInfo driverInfo, string deviceConfiguration)
            : base(deviceName, deviceDescription, driverInfo, deviceConfiguration)
        {}

        // Copyconstructor for copying another device
        public PACMeasuringDevice(MeasuringDevice from) : base(from) { }

        /// <summary>
        /// Returns a new PACMeasuringDevice built by the copy constructor, so the clone has this
        /// runtime type and not the base type.
        /// </summary>
        public override ConfigurableElement PMCClone()
        {
            return new PACMeasuringDevice(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }
    }
}
