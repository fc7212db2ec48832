#if _VS2008
using Microsoft.Scripting.Utils;
#endif
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;
using Siemens.Automation.PMC.Base.Driver;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
	/// <summary>
	/// Callback für Statusmeldungen
	/// </summary>
	public delegate void StatusCallback(object nul, PAC3200SStatus_EventArgs e);

	/// <summary>
	/// Callback für Tarifmeldungen
	/// </summary>
	public delegate void TariffCallback(object nul, PAC3200STariff_EventArgs e);

	/// <summary>
	/// Callback für das Hochladen der Konfiguration
	/// </summary>
	public delegate void UploadCallback(object nul, PAC3200SConfigModel_EventArgs e);
}
