/*
 * Wraps adding a user to a user group as an undoable command that works through the user
 * management configuration. The constructor checks all three arguments for null and keeps the user
 * and group IDs. Execute adds the membership by ID and UnExecute removes it by the same IDs.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands.UserManagement
{
    public class CmdAddUserToUserGroup : CommandBase
    {
        private static ResourceText typeName = new ResourceText("CmdAddUserToUserGroup");

        private UserManagementConfiguration userMngConfig;
        private Int32 userID;
        private Int32 userGroupID;
      
        public CmdAddUserToUserGroup(UserManagementConfiguration userManagementConfig, User user,
                                     UserGroup userGroup, object navigationObject) : base(navigationObject)
        {
            if (userManagementConfig == null)
            {
                throw new ArgumentNullException("userManagementConfig");
            }
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }
            if (userGroup == null)
            {
                throw new ArgumentNullException("userGroup");
            }
            
            this.userMngConfig = userManagementConfig;
            // Only the IDs are kept, not the User and UserGroup objects, so each Execute and
            // UnExecute looks the membership up by number in the configuration.
            this.userID = user.ID;
            this.userGroupID = userGroup.ID;
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        protected override void Execute()
        {
            this.userMngConfig.AddUserToGroup(this.userID, this.userGroupID);
        }

        protected override void UnExecute()
        {
            // Undo removes exactly the pair of IDs that Execute added.
            this.userMngConfig.RemoveUserFromGroup(this.userID, this.userGroupID);
        }

        public override string ToString()
        {
            return "'Add User ID:" + this.userID + " to usergroup ID:" + this.userGroupID + ".";
        }
    }
}
