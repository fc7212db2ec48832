using Siemens.Automation.PMC.Controls.DeviceSearch.Interfaces;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Profibus
{
}
