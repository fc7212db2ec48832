/*
 * Abstract per-device-family description of trip curve behaviour: reference multiples, minimum
 * trip times, ETU capability flags and lookup of trip curve properties. Create picks the concrete
 * strategy from the project item's runtime type and stores the item as the base device that
 * DeviceName and HasTag read. Subclasses keep their own typed device reference separately.
 */
using System;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Copacabana;

namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    public abstract class TripCurveStrategy
    {
        /// <summary>
        /// The device this strategy was created for.
        /// </summary>
        private Device m_Device;
        public abstract bool IsMotorProtectionEtu { get; }

        public abstract float RefL { get; }
        public abstract float RefS { get; }

        public abstract float MinTimeL { get; }
        public abstract float MinTimeS { get; }
        public abstract float MinTimeI { get; }

        public string DeviceName
        {
            get { return m_Device.Name; }
        }

        public abstract bool IsRotarySwitchEtu { get; }
        /// <summary>
        /// Defaults for families without these features; subclasses override the ones they support.
        /// </summary>
        public virtual bool HasParameterSetB { get { return false; } }
        public virtual bool HasDualSettings { get { return false; } }
        public virtual bool IsElisaEtu { get { return false; } }
        public bool IsMCCBDevice { get; protected set; }
        public virtual bool IsMotorProtectionTcSelected { get { return false; } }
        public virtual bool IsTrEnabled { get { return true; } }

        public static TripCurveStrategy Create(ProjectItem projectItem)
        {
            // The cast to Device runs first, so a non-Device item throws InvalidCastException
            // before any type test. Other Device types reach the ArgumentException at the end.
            var device = (Device)projectItem;
            var mccbDevice = projectItem as MCCBDevice;
            if (mccbDevice != null)
            {
                return WithDevice(new TripCurveStrategy3VA(mccbDevice), device);
            }
            var sentron3WLDevice = projectItem as Sentron3WLDevice;
            if (sentron3WLDevice != null)
            {
                return WithDevice(new TripCurveStrategy3WL(sentron3WLDevice), device);
            }

            var sentron3WL10Device = projectItem as Sentron3WL10Device;
            if (sentron3WL10Device != null)
            {
                return WithDevice(new TripCurveStrategy3WL10(sentron3WL10Device), device);
            }

            throw new ArgumentException("Unknown device type: " + projectItem.GetType().FullName);
        }

        /// <summary>
        /// This is the only place the base device field is set. A strategy constructed directly
        /// leaves it null, so DeviceName and HasTag then fail.
        /// </summary>
        private static TripCurveStrategy WithDevice(TripCurveStrategy strategy, Device device)
        {
            strategy.m_Device = device;
            return strategy;
        }

        public abstract TripCurveProperty GetProperty(string compareId);

        /// <summary>
        /// The base answer is false for every parameter set; the 3VA and 3WL10 strategies override
        /// it.
        /// </summary>
        public virtual bool HasmaintenanceMode(TripCurveParameterSet parameterSet = TripCurveParameterSet.A)
        {
            return false;
        }

        /// <summary>
        /// Reads tags from the device this strategy was created for.
        /// </summary>
        public bool HasTag(string tagName)
        {
            return m_Device.Tags.Contains(tagName);
        }
    }
}
