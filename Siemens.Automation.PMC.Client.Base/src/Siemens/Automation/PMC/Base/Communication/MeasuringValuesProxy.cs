namespace Siemens.Automation.PMC.Base.Communication
{
    using System;
    using System.Collections.Generic;

    using Siemens.Automation.PMC.Base.Datatypes.Enums;
    using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
    using Siemens.Automation.PMC.Base.Interfaces;

    /// <summary>
    /// Live values of several measuring points at once: one MeasuringPointProxy per ID, all
    /// attached to the same customer data object.
    /// </summary>
    public class MeasuringValuesProxy : IDisposable
    {
        private IHmiDataObject dataObject;

        private Dictionary<int, MeasuringPointProxy> proxies = new Dictionary<int, MeasuringPointProxy>();

        public static MeasuringValuesProxy GetInstance(IHmiDataObject dataObject, SessionDataDistributor sessionDataDistributor, int[] mpIDs)
        {
            MeasuringValuesProxy measuringValuesProxy = new MeasuringValuesProxy();
            measuringValuesProxy.dataObject = dataObject;
            foreach (int mpID in mpIDs)
            {
                MeasuringPointProxy proxy = MeasuringPointProxy.GetInstance(dataObject, sessionDataDistributor, mpID);
                if (proxy != null)
                {
                    measuringValuesProxy.proxies[mpID] = proxy;
                }
            }
            return measuringValuesProxy;
        }

        public void ActivateAllNotifications(MeasurementTypeEnum measurementTypeEnum, bool activate)
        {
            foreach (MeasuringPointProxy proxy in this.proxies.Values)
            {
                proxy.ActivateAllNotifications(this.dataObject, measurementTypeEnum, activate);
            }
        }

        public void RegisterEvents(IMeasuringPointProxyListener mpProxyListener)
        {
            foreach (MeasuringPointProxy proxy in this.proxies.Values)
            {
                proxy.RegisterEvents(mpProxyListener);
            }
        }

        public void UnregisterEvents(IMeasuringPointProxyListener mpProxyListener)
        {
            foreach (MeasuringPointProxy proxy in this.proxies.Values)
            {
                proxy.UnregisterEvents(mpProxyListener);
            }
        }

        public Measurement GetCurrentMeasurement(int mpID)
        {
            return this.proxies[mpID].CurrentMeasurement;
        }

        public void Dispose()
        {
            foreach (MeasuringPointProxy proxy in this.proxies.Values)
            {
                proxy.DetachDataObject(this.dataObject);
            }
            this.proxies.Clear();
        }
    }
}
