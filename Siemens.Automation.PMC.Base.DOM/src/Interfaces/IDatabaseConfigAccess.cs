using Siemens.Automation.PMC.Base.DOM.Framework.Archive;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	/// <summary>
	/// Interface implemented by all database configuration plugins.
	/// </summary>
	/// <remarks>
	/// Access control to the database plugin is made via implementation of nested interface 
	/// ILock.
	/// </remarks>
	public interface IDatabaseConfigAccess
	{
		/// <summary>
		/// Callers take Lock before changing the configuration or clearing data, and Unlock
		/// afterwards.
		/// </summary>
		bool IsLocked { get;}

		void Lock();

		void Unlock();

		ArchiveConfigManager GetArchiveConfig();

		/// <summary>
		/// Long-running operations report progress and log lines through the listener.
		/// </summary>
		void SetArchiveConfig(ArchiveConfigManager cfgManager, IDatabaseConfigAccessListener listener);
		
		void ClearArchiveDatabase(IDatabaseConfigAccessListener listener);

		void ClearRuntimeDataBase(IDatabaseConfigAccessListener listener);

		/// <summary>
		/// Restores the archive from the named file.
		/// </summary>
		void RestoreArchive(string fileName, IDatabaseConfigAccessListener listener);
	}
}
