using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using System.Collections;
using PropertyChangedEventArgs = Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    /// <summary>
    /// Base class for every elements that can be configurated<para/>
    /// the default consturctor is not implmented
    /// </summary>
    [Serializable]
    public abstract class ConfigurableElement : BusinessObject, IObservableObject, ILifecycle, IProjectElement
    {
        #region LOGGING

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion LOGGING

        #region types

        /// <summary>
        /// object state
        /// </summary>
        protected enum ConfigurableElementStateEnum
        {
            /// <summary>
            /// temp element
            /// </summary>
            TemporaryElement = 0,

            /// <summary>
            /// element is part of a project
            /// </summary>
            ProjectElement = 100,

            /// <summary>
            /// elements was removed from a project
            /// </summary>
            RemovedElement = 101,
        }

        #endregion types

        #region member

        /// <summary>
        /// desribtes the object state
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private ConfigurableElementStateEnum state;

        /// <summary>
        /// flag is true, when an element was downloaded to the NCU.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private Boolean downloaded = false;

        /// <summary>
        /// reference to the project base of this element
        /// </summary>
        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private ProjectBase project = null;

        /// <summary>
        /// flag if this object has been modified
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private Boolean versionHasBeenModified = false;

        /// <summary>
        /// counts the modifications of this object
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private int version = 0;

        /// <summary>
        /// Not serialized, so a deserialized element always starts out not dirty.
        /// </summary>
        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        protected bool dirty = false;

        /// <summary>
        /// Shared by every ConfigurableElement type and copied into each instance's list by
        /// AddTypeRules.
        /// </summary>
        [NonSerialized]
        [CloneBehaviour (CloneBehaviourEnum.None)]
        private static RulesList typeRulesList = new RulesList();
        #endregion member

        #region constructors & factory

        static ConfigurableElement()
        {
            CreateRules();
        }

        private static void CreateRules()
        {
        }

        /// <summary>
        /// the connstructor for the element based on its name<para/>
        /// there is no default constructor generated for this class
        /// </summary>
        /// <param name="entityName"></param>
        /// <param name="entityDescription"></param>
        public ConfigurableElement(string entityName, string entityDescription)
        {
            // Only the name is trimmed; the description is stored as given. A null name throws
            // here.
            this.name = entityName.Trim();
            this.description = entityDescription;
        }

        /// <summary>
        /// the connstructor for the element based on its name<para/>
        /// there is no default constructor generated for this class
        /// </summary>
        /// <param name="entityName"></param>
        public ConfigurableElement(string entityName)
            : this(entityName, "")
        {
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="from"></param>
        public ConfigurableElement(ConfigurableElement from)
            : base(from) 
        {
            this.name = from.Name;
            this.description = from.Description;
        }

        /// <summary>
        /// Copies name and description without the checks in the Name and Description setters and
        /// without NameChanging or NameChanged events.
        /// </summary>
        public virtual void UpdateFrom(ConfigurableElement updateFrom)
        {
            name = updateFrom.name;
            description = updateFrom.description;

            // Counts as one modification: the version goes up by one and the rules are re-checked.
            Modified = true;
            FirePropertyChangeEvent("UpdateFrom", null, null);
        }

        
        #endregion constructors & factory
        
        #region validation
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }
        #endregion

        #region general information

        /// <summary>
        /// get the project reference
        /// </summary>
        public ProjectBase Project
        {
            get { return project; }
            protected internal set { this.project = value; }
        }

        public bool VersionHasBeenModified
        {
            get { return versionHasBeenModified; }
        }

        public int Version
        {
            get { return version; }
        }


        /// <summary>
        /// Setting any value, true or false, has the same effect. For example, a version of 3
        /// becomes 4, the element is marked modified since the last download, and it becomes dirty.
        /// </summary>
        protected bool Modified
        {
            set
            {
                // Rules are checked before the counters change, so a check never sees the new
                // version.
                CheckRules();
                versionHasBeenModified = true;
                version++;
                this.Dirty = true;
                return;
            }
        }

        /// <summary>
        /// Returns wether the element has been downloaded to the NCU
        /// </summary>
        public virtual bool Downloaded
        {
            get
            {
                return this.downloaded;
            }
            // The assigned value is ignored: any assignment marks the element as downloaded and
            // clears the modified flag. Use ResetDownload to clear the flag.
            set
            {
                this.downloaded = true;
                this.versionHasBeenModified = false;
                this.Dirty = true;
                return;
            }
        }
		
		/// <summary>
        /// Resets the information about the downloaded state.
        /// </summary>
        public virtual void ResetDownload()
		{
            this.downloaded = false;
            this.versionHasBeenModified = false;
			// Like the Downloaded setter, this marks the element dirty so the change is stored.
			this.Dirty = true;
		}

        /// <summary>
        /// determine if the element shall be stored or not
        /// </summary>
        public virtual Boolean Dirty
        {
            get { return this.dirty; }
            set { this.dirty = value; }
        }

        /// <summary>
        /// Returns the name default for the element
        /// </summary>
        public virtual String DefaultName
        {
            get { return this.GetType().Name; }
        }

        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        private string description = string.Empty;


        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        protected string name = string.Empty;


        /// <summary>
        /// get the messages belonging to at element
        /// </summary>
        public virtual ReadOnlyDictionary<int, Message> Messages
        {
            get { return ReadOnlyDictionary<int, Message>.ReadOnly(this.messages); }
        }

        /// <summary>
        /// the id of the element
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private int iD = ProjectFactory.Instance(null).NextTempId();


        [CloneBehaviour(CloneBehaviourEnum.None)]
        private IDictionary<int, Message> messages = new Dictionary<int, Message>();

        /// <summary>
        /// ids and types of the elements that use this element
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        [MakesTheObjectDirty]
        protected IDictionary<int, Type> usedByElements = new Dictionary<int, Type>();

        /// <summary>
        /// get the im 16x16 pixel image index<para/>
        /// this will be used by client to e.g. ImageList
        /// </summary>
        public virtual int ImageIndex
        {
            get { return ProjectFactory.GetImageIndexOfType(this.GetType().ToString()); }
        }

        /// <summary>
        /// get or set the name<para/>
        /// the name shall not be empty and the size must not exceed the defualt value given in the db
        /// </summary>
        public virtual String Name
        {
            get
            {
                return this.name;
            }
            set
            {
                // The old value is read through the property, so an override of the getter decides
                // what is reported as the old name.
                string old = this.Name;
                string tmp = null;

                // validation
                tmp = value.Trim();
                if (String.IsNullOrEmpty(tmp))
                {
                    throw new ArgumentException("The name must not be empty");
                }


                // The length is checked after trimming. A trimmed name of 256 characters is
                // rejected; one of 255 is accepted.
                if (tmp.Length > 255)
                {
                    throw new NameLenghtException(255, EntityPropertyEnum.Name.ToString(), this.TypeName.GetText(Thread.CurrentThread.CurrentUICulture));
                }
                if (tmp.IndexOfAny(new char[] { '[', ']', '%', '/' }) > -1)
                {
                    throw new InvalidCharacterException("'[', ']', '%', '/'", EntityPropertyEnum.Name.ToString(), this.TypeName.GetText(Thread.CurrentThread.CurrentUICulture));
                }

                // A NameChanging handler can veto the change by setting Cancel; the name then
                // stays as it was and an exception is thrown.
                if (FireNameChangingEvent(old, tmp))
                {
                    throw new EntityNameException(name, this.TypeName.GetText(System.Threading.Thread.CurrentThread.CurrentUICulture));
                }

                // Stored only after every check and the veto have passed, so a failed set leaves
                // the name unchanged.
                name = tmp;

                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Name.ToString(), old, tmp);
                FireNameChangedEvent(old, tmp);
            }
        }

        /// <summary>
        /// get or set the description
        /// </summary>
        public String Description
        {
            get
            {
                return this.description;
            }
            set
            {
                Object oldValue = this.Description;
                // Null is rejected, but an empty description is allowed.
                if (value == null)
                {
                    throw new ArgumentNullException("Description");
                }
                // Unlike Name, the length is checked without trimming, so whitespace counts toward
                // the 2500 limit.
                if (value.Length > 2500)
                {
                    throw new NameLenghtException(2500, EntityPropertyEnum.Description.ToString(), this.TypeName.GetText(Thread.CurrentThread.CurrentUICulture));
                }
                description = value;

                Modified = true;
                
                FirePropertyChangeEvent(EntityPropertyEnum.Description.ToString(), oldValue, value);
            }
        }

        /// <summary>
        /// get or set the id of the element
        /// </summary>
        public int ID
        {
            get
            {
                return this.iD;
            }

            set { 
                iD = value; 
            }
        }

        public virtual int LicensePoints
        {
            get
            {
                return 0;
            }
        }

        public virtual Image Image
        {
            get { return null; }
        }

        protected ConfigurableElementStateEnum State
        {
            get { return this.state; }
            set { this.state = value; }
        }
        #endregion general information

        #region Event Handling

        /// <summary>
        /// notification if something has been changed
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<PropertyChangedEventArgs> PropertyChanged;

        /// <summary>
        /// notification if the name has been changed
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<NameChangedEventArgs> NameChanged;

        /// <summary>
        /// notifaction if the name is about to been changed
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<NameChangingEventArgs> NameChanging;

        /// <summary>
        /// send a FirePropertyChangeEvent
        /// </summary>
        /// <param name="changeType"></param>
        /// <param name="propertyName"></param>
        /// <param name="propertyOldValue"></param>
        /// <param name="propertyNewValue"></param>
        /// <param name="item"></param>
        protected void FirePropertyChangeEvent(ChangeTypeEnum changeType, String propertyName, Object propertyOldValue, Object propertyNewValue, Object item)
        {
            this.FirePropertyChangeEvent(this, new PropertyChangedEventArgs(changeType, propertyName, propertyOldValue, propertyNewValue, item));
            return;
        }

        protected void FirePropertyChangeEvent(string propertyName, object propertyOldValue, object propertyNewValue)
        {
            this.FirePropertyChangeEvent(ChangeTypeEnum.Replace, propertyName, propertyOldValue, propertyNewValue, null);
        }

        /// <summary>
        /// fire an event
        /// </summary>
        /// <remarks>to be called by derived types</remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void FirePropertyChangeEvent(object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, e);
            }

            return;
        }


        /// <summary>
        /// fire a name changed event
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        protected void FireNameChangedEvent(String oldName, String newName)
        {
            if (NameChanged != null)
            {
                this.NameChanged(this, new NameChangedEventArgs(oldName, newName));
            }

            return;
        }

        /// <summary>
        /// fire a name changing event
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        /// <returns> cancel </returns>
        protected bool FireNameChangingEvent(String oldName, String newName)
        {
            NameChangingEventArgs args = new NameChangingEventArgs(oldName, newName);

            if (NameChanging != null)
            {
                this.NameChanging(this, args);
            }

            return args.Cancel;
        }
        #endregion Event Handling

        #region used by functionality

        /// <summary>
        /// determines where to use the element
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Boolean IsUsedByType(Type type)
        {

            foreach (Type usedByType in usedByElements.Values)
            {
                if (usedByType == type)
                    return true;
            }

                return false;
        }

        /// <summary>
        /// Store which task in TaskManager uses this element
        /// </summary>
        /// <param name="element"></param>
        /// <exception cref="ArgumentNullException">is thrown when the type is null</exception>
        public void AddUsedByElement(ConfigurableElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            // Keys are element IDs, so an element is recorded once per ID and a repeated add does
            // not count as a modification.
            if (usedByElements.ContainsKey(element.ID))
            {
                return;
            }

            usedByElements.Add(element.ID, element.GetType());
            Modified = true;
        }

        /// <summary>
        /// Remove which tasks uses this element
        /// </summary>
        /// <param name="element"></param>
        /// <exception cref="ArgumentNullException">is thrown when the type is null</exception>
        public void RemoveUsedByElement(ConfigurableElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (usedByElements.ContainsKey(element.ID))
            {
                usedByElements.Remove(element.ID);
            }

            // Counts as a modification even when the ID was not registered.
            Modified = true;
        }     
        #endregion used by functionality

        #region delete handling

        /// <summary>
        /// determine if an element can be removed from its project<para/>
        /// default behaviour: returns true if it is not used at the moment
        /// </summary>
        /// <param name="elementWithObjections"></param>
        /// <returns></returns>
        /// <remarks>e.g.: an tool can be removed if it is not used by an fchain</remarks>
        public virtual bool CanBeRemoved(out ConfigurableElement elementWithObjections)
        {
            elementWithObjections = null;

            // An element without a project can always be removed.
            if (project == null)
                return true; 

            foreach (int id in this.usedByElements.Keys)
            {
                ConfigurableElement element = project.GetElementByID(id);

                // Ids that no longer resolve, and users that are temporary or removed, do not
                // block removal.
                if (element == null || element.State != ConfigurableElement.ConfigurableElementStateEnum.ProjectElement)
                    continue;

                // Only a user in the same project instance blocks removal, and it is returned as
                // the objecting element.
                if (object.ReferenceEquals(this.Project, element.Project))
                {
                    elementWithObjections = element;
                    return false;
                }
            }

            return true;
        }

        internal virtual void OnRemovedFromProjectBase(ProjectBase project)
        {
            state = ConfigurableElementStateEnum.RemovedElement;
            return;
        }

        internal virtual void OnAddedInProjectBase(ProjectBase project)
        {
            state = ConfigurableElementStateEnum.ProjectElement;
            return;
        }

        #endregion

        #region IComparable<T> Members

        public int CompareTo(object obj, string property)
        {
            try
            {
                Type myType = this.GetType();
                // Any failure here, such as a missing property, a null value or a value that is
                // not IComparable, is rethrown as ArgumentException.
                PropertyInfo myPropInfo = myType.GetProperty(property);

                Type otherType = obj.GetType();
                PropertyInfo otherPropInfo = otherType.GetProperty(property);

                object[] nix = null;
                object myValue = myPropInfo.GetValue(this, nix);
                object otherValue = otherPropInfo.GetValue(obj, nix);

                IComparable myComparable = (IComparable)myValue;
                IComparable otherComparable = (IComparable)otherValue;

                return myComparable.CompareTo(otherComparable);
            }
            catch (Exception ex)
            {
                throw new ArgumentException("CompareTo is not possible !", ex);
            }
        }

        #endregion

        #region internal handling

        /// <summary>
        /// update the project base reference within all hosted members of an class<br />
        /// default behavior just update the reference within the class itself
        /// </summary>
        /// <param name="prj"></param>
        internal virtual void UpdateProjectRef(ProjectBase prj)
        {
            // A new id is drawn only when the project actually changes, so calling again with the
            // same project keeps the id.
            if (this.project != prj && prj != null)
            {
                this.project = prj;
                this.ID = prj.IDGenerator.GetNextId();
            }
            return;
        }

        /// <summary>
        /// Unlike UpdateProjectRef, this keeps the current ID and ignores a null project.
        /// </summary>
        public virtual void OnLoad(ProjectBase prj)
        {
            if (prj != null)
            {
                this.project = prj;
            }
        }
        #endregion

        #region misc
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Type: ");
            sb.Append(this.GetType().Name);
            sb.Append(" ID: ");
            sb.Append(iD);
            sb.Append(" Name: ");
            sb.Append(this.Name);
            sb.Append(" | ");

            return sb.ToString();
        }

        public virtual bool DoesStandFor(Type type)
        {
            if(type == this.GetType())
                return true;
        
            // True for the element's own type or any base class, but not for interfaces it
            // implements.
            if(this.GetType().IsSubclassOf(type))
                return true;

            return false;
        }

        /// <summary>
        /// ensure that everything that will be set by the translator is the same.
        /// </summary>
        /// <returns>true when equal else false</returns>
        public virtual bool PMCEquals(ConfigurableElement obj)
        {
            if (obj == null)
                return false;

            // Compares the raw fields, so overrides of Name are not taken into account.
            if (this.name != obj.name)
                return false;
            if (this.description != obj.description)
                return false;

            return true;
        }

        #endregion

        public abstract ConfigurableElement PMCClone();

        public abstract ResourceText TypeName { get; }
    }
}
