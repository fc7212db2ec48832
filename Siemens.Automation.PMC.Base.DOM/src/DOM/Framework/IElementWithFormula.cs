/*
 * Element holding a formula, as an EntityFormula and as an editable string, plus the configurable
 * elements it allows.
 */
using System.Collections.ObjectModel;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
	public interface IElementWithFormula
	{
		ReadOnlyCollection<ConfigurableElement> GetAllowedConfigurableElements();
		EntityFormula EntityFormula { get;}
		string FormulaString { get; set; }
	}
}
