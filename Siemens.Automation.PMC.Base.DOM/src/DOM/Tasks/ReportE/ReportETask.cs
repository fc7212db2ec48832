/*
 * A report task carries a statistics flag, a mean capacity and a capacity unit, plus localized
 * chart titles resolved in the task's own culture. The capacity unit keeps a list of elements that
 * use it. Copying, the setter, and adding the task to or removing it from a project each release
 * the old unit and register with the new one. The setters mark the task modified and raise a
 * change event with the old and new values. Cloning goes through the copy constructor, which
 * copies those three fields after the base copy.
 */
using System;

using log4net;
using System.Reflection;
using System.Threading;
using System.Globalization;

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums;


namespace Siemens.Automation.PMC.Base.DOM.Tasks.ReportE
{
    [Serializable()]
    public class ReportETask : MPPrintableDataProcessTask
    {
        #region private member

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(
                                MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Captured from the constructing thread's UI culture when the object is created; every
        /// title getter resolves its text in this culture, not in the caller's current one.
        /// </summary>
        private CultureInfo actualCultureInfo = Thread.CurrentThread.CurrentUICulture;

        /// <summary>
        /// Each title is held as a resource key; the matching property resolves it through
        /// actualCultureInfo on every read.
        /// </summary>
        private ResourceText chartTitle = new ResourceText("ReportE_chartTitle");
        private ResourceText chartYDataTitle = new ResourceText("ReportE_chartYDataTitle");
        private ResourceText chartXDataTitle = new ResourceText("ReportE_chartXDataTitle");
        
        private ResourceText mainChartTitle = new ResourceText("ReportE_mainChartTitle");
        private ResourceText mainChartXDataTitle = new ResourceText("ReportE_mainChartXDataTitle");
        private ResourceText mainChartYDataTitle = new ResourceText("ReportE_mainChartYDataTitle");

        private ResourceText subChartTitle = new ResourceText("ReportE_subChartTitle");
        private ResourceText subChartXDataTitle = new ResourceText("ReportE_subChartXDataTitle");
        private ResourceText subChartYDataTitle = new ResourceText("ReportE_subChartYDataTitle");

        [ShouldFireProperyChanged()]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirtyAttribute]
        private bool doStatistics;

        [ShouldFireProperyChanged()]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirtyAttribute]
        private double meanCapacity = 100;

        
        
        [ShouldFireProperyChanged()]
        [CloneBehaviour(CloneBehaviourEnum.Shallow)]
        [MakesTheObjectDirtyAttribute]
        private CapacityUnit capacityUnit = NullMedium.NullCapacityBaseUnit;

        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("ReportETaskTypeName");
        #endregion

        #region ctor
        public ReportETask(string name, string description)
            : base(name, description)
        {
           // Registers with the default null unit so that unit lists this task from the start.
           capacityUnit.AddUsedByElement(this);
        }

        public ReportETask(ReportETask from)
            : base(from)
        {
           // The base copy runs first, then the task registers with its own default unit; CopyFrom
           // moves that registration to the source's unit, so the copy ends registered with the
           // same unit as the source.
           capacityUnit.AddUsedByElement(this);
           CopyFrom(from); 
        }

        private void CopyFrom(ReportETask from)
        {
            // Releasing the current unit before the field is overwritten removes this task from
            // the old unit's user list; otherwise the task would stay listed with a unit it no
            // longer holds.
            capacityUnit.RemoveUsedByElement(this);
            doStatistics = from.doStatistics;
            meanCapacity = from.meanCapacity;
            capacityUnit = from.capacityUnit;
            capacityUnit.AddUsedByElement(this);
        }
        #endregion

        public override ConfigurableElement PMCClone()
        {
            return new ReportETask(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            ReportETask update = updateFrom as ReportETask;

            if (update == null)
            {
                // Null or any other type is refused before any field changes.
                throw new ArgumentOutOfRangeException();
            }
            // The own fields are copied before the base update; CopyFrom sets no Modified flag and
            // raises no change event.
            CopyFrom(update);
            base.UpdateFrom(updateFrom);
        }
        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }

        internal override void OnAddedInProjectBase(ProjectBase project)
        {
            base.OnAddedInProjectBase(project);
            // Joining a project registers the task with its current unit again.
            capacityUnit.AddUsedByElement(this);
        }

        internal override void OnRemovedFromProjectBase(ProjectBase project)
        {
            base.OnRemovedFromProjectBase(project);
            // Leaving a project releases the task from its unit after the base handling.
            capacityUnit.RemoveUsedByElement(this);
        }

        public override bool PMCEquals(ConfigurableElement obj)
        {
            ReportETask objTask = obj as ReportETask;
            if (objTask == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(this, objTask))
            {
                return true;
            }

            if (this.doStatistics != objTask.doStatistics)
            {
                return false;
            }

            if (this.meanCapacity != objTask.meanCapacity)
            {
                return false;
            }

            // Units compare by reference, so two distinct unit objects with equal contents make
            // the tasks unequal; meanCapacity above compares exactly, so 100 and 100.0000001
            // differ.
            if (!Object.ReferenceEquals(this.capacityUnit, objTask.capacityUnit))
            {
                return false;
            }
            return base.PMCEquals(obj);
        }


        public CultureInfo ActualCultureInfo
        {
            get { return actualCultureInfo; }
            set { actualCultureInfo = value; }
        }
        #region property methods

        public string SubChartTitle
        {
            get { return subChartTitle.GetText(actualCultureInfo); }
        }

        public string SubChartXDataTitle
        {
            get { return subChartXDataTitle.GetText(actualCultureInfo); }
        }

        public string SubChartYDataTitle
        {
            get { return subChartYDataTitle.GetText(actualCultureInfo); }
        }

        public string MainChartTitle
        {
            get { return mainChartTitle.GetText(actualCultureInfo); }
        }

        public string MainChartXDataTitle
        {
            get { return mainChartXDataTitle.GetText(actualCultureInfo); }
        }

        public string MainChartYDataTitle
        {
            get { return mainChartYDataTitle.GetText(actualCultureInfo); }
        }

        public string ChartTitle
        {
            get { return chartTitle.GetText(actualCultureInfo); }
        }

        public string ChartYDataTitle
        {
            get { return chartYDataTitle.GetText(actualCultureInfo); }
        }

        public string ChartXDataTitle
        {
            get { return chartXDataTitle.GetText(actualCultureInfo); }
        }


        public bool DoStatistics
        {
            get { return doStatistics; }
            set
            {
                bool oldValue = doStatistics;
                doStatistics = value;
                // Modified is set and the event raised even when the new value equals the old one.
                Modified = true;

                FirePropertyChangeEvent(EntityPropertyEnum.ReportDoStatistics.ToString(),
                                                                              oldValue,
                                                                              doStatistics);
            }
        }

        public double MeanCapacity
        {
            get { return meanCapacity; }
            set
            {
                double oldValue = meanCapacity;
                meanCapacity = (double)value;
                Modified = true;

                FirePropertyChangeEvent(EntityPropertyEnum.ReportEMeanCapacity.ToString(),
                                                                              oldValue,
                                                                              meanCapacity);
            }
        }
        public CapacityUnit CapacityUnit
        {
            get { return capacityUnit; }
            set
            {
                CapacityUnit oldValue = capacityUnit;
                // A null value is replaced by the null unit, so the field stays non-null and the
                // event reports that unit as the new value.
                if(null == value)
                {
                    capacityUnit = NullMedium.NullCapacityBaseUnit;
                }
                else
                {
                    capacityUnit = value;
                }
                // The old unit is released before the new one is registered; both calls run even
                // when the same unit is assigned again.
                oldValue.RemoveUsedByElement(this);
                capacityUnit.AddUsedByElement(this);
                Modified = true;

                FirePropertyChangeEvent(EntityPropertyEnum.Unit.ToString(),
                                                                              oldValue,
                                                                              capacityUnit);
            }
        }
        #endregion


        protected override int GetNumberOfAllowedMPs()
        {
            // Int32.MaxValue leaves the number of measuring points without a practical limit; the
            // two overrides below do the same for formula and combined points.
            return Int32.MaxValue;
        }

        protected override int GetNumberOfAllowedFormulaMPs()
        {
            return Int32.MaxValue;
        }

        protected override int GetNumberOfAllowedCombinedMPs()
        {
            return Int32.MaxValue;
        }

        protected override bool AllowOnlyOneMedium()
        {
            // Restricts the task's measuring points to a single medium.
            return true;
        }
    }
}
