/*
 * Wraps a Guid as a value-type identifier that can be created fresh, taken from an existing Guid
 * or parsed from a string, and is compared only by that Guid. Empty is the default struct value,
 * so an unassigned ObjectId counts as empty.
 */
using System;
using Siemens.Automation.PMC.Annotations;

namespace Siemens.Automation.PMC.Business
{
    public struct ObjectId
    {
        public readonly static ObjectId Empty = new ObjectId();

        private readonly Guid m_Id;

        public bool IsEmpty
        {
            get
            {
                // Goes through operator ==, so an id built by FromGuid from a default Guid also
                // reports empty.
                return this == Empty;
            }
        }

        private ObjectId(Guid id)
        {
            m_Id = id;
        }

        public static ObjectId New()
        {
            return new ObjectId(Guid.NewGuid());
        }

        public static ObjectId FromGuid(Guid guid)
        {
            return new ObjectId(guid);
        }

        public static ObjectId FromString(string value)
        {
            // Guid.Parse throws on null or malformed text rather than returning Empty.
            return new ObjectId(Guid.Parse(value));
        }

        [Pure]
        public Guid ToGuid()
        {
            return m_Id;
        }

        public override string ToString()
        {
            return m_Id.ToString();
        }

		#region Static Comparators
		public bool Equals(ObjectId other)
		{
			// Guids implement IEquatable
			return m_Id.Equals(other.m_Id);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(obj, null))
			{
				return false;
			}

			// Only a boxed ObjectId can match.
			return obj is ObjectId && Equals((ObjectId)obj);
		}

		public override int GetHashCode()
		{
			return m_Id.GetHashCode();
		}

		public static bool operator ==(ObjectId left, ObjectId right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(ObjectId left, ObjectId right)
		{
			return !left.Equals(right);
		}
		#endregion Static Comparators
	}
}
