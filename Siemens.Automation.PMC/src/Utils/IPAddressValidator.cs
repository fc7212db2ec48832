using System;
using System.Collections.Generic;
using System.Net;
using System.Configuration;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Utils
{
    public static class IPAddressValidator
    {
        /// <summary>
        /// Read once at type load; a missing DefaultIP setting makes the later Parse calls throw.
        /// </summary>
        private static readonly string defaultIp = ConfigurationManager.AppSettings["DefaultIP"];
        private static readonly string ipAddressAll255 = ConfigurationManager.AppSettings["IPAddressAll255"];

        public static bool ValidIp(string inputIpAddress)
        {
            if (inputIpAddress == String.Empty || inputIpAddress == ipAddressAll255)
            {
                return false;
            }
            // A first octet written with more than three characters skips parsing and is accepted;
            // null is also accepted.
            if (inputIpAddress != null && inputIpAddress.Split('.')[0].Length <= 3)//First Octet cannot be 000
            {
                try
                {
                    var ip = IPAddress.Parse(inputIpAddress);
                    var defaultVal = IPAddress.Parse(defaultIp);
                    if (ip.ToString() != defaultVal.ToString() && ip.GetAddressBytes()[0] <= 0)
                    {
                        return false;
                    }
                }
                catch (FormatException)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        ///  return the ip is valid or not
        /// </summary>
        /// <param name="inputIpAddress"></param>
        /// <returns></returns>
        public static bool ValidateIP(string inputIpAddress)
        {
            IPAddress ip;

            // Unlike ValidIp, null throws here, and text that fails to parse returns true.
            if (inputIpAddress.Split('.')[0].Length <= 3 && IPAddress.TryParse(inputIpAddress,out ip))//First Octet cannot be 000
            {
                var defaultVal = IPAddress.Parse(defaultIp);
                if (ip.ToString() != defaultVal.ToString() && ip.GetAddressBytes()[0] <= 0)
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// This verifies whether the given IP address is in valid IP range or not. 
        /// By default IPvalidation range is 0.0.0.0-255.255.255.255 (IPv4)
        /// </summary>
        /// <param name="inputIpAddress"></param>
        /// <returns>True or false based on the src, ip address</returns>
        public static bool IsValidIPRange(string inputIpAddress)
        {
            IPAddress ip;
            // Only checks that the text parses, so IPv6 text and short forms also pass.
            if (!string.IsNullOrEmpty(inputIpAddress) && IPAddress.TryParse(inputIpAddress, out ip))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// To validate the scan range as per the ip validation range
        /// </summary>
        /// <param name="inputIpAddress"></param> many ip address(scan ranges) will come for validation
        /// <returns></returns>
        public static bool ValidIp(List<PropertyGridProperty> inputIpAddress)
        {
            foreach (var ipAddress in inputIpAddress)
            {
                if (ipAddress != null && ipAddress.Value.ToString().Split('.')[0].Length <= 3)//First Octet cannot be 000
                {
                    // Text that does not parse makes the scan range invalid.
                    IPAddress ip;
                    if (!IPAddress.TryParse(ipAddress.Value.ToString(), out ip))
                    {
                        return false;
                    }
                    var defaultVal = IPAddress.Parse(defaultIp);
                    if (ip.ToString() != defaultVal.ToString() && ip.GetAddressBytes()[0] <= 0)//if it is 0 i.e,scan range is not valid
                    {
                        return false;// this it return false if any one of scan ranges are invalid
                    }
                }
            }
            return true;//this returns true if all the scan ranges are valid 
        }
    }
}
