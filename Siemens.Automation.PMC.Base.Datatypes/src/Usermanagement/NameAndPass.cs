/*
 * Pair of user name and password that cannot be changed after construction. The constructor
 * rejects null for either value, and ToString shows only the user name.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Usermanagement
{
	/// <summary>
	/// Combination of username and password.
	/// </summary>
	public struct NameAndPass
	{
		private string username;
		private string password;
		
		public NameAndPass( string username, string password )
		{
			// These null checks run only in this constructor; a default-constructed struct still
			// holds null in both fields.
			if (username == null)
				throw new System.ArgumentNullException("Username must not be null");
			if (password == null)
				throw new System.ArgumentNullException("Password must not be null");
			
			this.username = username;
			this.password = password;
		}
		
		public string Username
		{
			get
			{
				return username;
			}
		}
		
		public string Password
		{
			get
			{
				return password;
			}
		}
		
		public override string ToString()
		{
			return username;
		}
	}
}
