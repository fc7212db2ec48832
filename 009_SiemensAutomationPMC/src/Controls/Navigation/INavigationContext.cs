using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls.PlugIn.AdvancedEditor;
using Siemens.Automation.PMC.Controls.PlugIn.DeviceManagement;
using Siemens.Automation.PMC.Controls.PlugIn.ScadaWatch;
using Siemens.Automation.PMC.Controls.PlugIn.WaveformWatch;

namespace Siemens.Automation.PMC.Controls.Navigation
{
    /// <summary>
    /// Saves and restores view state when moving between plug-ins.
    /// </summary>
    public interface INavigationContext
    {
        void GetContext(NavigationContext context);
        void SetContext(NavigationContext context);
    }
}
