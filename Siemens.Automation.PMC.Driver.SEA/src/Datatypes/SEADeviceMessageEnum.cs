namespace Siemens.Automation.PMC.Driver.SEA.Datatypes
{
	/// <summary>
	/// Message codes reported by a device
	/// </summary>
	public enum SEADeviceMessageEnum
	{
		/// <summary>download status information</summary>
		DownloadStatusInfo = 100,
		/// <summary>download started</summary>
		DownloadBegin = 101,
		/// <summary>download finished</summary>
		DownloadEnd = 102,
		/// <summary>a download is already running</summary>
		DownloadAlreadyRunning = 103,
		/// <summary>communication to the device is broken</summary>
		CommunicationBroken = 203,
		/// <summary>the raster median was substituted</summary>
		RasterMedianSubstituted = 1000,
	}
}
