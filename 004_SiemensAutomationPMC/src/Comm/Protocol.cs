using System.IO.Ports;

namespace Siemens.Automation.PMC.Comm
{
}
