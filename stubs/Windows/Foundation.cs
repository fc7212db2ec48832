// Stands in for Windows.Foundation (WinRT): asynchronous operations and typed event handlers.
namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    public interface IAsyncOperation<TResult>
    {
        TResult GetResults();
    }

    /// <summary>An operation that has already completed with its result.</summary>
    internal class CompletedAsyncOperation<TResult> : IAsyncOperation<TResult>
    {
        private readonly TResult m_Result;

        public CompletedAsyncOperation(TResult result)
        {
            m_Result = result;
        }

        public TResult GetResults()
        {
            return m_Result;
        }
    }
}
