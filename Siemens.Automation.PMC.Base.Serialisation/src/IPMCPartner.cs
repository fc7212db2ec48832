namespace Siemens.Automation.PMC.Base.Serialisation
{
    /// <summary>
    /// Public serialisation interface for serialization partners
    /// </summary>
    public interface IPMCPartner
    {
        /// <summary>
        /// The file implementation returns a new identification object on each call.
        /// </summary>
        IPMCIdentification Identify();
    }
}
