using System.Windows.Threading;

namespace Siemens.Common.UI
{
    /// <summary>
    /// Holds one dispatcher for the whole process. It stays null until some code assigns it.
    /// </summary>
    public static class DispatcherCache
    {
        public static Dispatcher CachedDispatcher { get; set; }
    }
}
