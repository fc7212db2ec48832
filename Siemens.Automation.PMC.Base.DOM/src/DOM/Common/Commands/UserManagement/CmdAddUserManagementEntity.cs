/*
 * Provides undoable commands that add an entity to a user management configuration. The abstract
 * base checks and holds the configuration. Its Create factory picks the concrete command from the
 * runtime type of the entity: only User is handled, and any other value, including null, raises
 * ArgumentOutOfRangeException. The nested CmdAddUserToConfiguration adds the user in Execute and
 * removes it by ID in UnExecute.
 */
using System;

using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands.UserManagement
{
    public abstract class CmdAddUserManagementEntity : CommandBase
    {
        private UserManagementConfiguration userMngConfig;

        #region Abstract properties
        /// <summary>
        /// Lets callers read the entity that a command adds without knowing the concrete subclass.
        /// </summary>
        public abstract ConfigurableElement EntityToBeAdded { get; }
        #endregion
        #region Constructors

        protected CmdAddUserManagementEntity(UserManagementConfiguration userManagementConfig,
            object navigationObject)
            : base(navigationObject)
        {
            if (userManagementConfig == null)
            {
                throw new ArgumentNullException("userManagementConfig");
            }

            this.userMngConfig = userManagementConfig;
        }

        /// <summary>
        /// The configuration itself is checked in the base constructor, so a null configuration
        /// paired with a User still ends in ArgumentNullException.
        /// </summary>
        public static CmdAddUserManagementEntity Create(UserManagementConfiguration userManagementConfig,
            ConfigurableElement userManagementEntity,
            object navigationObject)
        {
            if (userManagementEntity is User)
                return new CmdAddUserToConfiguration(userManagementConfig, userManagementEntity as User, navigationObject);

            throw new ArgumentOutOfRangeException("userManagementEntity");
        }
        #endregion

        #region Properties
        public UserManagementConfiguration UserManagementConfiguration
        {
            get { return this.userMngConfig; }
        }
        #endregion
        #region Special command child classes

        /// <summary>
        /// Adds a user to the user management configuration.
        /// </summary>
        /// 
        public class CmdAddUserToConfiguration : CmdAddUserManagementEntity
        {
            static ResourceText typeName = new ResourceText("CmdAddUserToConfiguration");
            #region Fields
            /// <summary>
            /// The user that will be added to the specified configuration.
            /// </summary>
            /// 
            private User userToBeAdded;

            #endregion
            #region Constructors

            /// <summary>
            /// The base constructor runs first, so with both arguments null the error names
            /// userManagementConfig, not user.
            /// </summary>
            public CmdAddUserToConfiguration(UserManagementConfiguration userManagementConfig, User user,
                object navigationObject)
                : base(userManagementConfig, navigationObject)
            {
                if (user == null)
                {
                    throw new ArgumentNullException("user");
                }

                this.userToBeAdded = user;

            }
            #endregion
            #region Overrides from DOM.Framework.CommandBase
            
            public override ResourceText TypeName
            {
                get
                {
                    return typeName;
                }
            }

            /// <summary>
            /// Adds the user to the configuration.
            /// </summary>
            /// 
            protected override void Execute()
            {
                // The user is passed by reference, so AddUser may replace the instance held in the
                // field; UnExecute, ToString and EntityToBeAdded then see whatever object the
                // field holds after this call.
                UserManagementConfiguration.AddUser(ref this.userToBeAdded);
            }

            /// <summary>
            /// Removes the user from the configuration.
            /// </summary>
            /// 
            protected override void UnExecute()
            {
                // Removal goes by ID, so undo depends on the user's ID after AddUser, not on
                // object identity.
                UserManagementConfiguration.RemoveUser(userToBeAdded.ID);
            }

            public override string ToString()
            {
                return "Add user '" + userToBeAdded.Name + "' into configuraion";
            }

            #endregion

            #region Overridden abstract properties from CmdAddUserManagementEntity
            public override ConfigurableElement EntityToBeAdded
            {
                get { return this.userToBeAdded; }
            }
            #endregion
        }
        #endregion
    }
}
