/*
 * Wraps removing a medium link from a cost center as an undoable command. Execute removes the link
 * and UnExecute adds the same link back, both using the two references stored by the constructor.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.CostCenters;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdRemoveMediumLinkFromCC : CommandBase
    {
        /// <summary>
        /// Static, so every instance of this command reports the same ResourceText through
        /// TypeName.
        /// </summary>
        private static ResourceText typeName = new ResourceText("CmdRemoveMediumLinkFromCC");
        Costcenter costCenter;
        MediumLink mediumLink;

        /// <summary>
        /// Creates a command that removes a mediumLink from a costCenter
        /// </summary>
        /// <param name="costCenter">the costCenter</param>
        /// <param name="mediumLink">the mediumLink that has to be removed</param>
        public CmdRemoveMediumLinkFromCC(Costcenter costCenter, MediumLink mediumLink, 
            object navigationObject)
            : base(navigationObject)
        {
            // Both checks run before anything is stored, so Execute, UnExecute and ToString can
            // dereference the fields without null checks.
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

        protected override void Execute()
        {
            costCenter.RemoveMediumLink(mediumLink);
        }

        /// <summary>
        /// Reverses Execute by adding back the same MediumLink instance, so it only makes sense
        /// after Execute has run.
        /// </summary>
        protected override void UnExecute()
        {
            costCenter.AddMediumLink(mediumLink);
        }

        #region ICommand Members

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        #endregion

        public override string ToString()
        {
            // Builds the description from the ToString of the link and of the cost center, so its
            // wording depends on those types.
            return "'Remove mediumLink" + mediumLink.ToString() + " from CostCenter " + costCenter.ToString();
        }
    }
}
