using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.JobManagement;
using Siemens.Automation.PMC.Common;
using Siemens.Automation.PMC.DAL;
using Siemens.Automation.PMC.DAL.EDS;
using Siemens.Automation.PMC.DAL.XDAT;
using Siemens.Automation.PMC.UI.Custom;
