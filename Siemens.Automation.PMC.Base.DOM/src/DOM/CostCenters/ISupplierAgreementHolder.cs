/*
 * Bundles a Unit, a SupplierAgreement and a TimeRange, all read-only.
 */
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
    public interface ISupplierAgreementHolder
    {
        Unit Unit { get; }
        SupplierAgreement SupplierAgreement { get; }
        TimeRange TimeRange { get; }
    }
}
