/*
 * Formats a bool as name=value in lower case, e.g. true gives flag=true. A non-bool value throws
 * on the cast.
 */
using System;
using System.Globalization;

namespace Siemens.Automation.PMC.UdcClient.UriProviding
{
    public class BoolUriValueProvider : IUriValueProvider
    {
        public string GetValue(string attributeName, object valueToSerialize)
        {
            return attributeName + "=" + ((bool)valueToSerialize).ToString(CultureInfo.InvariantCulture).ToLower();
        }

    }
}
