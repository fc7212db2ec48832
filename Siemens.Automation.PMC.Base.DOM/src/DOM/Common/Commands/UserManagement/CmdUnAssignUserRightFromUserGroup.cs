/*
 * Removes a user right from a user group as a command that can be undone. The constructor rejects
 * null arguments and keeps only the configuration and the two numeric IDs. Execute unassigns the
 * right from the group through the configuration, and UnExecute assigns it again with the same
 * IDs, so both directions act on the same pair.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands.UserManagement
{
    public class CmdUnAssignUserRightFromUserGroup : CommandBase
    {
        #region private members

        private UserManagementConfiguration userMngConfig;
        private int userRightID;
        private int userGroupID;
        private static ResourceText typeName = new ResourceText("CmdAssignUserRightToUserGroup");
        #endregion
        #region constructor
        public CmdUnAssignUserRightFromUserGroup(UserManagementConfiguration userManagementConfig, UserRight userRight, UserGroup userGroup, object navigationObject)
            : base(navigationObject)
        {
            if (userManagementConfig == null)
            {
                throw new ArgumentNullException("userManagementConfig");
            }
            if (userRight == null)
            {
                throw new ArgumentNullException("userRight");
            }
            if (userGroup == null)
            {
                throw new ArgumentNullException("userGroup");
            }
            // Only the IDs are kept, not the UserRight and UserGroup objects. Every later call,
            // including ToString, works from these two numbers.
            userMngConfig = userManagementConfig;
            userRightID = userRight.ID;
            userGroupID = userGroup.ID;
        }

        #endregion

        #region properties
        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        #endregion

        #region methods

        protected override void Execute()
        {
            userMngConfig.UnAssignUserRightFromGroup(userRightID, userGroupID);
        }

        protected override void UnExecute()
        {
            userMngConfig.AssignUserRightToGroup(userRightID, userGroupID);
        }

        public override string ToString()
        {
            return "'UnAssign UserRight ID:" + userRightID + " from usergroup ID:" + userGroupID + ".";
        }
        #endregion

    }
}
