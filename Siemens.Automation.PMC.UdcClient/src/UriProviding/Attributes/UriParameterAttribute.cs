/*
 * Marks a property whose value fills a placeholder in BaseUri. Order picks the placeholder after
 * sorting.
 */
using System;

namespace Siemens.Automation.PMC.UdcClient.UriProviding.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class UriParameterAttribute : Attribute
    {
        public int Order { get; set; }

    }
}
