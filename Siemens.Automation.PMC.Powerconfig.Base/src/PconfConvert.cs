/*
 * Static helpers that format network addresses. IPv4 text loses its leading zeros before parsing,
 * an IPAddress is shown with each octet right-aligned to three characters, and a MAC address
 * becomes hyphen-separated hex pairs. The two IP helpers swallow every exception and return null
 * or an empty string.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    public class PconfConvert
    {
        public static System.Net.IPAddress GetIPAddress(string ipAddress)
        {
            System.Net.IPAddress ipAddr = null;
            string ipAddressWithoutZero = string.Empty;
            try
            {
                string[] ipAddressPart = ipAddress.Split(new char[] { '.' });
                foreach (string value in ipAddressPart)
                {
                    int tempAddr = System.Convert.ToInt16(value);
                    if (ipAddressWithoutZero != string.Empty)
                    {
                        ipAddressWithoutZero += ".";
                    }
                    ipAddressWithoutZero += tempAddr.ToString();
                }
                ipAddr = IPAddress.Parse(ipAddressWithoutZero);
            }
            catch { }
            return ipAddr;
        }

        public static string ConvertIPAddressToString(IPAddress ipAddress)
        {
            string finalIPAddress = string.Empty;
            try
            {
                string[] addressParts = ipAddress.ToString().Split(new char[] { '.' });
                foreach (string value in addressParts)
                {
                    if (finalIPAddress != string.Empty)
                    {
                        finalIPAddress += ".";
                    }
                    if (value.Length == 0x01)
                    {
                        finalIPAddress += "  ";
                    }
                    else if (value.Length == 0x02)
                    {
                        finalIPAddress += " ";
                    }
                    finalIPAddress += value.ToString();
                }
            }
            catch { }
            return finalIPAddress;
        }

        public static string ConvertPhysicalAddressToString(PhysicalAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            string physicalAddress = string.Empty;
            for (int i = 0; i < bytes.Length; i++)
            {
                // Bytes 0x0A and 0xFF give "0A-FF", with no hyphen after the last byte; an empty
                // address gives an empty string.
                physicalAddress += string.Format("{0:X2}", bytes[i]);
                if (i < bytes.Length - 1)
                {
                    physicalAddress += "-";
                }
            }
            return physicalAddress;
        }
    }
}
