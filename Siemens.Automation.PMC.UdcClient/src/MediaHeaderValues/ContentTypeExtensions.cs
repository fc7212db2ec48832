/*
 * Tests a response's content type against the known media types by comparing only MediaType with
 * case-sensitive string equality. Parameters such as charset are ignored, and a null header yields
 * false.
 */
using System.Net.Http.Headers;

namespace Siemens.Automation.PMC.UdcClient.MediaHeaderValues
{
    internal static class ContentTypeExtensions
    {

        internal static bool IsProblemJson(this MediaTypeHeaderValue contentType)
        {
            return contentType?.MediaType == PossibleMediaHeaderValues.ProblemJson;
        }

        internal static bool IsHalJson(this MediaTypeHeaderValue contentType)
        {
            return contentType?.MediaType == PossibleMediaHeaderValues.HalJson;
        }
    }
}
