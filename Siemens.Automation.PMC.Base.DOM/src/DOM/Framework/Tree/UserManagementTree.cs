using System;
using System.Reflection;

using log4net;

using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    /// <summary>
    /// tree for the user management
    /// </summary>
    [Serializable]
    public class UserManagementTree : TreeModel
    {
        #region fields

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// the <see cref="BaseNode"/> containing all users
        /// </summary>
        private BaseNode userFolderNode;

        /// <summary>
        /// the <see cref="BaseNode"/> containing all user groups
        /// </summary>
        private BaseNode userGroupFolderNode;

        private IDGenerator idGenerator = new IDGenerator();

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UserManagementTree"/> class.
        /// </summary>
        /// <param name="userManagementConfig">The user management config.</param>
        public UserManagementTree(UserManagementConfiguration userManagementConfig) :
            base(userManagementConfig)
        {
            this.type = TreeTypeEnum.UserManagement;

            LocalizedFolder userFolder = new LocalizedFolder("UserManagementUserFolder", "");
            // Both folders take LastID from the configuration, so they end up with the same id
            // unless reading LastID advances it.
            userFolder.ID = userManagementConfig.LastID;
            this.userFolderNode = this.Root.Add(userFolder);

            LocalizedFolder userGroupFolder = new LocalizedFolder("UserManagementUserGroupFolder", "");
            userGroupFolder.ID = userManagementConfig.LastID;
            this.userGroupFolderNode = this.Root.Add(userGroupFolder);

            // Must run after both folder nodes are created; it requires them to exist and to be
            // empty.
            InitializeFromUserManagementConfiguration(userManagementConfig);
        }

        /// <summary>
        /// Creates a tree model from a user.
        /// </summary>
        /// <param name="userConfig">The user config.</param>
        public UserManagementTree(User userConfig)
            : base(userConfig)
        {
            lock (this)
            {
                LocalizedFolder rootFolder = new LocalizedFolder("UserManagementConfigurationTypeName", "");
                // Ids come from the static generator, unlike the other constructors, and the
                // instance idGenerator field is not used.
                rootFolder.ID = IDGenerator.NextId;
                BaseNode baseNode = new BaseNode(rootFolder);

                // level 1
                this.Root = baseNode;
                this.type = TreeTypeEnum.UserManagement;

                // level 2
                LocalizedFolder userFolder = new LocalizedFolder("UserManagementUserFolder", "");
                userFolder.ID = IDGenerator.NextId;
                this.userFolderNode = this.Root.Add(userFolder);

                // level 2
                LocalizedFolder userGroupFolder = new LocalizedFolder("UserManagementUserGroupFolder", "");
                userGroupFolder.ID = IDGenerator.NextId;
                this.userGroupFolderNode = this.Root.Add(userGroupFolder);

                // With a null user only the empty folder structure is built.
                if (userConfig != null)
                {
                    // level 3: The user:
                    this.userFolderNode.Add(userConfig);

                    // level 3: The groups:
                    foreach (UserGroup group in userConfig.MemberOf.Values)
                    {
                        this.userGroupFolderNode.Add(group);
                    }
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserManagementTree"/> class.
        /// </summary>
        /// <param name="rootData">The root data.</param>
        public UserManagementTree(ConfigurableElement rootData) :
            base(rootData)
        {
            this.type = TreeTypeEnum.UserManagement;
            LocalizedFolder userFolder = new LocalizedFolder("UserManagementUserFolder", "");
            // The project reference is null when rootData is not a ProjectBase; no ids are
            // assigned here.
            userFolder.UpdateProjectRef(rootData as ProjectBase);
            userFolderNode = this.Root.Add(userFolder);

            LocalizedFolder userGroupFolder = new LocalizedFolder("UserManagementUserGroupFolder", "");
            userGroupFolder.UpdateProjectRef(rootData as ProjectBase);
            userGroupFolderNode = this.Root.Add(userGroupFolder);
        }
        #endregion

        #region properties

        /// <summary>
        /// Gets the <see cref="BaseNode"/> containing all user.
        /// </summary>
        public BaseNode UserFolderNode
        {
            get { return this.userFolderNode; }
        }

        /// <summary>
        /// Gets the <see cref="BaseNode"/> containing all usergroups.
        /// </summary>
        public BaseNode UserGroupFolderNode
        {
            get { return this.userGroupFolderNode; }
        }

        #endregion

        /// <summary>
        /// Initializes the object from user management configuration.
        /// This method takes configure users and insert it in tree root.
        /// </summary>
        /// <param name="userManagementConfig">The user management config.</param>
        /// <exception cref="System.InvalidOperationException"></exception>
        private void InitializeFromUserManagementConfiguration(UserManagementConfiguration userManagementConfig)
        {
            if (userManagementConfig == null)
            {
                throw new ArgumentNullException("userManagementConfig");
            }

            if (this.Root == null)
            {
                throw new InvalidOperationException("A non-null root of the TreeModel is expected");
            }

            // The folder must be empty, so this initialization runs only once per tree.
            if (this.userFolderNode == null || userFolderNode.Children.Count != 0)
            {
                throw new InvalidOperationException("userFolderNode is not valid");
            }

            if (this.userGroupFolderNode == null || userGroupFolderNode.Children.Count != 0)
            {
                throw new InvalidOperationException("userGroupFolderNode is not valid");
            }

            // Null user or group lists in the configuration are skipped rather than treated as
            // errors.
            if (userManagementConfig.ConfiguredUsers != null)
            {
                foreach (User user in userManagementConfig.ConfiguredUsers)
                {
                    this.userFolderNode.Add(user);
                }
            }

            if (userManagementConfig.ConfiguredUserGroups != null)
            {
                foreach (UserGroup group in userManagementConfig.ConfiguredUserGroups)
                {
                    this.userGroupFolderNode.Add(group);
                }
            }
        }

        #region public methods

        /// <summary>
        /// Determines whether [is allowed add] [the specified child].
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="child">The child.</param>
        /// <returns>
        /// <c>true</c> if [is allowed add] [the specified child]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsAllowedAdd(BaseNode parent, BaseNode child)
        {
            if (false == base.IsAllowedAdd(parent, child))
            {
                return false;
            }

            // Only users, and only directly under the user folder, may be added; groups can never
            // be added through the tree.
            if (child.Data is User && object.ReferenceEquals(parent, userFolderNode))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether [is allowed move] [the specified node to be moved].
        /// </summary>
        /// <param name="nodeToBeMoved">The node to be moved.</param>
        /// <param name="sourceNode">The source node.</param>
        /// <param name="destinationNode">The destination node.</param>
        /// <returns>
        /// <c>true</c> if [is allowed move] [the specified node to be moved]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsAllowedMove(BaseNode nodeToBeMoved, BaseNode sourceNode, BaseNode destinationNode)
        {
            // Nodes are never moved within this tree.
            return false;
        }

        /// <summary>
        /// Determines whether [is allowed remove] [the specified node to be removed].
        /// </summary>
        /// <param name="nodeToBeRemoved">The node to be removed.</param>
        /// <returns>
        /// <c>true</c> if [is allowed remove] [the specified node to be removed]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsAllowedRemove(BaseNode nodeToBeRemoved, out ConfigurableElement usedByElement)
        {
            if (!base.IsAllowedRemove(nodeToBeRemoved, out usedByElement))
            {
                return false;
            }

            // Only user nodes can be removed; group and folder nodes always stay, even when the
            // base allows it.
            if (nodeToBeRemoved.Data is User)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Onloads the specified prj.
        /// </summary>
        /// <param name="prj">The PRJ.</param>
        public override void OnLoad(ProjectBase prj)
        {

        }

        #endregion
    }
}
