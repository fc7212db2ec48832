/*
 * Extension methods that convert between single bytes, byte arrays, ASCII strings and integers,
 * and map serial frame strings such as "8N1" to a port parity and stop-bit count.
 */
using System.Text;
using log4net;

namespace Siemens.Automation.PMC.Base.Util.ExtensionMethods
{
    public static class ExtensionMethods
    {
        public static byte[] ConvertToByteArray(this byte theByte)
        {
            return new byte[] { theByte };
        }

        /// <summary>
        /// Bytes above 0x7F are not ASCII, so the decoder turns each of them into '?' and the
        /// result is not reversible.
        /// </summary>
        public static string ConvertToString(this byte[] theArray)
        {
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            return encoding.GetString(theArray);
        }

        /// <summary>
        /// Characters outside ASCII are encoded as the '?' byte, so each character yields exactly
        /// one byte.
        /// </summary>
        public static byte[] ConvertToByteArray(this string theString)
        {
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            return encoding.GetBytes(theString);
        }

        public static int ConvertToInt32(this string theString)
        {
            // TryParse sets foundNumber to 0 on failure, so null, "abc" or an overflowing
            // "99999999999" all return 0, just like "0".
            int foundNumber = 0;
            int.TryParse(theString, out foundNumber);
            return foundNumber;
        }

        public static System.IO.Ports.Parity GetParity(this string en)
        {
            // Any other string, including "8E2" or null, falls through to Parity.Space.
            switch (en)
            {
                case "8N2":
                case "8N1":
                    return System.IO.Ports.Parity.None;
                case "8E1":
                    return System.IO.Ports.Parity.Even;
                case "8O1":
                    return System.IO.Ports.Parity.Odd;
            }
            return System.IO.Ports.Parity.Space;
        }

        public static byte GetStopBitsAsByte(this string en)
        {
            // Every unknown format gives 0, the same as the one-stop-bit formats. Only
            // "8N2" and "8E2" give 2.
            byte number = 0;
            switch (en)
            {
                case "8N1":
                case "8E1":
                case "8O1":
                    number = 0;
                    break;
                case "8N2":
                case "8E2":
                    number = 2;
                    break;
            }
            return number;
        }


    }

}
