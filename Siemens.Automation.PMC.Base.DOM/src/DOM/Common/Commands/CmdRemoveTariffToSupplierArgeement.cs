/*
 * Removes a tariff from a supplier agreement as an undoable command: Execute calls RemoveTariff
 * and UnExecute restores the same tariff with AddTariff. The constructor rejects a null tariff or
 * agreement. It then requires each one to be present in the project's lists before storing it,
 * throwing a domain exception otherwise, so an invalid command fails when it is built rather than
 * when it runs.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using System;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    /// <summary>
    /// command to remove a tariff from the supplier agreement
    /// </summary>
    public class CmdRemoveTariffToSupplierArgeement : CommandBase
    {
        private Tariff tariffToBeAdded;
        private SupplierAgreement supplierAgreement;

        public CmdRemoveTariffToSupplierArgeement(ProjectBase project, Tariff tariff, SupplierAgreement supplierAgreement, object navigationObject)
            :base(navigationObject)
        {
            if (tariff == null)
            {
                throw new ArgumentNullException("tariff");
            }
            if (supplierAgreement == null)
            {
                throw new ArgumentNullException("supplierAgreement");
            }

            // The pair holds both the tariff's ID and the tariff, so the lookup needs both to
            // match, not only the ID.
            KeyValuePair<int, Tariff> dictionaryItem = new KeyValuePair<int,Tariff>(tariff.ID, tariff);
            if(!project.TariffList.Contains(dictionaryItem))
            {
                throw new TariffNotExistException("Tariff does not exist in the project");            
            }
            // Checked the same way, by ID together with the agreement object.
            KeyValuePair<int,SupplierAgreement> supplierDictionaryItem = new KeyValuePair<int,SupplierAgreement>(supplierAgreement.ID,supplierAgreement);
            if (!project.SupplierAgreementList.Contains(supplierDictionaryItem))
            {
                throw new SupplierAgreementDoesNotExistException("SupplierAgreement does not exist in the projct");
            }
            tariffToBeAdded = tariff;
            this.supplierAgreement = supplierAgreement;

        }


        protected override void Execute()
        {
            // Only the agreement is changed; the tariff stays in the project's tariff list.
            supplierAgreement.RemoveTariff( tariffToBeAdded);
        }

        protected override void UnExecute()
        {
            // Adds back the same tariff object that Execute removed.
            supplierAgreement.AddTariff(tariffToBeAdded);

        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }
        /// <summary>
        /// Returns a description of the command.
        /// </summary>
        /// <returns>Description of the command.</returns>
        public override string ToString()
        {
            return "'Assign tariff "+tariffToBeAdded.ToString()+" to supplierAgreement "+supplierAgreement.ToString();
        }
        private static ResourceText typeName = new ResourceText("CmdUnAssignMeasuringDeviceFromPLCTypeName");
    }
}
