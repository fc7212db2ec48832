namespace Siemens.Automation.PMC.Base.Serialisation
{
    /// <summary>
    /// Public serialisation interface for actions working on content
    /// </summary>
    public interface IPMCAction
    {
        /// <summary>
        /// The versions are plain strings; how they are compared is up to each implementation.
        /// </summary>
        bool IsPropagationNeeded(string versionFrom, string versionTo);
        void Execute();
    }
}
