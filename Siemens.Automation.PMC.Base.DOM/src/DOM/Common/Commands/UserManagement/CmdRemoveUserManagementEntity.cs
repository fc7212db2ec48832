using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands.UserManagement
{
    /// <summary>
    /// This class represents a command to remove an user management entity from a user management configuration.
    /// </summary>
    public abstract class CmdRemoveUserManagementEntity : CommandBase
    {

        #region Private data members
        private UserManagementConfiguration userMngConfig;
        #endregion

        #region Abstract methods
        /// <summary>   
        /// Gets the user management entity to be removed.
        /// </summary>
        public abstract ConfigurableElement EntityToBeRemoved { get; }

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CmdRemoveUserManagementEntity"/> class.
        /// </summary>
        /// <param name="userManagementConfig">The user management configuration from which the
        /// entity should be removed.</param>
        /// <param name="navigationObject">The navigation object.</param>
        protected CmdRemoveUserManagementEntity(UserManagementConfiguration userManagementConfig, object navigationObject)
            : base(navigationObject)
        {

            // Checked here so that derived commands always have a configuration.
            if (userManagementConfig == null)
            {
                throw new ArgumentNullException("userManagementConfig");
            }
            this.userMngConfig = userManagementConfig;
        }
        #endregion

        #region Public static methods
        /// <summary>
        /// Factory method for creating a <see cref="CmdRemoveUserManagementEntity"/>
        /// </summary>
        /// <param name="userManagementConfig">The user management configuration from which the 
        /// entity should be removed.</param>
        /// <param name="userManagementEntity">The user management entity to be removed.</param>
        /// <param name="navigationObject">The navigation object.</param>
        /// <returns>The new command.</returns>
        public static CmdRemoveUserManagementEntity Create(UserManagementConfiguration userManagementConfig, ConfigurableElement userManagementEntity, object navigationObject)
        {
            // Only User is supported; any other entity type, null included, throws
            // ArgumentOutOfRangeException.
            if (userManagementEntity is User)
            {
                return new CmdRemoveUserToConfiguration(userManagementConfig, userManagementEntity as User, navigationObject);
            }
            throw new ArgumentOutOfRangeException("userManagementEntity");
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the instance of the UserManagement configuration
        /// </summary>
        public UserManagementConfiguration UserManagementConfiguration
        {
            get
            {
                return userMngConfig;
            }
        }

        #endregion

        #region CmdRemoveUser
        /// <summary>
        /// This class represents a command to remove a user from the user management configuration.
        /// </summary>
        public class CmdRemoveUserToConfiguration : CmdRemoveUserManagementEntity
        {
            private User userToBeRemoved;

            /// <summary>
            /// Initializes a new instance of the <see cref="CmdRemoveUserToConfiguration"/> class.
            /// </summary>
            /// <param name="userManagementConfig">The user management configuration from which the
            /// entity should be removed.</param>
            /// <param name="user">The user to be removed.</param>
            /// <param name="navigationObject">The navigation object.</param>
            public CmdRemoveUserToConfiguration(UserManagementConfiguration userManagementConfig, User user, object navigationObject)
                : base(userManagementConfig, navigationObject)
            {
                if (user == null)
                {
                    throw new ArgumentNullException("user");
                }
                this.userToBeRemoved = user;
            }

            #region Implementation of methods declared as abstract in base classes

            public override ResourceText TypeName
            {
                get
                {
                    return typeName;
                }
            }

            /// <summary>
            /// Executes the command.
            /// </summary>
            protected override void Execute()
            {
                // Removal is by ID, so the configuration must still hold the user under that same
                // ID.
                UserManagementConfiguration.RemoveUser(userToBeRemoved.ID);
            }

            /// <summary>
            /// Unexecutes the command.
            /// </summary>
            protected override void UnExecute()
            {
                 // Passed by ref, so AddUser may replace the stored reference and later undo or
                 // redo steps use it.
                 UserManagementConfiguration.AddUser(ref userToBeRemoved);        
            }

            #endregion

            #region Abstract methods
            /// <summary>   
            /// Gets the user management entity to be removed.
            /// </summary>
            public override ConfigurableElement EntityToBeRemoved
            {
                get
                {
                    return userToBeRemoved;
                }
            }
            #endregion
            /// <summary>
            /// Returns description of the command
            /// </summary>
            /// <returns>Description of the command</returns>
            public override string ToString()
            {
                return "Remove user '" + userToBeRemoved.Name + "' from configuraion";
            }
            private static ResourceText typeName = new ResourceText("CmdRemoveUserToConfiguration");
        }
        #endregion CmdRemoveUser
    }
}
