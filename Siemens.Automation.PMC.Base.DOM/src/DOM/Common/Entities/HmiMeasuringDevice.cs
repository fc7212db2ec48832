using System;

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes;


namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    /// <summary>
    /// HMI device entity.
    /// </summary>
    [Serializable]
    public class HmiMeasuringDevice : HmiDevice
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HmiMeasuringDevice"/> class.
        /// </summary>
        /// <param name="from">The original device for arguments.</param>
        public HmiMeasuringDevice(MeasuringDevice from) 
            : base(from, from.WiringType)
        {
        }
    }
}
