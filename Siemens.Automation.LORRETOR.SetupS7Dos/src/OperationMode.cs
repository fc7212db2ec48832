/*
 * Operation modes the command line can select for one setup run.
 */
namespace Siemens.Automation.LORRETOR.SetupS7Dos
{
    internal enum OperationMode
    {
        None,
        Install,
        Repair,
        Uninstall
    }
}
