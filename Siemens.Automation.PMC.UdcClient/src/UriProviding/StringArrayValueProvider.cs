/*
 * Repeats the name before each element. culture with [en, de] gives culture=en&culture=de, and an
 * empty array gives just culture=.
 */
using System.Linq;

namespace Siemens.Automation.PMC.UdcClient.UriProviding
{
    public class StringArrayValueProvider: IUriValueProvider
    {
        public string GetValue(string attributeName, object valueToSerialize)
        {
            var valueArray = (string[]) valueToSerialize;

            var name = attributeName + "=";
            var localizations = string.Join("&" + name, valueArray);

            return name + localizations;
        }

    }
}
