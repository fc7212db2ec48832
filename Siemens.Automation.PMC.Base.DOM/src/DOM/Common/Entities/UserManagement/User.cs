using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Security.Principal;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement
{
	/// <summary>
	/// This entity represents a user. The user is uniquely identified by its Login name.
	/// </summary>
	[Serializable]
    public class User : ConfigurableElement, IPrincipal, ILogicalThreadAffinative
    {
		#region private fields
		/// <summary>
		/// The ResourceText for this user
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private static ResourceText typeName = new ResourceText("User");

		[NonSerialized]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private static RulesList typeRulesList = new RulesList();

        /// <summary>
        /// The security identity of this user as required by IPrincipal
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        protected GenericIdentity identity;


        // these fields represent properties of the entity
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Shallow)]
        protected IDictionary<int, UserGroup> memberOf = new Dictionary<int,UserGroup>();

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
 		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
        protected string password = Util.Encryption.EncryptString("<default-password>",CryptoServiceProviderEnum.Md5);
 
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		protected string realName = string.Empty;
 
		#endregion
		#region constants
		/// <summary>
		/// The maximum length of a password.
		/// </summary>
		public static int MAX_LENGTH_PASSWORD = 50;

		/// <summary>
		/// The maximum length of a login name.
		/// </summary>
		public static int MAX_LENGTH_NAME = 255;

		/// <summary>
		/// The maximum length of a real name.
		/// </summary>
		public static int MAX_LENGTH_REALNAME = 255;

		/// <summary>
		/// The maximum length of a description.
		/// </summary>
		public static int MAX_LENGTH_DESCRIPTION = 2500;
		#endregion
		#region constructor
		/// <summary>
		/// Constructor for no password and no real name   
		/// </summary>
		/// <param name="userLoginName">the login name of the new user</param>
		/// <param name="userDescription">the description of the new user</param>
		public User(string userLoginName, string userDescription)
			: base(userLoginName, userDescription)
		{
            identity = new GenericIdentity(userLoginName);
		}

        /// <summary>
        /// Constructor for no password and no real name. The
		/// description is the login name
        /// </summary>
        /// <param name="userLoginName">the login name of the new user</param>
        public User(string userLoginName)
            : this(userLoginName, userLoginName)
        {
        }
        
        /// <summary>
		/// Constructor with all parameters
		/// </summary>
		/// <param name="userLoginName">the login name of the new user</param>
		/// <param name="userDescription">the description of the new user</param>
		/// <param name="userPassword">the password of the new user</param>
		/// <param name="userRealName">the realname of the new user</param>
		public User(string userLoginName, string userDescription, string userPassword, string userRealName)
			: this(userLoginName, userDescription)
		{
			this.password = userPassword;
			this.realName = userRealName;
		}

		/// <summary>
		/// Copy constructor. Creates a new user from the data of the given user.
		/// </summary>
		/// <param name="from">The user from which to take the data from.</param>
		public User(User from)
			: base(from)
		{
			foreach (UserGroup ug in from.memberOf.Values)
			{
				this.AddToUserGroup(ug);
			}
			this.password = from.password;
			this.realName = from.realName;
            this.identity = from.identity;
		}
		#endregion
		#region ConfigurableElement
		/// <summary>
		/// Create a clone of this entity.
		/// </summary>
		/// <returns>The new entity.</returns>
		public override ConfigurableElement PMCClone()
		{
			return new User(this);
		}

		/// <summary>
		/// Updating a user from another element is not supported.
		/// </summary>
		/// <param name="updateFrom">The element to update from.</param>
		public override void UpdateFrom(ConfigurableElement updateFrom)
		{
			throw new NotSupportedException("The method or operation is not supported for this class.");
		}

		/// <summary>
		/// The type name for this entity. Use this type name instead of the
		/// real name.
		/// </summary>
		public override ResourceText TypeName
		{
			get { return typeName; }
		}
		#endregion
		#region properties
		/// <summary>
		/// Returns a dictionary of all the usergroups to which this user belongs to.
		/// </summary>
		public ReadOnlyDictionary<int, UserGroup> MemberOf
		{
			get
			{
				return ReadOnlyDictionary<int, UserGroup>.ReadOnly(memberOf);
			}
		}

		/// <summary>
		/// Checks whether this user belongs to the usergroup with the given id.
		/// </summary>
		/// <param name="groupId">The id of the usergroup.</param>
		/// <returns>True if the user is a member of the usergroup.</returns>
		public bool IsMemberOf(int groupId)
		{
			return memberOf.ContainsKey(groupId);
		}

		/// <summary>
		/// Gets or sets the passsword for this entity.
		/// </summary>
		public string Password
		{
			get
			{
				return password;
			}

			set
			{
				if (!CheckPassword(value))
				{
					throw new PasswordNotGoodEnoughException("Passwords must contain at least 7 characters.");
				}
				if (value.Length > User.MAX_LENGTH_PASSWORD)
				{
					throw new ArgumentOutOfRangeException("string.Length > User.PASSWORD_MAX_LENGTH");
				}
				string oldValue = password;
				password = value;
				// you have to set this !!!
				Modified = true;
				FirePropertyChangeEvent("Password", oldValue, password);
			}
		}

        /// <summary>
        /// Password strength check
        /// </summary>
        /// <param name="password"></param>
        /// <returns>True if it is a gool enough password, else false</returns>
        public static bool CheckPassword(string password)
        {
            if (password == null || password.Length < 7)
                return false;
            return true;
        }

		/// <summary>
		/// Gets or sets the realname for this entity.
		/// </summary>
		public string RealName
		{
			get
			{
				return realName;
			}

			set
			{
				if (value.Length > User.MAX_LENGTH_REALNAME)
				{
					throw new ArgumentOutOfRangeException("string.Length > User.MAX_LENGTH_REALNAME");
				}
				string oldValue = realName;
				realName = value;
				// you have to set this !!!
				Modified = true;
				FirePropertyChangeEvent("RealName", oldValue, realName);
			}
		}

		/// <summary>
		/// Gets or sets the login name for this entity.
		/// </summary>
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				if (value.Length > User.MAX_LENGTH_NAME)
				{
					throw new ArgumentOutOfRangeException("string.Length > User.MAX_LENGTH_NAME");
				}
				base.Name = value; // set the name
				identity = new GenericIdentity(value);
			}
		}
		#endregion
		#region methods
		
		internal void AddToUserGroup(UserGroup userGroup)
		{
			if (userGroup == null)
			{
				throw new ArgumentNullException("userGroup");
			}
			if (memberOf.ContainsKey(userGroup.ID))
			{
				throw new UserAlreadyMemberOfUserGroupException(userGroup.Name, this.Name);
			}
			memberOf.Add(userGroup.ID, userGroup);
			// you have to set this !!!
			Modified = true;
			string realName = System.Enum.GetName(typeof(UserGroupEnum), userGroup.ID);
			if (String.IsNullOrEmpty(realName))
				realName = userGroup.ID.ToString();
			FirePropertyChangeEvent(realName, false, true);
		}

		internal void RemoveFromUserGroup(UserGroup userGroup)
		{
			if (userGroup == null)
			{
				throw new ArgumentNullException("userGroup");
			}
			if (!memberOf.ContainsKey(userGroup.ID))
			{
				throw new UserNotMemberOfUserGroupException(userGroup.Name, this.Name);
			}
			memberOf.Remove(userGroup.ID);
			// you have to set this !!!
			Modified = true;
			string realName = System.Enum.GetName(typeof(UserGroupEnum), userGroup.ID);
			if (String.IsNullOrEmpty(realName))
				realName = userGroup.ID.ToString();
			FirePropertyChangeEvent(realName, true, false);
		}

        /// <summary>
        /// The user is checked on a certain right. This is done by checking the
        /// UserGroups he belongs to and the rights that these UserGroups possess.
        /// </summary>
        /// <param name="userRightEnum">Right enum to check</param>
        /// <returns>True if user has this right</returns>
        public bool HasTheRight(UserRightEnum userRightEnum)
        {
            foreach (UserGroup ug in memberOf.Values)
            {
                if (ug.HasTheRight(userRightEnum))
                {
                    return true;
                }
            }
            return false;
        }
		#endregion
		#region type rules
		/// <summary>
		/// Load all the type rules for the user - the password must not be null
		/// </summary>
		private static void CreateRules()
        {
			typeRulesList.Add(new DelegateRule("Password",
					"UserRulePasswordMustNotBeNull", 
					new DelegateValidate(CheckPasswordNotNull)));
		}

        /// <summary>
        /// Check that the password is not null
        /// </summary>
        /// <param name="entity">The user</param>
        /// <returns>True if the rule is fulfilled</returns>
        private static bool CheckPasswordNotNull(object entity)
        {
            User user = entity as User;
            if (string.IsNullOrEmpty(user.Password))
                return false;
            return true;
        }
		#endregion 

        #region ConfigurableElement

        /// <summary>
		/// Check for value equality to another user. All data members are
		/// checked for equality.
		/// </summary>
		/// <param name="obj">The object with which to compare.</param>
		/// <returns></returns>
		public override bool PMCEquals(ConfigurableElement obj)
		{
			User o = obj as User;
			if (o == null)
			{
				return false;
			}
			if (Object.ReferenceEquals(this, o))
			{
				return true;
			}

			if(!EntityCollectionProperty.CollectionElementsReferenceEquals<UserGroup>(this.memberOf.Values, o.memberOf.Values))
				return false;
			if (password != o.password)
			{
				return false;
			}
			if (realName != o.realName)
			{
				return false;
			}
			return base.PMCEquals(obj);
		}
        #endregion  ConfigurableElement 

        #region IPrincipal
        /// <summary>
        /// Returns the identity of the entity. This is required by IPrincipal.
        /// </summary>
        public IIdentity Identity
        {
            get { return identity; }
        }

        /// <summary>
        /// User is checked on whether he has a certain right. The role
        /// matches the UserRightEnum.
        /// </summary>
        /// <param name="role">The right to check.</param>
        /// <returns>True if user has right otherwise false.</returns>
        public bool IsInRole(string role)
        {
            // check, whether the role is valid
            UserRightEnum useRole;
            try
            {
                useRole = (UserRightEnum)System.Enum.Parse(typeof(UserRightEnum), role);
            }
            catch (ArgumentException)
            {
                return false;
            }
            return this.HasTheRight(useRole);
        }

        #endregion // IPrincipal
    }
}
