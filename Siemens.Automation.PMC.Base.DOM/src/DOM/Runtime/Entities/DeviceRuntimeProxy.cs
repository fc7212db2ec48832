using System;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Base.DOM.Runtime.Entities
{
    /// <summary>
    /// Runtime view on device
    /// </summary>
    /// <remarks>Links device configuration model with device driver and device runtime
    /// In order to be able to display which configurations are subscribed in the GUI</remarks>
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1404:CodeAnalysisSuppressionMustHaveJustification", Justification = "Reviewed. Suppression is OK here.")]
    public class DeviceRuntimeProxy
    {
        /// <summary>
        /// Runtime model of device
        /// </summary>
        private IDeviceRuntime deviceRuntime;

        /// <summary>
        /// Configurational model of device
        /// </summary>
        private Device device;
        #region Ctor

        /// <summary>
        /// Initializes a new instance of a <see cref="DeviceRuntimeProxy"/>
        /// </summary>
        /// <param name="newDevice">The new device.</param>
        /// <exception cref="ArgumentException">Thrown if <paramref name="newDevice" /> is <b>null</b></exception>
        /// <remarks>Must have a device so that creation of entities is possible</remarks>
        public DeviceRuntimeProxy(Device newDevice)
        {
            // Every property reads from the device, so a proxy without one is rejected at
            // construction.
            if (newDevice == null)
            {
                throw new ArgumentException();
            }

            this.device = newDevice;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Creates device runtime based on device model
        /// </summary>
        /// <value>The device runtime.</value>
        public IDeviceRuntime DeviceRuntime
        {
            get
            {
                if (this.deviceRuntime == null)
                {
                    // The runtime is created lazily on first access and then cached, so every
                    // later call returns the same instance for this proxy.
                    this.deviceRuntime = this.device.DeviceDriver.GetNewDeviceRuntimeFromModel(this.device.DeviceConfig);
                }
                return this.deviceRuntime;
            }
        }

        /// <summary>
        /// Gets the ID of <see cref="DeviceRuntimeProxy"/>
        /// </summary>
        /// <value>The ID.</value>
        public int ID
        {
            get
            {
                return this.device.ID;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder retString = new StringBuilder();
            retString.Append("ID: ");
            retString.Append(this.ID);
            retString.Append(" Name: ");
            retString.Append(this.device.Name);
            return retString.ToString();
        }
        #endregion
    }
}
