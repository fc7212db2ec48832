namespace dnsservices
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Security;
    using System.Text;
    using System.Text.RegularExpressions;
    using Siemens.Welrator.HwConfiguration.Basics.Utilities;

    /// <summary>
    /// Encodes a station name as cpu[.interface][.iosystem] in DNS form and decodes it back. A
    /// 4-hex-digit CRC on the first part lets the decoder find where the escaped name ends.
    /// </summary>
    public static class PnNameConverter
    {
        #region local definitions

        /// <summary>
        /// Status getter function result codes
        /// </summary>
        public enum DnsNameConvertStatus
        {
            /// <summary> no error occur  </summary>
            NoError,

            /// <summary> The CPU name is invalid </summary>
            InvalidCpuName,

            /// <summary> The CPU name is too long </summary>
            CpuNameLengthExceeded,

            /// <summary> The interface name is invalid </summary>
            InvalidInterfaceName,

            /// <summary> The interface name is too long </summary>
            InterfaceNameLengthExceeded,

            /// <summary> The IO system name is invalid </summary>
            InvalidIOSystemName,

            /// <summary> The IO system name is too long </summary>
            IOSystemNameLengthExceeded,

            /// <summary> The complete name is too long </summary>
            TotalLengthExceeded,

            /// <summary> The input is no valid IDN </summary>
            InvalidIdn,

            /// <summary> The input contains an invalid escape sequence </summary>
            InvalidEscapeSequence,

            /// <summary> No valid CRC was found</summary>
            InvalidCrc,

            /// <summary> The input contains an invalid unicode sequence</summary>
            InvalidUnicodeString
        }

        #endregion local definitions

        #region DnsNameEncoding

        // Dictionary containing the correspondences between characters and their escape
        private static Dictionary<string, string> s_DnsLabelEscapeTable;

        // UTF8 encoder used in the escaping process
        private static UTF8Encoding s_Utf8Encoder;

        // escape char used during label escaping
        private const char c_DnsLabelEscapeChar = 'x';

        // second escape char marking a hexadecimal UTF8 sequence
        private const char c_DnsLabelSpecialCharEscapeChar = 'h';

        // maximum number of hex digits of an escaped UTF8 sequence
        private const int c_DnsLabelHhhhStringMaxLen = 8;

        // number of characters of the appended CRC
        private const int c_DnsNameCrcLength = 4;

        // end of data notation of names coming from C programs
        private const string c_EodNotation = "\0";

        // maximum length of a DNS name
        private const int c_DnsNameMaxLength = 240;

        // Dot sign
        private const string c_Dot = ".";

        // guards the one-time initialization of the shared tables
        private static readonly object s_InitLock = new object();

        /// <summary>
        /// This function initializes the dictionary containing the second level
        /// mapping correspondences between characters and their escape.
        /// This function also initializes the UTF8 encoder.<para/>
        /// </summary>
        private static void Initialize()
        {
            lock (s_InitLock)
            {
            // initialize the encoder
            if (null == s_Utf8Encoder)
            {
                // Lazy init under a lock; only the first caller builds the objects.
                s_Utf8Encoder = new UTF8Encoding();
            }

            // use a string/string dictionary to implement this function
            if (null == s_DnsLabelEscapeTable)
            {
                // Keys are single characters, plus the empty string; values are the suffix written
                // after the 'x' escape char. Values must not be prefixes of each other, or
                // decoding becomes ambiguous, because it takes the first match in dictionary
                // enumeration order.
                s_DnsLabelEscapeTable = new Dictionary<string, string>();

                // the P-Net profile subset defines special mappings for the
                // space character and the empty string!!

                // insert the empty string
                s_DnsLabelEscapeTable.Add("", "3");

                // insert the HTP printable ASCII character set
                s_DnsLabelEscapeTable.Add(" ", "a");
                s_DnsLabelEscapeTable.Add("!", "1");
                s_DnsLabelEscapeTable.Add("\"", "c");
                s_DnsLabelEscapeTable.Add("#", "e");
                s_DnsLabelEscapeTable.Add("$", "f");
                s_DnsLabelEscapeTable.Add("%", "g");
                s_DnsLabelEscapeTable.Add("&", "i");
                s_DnsLabelEscapeTable.Add("'", "j");
                s_DnsLabelEscapeTable.Add("(", "k");
                s_DnsLabelEscapeTable.Add(")", "l");
                s_DnsLabelEscapeTable.Add("*", "m");
                s_DnsLabelEscapeTable.Add("+", "n");
                s_DnsLabelEscapeTable.Add(",", "o");
                s_DnsLabelEscapeTable.Add("-", "q");
                s_DnsLabelEscapeTable.Add("/", "r");
                s_DnsLabelEscapeTable.Add("0", "d0");
                s_DnsLabelEscapeTable.Add("1", "d1");
                s_DnsLabelEscapeTable.Add("2", "d2");
                s_DnsLabelEscapeTable.Add("3", "d3");
                s_DnsLabelEscapeTable.Add("4", "d4");
                s_DnsLabelEscapeTable.Add("5", "d5");
                s_DnsLabelEscapeTable.Add("6", "d6");
                s_DnsLabelEscapeTable.Add("7", "d7");
                s_DnsLabelEscapeTable.Add("8", "d8");
                s_DnsLabelEscapeTable.Add("9", "d9");
                s_DnsLabelEscapeTable.Add(":", "s");
                s_DnsLabelEscapeTable.Add(";", "t");
                s_DnsLabelEscapeTable.Add("<", "4");
                s_DnsLabelEscapeTable.Add("=", "v");
                s_DnsLabelEscapeTable.Add(">", "w");
                s_DnsLabelEscapeTable.Add("?", "y");
                s_DnsLabelEscapeTable.Add("@", "z");
                s_DnsLabelEscapeTable.Add("[", "2");
                s_DnsLabelEscapeTable.Add("\\", "u");
                s_DnsLabelEscapeTable.Add("]", "5");
                s_DnsLabelEscapeTable.Add("_", "b");
                s_DnsLabelEscapeTable.Add("`", "6");
                // 'p' and 'x' map to themselves, so "xp" and "xx" stand for a literal 'p' or 'x'.
                // Without this, a literal 'x' could not be told apart from an escape.
                s_DnsLabelEscapeTable.Add("p", "p");
                s_DnsLabelEscapeTable.Add("x", "x");
                s_DnsLabelEscapeTable.Add("{", "7");
                s_DnsLabelEscapeTable.Add("|", "8");
                s_DnsLabelEscapeTable.Add("}", "9");
            }
            }
        }

        /// <summary>
        /// Generates the DNS representation from the .Net Framework output 
        /// according to the Profinet naming scheme with CRC included
        /// <para/>
        /// Do not use in any function used by HWC, because it is not exception-safe
        /// </summary>
        /// <param name="cpuOrHeadName">Name of the CPU, name of the IO-Controller</param>
        /// <param name="interfaceName">Name of the Port-Interface</param>
        /// <param name="ioSystemName">Name of the IO-System</param>
        /// <param name="output">Name of the Station with escaped characters and with CRC</param>
        /// <returns>Error code</returns>
        public static DnsNameConvertStatus EncodePnNameOfStation(
            string cpuOrHeadName,
            string interfaceName,
            string ioSystemName,
            StringBuilder output)
        {
            if (cpuOrHeadName == null)
            {
                throw new ArgumentNullException("cpuOrHeadName");
            }

            // escape names
            // cpu name
            bool cpuEscCrcNeeded;
            string strCpuEsc;

            // Invariant Culture can be used, since Profinet Station Naming is not culture dependent
            string strCpu = cpuOrHeadName.ToLower(CultureInfo.InvariantCulture);

            // Only the CPU name is passed as the first name part, so only its first label gets the
            // "port-" rule for 'p'.
            DnsNameConvertStatus status = EscapeDnsName(strCpu, out strCpuEsc, out cpuEscCrcNeeded, true);

            if (status != DnsNameConvertStatus.NoError)
            {
                output = null;
                // The original status from escaping is discarded and replaced by a per-part code.
                // Setting output to null only changes the local copy; the caller's builder stays
                // untouched.
                return DnsNameConvertStatus.InvalidCpuName;
            }

            // interface name
            bool interfaceNameCrcNeeded = false;
            string interfaceNameEsc = null;
            string interfaceNameLower = null;

            // Invariant Culture can be used, since Profinet Station Naming is not culture dependent
            if (interfaceName != null)
            {
                // The interface name is optional; when it is null, no label and no dot are
                // appended for it.
                interfaceNameLower = interfaceName.ToLower(CultureInfo.InvariantCulture);
                status = EscapeDnsName(interfaceNameLower, out interfaceNameEsc, out interfaceNameCrcNeeded, false);

                if (status != DnsNameConvertStatus.NoError)
                {
                    output = null;
                    return DnsNameConvertStatus.InvalidInterfaceName;
                }
            }

            // io system name
            bool ioSystemNameCrcNeeded = false;
            string ioSystemNameEsc = null;
            string ioSystemNameLower = null;

            // Invariant Culture can be used, since Profinet Station Naming is not culture dependent
            if (ioSystemName != null)
            {
                ioSystemNameLower = ioSystemName.ToLower(CultureInfo.InvariantCulture);
                status = EscapeDnsName(ioSystemNameLower, out ioSystemNameEsc, out ioSystemNameCrcNeeded, false);

                if (status != DnsNameConvertStatus.NoError)
                {
                    output = null;
                    return DnsNameConvertStatus.InvalidIOSystemName;
                }
            }

            // calculate the CRC
            string cpuEsc;
            string interfaceNameEscTmp;
            string ioSystemNameEscTmp;
            // If any part needed escaping, all parts use their escaped form and the CRC goes on
            // the CPU part. Otherwise the plain lowercased names are used and no CRC is appended,
            // so the decoder will report InvalidCrc for them.
            if (cpuEscCrcNeeded || interfaceNameCrcNeeded || ioSystemNameCrcNeeded)
            {
                // CRC of the escaped CPU text as 4 lowercase hex digits, for example "abc" +
                // "1b2f" gives "abc1b2f". The decoder recomputes it over the same escaped text.
                cpuEsc = strCpuEsc + CalculateCrc(strCpuEsc);
                interfaceNameEscTmp = interfaceNameEsc;

                ioSystemNameEscTmp = ioSystemNameEsc;
                if (!string.IsNullOrEmpty(ioSystemNameEsc))
                {
                    // The IO system part gets its own CRC appended, unless it is null or empty.
                    ioSystemNameEscTmp += CalculateCrc(ioSystemNameEsc);
                }
            }
            else
            {
                cpuEsc = strCpu;
                interfaceNameEscTmp = interfaceNameLower;
                ioSystemNameEscTmp = ioSystemNameLower;
            }

            // check that the lengths are ok
            if (cpuEsc.Length > c_DnsNameMaxLength)
            {
                output = null;
                return DnsNameConvertStatus.TotalLengthExceeded;
            }
            else
            {
                StringBuilder outputTmp = new StringBuilder();

                // IdnMapping does PunyCode encoding with NFC normalisation
                IdnMapping idnMapping = new IdnMapping();

                string cpuEscFinal;

                string[] lstOfSubStr;
                try
                {
                    // read last label to get length exception (60 chars max)
                    // It is possible that due to different Unicode in NET 3.5 and NET 4.0 no exception
                    // came although its one.
                    lstOfSubStr = cpuEsc.Split(c_Dot.ToCharArray());
                    if (lstOfSubStr.Length > 0)
                    {
                        // The last label is converted on its own first, so an overlong label
                        // raises ArgumentException and is reported as CpuNameLengthExceeded.
                        idnMapping.GetAscii(lstOfSubStr[lstOfSubStr.Length - 1]);
                    }

                    // GetAscii throws ArgumentException for invalid or overlong input. Every such
                    // failure here is reported as a length error.
                    cpuEscFinal = idnMapping.GetAscii(cpuEsc);
                }
                catch (ArgumentException)
                {
                    cpuEscFinal = null;
                    output = null;
                    return DnsNameConvertStatus.CpuNameLengthExceeded;
                }

                outputTmp.Append(cpuEscFinal);

                if (interfaceNameEscTmp != null)
                {
                    string interfaceNameEscFinal;
                    try
                    {
                        interfaceNameEscFinal = idnMapping.GetAscii(interfaceNameEscTmp);
                    }
                    catch (ArgumentException)
                    {
                        interfaceNameEscFinal = null;
                        output = null;
                        return DnsNameConvertStatus.InterfaceNameLengthExceeded;
                    }

                    outputTmp.Append(c_Dot);
                    outputTmp.Append(interfaceNameEscFinal);
                }

                if (ioSystemNameEscTmp != null)
                {
                    string ioSystemNameEscFinal;
                    try
                    {
                        ioSystemNameEscFinal = idnMapping.GetAscii(ioSystemNameEscTmp);
                    }
                    catch (ArgumentException)
                    {
                        ioSystemNameEscFinal = null;
                        output = null;
                        return DnsNameConvertStatus.IOSystemNameLengthExceeded;
                    }

                    outputTmp.Append(c_Dot);
                    outputTmp.Append(ioSystemNameEscFinal);
                }

                // The 240-character limit applies to the whole ASCII result, dots included.
                if (outputTmp.Length > c_DnsNameMaxLength)
                {
                    output = null;
                    return DnsNameConvertStatus.TotalLengthExceeded;
                }

                // The result is appended to the caller's builder only on success, so the builder
                // is never partly filled on error.
                output.Append(outputTmp);
            }

            return DnsNameConvertStatus.NoError;
        }

        /// <summary>
        /// Converts the DNS representation of the .Net Framework output 
        /// according to the Profinet naming scheme with CRC included to the HWCN station name.
        /// </summary>
        /// <param name="input">Name of the station with escaped characters and CRC</param>
        /// <param name="output">Name of the Station without escaped characters and without CRC</param>
        /// <returns>Error code</returns>
        public static DnsNameConvertStatus DecodePnNameOfStation(string input, out string output)
        {
            // Null or empty input returns InvalidIdn, and output receives the input unchanged.
            if (string.IsNullOrEmpty(input))
            {
                output = input;
                return DnsNameConvertStatus.InvalidIdn;
            }

            IdnMapping idnMapping = new IdnMapping();
            string unicodeString;
            try
            {
                // check if input contain '\0'.
                // This caints can be found in dns names which comes from C programmes.
                int dotIndex = input.IndexOf(c_EodNotation, StringComparison.Ordinal);
                // Text from the first embedded null onward is cut. Index 0 is not cut, so a name
                // starting with a null is passed on and fails in GetUnicode.
                if (dotIndex > 0)
                {
                    input = input.Substring(0, dotIndex);
                }

                unicodeString = idnMapping.GetUnicode(input);
            }
            catch (ArgumentException)
            {
                output = input;
                return DnsNameConvertStatus.InvalidIdn;
            }

            // Invariant Culture can be used, since Profinet Station Naming is not culture dependent
            string strToConvert = unicodeString.ToLower(CultureInfo.InvariantCulture);

            string strCpuCrc;
            string strCpu;

            // Labels are joined back one at a time, dot included, until the text so far ends in a
            // matching CRC. The match may span labels; for "ab.cd1234" the CRC is checked over
            // "ab.cd".
            string[] subStrings = strToConvert.Split(c_Dot.ToCharArray());

            // find the station name with CRC
            bool crcFound = false;
            int cpuLastLabel = 0;
            StringBuilder tempString = new StringBuilder();

            for (int i = 0; i < subStrings.Length; i++)
            {
                tempString.Append(subStrings[i]);

                // At least 4 characters are needed so the CRC slice fits; shorter prefixes are
                // skipped.
                if (tempString.Length >= c_DnsNameCrcLength)
                {
                    strCpuCrc = tempString.ToString();

                    strCpu = strCpuCrc.Substring(
                        0,
                        strCpuCrc.Length - c_DnsNameCrcLength);

                    string strCpuRequestedCrc = strCpuCrc.Substring(
                        strCpuCrc.Length - c_DnsNameCrcLength,
                        c_DnsNameCrcLength);

                    // The first prefix whose trailing 4 characters match wins. Any later dotted
                    // labels are the interface and IO-system parts.
                    if (CalculateCrc(strCpu) == strCpuRequestedCrc)
                    {
                        crcFound = true;
                        cpuLastLabel = i;

                        // cut the CRC
                        subStrings[i] = subStrings[i].Substring(
                            0,
                            subStrings[i].Length - c_DnsNameCrcLength);
                        break;
                    }
                }

                tempString.Append(c_Dot);
            }

            // do not convert if no CRC was found
            if (!crcFound)
            {
                output = unicodeString;
                return DnsNameConvertStatus.InvalidCrc;
            }

            // The IO-system part carries its own CRC at the end of the last label: the shortest
            // run of labels after the CPU part that ends in the CRC of the rest of it is that part,
            // and its CRC is cut too.
            string lastLabel = subStrings[subStrings.Length - 1];
            for (int k = subStrings.Length - 1; k > cpuLastLabel && lastLabel.Length >= c_DnsNameCrcLength; k--)
            {
                string strIoSystemCrc = string.Join(c_Dot, subStrings, k, subStrings.Length - k);
                if (CalculateCrc(strIoSystemCrc.Substring(0, strIoSystemCrc.Length - c_DnsNameCrcLength)) == strIoSystemCrc.Substring(strIoSystemCrc.Length - c_DnsNameCrcLength))
                {
                    subStrings[subStrings.Length - 1] = lastLabel.Substring(0, lastLabel.Length - c_DnsNameCrcLength);
                    break;
                }
            }

            // concatenate unicode string
            string concatenatedUnicodeString = string.Join(
                c_Dot,
                subStrings);

            // escape the escaped characters
            return UnescapeDnsName(concatenatedUnicodeString, out output);
        }

        /// <summary>
        /// Converts escaped characters into their unicode representation
        /// according to the encoding rules in the MS-ADTS.doc (2.8.1.4.2).<para/>
        /// </summary>
        /// <param name="input">Input string</param>
        /// <param name="output">Output string</param>
        /// <returns>Error code</returns>
        private static DnsNameConvertStatus UnescapeDnsName(
            string input,
            out string output)
        {
            // Escapes are 'x' plus a table suffix, or "xh" plus 2 to 8 hex digits forming one
            // UTF-8 character. Any other character is copied as is.
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            Initialize();

            StringBuilder outputTmp = new StringBuilder();

            int iter = 0;
            while (iter < input.Length)
            {
                // go over the suspecting strings and replace those which can be mapped (respecting certain conditions)
                // with the well known replacement string
                if (input[iter] == c_DnsLabelEscapeChar)
                {
                    if (iter + 1 < input.Length)
                    {
                        // codification for special characters
                        if (input[iter + 1] == c_DnsLabelSpecialCharEscapeChar && iter + 2 < input.Length)
                        {
                            iter += 2;

                            string decodedString;
                            DnsNameConvertStatus status = DecodeSpecialCharHexa(input, ref iter, out decodedString);
                            if (status != DnsNameConvertStatus.NoError)
                            {
                                output = input;
                                return status;
                            }

                            outputTmp.Append(decodedString);
                        }
                        else
                        {
                            // try to decode HTP printable ascii character set
                            bool found = false;
                            foreach (KeyValuePair<string, string> item in s_DnsLabelEscapeTable)
                            {
                                // we can not check direct the equality because maybe the string is shorter then the actual position
                                if (iter + item.Value.Length < input.Length && item.Value == input.Substring(iter + 1, item.Value.Length))
                                {
                                    outputTmp.Append(item.Key);
                                    // The step skips the 'x' plus the matched suffix. For "xd5"
                                    // the iterator advances by 3 and appends "5".
                                    iter += item.Value.Length + 1;
                                    found = true;
                                    break;
                                }
                            }

                            // all other escaped characters are not defined!
                            if (!found)
                            {
                                output = input;
                                return DnsNameConvertStatus.InvalidEscapeSequence;
                            }
                        }
                    }
                    else
                    {
                        // the string ends with a 'x' this is not valid, return
                        output = input;
                        return DnsNameConvertStatus.InvalidEscapeSequence;
                    }
                }
                else
                {
                    outputTmp.Append(input[iter]);
                    iter++;
                }
            }

            output = outputTmp.ToString();
            return DnsNameConvertStatus.NoError;
        }

        /// <summary>
        /// Reads one UTF-8 character from hex pairs at bufIndex and advances bufIndex past the
        /// bytes used. Trailing hex digits that are not used stay as literal text.
        /// </summary>
        private static DnsNameConvertStatus DecodeSpecialCharHexa(string inBuffer, ref int bufIndex, out string outString)
        {
            // check if string contains digits abcdef
            int numStandardChars = 0;
            while (numStandardChars < c_DnsLabelHhhhStringMaxLen &&
                    bufIndex + numStandardChars < inBuffer.Length &&
                    ((char.IsDigit(inBuffer[bufIndex + numStandardChars])) ||
                     (inBuffer[bufIndex + numStandardChars] >= 'a' && inBuffer[bufIndex + numStandardChars] <= 'f')))
            {
                numStandardChars++;
            }

            // make it to a even number
            numStandardChars = (numStandardChars / 2) * 2;
            if (numStandardChars <= 0)
            {
                outString = null;
                return DnsNameConvertStatus.InvalidEscapeSequence;
            }

            // create a byte array
            byte[] uc = new byte[4];
            uc[0] = byte.Parse(inBuffer.Substring(bufIndex, 2), NumberStyles.HexNumber);

            int trailingBytes; 
            // The lead-byte bit pattern gives the total byte count: 0xxxxxxx is 1, 110xxxxx is 2,
            // 1110xxxx is 3, 11110xxx is 4. For example 0xc3 needs 2 bytes, "xhc3a4".
            if ((uc[0] & 128) == 0)
            {
                trailingBytes = 1;
            }
            else if ((uc[0] & 224) == 192)
            {
                trailingBytes = 2;
            }
            else if ((uc[0] & (240)) == 224)
            {
                trailingBytes = 3;
            }
            else if ((uc[0] & (248)) == 240)
            {
                trailingBytes = 4;
            }
            else
            {
                outString = null;
                return DnsNameConvertStatus.InvalidUnicodeString;
            }

            // Fails when fewer hex pairs are available than the lead byte requires.
            if (trailingBytes > numStandardChars / 2)
            {
                outString = null;
                return DnsNameConvertStatus.InvalidUnicodeString;
            }

            bufIndex = bufIndex + 2;
            for (int i = 2; i < trailingBytes * 2; i = i + 2)
            {
                uc[i / 2] = byte.Parse(inBuffer.Substring(bufIndex, 2), NumberStyles.HexNumber);
                bufIndex = bufIndex + 2;
            }

            try
            {
                // The default UTF8Encoding does not throw, so malformed continuation bytes decode
                // to U+FFFD and do not hit the catch.
                outString = s_Utf8Encoder.GetString(uc, 0, trailingBytes);
            }
            catch (ArgumentException)
            {
                outString = null;
                return DnsNameConvertStatus.InvalidUnicodeString;
            }

            return DnsNameConvertStatus.NoError;
        }

        /// <summary>
        /// Escapes the specified hostname according to the encoding rules in the MS-ADTS.doc (2.8.1.4.2).<para/>
        /// </summary>
        /// <param name="input">Input string</param>
        /// <param name="output">Output string</param>
        /// <param name="escapingNeeded">True if escaping is needed</param>
        /// <param name="firstNamePart">True if this is the very first part of the complete Station name.</param>
        /// <returns>Error code</returns>
        private static DnsNameConvertStatus EscapeDnsName(
            string input,
            out string output,
            out bool escapingNeeded,
            bool firstNamePart)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            // Each dot-separated label is escaped on its own, and dots are put back between them,
            // so empty labels between dots become "x3".
            string[] splittedString = input.Split(c_Dot.ToCharArray());

            StringBuilder outputTmp = new StringBuilder();

            escapingNeeded = false;

            for (int i = 0; i < splittedString.Length; i++)
            {
                string escapedLabel;
                bool labelEscapingNeeded;

                // The "port-" exception to the 'p' escape applies only to the first label of the
                // first name part.
                DnsNameConvertStatus status = EscapeDnsLabel(
                    splittedString[i],
                    out escapedLabel,
                    out labelEscapingNeeded,
                    firstNamePart && i == 0);

                if (status != DnsNameConvertStatus.NoError)
                {
                    output = null;
                    return status;
                }
                else
                {
                    if (labelEscapingNeeded)
                    {
                        escapingNeeded = true;
                    }

                    outputTmp.Append(escapedLabel);

                    // add a dot to all labels but the last
                    if (i < splittedString.Length - 1)
                    {
                        outputTmp.Append(c_Dot);
                    }
                }
            }

            output = outputTmp.ToString();
            return DnsNameConvertStatus.NoError;
        }

        /// <summary>
        /// Escapes the specified label according to the encoding rules in the MS-ADTS.doc (2.8.1.4.2).<para/>
        /// </summary>
        /// <param name="input">Input label</param>
        /// <param name="output">Escaped output label</param>
        /// <param name="escapingNeeded">True if escaping is needed</param>
        /// <param name="firstLabel">True if this is the very first part of the complete Station name.</param>
        /// <returns>Error code</returns>
        private static DnsNameConvertStatus EscapeDnsLabel(
            string input,
            out string output,
            out bool escapingNeeded,
            bool firstLabel)
        {
            Initialize();

            StringBuilder outputTmp = new StringBuilder();

            escapingNeeded = false;

            // special case for the empty string
            if (input.Length == 0)
            {
                escapingNeeded = true;
                string res;
                s_DnsLabelEscapeTable.TryGetValue(string.Empty, out res);
                outputTmp.Append(c_DnsLabelEscapeChar);
                outputTmp.Append(res);
            }

            for (int i = 0; i < input.Length; i++)
            {
                // most chars are only one position,
                // some signs from above 65535 are two positions
                int charPosItr = 1;

                string temp;
                if (s_DnsLabelEscapeTable.TryGetValue(input[i].ToString(), out temp))
                {
                    // A table character stays unescaped when it is a '-' not at either end, a
                    // digit not at the start, or a 'p'. A 'p' is escaped only at the start of a
                    // first label that matches "port-" followed by digits only or at least three
                    // digits.
                    if (input[i] == '-' && i != 0 && i != input.Length - 1
                        || Char.IsDigit(input[i]) && i != 0
                        || (input[i] == 'p' && !(firstLabel && i == 0 && Regex.Match(input, "^port-(\\d*$|\\d{3})").Success)))
                    {
                        outputTmp.Append(input[i]);
                    }
                    else
                    {
                        outputTmp.Append(c_DnsLabelEscapeChar);
                        outputTmp.Append(temp);

                        // Escaping only 'x' as "xx" does not by itself trigger the CRC.
                        if (temp != c_DnsLabelEscapeChar.ToString()) // the escaped escape character alone needs no CRC
                            escapingNeeded = true;
                    }
                }
                else if (!char.IsLetterOrDigit(input[i]) && input[i] != '-' && input[i] != '.')
                {
                    escapingNeeded = true;

                    if (char.IsHighSurrogate(input[i]))
                    {
                        // high pair without low pair is not allowed
                        if (i + 1 >= input.Length
                            || !char.IsLowSurrogate(input[i + 1]))
                        {
                            output = null;
                            return DnsNameConvertStatus.InvalidUnicodeString;
                        }
                        else
                        {
                            // A surrogate pair is encoded as one 4-byte UTF-8 sequence, and the
                            // loop skips the low half.
                            charPosItr = 2;
                        }
                    }

                    byte[] c = new byte[4];
                    // The 4-byte buffer fits one BMP character or one surrogate pair. A lone low
                    // surrogate is encoded by the default encoder as the replacement character.
                    int numBytes = s_Utf8Encoder.GetBytes(input, i, charPosItr, c, 0);

                    outputTmp.Append(c_DnsLabelEscapeChar);
                    outputTmp.Append(c_DnsLabelSpecialCharEscapeChar);

                    for (int j = 0; j < numBytes; j++)
                    {
                        // maximum 8 hex chars
                        outputTmp.Append(String.Format("{0:x2}", c[j]));
                    }
                }
                else
                {
                    outputTmp.Append(input[i]);
                }

                // increase itr the actual char charPosItr
                i += charPosItr - 1;
            }

            output = outputTmp.ToString();

            return DnsNameConvertStatus.NoError;
        }

        /// <summary>
        /// Calculates the checksum of an UTF8-encoded DNS string.
        /// </summary>
        /// <param name="input">Input string</param>
        /// <returns>CRC of the input string</returns>
        private static string CalculateCrc(string input)
        {
            Initialize();

            byte[] bytes = s_Utf8Encoder.GetBytes(input);
            ulong crc = CrcUtilities.CalculateCrc(bytes);

            // Invariant Culture can be used, since Profinet Station Naming is not culture dependent
            return string.Format(CultureInfo.CurrentCulture, "{0:x4}", crc);
        }
        #endregion
    }
}
