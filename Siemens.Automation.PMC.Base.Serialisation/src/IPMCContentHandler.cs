namespace Siemens.Automation.PMC.Base.Serialisation
{
    /// <summary>
    /// Public serialisation interface for serialized object source and activation
    /// </summary>
    public interface IPMCContentHandler
    {
        /// <summary>
        /// The sender fills the content's source data; the receiver consumes its destination data.
        /// </summary>
        void HandleContentAsSender(IPMCContent content);
        void HandleContentAsReceiver(IPMCContent content);
    }

}
