/*
 * Wraps adding a medium link to a cost center as an undoable command: the constructor captures
 * both objects, Execute adds the link and UnExecute removes that same instance again, so a redo
 * after an undo repeats the add with the same link.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdAddMediumLinkToCC : CommandBase
    {
        private static ResourceText typeName = new ResourceText("CmdAddMediumLinkToCCTypeName");

        #region Fields

        private Costcenter costCenter;
        private MediumLink mediumLink;

        #endregion

        #region Constructor

        public CmdAddMediumLinkToCC(Costcenter costCenter, MediumLink mediumLink,
            object navigationObject)
            : base(navigationObject)
        {
            // Both arguments are rejected when null, so Execute, UnExecute and ToString can
            // dereference the fields without further checks.
            if (costCenter == null)
            {
                throw new ArgumentNullException("costCenter");
            }
            if (mediumLink == null)
            {
                throw new ArgumentNullException("mediumLink");
            }
            this.costCenter = costCenter;
            this.mediumLink = mediumLink;
        }

        #endregion

        #region Overriden members

        protected override void Execute()
        {
            costCenter.AddMediumLink(mediumLink);
        }

        protected override void UnExecute()
        {
            costCenter.RemoveMediumLink(mediumLink);
        }

        /// <summary>
        /// Every instance returns the one shared static resource text rather than text built per
        /// command.
        /// </summary>
        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        public override string ToString()
        {
            return "'Add mediumLink " + mediumLink.ToString() + " to CostCenter " + costCenter.ToString();
        }

        #endregion
    }
}
