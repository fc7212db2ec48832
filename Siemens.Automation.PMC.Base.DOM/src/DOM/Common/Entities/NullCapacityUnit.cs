/*
 * Defines a capacity unit with no real meaning that is paired with a NullWorkUnit. Its name comes
 * from a localized resource and cannot be set. It cannot be cloned or updated, every instance
 * equals every other one, and it adds no validation rules.
 */
#region

using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

#endregion
namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    [Serializable]
    public class NullCapacityUnit : CapacityUnit
    {
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText localizedName = new ResourceText("NullUnitName");
        /// <summary>
        /// Passing a null base unit makes this a base unit with a factor of 1.0. The base
        /// constructor throws if nullWorkUnit is null, and otherwise links it back to this unit.
        /// </summary>
        public NullCapacityUnit(NullWorkUnit nullWorkUnit, double factorToWorkUnit)
            : base("NullCapacityUnit" , 
                "",
                StandardUnitEnum.Undefined,
                QuantityPrefixEnum.none,
                "",
                null, 
                1.0, 
                nullWorkUnit, 
                factorToWorkUnit)
        {
        }
        
        public override ConfigurableElement PMCClone()
        {
            throw new NotSupportedException();
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException();
        }
        public override string Name
        {
            get
            {
                // The name is looked up on every read using the current culture of the project
                // factory, so it follows language changes.
                return localizedName.GetText(ProjectFactory.Instance().ActualCultureInfo);
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// The factor and all other fields are ignored. Any two NullCapacityUnit instances count as
        /// equal.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            NullCapacityUnit unit = obj as NullCapacityUnit;

            if (unit == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Leaving this empty skips the base rules too, so the medium check is never applied to
        /// this unit.
        /// </summary>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
        }
    }
}
