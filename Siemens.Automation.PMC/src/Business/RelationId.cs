using System;
using System.Globalization;
using Siemens.Automation.PMC.Annotations;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Represents the relation id
    /// </summary>
    public struct RelationId
    {
        /// <summary>
        /// Empty relation id
        /// </summary>
        public static readonly RelationId Empty = new RelationId();

        /// <summary>
        /// Parent relation, e.g. a device has a parent folder
        /// </summary>
        public static readonly RelationId Parent = new RelationId(1);

        /// <summary>
        /// Children relation, e.g. a folder has children devices
        /// </summary>
        public static readonly RelationId Children = new RelationId(2);

        /// <summary>
        /// Gateway Parent relation, e.g. a device has a parent gateway
        /// </summary>
        public static readonly RelationId GatewayParent = new RelationId(3);

        /// <summary>
        /// Gateway Children relation, e.g. a gateway has children devices
        /// </summary>
        public static readonly RelationId GatewayChildren = new RelationId(4);

        /// <summary>
        /// Relation between an item and its Properties folder
        /// </summary>
        public static readonly RelationId ProjectProperties = new RelationId(5);

        /// <summary>
        /// Relation between an item and its Mapping COM800
        /// </summary>
        public static readonly RelationId MappingCOM800 = new RelationId(6);

        /// <summary>
        /// The relation id, which can be used as an inverse relation to this one (if it exists)
        /// </summary>
        public RelationId Inverse
        {
            get
            {
                // A parent/child pair maps to each other. MappingCOM800 is its own inverse.
                // ProjectProperties and any unknown id have no inverse and give Empty, so callers
                // must check for Empty before linking back.
                if (this == Parent) return Children;
                if (this == Children) return Parent;
                if (this == GatewayParent) return GatewayChildren;
                if (this == GatewayChildren) return GatewayParent;
                if (this == MappingCOM800) return MappingCOM800;
                return Empty;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelationId"/> struct.
        /// </summary>
        /// <param name="id">The id.</param>
        private RelationId(int id)
        {
            m_Id = id;
        }

        /// <summary>
        /// Converts from relationship type.
        /// </summary>
        /// <param name="relationshipType">Type of the relationship.</param>
        /// <returns></returns>
        internal static RelationId FromRelationshipType(string relationshipType)
        {
            // This must list the same ids as ToRelationshipType, or a saved relation cannot be
            // loaded again. Matching is exact and case-sensitive. An empty string maps to Empty,
            // while null or any unknown type throws.
            if (Empty.ToRelationshipType() == relationshipType) return Empty;
            if (Parent.ToRelationshipType() == relationshipType) return Parent;
            if (Children.ToRelationshipType() == relationshipType) return Children;
            if (GatewayParent.ToRelationshipType() == relationshipType) return GatewayParent;
            if (GatewayChildren.ToRelationshipType() == relationshipType) return GatewayChildren;
            if (ProjectProperties.ToRelationshipType() == relationshipType) return ProjectProperties;
            if (MappingCOM800.ToRelationshipType() == relationshipType) return MappingCOM800;
            // An unknown relationship type in a package stops the load rather than being skipped.
            throw new ArgumentOutOfRangeException(nameof(relationshipType));
        }

        /// <summary>
        /// Converts to string
        /// </summary>
        /// <returns>string of the relation id</returns>
        public override string ToString()
        {
            // The names match the field names, so log output can be traced to the declared
            // constants.
            if (this == Empty) return "Empty";
            if (this == Parent) return "Parent";
            if (this == Children) return "Children";
            if (this == GatewayParent) return "GatewayParent";
            if (this == GatewayChildren) return "GatewayChildren";
            if (this == ProjectProperties) return "ProjectProperties";
            if (this == MappingCOM800) return "MappingCOM800";
            // Only an id outside the declared set reaches this line. It prints as its raw number.
            return m_Id.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the other parameter; otherwise, false.
        /// </returns>
        private bool Equals(RelationId other)
        {
            // Identity is the integer alone. Two ids with the same number are the same relation,
            // so numbers must stay unique across the declared fields.
            return m_Id == other.m_Id;
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>
        /// true if <paramref name="obj"/> and this instance are the same type and represent the same value; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // The type test comes before unboxing, so a boxed value of another type gives false
            // and never throws.
            return obj is RelationId && Equals((RelationId)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // The id itself is the hash, which stays consistent with Equals because both use only
            // m_Id.
            return m_Id;
        }

        /// <summary>
        /// Equality operator
        /// </summary>
        /// <param name="left">left instance</param>
        /// <param name="right">right instance</param>
        /// <returns>true if left == right</returns>
        public static bool operator ==(RelationId left, RelationId right)
        {
            // Equality of value-type instances, so comparing against a default(RelationId) is
            // valid and equals Empty.
            return left.Equals(right);
        }

        /// <summary>
        /// Inequality operator
        /// </summary>
        /// <param name="left">left instance</param>
        /// <param name="right">right instance</param>
        /// <returns>true if left != right</returns>
        public static bool operator !=(RelationId left, RelationId right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Converts to relationship type.
        /// </summary>
        /// <returns>Relationship type.</returns>
        [Pure]
        internal string ToRelationshipType()
        {
            // Empty maps to an empty string so that FromRelationshipType can map it back to Empty.
            if (this == Empty) return "";
            // These relationship type strings are written into the package file. Changing one
            // breaks loading of projects saved with the old string.
            if (this == Parent) return "http://powerconfig.de/package/2013/relationships/Parent";
            if (this == Children) return "http://powerconfig.de/package/2013/relationships/Children";
            if (this == GatewayParent) return "http://powerconfig.de/package/2013/relationships/GatewayParent";
            if (this == GatewayChildren) return "http://powerconfig.de/package/2013/relationships/GatewayChildren";
            if (this == ProjectProperties) return "http://powerconfig.de/package/2013/relationships/ProjectProperties";
            if (this == MappingCOM800) return "http://powerconfig.de/package/2013/relationships/MappingCOM800";
            // This is reached only for an id without a declared type. It throws rather than
            // writing a relation that could not be read back.
            throw new ArgumentOutOfRangeException(nameof(m_Id));
        }

        /// <summary>
        /// Empty is the default value with id 0, so the declared relations start at 1.
        /// </summary>
        private readonly int m_Id;
    }
}
