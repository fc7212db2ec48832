using System.IO.Ports;
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway.CommunicationParameterCheckers;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway
{
}
