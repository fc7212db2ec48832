/*
 * Removes a user from a user group as an undoable command. Only the two IDs are kept. Execute
 * removes the membership through the configuration, and UnExecute adds it back with the same IDs.
 */
using System;

using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands.UserManagement
{
	public class CmdRemoveUserFromUserGroup : Siemens.Automation.PMC.Base.DOM.Framework.CommandBase
	{
		private static ResourceText typeName = new ResourceText("CmdRemoveUserFromUserGroup");
		private UserManagementConfiguration userMngConfig;
		private Int32 userID;
		private Int32 userGroupID;

		public CmdRemoveUserFromUserGroup(UserManagementConfiguration userManagementConfig, User user, UserGroup userGroup, Object navigationObject) : base(navigationObject)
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
			userMngConfig = userManagementConfig;
			// IDs are read once here, so Execute and UnExecute use them even if the objects change
			// later.
			userID = user.ID;
			userGroupID = userGroup.ID;
		}

		public override ResourceText TypeName
		{
			get { return typeName; }
		}

		protected override void Execute()
		{
			userMngConfig.RemoveUserFromGroup(userID, userGroupID);
		}

		protected override void UnExecute()
		{
			userMngConfig.AddUserToGroup(userID, userGroupID);
		}

		public override string ToString()
		{
			return "'Remove User ID:" + userID + " to usergroup ID:" + userGroupID + ".";
		}
	}
}
