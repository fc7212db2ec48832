using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Usermanagement;
using Siemens.Automation.PMC.Base.Serialisation;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement
{
    /// <summary>
    /// This class is a configuration for the user management. In this configuration all configured users, user groups and user rights are stored.
    /// Basically it's a database for all aspects of usermanagement.
    /// </summary>
    [Serializable()]
    public class UserManagementConfiguration : ConfigurableElement //Must be a ConfigurableElement to be storeable in project environment
    {
        /// <summary>
        /// First valid ID.
        /// </summary>
        static readonly int FIRSTID = 2; //Note: 0 and 1 are reserved for LocalUser and Administrators!!!

        /// <summary>
        /// ID of the predefined administrators group.
        /// </summary>
        static readonly int ADMINISTRATORSGROUPID = 1;

        /// <summary>
        /// Stores all configured userGroups.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty]
        List<UserGroup> configuredUserGroups = new List<UserGroup>();

        /// <summary>
        /// Stores the available and configured userRights.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        List<UserRight> availableUserRights = new List<UserRight>();

        /// <summary>
        /// Stores all configured user.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty]
        List<User> configuredUsers = new List<User>();

        /// <summary>
        /// Generateor to get unique id for users and user groups.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        IDGenerator idGenerator = new IDGenerator();

        /// <summary>
        /// Collection of all names of user and user groups.
        /// </summary>
        UniqueNameController userNameController = new UniqueNameController();

        [CloneBehaviour(CloneBehaviourEnum.None)]
        static ResourceText typeName = new ResourceText("UserManagementConfigurationTypeName");

        /// <summary>
        /// Creates a fresh user management configuration. 
        /// Note: This is an empty configuration not a configuration with predefined 
        /// users and groups
        /// </summary>
        public UserManagementConfiguration()
            : base("UserManagementConfigurationName", "")
        {
            idGenerator.SetLastAllocatedID(FIRSTID);
        }

        /// <summary>
        /// Initializes a user management configuration.
        /// Users, groups and rights are passed to the
        /// user management object and initialized.
        /// </summary>
        /// <param name="groups">All groups to include.</param>
        /// <param name="users">All users to include.</param>
        /// <param name="rights">All rights to include.</param>
        /// <param name="userToGroups">Maps users to groups (key: user id, value: group id)</param>
        /// <param name="groupToRights">Maps groups to rights (key: group id, value: right id)</param>
        public void Init(List<UserGroup> groups, List<User> users, List<UserRight> rights, List<KeyValuePair<int, int>> userToGroups, List<KeyValuePair<int, int>> groupToRights)
        {
            this.configuredUserGroups = groups;
            this.availableUserRights = rights;
            this.configuredUsers = users;

            //Clear all names stored on the naming controller.
            this.userNameController.RemoveAllEntities();

            //Make user-group mappings
            foreach (KeyValuePair<int, int> mapping in userToGroups)
                this.AddUserToGroup(mapping.Key, mapping.Value);

            //Make group-right mappings
            foreach (KeyValuePair<int, int> mapping in groupToRights)
                this.AssignUserRightToGroup(mapping.Value, mapping.Key);

            //Mark all entities as not dirty
            this.MarkAllEntitiesAsNotDirty();

		    {
		        int maxID = 0;

	            //detect max ID from users and groups
	            foreach (User u in users)
	            {
	                if (u.ID > maxID)
	                    maxID = u.ID;

	                userNameController.AddEntity(u);
	            }
	            foreach (UserGroup g in groups)
	            {
	                if (g.ID > maxID)
					    maxID = g.ID;
	            }
	            foreach (UserRight r in rights)
	            {
	                if (r.ID > maxID)
					    maxID = r.ID;
	            }

	            this.idGenerator.SetLastAllocatedID(maxID);
	            this.ID = idGenerator.GetNextId();
		    }
        }

        public override ConfigurableElement PMCClone()
        {
            throw new NotSupportedException();
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets a reference to the stored collection of user groups.
        /// </summary>
        public ReadOnlyCollection<UserGroup> ConfiguredUserGroups
        {
            get
            {
                return this.configuredUserGroups.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets a reference to the collection of user rights.
        /// </summary>
        public ReadOnlyCollection<UserRight> AvailableUserRights
        {
            get
            {
                return this.availableUserRights.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the internal stored collections of users.
        /// </summary>
        public ReadOnlyCollection<User> ConfiguredUsers
        {
            get
            {
                return this.configuredUsers.AsReadOnly();
            }
        }

	    #region Properties
        /// <summary>
        /// Gets the localized type name. Setting is not supported.
        /// </summary>
        public override string Name
        {
            get
            {
                return typeName.GetText(ProjectFactory.Instance(null).ActualCultureInfo);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

	    /// <summary>
        /// Gets the resource text of the type name.
        /// </summary>
        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }

        /// <summary>
        /// Gets and sets the internal dirty flag.
        /// </summary>
        /// <remarks>
        /// This method returns true if any entity (Users, UserGroups or UserRights) of this
        /// object is dirty.
        /// </remarks>
        public override bool Dirty
        {
            get
            {
                //if config sub entity is dirty return true
                if (base.Dirty == true)
                {
                    return true;
                }

                //If any user is dirty return true
                foreach (User user in this.configuredUsers)
                {
                    if (user.Dirty)
                    {
                        return true;
                    }
                }

                //If any user group is dirty return true
                foreach (UserGroup group in this.configuredUserGroups)
                {
                    if (group.Dirty)
                    {
                        return true;
                    }
                }

                //If any user right is dirty return true
                foreach (UserRight right in this.availableUserRights)
                {
                    if (right.Dirty)
                    {
                        return true;
                    }
                }

                return false;
            }

            set
            {
                if (value == false)
                {
                    this.MarkAllEntitiesAsNotDirty();
                }

                base.Dirty = value;
            }
        }

        /// <summary>
        /// Gets the next id available.
        /// </summary>
        public int LastID
        {
            get
            {
                return this.idGenerator.GetNextId();
            }
        }
	    #endregion

        /// <summary>
        /// Adds a new user to the configuration.
        /// </summary>
        /// <param name="newUser">The user to add.</param>
        /// <remarks>This method sets the modified and dirty flags.</remarks>
        public void AddUser(ref User newUser)
        {
            if(newUser == null)
            {
                throw new ArgumentNullException("newUser");
            }

            //Generate new ID for user
            newUser.ID = this.idGenerator.GetNextId();

            //Store name on the name controller
            this.userNameController.AddEntity(newUser);

            //Add new user to internal collection
            this.configuredUsers.Add(newUser);

            //Set dirty flag
            Modified = true;
            this.FirePropertyChangeEvent("ConfiguredUsers", null, null);
        }

        /// <summary>
        /// Removes a user from the configuration.
        /// </summary>
        /// <param name="userID">ID of the user.</param>
        /// <exception cref="UserNotFoundException">Thrown when the specified user to delete cannot be found.</exception>
        /// <exception cref="UserCouldNotBeRemovedException">Thrown when the specified user cannot be removed
        /// because it's the last administrator.</exception>
        /// <remarks>This method sets the modified and dirty flags.</remarks>
        public void RemoveUser(int userID)
        {
            User userToRemove = this.GetUser(userID);

            if (userToRemove == null)
            {
                throw new UserNotFoundException("ID: " + userID);
            }

            //Administrators must have at least one member otherwise administrativ tasks cannot be done.
            List<User> adminUsers = GetAllAdministrators();

            if (userToRemove.IsMemberOf(ADMINISTRATORSGROUPID) && adminUsers.Count < 2)
            {
                throw new UserCouldNotBeRemovedException(userToRemove.Name, "last administrator");
            }

            //delete this users name on the name controller
            this.userNameController.RemoveEntity(userToRemove);

            //delete user from internal store 
            this.configuredUsers.Remove(userToRemove);

            //Set dirty flag
            Modified = true;
            this.FirePropertyChangeEvent("ConfiguredUsers", null, null);
        }

        /// <summary>
        /// Gets user by name.
        /// </summary>
        /// <param name="userName">Username of user.</param>
        /// <returns>The user or null when the user doesn't exsist.</returns>
        public User GetUser(string userName)
        {
            if (string.IsNullOrEmpty(userName) || configuredUsers.Count == 0)
            {
                return null;
            }

            foreach (User user in this.configuredUsers)
            {
                if (user.Name == userName)
                {
                    return user;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets user by name and password.
        /// </summary>
        /// <param name="credentials">Username and password object.</param>
        /// <returns>The user or null when the user doesn't exsit or the credentials are wrong.</returns>
        public User GetUser(NameAndPass credentials)
        {
            return GetUser(credentials.Username, credentials.Password);
        }

        /// <summary>
        /// Gets user by name and password.
        /// </summary>
        /// <param name="userName">Username of user.</param>
        /// <param name="password">Password of user.</param>
        /// <returns>The user or null when the user doesn't exsit or the credentials are wrong.</returns>
        public User GetUser(string userName, string password)
        {
            if (string.IsNullOrEmpty(userName) || this.configuredUsers.Count == 0)
            {
                return null;
            }

            foreach (User user in this.configuredUsers)
            {
                if (user.Name == userName && user.Password == password)
                {
                    return user;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets all users which are member of a specific group.
        /// </summary>
        /// <param name="groupId">ID of the group.</param>
        /// <returns>A collection of users.</returns>
        /// <remarks>This function querys all users so it's quite slow.</remarks>
        public List<User> GetUsersOfGroup(int groupId)
        {
            List<User> users = new List<User>();

            foreach (User user in this.configuredUsers)
            {
                if (user.IsMemberOf(groupId))
                {
                    users.Add(user);
                }
            }

            return users;
        }

        /// <summary>
        /// Assign a user right to a group.
        /// </summary>
        /// <param name="userRightID">ID of the user right to add.</param>
        /// <param name="groupID">ID of the group the user right will be added.</param>
        /// <exception cref="UserGroupNotFoundException">Thrown when the specified group cannot be found.</exception>
        /// <exception cref="UserRightNotFoundException">Thrown when the specified user right cannot be found.</exception>
        /// <remarks>This method sets the modified and dirty flags.</remarks>
        public void AssignUserRightToGroup(int userRightID, int groupID)
        {
            UserGroup group = this.GetUserGroup(groupID);

            if (group == null)
            {
                throw new UserGroupNotFoundException("ID: " + groupID);
            }

            UserRight right = this.GetUserRight(userRightID);

            if (right == null)
            {
                throw new UserRightNotFoundException("ID: " + userRightID);
            }

            group.AssignUserRight(right);

            //Set dirty flag
            Modified = true;
            this.FirePropertyChangeEvent("ConfiguredUserGroups", null, null);
        }

        /// <summary>
        /// Removes a user right from a group.
        /// </summary>
        /// <param name="userRightID">ID of the user right to remove.</param>
        /// <param name="groupID">ID of the group the user right will be removed.</param>
        /// <exception cref="UserGroupNotFoundException">Thrown when the specified group cannot be found.</exception>
        /// <exception cref="UserRightNotFoundException">Thrown when the specified user right cannot be found.</exception>
        /// <remarks>This method sets the modified and dirty flags.</remarks>
        public void UnAssignUserRightFromGroup(int userRightID, int groupID)
        {
            UserGroup group = this.GetUserGroup(groupID);

            if (group == null)
            {
                throw new UserGroupNotFoundException("ID: " + groupID);
            }

            UserRight right = this.GetUserRight(userRightID);

            if (right == null)
            {
                throw new UserRightNotFoundException("ID: " + userRightID);
            }

            group.UnAssignUserRight(right);

            //Set dirty flag
            Modified = true;
            this.FirePropertyChangeEvent("ConfiguredUserGroups", null, null);
        }

        /// <summary>
        /// Gets a user by its id.
        /// </summary>
        /// <param name="userID">ID of user to get.</param>
        /// <returns>The user or null when the user doesn't exsist.</returns>
        public User GetUser(int userID)
        {
            if (userID == IDGenerator.Empty)
            {
                return null;
            }

            foreach (User user in this.configuredUsers)
            {
                if (user.ID == userID)
                {
                    return user;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets user group by its id.
        /// </summary>
        /// <param name="id">The id of the group.</param>
        /// <returns>The user group or null when the group doesn't exsist.</returns>
        public UserGroup GetUserGroup(int id)
        {
            foreach (UserGroup group in this.configuredUserGroups)
            {
                if (group.ID == id)
                {
                    return group;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds a user to a specific group.
        /// </summary>
        /// <param name="userID">ID of the user.</param>
        /// <param name="groupID">ID of the group.</param>
        /// <exception cref="UserGroupNotFoundException">Thrown when the specified group cannot be found.</exception>
        /// <exception cref="UserNotFoundException">Thrown when the specified user cannot be found.</exception>
        public void AddUserToGroup(int userID, int groupID)
        {
            UserGroup group = this.GetUserGroup(groupID);

            if (group == null)
            {
                throw new UserGroupNotFoundException("ID: " + groupID);
            }

            User user = this.GetUser(userID);

            if (user == null)
            {
                throw new UserNotFoundException("ID: " + userID);
            }

            user.AddToUserGroup(group);
        }

        /// <summary>
        /// Checks if it is possible to add the user to the group.
        /// </summary>
        /// <param name="userID">ID of user to add.</param>
        /// <param name="groupID">ID of group to add user.</param>
        /// <returns>True when the user can be added else false.</returns>
        /// <exception cref="UserNotFoundException">Thrown when the specified user cannot be found.</exception>
        public bool CanAddUserToGroup(int userID, int groupID)
        {
            User user = this.GetUser(userID);

            if (user == null)
            {
                throw new UserNotFoundException("ID: " + userID);
            }

            if (user.IsMemberOf(groupID))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes a user from a specific group.
        /// </summary>
        /// <param name="userID">ID of the user.</param>
        /// <param name="groupID">ID of the group.</param>
        /// <exception cref="UserGroupNotFoundException">Thrown when the specified group cannot be found.</exception>
        /// <exception cref="UserNotFoundException">Thrown when the specified user cannot be found.</exception>
        public void RemoveUserFromGroup(int userID, int groupID)
        {
            UserGroup group = this.GetUserGroup(groupID);

            if (group == null)
            {
                throw new UserGroupNotFoundException("ID: " + groupID);
            }

            User user = this.GetUser(userID);

            if (user == null)
            {
                throw new UserNotFoundException("ID: " + userID);
            }

            //Administrators must have at least one member otherwise administrativ tasks cannot be done.
            if (groupID == ADMINISTRATORSGROUPID && user.IsMemberOf(ADMINISTRATORSGROUPID) && GetAllAdministrators().Count < 2)
            {
                throw new UserCouldNotBeRemovedException(user.Name, "last administrator");
            }

            user.RemoveFromUserGroup(group);
        }

        /// <summary>
        /// Checks if it's possible to remove the user from the group.
        /// </summary>
        /// <param name="userID">ID of the user.</param>
        /// <param name="groupID">ID of the group.</param>
        /// <returns>True is the user can be removed else false.</returns>
        /// <exception cref="UserGroupNotFoundException">Thrown when the specified group cannot be found.</exception>
        /// <exception cref="UserNotFoundException">Thrown when the specified user cannot be found.</exception>
        public bool CanRemoveUserFromGroup(int userID, int groupID)
        {
            UserGroup group = this.GetUserGroup(groupID);

            if (group == null)
            {
                throw new UserGroupNotFoundException("ID: " + groupID);
            }

            User user = this.GetUser(userID);

            if (user == null)
            {
                throw new UserNotFoundException("ID: " + userID);
            }

            if (!user.IsMemberOf(groupID))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets a user right by its id.
        /// </summary>
        /// <param name="userRightID">ID of user right.</param>
        /// <returns>The user right or null when the user right doesn't exist.</returns>
        public UserRight GetUserRight(int userRightID)
        {
            foreach (UserRight right in this.availableUserRights)
            {
                if (right.ID == userRightID)
                {
                    return right;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns all administrator users.
        /// </summary>
        /// <returns>All user which are member of the predefined administrator group.</returns>
        private List<User> GetAllAdministrators()
        {
            List<User> adminUsers = new List<User>();

            foreach (User user in this.configuredUsers)
            {
                if (user.IsMemberOf(ADMINISTRATORSGROUPID))
                {
                    adminUsers.Add(user);
                }
            }

            return adminUsers;
        }

        /// <summary>
        /// Sets the dirty flag to false on all users, all groups and all rights.
        /// </summary>
        private void MarkAllEntitiesAsNotDirty()
        {
            foreach (User user in this.configuredUsers)
            {
                user.Dirty = false;
            }

            foreach (UserGroup group in this.configuredUserGroups)
            {
                group.Dirty = false;
            }

            foreach (UserRight right in this.availableUserRights)
            {
                right.Dirty = false;
            }

            base.Dirty = false;
        }

        public override bool PMCEquals(ConfigurableElement obj)
        {
            throw new NotSupportedException("This object is not comparable");
        }
    }
}
