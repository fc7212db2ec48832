namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
	using System;
	using Siemens.Automation.PMC.Base.DOM.Common.Entities;
	using Siemens.Automation.PMC.Base.DOM.Framework;

	/// <summary>
	/// Command to assign a Unit to Medium
	/// </summary>
	public class CmdAssignUnitToMedium : CommandBase
	{
		/// <summary>
		/// The medium.
		/// </summary>
		private Medium medium;

		/// <summary>
		/// The unit to be assigned to medium.
		/// </summary>
		private Unit unitToBeAssigned;

		/// <summary>
		/// Type name of the object.
		/// </summary>
		private static ResourceText typeName = new ResourceText("CmdAssignUnitToMedium");

		/// <summary>
		/// Initializes a new instance of the <see cref="CmdAssignUnitToMedium"/> class.
		/// </summary>
		/// <param name="medium">
		/// The medium.
		/// </param>
		/// <param name="unit">
		/// The unit to be assigned to medium.
		/// </param>
		/// <param name="navigationObject">
		/// The navigation Object.
		/// </param>
		public CmdAssignUnitToMedium(Medium medium, Unit unit, object navigationObject)
			: base(navigationObject)
		{
			if (medium == null)
			{
				throw new ArgumentNullException("medium");
			}

			if (unit == null)
			{
				throw new ArgumentNullException("unit");
			}

			// Both arguments are checked first, so Execute, UnExecute and ToString can use them
			// without null checks.
			this.medium = medium;
			this.unitToBeAssigned = unit;
		}	

		/// <summary>
		/// This executes the command to add the unit to medium.
		/// <example>Assign a unit with Id 2 to medium with Id=6.</example>
		/// </summary>
		protected override void Execute()
		{
			this.medium.AddBaseUnit(this.unitToBeAssigned);
		}

		/// <summary>
		/// This un-executes the command i.e. removes the unit from the medium
		/// <example>Unassign a unit with Id 2 from medium with Id=6.</example>
		/// </summary>
		protected override void UnExecute()
		{
			// Undo removes the same unit instance that Execute added, so redoing and undoing
			// repeatedly stays symmetric.
			this.medium.RemoveBaseUnit(this.unitToBeAssigned);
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
			// The leading quote is never closed in the returned text.
			return "'Assign Unit " + this.unitToBeAssigned.ToString() + " to Medium " + this.medium.ToString();
		}
	}
}
