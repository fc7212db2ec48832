/*
 * Adds a validity time window and a MediumLink parent to a formula measuring point, with the copy,
 * update, equality and validation overrides of ConfigurableElement. The static constructor fills
 * one shared rules list per type. AddTypeRules appends that list to the base rules whenever an
 * instance is validated. The two rule delegates require ValidTo to be strictly after ValidFrom and
 * the parent link to refer to the same medium object as this point. The ValidFrom and ValidTo
 * setters convert unspecified-kind values to local time, mark the object modified and raise a
 * change event. TimeRange exposes the same window in UTC.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Util;
using System.Reflection;
using log4net;

namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
    /// <summary>
    /// Summary description for CostCenterFormulaMeasuringPoint.
    /// </summary>
    [Serializable]
    public class CostCenterFormulaMeasuringPoint : FormulaMeasuringPoint, IObjectWithValidity, IObjectWithTimeRange
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region instance variables

        /// <summary>
        /// The defaults span a wide local-time window, so a new point passes the validity rule
        /// until a caller narrows it.
        /// </summary>
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
        private DateTime validFrom = new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Local);

        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private DateTime validTo = new DateTime(2100, 1, 1, 0, 0, 0, 0, DateTimeKind.Local);

        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("CostCenterFormulaMeasuringPointTypeName");
        /// <summary>
        /// Shared by all instances and filled once by the static constructor, so rules are not
        /// duplicated per object.
        /// </summary>
        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList = new RulesList();

        /// <summary>
        /// Cloning skips parent. The copy constructor copies only the validity window, so a
        /// PMCClone result has no parent until one is assigned.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private MediumLink parent;

        #endregion instance variables

        #region constructors
        /// <summary>
        /// Registers the type rules once for this class.
        /// </summary>
        static CostCenterFormulaMeasuringPoint()
        {
            CreateRules();
        }

        /// <summary>
        /// Create an instance of the class.
        /// </summary>
        /// <param name="fmpName">name of formula measuring point</param>
        /// <param name="fmpDescription">
        /// a description for this formula measuring point
        /// </param>
        public CostCenterFormulaMeasuringPoint(string fmpName, string fmpDescription)
            : base(fmpName, fmpDescription)
        {
        }

        /// <summary>
        /// Create an instance of the class which used to calculate subMeasuringPoint with fixed value
        /// </summary>
        /// <param name="fmpName">name of formula measuring point</param>
        /// <param name="fmpDescription">a description for this formula measuring point</param>
        /// <param name="mpSubstituteValueFixed">measuring point substitute for calculation as a fixed value</param>
        public CostCenterFormulaMeasuringPoint(string fmpName, string fmpDescription, double mpSubstituteValueFixed)
            : base(fmpName, fmpDescription, mpSubstituteValueFixed)
        {
        }

        /// <summary>
        /// Copy constructor 
        /// </summary>
        /// <param name="from">original item to create new one from</param>
        public CostCenterFormulaMeasuringPoint(CostCenterFormulaMeasuringPoint from)
            : base(from)
        {
            // Only this class's two fields are copied here. Inherited state is left to base(from).
            validFrom = from.validFrom;
            validTo = from.validTo;
        }

        /// <summary>
        /// OPTIMIZION for fast creation.
        /// </summary>
        /// <returns></returns>
        public override ConfigurableElement PMCClone()
        {
            return new CostCenterFormulaMeasuringPoint(this);
        }

        /// <summary>
        /// Update all of the properties
        /// </summary>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {

            // A null argument or any other type throws ArgumentOutOfRangeException before any
            // field changes.
            CostCenterFormulaMeasuringPoint costCenterFormulaMeasuringPoint = updateFrom as CostCenterFormulaMeasuringPoint;
            if (costCenterFormulaMeasuringPoint == null)
            {
                throw new ArgumentOutOfRangeException();
            }
            // The fields are assigned directly, so this step neither converts the DateTime kind
            // nor sets Modified nor fires change events as the property setters do.
            this.validFrom = costCenterFormulaMeasuringPoint.validFrom;
            this.validTo = costCenterFormulaMeasuringPoint.validTo;
            base.UpdateFrom(updateFrom);
        }
        #endregion constructors

        #region validation

        public override ResourceText TypeName
        {
            get { return CostCenterFormulaMeasuringPoint.typeName; }
        }

        #region add rules

        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            // Validation of an instance gets the base rules first, then the two rules registered
            // in CreateRules.
            rulesToCheck.AddRange(typeRulesList);
        }

        private static void CreateRules()
        {
            // Runs only from the static constructor, so each rule is added once per type.
            typeRulesList.Add(new DelegateRule("ObjectWithValidityTimeFrame", "ObjectWithValidityRuleTimeFrameInvalid", new DelegateValidate(CheckObjectValidity)));
            typeRulesList.Add(new DelegateRule("MediumLink", "CostCenterFormulaMeasuringPointRuleMediumLinkIsNotTheSameAsMedium", new DelegateValidate(CheckMediumLinkMustBeTheSameAsMedium)));
        }

        #endregion add rules

        #region delegate functions

        /// <summary>
        /// Rule says that the CostCenterFormulaMeasuringPoint must have valid Validity range
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private static bool CheckObjectValidity(object entity)
        {
            IObjectWithValidity objWithValidity = entity as IObjectWithValidity;
            // The comparison is strict. With ValidFrom at 10:00, a ValidTo of 10:00 fails and a
            // ValidTo of 10:01 passes.
            if (objWithValidity.ValidTo > objWithValidity.ValidFrom)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rule says that the CostCenterFormulaMeasuringPoint must have same reference as medium in the link
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private static bool CheckMediumLinkMustBeTheSameAsMedium(object entity)
        {
            CostCenterFormulaMeasuringPoint costCenterFormulaMeasuringPoint = entity as CostCenterFormulaMeasuringPoint;
            // ReferenceEquals needs the parent's Medium to be the same object as this point's
            // Medium, not an equal copy. A point with no parent fails. If both Medium values are
            // null, the rule passes.
            if ((null != costCenterFormulaMeasuringPoint.Parent) && object.ReferenceEquals(costCenterFormulaMeasuringPoint.Parent.Medium, costCenterFormulaMeasuringPoint.Medium))
            {
                return true;
            }
            return false;
        }
        #endregion delegate functions

        #endregion validation

        #region IObjectWithValidity Members

        /// <summary>
        /// Compare this against another CostCenterFormulaMeasuringPoint
        /// </summary>
        /// <param name="obj">The object to compare against</param>
        /// <returns>Returns true if all CostCenterFormulaMeasuringPoint's fields are considered equal</returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            CostCenterFormulaMeasuringPoint that = obj as CostCenterFormulaMeasuringPoint;
            if (that == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, that))
            {
                return true;
            }
            // Equality covers the validity window only. Parent is not compared, and the remaining
            // fields are left to base.PMCEquals.
            if (this.validFrom != that.validFrom)
            {
                return false;
            }
            if (this.validTo != that.validTo)
            {
                return false;
            }
            return base.PMCEquals(obj);
        }

        public string DisplayText
        {
            get
            {
                return base.Name;
            }
        }

        public DateTime ValidFrom
        {
            get
            {
                return validFrom;
            }
            set
            {
                DateTime oldValidFrom = validFrom;
                // The stored value is converted by UnspecifiedToLocal, while the event reports the
                // value as passed in.
                validFrom = DateTimeHelpers.UnspecifiedToLocal(value);
                this.Modified = true;

                FirePropertyChangeEvent(EntityPropertyEnum.ValidFrom.ToString(), oldValidFrom, value);
            }
        }

        public DateTime ValidTo
        {
            get
            {
                return validTo;
            }
            set
            {
                DateTime oldValidTo = validTo;
                // Same conversion, Modified flag and event as ValidFrom.
                validTo = DateTimeHelpers.UnspecifiedToLocal(value);
                this.Modified = true;

                FirePropertyChangeEvent(EntityPropertyEnum.ValidTo.ToString(), oldValidTo, value);
            }
        }

        public MediumLink Parent
        {
            get
            {
                return parent;
            }
            set
            {
                // Assignment does no check. The MediumLink rule verifies the medium match only
                // when the object is validated.
                object oldParent = parent;
                this.parent = value;
                this.Modified = true;

                FirePropertyChangeEvent(EntityPropertyEnum.Parent.ToString(), oldParent, value);
            }
        }

        public TimeRange TimeRange
        {
            get
            {
                // Both ends go through ConvertToUTC, so a range read here is in UTC whatever kind
                // the stored fields hold.
                return new TimeRange(DateTimeHelpers.ConvertToUTC(validFrom), DateTimeHelpers.ConvertToUTC(validTo));
            }
            set
            {
                // Setting goes through both property setters, so each end is converted, the object
                // is marked modified and two change events fire, ValidFrom first.
                this.ValidFrom = value.Start;
                this.ValidTo = value.End;
            }
        }

        #endregion IObjectWithValidity Members
    }
}
