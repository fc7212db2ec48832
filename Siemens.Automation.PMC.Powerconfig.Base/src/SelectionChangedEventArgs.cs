using System;
using System.Collections.Generic;
using System.Collections;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// Carries data for the PconfGridEXPresenter.SelectionChanged event.
    /// Only the DeviceParameterProviders in the actual subtree will be
    /// carried with this EventArgs.
    /// </summary>
    public class SelectionChangedEventArgs
    {
        /// <summary>
        /// This is one shared enumerator, not a collection. Reading it advances it, so a later
        /// handler may find it already at the end.
        /// </summary>
        private IEnumerator<IDeviceParameterProvider> providers;
        private String deviceName;
        /// <summary>
        /// As raised by the presenter, this is -1 and the name is empty when more than one row is
        /// selected.
        /// </summary>
        private Int32 deviceID;

        /// <summary>
        /// Return of the device id of the selected device.
        /// </summary>
        public Int32 DeviceID
        {
            get { return deviceID; }
        } //DeviceID

        /// <summary>
        /// Gets the <see cref="IDeviceParameterProvider">IDeviceParameterProvider</see> enumerator
        /// of the actual selected tree node.
        /// Only the DeviceParameterProviders in the actual subtree will be
        /// returned with this EventArgs.
        /// </summary>
        /// <value>The <see cref="IDeviceParameterProvider">IDeviceParameterProvider</see> enumerator.</value>
        public IEnumerator<IDeviceParameterProvider> Providers
        {
            get { return providers; }
        } //Providers

        /// <summary>
        /// Gets the name of the device where the selection of the GUI is took place.
        /// </summary>
        /// <value>The name of the device.</value>
        public String DeviceName
        {
            get { return deviceName; }
        } //DeviceName

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionChangedEventArgs"/> class
        /// with the given values.
        /// </summary>
        /// <param name="providers">The <see cref="IDeviceParameterProvider">IDeviceParameterProvider</see> enumerator.</param>
        /// <param name="deviceName">Name of the device.</param>
        /// <param name="deviceID">The device id.</param>
        public SelectionChangedEventArgs(IEnumerator<IDeviceParameterProvider> providers, String deviceName, Int32 deviceID)
        {
            this.providers = providers;
            this.deviceName = deviceName;
            this.deviceID = deviceID;
        } //SelectionChangedEventArgs
    } //class SelectionChangedEventArgs
} //namespace Siemens.Automation.PMC.Powerconfig.Base
