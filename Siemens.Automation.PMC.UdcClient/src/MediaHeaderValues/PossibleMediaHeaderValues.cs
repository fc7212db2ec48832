/*
 * Holds the two media type strings the queries compare response content types against:
 * problem+json for error bodies, and hal+json.
 */
namespace Siemens.Automation.PMC.UdcClient.MediaHeaderValues
{
    internal static class PossibleMediaHeaderValues
    {
        private static readonly string problemJson = "application/problem+json";
        private static readonly string halJson = "application/hal+json";

        internal static string ProblemJson => problemJson;

        internal static string HalJson => halJson;
    }
}
