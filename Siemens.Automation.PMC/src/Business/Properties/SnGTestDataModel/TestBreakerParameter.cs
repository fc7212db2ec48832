/*
 * Holds one breaker data point record (a ushort id, a length-prefixed description and
 * length-prefixed data) and converts it between a byte layout, a parameter item and Modbus
 * register words. The byte-array constructor parses the layout starting at an offset, while
 * GetSize and GetBinary give its size and write it back in the same field order. GetModbusData
 * finds a conversion entry by the id in hex, decodes Data according to the entry's internal type,
 * divides by its factor and emits transport words, adding four timestamp words for timestamp
 * types. Equality and hashing cover all five fields, comparing the arrays by content.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using log4net;

using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;

namespace Siemens.Automation.PMC.Business.Properties.SnGTestDataModel
{
    public class TestBreakerParameter : IEquatable<TestBreakerParameter>
    {
        /// <summary>
        /// One logger shared by all instances, named after the declaring type.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ushort DataPointId { get; set; }

        /// <summary>
        /// Number of description bytes in the binary layout; read before the description so the
        /// parser knows how far to skip.
        /// </summary>
        public ushort Length1 { get; set; }

        public byte[] DataPointDescription { get; set; }

        /// <summary>
        /// Number of data bytes in the binary layout, read just before Data.
        /// </summary>
        public ushort Length2 { get; set; }

        public byte[] Data { get; set; }

        public TestBreakerParameter()
        {
        }

        /// <summary>
        /// Reads id (2 bytes), Length1 (2), the description (Length1 bytes), Length2 (2) and the
        /// data (Length2 bytes) in BitConverter's platform byte order. Example: offset 10 and
        /// Length1 4 put the description at 14 to 17, Length2 at 18 and the data from 20.
        /// </summary>
        public TestBreakerParameter(byte[] content, int offset = 0)
        {
            try
            {
                var contentIndex = offset;
                DataPointId = BitConverter.ToUInt16(content, contentIndex);
                contentIndex += sizeof(ushort);
                Length1 = BitConverter.ToUInt16(content, contentIndex);
                contentIndex += sizeof(ushort);
                // Take returns fewer bytes without error when content ends early, so the array can
                // be shorter than Length1; only the BitConverter reads can raise the caught
                // exception.
                DataPointDescription = content.Skip(contentIndex).Take(Length1).ToArray();
                contentIndex += Length1;
                Length2 = BitConverter.ToUInt16(content, contentIndex);
                contentIndex += sizeof(ushort);
                Data = content.Skip(contentIndex).Take(Length2).ToArray();
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Logs up to 20 bytes from the offset to show where parsing failed, then rethrows
                // wrapped as a corrupted log file exception with the original as inner exception.
                s_Logger.ErrorFormat("Exception while parsing TestBreakerParameter, trying to get 20 bytes content from offset {0}: {1}", offset, content.Skip(offset).Take(20).ToString(",", null));
                throw new TestLogFile.CorruptedTdTestLogFileException("Exception while parsing TestBreakerParameter", ex);
            }
        }

        /// <summary>
        /// Builds a record from a parameter item, with the source id as DataPointId and the
        /// description and text as the two byte arrays.
        /// </summary>
        public TestBreakerParameter(IParameterSetItem parameter, int sourceId)
        {
            try
            {
                DataPointId = (ushort)sourceId;
                // Length1 follows the description's length and Length2 the data's, so GetSize and
                // GetBinary of a record built here match the arrays they write.
                DataPointDescription = parameter.Description.ToByteArray();
                Length1 = (ushort)DataPointDescription.Length;
                Data = parameter.Text.ToByteArray();
                Length2 = (ushort)Data.Length;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                throw new TestLogFile.CorruptedTdTestLogFileException("Exception while parsing TestBreakerParameter", ex);
            }
        }

        /// <summary>
        /// All five fields must match; the arrays are compared element by element, not by
        /// reference.
        /// </summary>
        public bool Equals(TestBreakerParameter other)
        {
            return DataPointId == other.DataPointId
                   && Length1 == other.Length1
                   && DataPointDescription.SequenceEqual(other.DataPointDescription)
                   && Length2 == other.Length2
                   && Data.SequenceEqual(other.Data);
        }

        public ushort[] GetModbusData()
        {
            var result = new List<ushort>();
            InternalToExternalConversionInfos.ConversionInfo conversionInfo;

            // The key is the id in uppercase hex without padding, e.g. id 26 gives "0x1A"; with no
            // entry the method returns an empty array.
            InternalToExternalConversionInfos.DataPointConversionInfos.TryGetValue("0x" + DataPointId.ToString("X"), out conversionInfo);

            if (conversionInfo == null)
            {
                return result.ToArray();
            }

            string internalDpsDataType = conversionInfo.InternalDpsDataType;

            try
            {
                // A "_TS" suffix is removed so the value part is decoded by its base type, e.g.
                // "U32_TS" as "U32"; the timestamp is appended later from the unmodified type
                // name.
                if (internalDpsDataType.EndsWith("_TS"))
                {
                    internalDpsDataType = internalDpsDataType.Substring(0, internalDpsDataType.Length - "_TS".Length);
                }

                if (internalDpsDataType == "U8")
                {
                    // The single byte is widened with a zero high byte, giving 0 to 255 on a
                    // little-endian platform. Example: Data[0] 200 and Factor 10 give 20.0.
                    double tempValue = BitConverter.ToUInt16(new[] { Data[0], (byte)0 }, 0) / conversionInfo.Factor;
                    if (conversionInfo.ExternalDpsDataType == "FP32")
                    {
                        result.AddRange(TransportValueConverter.FloatToTransportValue((float)tempValue));
                    }
                    else
                    {
                        result.AddRange(TransportValueConverter.UInt16ToTransportValue((ushort)tempValue));
                    }
                }
                else if (internalDpsDataType == "S8")
                {
                    // The sign bit goes to the top of the high byte and the other seven bits stay
                    // in the low byte before the Int16 read.
                    byte signed = (byte)(0x80 & (Data[0]));
                    byte byteValue = (byte)(0x7F & (Data[0]));
                    double sByteValue = BitConverter.ToInt16(new[] { byteValue, signed }, 0) / conversionInfo.Factor;
                    if (conversionInfo.ExternalDpsDataType == "FP32")
                    {
                        result.AddRange(TransportValueConverter.FloatToTransportValue((float)sByteValue));
                    }
                    else
                    {
                        result.AddRange(TransportValueConverter.Int16ToTransportValue((short)sByteValue));
                    }
                }
                else if (internalDpsDataType == "U16")
                {
                    // Reads the first two bytes; the integer cast below truncates toward zero, so
                    // 1234 with Factor 10 gives 123.4 as FP32 but 123 as UInt16.
                    double temp = BitConverter.ToUInt16(Data, 0) / conversionInfo.Factor;
                    if (conversionInfo.ExternalDpsDataType == "FP32")
                    {
                        result.AddRange(TransportValueConverter.FloatToTransportValue((float)temp));
                    }
                    else
                    {
                        result.AddRange(TransportValueConverter.UInt16ToTransportValue((ushort)temp));
                    }
                }
                else if (internalDpsDataType == "S16")
                {
                    // Signed 16-bit values are always sent as Int16 whatever the external type.
                    double temp = BitConverter.ToInt16(Data, 0) / conversionInfo.Factor;
                    result.AddRange(TransportValueConverter.Int16ToTransportValue((short)temp));
                }
                else if (internalDpsDataType == "U32")
                {
                    // Only U32 can go out as FP32, FP64 or UInt32, picked by the external type.
                    double temp = BitConverter.ToUInt32(Data, 0) / conversionInfo.Factor;
                    if (conversionInfo.ExternalDpsDataType == "FP32")
                    {
                        result.AddRange(TransportValueConverter.FloatToTransportValue((float)temp));
                    }
                    else if (conversionInfo.ExternalDpsDataType == "FP64")
                    {
                        result.AddRange(TransportValueConverter.DoubleToTransportValue(temp));
                    }
                    else
                    {
                        result.AddRange(TransportValueConverter.UInt32ToTransportValue((uint)temp));
                    }
                }
                else if (internalDpsDataType == "S32")
                {
                    double temp = BitConverter.ToInt32(Data, 0) / conversionInfo.Factor;
                    if (conversionInfo.ExternalDpsDataType == "FP32")
                    {
                        result.AddRange(TransportValueConverter.FloatToTransportValue((float)temp));
                    }
                    else
                    {
                        result.AddRange(TransportValueConverter.Int32ToTransportValue((int)temp));
                    }
                }
                else if (internalDpsDataType == "U64")
                {
                    double temp = BitConverter.ToUInt64(Data, 0) / conversionInfo.Factor;
                    if (conversionInfo.ExternalDpsDataType == "FP64")
                    {
                        result.AddRange(TransportValueConverter.DoubleToTransportValue(temp));
                    }
                    else
                    {
                        result.AddRange(TransportValueConverter.UInt64ToTransportValue((ulong)temp));
                    }
                }
                else if (internalDpsDataType == "S64")
                {
                    double temp = BitConverter.ToInt64(Data, 0) / conversionInfo.Factor;
                    result.AddRange(TransportValueConverter.Int64ToTransportValue((long)temp));
                }
                else if (internalDpsDataType == "FP32")
                {
                    double temp = BitConverter.ToSingle(Data, 0) / conversionInfo.Factor;
                    result.AddRange(TransportValueConverter.FloatToTransportValue((float)temp));
                }
                else if (internalDpsDataType == "FP64")
                {
                    double temp = BitConverter.ToDouble(Data, 0) / conversionInfo.Factor;
                    result.AddRange(TransportValueConverter.DoubleToTransportValue(temp));
                }
                else if (internalDpsDataType.Contains("[") || internalDpsDataType.Contains("{") || internalDpsDataType.Contains("IM"))
                {
                    // Word count rounds up, so 5 data bytes give 3 words; a missing high byte of
                    // the last word is filled with 0xFF, giving {Data[4], 0xFF} here.
                    ushort[] valueArray = new ushort[Data.Length / sizeof(ushort) + Data.Length % sizeof(ushort)];
                    for (int i = 0; i < valueArray.Length; ++i)
                    {
                        byte b1 = 2 * i + 1 <= Data.Length - 1 ? Data[2 * i + 1] : (byte)0xFF;
                        valueArray[i] = BitConverter.ToUInt16(new[] { Data[2 * i], b1 }, 0);
                    }

                    result.AddRange(valueArray);
                }

                // A plain "TS" type matches none of the branches above, so it yields only these
                // four words. The timestamp is read from the first 8 bytes of Data, also for "_TS"
                // types whose value came from those same bytes.
                if (conversionInfo.InternalDpsDataType == "TS" || conversionInfo.InternalDpsDataType.EndsWith("_TS"))
                {
                    ushort[] timestamp = new ushort[4];
                    // Each word takes two bytes with the first as the high-order byte, and the two
                    // words of each 4-byte half come out in reverse order: bytes 2-3, 0-1, 6-7,
                    // 4-5. Data shorter than 8 bytes throws here.
                    timestamp[0] = BitConverter.ToUInt16(new[] { Data[3], Data[2] }, 0);
                    timestamp[1] = BitConverter.ToUInt16(new[] { Data[1], Data[0] }, 0);
                    timestamp[2] = BitConverter.ToUInt16(new[] { Data[7], Data[6] }, 0);
                    timestamp[3] = BitConverter.ToUInt16(new[] { Data[5], Data[4] }, 0);
                    result.AddRange(timestamp);
                }
            }
            catch (Exception ex)
            {
                // Any decoding failure, such as Data too short for its type, is logged with the
                // record and type, then rethrown unchanged.
                s_Logger.ErrorFormat("Error parsing breaker parameter {0} of type {1}: {2}", this, internalDpsDataType, ex);
                throw;
            }

            return result.ToArray();
        }

        public int GetSize()
        {
            // The three 2-byte fields: id, Length1 and Length2. Example: Length1 4 and Length2 8
            // give 18.
            const int constantSize = 2 + 2 + 2;
            return constantSize + Length1 + Length2;
        }

        public IEnumerable<byte> GetBinary()
        {
            // Writes in the order the byte-array constructor reads. The length fields written are
            // the properties, so the output matches GetSize only when they equal the array
            // lengths.
            return BitConverter.GetBytes(DataPointId)
                .Concat(BitConverter.GetBytes(Length1)) // length1
                .Concat(DataPointDescription) // data point description
                .Concat(BitConverter.GetBytes(Length2)) // length2
                .Concat(Data); // data
        }

        /// <summary>
        /// Returns 16 bytes of Data starting at index 22, so Data must hold at least 38 bytes
        /// unless Length2 is 0.
        /// </summary>
        public byte[] GetSerialNumber()
        {
            return ReadCrumb(22, 16);
        }

        /// <summary>
        /// Returns one word per byte pair with the first byte high-order, and null when Data is
        /// null.
        /// </summary>
        public ushort[] GetDataWithEndianSwap()
        {
            if (Data != null)
            {
                // S71200 has different endianness -> here swap bytes
                var dataTransponseSwap = new ushort[Data.Length / sizeof(ushort) + Data.Length % sizeof(ushort)];

                for (int i = 0; i < Data.Length; i += 2)
                {
                    // For an odd trailing byte the word holds that byte in its low half on a
                    // little-endian platform; e.g. {0x12, 0x34, 0x56} becomes {0x1234, 0x0056}.
                    byte low = i + 1 < Data.Length ? Data[i] : (byte)0;
                    byte high = i + 1 < Data.Length ? Data[i + 1] : Data[i];
                    dataTransponseSwap[i / 2] = BitConverter.ToUInt16(new[] { high, low }, 0);
                }

                return dataTransponseSwap;
            }

            return null;
        }

        public override string ToString()
        {
            // Used by the error log in GetModbusData; the arrays are printed through the Utils
            // ToString extension.
            return $"{{ID={DataPointId}, Length1={Length1}, Desc={DataPointDescription.ToString(",", null)}, Length2={Length2}, Data={Data.ToString(",", null)}}}";
        }

        /// <summary>
        /// Only objects of the exact same runtime type are passed on to the typed Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (GetType() != obj.GetType())
            {
                return false;
            }

            return Equals(obj as TestBreakerParameter);
        }

        public override int GetHashCode()
        {
            // Bytes are combined by XOR, so equal records get equal hashes but byte order within
            // an array does not change the hash.
            return DataPointId.GetHashCode() ^ Length1.GetHashCode() ^ Length2.GetHashCode()
                   ^ DataPointDescription.Aggregate(0, (current, b) => current ^ b.GetHashCode())
                   ^ Data.Aggregate(0, (current, b) => current ^ b.GetHashCode());
        }

        /// <summary>
        /// Copies count bytes of Data starting at offset; when Length2 is 0 it returns count zero
        /// bytes without touching Data.
        /// </summary>
        private byte[] ReadCrumb(int offset, int count)
        {
            byte[] val = new byte[count];

            if (Length2 > 0)
            {
                for (int i = 0; i < count; ++i)
                {
                    val[i] = Data[i + offset];
                }
            }

            return val;
        }
    }
}
