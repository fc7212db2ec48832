/*
 * ReportDTask is a printable data-process task that adds two settings of its own: a statistics
 * flag and an X-axis scaling. The copy constructor, UpdateFrom and PMCEquals each handle these two
 * fields and then hand the rest to the base class. Chart titles come from resource texts, rendered
 * in a culture that callers can replace. The X-axis title is looked up in the shared DOM
 * dictionary according to the scaling. Both setters mark the task modified and raise a change
 * event carrying the old and new values.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Resources;

using log4net;
using System.Threading;
using System.Globalization;
using System.Reflection;


namespace Siemens.Automation.PMC.Base.DOM.Tasks.ReportD
{
    [Serializable()]
    public class ReportDTask : MPPrintableDataProcessTask
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Static, so every ReportDTask returns this same ResourceText instance from TypeName.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("ReportDTaskTypeName");


        [ShouldFireProperyChanged, MakesTheObjectDirty, CloneBehaviour(CloneBehaviourEnum.Deep)]
        private bool doStatistics;

        /// <summary>
        /// The title resources are neither copied by the copy constructor nor by UpdateFrom; each
        /// instance creates its own from the fixed resource keys.
        /// </summary>
        private ResourceText chartTitle = new ResourceText("ReportD_chartTitle");
        private ResourceText chartYDataTitle = new ResourceText("ReportD_chartYDataTitle");

        [CloneBehaviour(CloneBehaviourEnum.Deep), MakesTheObjectDirty, ShouldFireProperyChanged]
        private ScalingXAxis scalingX;

        /// <summary>
        /// Captured from the current thread's UI culture when the object is constructed, including
        /// through the copy constructor, so a clone takes the culture current at clone time rather
        /// than the source's value.
        /// </summary>
        private CultureInfo actualCultureInfo = Thread.CurrentThread.CurrentUICulture;

        public ReportDTask(string name, string description) : base(name, description)
        {
        }

        public ReportDTask(ReportDTask from) : base(from)
        {
            // Only the two fields declared here are copied in this class; everything else is
            // copied by the base copy constructor.
            this.doStatistics = from.doStatistics;

            this.scalingX = from.scalingX;
        }

        public override ConfigurableElement PMCClone()
        {
            return new ReportDTask(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            ReportDTask from = updateFrom as ReportDTask;

            // A null argument or one of another type is rejected before any field is changed.
            if (from == null)
            {
                //Updatefrom can never be null thus the error, although it should never happen
                throw new ArgumentOutOfRangeException();
            }
            // The own fields are assigned before base.UpdateFrom runs, so they already hold the
            // new values while the base update proceeds.
            this.doStatistics = from.doStatistics;
            this.scalingX = from.scalingX;

            base.UpdateFrom(updateFrom);
        }

        public override bool PMCEquals(ConfigurableElement obj)
        {
            // Null or a different type yields false. The same reference yields true at once.
            // Otherwise both own fields must match, and then the base comparison decides.
            ReportDTask task = obj as ReportDTask;
            if (task == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, task))
            {
                return true;
            }

            if (this.doStatistics != task.doStatistics)
            {
                return false;
            }

            if (this.scalingX != task.scalingX)
            {
                return false;
            }
            return base.PMCEquals(obj);
        }


        public CultureInfo ActualCultureInfo
        {
            get
            {
                return this.actualCultureInfo;
            }
            set
            {
                this.actualCultureInfo = value;
            }
        }

        public string ChartTitle
        {
            get
            {
                return this.chartTitle.GetText(this.ActualCultureInfo);
            }
        }

        public string ChartYDataTitle
        {
            get
            {
                return this.chartYDataTitle.GetText(this.ActualCultureInfo);
            }
        }

        #region Public Property
        public string ChartXDataTitle
        {
            get
            {
                // For example, Weekly returns the dictionary word for week. Any value other than
                // the four listed cases returns the literal "UNKNOWN OVERLAY".
                switch (scalingX)
                {
                    case ScalingXAxis.Daily:
                        return DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.day];
                    case ScalingXAxis.Weekly:
                        return DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.week];
                    case ScalingXAxis.Monthly:
                        return DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.month];
                    case ScalingXAxis.Annually:
                        return DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.year];
                    default:
                        return "UNKNOWN OVERLAY";
                }
            }
        }

        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }


        public bool DoStatistics
        {
            get
            {
                return this.doStatistics;
            }
            set
            {
                // There is no equality check, so assigning the current value still sets Modified
                // and fires the event with equal old and new values.
                bool oldValue = this.doStatistics;
                this.doStatistics = value;
                this.Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.ReportDoStatistics.ToString(), oldValue, this.doStatistics);
            }
        }

        public ScalingXAxis ScalingX
        {
            get
            {
                return this.scalingX;
            }
            set
            {
                ScalingXAxis oldValue = this.scalingX;
                this.scalingX = value;
                this.Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.ReportDScalingXAxis.ToString(), oldValue, this.scalingX);
            }
        }


        #endregion


        #region MPPrintableTask implementation

        /// <summary>
        /// Returning int.MaxValue places no practical cap on this count; the next two overrides do
        /// the same for their counts.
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
        /// Returning false tells the base class this task is not restricted to a single medium.
        /// </summary>
        protected override bool AllowOnlyOneMedium()
        {
            return false;
        }


        #endregion
    }
}
