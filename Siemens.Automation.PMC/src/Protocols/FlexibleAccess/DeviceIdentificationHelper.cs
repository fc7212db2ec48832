/*
 * Converts identification data held as 16-bit words into byte arrays: a name text looked up from
 * the order number in the data, and a fixed-size block of software and bootloader version bytes.
 * Both methods unpack the words into bytes the same way.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Protocols.Profibus;

namespace Siemens.Automation.PMC.Protocols.FlexibleAccess
{
    static class DeviceIdentificationHelper
    {
        /// <summary>
        /// Method to create a device name from the identification data (IM_0)
        /// </summary>
        public static byte[] GetDeviceNameString(ushort[] IM0Data)
        {
            // Unpacks each word high byte first, so 0x1234 becomes 0x12 then 0x34; the byte
            // offsets used below index into this array.
            var rawData = new byte[IM0Data.Length * 2];
            for (var i = 0; i < IM0Data.Length; i++)
            {
                rawData[i * 2] = (byte)(IM0Data[i] >> 8);
                rawData[i * 2 + 1] = (byte)(IM0Data[i] & 0xFF);
            }
            // Bytes 2 to 21 hold the order number as ASCII, and Trim drops leading and trailing
            // whitespace before the lookup.
            var mlfb = System.Text.Encoding.ASCII.GetString(rawData, 2, 20).Trim();
            var data = TypeIdExtensions.GetDefaultText(TypeId.FromMlfb(mlfb)).ToCharArray();
            var retdata = new byte[data.Length];
            for (var i=0; i< data.Length; i++)
            {
                // Each character is narrowed to its low 8 bits.
                retdata[i] = (byte)data[i];
            }
            return retdata;
        }

        public static byte[] GetSoftwareAndBootloaderVersion(ushort[] IM0Data, ushort[] bootloaderVersion)
        {
            var rawData = new byte[IM0Data.Length * 2];
            for (var i = 0; i < IM0Data.Length; i++)
            {
                rawData[i * 2] = (byte)(IM0Data[i] >> 8);
                rawData[i * 2 + 1] = (byte)(IM0Data[i] & 0xFF);
            }
            // Positions of the 27-byte result that are not written stay zero; bytes 40 to 43 of
            // the data land at positions 3 to 6.
            byte[] retdata = new byte[27];
            for (int i = 0; i < 4; i++)
            {
                retdata[i + 3] = rawData[i + 40];
            }
            for (int i = 0; i < bootloaderVersion.Length; i++)
            {
                // Bootloader words follow from position 13, high byte first.
                retdata[i * 2 + 13] = (byte)(bootloaderVersion[i] >> 8);
                retdata[i * 2 + 14] = (byte)(bootloaderVersion[i] & 0xFF);
            }
            return retdata;
        }
    }
}
