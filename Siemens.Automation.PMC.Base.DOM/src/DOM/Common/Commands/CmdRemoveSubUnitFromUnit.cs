/*
 * Wraps removing one sub unit from a unit as an undoable command: Execute detaches the sub unit
 * from the unit and UnExecute hands it back. Both objects are null-checked and stored at
 * construction, so every redo and undo acts on the same pair.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdRemoveSubUnitFromUnit : CommandBase
    {
        private Unit unit;
        private Unit subUnitToRemove;
        private static ResourceText typeName = new ResourceText("CmdAddSubUnitToUnit");

        public CmdRemoveSubUnitFromUnit(Unit unit, Unit subUnit, object navigationObject)
            : base(navigationObject)
        {
            if (unit == null)
            {
                throw new ArgumentNullException("unit");
            }
            if (subUnit == null)
            {
                throw new ArgumentNullException("subUnit");
            }
            this.unit = unit;
            this.subUnitToRemove = subUnit;
        }

        protected override void Execute()
        {
            this.unit.RemoveSubUnit(this.subUnitToRemove);
        }

        /// <summary>
        /// Reverses Execute by passing the same stored sub-unit object back to AddSubUnit on the
        /// same unit.
        /// </summary>
        protected override void UnExecute()
        {
            this.unit.AddSubUnit(this.subUnitToRemove);
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        public override string ToString()
        {
            return "'Assign subUnitToRemove " + this.subUnitToRemove.ToString() + " to Unit " + this.unit.ToString();
        }
    }
}
