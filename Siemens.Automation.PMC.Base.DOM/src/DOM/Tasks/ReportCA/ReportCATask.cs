using Siemens.Automation.PMC.Base.DOM.Common;
using System.Diagnostics.CodeAnalysis;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using System;
using log4net;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.Reflection;

namespace Siemens.Automation.PMC.Base.DOM.Tasks.ReportCA
{
    /// <summary>
    /// Represents a task to calculate the energy consumption for one <see cref="DOM.CostCenters.Costcenter"/>
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1404:CodeAnalysisSuppressionMustHaveJustification", Justification = "False alarm")]
    [Serializable]
    public class ReportCATask : CCPrintableDataProcessTask
    {
        #region Class members
        /// <summary>
        /// Logger for this type, named after the declaring class resolved at run time.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Static members

        /// <summary>
        /// Names representing a type of <see cref="ReportCATask"/>
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("ReportCATaskTypeName");
        #endregion

        #region Fields

        /// <summary>
        /// Data representation of output: Histogram, Curve or Table
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private RepresentationEnum representation;

        /// <summary>
        /// Display of results can be displayed with percentage or absolute values or both
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private ShowEnum show = ShowEnum.Both;
        #endregion
        #endregion

        #region Ctor/Dtor

        /// <summary>
        /// Initialize a new instance of <see cref="ReportCATask"/> with <paramref name="name"/> and <paramref name="description"/>
        /// </summary>
        /// <param name="name">Name of <see cref="ReportCATask"/></param>
        /// <param name="description">Description of <see cref="ReportCATask"/></param>
        /// <remarks></remarks>
        public ReportCATask(string name, string description)
            : base(name, description)
        {
        }

        /// <summary>
        /// Copy ctor
        /// </summary>
        /// <param name="from">Source object</param>
        /// <remarks></remarks>
        public ReportCATask(ReportCATask from)
            : base(from)
        {
            // Both fields are value types, so plain assignment gives an independent copy.
            this.representation = from.representation;
            this.show = from.show;
        }
        #endregion

        #region Assignment

        ///<summary>
        /// Creates a clone (deep copy) of this object.
        ///</summary>
        ///<returns></returns>
        ///<remarks></remarks>
        public override ConfigurableElement PMCClone()
        {
            // Cloning goes through the copy constructor chain, which shares the cost centers but
            // copies time frame and page settings.
            return new ReportCATask(this);
        }

        /// <summary>
        /// Update object with properties from different object
        /// </summary>
        /// <param name="updateFrom"></param>
        /// <exception cref="ArgumentOutOfRangeException"> Thrown if parameter object is not of the same type</exception>
        /// <remarks>Base members are exchanged by calling the same method in the base class.
        /// All data members from the super class must be public or protected for polymorphism</remarks>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            ReportCATask from = updateFrom as ReportCATask;

            if (from == null)
            {
                throw new System.ArgumentOutOfRangeException();
            }

            this.representation = from.representation;
            this.show = from.show;

            base.UpdateFrom(updateFrom);
        }
        #endregion

        #region PMC Equals

        /// <summary>
        /// PMCEquals compares all fields of objects.
        /// </summary>
        /// <returns><c>true</c> if <paramref name="obj"/> is equal to this instance otherwise <c>false</c></returns>
        /// <param name="obj">The <see cref="System.Object"/> to compare with the current object.</param>
        /// <remarks>May be used for unit testing, but not for business logic</remarks>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            ReportCATask o = obj as ReportCATask;
            if (o == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, o))
            {
                return true;
            }

            if (this.representation != o.representation)
            {
                return false;
            }
            if (this.show != o.show)
            {
                return false;
            }

            return base.PMCEquals(obj);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Type of resource representing this object
        /// </summary>
        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        /// <summary>
        /// Data representation of output: Histogram, Curve or Table
        /// </summary>
        public RepresentationEnum Representation
        {
            get
            {
                return this.representation;
            }
            set
            {
                var oldValue = this.representation;
                this.representation = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.ReportCARepresentation.ToString(), oldValue, this.representation);
            }
        }

        /// <summary>
        /// Display of results can be displayed with percentage or absolute values or both
        /// </summary>
        public ShowEnum Show
        {
            get
            {
                return this.show;
            }
            set
            {
                var oldValue = this.show;
                this.show = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.ReportCAShow.ToString(), oldValue, this.show);
            }
        }
        #endregion
    }
}
