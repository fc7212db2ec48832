/*
 * Records that a rule failed for a business object, and may wrap another such record to form a
 * chain. Equality and hashing walk that chain recursively, so two records match only when their
 * rule, their entity and each wrapped record match in turn. ToString gives a one-line message.
 */
using System;
using System.Text;

namespace Siemens.Automation.PMC.Base.DOM.Framework {
	/// <summary>
	/// Summary description for BrokenRule.
	/// </summary>
	[Serializable]
	public class BrokenRule {
		private BusinessObject entity;
		private Rule rule;
		/// <summary>
		/// Inner record that this one wraps; null ends the chain.
		/// </summary>
		private BrokenRule wrappedBrokenRule;

		public BrokenRule(BusinessObject entity, Rule rule, BrokenRule wrappedBrokenRule) {
			this.entity = entity;
			this.rule = rule;
			this.wrappedBrokenRule = wrappedBrokenRule;
		}
		
		/// <summary>
		/// Builds a record that wraps no other record.
		/// </summary>
		public BrokenRule(BusinessObject entity, Rule rule) : this(entity, rule, null) {

		}

		public Rule Rule {
			get {
				return rule;
			}
		}
		
		public BusinessObject Entity {
			get {
				return entity;
			}
		}
		
		public BrokenRule WrappedBrokenRule {
			get {
				return wrappedBrokenRule;
			}
		}

		/// <summary>
		/// XORs the hashes of the rule, the entity and, when present, the wrapped record, which
		/// recurses down the chain, so records that are equal hash equally.
		/// </summary>
		public override int GetHashCode() {
			if (wrappedBrokenRule == null){
				return this.Rule.GetHashCode() ^ entity.GetHashCode();
			}else {
				return this.Rule.GetHashCode() ^ entity.GetHashCode() ^ wrappedBrokenRule.GetHashCode();
			}
		}

		public override bool Equals(object obj) {
			if(obj == null || !(obj is BrokenRule)) {
				return false;
			} else {
				// Rule and entity count as matching when they are equal. A record with
				// a wrapped record never equals one without.
				if (wrappedBrokenRule == null && ((BrokenRule)obj).WrappedBrokenRule == null){
					if (this.Rule.Equals(((BrokenRule)obj).Rule) &&
						this.Entity.Equals(((BrokenRule)obj).Entity)) {
						return true;
					} else {
						return false;
					}
				} else if (wrappedBrokenRule != null && ((BrokenRule)obj).WrappedBrokenRule != null) {
					if (this.Rule.Equals(((BrokenRule)obj).Rule) &&
						this.Entity.Equals(((BrokenRule)obj).Entity) &&
						this.WrappedBrokenRule.Equals(((BrokenRule)obj).wrappedBrokenRule)) {
						return true;
					} else {
						return false;
					}
				}
				else
					return false;
			}
		}

		/// <summary>
		/// Two nulls count as equal; otherwise objA is cast to BrokenRule and its instance Equals
		/// decides.
		/// </summary>
		public static bool Equals(object objA, object objB) {
			if (objA == null && objB == null) {
				return true;
			} else if (objA == null || objB == null) {
				return false;
			} else {
				return ((BrokenRule)objA).Equals(objB);
			}
		}
		#region miscellaneous
		/// <summary>
		/// For rule text R and entity text E the result is "Broken-Rule 'R' of the Entity 'E'."
		/// </summary>
		public override string ToString(){
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("Broken-Rule '");
			sb.Append(rule.ToString());
			sb.Append("' of the Entity '");
			sb.Append(entity.ToString());
			sb.Append("'.");

			return sb.ToString();
		}
		#endregion
	}
}
