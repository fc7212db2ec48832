/*
 * Abstract business object that carries a name and a description, validating them in its property
 * setters and comparing them in PMCEquals. The constructors and UpdateFrom assign the fields
 * directly, so values passed there skip the trimming, length and character checks. The DataMember
 * attributes serialize the fields under the names NamingName and NamingDescription.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using Siemens.Automation.PMC.Base.DOMPure.Framework;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    /// <summary>
    /// Naming gives the name and description for a
    /// specific BusinessObject.
    /// </summary>
    [DataContract(Name = "Naming")]
    public abstract class Naming : BusinessObject
    {

        /// <summary>
        /// Each subclass supplies its own type name.
        /// </summary>
        public abstract ResourceText TypeName
        {
            get;
        }

        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [DataMember(Name = "NamingDescription")]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private string description = string.Empty;

        /// <summary>
        /// The Name of the BusinessObject.
        /// </summary>
        [DataMember(Name = "NamingName")]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private string name = string.Empty;


        /// <summary>
        /// Constructor. Creates a new instance of the Naming class.
        /// </summary>
        /// <param name="entityName">The Name of the BusinessObject.</param>
        /// <param name="description">The Description of the BusinessObject.</param>
        public Naming(string entityName, string description)
        {
            this.name = entityName;
            this.description = description;
        }
        /// <summary>
        /// constructor used by copy method, which initializes the new object with the passed parameters.
        /// </summary>
        /// <param name="from">The source of the clone operation</param>
        public Naming(Naming from)
            : base(from)
        {
            // Copies through the virtual Name and Description getters, so a subclass override of
            // them decides what is copied.
            this.name = from.Name;
            this.description = from.Description;

        }
        public void UpdateFrom(Naming updateFrom)
        {
            this.name = updateFrom.name;
            this.description = updateFrom.description;
        }

        /// <summary>
        /// Only the name is included, e.g. "Name: Pump | "; the description is left out.
        /// </summary>
        public override String ToString()
        {
            StringBuilder info = new StringBuilder();
            info.Append("Name: ");
            info.Append(this.name);
            info.Append(" | ");
            return info.ToString();
        }
        public virtual String Description
        {
            get
            {
                return this.description;
            }

            set
            {
                // Null is rejected but an empty description is allowed; the limit is 2500
                // characters, so 2501 throws.
                if (value == null)
                {
                    throw new ArgumentNullException("Description");
                }
                if (value.Length > 2500)
                {
                    throw new ArgumentException("The length of the description is greater than maximum allowed");
                }
                this.description = value;
            }
        }
        public virtual String Name
        {
            get
            {
                return this.name;
            }
            set
            {
                string localValue = value;
                // The value is trimmed before all checks, so "  Tank 1  " is stored as "Tank 1"
                // and "   " fails as empty; a null value throws NullReferenceException here, not
                // ArgumentException.
                localValue = localValue.Trim();
                if (string.IsNullOrEmpty(localValue))
                {
                    throw new ArgumentException("The name must not be empty");
                }
                if (localValue.Length > 255)
                {
                    throw new ArgumentException("The length of the name is greater than maximum allowed");
                }

                // IndexOfAny returns -1 when none of the four characters occurs; "Line.1" or
                // "A[2]" is rejected.
                if (0 <= localValue.IndexOfAny(new char[] { '[', ']', '%', '.' }))
                {
                    throw new ArgumentException("The name contains forbidden characters");
                }

                this.name = localValue;
            }
        }
        /// <summary>
        /// Compares only name and description, ordinally and case-sensitively, and ignores the
        /// object's type and any state held by the base class.
        /// </summary>
        public bool PMCEquals(Naming obj)
        {
            if (obj == null)
                return false;
            if (this.name != obj.name)
                return false;
            if (this.description != obj.description)
                return false;
            return true;
        }
    }
}
