namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// Resolves a macro to its replacement text.
    /// </summary>
    public delegate string MacroHandler(string macro);
}
