#region Using Directives

using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.CostCenters;

#endregion // Using Directives

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    /// <summary>
    /// This class defines a comman to add a supply agreement link into a medium link
    /// </summary>
    public class CmdAddSupplyAgreementLinkToMediumLink : CommandBase
    {
        /// <summary>
        /// The protected variable "mediumLink".
        /// </summary>
        private MediumLink mediumLink;

        /// <summary>
        /// the private variable "supplyAgreementLink".
        /// </summary>
        private SupplyAgreementLink supplyAgreementLink;

        /// <summary>
        /// Initializes a new instance of the "CmdAddSupplyAgreementLinkToMediumLink" class.
        /// </summary>
        /// <param name="mediumLink">The parent medium link</param>
        /// <param name="supplyAgreementLink">The SupplyAgreementLink that is added to the medium link</param>
        /// <param name="navigationObject">The navigation element.</param> 
        public CmdAddSupplyAgreementLinkToMediumLink(MediumLink mediumLink, SupplyAgreementLink supplyAgreementLink, object navigationObject)
            : base(navigationObject)
        {
            // Both arguments are checked at construction, so Execute and UnExecute can use them
            // without checks.
            if (mediumLink == null)
                throw new ArgumentNullException("mediumLink");
            if (supplyAgreementLink == null)
                throw new ArgumentNullException("supplyAgreementLink");

            this.mediumLink = mediumLink;
            this.supplyAgreementLink = supplyAgreementLink;
        }

        #region Overriden methods
        /// <summary>
        /// This method executes the command.
        /// </summary>    
        protected override void Execute()
        {
            // Executed only once the link already exists in the project and the tree, so the
            // medium link refers to an element it can resolve.
            mediumLink.AddSupplyAgreementLink(supplyAgreementLink);
        }

       

        /// <summary>
        /// This method unexecutes the command.
        /// </summary>
        protected override void UnExecute()
        {
            // Exactly undoes Execute; it is called before the link's node and project entry are
            // removed.
            mediumLink.RemoveSupplyAgreementLink(supplyAgreementLink);
        }
        #endregion

        #region private class attributes

        /// <summary>
        /// One shared resource key for all instances.
        /// </summary>
        private static ResourceText typeName = new ResourceText("CmdAddSupplyAgreementLinkToMediumLinkTypeName");

       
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
            // Used as the undo text of this command; both parts are checked not null in the
            // constructor.
            return "\'Add supplyAgreementLink " + supplyAgreementLink.ToString() + " to MediumLink " + mediumLink.ToString();
        }
        
    }
}
