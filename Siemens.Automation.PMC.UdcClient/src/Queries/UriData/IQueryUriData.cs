/*
 * Carries the query whose URI is to be built, as input to IUriProvider.GetUri.
 */
namespace Siemens.Automation.PMC.UdcClient.Queries.UriData
{
    public interface IQueryUriData
    {
        IQuery Query { get; set; }
    }
}
