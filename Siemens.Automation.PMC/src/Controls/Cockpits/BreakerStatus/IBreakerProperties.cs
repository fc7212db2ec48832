
/*
 * Contract that, given a switch command parameter, tells whether that action is visible and runs
 * it.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public interface IBreakerProperties
    {
        bool Visible(Business.Devices.DeviceCommandFactory.SwitchSeoParameter commandParameter);
        void RunAction(Business.Devices.DeviceCommandFactory.SwitchSeoParameter commandParameter);
    }
}
