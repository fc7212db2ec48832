using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
    /// <summary>
    /// Task that can be printed. 
    /// </summary>
    public abstract class PrintableDataProcessTask : DataProcessTask, IPrintableTask, IPrintablePageSettingsProvider
    {
        #region attributes
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private bool usePrinter = false;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private string title = "";

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private PrintablePageSettings printablePageSettings = new PrintablePageSettings("DefaultPrintablePageSettings", "DefaultPrintablePageSettings");

        /// <summary>
        /// Defaults to true so that tasks loaded without this value follow the project's page
        /// settings.
        /// </summary>
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private bool useDefaultPrintablePageSettings = true;  //true for backward compatibility

        #endregion

        #region Properties & constructor
        /// <summary>
        /// Ctor
        /// </summary>
        public PrintableDataProcessTask(string name, string description) : base(name, description)
        {
            // The copy constructor subscribes its cloned settings separately.
            printablePageSettings.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnPrintablePageSettingsPropertyChanged);
        }

        /// <summary>
        /// Copy-Ctor
        /// </summary>
        /// <param name="from">PrintableDataProcessTask</param>
        public PrintableDataProcessTask(PrintableDataProcessTask from)
            : base(from)
        {
            CopyFrom(from);
            printablePageSettings.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnPrintablePageSettingsPropertyChanged);
        }

        /// <summary>
        /// Copies the state of the updateFrom object to this object
        /// </summary>
        /// <param name="updateFrom">Source</param>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            PrintableDataProcessTask pdpt = updateFrom as PrintableDataProcessTask;
            if (pdpt == null)
            {
                throw new ArgumentOutOfRangeException();
            }

            this.title = pdpt.title;
            this.usePrinter = pdpt.usePrinter;
            // Settings are updated in place rather than replaced, so the handler subscribed to
            // this instance stays attached.
            printablePageSettings.UpdateFrom(pdpt.printablePageSettings);
            this.useDefaultPrintablePageSettings = pdpt.useDefaultPrintablePageSettings;

            //Call base method
            base.UpdateFrom(updateFrom);
        }

        /// <summary>
        /// Copies the state of the from object to this object
        /// </summary>
        /// <param name="from">Source</param>
        private void CopyFrom(PrintableDataProcessTask from)
        {
            title = from.title;
            usePrinter = from.usePrinter;
            // A clone gets its own settings object, so edits to the copy never reach the source
            // task.
            printablePageSettings = from.printablePageSettings.PMCClone() as PrintablePageSettings;
            useDefaultPrintablePageSettings = from.useDefaultPrintablePageSettings;
        }

        /// <summary>
        /// Called after the project has been completely loaded from the xml file.
        /// </summary>
        /// <param name="prj">The loaded project.</param>
        public override void OnLoad(ProjectBase prj)
        {
            //Call base method
            base.OnLoad(prj);

            //Hand the printablePas down the tree
            printablePageSettings.OnLoad(prj);
            //Subscribe printablePageSettings PropChanged
            printablePageSettings.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(OnPrintablePageSettingsPropertyChanged);
        }

        /// <summary>
        /// Determines whether the specified <see cref="ConfigurableElement"/> is equal to the current <see cref="PrintableDataProcessTask"/>.
        /// </summary>
        /// /// <param name="obj">The <see cref="Object" /> to compare with the current <see cref="PrintableDataProcessTask" />.</param>
        /// <returns>true if the specified <see cref="Object"/> is equal to the current <see cref="PrintableDataProcessTask"/>; otherwise, false.</returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            PrintableDataProcessTask pdpt = obj as PrintableDataProcessTask;
            if (pdpt == null)
            {
                return false;
            }

            if (ReferenceEquals(this, pdpt))
            {
                return true;
            }

            if (title != pdpt.title)
            {
                return false;
            }

            if (usePrinter != pdpt.usePrinter)
            {
                return false;
            }

            // Page settings are compared by value even when the defaults are in use, so two tasks
            // can differ here while printing identically.
            if (!printablePageSettings.PMCEquals(pdpt.printablePageSettings))
            {
                return false;
            }

            if (useDefaultPrintablePageSettings != pdpt.useDefaultPrintablePageSettings)
            {
                return false;
            }

            // Base call at the bottom
            return base.PMCEquals(obj);
        }
        #endregion


        #region IPrintableTask Members

        public bool UsePrinter
        {
            get
            {
                return usePrinter;
            }
            set
            {
                bool oldUsePrinter = usePrinter;
                usePrinter = value;
                this.Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.UsePrinter.ToString(), oldUsePrinter, usePrinter);
            }
        }

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                string oldTitle = title;
                title = value;
                this.Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.PrintTitle.ToString(), oldTitle, title);
            }
        }

        #endregion

        #region IPrintablePageSettingsProvider Members

        /// <summary>
        /// Ture for using the Project printoutformatting
        /// </summary>
        public bool UseDefaultPrintablePageSettings
        {
            get
            {
                return useDefaultPrintablePageSettings;
            }
            set
            {
                // Only true may be set from outside; switching to own settings happens solely
                // through PrintablePageSettingsForEditing.
                if (!value) //isn't allowed from outside

                {
                    throw new ArgumentOutOfRangeException("UseDefaultPrintablePageSettings can not be set to false from outside");
                }

                bool _useDefaultPrintablePageSettings = useDefaultPrintablePageSettings;
                useDefaultPrintablePageSettings = value;
                this.Modified = true;
                FirePropertyChangeEvent("UseDefaultPrintablePageSettings", _useDefaultPrintablePageSettings, value);
            }
        }

        public PrintablePageSettings PrintablePageSettings
        {
            get
            {
                if (!useDefaultPrintablePageSettings)
                {
                    return printablePageSettings;
                }
                else
                {
                    // Without a project or task root, the task falls back to its own settings even
                    // while defaults are selected.
                    if (Project != null && Project.TaskRootElement != null)
                    {
                        return Project.TaskRootElement.PrintablePageSettings;
                    }
                    else
                    {
                        return printablePageSettings;
                    }
                }
            }
        }

        /// <summary>
        /// Only used from tree nodes to allow editing for all nodes.
        /// Hence the name reflects that the object will be edited!
        /// It clones the default Page settings into the element page settings,
        /// make the element page settings editable and provides it for editing!
        /// </summary>
        public PrintablePageSettings PrintablePageSettingsForEditing
        {
            get
            {
                if (useDefaultPrintablePageSettings)
                {
                    // Copies the project defaults into the task's settings before handing them
                    // out, so editing starts from what is currently printed. Project and its
                    // TaskRootElement must be set when defaults are in use.
                    printablePageSettings.UpdateFrom(Project.TaskRootElement.PrintablePageSettings);
                }

                //Task should have its own settings now.
                useDefaultPrintablePageSettings = false;

                // Reading this property alone switches the task to its own settings, without
                // setting Modified or firing a change event.
                return printablePageSettings;
            }
        }
        #endregion

        internal override void UpdateProjectRef(ProjectBase prj)
        {
            base.UpdateProjectRef(prj);
            this.printablePageSettings.UpdateProjectRef(prj);
        }

        private void OnPrintablePageSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //MakesTheObjectDirty not used on purpose, to avoid infinite loops

            Modified = true;
            // The nested settings' sender and arguments are passed on unchanged, so listeners see
            // the original property change.
            FirePropertyChangeEvent(sender, e);
        }
    }
}
