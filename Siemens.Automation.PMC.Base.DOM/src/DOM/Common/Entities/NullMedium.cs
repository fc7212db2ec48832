/*
 * A fixed, read-only medium used where no real medium is set. It carries two shared null base
 * units, takes its display name from a resource in the current culture, and refuses cloning,
 * updating and renaming with NotSupportedException.
 */
using System;
using System.Resources;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    /// <summary>
    /// A null medium that cannot be changed
    /// </summary>
    [Serializable]
    public class NullMedium : Medium
    {
        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        public static readonly NullWorkUnit NullWorkBaseUnit = new NullWorkUnit();
        /// <summary>
        /// Declared after NullWorkBaseUnit because static field initialisers run in textual order;
        /// in the other order the capacity unit would be built with a null work unit.
        /// </summary>
        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        public static readonly NullCapacityUnit NullCapacityBaseUnit = new NullCapacityUnit(NullWorkBaseUnit, 1);
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText localizedName = new ResourceText("NullMediumName");
        public NullMedium()
            : base("NullMedium", "", MediumTypeEnum.None, 15)
        {
            // Every instance shares these two static units, and the unit update command recognises
            // them by reference identity.
            this.AddBaseUnit(NullWorkBaseUnit);
            this.AddBaseUnit(NullCapacityBaseUnit);
        }

        #region abstracts
        public override ConfigurableElement PMCClone()
        {
            throw new NotSupportedException();
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 
        /// Gets the name related to the Cultureinfo.
        /// </summary>
        public override String Name
        {
            get
            {
                return localizedName.GetText(ProjectFactory.Instance(null).ActualCultureInfo);
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Any two NullMedium instances are equal, whatever their other state.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            NullMedium medium = obj as NullMedium;
            if (medium == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Empty and without a base call, so a null medium is checked against no type rules at all.
        /// </summary>
        protected override void AddTypeRules(RulesList rulesToCheck)
        { }
        #endregion
    }
}
