using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Common;
