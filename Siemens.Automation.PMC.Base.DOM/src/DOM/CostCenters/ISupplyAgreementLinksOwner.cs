/*
 * Owner of supply agreement links: it adds and removes links, exposes them read-only, links to a
 * parent owner, and is told when a link changes.
 */
using System.Collections.ObjectModel;

namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
	public interface ISupplyAgreementLinksOwner
	{
        void AddSupplyAgreementLink(SupplyAgreementLink link);
        void RemoveSupplyAgreementLink(SupplyAgreementLink link);
		ReadOnlyCollection<SupplyAgreementLink> SupplyAgreementLinks { get; }
		ISupplyAgreementLinksOwner Parent { get; }
	    void SupplyAgreementLinkChanged(SupplyAgreementLink link);
	}
}
