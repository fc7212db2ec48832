using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Provides access to data contained in the I&M0 regsiters.
    /// </summary>
    public struct IMData
    {
        /// <summary>
        /// Gets a null data object.
        /// </summary>
        public static IMData NullData { get; } = new IMData(isNullObject: true);

        /// <summary>
        /// Gets a modbus exception data object.
        /// </summary>
        public static IMData ModbusExceptionData { get; } = new IMData("ModbusException");

        /// <summary>
        /// Gets a timeout data object.
        /// </summary>
        public static IMData ModbusTimeoutData { get; } = new IMData("Timeout");

        /// <summary>
        /// Defines the possible iM supports.
        /// </summary>
        [Flags]
        public enum IMSupportedEnum : ushort
        {
            /// <summary>
            /// Not supported.
            /// </summary>
            None = 0,

            /// <summary>
            /// IM0 supported.
            /// </summary>
            IM0 = 1,

            /// <summary>
            /// IM1 supported.
            /// </summary>
            IM1 = 2,

            /// <summary>
            /// IM2 supported.
            /// </summary>
            IM2 = 4,

            /// <summary>
            /// IM3 supported.
            /// </summary>
            IM3 = 8,

            /// <summary>
            /// IM4 supported.
            /// </summary>
            IM4 = 16,
        }

        /// <summary>
        /// Defines the possible members for a localized I&M dump.
        /// </summary>
        public enum IMDataMember
        {
            /// <summary>
            /// The "Manufacturer ID" member.
            /// </summary>
            ManufacturerID,

            /// <summary>
            /// The "OrderID" member.
            /// </summary>
            OrderID,

            /// <summary>
            /// The "SerialNumber" member.
            /// </summary>
            SerialNumber,

            /// <summary>
            /// The "HardwareRevision" member.
            /// </summary>
            HardwareRevision,

            /// <summary>
            /// The "SoftwareRevision" member.
            /// </summary>
            SoftwareRevision,

            /// <summary>
            /// The "RevisionCounter" member.
            /// </summary>
            RevisionCounter,

            /// <summary>
            /// The "ProfileID" member.
            /// </summary>
            ProfileID,

            /// <summary>
            /// The "ProfileSpecificType" member.
            /// </summary>
            ProfileSpecificType,

            /// <summary>
            /// The "IMVersion" member.
            /// </summary>
            IMVersion,

            /// <summary>
            /// The "IMSupported" member.
            /// </summary>
            IMSupported,

            /// <summary>
            /// The "Im1AKZ" member.
            /// </summary>
            Im1AKZ,

            /// <summary>
            /// The "Im1OKZ" member.
            /// </summary>
            Im1OKZ,

            /// <summary>
            /// The "Im2InstallationDate" member.
            /// </summary>
            Im2InstallationDate,

            /// <summary>
            /// The "Im3Description" member.
            /// </summary>
            Im3Description,

            /// <summary>
            /// The "Im4Signature" member.
            /// </summary>
            Im4Signature,
        }

        /// <summary>
        /// IM0 block: 27 big-endian words; word 0 manufacturer, 1..10 order ID, 11..18 serial, 19
        /// HW revision, 20..21 SW revision, 22..26 counters, profile, version and supported flags.
        /// </summary>
        private BigEndianUShortArray im0Chunk;
        /// <summary>
        /// IM1..IM4 block: either empty (not read) or exactly 89 words: AKZ 0..15, OKZ 16..26,
        /// installation date 27..34, description 35..61, signature 62..88.
        /// </summary>
        private BigEndianUShortArray im1to4Chunk;

        /// <summary>
        /// Determines if the current struct is a null data object.
        /// </summary>
        public bool IsNullObject { get; }

        /// <summary>
        /// Gets or sets The manufaturer ID.
        /// </summary>
        public string ManufacturerID
        {
            get
            {
                if (this.im0Chunk[0] == 42)
                {
                    return "Siemens (42)";
                }

                return this.im0Chunk[0].ToString(CultureInfo.InvariantCulture);
            }

            set
            {
                // Throws for non-numeric text or values outside 0..65535, as ushort.Parse does.
                this.im0Chunk[0] = ushort.Parse(value);
            }
        }

        /// <summary>
        /// Gets or sets the OrderID of the device. eg: 7KM2112-0BA00-3AA0
        /// </summary>
        public string OrderID
        {
            get
            {
                var beba = BigEndianConverter.Convert(this.im0Chunk.UShorts, 1, 10);
                var s = Encoding.ASCII.GetString(beba.Bytes, 0, 20);
                // The 20-byte field is cut at the first NUL, then padding spaces are trimmed.
                return IMData.RemoveNullBytes(s).Trim();
            }

            set
            {
                // Text longer than 20 ASCII bytes produces more than 10 words and overruns into
                // the serial number words.
                var ush = BigEndianConverter.ToBigEndianUShortArray(new BigEndianByteArray(Encoding.ASCII.GetBytes(value)));
                // Clears the whole order ID field first so a shorter new value leaves no trailing
                // characters from the old one.
                Array.Clear(this.im0Chunk.UShorts, 1, 10);
                Array.Copy(ush.UShorts, 0, this.im0Chunk.UShorts, 1, ush.UShorts.Length);
            }
        }

        /// <summary>
        /// Gets or sets the serial number of the device. eg: L-E7BH8035
        /// </summary>
        public string SerialNumber
        {
            get
            {
                var beba = BigEndianConverter.Convert(this.im0Chunk.UShorts, 11, 8);
                // Unlike OrderID, returns all 16 bytes including any NULs or padding.
                return Encoding.ASCII.GetString(beba.Bytes, 0, 16);
            }
        }

        /// <summary>
        /// Gets the hardware revision of the device. eg: 10017
        /// </summary>
        public ushort HardwareRevision
        {
            get
            {
                return this.im0Chunk[19];
            }
        }

        /// <summary>
        /// Gets or sets the softwar revision of the device. eg: V2.2.0
        /// </summary>
        public PmcVersion SoftwareRevision
        {
            get
            {
                var beba = BigEndianConverter.Convert(this.im0Chunk.UShorts, 20, 2);
                return new PmcVersion(beba.Bytes);
            }

            set
            {
                // Only the low byte of word 20 and the high byte of word 21 are replaced; the
                // other halves of those words are kept.
                this.im0Chunk.UShorts[20] = (ushort)((this.im0Chunk.UShorts[20] & 0xFF00) | value.Function);
                this.im0Chunk.UShorts[21] = (ushort)((this.im0Chunk.UShorts[21] & 0x00FF) | value.Revision << 8);
            }
        }

        /// <summary>
        /// Gets the revision counter of the device.
        /// </summary>
        public ushort RevisionCounter
        {
            get
            {
                return this.im0Chunk[22];
            }
        }

        /// <summary>
        /// Gets the profile ID of the device.
        /// </summary>
        public ushort ProfileID
        {
            get
            {
                return this.im0Chunk[23];
            }
        }

        /// <summary>
        /// Gets the profile specific type of the device.
        /// </summary>
        public ushort ProfileSpecificType
        {
            get
            {
                return this.im0Chunk[24];
            }
        }

        /// <summary>
        /// Gets the iM version of the device.
        /// </summary>
        public string IMVersion
        {
            get
            {
                var beba = BigEndianConverter.Convert(this.im0Chunk.UShorts, 25, 1);
                // High byte is the major and low byte the minor number, e.g. 0x0101 gives "1.1".
                return string.Format("{0}.{1}", beba[0], beba[1]);
            }
        }

        /// <summary>
        /// Gets the iM supported data of the device.
        /// </summary>
        /// <returns>A combination of iM supporetEnums.</returns>
        public IMSupportedEnum IMSupported
        {
            get
            {
                // Values of 32 or more would set bits outside IM0..IM4, so they are reported as
                // None.
                if (this.im0Chunk.UShorts[26] < 32)
                {
                    return (IMSupportedEnum)this.im0Chunk.UShorts[26];
                }

                return IMSupportedEnum.None;
            }
        }

        /// <summary>
        /// Gets or sets the additional A&D (AKZ) field of the device.
        /// </summary>
        public string AKZ
        {
            get
            {
                // An empty chunk means IM1..IM4 were never loaded; the getters then return empty
                // strings instead of failing.
                if (this.im1to4Chunk.UShorts.Length == 0)
                {
                   return string.Empty;
                }

                var beba = BigEndianConverter.Convert(this.im1to4Chunk.Slice(0, 16));
                return Encoding.ASCII.GetString(beba.Bytes, 0, 32);
            }

            set
            {
                // Longer input is truncated to the 32-byte field; shorter input overwrites only
                // its own words, so old trailing characters remain.
                var akz = IMData.CheckLength(value, 32);

                // An odd byte count still fills a whole final word; setting before IM1to4Chunk
                // holds 89 words fails on index.
                var ush = BigEndianConverter.ToBigEndianUShortArray(new BigEndianByteArray(Encoding.ASCII.GetBytes(akz)));
                var i = 0;
                foreach (var ushr in ush.UShorts)
                {
                    this.im1to4Chunk[i] = ushr;
                    ++i;
                }
            }
        }

        /// <summary>
        /// Gets or sets the OKZ field of the device.
        /// </summary>
        public string OKZ
        {
            get
            {
                if (this.im1to4Chunk.UShorts.Length == 0)
                {
                    return string.Empty;
                }

                var beba = BigEndianConverter.Convert(this.im1to4Chunk.Slice(16, 11));
                return Encoding.ASCII.GetString(beba.Bytes, 0, 22);
            }

            set
            {
                var okz = IMData.CheckLength(value, 22);

                var ush = BigEndianConverter.ToBigEndianUShortArray(new BigEndianByteArray(Encoding.ASCII.GetBytes(okz)));
                var i = 16;
                foreach (var ushr in ush.UShorts)
                {
                    this.im1to4Chunk[i] = ushr;
                    ++i;
                }
            }
        }

        /// <summary>
        /// Gets or sets the installation date field of the device.
        /// </summary>
        public string InstallationDate
        {
            get
            {
                if (this.im1to4Chunk.UShorts.Length == 0)
                {
                    return string.Empty;
                }

                var beba = BigEndianConverter.Convert(this.im1to4Chunk.Slice(27, 8));
                return Encoding.ASCII.GetString(beba.Bytes, 0, 16);
            }

            set
            {
                var installationDate = IMData.CheckLength(value, 16);

                var ush = BigEndianConverter.ToBigEndianUShortArray(new BigEndianByteArray(Encoding.ASCII.GetBytes(installationDate)));
                var i = 27;
                foreach (var ushr in ush.UShorts)
                {
                    this.im1to4Chunk[i] = ushr;
                    ++i;
                }
            }
        }

        /// <summary>
        /// Gets or sets the description field of the device.
        /// </summary>
        public string Description
        {
            get
            {
                if (this.im1to4Chunk.UShorts.Length == 0)
                {
                    return string.Empty;
                }

                var beba = BigEndianConverter.Convert(this.im1to4Chunk.Slice(35, 27));
                return Encoding.ASCII.GetString(beba.Bytes, 0, 54);
            }

            set
            {
                var description = IMData.CheckLength(value, 54);

                var ush = BigEndianConverter.ToBigEndianUShortArray(new BigEndianByteArray(Encoding.ASCII.GetBytes(description)));
                var i = 35;
                foreach (var ushr in ush.UShorts)
                {
                    this.im1to4Chunk[i] = ushr;
                    ++i;
                }
            }
        }

        /// <summary>
        /// Gets or sets the dignature field of the device.
        /// </summary>
        public string Signature
        {
            get
            {
                if (this.im1to4Chunk.UShorts.Length == 0)
                {
                    return string.Empty;
                }

                var beba = BigEndianConverter.Convert(this.im1to4Chunk.Slice(62, 27));
                return Encoding.ASCII.GetString(beba.Bytes, 0, 54);
            }

            set
            {
                var signature = IMData.CheckLength(value, 54);

                var ush = BigEndianConverter.ToBigEndianUShortArray(new BigEndianByteArray(Encoding.ASCII.GetBytes(signature)));
                var i = 62;
                foreach (var ushr in ush.UShorts)
                {
                    this.im1to4Chunk[i] = ushr;
                    ++i;
                }
            }
        }

        /// <summary>
        /// Gets or sets the IM1 to IM4 data chunk with big endian alignment.
        /// </summary>
        public BigEndianUShortArray IM1to4Chunk
        {
            get
            {
                return this.im1to4Chunk;
            }

            set
            {
                // Only a full 89-word chunk is accepted, matching the field offsets used by the
                // IM1..IM4 accessors.
                if (value.UShorts.Length != 89)
                {
                    throw new ArgumentException("BigEndianUShortArray with BigEndian aligned ushort[89] needed.");
                }

                this.im1to4Chunk = value;
            }
        }

        /// <summary>
        /// Defines the modbus call state of the last call. Is a property not part of the ICP 2005 I&M0 standard. This is for internal use only.
        /// </summary>
        public CallStateEnum CallState { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="IMData"/> struct.
        /// </summary>
        /// <returns>A <see cref="IMData"/> object.</returns>
        public static IMData Create()
        {
            // Produces an all-zero IM0 block with no IM1..IM4 data.
            return Create(new BigEndianUShortArray(new ushort[27]));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IMData"/> struct.
        /// </summary>
        /// <param name="source">The source of the IM data.</param>
        /// <returns>A <see cref="IMData"/> object.</returns>
        public static IMData Create(BigEndianUShortArray source)
        {
            // Longer sources are accepted; only the first 27 words are read by the accessors.
            if (source.UShorts.Length < 27)
            {
                throw new ArgumentOutOfRangeException("source", "Source must greater than a 27 ushort long BigEndianUShortArray.");
            }

            return new IMData(source);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IMData"/> class.
        /// </summary>
        /// <param name="im0Chunk">The IM0 chunk bytes.</param>
        private IMData(BigEndianUShortArray im0Chunk)
        {
            // The source array is stored, not copied, so later setter changes are seen by the
            // caller's array too.
            this.im0Chunk = im0Chunk;
            this.im1to4Chunk = new BigEndianUShortArray(new ushort[0]);
            this.IsNullObject = false;
            this.CallState = CallStateEnum.Finished;
        }

        /// <summary>
        /// Used only for NullData; call state is Timeout even though no call was made.
        /// </summary>
        private IMData(bool isNullObject)
        {
            this.IsNullObject = isNullObject;
            this.im0Chunk = new BigEndianUShortArray(new ushort[27]);
            this.im1to4Chunk = new BigEndianUShortArray(new ushort[0]);
            this.CallState = CallStateEnum.Timeout;
        }

        private IMData(string callStateString)
        {
            // The exception and timeout objects also count as null objects, so IsNullObject alone
            // does not tell them apart.
            this.IsNullObject = true;
            this.im0Chunk = new BigEndianUShortArray(new ushort[27]);
            this.im1to4Chunk = new BigEndianUShortArray(new ushort[0]);
            switch (callStateString)
            {
                case "ModbusException":
                    this.CallState = CallStateEnum.ModbusException;
                    break;

                case "Timeout":
                    this.CallState = CallStateEnum.Timeout;
                    break;

                // Any unrecognised state string is treated as a timeout.
                default:
                    this.CallState = CallStateEnum.Timeout;
                    break;
            }
        }

        /// <summary>
        /// Creates a localized dump of the I&M data.
        /// </summary>
        /// <param name="localizedNames">The localized strings of the IMDataMembers.</param>
        /// <returns>A localized I&M dump.</returns>
        public string CreateLocalizedIMDataDump(Dictionary<IMDataMember, string> localizedNames)
        {
            int longestName = 0;
            foreach (var s in localizedNames.Values)
            {
                if (s.Length > longestName)
                {
                    longestName = s.Length;
                }
            }

            StringBuilder sb = new StringBuilder(300);
            // Output order follows the dictionary's enumeration order, which is insertion order
            // here for dictionaries built once without removals.
            foreach (IMDataMember imDataMember in localizedNames.Keys)
            {
                var localizedMemberName = localizedNames[imDataMember];
                sb.Append('\t');
                sb.Append(localizedMemberName);
                sb.Append(' ');
                // Dots pad each name to one past the longest name, so the colons line up; with
                // longest 10 and a 6-character name, 5 dots are added.
                for (int i = localizedMemberName.Length; i <= longestName; ++i)
                {
                    sb.Append('.');
                }

                sb.Append(": ");

                switch (imDataMember)
                {
                    case IMDataMember.ManufacturerID:
                        sb.Append(this.ManufacturerID);
                        break;

                    case IMDataMember.OrderID:
                        sb.Append(this.OrderID);
                        break;

                    case IMDataMember.SerialNumber:
                        sb.Append(this.SerialNumber);
                        break;

                    case IMDataMember.HardwareRevision:
                        sb.Append(this.HardwareRevision);
                        break;

                    case IMDataMember.SoftwareRevision:
                        sb.Append(this.SoftwareRevision.SalesVersionString);
                        break;

                    case IMDataMember.RevisionCounter:
                        sb.Append(this.RevisionCounter);
                        break;

                    case IMDataMember.ProfileID:
                        sb.Append(this.ProfileID.ToString("X"));
                        break;

                    case IMDataMember.ProfileSpecificType:
                        sb.Append(this.ProfileSpecificType);
                        break;

                    case IMDataMember.IMVersion:
                        sb.Append(this.IMVersion);
                        break;

                    case IMDataMember.IMSupported:
                        sb.Append(this.IMSupported);
                        break;

                    case IMDataMember.Im1AKZ:
                        sb.Append(this.AKZ);
                        break;

                    case IMDataMember.Im1OKZ:
                        sb.Append(this.OKZ);
                        break;

                    case IMDataMember.Im2InstallationDate:
                        sb.Append(this.InstallationDate);
                        break;

                    case IMDataMember.Im3Description:
                        sb.Append(this.Description);
                        break;

                    case IMDataMember.Im4Signature:
                        sb.Append(this.Signature);
                        break;

                    default:
                        sb.Append("---");
                        break;
                }

                sb.Append(Environment.NewLine);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Creates a dump of the I&M data.
        /// </summary>
        /// <returns>A non localized I&M dump.</returns>
        public string CreateIMDataDump()
        {
            Dictionary<IMDataMember, string> names = new Dictionary<IMDataMember, string>();
            var toStoreImDataHeaderMembers = new IMDataMember[]
                {
                    IMDataMember.ManufacturerID,
                    IMDataMember.OrderID,
                    IMDataMember.SerialNumber,
                    IMDataMember.HardwareRevision,
                    IMDataMember.SoftwareRevision,
                    IMDataMember.RevisionCounter,
                    IMDataMember.ProfileID,
                    IMDataMember.ProfileSpecificType,
                    IMDataMember.IMVersion,
                    IMDataMember.IMSupported,
                };

            foreach (IMDataMember member in toStoreImDataHeaderMembers)
            {
                names.Add(member, Enum.GetName(typeof(IMDataMember), member));
            }

            // The IM1..IM4 lines are added only when that block has been loaded.
            if (this.im1to4Chunk.UShorts.Length != 0)
            {
                var toStoreImDataBodyMembers = new IMDataMember[]
                    {
                        IMDataMember.Im1AKZ,
                        IMDataMember.Im1OKZ,
                        IMDataMember.Im2InstallationDate,
                        IMDataMember.Im3Description,
                        IMDataMember.Im4Signature,
                    };

                foreach (IMDataMember member in toStoreImDataBodyMembers)
                {
                    names.Add(member, Enum.GetName(typeof(IMDataMember), member));
                }
            }

            return this.CreateLocalizedIMDataDump(names);
        }

        /// <summary>
        /// Converts the iM0 Manufacturer ID.
        /// </summary>
        /// <param name="manufacturerId">The iM0 Manufacturer ID.</param>
        /// <returns>A readable manufacturer ID.</returns>
        public static string ConvertImManufacturerId(short manufacturerId)
        {
            if (manufacturerId == 42)
            {
                return manufacturerId + " (SIEMENS AG)";
            }

            return manufacturerId.ToString();
        }

        /// <summary>
        /// Converts the iM version to a readable string.
        /// </summary>
        /// <param name="value">The bytes containing the version information.</param>
        /// <returns>A readable iM version.</returns>
        public static string ConvertImVersion(ushort value)
        {
            return ConvertImVersion(BigEndianConverter.Convert(value));
        }

        /// <summary>
        /// Converts the iM version to a readable string.
        /// </summary>
        /// <param name="beba">The bytes containing the version information.</param>
        /// <returns>A readable iM version.</returns>
        public static string ConvertImVersion(BigEndianByteArray beba)
        {
            return string.Format("{0}.{1}", beba[0], beba[1]);
        }

        /// <summary>
        /// Converts iM supported data to a readable string.
        /// </summary>
        /// <param name="value">The iM supported bytes.</param>
        /// <returns>A readable iM supported string.</returns>
        public static string ConvertImSupportedData(ushort value)
        {
            if (value == 0)
            {
                return "---";
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(value.ToString("X"));
            // Flag names are listed only below 32; larger values show just the hex number, e.g. 3
            // gives "3 (IM0, IM1)".
            if (value < 32)
            {
                var imSup = (IMSupportedEnum)value;
                bool add = true;
                sb.Append(" (");
                // None is 0 and never matches the bitwise test, so it is never listed.
                foreach (IMSupportedEnum imVal in Enum.GetValues(typeof(IMSupportedEnum)))
                {
                    if ((imSup & imVal) != 0)
                    {
                        if (!add)
                        {
                            sb.Append(", ");
                        }

                        add = false;
                        sb.Append(Enum.GetName(typeof(IMSupportedEnum), imVal));
                    }
                }

                sb.Append(")");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Converts iM supported data to a readable string.
        /// </summary>
        /// <param name="beba">The iM supported bytes.</param>
        /// <returns>A readable iM supported string.</returns>
        public static string ConvertImSupportedData(BigEndianByteArray beba)
        {
            return ConvertImSupportedData(BigEndianConverter.ToUInt16(beba));
        }

        /// <summary>
        /// Converts the iM0 chunk to a ushort array maintaining the original alignment.
        /// </summary>
        /// <returns>The iM0 chunk as ushort[].</returns>
        public ushort[] ToUShortArray()
        {
            // Returns a copy so callers cannot change this instance's IM0 words through the
            // result.
            return (ushort[])this.im0Chunk.UShorts.Clone();
        }

        private static string RemoveNullBytes(string aString)
        {
            return aString.Split(new char[] { '\0' }, 2)[0];
        }

        private static string CheckLength(string aString, int maxLength)
        {
            if (aString.Length > maxLength)
            {
                return aString.Substring(0, maxLength);
            }

            return aString;
        }
    }
}
