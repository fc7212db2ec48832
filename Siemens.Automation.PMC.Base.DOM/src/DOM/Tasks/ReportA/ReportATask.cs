/*
 * Holds the chart settings of a printable report task: a statistics flag, scaling, y-axis minimum
 * and maximum, plot and overlay. Each property setter stores the value, sets Modified and fires a
 * property-change event with the old and new values. The copy constructor, UpdateFrom and
 * PMCEquals all handle the same six settings before or after delegating to the base class, so a
 * new setting must be added to all three. Chart titles are looked up from resources in the culture
 * held by ActualCultureInfo.
 */
using System;
using System.Reflection;
using Siemens.Automation.PMC.Base.DOM.Framework;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.Globalization;
using System.Threading;
using Siemens.Automation.PMC.Base.Resources;

namespace Siemens.Automation.PMC.Base.DOM.Tasks.ReportA
{
    [Serializable]
    public class ReportATask : MPPrintableDataProcessTask
    {
        #region fields
        /// <summary>
        /// Defaults are statistics off, a y-axis from 0 to 100 and a weekly overlay; scaling and
        /// plot have no initializer, so they start at their enum's zero value.
        /// </summary>
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
        private bool doStatistics = false;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private ScalingEnum scaling;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private double scaleMin = 0;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private PlotEnum plot;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private double scaleMax = 100;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private OverlayEnum overLay = OverlayEnum.Weekly;

        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("ReportATaskTypeName");

        /// <summary>
        /// One logger is shared by every instance and is named after the declaring type found by
        /// reflection.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Each instance builds its own title resources; the copy constructor and UpdateFrom do not
        /// copy them, and they are looked up again each time a title is read.
        /// </summary>
        private ResourceText chartTitle = new ResourceText("ReportA_chartTitle");
        private ResourceText chartYDataTitle = new ResourceText("ReportA_chartYDataTitle");

        /// <summary>
        /// Captured from the creating thread's UI culture when the object is built; the copy
        /// constructor does not copy it, so a copy uses the culture of the thread that made the
        /// copy until ActualCultureInfo is set.
        /// </summary>
        private CultureInfo actualCultureInfo = Thread.CurrentThread.CurrentUICulture;
        #endregion

        #region constructor
        public ReportATask(
            string name,
            string description)
            : base(name, description)
        {
        }

        /// <summary>
        /// Copies the six chart settings straight into the fields, so no property-change events
        /// fire for them here; the culture and title resources come from this object's own field
        /// initializers.
        /// </summary>
        public ReportATask(ReportATask from)
            : base(from)
        {
            this.doStatistics = from.doStatistics;
            this.overLay = from.overLay;
            this.plot = from.plot;
            this.scaleMax = from.scaleMax;
            this.scaleMin = from.scaleMin;
            this.scaling = from.scaling;
        }
        #endregion

        #region ConfigurableElement
        /// <summary>
        /// PMCClone goes through the copy constructor, so the clone gets a fresh culture and fresh
        /// title resources rather than this object's.
        /// </summary>
        public override ConfigurableElement PMCClone()
        {
            return new ReportATask(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            // Any argument that isn't a ReportATask, null included, is rejected with
            // ArgumentOutOfRangeException before anything is changed.
            ReportATask updateReportTask = updateFrom as ReportATask;
            if (updateReportTask == null)
            {
                throw new System.ArgumentOutOfRangeException();
            }

            // Fields are assigned directly rather than through the setters, so these six values
            // raise no property-change events and don't set Modified here; base.UpdateFrom runs
            // only after they are copied.
            this.doStatistics = updateReportTask.doStatistics;
            this.overLay = updateReportTask.overLay;
            this.plot = updateReportTask.plot;
            this.scaleMax = updateReportTask.scaleMax;
            this.scaleMin = updateReportTask.scaleMin;
            this.scaling = updateReportTask.scaling;

            base.UpdateFrom(updateFrom);
        } 
        #endregion  ConfigurableElement

        #region properties

        public CultureInfo ActualCultureInfo
        {
            get { return this.actualCultureInfo; }
            set { this.actualCultureInfo = value; }
        }

        /// <summary>
        /// Each read resolves the resource text again in actualCultureInfo, so setting
        /// ActualCultureInfo changes the next title returned.
        /// </summary>
        public String ChartTitle
        {
            get
            {
                return chartTitle.GetText(actualCultureInfo);
            }
        }

        public String ChartYDataTitle
        {
            get
            {
                return chartYDataTitle.GetText(actualCultureInfo);
            }
        }

        public String ChartXDataTitle
        {
            get
            {
                // A full plot takes precedence over the overlay: with Plot Full and Overlay Daily
                // the title is the time word, not hour.
                if (plot == PlotEnum.Full)
                {
                    return DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.time];
                }

                switch (overLay)
                {
                    // Otherwise the overlay picks the unit: Daily gives hour, Weekly and Monthly
                    // both give day, and Annually gives month.
                    case OverlayEnum.Daily:

                        return DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.hour];

                    case OverlayEnum.Weekly:

                        return DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.day];

                    case OverlayEnum.Monthly:

                        return DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.day];

                    case OverlayEnum.Annually:

                        return DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.month];
                    // Any other overlay value returns this fixed text, which isn't taken from the
                    // dictionary and so isn't localized.
                    default:
                        return "UNKNOWN OVERLAY";
                }
            }
        }

        /// <summary>
        /// The type name for this entity. Call this instead of the real type name.
        /// </summary>
        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        /// <summary>
        /// Shall statistics be calculated?
        /// </summary>
        public bool DoStatistics
        {
            get { return doStatistics; }
            // Like the other setters below, this fires the change event and sets Modified even
            // when the new value equals the old one.
            set
            {
                bool oldValue = doStatistics;
                doStatistics = value;
                // you have to set this !!!
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.ReportDoStatistics.ToString(), oldValue, doStatistics);
            }
        }

        /// <summary>
        /// Which scaling should be used?
        /// </summary>
        public ScalingEnum Scaling 
        {
            get { return scaling; }
            set
            {
                ScalingEnum oldValue = scaling;
                scaling = value;
                // you have to set this !!!
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.ReportAScalingEnum.ToString(), oldValue, scaling);
            }
        }

        /// <summary>
        /// The PlotEnum used for this Task
        /// </summary>
        public PlotEnum Plot
        {
            get { return plot; }
            set
            {
                PlotEnum oldValue = plot;
                plot = value;
                // you have to set this !!!
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.ReportAPlotEnum.ToString(), oldValue, plot);
            }
        }

        /// <summary>
        /// The smallest value on the y-axis of the plot.
        /// </summary>
        public double ScaleMin
        {
            get { return scaleMin; }
            set
            {
                double oldValue = scaleMin;
                scaleMin = value;
                // you have to set this !!!
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.ReportAScaleMin.ToString(), oldValue, scaleMin);
            }
        }

        /// <summary>
        /// The largest value on the y-axis of the plot.
        /// </summary>
        public double ScaleMax
        {
            get { return scaleMax; }
            set
            {
                double oldValue = scaleMax;
                scaleMax = value;
                // you have to set this !!!
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.ReportAScaleMax.ToString(), oldValue, scaleMax);
            }
        }

        /// <summary>
        /// The OverlayEnum that is used for this Task.
        /// </summary>
        public OverlayEnum Overlay
        {
            get { return overLay; }
            set
            {
                OverlayEnum oldValue = overLay;
                overLay = value;
                // you have to set this !!!
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.ReportAOverlayEnum.ToString(), oldValue, overLay);
            }
        }
        #endregion

        #region ConfigurableElement
        /// <summary>
        /// Check for value equality to another ReportA task. All data members are
        /// checked for equality.
        /// </summary>
        /// <param name="obj">The object with which to compare.</param>
        /// <returns></returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            ReportATask o = obj as ReportATask;
            if (o == null)
            {
                return false;
            }
            // The same instance counts as equal without checking the fields or the base.
            if (Object.ReferenceEquals(this, o))
            {
                return true;
            }
            // Fields are compared in the same order as the copy constructor; the doubles use exact
            // != comparison, so 0.1 + 0.2 and 0.3 count as different. ActualCultureInfo takes no
            // part in equality.
            if (this.doStatistics != o.doStatistics)
            {
                return false;
            }
            if (this.overLay != o.overLay)
            {
                return false;
            }
            if (this.plot != o.plot)
            {
                return false;
            }
            if (this.scaleMax != o.scaleMax)
            {
                return false;
            }
            if (this.scaleMin != o.scaleMin)
            {
                return false;
            }
            if (this.scaling != o.scaling)
            {
                return false;
            }
            return base.PMCEquals(obj);
        }  
        #endregion  ConfigurableElement

        #region overrides from base class
        /// <summary>
        /// All three MP limits return int.MaxValue, the largest int value, so none of them sets a
        /// limit below the int range.
        /// </summary>
        protected override int GetNumberOfAllowedMPs()
        {
            return int.MaxValue;
        }

        protected override int GetNumberOfAllowedFormulaMPs()
        {
            return int.MaxValue;
        }

        protected override int GetNumberOfAllowedCombinedMPs()
        {
            return int.MaxValue;
        }

        /// <summary>
        /// Returns false where the base class asks whether only one medium is allowed.
        /// </summary>
        protected override bool AllowOnlyOneMedium()
        {
            return false;
        }
        #endregion //overrides
    }
}
