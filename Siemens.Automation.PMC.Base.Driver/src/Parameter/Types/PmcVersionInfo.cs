/*
 * Holds a version as a byte array whose first byte is 'V' and turns it into text such as V1.2.3
 * through the nested type converter. ToString uses the converter in two steps. ConvertFrom reduces
 * the instance to a plain BigEndianByteArray, and ConvertTo checks for exactly four bytes with a
 * leading 0x56 before building the string. The converter can also turn a four-byte
 * BigEndianByteArray into a PmcVersionInfo, but it rejects strings as input with
 * NotSupportedException.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;

using Siemens.Automation.PMC.Base.Driver.Helpers.Converter;

namespace Siemens.Automation.PMC.Base.Driver.Parameter.Types
{
    /// <summary>
    /// Provides a more flexible data type
    /// </summary>
    [DataContract(Name = "PmcVersionInfo")]
    [TypeConverter(typeof(PmcVersionInfo.PmcVersionInfoTypeConverter))]
    public class PmcVersionInfo : BigEndianByteArray
    {
        /// <summary>
        /// The default value is 'V' followed by three zero bytes, so ToString on a new instance
        /// yields V0.0.0.
        /// </summary>
        public PmcVersionInfo()
            : base(new Byte[] { 0x56, /* V */
                                0x00, 
                                0x00, 
                                0x00})
        { }

        /// <summary>
        /// Goes through the BigEndianByteArray constructor, so the new instance gets its own buffer
        /// filled with the source's bytes.
        /// </summary>
        public PmcVersionInfo(PmcVersionInfo value)
            : this((BigEndianByteArray)value)
        {
            // No need to do anything here
        }

        /// <summary>
        /// Allocates a buffer of the source's length and copies every byte into it. Length is not
        /// checked here, so arrays that are not four bytes long are accepted, but converting them
        /// to a string later throws NotSupportedException.
        /// </summary>
        public PmcVersionInfo(BigEndianByteArray array)
            : base(new Byte[array.Bytes.Length])
        {
            Array.Copy(array.Bytes, bytes, bytes.Length);
        }

        public override string ToString()
        {
            PmcVersionInfoTypeConverter converter = new PmcVersionInfoTypeConverter();

            // Convert now from 'self' to a plain BigEndianByteArray.
            object value = converter.ConvertFrom(null, null, this);
            // Succeeds only if this instance holds four bytes and starts with 0x56. Otherwise the
            // NotSupportedException thrown by ConvertTo propagates out of ToString.
            return (string)converter.ConvertTo(null, null, value, typeof(string));
        }

        public class PmcVersionInfoTypeConverter : BigEndianConverter
        {
            public PmcVersionInfoTypeConverter()
                : base()
            { }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                // Accepting PmcVersionInfo as a source lets ConvertFrom reduce an instance to a
                // plain BigEndianByteArray. Every other source type is left to BigEndianConverter.
                if (sourceType == typeof(PmcVersionInfo))
                    return true;

                return base.CanConvertFrom(context, sourceType);
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(string))
                    return true;
                else if (destinationType == typeof(PmcVersionInfo))
                    return true;

                return base.CanConvertTo(context, destinationType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context,CultureInfo culture, object value)
            {
                // Parsing is not supported, so text cannot be turned back into a version through
                // this converter.
                if (value is string)
                {
                    throw new NotSupportedException();
                }
                else if (value is PmcVersionInfo)
                {
                    return Convert((PmcVersionInfo)value);
                }

                return base.ConvertFrom(context, culture, value);
            }
            
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
            {
                // Any BigEndianByteArray, including a PmcVersionInfo, takes this branch.
                // Destination types other than string and PmcVersionInfo fall through to the base
                // converter.
                if (value is BigEndianByteArray)
                {
                    BigEndianByteArray array = (BigEndianByteArray)value;

                    if (destinationType == typeof(string))
                    {
                        // A length other than four is rejected rather than truncated or padded.
                        if (array.Bytes.Length == 4)
                        {
                            return ToString(array);
                        }
                        else
                        {
                            throw new NotSupportedException();
                        }
                    }
                    else if (destinationType == typeof(PmcVersionInfo))
                    {
                        if (array.Bytes.Length == 4)
                        {
                            return ToVersionInfo(array);
                        }
                        else
                        {
                            throw new NotSupportedException();
                        }
                    }
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }

            private object Convert(PmcVersionInfo versionInfo)
            {
                return new BigEndianByteArray((BigEndianByteArray)versionInfo);
            }

            private object ToString(BigEndianByteArray array)
            {
                // Check whether this array represents a VersionInfo
                if (array[0] == 0x56 /* V */)
                {
                    // Example: bytes 0x56, 0x01, 0x02, 0x03 produce "V1.2.3", because each later
                    // byte is appended as a number with dots between them.
                    StringBuilder builder = new StringBuilder("V");
                    builder.Append(array[1]);
                    builder.Append(".");
                    builder.Append(array[2]);
                    builder.Append(".");
                    builder.Append(array[3]);

                    return builder.ToString();
                }
                else
                {
                    // A first byte other than 0x56 means the array does not hold a version value.
                    throw new NotSupportedException();
                }
            }

            private object ToVersionInfo(BigEndianByteArray array)
            {
                // ConvertTo has already checked the length, so the instance created here always
                // holds four bytes.
                return new PmcVersionInfo(array);
            }
        }
    }
}
