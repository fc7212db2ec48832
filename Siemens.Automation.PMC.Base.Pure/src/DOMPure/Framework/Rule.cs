/*
 * Defines validation rules and the records made when a rule fails for an entity. Rule holds a
 * resource description, its text resolved in the current UI culture, a property name and a
 * severity, and subclasses decide validity in ValidateRule; DelegateRule hands that decision to a
 * delegate. Rules are equal when their description IDs match, whatever their property, severity or
 * type. BrokenRule pairs an entity with a rule and, optionally, another BrokenRule it wraps, and
 * compares that chain recursively. DataContract attributes name the members for serialization,
 * with DelegateRule and RegexRule listed as known Rule subtypes.
 */
using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
	#region Rule

	/// <summary>
	/// Basis class for all rules of an entity.
	/// </summary>
	[DataContract(Name = "Rule")]
    [KnownType(typeof(DelegateRule))]
    [KnownType(typeof(RegexRule))]
    public abstract class Rule
	{
		[DataMember(Name = "RuleDescription")]
		private ResourceText description;

		/// <summary>
		/// This is serialized next to the resource ID, so the text resolved at construction stays
		/// with a serialized rule.
		/// </summary>
		[DataMember(Name = "RuleCachedDescription")]
		private string cachedDescription; 
		[DataMember(Name = "RulePropertyName")]
		private string propertyName;

		/// <summary>
		/// The internal constructor leaves this at Error; only the public four-argument constructor
		/// changes it.
		/// </summary>
		[DataMember(Name = "RuleSeverity")]
		private RuleSeverity severity = RuleSeverity.Error;

		/// <summary>
		/// If this rule return true the businessobject validate the rule.
		/// </summary>
		public abstract bool ValidateRule(object businesObject);

		/// <summary>
		/// A null or empty ID throws ArgumentOutOfRangeException. The cached text is resolved
		/// immediately in the current UI culture.
		/// </summary>
		internal Rule(string propertyName, string brokenDescriptionID)
		{
			if (brokenDescriptionID == null || brokenDescriptionID == String.Empty)
				throw new ArgumentOutOfRangeException("brokenDescriptionID");
			this.description            = new ResourceText(brokenDescriptionID);
            this.cachedDescription      = description.GetText(System.Threading.Thread.CurrentThread.CurrentUICulture);
			// A null name is stored as given; the getter turns it into an empty string.
			this.PropertyName			= propertyName;
		}


		public Rule(string propertyName, string brokenDescriptionID, string cachedDescription, RuleSeverity severity) : this(propertyName, brokenDescriptionID)
		{
            this.severity           = severity;
            // A null or empty cachedDescription falls back to the resource text. For example, the
            // three-argument DelegateRule constructor passes String.Empty, so the resource text is
            // used.
            this.cachedDescription  = String.IsNullOrEmpty(cachedDescription) ? description.GetText(System.Threading.Thread.CurrentThread.CurrentUICulture) : cachedDescription;
		}

        public RuleSeverity Severity
        {
            get { return this.severity; }
        }

		public ResourceText Description
		{
			get {return this.description;}
		}

		public string CachedDescription
		{
			get {return this.cachedDescription;}
		}

        public virtual string PropertyName
		{
			// The value is trimmed on every read, so " Name " reads as "Name" and null reads as
			// "".
			get { return (propertyName ?? string.Empty).Trim();}
			protected set {propertyName = value;}
		}

		public override string ToString()
		{
			return this.cachedDescription;
		}

		public override int GetHashCode()
		{		
			// The hash uses only the description ID, matching Equals, so equal rules hash alike.
			return this.Description.ID.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if ( obj == null || !(obj is Rule)) return false;			
			// Property name, severity and concrete type are ignored; only the description ID
			// decides equality.
			if(((Rule)obj).Description.ID == this.Description.ID) return true;
			
			return false;
		}

		public static bool Equals(object objA, object objB)
		{
			if(objA == null && objB == null) return true;
			if(objA == null || objB == null) return false;

			// A non-null objA is cast to Rule, so passing an object that is not a Rule throws
			// InvalidCastException.
			return ((Rule)objA).Equals(objB);
		}
	}
	#endregion

	#region DelegateRule

	/// <summary>
	/// Validates a property based on a delegate
	/// </summary>
	public class DelegateRule: Rule
	{
		#region Fields

		private DelegateValidate ruleDelegate;
		#endregion

		#region Constructor

		public DelegateRule(string propertyName, string brokenDescription, DelegateValidate ruleDelegate, string cachedDescription, RuleSeverity severity) : 
			base(propertyName, brokenDescription, cachedDescription, severity)
		{
			this.RuleDelegate = ruleDelegate;
		}

		public DelegateRule(string propertyName, string brokenDescription, DelegateValidate ruleDelegate, string cachedDescription) : this(propertyName, brokenDescription, ruleDelegate, cachedDescription, RuleSeverity.Error) {}

		public DelegateRule(string propertyName, string brokenDescription, DelegateValidate ruleDelegate) : this(propertyName, brokenDescription, ruleDelegate, String.Empty, RuleSeverity.Error) {}

        internal DelegateRule(string propertyName, string brokenDescription, DelegateValidate ruleDelegate, RuleSeverity severity) : this(propertyName, brokenDescription, ruleDelegate, String.Empty, severity) {}

		#endregion

		#region Properties

		protected virtual DelegateValidate RuleDelegate
		{
			get {return ruleDelegate;}
			set {ruleDelegate = value;}
		}
		#endregion

		#region Methods
		public override bool ValidateRule(object businnesObject)
		{
			// The delegate's result is returned unchanged as the validation outcome.
			return RuleDelegate(businnesObject);
		}
		#endregion
	}

	#endregion

	#region BrokenRule

	/// <summary>
	/// Brocken rule, if a rule isn't valide for an entity.
	/// </summary>
	[DataContract(Name = "BrokenRule")]
    public class BrokenRule
    {
        [DataMember(Name = "BrokenRuleBusinessObject")]
        private BusinessObject entity = null;
        [DataMember(Name = "BrokenRuleRule")]
        private Rule rule = null;

		[DataMember (Name = "BrokenRuleWrappedBrokenRule")]
		private BrokenRule wrappedBrokenRule = null;
        		
		/// <summary>
		/// wrappedBrokenRule may be null or may hold another BrokenRule, so a chain of broken rules
		/// can form.
		/// </summary>
		public BrokenRule(BusinessObject entity, Rule rule, BrokenRule wrappedBrokenRule)
		{
			this.entity = entity;
			this.rule = rule;
			this.wrappedBrokenRule = wrappedBrokenRule;
		}

		public BrokenRule (BusinessObject entity, Rule rule) : this(entity, rule, null) {} 
	
		public Rule Rule
		{
			get{return this.rule;}
		}

		public BusinessObject Entity
		{
			get{return this.entity;}
		}
		
		public BrokenRule WrappedBrokenRule
		{
			get{return this.wrappedBrokenRule;}
		}

		public override int GetHashCode()
		{
			// The hash XORs the rule's description-ID hash with the entity hash, and with the
			// wrapped rule's hash when one is present, which recurses down the chain.
			if(wrappedBrokenRule == null)
				return this.Rule.GetHashCode() ^ entity.GetHashCode();
			
			return this.Rule.GetHashCode() ^ entity.GetHashCode() ^ wrappedBrokenRule.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if ( obj == null || !(obj is BrokenRule)) return false;

			// Equality is only possible when both sides are unwrapped or both are wrapped; a
			// wrapped and an unwrapped rule are never equal.
			if(wrappedBrokenRule == null && ((BrokenRule)obj).WrappedBrokenRule == null)
			{
				// Rules are matched by Equals, so rules with the same description ID count as the same.
				if(this.Rule.Equals(((BrokenRule)obj).Rule) &&
					this.Entity.Equals(((BrokenRule)obj).Entity))
				{
					return true;
				}
			}
			else if(wrappedBrokenRule != null && ((BrokenRule)obj).WrappedBrokenRule != null)
			{
				// The wrapped rules are compared through Equals, so whole chains are matched level
				// by level.
				if(this.Rule.Equals(((BrokenRule)obj).Rule) &&
					this.Entity.Equals(((BrokenRule)obj).Entity) &&
					this.WrappedBrokenRule.Equals(((BrokenRule)obj).wrappedBrokenRule))
				{
					return true;
				}
			}

			return false;
		}

		public static bool Equals(object objA, object objB)
		{
			if(objA == null && objB == null) return true;
			if(objA == null || objB == null) return false;

			// objA is cast to BrokenRule, so passing another type throws InvalidCastException.
			return ((BrokenRule)objA).Equals(objB);
		}

		public override string ToString()
		{
			// The result reads, for example, "Broken-Rule 'Value required' of the Entity
			// 'Axis1'.", using the rule's cached description; any wrapped broken rule is not
			// included.
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			
			stringBuilder.Append("Broken-Rule '");
			stringBuilder.Append(this.rule.ToString());
			stringBuilder.Append("' of the Entity '");
			stringBuilder.Append(this.entity.ToString());
			stringBuilder.Append("'.");
			
			return stringBuilder.ToString();
		}
    }

	#endregion
}
