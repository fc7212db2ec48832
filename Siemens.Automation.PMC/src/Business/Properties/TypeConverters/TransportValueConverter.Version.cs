using System;
using System.Text;

namespace Siemens.Automation.PMC.Business.Properties.TypeConverters
{
    public static partial class TransportValueConverter
    {
        #region version

        /// <summary>
        /// Four bytes: the prefix letter (0 = none), major, minor and build, as the callers
        /// decode device versions from raw bytes.
        /// </summary>
        public static DeviceVersion TransportValueToVersion(this ushort[] value)
        {
            byte[] crumbs = TransportValueToCrumbs(value);
            string prefix = crumbs[0] == 0 ? string.Empty : Encoding.ASCII.GetString(crumbs, 0, 1);
            return new DeviceVersion(crumbs[1], crumbs[2], crumbs[3], prefix);
        }

        public static ushort[] VersionToTransportValue(this DeviceVersion value)
        {
            byte prefix = string.IsNullOrEmpty(value.Prefix) ? (byte)0 : (byte)value.Prefix[0];
            return CrumbsToTransportValue(new[] { prefix, (byte)value.Version.Major, (byte)value.Version.Minor, (byte)Math.Max(0, value.Version.Build) });
        }

        #endregion
    }
}
