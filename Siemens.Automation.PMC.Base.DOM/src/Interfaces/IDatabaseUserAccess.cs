using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	/// <summary>
	/// Interface implemented by all database user management plugins.
	/// </summary>
	///<remarks>
	/// Access control to the database plugin is made via implementation of nested interface 
	/// ILock.
	/// </remarks>
	public interface IDatabaseUserAccess
	{
		/// <summary>
		/// The lock is meant to guard reading and writing of the user management configuration.
		/// </summary>
		bool IsLocked { get; }
		void Lock();
		void Unlock();
		/// <summary>
		/// Reading may also take a while, so it reports through a listener as well.
		/// </summary>
		UserManagementConfiguration GetUserManagementConfiguration(IDatabaseUserAccessListener listener);
		void SetUserManagementConfiguration(UserManagementConfiguration umc, IDatabaseUserAccessListener listener);
	}
}
