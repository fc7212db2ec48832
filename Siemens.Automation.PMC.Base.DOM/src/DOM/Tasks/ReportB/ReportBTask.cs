/*
 * Holds the settings of a printable report task that charts percentages or absolute values: a
 * statistics flag, the demand mode, a manual demand value, the interval start, and the X and Y
 * scaling. The copy constructor, UpdateFrom and PMCEquals each handle the same six settings before
 * or after delegating to the base class. Chart, Y-axis and X-axis titles are not stored but
 * derived on every read from the current scaling pair. Most titles are resolved in
 * actualCultureInfo; the known X-axis labels come from DOMDictionary instead. The producer
 * overrides fix how many MPs of each kind the task accepts.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using log4net;

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Resources;

namespace Siemens.Automation.PMC.Base.DOM.Tasks.ReportB
{
	/// <summary>
	/// Report B task, used primarily for percentages and chargehours
	/// </summary>
    [Serializable]
	public class ReportBTask :MPPrintableDataProcessTask
	{
        #region Logging
        private readonly static ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Privates
		/// <summary>
		/// These six settings are each copied by the copy constructor and UpdateFrom and compared
		/// in PMCEquals, so a new setting has to be added in all three places as well as given a
		/// property.
		/// </summary>
		[ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private bool doStatistics = false;

        [MakesTheObjectDirty()]
        [ShouldFireProperyChanged()]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private DemandEnum demand;

        [MakesTheObjectDirty()]
        [ShouldFireProperyChanged()]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private double demandManualValue=0.0;

        /// <summary>
        /// Starts one day after the value returned by DateTimeHelpers.CreateUTCNowWith0Seconds when
        /// the instance is constructed.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        private DateTime intervalStart= DateTimeHelpers.CreateUTCNowWith0Seconds().AddDays(1);

        /// <summary>
        /// Defaults to Weekly, so a new task's ChartXDataTitle returns the dictionary word for day.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        private ScalingXAxis scalingX= ScalingXAxis.Weekly;

        /// <summary>
        /// Has no initializer and so starts at the enum's zero value; ChartTitle and
        /// ChartYDataTitle return real titles only for Absolute or Relative.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        private ScalingYAxis scalingY;
        #endregion

        #region Resource text
        
        /// <summary>
        /// Resource keys for the eight chart titles, one per pairing of Y scaling (percentage or
        /// absolute) with an X scaling; ChartTitle picks one of them.
        /// </summary>
        private ResourceText chartTitle_perc_daily = new ResourceText("ReportB_chartTitle_perc_daily");
        private ResourceText chartTitle_perc_weekly = new ResourceText("ReportB_chartTitle_perc_weekly");
        private ResourceText chartTitle_perc_monthly = new ResourceText("ReportB_chartTitle_perc_monthly");
        private ResourceText chartTitle_perc_annually = new ResourceText("ReportB_chartTitle_perc_annually");

        private ResourceText chartTitle_abs_daily = new ResourceText("ReportB_chartTitle_abs_daily");
        private ResourceText chartTitle_abs_weekly = new ResourceText("ReportB_chartTitle_abs_weekly");
        private ResourceText chartTitle_abs_monthly = new ResourceText("ReportB_chartTitle_abs_monthly");
        private ResourceText chartTitle_abs_annually = new ResourceText("ReportB_chartTitle_abs_annually");

        /// <summary>
        /// ChartYDataTitle chooses between these two. chartXDataTitle is used by ChartXDataTitle
        /// only for an X scaling outside the four known values.
        /// </summary>
        private ResourceText chartYDataTitle_perc = new ResourceText("ReportB_chartYDataTitle_perc");
        private ResourceText chartYDataTitle = new ResourceText("ReportB_chartYDataTitle");
        private ResourceText chartXDataTitle = new ResourceText("ReportB_chartXDataTitle");
        /// <summary>
        /// Static, so every instance returns this same object from TypeName, and cloning leaves it
        /// alone.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("ReportBTaskTypeName");

        #endregion

        #region privates
        /// <summary>
        /// Taken from the UI culture of the thread that constructs the instance. The copy
        /// constructor, UpdateFrom and PMCEquals all ignore it, so a clone gets the cloning
        /// thread's culture rather than the source's.
        /// </summary>
        CultureInfo actualCultureInfo = Thread.CurrentThread.CurrentUICulture;
        #endregion

        #region (De-)Construction

        /// <summary>
        /// The report settings keep their initializer defaults: no statistics, manual demand 0.0,
        /// weekly X scaling.
        /// </summary>
        public ReportBTask(string name, string description)
			:base(name, description)
		{
		}

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="from"></param>
        public ReportBTask(ReportBTask from)
            : base(from)
        {
            // Fields are assigned directly, so no change events fire; the resource texts and
            // actualCultureInfo come from the field initializers instead.
            doStatistics = from.doStatistics;
            demand = from.demand;
            demandManualValue = from.demandManualValue;
            intervalStart = from.intervalStart;
            scalingX = from.scalingX;
            scalingY = from.scalingY;
        }
        #endregion

        #region Overrides
       
        public override ConfigurableElement PMCClone()
        {
            // Delegates to the copy constructor, so the new instance gets the same six settings
            // plus whatever the base copy constructor carries over.
            return new ReportBTask(this);
        }
        
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            // Throws ArgumentOutOfRangeException both for null and for any element that is not a
            // ReportBTask.
            ReportBTask report = updateFrom as ReportBTask;

            if (report == null)
                throw new ArgumentOutOfRangeException();

            // Fields are assigned instead of properties, so these lines neither set Modified nor
            // fire property-change events; base.UpdateFrom runs after the own settings are copied.
            doStatistics = report.doStatistics;
            demand = report.demand;
            demandManualValue = report.demandManualValue;
            intervalStart = report.intervalStart;
            scalingX = report.scalingX;
            scalingY = report.scalingY;

            base.UpdateFrom(updateFrom);
        }

        public override bool PMCEquals(ConfigurableElement obj)
        {
            ReportBTask toCompare = obj as ReportBTask;

            #region Cancel checks
            if (toCompare == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(this, toCompare))
            {
                return true;
            }
            #endregion
            #region check my objects
            // Compares the same six settings the copy constructor copies. DateTime inequality
            // compares ticks only, so two start times that differ only in Kind count as equal.
            if (doStatistics != toCompare.doStatistics)
            {
                return false;
            }

            if (demand != toCompare.demand)
            {
                return false;
            }

            if (demandManualValue != toCompare.demandManualValue)
            {
                return false;
            }

            if (intervalStart != toCompare.intervalStart)
            {
                return false;
            }

            if (scalingX != toCompare.scalingX)
            {
                return false;
            }

            if (scalingY != toCompare.scalingY)
            {
                return false;
            }

            #endregion

            // Reached only when every own setting matches; the base class decides the rest.
            return base.PMCEquals(obj);
        }

        #endregion
       
        #region public properties
        public CultureInfo ActualCultureInfo
        {
            get { return actualCultureInfo; }
            set { actualCultureInfo =value;}
        }

        public string ChartTitle
        {
            get
            {
                // Reads through the properties. For example, ScalingY Relative with ScalingX
                // Monthly returns chartTitle_perc_monthly in actualCultureInfo.
                switch (ScalingY)
                {
                    case ScalingYAxis.Absolute:
                        switch (ScalingX)
                        {
                            case ScalingXAxis.Daily: return chartTitle_abs_daily.GetText(actualCultureInfo);
                            case ScalingXAxis.Weekly: return chartTitle_abs_weekly.GetText(actualCultureInfo);
                            case ScalingXAxis.Monthly: return chartTitle_abs_monthly.GetText(actualCultureInfo);
                            case ScalingXAxis.Annually: return chartTitle_abs_annually.GetText(actualCultureInfo);
                            // Unmatched scalings return this fixed literal, not a localized text.
                            default: return "UNKNOWN SCALING";
                        }
                    case ScalingYAxis.Relative:
                        switch (ScalingX)
                        {
                            case ScalingXAxis.Daily: return chartTitle_perc_daily.GetText(actualCultureInfo);
                            case ScalingXAxis.Weekly: return chartTitle_perc_weekly.GetText(actualCultureInfo);
                            case ScalingXAxis.Monthly: return chartTitle_perc_monthly.GetText(actualCultureInfo);
                            case ScalingXAxis.Annually: return chartTitle_perc_annually.GetText(actualCultureInfo);
                            default: return "UNKNOWN SCALING";
                        }
                    default: return "UNKNOWN SCALING";
                }
             
            }
        }
        
        public string ChartYDataTitle
        {
            get
            {
                // Reads the field rather than the property; both give the same value because the
                // getter returns the field unchanged.
                switch (scalingY)
                {
                    case ScalingYAxis.Absolute:
                        return chartYDataTitle.GetText(actualCultureInfo);
                    case ScalingYAxis.Relative:
                        return chartYDataTitle_perc.GetText(actualCultureInfo);
                    default:
                        return "UNKNOWN SCALE";
                }
            }
        }

        public string ChartXDataTitle
        {
            get
            {
                // The four known cases take their words from DOMDictionary rather than
                // actualCultureInfo. Weekly and Monthly both label the axis with the word for day,
                // Daily with hour and Annually with month.
                switch (ScalingX)
                {
                    case ScalingXAxis.Daily:
                        return DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.hour];
                    case ScalingXAxis.Weekly:
                        return DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.day];
                    case ScalingXAxis.Monthly:
                        return DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.day];
                    case ScalingXAxis.Annually:
                        return DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.month];
                    default:
                        // Some untypical calender
                        return chartXDataTitle.GetText(actualCultureInfo);
                }
            }
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        public bool DoStatistics
        {
            get {return doStatistics;}
            // Every setter below follows one pattern: keep the old value, store the new one, set
            // Modified to true even when the value is unchanged, then fire a change event keyed by
            // an EntityPropertyEnum name with the old and new values.
            set
            {
                bool oldValue = doStatistics;
                doStatistics = value;
                Modified = true;

                // The event key here is ReportDoStatistics, without the ReportB prefix the other
                // setters use, so listeners must match this name.
                this.FirePropertyChangeEvent(EntityPropertyEnum.ReportDoStatistics.ToString(), oldValue, doStatistics);
            }
        }
        
        public DemandEnum Demand
        {
            get{return demand;}
            set
            {
                DemandEnum oldValue = demand;
                demand = value;
                Modified = true;

                this.FirePropertyChangeEvent(EntityPropertyEnum.ReportBDemandEnum.ToString(), oldValue, demand);
            }
        }

        public double DemandManualValue
        {
            get{return demandManualValue;}
            set
            {
                double oldValue = demandManualValue;
                demandManualValue = value;
                Modified = true;

                this.FirePropertyChangeEvent(EntityPropertyEnum.ReportBDemandManualValue.ToString(), oldValue, demandManualValue);
            }
        }

        public DateTime IntervalStart
        {
            get{return intervalStart;}
            set
            {
                DateTime oldValue = intervalStart;
                intervalStart = value;
                Modified = true;

                // The interval start reports under the ReportBDemandIntervalStart key.
                this.FirePropertyChangeEvent(EntityPropertyEnum.ReportBDemandIntervalStart.ToString(), oldValue, intervalStart);
            }
        }
        
        public ScalingXAxis ScalingX
        {
            get{return scalingX;}
            set
            {
                ScalingXAxis oldValue = scalingX;
                scalingX = value;
                Modified = true;

                this.FirePropertyChangeEvent(EntityPropertyEnum.ReportBScalingXAxis.ToString(), oldValue, scalingX);
            }
        }
        
        public ScalingYAxis ScalingY
        {
            get { return scalingY; }
            set
            {
                ScalingYAxis oldValue = scalingY;
                scalingY = value;
                Modified = true;

                this.FirePropertyChangeEvent(EntityPropertyEnum.ReportBScalingYAxis.ToString(), oldValue, scalingY);
            }
        }
        
        #endregion

        #region some producer configuration
        /// <summary>
        /// Allowed counts for this task type: one MP, no formula MPs and one combined MP, with
        /// AllowOnlyOneMedium returning false.
        /// </summary>
        protected override int GetNumberOfAllowedMPs()
        {
            return 1;
        }

        protected override int GetNumberOfAllowedFormulaMPs()
        {
            return 0;
        }

        protected override int GetNumberOfAllowedCombinedMPs()
        {
            return 1;
        }

        protected override bool AllowOnlyOneMedium()
        {
            return false;
        }
        #endregion

    }
}
