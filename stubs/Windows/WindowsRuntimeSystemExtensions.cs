// Stands in for System.WindowsRuntimeSystemExtensions (System.Runtime.WindowsRuntime): a WinRT operation as a Task.
using System.Threading.Tasks;
using Windows.Foundation;

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source)
        {
            return Task.FromResult(source.GetResults());
        }
    }
}
