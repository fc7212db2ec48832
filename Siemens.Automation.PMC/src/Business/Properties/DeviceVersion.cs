using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// A structure which represents the version of a device (see <see cref="Prefix"/> and <see cref="Version"/> ).
    /// </summary>
    public struct DeviceVersion
    {
        private readonly string m_Prefix;
        private readonly Version m_Version;

        /// <summary>
        /// Special value to distinguish empty values
        /// </summary>
        public static readonly DeviceVersion Empty = new DeviceVersion("V", new Version());

        /// <summary>
        /// True if struct is empty
        /// </summary>
        public bool IsEmpty
        {
            get { return Empty.Version.CompareTo(Version) == 0; }
        }

        /// <summary>
        /// The visible version of the device.
        /// </summary>
        public Version Version
        {
            get { return m_Version; }
        }

        /// <summary>
        /// The invisible prefix which is internally used to mark serial/developer version of a device firmware.
        /// </summary>
        public string Prefix
        {
            get
            {
                // A null, empty or single NUL prefix (as from a default struct) reads as "V".
                return (!String.IsNullOrEmpty(m_Prefix) && m_Prefix != '\0'.ToString(CultureInfo.InvariantCulture)) ? m_Prefix : "V";
            }
        }

        /// <summary>
        /// Returns a new version of a device.
        /// </summary>
        /// <param name="prefix">The invisible prefix which is internally used to mark serial/developer version of a device firmware.</param>
        /// <param name="version">The visible version of the device.</param>
        public DeviceVersion(string prefix, Version version)
        {
            m_Prefix = MakeValidPrefix(prefix);
            m_Version = version;
        }
        
        /// <summary>
        /// Returns a new version of a device.
        /// 
        /// <example>
        /// <code>
        /// var version1 = new DeviceVersion("V1.2.3");
        /// var version2 = new DeviceVersion("e2.4.3");
        /// </code>
        /// </example>
        /// </summary>
        /// <param name="version">
        /// The version as string in following form
        /// <see cref="Prefix"/><see cref="Version"/>. "V1.2.7" or "e2.2.2.1"
        /// </param>
        public DeviceVersion(string version)
        {
            // Pads to at least three parts. Example: "V1" becomes "V1.0.0" and "V1.2" becomes
            // "V1.2.0"; longer versions are left as they are.
            int versionLength = version.Count(x => x == '.');
            for (int i = 0; i < 2 - versionLength; i++)
            {
                version += ".0";
            }
            Regex regex = new Regex(@"^([^\d]?)(.*)");
            Match match = regex.Match(version);
            if (!match.Success)
                throw new FormatException(String.Format("Invalid format {0} for version", version));

            m_Prefix = MakeValidPrefix(match.Groups[1].Value);

            try
            {
                // Removes the literal two-character text backslash-zero before parsing; parse
                // failures are rethrown as FormatException with the input.
                m_Version = new Version(match.Groups[2].Value.Replace("\\0", ""));
            }
            catch (Exception e)
            {
                throw new FormatException(String.Format("Invalid format {0} for version", version), e);
            }
        }

        /// <summary>
        /// Returns a new version of a device.
        /// 
        /// <example>
        /// <code>
        /// var version1 = new DeviceVersion(1, 2, 3, "V");
        /// var version2 = new DeviceVersion(4, 5, 7, "e");
        /// </code>
        /// </example>
        /// </summary>
        /// <param name="major">The visible version of the device.</param>
        /// <param name="minor">The visible version of the device.</param>
        /// <param name="build">The visible version of the device.</param>
        /// <param name="prefix">The invisible prefix which is internally used to mark serial/developer version of a device firmware.</param>
        public DeviceVersion(Int32 major, Int32 minor, Int32 build, string prefix = "")
        {
            m_Prefix = MakeValidPrefix(prefix);
            m_Version = new Version(major, minor, build);
        }
        
        /// <summary>
        /// Returns a new version which represents the default firmware of this device as defined by the parameterSet.
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public static DeviceVersion FromDefault(TypeId typeId)
        {
            // Throws if the parameter set has no "Firmware" entry.
            return new DeviceVersion(((Property)typeId.GetParameterSet().DictionaryProperties["Firmware"]).Default); ;
        }

        /// <summary>
        /// Returns the version as byte list.
        /// </summary>
        /// <returns></returns>
        public Byte[] ToByteArray()
        {
            // Four bytes: prefix character, major, minor, build. Each part is truncated to a byte,
            // and the revision is dropped.
            return new[] { (Byte)Prefix[0] }.Concat(new[] {(Byte) Version.Major, (Byte) Version.Minor, (Byte) Version.Build}).ToArray();
        }
        
        /// <summary>
        /// Returns the version as ushort list. Ushort list are used to compare a version against other ushort lists (protocol).
        /// </summary>
        /// <returns></returns>
        public UInt16[] ToUShortArray()
        {
            // Packs into two words. Example: "V1.2.3" gives ('V'<<8)+1 and (2<<8)+3; the build is
            // -1 when the version has only two parts, and larger parts overflow into the high
            // byte.
            return new UInt16[] { (UInt16)(((Byte)Prefix[0] << 8) + Version.Major), (UInt16)((Version.Minor << 8) + Version.Build) };
        }

        public override string ToString()
        {
            // At most three parts are printed, so any revision is dropped from the text.
            return Prefix + Version.ToString(Version.Build < 0 ? 2 : 3);
        }

        #region Compare

        public bool Equals(DeviceVersion other)
        {
            // Equality compares the normalized prefix, so a missing prefix equals "V"; the version
            // comparison includes the revision.
            return Equals(other.Prefix, Prefix) && Equals(other.Version, Version);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (obj.GetType() != typeof(DeviceVersion)) return false;
            return Equals((DeviceVersion)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((Prefix != null ? Prefix.GetHashCode() : 0) * 397) ^ (Version != null ? Version.GetHashCode() : 0);
            }
        }

        #endregion
        
        #region Private

        private static string MakeValidPrefix(string prefix)
        {
            // Any non-letter in the prefix, including digits, falls back to "V".
            if (prefix.IsNullOrEmpty() || prefix.Any(c => !Char.IsLetter(c)))
                return "V";

            return prefix;
        }

        #endregion
    }
}
