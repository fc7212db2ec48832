/*
 * Adds an existing tariff to a supplier agreement as an undoable command, and can also align the
 * tariff's validity period with the agreement's. The constructor checks that both objects belong
 * to the project. When asked to, it prepares two property-update sub-commands up front. Execute
 * adds the tariff, then runs those sub-commands and registers each one for rollback. UnExecute
 * undoes them in reverse order before removing the tariff.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdAddTariffToSupplierArgeement : CommandBase
    {
        #region private members
        private Tariff tariffToBeAdded = null;
        private SupplierAgreement supplierAgreement = null;       
        /// <summary>
        /// The two update commands are either both created or both null; they stay null unless the
        /// constructor was asked to update validity.
        /// </summary>
        private CmdUpdateProperty cmdUpdateValidFrom;
        private CmdUpdateProperty cmdUpdateValidTo;     
        private static ResourceText typeName = new ResourceText("CmdAddTariffToSupplierArgeement");
        #endregion

        #region ctor
        public CmdAddTariffToSupplierArgeement(ProjectBase project, Tariff tariff, SupplierAgreement supplierAgreement, object navigationObject, bool updateObjectValidity)
            : base(navigationObject)
        {
            if (tariff == null)
            {
                throw new ArgumentNullException("tariff");
            }
            if (supplierAgreement == null)
            {
                throw new ArgumentNullException("supplierAgreement");
            }


            // Membership is tested as an ID/object pair, so the tariff must be stored under its
            // own ID and match the stored object, not merely share an ID with it.
            if (!project.TariffList.Contains(new KeyValuePair<int, Tariff>(tariff.ID, tariff)))
            {
                throw new Siemens.Automation.PMC.Base.Datatypes.Exceptions.TariffNotExistException("Tariff does not exist in the project");
            }

            if (!project.SupplierAgreementList.Contains(new KeyValuePair<int, SupplierAgreement>(supplierAgreement.ID, supplierAgreement)))
            {
                throw new Siemens.Automation.PMC.Base.Datatypes.Exceptions.SupplierAgreementDoesNotExistException("Tariff does not exist in the projct");
            }

            this.tariffToBeAdded = tariff;
            this.supplierAgreement = supplierAgreement;
            // The agreement's dates are read here, at construction, so changes to the agreement
            // made before Execute are not picked up; each sub-command gets the agreement's value
            // and the tariff's current value.
            if (updateObjectValidity)
            {
                this.cmdUpdateValidTo = CmdUpdateProperty.Create(project, this.tariffToBeAdded, EntityPropertyEnum.ValidTo.ToString(), this.supplierAgreement.ValidTo, this.tariffToBeAdded.ValidTo, null);
                this.cmdUpdateValidFrom = CmdUpdateProperty.Create(project, this.tariffToBeAdded, EntityPropertyEnum.ValidFrom.ToString(), this.supplierAgreement.ValidFrom, this.tariffToBeAdded.ValidFrom, null);
            }
        }

        #endregion

        #region overrides

        protected override void Execute()
        {
            // The tariff is added before its dates change and is removed last in UnExecute, so the
            // two methods mirror each other.
            this.supplierAgreement.AddTariff(this.tariffToBeAdded);

            if (this.cmdUpdateValidFrom != null)
            {
                this.cmdUpdateValidFrom.ExecuteCommand();
                this.AddNewExecutedCommandForRollback(this.cmdUpdateValidFrom);
            }
            if (this.cmdUpdateValidTo != null)
            {
                this.cmdUpdateValidTo.ExecuteCommand();
                this.AddNewExecutedCommandForRollback(this.cmdUpdateValidTo);
            }
                    
       }
        protected override void UnExecute()
        {
            // Rollback runs in the reverse order of Execute: ValidTo, then ValidFrom, then removal
            // of the tariff.
            if (this.cmdUpdateValidTo != null)
            {
                this.cmdUpdateValidTo.UnExecuteCommand();
                this.AddNewUnExecutedCommandForRollback(this.cmdUpdateValidTo);
            }
            if (this.cmdUpdateValidFrom != null)
            {
                this.cmdUpdateValidFrom.UnExecuteCommand();
                this.AddNewUnExecutedCommandForRollback(this.cmdUpdateValidFrom);
            }
            this.supplierAgreement.RemoveTariff(this.tariffToBeAdded);
        }

        public override ResourceText TypeName
        {
            get { return CmdAddTariffToSupplierArgeement.typeName; }
        }
       
        public override string ToString()
        {
            return "'Add tariff " + this.tariffToBeAdded.ToString() + " to supplierAgreement "+ this.supplierAgreement.ToString();
        }
        #endregion
    }
}
