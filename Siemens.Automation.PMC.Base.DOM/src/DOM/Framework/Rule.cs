using System;
using System.Threading;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    /// <summary>
    /// Descripes a BrokenRule that can occure in an object.
    /// </summary>
    [Serializable]
    public abstract class Rule
    {
        private ResourceText description;
        private string cachedDescription;
        private string propertyName;

        /// <summary>
        /// Validates the business object against this rule and returns false if
        /// the rule is broken.
        /// </summary>
        /// <param name="businesObject">The business object.</param>
        public abstract bool ValidateRule(object businesObject);
        /// <summary>
        /// New rules are errors unless the public constructor supplies another severity.
        /// </summary>
        private RuleSeverity severity = RuleSeverity.Error;

        internal Rule(string propertyName, string brokenDescriptionID)
        {
            // Unlike ResourceText, this throws ArgumentOutOfRangeException, so a bad ID is
            // reported before ResourceText is created.
            if (brokenDescriptionID == null || brokenDescriptionID == string.Empty)
            {
                throw new ArgumentOutOfRangeException("brokenDescriptionID");
            }
            
            description = new ResourceText(brokenDescriptionID);
            // The description is resolved in the UI culture current at construction and does not
            // follow later culture changes.
            cachedDescription = description.GetText(Thread.CurrentThread.CurrentUICulture);
            this.PropertyName = propertyName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Rule"/> class.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="brokenDescriptionID">The broken description ID.</param>
        /// <param name="cachedDescription">The cached description.</param>
        /// <param name="severity">The severity.</param>
        public Rule(string propertyName, string brokenDescriptionID, string cachedDescription, RuleSeverity severity) :
            this(propertyName, brokenDescriptionID)
            
        {
            this.severity = severity;
            // A given description overrides the resource text; null or empty falls back to the
            // text in the current UI culture.
            this.cachedDescription = string.IsNullOrEmpty(cachedDescription) ? description.GetText
                (Thread.CurrentThread.CurrentUICulture) : cachedDescription;
        }


        /// <summary>
        /// Gets the severity.
        /// </summary>
        /// <value>The severity.</value>
        public RuleSeverity Severity
        {
            get 
            {
                return severity;
            }
        }

        /// <summary>
        /// gets a locaoized string about this rule.
        /// </summary>
        public ResourceText Description
        {
            get
            {
                return description;
            }
        }

        /// <summary>
        /// gets the cached localized description. When having its description
        /// defined in a lambda expression, this string is applied.
        /// </summary>
        public string CachedDescription
        {
            get
            {
                return cachedDescription;
            }
        }

        /// <summary>
        /// Name of the property. Returns string.Empty if null.
        /// </summary>
        public virtual string PropertyName
        {
            get
            {
                // Trimmed on read, so " Name " and "Name" match the same property.
                return (propertyName ?? string.Empty).Trim();
            }
            protected set
            {
                propertyName = value;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return cachedDescription;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // Hash and equality rest only on the description ID, so two rules with different
            // properties or severities but the same ID count as equal and collapse in sets.
            return this.Description.ID.GetHashCode();
        }
       
        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="T:System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null ||
                obj is Rule == false)
            {
                return false;
            }

            if (((Rule)obj).Description.ID == Description.ID)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified Objects ObjA is equal to ObjB.
        /// </summary>
        /// <param name="objA">The obj A.</param>
        /// <param name="objB">The obj B.</param>
        /// <returns>
        ///       <c>true</c> if objA equals objB; otherwise, <c>false</c>.
        /// </returns>
        public static bool Equals(object objA, object objB)
        {
            if (objA == null && objB == null)
            {
                return true;
            }

            if (objA == null || objB == null)
            {
                return false;
            }

            // The cast assumes objA is a Rule when both are non-null; any other type throws
            // InvalidCastException.
            return ((Rule)objA).Equals(objB);
        }

        
    }
}
