using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums {
	/// <summary>
	/// Enum defining the possible states for a Download
	/// </summary>
	public enum DownloadStateEnum {
		/// <summary>
		/// If a Download is lost
		/// </summary>
		Undefined,
		/// <summary>
		/// Start Download
		/// </summary>
		DownloadBegin,
		/// <summary>
		/// End Download
		/// </summary>
		DownloadEnd,
		/// <summary>
		/// There is already a Download running
		/// </summary>
		DownloadAlreadyRunning,
		/// <summary>
		/// Initializing successful
		/// </summary>
		InitializeOK,
		/// <summary>
		/// Initializing failed
		/// </summary>
		InitializeError,
		/// <summary>
		/// Creation successful
		/// </summary>
		CreateOK,
		/// <summary>
		/// Creation failed
		/// </summary>
		CreateError,
		/// <summary>
		/// Description successful
		/// </summary>
		ChangeOK,
		/// <summary>
		/// Description failed
		/// </summary>
		ChangeError,
		/// <summary>
		/// Deletion successful
		/// </summary>
		DeleteOK,
		/// <summary>
		/// Deletion error
		/// </summary>
		DeleteError
	}
}
