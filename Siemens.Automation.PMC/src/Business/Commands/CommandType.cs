namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// NoUndo commands still run but are never placed on the undo stack.
    /// </summary>
    public enum CommandType
    {
        /// <summary>
        /// Do nothing
        /// </summary>
        NoChange,

        /// <summary>
        /// Normal action
        /// </summary>
        Normal,

        /// <summary>
        /// Action with no Undo
        /// </summary>
        NoUndo
    }
}
