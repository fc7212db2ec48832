namespace Siemens.Automation.PMC.Base.Serialisation
{
    /// <summary>
    /// Public serialisation interface for serialisers and deserialisers 
    /// </summary>
    public interface IPMCSerialiser
    {
        /// <summary>
        /// Serves as a serialiser's identifier; in PMCSerialiser it is the ToString result.
        /// </summary>
        string Id { get; }
        void ExecSerialise();
        void ExecDeserialise();

    }
}
