/*
 * Models a user group as a configurable element with a localized name and a set of user rights
 * keyed by each right's ID. Rights change only through the internal assign and unassign methods.
 * These reject null, duplicate or missing rights, mark the group modified and raise a property
 * change named after the right. The copy constructor clones the name but shares the same UserRight
 * objects, and PMCEquals compares the name, the right references and then the base state. The
 * display name is resolved in the project's current culture, and setting it is not supported.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement;

#endregion

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement
{
    [Serializable]
    public class UserGroup : ConfigurableElement
    {
        #region Constants

        /// <summary>
        /// One resource text is shared by all instances and is returned as the type name.
        /// </summary>
        private static ResourceText typeName = new ResourceText("UserGroupTypeName");

        #endregion

        #region Fields

        /// <summary>
        /// Keys are UserRight.ID values, so a group holds at most one right per ID.
        /// </summary>
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Shallow)]
        private IDictionary<int, UserRight> rights = new Dictionary<int, UserRight>();

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        private LocalizedText localizedName = new LocalizedText();

        #endregion

        #region Constructors

        /// <summary>
        /// The base is given empty strings and the identity comes only from the ID set here.
        /// </summary>
        public UserGroup(int newId) : base("","") 
        {
            ID = newId;
        }

        public UserGroup(UserGroup from)
            : base(from)
        {
            // If Clone returns an object that is not a LocalizedText, the cast leaves the copy's
            // name null.
            localizedName = from.localizedName.Clone() as LocalizedText;

            // The copy gets its own dictionary but holds the same UserRight instances, because
            // UserRight cannot be cloned.
            foreach (UserRight aUserRight in from.rights.Values)
            {
                rights.Add(aUserRight.ID, aUserRight);
            }
        }
        
        #endregion

        #region Methods

        public override ConfigurableElement PMCClone()
        {
            return new UserGroup(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        public bool HasTheRight(UserRightEnum userRightEnum)
        {
            // Matching is done by enum value in a linear scan rather than by dictionary key.
            foreach (UserRight aUserRight in rights.Values)
            {
                if (aUserRight.UserRightEnum == userRightEnum) return true;
            }
            return false;
        }

        #endregion

        #region Properties

        public override ResourceText TypeName
        {
            get { return typeName;  }
        }

        public ReadOnlyDictionary<int, UserRight> Rights
        {
            // Callers get a read-only wrapper, so every change has to go through AssignUserRight
            // or UnAssignUserRight.
            get { return ReadOnlyDictionary<int, UserRight>.ReadOnly(rights); }
        }

        public override string Name
        {
            // The result depends on the culture the ProjectFactory singleton reports at the moment
            // of the call.
            get { return localizedName.GetText(ProjectFactory.Instance().ActualCultureInfo); }
            set { throw new NotSupportedException(); }
        }

        public LocalizedText LocalizedName
        {
            get { return localizedName; }
        }

        #endregion

        #region Internal Methods

        internal void AssignUserRight(UserRight userRight)
        {
            if (userRight == null) throw new ArgumentNullException("userRight");
            if (rights.ContainsKey(userRight.ID)) throw new UserRightAlreadyAssignedToUserGroupException(Name, userRight.Name);
            rights.Add(userRight.ID, userRight);
            // Enum.GetName returns null for an ID with no enum member, so for example an ID of 999
            // falls back to "999" as the event's property name.
            string rightName = Enum.GetName(typeof(UserRightEnum), userRight.ID);
            if (String.IsNullOrEmpty(rightName)) rightName = userRight.ID.ToString();
            Modified = true;
            // The change is reported as going from false to true, meaning the right was not
            // assigned before and is now.
            FirePropertyChangeEvent(rightName, false, true);
        }

        internal void UnAssignUserRight(UserRight userRight)
        {
            if (userRight == null) throw new ArgumentNullException("userRight");
            if (!rights.ContainsKey(userRight.ID)) throw new UserRightNotAssignedToUserGroupException(Name, userRight.Name);
            rights.Remove(userRight.ID);
            string rightName = Enum.GetName(typeof(UserRightEnum), userRight.ID);
            if (String.IsNullOrEmpty(rightName)) rightName = userRight.ID.ToString();
            Modified = true;
            // This mirrors assignment: the right goes from true to false.
            FirePropertyChangeEvent(rightName, true, false);
        }

        #endregion

        #region PMCEquals

        public override bool PMCEquals(ConfigurableElement obj)
        {
            UserGroup compareTo = obj as UserGroup;
            if (compareTo == null) return false;
            if (Object.ReferenceEquals(this, compareTo)) return true;

            if (!this.localizedName.Equals(compareTo.localizedName)) return false;
            // Rights are compared through the collection helper rather than PMCEquals, because
            // UserRight.PMCEquals throws.
            if (!EntityCollectionProperty.CollectionElementsReferenceEquals(rights.Values, compareTo.rights.Values)) return false;

            return base.PMCEquals(obj);
        }

        #endregion
    }
}
