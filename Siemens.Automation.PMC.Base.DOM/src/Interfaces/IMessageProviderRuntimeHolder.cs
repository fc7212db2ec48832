using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    /// <summary>
    /// Simple interface that provides "adding" and "removing" (hiding actually)
    /// of IMessageProviderRuntime objects to a collection (aggregation container).
    /// </summary>
    /// <remarks>
    /// Should not be used for other tasks than adding C6000 measuring points and C6000 devices
    /// to the message collector aggregation container.
    /// </remarks>
    public interface IMessageProviderRuntimeHolder
    {
        /// <summary>
        /// Adds a IMessageProviderRuntime object to a collection (aggregation container).
        /// </summary>
        /// <remarks>
        /// Should only be used for adding C6000 measuring points and C6000 devices to the message collector
        /// aggregation container.
        /// </remarks>
        void AddMessageProvider(IMessageProviderRuntime mpr);

        /// <summary>
        /// Removes an IMessageProviderRuntime object from a collection (aggregation container).
        /// </summary>
        /// <param name="forID">The element will be not removed actually, it is just not an entity for its owner.</param>
        void RemoveMessageProvider(int forID);
    }
}
