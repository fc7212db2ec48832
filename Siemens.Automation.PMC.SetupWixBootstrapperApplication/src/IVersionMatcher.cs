/*
 * Tests versions one by one, reports any match found, and can stop matching.
 */
using System;

namespace Siemens.Automation.PMC.SetupWixBootstrapperApplication
{
    internal interface IVersionMatcher
    {
        bool IsMatchFound { get; }
        bool Match(Version version);
        void StopMatching();
    }
}
