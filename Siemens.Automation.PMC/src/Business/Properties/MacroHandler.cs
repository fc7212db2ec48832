/*
 * Delegate that maps a macro string to the text that replaces it.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    public delegate string MacroHandler(string macro);
}
