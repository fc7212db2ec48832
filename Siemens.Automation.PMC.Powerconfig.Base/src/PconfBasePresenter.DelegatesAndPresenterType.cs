/*
 * Declares delegates for print preview, printing and editing a configuration by device name, plus
 * an enum that tags each presenter as grid, properties, device info, device menu, status bar or
 * accessible devices.
 */
using System;
using System.Drawing.Printing;

using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Base.DOM;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
	public delegate void PconfPrintPreviewEventHandler(object sender, PrintPreviewEventArgs args);
	public delegate void PconfPrintEventHandler(object sender, EventArgs args);
	public delegate void PconfBasePresenter_EditConfigurationEventDelegate(string deviceName);

	public enum PconfPresenterType
	{
		GridEX,
		Properties,
		DeviceInfo,
		DeviceMenu,
		StatusBar,
		AccessibleDevices
	}
}
