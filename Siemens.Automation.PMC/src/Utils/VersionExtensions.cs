using System;

namespace Siemens.Automation.PMC.Utils
{
    public static class VersionExtensions
    {
        public static bool IsGreaterThan(this Version version, Version other)
        {
            return version != null && (other == null || version > other);
        }
    }
}
