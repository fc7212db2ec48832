using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands.UserManagement
{
    /// <summary>
    /// Undoable command that assigns a user right to a user group; undo removes the right again.
    /// </summary>
    public class CmdAssignUserRightToUserGroup : CommandBase
    {
        #region private members

        private UserManagementConfiguration userMngConfig;
        private int userRightID;
        private int userGroupID;
        private static ResourceText typeName = new ResourceText("CmdAssignUserRightToUserGroup");
        #endregion
        #region constructor
        public CmdAssignUserRightToUserGroup(UserManagementConfiguration userManagementConfig, UserRight userRight, UserGroup userGroup, object navigationObject)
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
            userMngConfig = userManagementConfig;
            // Only the IDs are stored, so undo and redo look the entities up by ID rather than
            // holding the objects.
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
            userMngConfig.AssignUserRightToGroup(userRightID, userGroupID);
        }

        protected override void UnExecute()
        {
            userMngConfig.UnAssignUserRightFromGroup(userRightID, userGroupID);
        }

        public override string ToString()
        {
            return "'Assign UserRight ID:" + userRightID + " to usergroup ID:" + userGroupID + ".";
        }
        #endregion

    }
}
