using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices.ThirdPartyDevice;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.ThirdPartyDevice
{
    public static class ThirdPartyDeviceHandler
    {

        /// <summary>
        /// Names of all properties that describe a custom data point.
        /// {0} is a placeholder for the number of the data point and is replaced by the right value.
        /// </summary>

        public static List<string> _properties { get; } = new List<string>()
        {
            "DataPoint{0}_Name",
            "DataPoint{0}_Language_English",
            "DataPoint{0}_Language_German",
            "DataPoint{0}_UniformName",
            "DataPoint{0}_CategoryName",
            "DataPoint{0}_RegisterAddress",
            "DataPoint{0}_RegisterCount",
            "DataPoint{0}_ByteOffSet",
            "DataPoint{0}_ByteCount",
            "DataPoint{0}_BitOffSet",
            "DataPoint{0}_BitCount",
            "DataPoint{0}_ValueFormat",
            "DataPoint{0}_ScaleFactor",
            "DataPoint{0}_DisplayFormat",
            "DataPoint{0}_Unit",
            "DataPoint{0}_RuntimeSettingArchiving"
        };
    }
}
