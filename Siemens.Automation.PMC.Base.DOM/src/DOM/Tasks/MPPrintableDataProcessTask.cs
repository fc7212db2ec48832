/*
 * Adds print options to the measuring point task: a printer flag, a title and page settings. The
 * task owns its own page settings object and listens for changes to it, passing each change on as
 * its own property change and marking itself modified. When UseDefaultPrintablePageSettings is
 * set, readers get the project's task root settings instead, while editors always work on the
 * task's own object.
 */
using System;
using System.Drawing.Printing;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
	[Serializable]
	public abstract class MPPrintableDataProcessTask : MPDataProcessTask, IPrintableTask, IPrintablePageSettingsProvider
	{
		[MakesTheObjectDirty, CloneBehaviour(CloneBehaviourEnum.Deep), ShouldFireProperyChanged]
		private bool usePrinter;
		[MakesTheObjectDirty, CloneBehaviour(CloneBehaviourEnum.Deep), ShouldFireProperyChanged]
		private string title = "";
		/// <summary>
		/// Each task gets its own instance with default names, and a deep clone copies it.
		/// </summary>
		[MakesTheObjectDirty, CloneBehaviour(CloneBehaviourEnum.Deep), ShouldFireProperyChanged]
		private PrintablePageSettings printablePageSettings = new PrintablePageSettings("DefaultPrintablePageSettings", "DefaultPrintablePageSettings");
		[MakesTheObjectDirty, CloneBehaviour(CloneBehaviourEnum.Deep), ShouldFireProperyChanged]
		private bool useDefaultPrintablePageSettings = true;
		private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		public bool UsePrinter
		{
			get
			{
				return this.usePrinter;
			}
			set
			{
				bool oldValue = this.usePrinter;
				this.usePrinter = value;
				base.Modified = true;
				FirePropertyChangeEvent(EntityPropertyEnum.UsePrinter.ToString(), oldValue, this.usePrinter);
			}
		}
		public string Title
		{
			get
			{
				return this.title;
			}
			set
			{
				string oldValue = this.title;
				this.title = value;
				base.Modified = true;
				FirePropertyChangeEvent(EntityPropertyEnum.PrintTitle.ToString(), oldValue, this.title);
			}
		}
		public bool UseDefaultPrintablePageSettings
		{
			get
			{
				return this.useDefaultPrintablePageSettings;
			}
			set
			{
				bool oldValue = this.useDefaultPrintablePageSettings;
				this.useDefaultPrintablePageSettings = value;
				base.Modified = true;
				FirePropertyChangeEvent("UseDefaultPrintablePageSettings", oldValue, value);
			}
		}
		/// <summary>
		/// With the flag set and a project that has a task root, the root's settings are returned.
		/// With the flag set but no project or no root, the task's own settings are the fallback.
		/// With the flag cleared, the own settings are always returned.
		/// </summary>
		public PrintablePageSettings PrintablePageSettings
		{
			get
			{
				if (!this.useDefaultPrintablePageSettings)
				{
					return this.printablePageSettings;
				}
				if (base.Project != null && base.Project.TaskRootElement != null)
				{
					return base.Project.TaskRootElement.PrintablePageSettings;
				}
				return this.printablePageSettings;
			}
		}
		/// <summary>
		/// Ignores the flag, so edits always go to the task's own settings and never to the
		/// project's shared defaults.
		/// </summary>
		public PrintablePageSettings PrintablePageSettingsForEditing
		{
			get
			{
				return this.printablePageSettings;
			}
		}
		public MPPrintableDataProcessTask(string name, string description) : base(name, description)
		{
			this.printablePageSettings.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(this.OnPrintablePageSettingsPropertyChanged);
		}
		public MPPrintableDataProcessTask(MPPrintableDataProcessTask from) : base(from)
		{
			this.CopyFrom(from);
			this.printablePageSettings.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(this.OnPrintablePageSettingsPropertyChanged);
		}
		/// <summary>
		/// Unlike the setters, this method assigns the fields directly and fires no property events
		/// for them. Then the base class updates its own part.
		/// </summary>
		public override void UpdateFrom(ConfigurableElement updateFrom)
		{
			MPPrintableDataProcessTask mPPrintableDataProcessTask = updateFrom as MPPrintableDataProcessTask;
			if (mPPrintableDataProcessTask == null)
			{
				throw new ArgumentOutOfRangeException();
			}
			this.title = mPPrintableDataProcessTask.title;
			this.usePrinter = mPPrintableDataProcessTask.usePrinter;
			// The settings are updated in place rather than replaced, so the existing change
			// handler stays attached.
			this.printablePageSettings.UpdateFrom(mPPrintableDataProcessTask.printablePageSettings);
			this.useDefaultPrintablePageSettings = mPPrintableDataProcessTask.useDefaultPrintablePageSettings;
			base.UpdateFrom(updateFrom);
		}
		private void CopyFrom(MPPrintableDataProcessTask from)
		{
			this.title = from.title;
			this.usePrinter = from.usePrinter;
			// The settings are cloned; the copy constructor subscribes the handler to the clone.
			this.printablePageSettings = (from.printablePageSettings.PMCClone() as PrintablePageSettings);
			this.useDefaultPrintablePageSettings = from.useDefaultPrintablePageSettings;
		}
		public override void OnLoad(ProjectBase prj)
		{
			base.OnLoad(prj);
			this.printablePageSettings.OnLoad(prj);
			// OnLoad attaches the handler again; deserialized objects get no handler from their
			// constructors.
			this.printablePageSettings.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(this.OnPrintablePageSettingsPropertyChanged);
		}
		/// <summary>
		/// Compares the task's own page settings object and not the effective one that
		/// PrintablePageSettings returns.
		/// </summary>
		public override bool PMCEquals(ConfigurableElement obj)
		{
			MPPrintableDataProcessTask mPPrintableDataProcessTask = obj as MPPrintableDataProcessTask;
			if (mPPrintableDataProcessTask == null)
			{
				return false;
			}
			if (object.ReferenceEquals(this, mPPrintableDataProcessTask))
			{
				return true;
			}
			if (this.title != mPPrintableDataProcessTask.title)
			{
				return false;
			}
			if (this.usePrinter != mPPrintableDataProcessTask.usePrinter)
			{
				return false;
			}
			if (!this.printablePageSettings.PMCEquals(mPPrintableDataProcessTask.printablePageSettings))
			{
				return false;
			}
			if (this.useDefaultPrintablePageSettings != mPPrintableDataProcessTask.useDefaultPrintablePageSettings)
			{
				return false;
			}
			return base.PMCEquals(obj);
		}
		/// <summary>
		/// Passes the project reference on to the owned page settings so they follow the task.
		/// </summary>
		internal override void UpdateProjectRef(ProjectBase prj)
		{
			base.UpdateProjectRef(prj);
			this.printablePageSettings.UpdateProjectRef(prj);
		}
		/// <summary>
		/// Passes the original sender and arguments on unchanged, so listeners see the settings
		/// property that changed.
		/// </summary>
		private void OnPrintablePageSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.Modified = true;
			this.FirePropertyChangeEvent(sender, e);
		}
	}
}
