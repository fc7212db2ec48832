using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Interfaces;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.DOM.Tasks.ReportC
{
    /// <summary>
    /// ReportC class.
    /// </summary>
    [Serializable()]
    public class ReportCTask : MPPrintableDataProcessTask
    {
        /// <summary>
        /// Logger named after this class.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Static members

        /// <summary>
        /// Shared resource text, excluded from cloning.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("ReportCTaskTypeName");

        #endregion Static members

        #region Members

        // ReportC specific members
        [ShouldFireProperyChanged, MakesTheObjectDirty, CloneBehaviour(CloneBehaviourEnum.Deep)]
        private bool doStatistics = false;

        private ResourceText chartTitle = new ResourceText("ReportC_chartTitle");
        private ResourceText chartYDataTitle = new ResourceText("ReportC_chartYDataTitle");
        private ResourceText chartXDataTitle = new ResourceText("ReportC_chartXDataTitle");

        // Culture-Info
        private System.Globalization.CultureInfo actualCultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;

        #endregion Members

        #region Instance construction

        public ReportCTask(String name, String description)
            : base(name, description)
        {
        }

        /// <summary>
        /// ReportCTask copy-ctor. The method will copy all Fields of from.
        /// Parameter checking is done in constructor.
        /// </summary>
        /// <param name="from"></param>
        public ReportCTask(ReportCTask from)
            : base(from)
        {
            // Copies only this class's field; the base copy constructor handles the rest.
            doStatistics = from.doStatistics;
        }

        #endregion Instance construction

        #region Persistency method overrides

        ///<param name="updateFrom">MUST be of runtime type ReportCTask.</param>		
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            ReportCTask updateFromReportTask = updateFrom as ReportCTask;
            if (updateFromReportTask == null)
            {
                throw new System.ArgumentOutOfRangeException();
            }
            // The own field is taken first, then the base class updates its fields.
            doStatistics = updateFromReportTask.doStatistics;
            base.UpdateFrom(updateFrom);
        }

        public override ConfigurableElement PMCClone()
        {
            return new ReportCTask(this);
        }

        #endregion Persistency method overrides

        #region Properties

        /// <summary>
        /// Get/Set the ActualCultureInfo for export
        /// </summary>
        public System.Globalization.CultureInfo ActualCultureInfo
        {
            get { return actualCultureInfo; }
            set { actualCultureInfo = value; }
        }

        /// <summary>
        /// Get the ChartTitle for export.
        /// </summary>
        public String ChartTitle
        {
            // Chart titles are resolved in ActualCultureInfo on every read, so changing that
            // property changes the exported texts.
            get { return chartTitle.GetText(actualCultureInfo); }
        }

        /// <summary>
        /// Get the ChartYDataTitle for export.
        /// </summary>
        public String ChartYDataTitle
        {
            get { return chartYDataTitle.GetText(actualCultureInfo); }
        }

        /// <summary>
        /// Get the ChartXDataTitle for export.
        /// </summary>
        public String ChartXDataTitle
        {
            get { return chartXDataTitle.GetText(actualCultureInfo); }
        }

        public override ResourceText TypeName
        {
            get { return ReportCTask.typeName; }
        }

        public bool DoStatistics
        {
            set
            {
                // The old value is kept so the change event carries both values; the object is
                // marked modified even when the value is unchanged.
                bool oldVal = this.doStatistics;
                this.doStatistics = value;
                this.Modified = true;

                this.FirePropertyChangeEvent(EntityPropertyEnum.ReportDoStatistics.ToString(), oldVal, this.DoStatistics);
            }
            get
            {
                return this.doStatistics;
            }
        }

        #endregion Properties

        #region Compare Methods

        /// <summary>
        /// Instances of other types never compare equal; a reference match short-circuits,
        /// otherwise the statistics flag must match before the base comparison.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            ReportCTask reportCTask = obj as ReportCTask;
            if (reportCTask == null) return false;
            if (object.ReferenceEquals(this, reportCTask)) return true;
            if (this.doStatistics != reportCTask.doStatistics) return false;
            return base.PMCEquals(obj);
        }

        #endregion Compare Methods

        #region Methods

        /// <summary>
        /// This method returns the number of allowed MP that must be attached to this task task.
        /// Returns 1.
        /// </summary>
        /// <returns></returns>
        protected override int GetNumberOfAllowedMPs()
        {
            // Exactly one measuring point is allowed for this task.
            return 1;
        }

        /// <summary>
        /// This method returns the number of allowed Formula MPs that must be attached to this task task.
        /// Returns 0.
        /// </summary>
        /// <returns></returns>
        protected override int GetNumberOfAllowedFormulaMPs()
        {
            // Formula measuring points are not allowed.
            return 0;
        }

        /// <summary>
        /// This method returns the number of allowed Combined/Grouped MPs that must be attached to this task task.
        /// Returns 1.
        /// </summary>
        /// <returns></returns>
        protected override int GetNumberOfAllowedCombinedMPs()
        {
            return 1;
        }

        /// <summary>
        /// Returning false lets the attached measuring point use more than one medium.
        /// </summary>
        protected override bool AllowOnlyOneMedium()
        {
            return false;
        }

        #endregion Methods
    }
}
