/*
 * Nests a plain settable record that pairs an internal and an external data type name with a
 * double factor.
 */
namespace Siemens.Automation.PMC.Business.Properties.TypeConverters
{
    public static partial class InternalToExternalConversionInfos
    {
        public class ConversionInfo
        {
            public string InternalDpsDataType { get; set; }
            public string ExternalDpsDataType { get; set; }
            public double Factor { get; set; }
        }
    }
}
