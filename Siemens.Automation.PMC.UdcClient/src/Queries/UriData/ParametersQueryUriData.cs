/*
 * URI data for a parameters query. ItemId fills the URI parameter at order 0. Four string arrays
 * feed the id, internal_name, name and select query parameters through StringArrayValueProvider.
 */
using Siemens.Automation.PMC.UdcClient.UriProviding;
using Siemens.Automation.PMC.UdcClient.UriProviding.Attributes;
using System;

namespace Siemens.Automation.PMC.UdcClient.Queries.UriData
{
    internal class ParametersQueryUriData : IQueryUriData
    {
        [UriParameter(Order = 0)]
        public Guid ItemId { get; set; }

        [QueryParameter(Name = "id", ValueProviderType = typeof(StringArrayValueProvider))]
        public string[] Id { get; set; }

        [QueryParameter(Name = "internal_name", ValueProviderType = typeof(StringArrayValueProvider))]
        public string[] InternalNames { get; set; }

        [QueryParameter(Name = "name", ValueProviderType = typeof(StringArrayValueProvider))]
        public string[] ParameterNames { get; set; }

        [QueryParameter(Name = "select", ValueProviderType = typeof(StringArrayValueProvider))]
        public string[] Select { get; set; }

        /// <summary>
        /// Culture has no UriParameter or QueryParameter attribute, unlike the members above.
        /// </summary>
        public string Culture { get; set; }
        public IQuery Query { get; set; }
    }
}
