using System;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Runtime.Archiving;

namespace Siemens.Automation.PMC.Base.DOM.Runtime.Entities
{
    /// <summary>
    /// Gives the archived values of a measuring point runtime as <see cref="IMeasuringPointRTData"/>.
    /// </summary>
    public class MeasuringPointProxy : IMeasuringPointRTData, IDisposable
    {
        private IMeasurementsArchive archive;
        private IMeasuringPointRuntime measuringPointRuntime;

        public MeasuringPointProxy(IMeasurementsArchive inArchive, IMeasuringPointRuntime mp)
        {
            archive = inArchive;
            measuringPointRuntime = mp;
        }

        public int ID
        {
            get { return measuringPointRuntime.ID; }
        }

        public bool CanSupply(MeasurementTypeEnum e)
        {
            return true;
        }

        public MedianMeasurement[] GetMeasurements(MeasurementTypeEnum e, TimeRange range, bool includeBorderValues)
        {
            return archive.GetMeasurements(this.ID, e, range, includeBorderValues);
        }

        public double GetWork(TimeRange range)
        {
            MedianMeasurement[] measurements = GetMeasurements(MeasurementTypeEnum.MEAN, range, true);
            return FMPRuntime.GetWorkFlat(measurements, range, Medium.RasterValue);
        }

        public Medium Medium
        {
            get { return measuringPointRuntime.Configuration.Medium; }
        }

        public Unit Unit
        {
            get { return measuringPointRuntime.Configuration.Unit; }
        }

        public void Dispose()
        {
            archive = null;
        }
    }
}
