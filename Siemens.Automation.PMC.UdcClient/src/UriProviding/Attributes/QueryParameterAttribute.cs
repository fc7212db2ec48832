/*
 * Names a query-string parameter and the provider type that formats it. GetValue creates a fresh
 * provider with its parameterless constructor on each call and passes it Name and the property
 * value.
 */
using System;

namespace Siemens.Automation.PMC.UdcClient.UriProviding.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class QueryParameterAttribute : Attribute
    {
        public String Name { get; set; }
        public Type ValueProviderType { get; set; }

        internal string GetValue(object valueToTransform)
        {
            return ((IUriValueProvider)Activator.CreateInstance(ValueProviderType)).GetValue(Name, valueToTransform);
        }
    }
}
