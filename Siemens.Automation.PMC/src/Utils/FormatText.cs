/*
 * Turns escaped \r, \n and \" sequences into real characters, then collapses line-break runs into
 * single CRLF pairs.
 */
using System;

namespace Siemens.Automation.PMC.Utils
{
    public static class FormatText
    {
        public static string Format(string text)
        {
            return text.Replace("\\r", "\r")
                .Replace("\\n", "\n")
                .Replace("\\\"", "\"")
                .RegexReplace(@"\r*\n+", "\r\n")
                ;
        }

    }
}
