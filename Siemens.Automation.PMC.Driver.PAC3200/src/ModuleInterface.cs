using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;
using Siemens.Automation.PMC.Base.Driver;
#if _VS2008
using Microsoft.Scripting.Utils;
#endif


namespace Siemens.Automation.PMC.Driver.PAC3200
{
	[Serializable]
	public enum RS485ModuleParameterCategoryEnum
	{
		/// <summary>
		/// Diverse
		/// </summary>
		CatMiscellaneous,
		/// <summary>
		/// Kommunikations-Einstellungen
		/// </summary>
		CatCommunication,
		/// <summary>
		/// Device information
		/// </summary>
		CatDeviceInformation,
	}

	[Serializable]
	public enum ProfibusModuleParameterCategoryEnum
	{
		CatMiscellaneous,
		CatCommunication,
		CatIdentification,
	}

	[Serializable]
	public enum ProfibusModuleParameterEnum
	{
		Name,
		ProfibusAddress,
		Im0ManufacturerId,
		Im0OrderId,
		Im0SerialNumber,
		Im0HardwareRevision,
		Im0SoftwareRevision,
		Im0RevisionCounter,
		Im0ProfileId,
		Im0ProfileSpecificType,
		Im0ImVersion,
		Im0ImSupported,
		Im1AKZ,
		Im1OKZ,
		Im2InstallationDate,
		Im3Descriptor,
		Im4Signature
	}

	[Serializable]
	public enum RS485ModuleParameterEnum
	{
		Name,
		Protocol,
		Address,
		BaudRate,
		DatabitsParityStopbits,
		ResponseTime,
		Im1AKZ,
		Im1OKZ,
		Im2InstallationDate,
		Im3Descriptor,
		Im4Signature
	}
}
