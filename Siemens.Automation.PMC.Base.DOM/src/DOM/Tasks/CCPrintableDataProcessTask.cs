using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.DOM.Framework;
using System;
using System.Diagnostics.CodeAnalysis;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using log4net;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.Reflection;

namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
    /// <summary>
    /// Extention of <see cref="CCDataProcessTask"/> which can represent its output data in graphs
    /// and/or tables that can be viewed on the screen or printed
    /// </summary>
    /// <remarks></remarks>
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1404:CodeAnalysisSuppressionMustHaveJustification", Justification = "False alarm")]
    [Serializable]
    public abstract class CCPrintableDataProcessTask : CCDataProcessTask, IPrintableTask, IPrintablePageSettingsProvider
    {
        /// <summary>
        /// Logger for this type, named after the declaring class resolved at run time.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Class members

        #region Fields
        /// <summary>
        /// Name of custom header to be shown in either graph or table
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private string title = "";

        /// <summary>
        /// Should output be printed via hardware printer
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private bool usePrinter;

        /// <summary>
        /// Page settings for printing/preview within EDI
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private PrintablePageSettings printablePageSettings = new PrintablePageSettings("DefaultPrintablePageSettings", "DefaultPrintablePageSettings");

        /// <summary>
        /// True if the print settings from global resources should be used
        /// , false if the print settings from class member should be used.
        /// </summary>
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private bool useDefaultPrintablePageSettings = true;
        #endregion
        #endregion

        #region Ctor/Dtor

        /// <summary>
        /// Initialize a new instance of  <see cref="DataProcessTask"/> with <paramref name="name"/> and <paramref name="description"/>
        /// </summary>
        /// <param name="name">Name of task</param>
        /// <param name="description">Description of task</param>
        /// <remarks></remarks>
        public CCPrintableDataProcessTask(string name, string description)
            : base(name, description)
        {
            // Changes inside the page settings are forwarded as changes of the task; without this
            // subscription edits there would not mark the task modified.
            this.printablePageSettings.PropertyChanged += this.OnPrintablePageSettingsPropertyChanged;
        }

        /// <summary>
        /// Copy Ctor
        /// </summary>
        /// <param name="from">Source object</param>
        /// <remarks></remarks>
        public CCPrintableDataProcessTask(CCPrintableDataProcessTask from)
            : base(from)
        {
            // CopyFrom replaces the settings object with a clone and does not subscribe to it, so
            // the handler is attached to the clone here.
            this.CopyFrom(from);
            this.printablePageSettings.PropertyChanged += this.OnPrintablePageSettingsPropertyChanged;
        }
        #endregion

        #region Assignment

        /// <summary>
        /// Update object with properties from different object
        /// </summary>
        /// <param name="updateFrom"></param>
        /// <exception cref="ArgumentOutOfRangeException"> Thrown if parameter object is not of the same type</exception>
        /// <remarks>Base members are exchanged by calling the same method in the base class.
        /// All data members from the super class must be public or protected for polymorphism</remarks>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            CCPrintableDataProcessTask from = updateFrom as CCPrintableDataProcessTask;

            if (from == null)
            {
                throw new System.ArgumentOutOfRangeException();
            }

            this.title = from.title;
            this.usePrinter = from.UsePrinter;
            // The settings are updated in place, keeping the existing object and its subscription
            // intact.
            this.printablePageSettings.UpdateFrom (from.printablePageSettings);
            this.useDefaultPrintablePageSettings = from.useDefaultPrintablePageSettings;

            base.UpdateFrom(updateFrom);
        }

        private void CopyFrom(CCPrintableDataProcessTask from)
        {
            this.title = from.title;
            this.usePrinter = from.UsePrinter;
            // The page settings are cloned so the copy never edits the source's settings object.
            this.printablePageSettings = from.printablePageSettings.PMCClone() as PrintablePageSettings;
            this.useDefaultPrintablePageSettings = from.useDefaultPrintablePageSettings;
        }
        #endregion

        #region Events

        /// <summary>
        /// Initialize what ever has to be initialized, will be called 
        /// after Serialize In/out in order to enable OnLoad if the given methodology
        /// </summary>
        /// <param name="prj"></param>
        /// <remarks></remarks>
        public override void OnLoad(ProjectBase prj)
        {
            base.OnLoad(prj);

            this.printablePageSettings.OnLoad(prj);
            // Event subscriptions do not survive serialization, so the handler is attached again
            // after loading.
            this.printablePageSettings.PropertyChanged += this.OnPrintablePageSettingsPropertyChanged;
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
            CCPrintableDataProcessTask o = obj as CCPrintableDataProcessTask;
            if (o == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, o))
            {
                return true;
            }

            if (this.title != o.title)
            {
                return false;
            }
            if (this.usePrinter != o.usePrinter)
            {
                return false;
            }
            if (!this.printablePageSettings.PMCEquals(o.printablePageSettings))
            {
                return false;
            }
            if (this.useDefaultPrintablePageSettings != o.useDefaultPrintablePageSettings)
            {
                return false;
            }

            return base.PMCEquals(obj);
        }
        #endregion

        #region Getter and Setter

        /// <summary>
        /// Whether to print output data on a printer
        /// </summary>
        /// <value><b>true</b> will print output on a printer</value>
        public bool UsePrinter
        {
            get
            {
                return this.usePrinter;
            }
            set
            {
                var oldValue = this.usePrinter;
                this.usePrinter = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.UsePrinter.ToString(), oldValue, this.usePrinter);
            }
        }

        /// <summary>
        /// The title of the object eg in the header of a printable output
        /// </summary>
        /// <value>Title displayed in header</value>
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                var oldValue = this.title;
                this.title = value;
                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.PrintTitle.ToString(), oldValue, this.title);
            }
        }

        /// <summary>
        /// Use print settings from application. False if settings from task should be used
        /// </summary>
        public bool UseDefaultPrintablePageSettings
        {
            get
            {
                return this.useDefaultPrintablePageSettings;
            }
            set
            {
                var oldValue = this.useDefaultPrintablePageSettings;
                this.useDefaultPrintablePageSettings = value;
                this.Modified = true;
                this.FirePropertyChangeEvent("UseDefaultPrintablePageSettings", oldValue, value);
            }
        }

        /// <summary>
        /// Page settings to use for printing/preview within EDI
        /// </summary>
        public PrintablePageSettings PrintablePageSettings
        {
            get 
            {
                // When the task-local settings are selected they are returned directly; otherwise
                // the project-wide task root settings win if present.
                if (this.useDefaultPrintablePageSettings == false)
                {
                    return this.printablePageSettings;
                }

                if (this.Project != null && this.Project.TaskRootElement != null)
                {
                    return this.Project.TaskRootElement.PrintablePageSettings;
                }

                // Without a project or task root, the task's own settings are the fallback even
                // though defaults were requested.
                return this.printablePageSettings;
            }
        }

        /// <summary>
        /// Provide access to the printable page settings of the task
        /// </summary>
        public PrintablePageSettings PrintablePageSettingsForEditing
        {
            // Always returns the task's own settings object, regardless of
            // UseDefaultPrintablePageSettings, so the UI can edit it while defaults are in use.
            get 
            {
                return this.printablePageSettings;
            }
        }
        #endregion


        #region Overrides

        /// <summary>
        /// Event handler to be called when the <see cref="Project"/> property
        /// has been changed via <see cref="UpdateProjectRef"/>, but after
        /// the all data of the new project has been completely
        /// (including all scripts and references to other devices), loaded.
        /// (usable to initialize or cache data)
        /// <seealso cref="OnLoad"/>
        /// </summary>
        /// <param name="prj">New Project</param>
        /// <remarks></remarks>
        internal override void UpdateProjectRef (Common.Entities.ProjectBase prj)
        {
            base.UpdateProjectRef (prj);
            // The embedded settings are not a separate project element, so the new project
            // reference is passed on to them here.
            this.printablePageSettings.UpdateProjectRef (prj);
        }
        #endregion


        #region Event Handler
        /// <summary>
        /// Event handler that is always called when a property in an embedded printable page
        /// settings object changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPrintablePageSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.Modified = true;
            // The original sender and event args are forwarded so listeners can tell which page
            // setting changed.
            FirePropertyChangeEvent(sender, e);
        }
        #endregion

        #region Protected Methods
        protected override int GetNumberOfAllowedCCs()
        {
            // Printable tasks allow exactly one cost center, so a report always covers a single
            // cost center.
            return 1;
        }

        #endregion
    }
}
