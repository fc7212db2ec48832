namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum ServerStateEnum
	{
		// don't change the order.
		// otherwise NamedPipeShare has to be recompiled
		Startup = 0,
		/// <summary>
		/// Each value is fixed as noted above. Append new states instead of inserting them.
		/// </summary>
		Running = 1,
		Shutdown = 2,
		Downloading = 3,
		Stop = 4,
		Reset = 5,
		Offline = 6,
		INITIALIZED = 7
	}
}
