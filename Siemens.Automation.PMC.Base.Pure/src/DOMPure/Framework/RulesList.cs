/*
 * A serializable list of Rule items that adds no members of its own beyond List<Rule>.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
	[DataContract(Name = "RulesList")]
	public class RulesList : List<Rule>
	{
	}
}
