using System.Resources;

namespace Siemens.Common.Localization
{
    /// <summary>
    /// helper class to get a resource value by key
    /// </summary>
    internal class LocalizationHelper
    {
        /// <summary>
        /// Holds no state and does no work.
        /// </summary>
        public LocalizationHelper()
        {
        }
    }
}
