#region Using Directives

using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.CostCenters;

#endregion // Using Directives

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    /// <summary>
    /// This class is a command to add a sub costcenter to a costcenter.
    /// </summary>
    public class CmdAddSubCCToCC : CommandBase
    {
        #region Private variables

        /// <summary>
        /// Run by Execute and UnExecute when they are set; the shown code does not assign them.
        /// </summary>
        private CmdUpdateProperty cmdUpdateValidFrom;
        private CmdUpdateProperty cmdUpdateValidTo;
        private Costcenter costCenter;
        private Costcenter subCostCenter;
        /// <summary>
        /// When true, the sub cost center takes the parent's validity dates on execute and gets its
        /// own back on undo.
        /// </summary>
        private bool updateObjectValidity;
        private DateTime oldValidTo;
        private DateTime oldValidFrom;

        #endregion // Private variables

        /// <summary>
        /// Initializes a new instance of the "CmdAddSubCCToCC" class.
        /// </summary>
        /// <param name="costCenter">The costCenter</param>
        /// <param name="subCostCenter">The subCOstCenter</param>
        /// <param name="navigationObject">The navigation element.</param> 
        /// <param name="updateObjectValidity">if set to <c>true</c> the validity of the sub costcenter is taken from the costcenter.</param>
        public CmdAddSubCCToCC(Costcenter costCenter, Costcenter subCostCenter, object navigationObject, bool updateObjectValidity)
            : base(navigationObject)
        {
            if (costCenter == null)
                throw new ArgumentNullException("costCenter");
            if (subCostCenter == null)
                throw new ArgumentNullException("subCostCenter");

            this.costCenter = costCenter;
            this.subCostCenter = subCostCenter;
            this.updateObjectValidity = updateObjectValidity;
            
            // The old dates are read here, when the command is built, not on execute; undo
            // restores these values even if they were changed in between.
            oldValidTo = subCostCenter.ValidTo;
            oldValidFrom = subCostCenter.ValidFrom;

        }

        /// <summary>
        /// This method executes the command.
        /// </summary>    
        protected override void Execute()
        {
            // The child is attached first, and its dates are set afterwards.
            costCenter.AddCostcenterChild(subCostCenter);

            if (cmdUpdateValidFrom != null)
            {
                cmdUpdateValidFrom.ExecuteCommand();
                AddNewExecutedCommandForRollback(cmdUpdateValidFrom);

            }
            if (cmdUpdateValidTo != null)
            {
                cmdUpdateValidTo.ExecuteCommand();
                AddNewExecutedCommandForRollback(cmdUpdateValidTo);
            }
            // Copies both dates from the parent, so the child's validity is exactly the parent's
            // range.
            if (updateObjectValidity)
            {
                subCostCenter.ValidTo = costCenter.ValidTo;
                subCostCenter.ValidFrom = costCenter.ValidFrom;
            }
        }

        /// <summary>
        /// This method unexecutes the command.
        /// </summary>
        protected override void UnExecute()
        {
            
            // The child is detached before its dates are restored.
            costCenter.RemoveCostcenterChild(subCostCenter);
            if (updateObjectValidity)
            {
                // Restores the dates read when the command was built.
                subCostCenter.ValidTo = oldValidTo;
                subCostCenter.ValidFrom = oldValidFrom;
            }

            if (cmdUpdateValidFrom != null)
            {
                cmdUpdateValidFrom.UnExecuteCommand();
                AddNewUnExecutedCommandForRollback(cmdUpdateValidFrom);

            }
            if (cmdUpdateValidTo != null)
            {
                cmdUpdateValidTo.UnExecuteCommand();
                AddNewUnExecutedCommandForRollback(cmdUpdateValidTo);
            }
        }

        #region private class attributes

        private static ResourceText typeName = new ResourceText("CmdAddSubCCToCCTypeName");

       
        #endregion //Private class attributes


        /// <summary>
        /// Gets the type name of the new instance
        /// </summary>
        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        /// <summary>
        /// This method gives back a string representation of the instance.
        /// </summary>
        /// <returns>
        /// A new string
        /// </returns>
        public override string ToString()
        {
            // Used as the undo text of this command; both cost centers are checked not null in the
            // constructor.
            return "\'Add subCostCenter " + subCostCenter.ToString() + " to CostCenter " + costCenter.ToString();
        }
    }
}
