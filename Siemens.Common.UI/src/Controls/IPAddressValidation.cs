/*
 * Accepts text only when it is an IPv4 address with exactly four dot-separated parts, and
 * otherwise returns a localized warning cut down to its first sentence. Validate passes the format
 * test to the static CheckIPAddress, which other callers can also use without an instance.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Siemens.Common.Localization;
using System.Net;

namespace Siemens.Common.UI.Controls
{
    /// <summary>
    /// IP address validator for the Text property of a ValidatedTextBox
    /// </summary>
    public class IPAddressValidation : TextValidation
    {
        public override bool Validate(string text, out string errorText)
        {
            if (CheckIPAddress(text))
            {
                errorText = "";
                return true;
            }
            errorText = LocalizationManager.GetString("TEXT_CPLCC_EMPTYIPADDRESSWARNING");
            if (errorText.Contains("."))
            {
                // Everything after the first period is dropped, so a message of two sentences
                // keeps only its first sentence, period included.
                errorText = errorText.Substring(0, errorText.IndexOf('.') + 1);
            }          
            return false;        
        }

        public static bool CheckIPAddress(string address)
        {
            //address format like x.x.x.x
            if (address.Split('.').Length != 4)
            {
                return false;
            }
            IPAddress ipAddress;
            if (IPAddress.TryParse(address, out ipAddress))
            {
                // exclude IPv6
                if (ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    return false;
                }
                return true;
            }

            return false;
        }
    }
}
