/*
 * Converts between the ten .NET numeric primitives, BigEndianUShortArray and BigEndianByteArray,
 * with BigEndianByteArray at the centre of every conversion. The static Convert overloads turn a
 * value into bytes, and the static To* methods read a value back from bytes. ConvertFrom and
 * ConvertTo pick one of those helpers by runtime type, which lets the class act as a
 * TypeConverter. In every union-based helper, the first byte of the array or slice pairs with the
 * highest-numbered field of Union that is used, and the last byte pairs with B0. No state is kept,
 * so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Siemens.Automation.PMC.Utils.Converter
{
    /// <summary>
    /// As a TypeConverter it works in two different directions: ConvertFrom accepts numbers,
    /// BigEndianUShortArray or BigEndianByteArray and always yields bytes, while ConvertTo only
    /// starts from a BigEndianByteArray.
    /// </summary>
    public class BigEndianConverter : TypeConverter
    {
        /// <summary>
        /// Accepts the same twelve types that ConvertFrom handles; any other type is left to the
        /// base TypeConverter.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(Byte))
                return true;
            if (sourceType == typeof(SByte))
                return true;
            if (sourceType == typeof(Int16))
                return true;
            if (sourceType == typeof(UInt16))
                return true;
            if (sourceType == typeof(Int32))
                return true;
            if (sourceType == typeof(UInt32))
                return true;
            if (sourceType == typeof(Int64))
                return true;
            if (sourceType == typeof(UInt64))
                return true;
            if (sourceType == typeof(Single))
                return true;
            if (sourceType == typeof(Double))
                return true;
            if (sourceType == typeof(BigEndianUShortArray))
                return true;
            if (sourceType == typeof(BigEndianByteArray))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Returns true for the twelve types whatever the value is. ConvertTo only succeeds when
        /// the value is a BigEndianByteArray whose byte count fits the target, so true here does
        /// not guarantee that a conversion will work.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(Byte))
                return true;
            if (destinationType == typeof(SByte))
                return true;
            if (destinationType == typeof(Int16))
                return true;
            if (destinationType == typeof(UInt16))
                return true;
            if (destinationType == typeof(Int32))
                return true;
            if (destinationType == typeof(UInt32))
                return true;
            if (destinationType == typeof(Int64))
                return true;
            if (destinationType == typeof(UInt64))
                return true;
            if (destinationType == typeof(Single))
                return true;
            if (destinationType == typeof(Double))
                return true;
            if (destinationType == typeof(BigEndianUShortArray))
                return true;
            if (destinationType == typeof(BigEndianByteArray))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Each numeric value becomes a new BigEndianByteArray through the matching Convert
        /// overload, and a BigEndianUShortArray becomes two bytes per element. The culture argument
        /// is never used, and any value not handled here, including null, goes to the base
        /// converter.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is Byte)
                return Convert((Byte) value);
            if (value is SByte)
                return Convert((SByte) value);
            if (value is Int16)
                return Convert((Int16) value);
            if (value is UInt16)
                return Convert((UInt16) value);
            if (value is Int32)
                return Convert((Int32) value);
            if (value is UInt32)
                return Convert((UInt32) value);
            if (value is Int64)
                return Convert((Int64) value);
            if (value is UInt64)
                return Convert((UInt64) value);
            if (value is Single)
                return Convert((Single) value);
            if (value is Double)
                return Convert((Double) value);
            if (value is BigEndianUShortArray)
                return Convert((BigEndianUShortArray) value);
            // A byte array is returned as the same instance. ConvertTo differs: it builds a new
            // one through the BigEndianByteArray copy constructor.
            if (value is BigEndianByteArray)
                return value;

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Only a BigEndianByteArray source is handled here. Its byte count must match the
        /// destination width: 1 for Byte and SByte, 2 for the 16-bit types, 4 for the 32-bit types
        /// and Single, and 8 for the 64-bit types and Double. Any other count throws
        /// NotSupportedException, for example 3 bytes to Int32; other sources and destinations fall
        /// through to the base converter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destinationType)
        {
            if (value is BigEndianByteArray)
            {
                var array = (BigEndianByteArray) value;
                if (destinationType == typeof(BigEndianByteArray))
                    return new BigEndianByteArray((BigEndianByteArray) value);
                if (destinationType == typeof(Byte))
                {
                    // Example: a 2-byte array requested as Byte throws here, whereas calling
                    // ToByte directly would silently take the first byte.
                    if (array.Bytes.Length == 1)
                        return ToByte(array);
                    throw new NotSupportedException();
                }
                if (destinationType == typeof(SByte))
                {
                    if (array.Bytes.Length == 1)
                        return ToSByte(array);
                    throw new NotSupportedException();
                }
                if (destinationType == typeof(Int16))
                {
                    if (array.Bytes.Length == 2)
                        return ToShort(array);
                    throw new NotSupportedException();
                }
                if (destinationType == typeof(UInt16))
                {
                    if (array.Bytes.Length == 2)
                        return ToUInt16(array);
                    throw new NotSupportedException();
                }
                if (destinationType == typeof(Int32))
                {
                    if (array.Bytes.Length == 4)
                        return ToInt(array);
                    throw new NotSupportedException();
                }
                if (destinationType == typeof(UInt32))
                {
                    if (array.Bytes.Length == 4)
                        return ToUInt32(array);
                    throw new NotSupportedException();
                }
                if (destinationType == typeof(Int64))
                {
                    if (array.Bytes.Length == 8)
                        return ToLong(array);
                    throw new NotSupportedException();
                }
                if (destinationType == typeof(UInt64))
                {
                    if (array.Bytes.Length == 8)
                        return ToULong(array);
                    throw new NotSupportedException();
                }
                if (destinationType == typeof(Single))
                {
                    if (array.Bytes.Length == 4)
                        return ToFloat(array);
                    throw new NotSupportedException();
                }
                if (destinationType == typeof(Double))
                {
                    if (array.Bytes.Length == 8)
                        return ToDouble(array);
                    throw new NotSupportedException();
                }
                if (destinationType == typeof(BigEndianUShortArray))
                {
                    // Any even count works, including zero, which yields an empty
                    // BigEndianUShortArray. A count of 3 throws because the last byte would have
                    // no partner.
                    if (array.Bytes.Length%2 == 0)
                        return ToBigEndianUShortArray(array);
                    throw new NotSupportedException();
                }
                else
                    return base.ConvertTo(context, culture, value, destinationType);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Validity is judged by type alone. A 3-byte BigEndianByteArray counts as valid even
        /// though no numeric conversion in ConvertTo accepts 3 bytes.
        /// </summary>
        public override bool IsValid(ITypeDescriptorContext context, Object value)
        {
            if (value is Byte
                || value is SByte
                || value is Int16
                || value is UInt16
                || value is Int32
                || value is UInt32
                || value is Int64
                || value is UInt64
                || value is Single
                || value is Double
                || value is BigEndianByteArray
                || value is BigEndianUShortArray)
                return true;

            return base.IsValid(context, value);
        }

        /// <summary>
        /// Reads only the first byte, so a longer array passed here directly is not rejected; the
        /// length check lives in ConvertTo.
        /// </summary>
        public static byte ToByte(BigEndianByteArray array)
        {
            return array.Bytes[0];
        }

        public static sbyte ToSByte(BigEndianByteArray array)
        {
            // Outside a checked context the cast keeps the bit pattern, so 0xFF reads as -1.
            return (sbyte) array.Bytes[0];
        }

        /// <summary>
        /// Index 1 goes to B0 and index 0 goes to B1, the same positions Convert(short) writes
        /// from, and the result is read through the Short view of Union. Any bytes after index 1
        /// are never read.
        /// </summary>
        public static short ToShort(BigEndianByteArray array)
        {
            var union = new Union
            {
                B0 = array[1],
                B1 = array[0]
            };
            return union.Short;
        }

        public static ushort ToUInt16(BigEndianByteArray array)
        {
            var union = new Union
            {
                B0 = array[1],
                B1 = array[0]
            };
            return union.UShort;
        }

        /// <summary>
        /// Reads a pair starting at offset in a plain byte array, so a buffer can be decoded
        /// without first wrapping it. offset + 1 must be inside the array, or indexing throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static ushort ToUInt16(Byte[] array, int offset = 0)
        {
            var union = new Union
            {
                B0 = array[1 + offset],
                B1 = array[offset]
            };
            return union.UShort;
        }

        /// <summary>
        /// Four bytes go into B0 to B3 in reverse: index 3 to B0 and index 0 to B3. ToUInt32 and
        /// ToFloat use the same placement and differ only in the view they return.
        /// </summary>
        public static int ToInt(BigEndianByteArray array)
        {
            var union = new Union
            {
                B0 = array[3],
                B1 = array[2],
                B2 = array[1],
                B3 = array[0]
            };
            return union.Int;
        }

        public static uint ToUInt32(BigEndianByteArray array)
        {
            var union = new Union
            {
                B0 = array[3],
                B1 = array[2],
                B2 = array[1],
                B3 = array[0]
            };
            return union.UInt;
        }

        /// <summary>
        /// Same placement as ToUInt32(BigEndianByteArray), but read from offset in a raw buffer;
        /// for example, offset 4 reads bytes 4 to 7. offset + 3 must lie inside the array.
        /// </summary>
        public static uint ToUInt32(Byte[] array, int offset = 0)
        {
            var union = new Union
            {
                B0 = array[3 + offset],
                B1 = array[2 + offset],
                B2 = array[1 + offset],
                B3 = array[0 + offset]
            };
            return union.UInt;
        }

        public static long ToLong(BigEndianByteArray array)
        {
            var union = new Union
            {
                B0 = array[7],
                B1 = array[6],
                B2 = array[5],
                B3 = array[4],
                B4 = array[3],
                B5 = array[2],
                B6 = array[1],
                B7 = array[0]
            };
            return union.Long;
        }

        public static ulong ToULong(BigEndianByteArray array)
        {
            var union = new Union
            {
                B0 = array[7],
                B1 = array[6],
                B2 = array[5],
                B3 = array[4],
                B4 = array[3],
                B5 = array[2],
                B6 = array[1],
                B7 = array[0]
            };
            return union.ULong;
        }

        public static float ToFloat(BigEndianByteArray array)
        {
            var union = new Union
            {
                B0 = array[3],
                B1 = array[2],
                B2 = array[1],
                B3 = array[0]
            };
            return union.Float;
        }

        public static float ToFloat(Byte[] array, int offset = 0)
        {
            var union = new Union
            {
                B0 = array[3 + offset],
                B1 = array[2 + offset],
                B2 = array[1 + offset],
                B3 = array[0 + offset]
            };
            return union.Float;
        }

        public static double ToDouble(BigEndianByteArray array)
        {
            var union = new Union
            {
                B0 = array[7],
                B1 = array[6],
                B2 = array[5],
                B3 = array[4],
                B4 = array[3],
                B5 = array[2],
                B6 = array[1],
                B7 = array[0]
            };
            return union.Double;
        }

        /// <summary>
        /// Builds each ushort by arithmetic, high byte times 256 plus low byte, with no union
        /// involved; for example, bytes 0x01 0x02 0x03 0x04 give 258 and 772. Integer division
        /// drops a trailing odd byte, which is why ConvertTo requires an even count.
        /// </summary>
        public static BigEndianUShortArray ToBigEndianUShortArray(BigEndianByteArray array)
        {
            var result = new ushort[array.Bytes.Length/2];
            for (int i = 0; i < result.Length; i++)
                result[i] = (ushort) (array.Bytes[2*i]*256 + array.Bytes[2*i + 1]);
            return new BigEndianUShortArray(result);
        }

        public static BigEndianByteArray Convert(byte value)
        {
            return new BigEndianByteArray(new[] {value});
        }

        public static BigEndianByteArray Convert(sbyte value)
        {
            // unchecked keeps the two's-complement bit pattern even in a checked build, so -1
            // becomes 0xFF and -128 becomes 0x80.
            return new BigEndianByteArray(new[] {unchecked((byte) value)});
        }

        /// <summary>
        /// Fills Union through Short and emits B1 then B0, the positions ToShort reads from index 0
        /// and index 1. The ushort, int, uint, long, ulong, float and double overloads follow the
        /// same pattern with 2, 4 or 8 fields listed from highest to lowest.
        /// </summary>
        public static BigEndianByteArray Convert(short value)
        {
            var union = new Union {Short = value};
            return new BigEndianByteArray(new[] {union.B1, union.B0});
        }

        public static BigEndianByteArray Convert(ushort value)
        {
            var union = new Union {UShort = value};
            return new BigEndianByteArray(new[] {union.B1, union.B0});
        }

        public static BigEndianByteArray Convert(int value)
        {
            var union = new Union {Int = value};
            return new BigEndianByteArray(new[] {union.B3, union.B2, union.B1, union.B0});
        }

        public static BigEndianByteArray Convert(uint value)
        {
            var union = new Union {UInt = value};
            return new BigEndianByteArray(new[] {union.B3, union.B2, union.B1, union.B0});
        }

        public static BigEndianByteArray Convert(long value)
        {
            var union = new Union {Long = value};
            return new BigEndianByteArray(new[] {union.B7, union.B6, union.B5, union.B4, union.B3, union.B2, union.B1, union.B0});
        }

        public static BigEndianByteArray Convert(ulong value)
        {
            var union = new Union {ULong = value};
            return new BigEndianByteArray(new[] {union.B7, union.B6, union.B5, union.B4, union.B3, union.B2, union.B1, union.B0});
        }

        public static BigEndianByteArray Convert(float value)
        {
            var union = new Union {Float = value};
            return new BigEndianByteArray(new[] {union.B3, union.B2, union.B1, union.B0});
        }

        public static BigEndianByteArray Convert(double value)
        {
            var union = new Union {Double = value};
            return new BigEndianByteArray(new[] {union.B7, union.B6, union.B5, union.B4, union.B3, union.B2, union.B1, union.B0});
        }

        public static BigEndianByteArray Convert(ushort[] bigEndianOrderedUShorts)
        {
            // An empty array gives an empty BigEndianByteArray, because the offset check allows
            // offset == Length.
            return Convert(bigEndianOrderedUShorts, 0, bigEndianOrderedUShorts.Length);
        }

        /// <summary>
        /// Splits each ushort into a high byte (value / 256) and a low byte (value % 256), so the
        /// output is twice as long as the slice.
        /// </summary>
        public static BigEndianByteArray Convert(ushort[] bigEndianOrderedUShorts, int offset, int length)
        {
            if (length < 0)
                throw new ArgumentOutOfRangeException("length", "length must not be less than zero.");

            // offset may equal the array length, so an empty slice at the end of the array is
            // accepted.
            if (offset < 0 || offset > bigEndianOrderedUShorts.Length)
                throw new ArgumentOutOfRangeException("offset", "0 <= offset <= bigEndianOrderedUShorts.Length");

            // Together with the two checks above, this keeps the loop reading only indices offset
            // to offset + length - 1.
            if (offset + length > bigEndianOrderedUShorts.Length)
                throw new ArgumentOutOfRangeException("bigEndianOrderedUShorts",
                    "array is shorter than offset + length");

            byte[] bytes = new byte[length*2];

            for (int i = offset, j = 0; i < offset + length; i++, j += 2)
            {
                // Example: 258 gives 1 then 2, and 0xABCD gives 0xAB then 0xCD. Neither cast loses
                // data, because both the quotient and the remainder fit in a byte.
                bytes[j] = (byte) (bigEndianOrderedUShorts[i]/256);
                bytes[j + 1] = (byte) (bigEndianOrderedUShorts[i]%256);
            }

            return new BigEndianByteArray(bytes);
        }

        /// <summary>
        /// A default BigEndianUShortArray has a null UShorts array, so Convert(ushort[]) throws
        /// NullReferenceException when it reads Length.
        /// </summary>
        public static BigEndianByteArray Convert(BigEndianUShortArray value)
        {
            return Convert(value.UShorts);
        }

        /// <summary>
        /// BitConverter emits bytes in host order, so reversing them gives big-endian order only on
        /// a little-endian host, where 0x1234 yields 0x12 then 0x34. The same holds for the uint
        /// overload, and the returned sequence is evaluated lazily.
        /// </summary>
        public static IEnumerable<byte> GetBytes(ushort value)
        {
            return BitConverter.GetBytes(value).Reverse();
        }

        public static IEnumerable<byte> GetBytes(uint value)
        {
            return BitConverter.GetBytes(value).Reverse();
        }
    }
}
