using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols.Profibus
{
    /// <summary>
    /// Helper methods to parse the raw data received by Profibus read
    /// </summary>
    public static class DataParser
    {
        /// <summary>
        /// Parses the counter variable of the header datasets and converts it to a number
        /// </summary>
        /// <param name="data">raw data to be parsed</param>
        /// <returns>Number of records stored in the data</returns>
        public static int GetNumberOfRecords(string data)
        {
            // The record count is the single byte at byte position 6, i.e. hex characters 12 and
            // 13; a reply shorter than 14 characters throws.
            return System.Int32.Parse(data.Substring(12, 2), System.Globalization.NumberStyles.HexNumber);
        }

        /// <summary>
        /// Parses the oid of the data and converts it to a number.
        /// </summary>
        /// <param name="data">raw data to be parsed</param>
        /// <returns>The OID of the data</returns>
        public static System.UInt32 GetOidOfFirstRecord(string data)
        {
            // The OID is the four bytes at byte positions 2 to 5, hex characters 4 to 11, read as
            // one big-endian number.
            return System.UInt32.Parse(data.Substring(4, 8), System.Globalization.NumberStyles.HexNumber);
        }

        /// <summary>
        /// Takes the whole raw data string and returns an array of UInt16 including only the
        /// sub part given by offset and count.
        /// </summary>
        /// <param name="data">Listo of arrays containing the informations as byte arrays.</param>
        /// <param name="offset">Number of Byte, the reading should start inside the byte[]</param>
        /// <param name="count">Number of 16 Bit values to be read</param>
        /// <returns></returns>
        public static System.UInt16[] ToUShortArray(string data, System.UInt16 offset, System.UInt16 count)
        {            
            // Each word is four hex characters; a reply ending in a lone byte gets a zero low
            // byte, e.g. "12AB34" becomes "12AB3400".
            if (data.Length % 4 == 2)
            {
                data += "00";  // complete the last two bytes
            }

            // Words past the end of the reply read as zero instead of throwing, e.g. Offset 1 and
            // Count 2 on "ABCD" pad to 12 characters and give 0, 0.
            if (data.Length < 4 * (offset + count))
            {
                data = data.PadRight(4 * (offset + count), '0');
            }

            System.UInt16[] result = new System.UInt16[count];
            for (int i = 0; i < count; i++)
            {
                string parsedData = data.Substring(4 * (offset + i), 4);
                result[i] = System.UInt16.Parse(parsedData, System.Globalization.NumberStyles.HexNumber);
            }

            return result;
        }

        /// <summary>
        /// Takes the raw data string and returns it as byte array, the result will have greater size, because
        /// the function adds the two bytes for the columner at the beginning of the array.
        /// </summary>
        /// <param name="data">Listo of arrays containing the informations as byte arrays.</param>
        /// <returns></returns>
        public static Byte[] ToByteArray(string data)
        {
            // The byte array is two bytes longer than the data; bytes 0 and 1 stay zero and the
            // parsed bytes start at index 2. An odd trailing hex character is dropped.
            Byte[] result = new Byte[(data.Length / 2) + 2]; // + 2 to add the two leading bytes for the counter

            for (int i = 2; i < result.Length; ++i)
            {
                result[i] = System.Byte.Parse(data.Substring((i - 2) * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }

            return result;
        }

        /// <summary>
        /// Extracts the OIDs from the given string and returns the result as list of byte[]. The
        /// offset for the columner of the records is fixed in DomPure.
        /// </summary>
        /// <param name="data">String containing the informations to be extracted.</param>
        /// <returns></returns>
        public static IList<Byte[]> ToByteListArrayFromOIDString(string data)
        {
            // Byte 6 holds the number of OIDs; a count of 0 returns null rather than an empty
            // list.
            int numberOfRecords = System.Int32.Parse(data.Substring(12, 2), System.Globalization.NumberStyles.HexNumber);
            if (numberOfRecords == 0)
            {
                return null;
            }

            // The first OID's length byte is at byte position 7, right after the count byte.
            int beginOfOids = 7;
            IList<Byte[]> result = new List<Byte[]>();
            for (int i = 0; i < numberOfRecords; i++)
            {
                if ((beginOfOids + 1) * 2 > data.Length)
                {
                    // problem on connection, do not parse the broken string
                    break;
                }

                // The length byte counts itself, so an OID with length byte 04 has three bytes of
                // data.
                int oidLength = System.Byte.Parse(data.Substring(beginOfOids * 2, 2), System.Globalization.NumberStyles.HexNumber) - 1;
                // A length byte of 0 or one that runs past the end stops parsing, and the OIDs
                // found so far are returned.
                if (oidLength < 0 || oidLength >= (data.Length / 2) - beginOfOids)
                {
                    // problem on connection, do not parse the broken string
                    break;
                }

                Byte[] oid = new Byte[oidLength];

                for (int j = 0; j < oid.Length; j++)
                {
                    // byte for counter of each oid is at position 7, Oid bytes start at position 7 + 1
                    oid[j] = System.Byte.Parse(data.Substring((beginOfOids + 1 + j) * 2, 2), System.Globalization.NumberStyles.HexNumber);
                }

                result.Add(oid);
                // Moves past the OID bytes and the length byte to reach the next length byte.
                beginOfOids += oid.Length + 1; // one more position for the byte containing the counter
            }

            return result;
        }

        /// <summary>
        /// Extracts the DP diag16 timestamps from the given raw string. The offset
        /// for the columner and the first timestamp is fixed, all other timestamps are 
        /// read directly with a 4 Byte offset
        /// </summary>
        /// <param name="data">String containing the informations to be extracted.</param>
        /// <returns></returns>
        public static IList<Byte[]> ToByteListArrayFromCounterStringWithFixLength(string data)
        {
            IList<Byte[]> result = new List<Byte[]>();

            // diag 16 is fixed to 10 records
            for (int i = 0; i < 10; i++)
            {
                // Record i covers bytes 9+4i to 12+4i, so a record is taken only if all four bytes
                // are present, e.g. the first needs at least 26 hex characters.
                if ((9 + ((i + 1) * 4)) * 2 > data.Length)
                {
                    // problem on connection, do not parse the broken string
                    break;
                }

                Byte[] timestamps = new Byte[4];
                for (int j = 0; j < timestamps.Length; j++)
                {
                    timestamps[j] = System.Byte.Parse(data.Substring((9 + (i * 4) + j) * 2, 2), System.Globalization.NumberStyles.HexNumber);
                }

                result.Add(timestamps);
            }

            return result;
        }

        /// <summary>
        /// Extracts the remanence counters from the given raw string. The offset
        /// for the columner and the first counter is fixed, all other counters are 
        /// read directly with a 41 Byte offset. Every record consists of nine bytes of timestamp
        /// and 32 bytes of timedata.
        /// </summary>
        /// <param name="data">String containing the informations to be extracted.</param>
        /// <returns></returns>
        public static IList<Byte[]> ToByteListArrayFromCounterStringWithVariableLength(string data)
        {
            // Byte 6 holds the number of counter records; a count of 0 returns null rather than an
            // empty list.
            int numberOfCounters = System.Int32.Parse(data.Substring(12, 2), System.Globalization.NumberStyles.HexNumber);
            if (numberOfCounters == 0)
            {
                return null;
            }

            IList<Byte[]> result = new List<Byte[]>();
            int recordSize = 41; // 9 (time) + 32 (counter)
            int startCounterRead = 7; // fixed offset for bytes showing counter of counters plus two bytes dummy
            for (int i = 0; i < numberOfCounters; i++)
            {
                // Records are 41 bytes each from byte 7; only complete records are taken, e.g. the
                // first needs 96 hex characters.
                if ((startCounterRead + ((i + 1) * recordSize)) * 2 > data.Length)
                {
                    // problem on connection, do not parse the broken string
                    break;
                }

                Byte[] counter = new Byte[recordSize];
                for (int j = 0; j < counter.Length; j++)
                {
                    counter[j] = System.Byte.Parse(data.Substring((startCounterRead + (i * recordSize) + j) * 2, 2), System.Globalization.NumberStyles.HexNumber);
                }

                result.Add(counter);
            }

            return result;
        }

        /// <summary>
        /// Takes the whole raw data string and returns a list of byteArrays, the result starts with only
        /// the sub part given by offset.
        /// </summary>
        /// <param name="data">Listo of arrays containing the informations as byte arrays.</param>
        /// <param name="offset">Number of Byte, the splitting should start inside the byte[]</param>
        /// <returns></returns>
        public static IList<Byte[]> ToByteArrayList(string data, int offset)
        {
            int startOffset = offset * 2;
            List<Byte[]> result = new List<Byte[]>();
            while (startOffset < data.Length)
            {
                if (startOffset + 2 > data.Length)
                {
                    // problem on connection, do not parse the broken string
                    break;
                }

                // the first char give us the number of part, this char has to be considered when extracting Bytes.
                byte numberOfBytesOfResult = System.Byte.Parse(data.Substring(startOffset, 2), System.Globalization.NumberStyles.HexNumber);
                // The leading byte counts itself, so length 05 yields four bytes; a length of 0 or
                // one that runs past the end stops parsing.
                if (numberOfBytesOfResult == 0 || startOffset + (numberOfBytesOfResult * 2) > data.Length)
                {
                    // problem on connection, do not parse the broken string
                    break;
                }

                Byte[] resultByteArray = new Byte[numberOfBytesOfResult - 1];

                int j = 0;
                int startInByteArray = startOffset + 2; // + 2 because we already know, that we need an offset of 2
                for (; j < resultByteArray.Length; j++)
                {
                    resultByteArray[j] = System.Byte.Parse(data.Substring(startInByteArray, 2), System.Globalization.NumberStyles.HexNumber);
                    startInByteArray += 2;
                }

                result.Add(resultByteArray);
                // Moves past the whole record, including its length byte, to the next length byte.
                startOffset += numberOfBytesOfResult * 2;
            }

            return result;
        }
    }
}
