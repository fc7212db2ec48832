using System;

namespace Siemens.Automation.PMC.Utils
{
    public static class ServiceProviderExtensions
    {
        /// <summary>
        /// The service of type T, or null when the provider has none.
        /// </summary>
        public static T GetService<T>(this IServiceProvider provider) where T : class
        {
            return provider.GetService(typeof(T)) as T;
        }
    }
}
