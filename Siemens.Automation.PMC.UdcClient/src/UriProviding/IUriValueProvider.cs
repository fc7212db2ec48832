/*
 * Produces a string value for a named attribute from an object.
 */
namespace Siemens.Automation.PMC.UdcClient.UriProviding
{
    internal interface IUriValueProvider
    {
        string GetValue(string attributeName, object valueToSerialize);
    }
}
