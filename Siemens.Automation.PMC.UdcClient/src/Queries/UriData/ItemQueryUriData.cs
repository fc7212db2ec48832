/*
 * URI data for a query on one item, whose Guid fills the URI parameter at order 0.
 */
using System;
using Siemens.Automation.PMC.UdcClient.UriProviding.Attributes;

namespace Siemens.Automation.PMC.UdcClient.Queries.UriData
{
    internal class ItemQueryUriData : IQueryUriData
    {
        public IQuery Query { get; set; }

        [UriParameter(Order = 0)]
        public Guid ItemId { get; set; }
    }
}
