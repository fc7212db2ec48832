using System;

namespace Siemens.Automation.PMC.Driver.SEA.Utils
{
    /// <summary>
	/// A structure containing Client authentication details for backend components to use when
	/// validating operations.
	/// </summary>
    [Serializable]
    public class ClientSecPerms
    {
        /// <summary>
        /// A constant value containing the system user ID.
        /// </summary>
        public const System.String AEM_SYSTEMUSER = "*system*";

        protected SourceID objSrcID;
        /// <summary>
        /// The SourceID (AEM Layer ID) of the client.
        /// </summary>
		public SourceID SourceID
		{
			get
			{
				return (this.objSrcID);
			}
			set
			{
				this.objSrcID = value;
			}
		}

        protected SecPermissions objPermissions;
        /// <summary>
        /// The Security Permissions of the client.
        /// </summary>
		public SecPermissions Permissions
		{
			get
			{
				return (this.objPermissions);
			}
			set
			{
				this.objPermissions = value;
			}
		}

        protected System.String strUserID;
        /// <summary>
        /// The UserID of the client.
        /// </summary>
        public System.String UserID
		{
			get
			{
				return (this.strUserID);
			}
			set
			{
				this.strUserID = value;
			}
		}

        /// <summary>
        /// This function returns the master key permissions for the supplied user name and password.
        /// </summary>
        public SecPermissions GetPermissions( string UserName, String Password)
        {
            return (  SecPermissions.MASTER_KEY);
        }

        // This function checks that both the source ID and the permissions are set
        public bool IsValid()
        {
            if ( ( objSrcID != 0 ) && ( objPermissions != 0 ) )
            {
                return true;
            }
            return false;
        }
    }
}
