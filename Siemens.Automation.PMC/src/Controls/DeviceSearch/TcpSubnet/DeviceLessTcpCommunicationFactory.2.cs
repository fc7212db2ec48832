using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
}
