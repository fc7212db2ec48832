using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Resources;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    /// <summary>
    /// This entity represents a null work unit.
    /// </summary>
    [Serializable]
    public class NullWorkUnit : WorkUnit
    {
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText localizedName = new ResourceText("NullUnitName");

        public NullWorkUnit() :
            base("NullWorkUnit", "", Datatypes.Enums.StandardUnitEnum.Undefined, Datatypes.Enums.QuantityPrefixEnum.none, "", null, 1)
        {
        }

        #region ConfigurableElement

        /// <summary>
        /// Cloning is not supported for the null work unit.
        /// </summary>
        /// <returns>Never returns.</returns>
        public override ConfigurableElement PMCClone()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Updating the null work unit is not supported.
        /// </summary>
        /// <param name="updateFrom">The element to update from.</param>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException();
        }

        #endregion // ConfigurableElement

        #region properties

        /// <summary>
        /// The localized name of the null work unit. The name cannot be set.
        /// </summary>
        public override string Name
        {
            get
            {
                return NullWorkUnit.localizedName.GetText(ProjectFactory.Instance(null).ActualCultureInfo);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Check for equality to another null work unit. Any two null work
        /// units are equal.
        /// </summary>
        /// <param name="obj">The object with which to compare.</param>
        /// <returns></returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            NullWorkUnit o = obj as NullWorkUnit;
            if (o == null)
            {
                return false;
            }
            return true;
        }
        #endregion properties

        #region type rules
        /// <summary>
        /// Add type rules to the list of rules to check
        /// </summary>
        /// <param name="rulesToCheck">The rule list to add the type rules to</param>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            // no rule
        }
        #endregion  type rules
    }
}
