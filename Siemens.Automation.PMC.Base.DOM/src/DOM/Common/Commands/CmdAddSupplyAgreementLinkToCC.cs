namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
	using System;
	using Siemens.Automation.PMC.Base.DOM.CostCenters;
	using Siemens.Automation.PMC.Base.DOM.Framework;

	/// <summary>
	/// Command for adding a <see cref="SupplyAgreementLink"/> to a <see cref="Costcenter"/>.
	/// </summary>
	public class CmdAddSupplyAgreementLinkToCC : CommandBase
	{
		/// <summary>
		/// The cost center.
		/// </summary>
		private Costcenter costCenter;

		/// <summary>
		/// The supply agreement link to add to cost center.
		/// </summary>
		private SupplyAgreementLink supplyAgreementLink;

		/// <summary>
		/// Type name of the object.
		/// </summary>
		private static ResourceText typeName = new ResourceText("CmdAddMediumLinkToCCTypeName");

		/// <summary>
		/// Initializes a new instance of the <see cref="CmdAddSupplyAgreementLinkToCC"/> class.
		/// </summary>
		/// <param name="costCenter">
		/// The cost center.
		/// </param>
		/// <param name="supplyAgreementLink">
		/// The supply agreement link to add to cost center.
		/// </param>
		/// <param name="navigationObject">
		/// The navigation Object.
		/// </param>
		public CmdAddSupplyAgreementLinkToCC(Costcenter costCenter, SupplyAgreementLink supplyAgreementLink, object navigationObject)
			: base(navigationObject)
		{
			// Both references are required because Execute, UnExecute and ToString use them with
			// no null check.
			if (costCenter == null)
			{
				throw new ArgumentNullException("costCenter");
			}

			if (supplyAgreementLink == null)
			{
				throw new ArgumentNullException("supplyAgreementLink");
			}

			this.costCenter = costCenter;
			this.supplyAgreementLink = supplyAgreementLink;
		}

		/// <summary>
		/// This executes the command to add the supplyAgreementLink to the costCenter.
		/// </summary>
		protected override void Execute()
		{
			this.costCenter.AddSupplyAgreementLink(this.supplyAgreementLink);
		}

		/// <summary>
		/// This un-executes the command i.e. removes the supplyAgreementLink from the costCenter
		/// </summary>
		protected override void UnExecute()
		{
			// Undo removes the same link instance that Execute added to this cost centre.
			this.costCenter.RemoveSupplyAgreementLink(this.supplyAgreementLink);
		}

		/// <summary>
		/// Gets the Type Name of the command
		/// </summary>
		public override ResourceText TypeName
		{
			get
			{
				return typeName;
			}
		}

		/// <summary>
		/// Returns a string that represents the current command.
		/// </summary>
		/// <returns>
		/// A string that represents the current command.
		/// </returns>
		public override string ToString()
		{
			return "'Add supplyAgreementLink " + this.supplyAgreementLink.ToString() + " to CostCenter " + this.costCenter.ToString();
		}
	}
}
