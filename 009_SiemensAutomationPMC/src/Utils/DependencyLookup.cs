using System;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// Looks up an implementation registered under a name in the application domain's data.
    /// </summary>
    public static class DependencyLookup
    {
        public static object Get(string name)
        {
            return AppDomain.CurrentDomain.GetData(name);
        }
    }
}
