using System;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Tasks.DataExportCA
{
    /// <summary>
    /// Defines the <see cref="DataExportCATask"/> class.
    /// </summary>
    [Serializable]
    public class DataExportCATask : CCDataProcessTask
    {
        /// <summary>
        /// Defines the logger.
        /// </summary>
        private static readonly ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Defines the typeName.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("DataExportCATaskTypeName");

        /// <summary>
        /// Defines the outputFormat.
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private OutputFormatEnum outputFormat;

        /// <summary>
        /// Defines the pathToExecutable.
        /// </summary>
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private string pathToExecutable;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataExportCATask"/> class.
        /// </summary>
        /// <param name="name">The name<see cref="string"/>.</param>
        /// <param name="description">The description<see cref="string"/>.</param>
        public DataExportCATask(string name, string description)
            : base(name, description)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataExportCATask"/> class.
        /// </summary>
        /// <param name="from">The from<see cref="DataExportCATask"/>.</param>
        public DataExportCATask(DataExportCATask from)
            : base(from)
        {
            // Both own fields are copied after the base copy, so PMCClone returns a task with the
            // same output format and executable path.
            this.pathToExecutable = from.pathToExecutable;
            this.outputFormat = from.outputFormat;
        }

        /// <summary>
        /// Gets the TypeName.
        /// </summary>
        public override ResourceText TypeName => typeName;

        /// <summary>
        /// Gets or sets the OutputFormat.
        /// </summary>
        public OutputFormatEnum OutputFormat
        {
            get
            {
                return this.outputFormat;
            }

            set
            {
                // The previous value is kept so the change event can report both old and new
                // values.
                OutputFormatEnum oldValue = this.outputFormat;
                this.outputFormat = value;
                // The task is marked dirty on every assignment, even when the same value is set
                // again.
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.DataExportCAOutputFormat.ToString(), oldValue, this.outputFormat);
            }
        }

        /// <summary>
        /// Creates a copy of this task.
        /// </summary>
        /// <returns>A new copy of this DataExportCATask</returns>
        public override ConfigurableElement PMCClone()
        {
            return new DataExportCATask(this);
        }

        /// <summary>
        /// The UpdateFrom.
        /// </summary>
        /// <param name="updateFrom">The updateFrom<see cref="ConfigurableElement"/>.</param>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            // Only another DataExportCATask can be a source. A null or a different type throws
            // before any field is changed.
            DataExportCATask my = updateFrom as DataExportCATask;

            if (my == null)
            {
                throw new ArgumentOutOfRangeException();
            }

            this.outputFormat = my.outputFormat;
            this.pathToExecutable = my.pathToExecutable;
            // Base state is updated last, after this task's own fields.
            base.UpdateFrom(updateFrom);
        }

        /// <summary>
        /// The GetNumberOfAllowedCCs.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        protected override int GetNumberOfAllowedCCs()
        {
            // Limits this task to exactly one CC.
            return 1;
        }

        /// <summary>
        /// Pmcs the equals.
        /// </summary>
        /// <param name="obj">The obj<see cref="ConfigurableElement"/>.</param>
        /// <returns>True when this instance equals obj.</returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            // Returns false for null or any other type. The pattern also binds the typed reference
            // used below.
            if (!(obj is DataExportCATask compareElement))
            {
                return false;
            }

            // Comparing an instance with itself returns true without checking any fields.
            if (object.ReferenceEquals(this, compareElement))
            {
                return true;
            }

            // A differing output format ends the comparison here, before the base comparison runs.
            if (this.outputFormat != compareElement.outputFormat)
            {
                return false;
            }

            return base.PMCEquals(obj);
        }
    }
}
