/*
 * Connects a measuring point's runtime to a device register. The constructor subscribes a callback
 * on the register picked by the configuration's register index, then starts a poll. Each register
 * update becomes one valid measurement for the point, and Dispose removes the subscription.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Driver.SEA.Datatypes
{
    public class SEAMeasuringPointDDIDelegate : RemotelyDelegatableObject, IDisposable
    {
        #region fields and properties

        public SEAMeasuringPointRuntime mp;
        public int regNum;
        public int  Dev; 

        #endregion fields and properties
        public SEAMeasuringPointDDIDelegate(SEAMeasuringPointRuntime mp, int regNum, int Dev)
        {
            this.mp = mp;
            this.regNum = regNum;
            this.Dev = Dev;
            // The device is found by the configured device ID. The register index comes from the
            // configuration cast to SEAMeasuringPoint, so a configuration of another type throws
            // here.
            DevMgr devMgr = DevMgr.GetInstance();
            DDI ddi = devMgr.GetDevByID(mp.Configuration.Device.ID);
            DDICallback callBack = new DDICallback(Callback);
            ddi.Regs[(int)((SEAMeasuringPoint)mp.Configuration).SEAParams.RegIndex].CallBack += callBack ;
            // Polling right after subscribing starts the update cycle, so the first value reaches
            // the callback.
            ddi.Regs[(int)((SEAMeasuringPoint)mp.Configuration).SEAParams.RegIndex].Poll();
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose connection -> unregister Callback
        /// </summary>
        public void Dispose() 
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose connection -> unregister Callback
        /// </summary>
        /// <param name="disposing">true for IDisposable Call </param>
        public void Dispose(bool disposing)
        {
            if (disposing) {
                DevMgr devMgr = DevMgr.GetInstance();
                DDI ddi = devMgr.GetDevByID(mp.Configuration.Device.ID);
                // A new delegate for the same target and method still removes the subscription,
                // because delegate removal compares target and method, not the instance.
                DDICallback callBack = new DDICallback(Callback);
                ddi.Regs[(int)((SEAMeasuringPoint)mp.Configuration).SEAParams.RegIndex].CallBack -= callBack;
            }
        }
        #endregion
        protected override void DDICallback(object reg, EventArgs ea)
        {
            try
            {
                Register regi = (Register)reg;
                double r = regi.dValue();
                // While mp.dc is set, each update polls again, which keeps readings coming;
                // otherwise only the current value is reported.
                if (mp.dc != null)
                {
                    regi.Poll();
                }
                int id = mp.ID;
                // The timestamp is the callback time in UTC, not a time from the device.
                Measurement m = new Measurement(id, DateTime.Now.ToUniversalTime(), QualityEnum.Valid, r);
                Measurement[] measureSet = new Measurement[1];
                measureSet[0] = m;
                mp.OnNewMeasurements(measureSet);
            }
            catch (Exception ex)
            {
                // Errors are only traced, so a failed reading gives no measurement and the
                // exception does not reach the caller.
                System.Diagnostics.Trace.TraceError("SEA measurement callback failed: " + ex.ToString());
            }

        }

        public override object InitializeLifetimeService()
        {
            // Returning null gives this remoted object no lease, so remoting does not reclaim it
            // while clients hold it.
            return null;
        }
    }
}
