using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Copacabana;
using log4net;

namespace Siemens.Automation.PMC.Controls.Cockpits.Value
{
}
