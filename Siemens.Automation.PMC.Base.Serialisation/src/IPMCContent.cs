/*
 * Describes content passed between a sender and a receiver: source and destination data as plain
 * objects, a header, and a Location that PMCFileLocation joins with its own folder.
 */
namespace Siemens.Automation.PMC.Base.Serialisation
{
    /// <summary>
    /// Public serialisation interface for all content classes
    /// </summary>
    public interface IPMCContent
    {
        object SourceData { get; }
        object DestinationData { get; }
        IPMCHeader Header { get; }
        string Location { get; set; }

        void SetHeader(object header);
        /// <summary>
        /// A call with one object argument binds to the single-object overload, not this params
        /// form.
        /// </summary>
        void SetSourceData(params object[] parameters);
        void SetSourceData(object data);
        void SetDestinationData(object data);
        void SetDestinationData(params object[] parameters);
        void SetContentType(PMCEnumerations.PMCContentType type);
    }

}
