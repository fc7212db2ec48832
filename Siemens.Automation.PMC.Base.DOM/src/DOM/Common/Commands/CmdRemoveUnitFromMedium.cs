/*
 * Wraps removing a unit from a medium's base units as an undoable command: Execute calls
 * RemoveBaseUnit and UnExecute calls AddBaseUnit with the same unit, so undo puts back exactly the
 * unit that was removed.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Resources;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdRemoveUnitFromMedium : CommandBase
    {
        #region fields
        private Medium medium;
        private Unit unitToRemove;
        /// <summary>
        /// TypeName returns this one resource text, which every instance shares.
        /// </summary>
        private static ResourceText typeName = new ResourceText("CmdRemoveUnitFromMedium");
        #endregion //fields

        #region constructor
        public CmdRemoveUnitFromMedium(Medium medium, Unit unit, Object navigationObject) : base(navigationObject)
	{
            // Both references are checked up front so Execute, UnExecute and ToString can use them
            // without null tests; navigationObject is only passed on to the base constructor.
            if (medium == null)
                throw new ArgumentNullException("medium");

            if (unit == null)
                throw new ArgumentNullException("unit");

            this.medium = medium;
            this.unitToRemove = unit;
	}
        #endregion //constructor
        
        #region methods
        protected override void Execute()
        {
            medium.RemoveBaseUnit(unitToRemove);
        }

        protected override void UnExecute()
        {
            medium.AddBaseUnit(unitToRemove);
        }
        #endregion //methods

        #region  overrides
        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        public override string ToString()
        {
            return "'" + unitToRemove.ToString() + " to remove from" + medium.ToString();
        }
	    #endregion
    }
}
