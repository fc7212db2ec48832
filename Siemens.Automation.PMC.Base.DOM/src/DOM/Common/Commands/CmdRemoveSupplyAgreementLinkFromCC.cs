/*
 * Wraps removing a supply agreement link from a cost center as an undoable command: Execute
 * removes the captured link and UnExecute adds the same link instance back. The class has no
 * access modifier, so it is internal to its assembly.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.CostCenters;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    class CmdRemoveSupplyAgreementLinkFromCC : CommandBase
    {
        private static ResourceText typeName = new ResourceText("CmdRemoveSupplierAgreementLinkFromCC");

        #region members

        private Costcenter costCenter;
        private SupplyAgreementLink supplierAgreementLink;

        #endregion
        #region contructors

        public CmdRemoveSupplyAgreementLinkFromCC(Costcenter costCenter, SupplyAgreementLink supplierAgreementLink,
            object navigationObject )
            : base(navigationObject)
        {
            // Null arguments are rejected up front, so Execute, UnExecute and ToString can use
            // both fields without checks.
            if (costCenter == null)
            {
                throw new ArgumentNullException("costCenter");
            }
            if (supplierAgreementLink == null)
            {
                throw new ArgumentNullException("supplierAgreementLink");
            }
            this.costCenter = costCenter;
            this.supplierAgreementLink = supplierAgreementLink;
        }
        #endregion
        #region overrides

        protected override void Execute()
        {
            costCenter.RemoveSupplyAgreementLink(supplierAgreementLink);
        }

        /// <summary>
        /// Undo re-adds the link through AddSupplyAgreementLink, so where it ends up among the cost
        /// center's links is decided by that method.
        /// </summary>
        protected override void UnExecute()
        {
            costCenter.AddSupplyAgreementLink(supplierAgreementLink);
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        public override string ToString()
        {
            return "'Remove supplierAgreementLink" + supplierAgreementLink.ToString() +
                " from CostCenter " + costCenter.ToString();
        }
        #endregion
    }

}
