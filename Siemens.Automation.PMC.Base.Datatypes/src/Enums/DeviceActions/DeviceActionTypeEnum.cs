/*
 * Kinds of device action, from connecting and transferring configurations to firmware, bootloader
 * and language updates, with Undefined at zero as the default.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions
{
	public enum DeviceActionTypeEnum
	{
		Undefined,
		Connect,
		Disconnect,
		UploadConfiguration,
		DownloadConfiguration,
		FirmwareUpdate,
		BootloaderUpdate,
		LanguageModuleUpdate, 
		Simple,
		ConfirmationRequired,
		Separator,
		FindDevice,
		Set,
		ResetValues,
		FileDownload,
		BootloaderDownload,
		LanguageDownload,
	}
}
