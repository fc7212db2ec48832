using System;
using System.Text;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// A firmware version made of a code letter plus function, revision and service pack numbers.
    /// data keeps the four raw bytes, and the sales version strings are built from it.
    /// </summary>
    public struct PmcVersion : IComparable<PmcVersion>
    {
        /// <summary>
        /// 4 byte data array containing the Codeletter, and the PMC-version format: xx.yy.zz
        /// </summary>
        private readonly byte[] data;

        public readonly char Codeletter;
        public readonly byte Function;
        public readonly byte Revision;
        public readonly byte ServicePack;

        public static PmcVersion Invalid
        {
            get
            {
                // All fields are zero, including a '\0' code letter.
                return new PmcVersion('\0', 0, 0, 0);
            }
        }

        public string SalesVersionString
        {
            get
            {
                return GetPmcVersionString(data);
            }
        }

        public string SalesVersionShortString
        {
            get
            {
                return GetRawPmcVersionString(data);
            }
        }

        public string VersionStringMajMin
        {
            get
            {
                // For example, Function 2 and Revision 1 give "2.1".
                return Function + "." + Revision;
            }
        }

        public PmcVersion(char codeletter, byte function, byte revision, byte servicePack)
        {
            // The stored bytes hold the same values as the public fields, so the strings built from
            // data match them.
            this.data = new byte[] { (byte)codeletter, function, revision, servicePack };
            this.Codeletter = codeletter;
            this.Function = function;
            this.Revision = revision;
            this.ServicePack = servicePack;
        }

        /// <summary>
        /// Declares a PmcVersion instance from a given byte data array containing 4 bytes in following
        /// format V.FS.RS.PS (V = Version code, FS = Function sequence code, RS = Revision sequence code,
        /// PS = Patch sequence code).
        /// </summary>
        /// <param name="data">The data that holds the PMC-version information.<br/>
        /// It must be in format: V.FS.RS.PS (V = Version code, FS = Function sequence code, RS = Revision sequence code,
        /// PS = Patch sequence code).<br/>The array must contain at least 4 bytes.</param>
        public PmcVersion(byte[] data)
            : this(data, 0)
        {
        }

        /// <summary>
        /// Declares a PmcVersion instance from a given byte data array and from a given offset of the byte array.<br/>
        /// The byte array must have 4 byte sequencing bytes at the given offset.
        /// </summary>
        /// <param name="data">The byte array to be used to declare this PmcVersion instance.</param>
        /// <param name="offset">The offset on the byte array from witch the PMC-version bytes shoud be read 
        /// (the first byte must belong to the Codeletter).</param>
        public PmcVersion(byte[] data, int offset)
        {
            this.data = new byte[4];
            // The four bytes are copied, so later changes to the caller's array do not affect this
            // value. Fewer than offset+4 bytes throws.
            Array.Copy(data, offset, this.data, 0, this.data.Length);

            // The letter is decoded as ASCII, so a byte above 127 becomes '?'.
            Codeletter = Encoding.ASCII.GetChars(this.data, 0, 1)[0];
            Function = this.data[1];
            Revision = this.data[2];
            ServicePack = this.data[3];
        }

        public static PmcVersion Parse(string pmcVersionString)
        {
            // For example, "V2.1.3" gives 'V', 2, 1, 3. Missing parts become 0. Values are cast to
            // byte, so 256 wraps to 0. An empty string throws.
            var nums = pmcVersionString.Split(new[] { '.' });
            int func = nums[0].Length >= 2 ? int.Parse(nums[0].Substring(1)) : 0;
            int rev = nums.Length >= 2 ? int.Parse(nums[1]) : 0;
            int sp = nums.Length >= 3 ? int.Parse(nums[2]) : 0;
            return new PmcVersion(pmcVersionString[0], (byte)func, (byte)rev, (byte)sp);
        }

        /// <summary>
        /// Converts a given PmcVersion to a version string.
        /// </summary>
        /// <param name="version">The PmcVersion to be used to recieve the formatted version string.</param>
        /// <returns>The formatted version string in format: v.ff.rr.pp (v = version code, ff = function number, 
        /// rr = revision number, pp = service-pack or patch number).</returns>
        public static string GetPmcVersionString(PmcVersion version)
        {
            // The "0" format adds no padding, so the result is "V2.1.3", not "V02.01.03".
            return String.Format("{0}{1}.{2}.{3}", version.Codeletter, version.Function.ToString("0"),
                version.Revision.ToString("0"), version.ServicePack.ToString("0"));
        }

        /// <summary>
        /// Gets the formatted version string in format: v.ff.rr.pp (v = version code, ff = function number, 
        /// rr = revision number, pp = service-pack or patch number).
        /// </summary>
        /// <param name="data">The array to read the version bytes from.</param>
        /// <returns>The formated version string.</returns>
        /// <remarks>Use ArgumentOutOfRangeException instead of ArgumentException, due to performance issues,
        /// because this constructor is called a very lot of times.</remarks>
        public static string GetPmcVersionString(byte[] data)
        {
            if (data.Length < 4)
            {
                throw new ArgumentOutOfRangeException("data", "The byte array must contain at least 4 bytes.");
            }

            return GetPmcVersionString(data, 0);
        }

        /// <summary>
        /// Gets the formatted PMC-version string from a given byte array at a given offset.<br/>
        /// The version string is in format: v.ff.rr.pp (v = version code, ff = function number, 
        /// rr = revision number, pp = service-pack or patch number).
        /// </summary>
        /// <param name="data">The array to read the version bytes from.</param>
        /// <param name="offset">The position on where to start reading the version bytes from in the given array.</param>
        /// <returns>The formated version string.</returns>
        /// <remarks>Use ArgumentOutOfRangeException instead of ArgumentException, due to performance issues,
        /// because this constructor is called a very lot of times.</remarks>
        public static string GetPmcVersionString(byte[] data, int offset)
        {
            if (data.Length < offset + 4)
            {
                throw new ArgumentOutOfRangeException("offset", "The byte array must have 4 sequencing bytes at the given offset.");
            }

            // The first byte is printed as a character and the other three as unpadded numbers.
            return String.Format("{0}{1}.{2}.{3}",
                                 Convert.ToChar(data[offset]), data[offset + 1].ToString("0"),
                                 data[offset + 2].ToString("0"), data[offset + 3].ToString("0"));
        }

        /// <summary>
        /// Gets the formatted version string from a given PMC-version array in format: v.ff.rr.pp 
        /// (v = version code, ff = function number, rr = revision number, pp = service-pack / patch number).
        /// </summary>
        /// <param name="value">The array to read the version bytes from.</param>
        /// <returns>The formated version string.</returns>
        public static string GetPmcVersionString(ushort[] value)
        {
            return GetPmcVersionString(ConvertToByteArray(value));
        }

        /// <summary>
        /// Gets the formated version string without dots from a given byte array.<br/>
        /// The expected format is: v.ff.rr.pp (v = version code, ff = function number, 
        /// rr = revision number, pp = service-pack or patch number).
        /// </summary>
        /// <param name="data">The array to read the version bytes from.</param>
        /// <returns>The formated version string without dots in format: vffrrpp</returns>
        /// <remarks>Use ArgumentOutOfRangeException instead of ArgumentException, due to performance issues,
        /// because this constructor is called a very lot of times.</remarks>
        public static string GetRawPmcVersionString(byte[] data)
        {
            if (data.Length < 4)
            {
                throw new ArgumentOutOfRangeException("data", "The byte array must contain at least 4 bytes.");
            }

            return GetRawPmcVersionString(data, 0);
        }

        /// <summary>
        /// Gets the formatted PMC-version string from a given byte array at a given offset, but without dots.<br/>
        /// The version string is in format: vffrrpp (v = version code, ff = function number, 
        /// rr = revision number, pp = service-pack or patch number).
        /// </summary>
        /// <param name="data">The array to read the version bytes from.</param>
        /// <param name="offset">The position on where to start reading the version bytes from in the given array.</param>
        /// <returns>The formated version string in format without dots: vffrrpp</returns>
        /// <remarks>Use ArgumentOutOfRangeException instead of ArgumentException, due to performance issues,
        /// because this constructor is called a very lot of times.</remarks>
        public static string GetRawPmcVersionString(byte[] data, int offset)
        {
            if (data.Length < offset + 4)
            {
                throw new ArgumentOutOfRangeException("offset", "The byte array must have 4 sequencing bytes at the given offset.");
            }

            // For example, bytes 'V', 2, 1, 3 give "V213".
            return String.Format("{0}{1}{2}{3}",
                                 Convert.ToChar(data[offset]), data[offset + 1].ToString("0"),
                                 data[offset + 2].ToString("0"), data[offset + 3].ToString("0"));
        }

        /// <summary>
        /// Gets the formatted PMC-version string from a given version array, but without dots.<br />
        /// The version string is in format: vffrrpp (v = version code, ff = function number, 
        /// rr = revision number, pp = service-pack or patch number).
        /// </summary>
        /// <param name="value">The version array to create the formatted version string from.</param>
        /// <returns>The formatted version string in format without dots: vffrrpp</returns>
        public static string GetRawPmcVersionString(ushort[] value)
        {
            return GetRawPmcVersionString(ConvertToByteArray(value));
        }

        /// <summary>
        /// Gets the formatted PMC-version string from a given version array, where the array is build as follows:<br/>
        /// First element: Code letter<br/>
        /// Second element: Function number<br/>
        /// Third element: Revision number<br/>
        /// Fourth element: Service-pack / patch number<br/>
        /// Fifth - Eighth element: PNIO Version
        /// </summary>
        /// <param name="value">The array to create the formatted version string from.</param>
        /// <returns>The combined read version formatted as: v.ff.rr.pp.ff.rr.pp.ff.rr.pp -><br/> 
        /// v = version codeletter, ff = function number, rr = revision number, pp = service-pack / patch number.</returns>
        public static string GetFullVersionString(ushort[] value)
        {
            // Each ushort becomes two bytes, high byte first. The nine bytes read here need at
            // least five values.
            return GetFullVersion(ConvertToByteArray(value), 0);
        }

        /// <summary>
        /// Gets the formatted version string from a given byte array at a given offset position.<br/>
        /// The given byte array should contain the where first 4 bytes are formatted as follows:<br/>
        /// First: Codeletter<br/>
        /// Second: Function number<br/>
        /// Third: Revision number<br/>
        /// Fourth: Service-pack / patch number
        /// </summary>
        /// <param name="data">The byte array to read the four version bytes from.</param>
        /// <param name="offset">The offset on the byte array where to start reading the version.</param>
        /// <returns>The combined read version formatted as: v.ff.rr.pp.ff.rr.pp.ff.rr.pp -><br/> 
        /// v = version codeletter, ff = function number, rr = revision number, pp = service-pack / patch number.</returns>
        public static string GetFullVersion(byte[] data, int offset)
        {
            // This reads nine bytes from offset: the letter followed by eight numbers.
            return String.Format("{0}{1}.{2}.{3}.{4}.{5}.{6}.{7}.{8}",
                                 Convert.ToChar(data[offset]), data[offset + 1].ToString("0"),
                                 data[offset + 2].ToString("0"), data[offset + 3].ToString("0"),
                                 data[offset + 4].ToString("0"), data[offset + 5].ToString("0"),
                                 data[offset + 6].ToString("0"), data[offset + 7].ToString("0"),
                                 data[offset + 8].ToString("0"));
        }

        /*!
         * Converts a given version value which is read from a device to the version format A.BB.CC.DD_EE
         */

        /// <summary>
        /// Converts version-values read from a device to the version format: X.XX.XX.XX.XX_XX.
        /// </summary>
        /// <param name="versionValues">The version-values to convert to version format.</param>
        /// <returns>The converted version string.</returns>
        public static string ConvertToVersionFormat(ushort[] versionValues)
        {
            byte[] bytes = ConvertFromRegisterValuesToBytes(versionValues);
            var buffer = new StringBuilder("");
            buffer.Append((char) bytes[0]);
            for (int i = 1; i < bytes.Length; i++)
            {
                buffer.Append(bytes[i].ToString("D2"));
                if (i == bytes.Length - 1)
                {
                }
                else if (i == 4)
                {
                    buffer.Append("_");
                }
                else
                {
                    buffer.Append(".");
                }
            }
            return buffer.ToString();
        }


        /*!
         * Converts a given ushort Value from a device to a byte[] array of len = 2
         */
        private static byte[] ConvertFromRegisterValueToBytes(ushort registerValue)
        {
            return new[]
                       {
                           Convert.ToByte((registerValue & 0xFF00) >> 8),
                           Convert.ToByte((registerValue & 0xFF))
                       };
        }

        private static byte[] ConvertFromRegisterValuesToBytes(ushort[] registerValues)
        {
            var ret = new byte[registerValues.Length*2];

            for (int i = 0; i < registerValues.Length; i++)
            {
                byte[] bytes = ConvertFromRegisterValueToBytes(registerValues[i]);
                ret[i*2] = bytes[0];
                ret[i*2 + 1] = bytes[1];
            }

            return ret;
        }

        private static byte[] ConvertToByteArray(ushort[] ushorts)
        {
            byte[] ret = new byte[ushorts.Length * 2];

            int j = 0;
            foreach (ushort s in ushorts)
            {
                // The high byte comes first, the same order as ConvertFromRegisterValuesToBytes.
                ret[j] = (byte)((s & 0xff00) >> 8);
                ret[j + 1] = (byte)(s & 0xff);

                j = j + 2;
            }

            return ret;
        }

        #region IComparable<PMCVersion> Member

        /*!
         * To implement IComparable-Interface
         * 
         */
        public int CompareTo(PmcVersion other)
        {
            // The order is Function, then Revision, then ServicePack. Codeletter is not compared,
            // so versions differing only by letter compare equal.
            int result;

            // FunctionNo
            //
            result = CompareByte(Function, other.Function);
            if (result != 0)
            {
                return result;
            }

            // RevisionNo
            //
            result = CompareByte(Revision, other.Revision);
            if (result != 0)
            {
                return result;
            }

            // ServicePackNo
            //
            result = CompareByte(ServicePack, other.ServicePack);
            if (result != 0)
            {
                return result;
            }

            // All Bytes the same: Equals
            //
            return 0;
        }

        #endregion

        private int CompareByte(byte thisVersion, byte otherVersion)
        {
            if (thisVersion < otherVersion)
            {
                return -1;
            }
            if (thisVersion > otherVersion)
            {
                return 1;
            }

            return 0;
        }

    }
}
