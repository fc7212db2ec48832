/*
 * Extension predicates that classify an IpLessMessage by comparing its OpCode with one constant
 * from OpCodes each, so callers can branch on message kind without handling raw op codes.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages
{
    public static class IpLessMessageExtensions
    {
        public static bool IsQueryRequest(this IpLessMessage request)
        {
            return request.OpCode == OpCodes.QueryRequest;
        }

        public static bool IsIdentifyRequest(this IpLessMessage request)
        {
            return request.OpCode == OpCodes.IdentifyRequest;
        }

        public static bool IsDiscoverRequest(this IpLessMessage request)
        {
            return request.OpCode == OpCodes.DiscoverRequest;
        }

        public static bool IsConfigureRequest(this IpLessMessage request)
        {
            return request.OpCode == OpCodes.ConfigureRequest;
        }

        /// <summary>
        /// Response checks exist for query, discover and configure only; a message carrying
        /// OpCodes.IdentifyResponse returns false from every method here.
        /// </summary>
        public static bool IsQueryResponse(this IpLessMessage request)
        {
            return request.OpCode == OpCodes.QueryResponse;
        }

        public static bool IsDiscoverResponse(this IpLessMessage request)
        {
            return request.OpCode == OpCodes.DiscoverResponse;
        }

        public static bool IsConfigureResponse(this IpLessMessage request)
        {
            return request.OpCode == OpCodes.ConfigureResponse;
        }


    }
}
