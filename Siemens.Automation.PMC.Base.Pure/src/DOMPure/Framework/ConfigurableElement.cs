using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using System.Text;
using log4net;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
	/// <summary>
	/// Basis class for all entities that can be used in a PROFINET environment!
	/// (Basically, everything but Project, Configuration, Module, Slot!
	/// It provides means to manage usedByElements.
	/// 
	/// NOTE: Every inheriting class should check the Validity OF THEIR PARENT CLASS 
	/// (except the parent is this class!), and should provide IsValid(). 
	/// IsValid() should call the parents IsValid() & the rulesList.IsValid(). 
	/// If neccessary, more rules (automatic and manual) can be added and checked 
	/// in IsValid(). Optional: A method like CheckRules() can be added to provide
	/// means to check rule-validity after modification 
	/// (e.g. after setting or changeover), to avoid plain wrong parameters or 
	/// setting combinations.
	/// Finally, Modified = true should be called inside an Set(properties)-method, so 
	/// the framework can flag the element as "dirty" (not saved).
	/// </summary>
	[KnownType(typeof(Device))]
    [KnownType(typeof(Folder))]
    [KnownType(typeof(DeviceModule))]
    [KnownType(typeof(ProjectBase))]
    [DataContract(Name = "ConfigurableElement")]
	public abstract class ConfigurableElement : BusinessObject, IObservableObject, ILifecycle, IProjectElement
	{
		private static readonly ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// describes the current management state of this element. 
		/// This is used to find detached elements.
		/// </summary>
		protected enum ConfigurableElementStateEnum
		{
			/// <summary>
			/// Being 0, this is the default value of the state field, so a new element counts as
			/// temporary until OnAddedInProjectBase runs.
			/// </summary>
			TemporaryElement = 0,    // when the element is created, but never used in a project: TemporaryElement
			ProjectElement = 100,    // when the element is connected to a project: ProjectElement
			RemovedElement = 101,    // when the element is removed from a project: RemovedElement
		}

		/// <summary>
		/// inidicates the current management state of this element.
		/// </summary>
		[DataMember(Name = "ConfigurableElementState")]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private ConfigurableElementStateEnum state;



		/// <summary>
		/// protected & static TypeRules of the current class (static load of known Rules Files).
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
		static protected RulesList typeRulesList = new RulesList();

		/// <summary>
		/// static constructor of the ConfigurableElement base core.
		/// </summary>
		static ConfigurableElement()
		{
			// The static constructor runs once per AppDomain, before the first ConfigurableElement
			// is created or typeRulesList is used.
			CreateRules();
		}

		/// <summary>
		/// create TypeRules for the elements managed by the framework.
		/// </summary>
		private static void CreateRules()
		{
		}

		/// <summary>
		/// add the TypeRules to be checked.
		/// </summary>
		/// <param name="rulesToCheck"></param>
		protected override void AddTypeRules(RulesList rulesToCheck)
		{
			// The base class's rules are added before this class's type rules, and the null check
			// skips both.
			if (typeRulesList != null)
			{
				base.AddTypeRules(rulesToCheck);
				rulesToCheck.AddRange(typeRulesList);
			}
		}



		/// <summary>
		/// a general (long) description, maybe more that one line
		/// </summary>
		[DataMember(Name = "ConfigurableElementDescription")]
		[MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[ShouldFireProperyChanged]
		private string description = string.Empty;

		/// <summary>
		/// the name (short) description of this object
		/// </summary>
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		[DataMember(Name = "ConfigurableElementName")]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		protected string name = string.Empty;

		/// <summary>
		/// Every Element has a unique ID over all of the Configurations of the Profinet-Project
		/// e.g. needed for exporting Projects to XML.
		/// In version 4.0 all elements will have an id (not only PNPrimitives and Elements)
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
        [DataMember(Name = "ConfigurableElementID")]
		private int iD = ProjectFactory.Instance(null).NextTempId();

		/// <summary>
		/// flag if this configurable element has been downloaded to a controller
		/// This value has influence on the system integration !
		/// </summary>
        [DataMember(Name = "ConfigurableElementDownloaded")]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private bool downloaded = false;

		/// <summary>
		/// Knows the parent Project
		/// </summary>
        [NonSerialized]
        [DataMember(Name = "ConfigurableElementProject")]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private ProjectBase project = null;

		/// <summary>
		/// Which e.g. Devices use me? (The Key, per definition is the ID number of the configuration 
		/// that contains the using element.
		/// This variable should not be accessed directly, use the Methods instead.
		/// Elements of this kind are normally PN-compatible elements like Channel, IOSignalDefinitions etc.
		/// This is NOT used for Modules in Configurations or Device->Configurations relationships!
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
        [DataMember(Name = "ConfigurableElementUsedByElements")]
		[MakesTheObjectDirty]
		protected Dictionary<int, Type> usedByElements = new Dictionary<int, Type>();

		/// <summary>
		/// since 4.0: FALSE at least one property has been modified after creation or the last Clone()- or new Version()-call OR UpdateFrom
		/// the VersionHasBeenModified-property can be (re)set manually, but is also set within the property getters and setters.
		/// Should always been set to TRUE, when the ReadOnly business object "ConfigorableElement" has been modified, like setting
		/// a new IO Variable, a changed IO Address, a new name or a changed IOSignalDefinition.To avaoid spilling the projects and elements,
		/// the VersionHasBeenModified is initial FALSE, so the new version should show this floag to (TRUE = VERSION CHANGED).
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
		[DataMember(Name = "ConfigurableElementVersionHasBeenModified")]
		private bool versionHasBeenModified = false;

		/// <summary>
		/// since 4.0: the number of the current Version of the element: 0 is the initial Version (if changed and downloaded to a 
		/// controller: Version 1...).
		/// You need to do a "clone=yourElement.Clone().de->IsReadOnly == false" before you can modify the property (See link). If you
		/// modify the element and it becomes "dirty" (FALSE), VersionHasBeenModified, you need to do a "newVersion == yourElement->MarkAsModified()",
		/// so the current version will be version x+1 and the version that was downloaded to a controller is version x.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
		[DataMember(Name = "ConfigurableElementVersion")]
		private int version = 0;

		/// <summary>
		/// Flag checking if object is dirty and has been modified. It can be (re)set manually.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
		protected bool dirty = false;

		#region Constructors

		/// <summary>
		/// Constructor: Sets name & description of the NamedObject and initialize the Rules.
		/// </summary>
		/// <param name="entityName">Name of Element<see cref="name"/></param>
		/// <param name="entityDescription">Description of Element<see cref="description"/></param>
		public ConfigurableElement(String entityName, String entityDescription)
		{
			// Only the name is trimmed. A null name throws here, and no length check is applied to
			// either value.
			name = entityName.Trim();
			description = entityDescription;
		}

		/// <summary>
		/// Constructor: Default implementation calling ConfigurableElement(name, String.Empty).
		/// </summary>
		/// <param name="entityName">Name of Element<see cref="name"/></param>
		public ConfigurableElement(String entityName) : this(entityName, "")
		{
		}

		/// <summary>
		/// Constructor: initialization from Element.
		/// </summary>
		/// <param name="from"><see cref="Element"/></param>
		public ConfigurableElement(ConfigurableElement from)
			: base(from)
		{
			// Only name and description are copied. The ID comes from the field initializer, so
			// the copy gets a fresh temporary ID, and state, version, download flag and
			// usedByElements start at their defaults.
			name = from.Name;
			description = from.Description;
		}


		/// <summary>
		/// Update the name & description of this element.
		/// </summary>
		/// <param name="updateFrom"> from ConfigurableElement for update</param>
		public virtual void UpdateFrom(ConfigurableElement updateFrom)
		{
			// Fields are assigned directly, so the NameChanging veto, the description null and
			// length checks and the Name and Description change events are all bypassed. One
			// "UpdateFrom" event with null values is fired instead.
			name = updateFrom.name;
			description = updateFrom.description;
			this.Modified = true;

			FirePropertyChangeEvent("UpdateFrom", null, null);
		}

		#endregion

		#region Properties
		/// <summary>
		/// Get the parent Project.
		/// If IDs are checked during UpdateProjectref() they must also be updated.
		/// </summary>
		public ProjectBase Project
		{
			get
			{
				return project;
			}
			protected internal set
			{
				project = value;
			}
		}

		/// <summary>
		/// Flag: is true, when at least one property of the object has been modified after creation or after the last Clone()- or new Version()-call OR UpdateFrom.
		/// It can be nanually (re)set, but will also be set within the property getters and setters.
		/// Should always been set to TRUE, when the ReadOnly business object "ConfigorableElement" has been modified, like setting
		/// a new IO Variable, a changed IO Address, a new name or a changed IOSignalDefinition.To avaoid spilling the projects and elements,
		/// the VersionHasBeenModified is initial FALSE, so the new version should show this floag to (TRUE = VERSION CHANGED).
		/// </summary>
		public bool VersionHasBeenModified
		{
			get { return this.versionHasBeenModified; }
		}

		/// <summary>
		/// the number of the current version of this element: 0 if not modified.<br />
		/// Every time the configurable element changed the version is changed.
		/// </summary>
		public int Version
		{
			get { return this.version; }
		}

		/// <summary>
		/// Set the current modified flag of this element. 
		/// This functions should be called from the PMCDom if a Configurable Element is modified.
		/// The function call on the setter only checks all rules of this element, for checking
		/// the byte registers for an assingned input module you must call 
		/// Configuration.CheckRules() to do so.
		/// </summary>
		protected bool Modified
		{
			set
			{
				// The assigned value is never read. Any assignment runs the rules, raises
				// versionHasBeenModified and increments version by one, so setting Name and then
				// Description takes version from 0 to 2.
				CheckRules();							// an object is dirty, if rules aren't valid. Rules aren't checked for very property set like 
																// SetName(), SetDescription() or the complex Module.SetSlot(); 
				this.versionHasBeenModified = true;	// signal the current modified Version of the ConfigurableElement
				// Version counts modifications, not downloads. AddUsedByElement,
				// RemoveUsedByElement, UpdateFrom and both setters each add one.
				this.version++;
				Dirty = true;
			}
		}

		/// <summary>
		/// checks if the element has been downloaded to a PLC or is used within other downloaded elements.
		/// </summary>
		/// <returns>yes if downloaded</returns>
		public virtual bool Downloaded
		{
			get { return downloaded; }
			set
			{
				downloaded = true;
				// Marking the element as downloaded clears the changed-version flag, so the next
				// Modified assignment raises it again against the downloaded state.
				versionHasBeenModified = false;
				Dirty = true;
			}
		}

		/// <summary>
		/// reset the download state to "not downloaded".
		/// </summary>
		public virtual void ResetDownload()
		{
			downloaded = false;
			versionHasBeenModified = false;
			// Like the Downloaded setter, this marks the element dirty so the change is stored.
			Dirty = true;
		}

		/// <summary>
		/// element can have a flag "modified". This always should only be a temporary flag.
		/// </summary>
		public virtual bool Dirty
		{
			get { return dirty; }
			set { dirty = value; }
		}
		#endregion

		#region IPMCObject implementation

		/// <summary>
		/// Returns default Name for an object
		/// </summary>
		public virtual String DefaultName
		{
			// This is the runtime type's short name, so each subclass gets its own default without
			// overriding.
			get { return this.GetType().Name; }
		}

		/// <summary>
		/// Image index for icon view
		/// </summary>
		public virtual int ImageIndex
		{
			// The full type name including its namespace is the lookup key.
			get { return ProjectFactory.GetImageIndexOfType(this.GetType().ToString()); }
		}

		/// <summary>
		/// the defined Name of the ConfigurableElement. Subscribers of the NameChanging event may veto the renaming,
		/// e.g. to ensure the uniqueness of names within the ProjectBase.
		/// </summary>
		public virtual String Name
		{
			get { return name; }

			set
			{
				String oldName = Name;
				String newName = value;
				
				// The veto is asked before anything changes. If a NameChanging handler sets
				// Cancel, an EntityNameException is thrown and the name, version and dirty flag
				// stay as they were.
				if (FireNameChangingEvent(oldName, newName))
					throw new EntityNameException(newName, TypeName.GetText(System.Threading.Thread.CurrentThread.CurrentUICulture));

				// Order matters: the field is set first so that CheckRules inside Modified sees
				// the new name. PropertyChanged and then NameChanged fire afterwards, so
				// subscribers read the new value from Name.
				name = newName;
				Modified = true;
				FirePropertyChangeEvent(EntityPropertyEnum.Name.ToString(), oldName, newName);
                FireNameChangedEvent(oldName, newName);
			}
		}

		/// <summary>
		/// the defined Description of the ConfigurableElement which must not be unique. The length of a Description is limited to 2500 characters.
		/// </summary>
		public String Description
		{
			get
			{
				return description;
			}
			set
			{
				// The old value is captured before validation, so a rejected value leaves the
				// description and its event untouched.
				Object oldDescription = Description;

				if (value == null)
				{
					throw new ArgumentNullException("Description");
				}

				// Exactly 2500 characters is accepted; 2501 throws NameLenghtException.
				if (value.Length > 2500)
				{
					throw new NameLenghtException(2500, EntityPropertyEnum.Description.ToString(), this.TypeName.GetText(System.Threading.Thread.CurrentThread.CurrentUICulture));
				}

				description = value;
				Modified = true;
				FirePropertyChangeEvent(EntityPropertyEnum.Description.ToString(), oldDescription, value);
			}
		}

		/// <summary>
		/// A unique ID for P-Netelements, generated from ProjectFactory
		/// </summary>
		public int ID
		{
			get { return iD; }
			// Setting the ID does not touch usedByElements entries that other elements hold under
			// the previous ID.
			set { iD = value; }
		}
		#endregion

		#region Virtuals mostly for PN-Management
		/// <summary>
		/// returns the number of license points needed by this element.
		/// each element calculates its license points it needs from the used modules points.
		/// type of element module should be used directly, only cpu modules add license points
		/// mainly the needed license points are calculated by the element content.
		/// </summary>
		public virtual int LicensePoints
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Image to be displayed alongside an entity
		/// <see cref="Entity.ImageIndex"/>.
		/// </summary>
		public virtual System.Drawing.Image Image
		{
			get
			{
				return null;
			}
		}
		#endregion
		#region PMC ConfigurableElement State Access Modifiers
		/// <summary>
		/// provides access to the ConfigurableElement state.
		/// </summary>
		protected ConfigurableElementStateEnum State
		{
			get { return state; }
			set { state = value; }
		}
		#endregion
		/// <summary>
		/// Event that notifies observers of a change in one of the persistent 
		/// properties of this element
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<PropertyChangedEventArgs> PropertyChanged;

		/// <summary>
		/// This event is fired when the Name of the element has changed with success.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<NameChangedEventArgs> NameChanged;

		/// <summary>
		/// Our namechanging event, fired when the element is attempted to be renamed.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<NameChangingEventArgs> NameChanging; 

		/// <summary>
		/// Fires a change event with the given parameters.
		/// </summary>
		/// <param name="changeType"><see cref="PropertyChangedEventArgs.ChangeType"/></param>
		/// <param name="propertyName"><see cref="PropertyChangedEventArgs.PropertyName"/></param>
		/// <param name="propertyOldValue"><see cref="PropertyChangedEventArgs.PropertyOldValue"/></param>
		/// <param name="propertyNewValue"><see cref="PropertyChangedEventArgs.PropertyNewValue"/></param>
		/// <param name="item"><see cref="PropertyChangedEventArgs.Item"/></param>
		protected void FirePropertyChangeEvent(ChangeTypeEnum changeType, string propertyName, Object propertyOldValue, Object propertyNewValue, Object item)
		{
			FirePropertyChangeEvent(this, new PropertyChangedEventArgs(changeType, propertyName, propertyOldValue, propertyNewValue, item));
		}

		/// <summary>
		/// Fires a change event with the given parameters.
		/// </summary>
		/// <param name="propertyName"><see cref="PropertyChangedEventArgs.PropertyName"/></param>
		/// <param name="propertyOldValue"><see cref="PropertyChangedEventArgs.PropertyOldValue"/></param>
		/// <param name="propertyNewValue"><see cref="PropertyChangedEventArgs.PropertyNewValue"/></param>
		protected void FirePropertyChangeEvent(string propertyName, Object propertyOldValue, Object propertyNewValue)
		{
			FirePropertyChangeEvent(ChangeTypeEnum.Normal, propertyName, propertyOldValue, propertyNewValue, null);
		}

		/// <summary>
		/// Fires the given change event of this object.
		/// </summary>
		/// <param name="sender">this</param>
		/// <param name="e">arguments descibing the change</param>
		protected void FirePropertyChangeEvent(object sender, PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
				PropertyChanged(sender, e);
		}

		/// <summary>
		/// fires the namechanged event
		/// </summary>
		/// <param name="oldName">the old name of the configurable element</param>
		/// <param name="newName">the new name of this element, already set.</param>
		protected void FireNameChangedEvent(string oldName, string newName)
		{
			if (NameChanged != null)
				NameChanged(this, new NameChangedEventArgs(oldName, newName));
		}

        /// <summary>
        /// Fires the name changing event, allowing a subscribed event handler to veto the change.
        /// </summary>
        /// <param name="oldName">the current name for this element</param>
        /// <param name="newName">the new name for this element</param>
        /// <returns>true if the name change was vetoed</returns>
        protected bool FireNameChangingEvent(string oldName, string newName)
        {
            // The args are created even with no subscribers, so the result always comes from
            // Cancel. Any handler in the chain can set it, and later handlers see what earlier
            // ones set.
            NameChangingEventArgs eventArgs = new NameChangingEventArgs(oldName, newName);

            if (NameChanging != null)
                NameChanging(this, eventArgs);

            return eventArgs.Cancel;
        }

		/// <summary>
		/// Checks if this ConfigurableElement is used by at least one element of the given 
		/// ConfigurableElement type. This is used e.g. to ask if there are still any 
		/// used elements in the element that is to be removed.
		/// </summary>
		/// <param name="type">e.g. typeof(Configuration) or typeof(IOSignalDefinition))</param>
		/// <returns>yes if there are used elements</returns>
		public bool IsUsedByType(Type type)
		{
			foreach (Type usedBy in usedByElements.Values)
			{
				if (usedBy == type)
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Add an element to the has-been-used-by-list. This must always 
		/// be the last "turn" of the tree, e.g. no Configuration, only IOSignal definition,
		/// Modules, Channels.
		/// </summary>
		/// <param name="element">e.g. Configuration or ConfigurableElement</param>
		public void AddUsedByElement(ConfigurableElement element)
		{
			// Get the used element
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Check if it isn't already there
			if (usedByElements.ContainsKey(element.ID))
			{
				return ;
			}

			// Add the reference
			usedByElements.Add(element.ID, element.GetType());
			Modified = true;
		}

		/// <summary>
		/// remove an element from the list of element by which this element is <b>used by</b>.
		/// Call this when the using element is removed.
		/// </summary>
		/// <param name="element"> The element, that <b>uses</b> this element</param>
		public void RemoveUsedByElement(ConfigurableElement element)
		{
			// Get the used element's ID
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Remove it if it is there
			if (usedByElements.ContainsKey(element.ID))
				usedByElements.Remove(element.ID);

            Modified = true;
		}

		/// <summary>
		/// Check if and which element uses this instance and prepare for removing this instance!
		/// Removing has to be canseld, if any element uses this instance.
		/// Defines the behaviour of the element, when an element wants to be removed from 
		/// the project or is (recursively) contained by an element that is to be removed !
		/// </summary>
		/// <param name="elementWithObjections">the blocking element</param>
		/// <returns>True if no Element of the configuration is used by other elements. False
		/// if this is the case, and 1st element is returned.</returns>
		public virtual bool CanBeRemoved(out ConfigurableElement elementWithObjections)
		{
			elementWithObjections = null;

			// An element without a project is always removable, whatever its usedByElements holds.
			if (Project == null)
			{
				// The elment to be removed must be non project (never has been used) !
				return true;
			}

			foreach (int usedElementID in usedByElements.Keys)
			{
				// IDs that no longer resolve in the project are skipped, so entries left behind by
				// deleted users do not block removal.
				ConfigurableElement elem = project.GetElementByID(usedElementID);
				if (elem == null)
					continue;

				// Only a user that is currently a ProjectElement of this same project blocks
				// removal. Users marked RemovedElement or belonging to another project are
				// ignored. The first blocking user found in dictionary order is returned.
				if (elem.State == ConfigurableElementStateEnum.ProjectElement
					&& object.ReferenceEquals(this.Project, elem.Project))
				{
					elementWithObjections = elem;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// This element was removed from Project CP (contains Configuration)
		/// </summary>
		/// <param name="project">the CP-project</param>
		internal virtual void OnRemovedFromProjectBase(ProjectBase project)
		{
			// The state only changes here and in OnAddedInProjectBase. CanBeRemoved relies on it
			// to ignore users that have left the project.
			state = ConfigurableElementStateEnum.RemovedElement;
		}

		/// <summary>
		/// This element was added to Project CP (contains Configuration)
		/// </summary>
		/// <param name="project">the CP-project</param>
		internal virtual void OnAddedInProjectBase(ProjectBase project)
		{
			state = ConfigurableElementStateEnum.ProjectElement;
		}

		/// <summary>
		/// Compares two elements based on a implementation of ICompareable on the properties.
		/// </summary>
		/// <param name="obj">other element</param>
		/// <param name="property">the property to compare</param>
		/// <returns>the value of this.Property.CompareTo(obj.property)</returns>
		/// <exception cref="ArgumentException">if something goes wrong</exception>
		public int CompareTo(object obj, string property)
		{
			try
			{
				Type type = this.GetType();
				// The property is looked up separately on each runtime type, so obj need not be a
				// ConfigurableElement. A missing property, a null obj or value, or a value that is
				// not IComparable all end up as the ArgumentException below.
				PropertyInfo propInfo = type.GetProperty(property);
				Type objType = obj.GetType();
				PropertyInfo objPropInfo = objType.GetProperty(property);


				object[] index = null;
				object value = propInfo.GetValue(this, index);
				object objValue = objPropInfo.GetValue(obj, index);
				IComparable comValue = (IComparable) value;
				IComparable comObjValue = (IComparable) objValue;
				return comValue.CompareTo(comObjValue);
			}
			catch (Exception ex)
			{
				// The original failure is kept as the inner exception.
				throw new ArgumentException("CompareTo is not possible !",ex);
			}
		}

		/// <summary>
		/// <b>Internal</b>.<br />
		/// Sets a new project-reference and assigns a new ID from its generator.<br />
		/// A null reference is ignored.
		/// </summary>
		/// <param name="prj">new Project-reference</param>
		internal virtual void UpdateProjectRef(ProjectBase prj)
		{
			// A new ID is drawn only when the project actually changes. Passing the same project
			// or null keeps the current ID. Entries in other elements' usedByElements were keyed
			// by the old ID and are not updated here.
			if (project != prj && prj != null)
			{
				project = prj;
				ID = prj.IDGenerator.GetNextId();
			}
		}

		/// <summary>
		/// If a project has been loaded completely from whatever format (XML/SQL) all elements 
		/// may need to be initialized again.
		/// </summary>
		/// <param name="prj">the current project from where the data has been loaded.</param>
		public virtual void OnLoad(ProjectBase prj)
		{
			// Unlike UpdateProjectRef, loading only restores the project reference and keeps the
			// loaded ID.
			if (prj != null) this.project = prj;		
		}

		/// <summary>
		/// Returns printable text representation of <see cref="ConfigurableElement"/>.
		/// </summary>
		/// <returns>text with type, ID and name of the element</returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("Type: ");
			sb.Append(GetType().Name);
			sb.Append(" ID: ");
			sb.Append(iD);
			sb.Append(" Name: ");
			// The Name property is used here, so a subclass override of Name is reflected in the
			// text.
			sb.Append(Name);			
			sb.Append(" | ");

			return sb.ToString();
		}

		/// <summary>
		/// Checks if the type represented by this object equals the given type.
		/// </summary>
		/// <param name="type">the type to compare with</param>
		/// <returns>yes if this element is of the given type</returns>
		public virtual bool DoesStandFor(Type type)
		{
			// IsSubclassOf is false for interfaces, so passing an interface type returns false
			// even when this type implements it.
			if (type == GetType())
			{
				return true;
			}

			if (GetType().IsSubclassOf(type))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Checks two objects for equality of the most important properties.
		/// </summary>
		/// <param name="obj">the ConfigurableElement to compare</param>
		/// <returns>true if both elements have the same name and description</returns>
		public virtual bool PMCEquals(ConfigurableElement obj)
		{
			if (obj == null)
			{
				return false;
			}

			// Ordinal string comparison. ID, version, download state and users are not part of
			// this equality.
			if (this.name != obj.name)
			{
				return false;
			}

			if (this.description != obj.description)
			{
				return false;
			}
         
			return true;
		}

		/// <summary>
		/// To allow this classes cloning.
		/// </summary>
		/// <returns>The cloned configurableElement.</returns>
		public abstract ConfigurableElement PMCClone();

		/// <summary>
		/// the type name of the element.
		/// </summary>
		public abstract ResourceText TypeName { get; }
	}
}
