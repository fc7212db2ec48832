/*
 * Describes a messages request for UriProvider. The UriParameter property feeds string.Format on
 * the base path, and each non-null QueryParameter array becomes repeated name=value pairs.
 */
using Siemens.Automation.PMC.UdcClient.UriProviding;
using Siemens.Automation.PMC.UdcClient.UriProviding.Attributes;
using System;

namespace Siemens.Automation.PMC.UdcClient.Queries.UriData
{
    internal class MessagesQueryUriData : IQueryUriData
    {
        [UriParameter(Order = 0)]
        public Guid ItemId { get; set; }

        /// <summary>
        /// OId has no attribute, so UriProvider never puts it into the URI.
        /// </summary>
        public int[] OId { get; set; }

        /// <summary>
        /// StringArrayValueProvider joins each array, e.g. DisplayType [a, b] gives
        /// display_type=a&amp;display_type=b. A null array leaves the parameter out.
        /// </summary>
        [QueryParameter(Name = "display_type", ValueProviderType = typeof(StringArrayValueProvider))]
        public string[] DisplayType { get; set; }

        [QueryParameter(Name = "display_time", ValueProviderType = typeof(StringArrayValueProvider))]
        public string[] DisplayTime { get; set; }

        [QueryParameter(Name = "display_text", ValueProviderType = typeof(StringArrayValueProvider))]
        public string[] DisplayText { get; set; }

        [QueryParameter(Name = "select", ValueProviderType = typeof(StringArrayValueProvider))]
        public string[] Select { get; set; }

        [QueryParameter(Name = "culture", ValueProviderType = typeof(StringArrayValueProvider))]
        public string[] Culture { get; set; }
        public IQuery Query { get; set; }
    }
}
