/*
 * Single lookup that maps an int measuring point id to the IMeasuringPointRTData interface
 * declared alongside it.
 */
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface IMeasuringPointRTDataSupplier
    {
        IMeasuringPointRTData GetMPRuntimeData(int idMeasuringPoint);
    }
}
