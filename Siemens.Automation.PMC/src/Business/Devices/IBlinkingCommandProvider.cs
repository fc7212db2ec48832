/*
 * Starts or stops device blinking, each call reporting success as a bool.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    internal interface IBlinkingCommandProvider
    {
        bool StartBlinking();
        bool StopBlinking();
    }
}
