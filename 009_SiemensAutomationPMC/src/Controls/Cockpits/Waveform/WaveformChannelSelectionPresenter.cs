using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.Specific.Enmum;
using Siemens.Automation.PMC.Controls.Compare;
using Siemens.Automation.PMC.Controls.MassOperations.ATC6x00;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Controls.Presentation;
using Siemens.Automation.PMC.Protocols.Pac;
using Siemens.Automation.PMC.Utils;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.Waveform
{
}
