/*
 * Represents one user right whose integer ID is a UserRightEnum value. Both its name and its enum
 * value are derived from that ID. Cloning, updating and PMCEquals all throw NotSupportedException,
 * so groups hold and share the instances themselves.
 */
#region Using Directives

using System;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement;

#endregion

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement
{
	[Serializable]
    public class UserRight: ConfigurableElement 
    {
        #region Constants

        private static ResourceText typeName = new ResourceText("UserRightTypeName");

        #endregion

        #region Constructors

        public UserRight (UserRightEnum newId) : base("","") 
        {
            // The enum is stored as its integer value in the base ID.
            ID = (int) newId;
        }        

        #endregion

        #region Methods

        public override ConfigurableElement PMCClone()
        {
            // Because of this, UserGroup's copy constructor copies the references to rights
            // instead of cloning them.
            throw new NotSupportedException("This object is not clonable.");
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        #endregion

        #region Properties

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        public override string Name
        {
            // This returns null when the ID matches no member of UserRightEnum.
            get { return Enum.GetName(typeof(UserRightEnum), ID); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Provides the enum for the current right.
        /// </summary>
        public UserRightEnum UserRightEnum
        {
            // Enum.ToObject does not check that the value is defined, so an unknown ID yields an
            // unnamed enum value instead of failing.
            get { return (UserRightEnum)Enum.ToObject(typeof(UserRightEnum), ID); }
        }

        #endregion

        #region PMCEquals

        public override bool PMCEquals(ConfigurableElement obj)
        {
            // Calling this always throws, so anything that compares rights has to rely on
            // references or IDs.
            throw new NotSupportedException("This object is not comparable.");
        }

        #endregion
    }
}
