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

        /// <summary>
        /// A registered Func&lt;object[], object&gt; is called with the arguments; anything else
        /// registered is returned as it is.
        /// </summary>
        public static object Get(string name, params object[] arguments)
        {
            object registered = Get(name);
            Func<object[], object> factory = registered as Func<object[], object>;
            return factory != null ? factory(arguments) : registered;
        }
    }
}
