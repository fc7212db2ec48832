using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;
using Siemens.Automation.PMC.Base.InterfacesPure;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities
{
	/// <summary>
	/// The top level object of a project.
	/// </summary>
	[DataContract(Name = "ProjectBase")]
	[KnownType(typeof(Project))]
	[KnownType(typeof(StandardLibrary))]
	[KnownType(typeof(Folder))]
	[KnownType(typeof(Drivers.PACMeasuringDevice))]
	[KnownType(typeof(NetworkDeviceModule))]
	[KnownType(typeof(EDTTree))]
	[KnownType(typeof(NormalHardwareTree))]
	public abstract class ProjectBase : ConfigurableElement
	{
		private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The guid for this project
		/// </summary>
		[DataMember(Name = "ProjectGuid")]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private Guid guid = System.Guid.NewGuid();

		[DataMember(Name = "ProjectIDGenerator")]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private IDGenerator idGenerator;

		[DataMember(Name = "ProjectMeasuringDeviceList")]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, MeasuringDevice> measuringDeviceList = new Dictionary<int, MeasuringDevice>();

		[DataMember(Name = "ProjectDeviceModuleList")]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, DeviceModule> deviceModuleList = new Dictionary<int, DeviceModule>();

		[DataMember(Name = "ProjectFolderList")]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, Folder> folderList = new Dictionary<int, Folder>();

		/// <summary>
		/// the storage path.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private string storagePath = "";

		/// <summary>
		/// the name of the projekt
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private string storageName = "";

		[CloneBehaviour(CloneBehaviourEnum.None)]
		private CommandManagerImpl commandManager;

		[DataMember(Name = "ProjectImageLibrary")]
		private PMCImageLibrary imageLibrary = new PMCImageLibrary();

		[DataMember(Name = "ProjectType")]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		protected ProjectTypeEnum projectType;

		[DataMember(Name = "ProductType")]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		protected ProductTypeEnum productType = ProductTypeEnum.SPControl;

		[DataMember(Name = "TreeModelDirector")]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		protected TreeModelDirector treeModelDirector;

		[CloneBehaviour(CloneBehaviourEnum.None)]
		protected ISerializer serializer;

		/// <summary>
		/// All configurable elements in this project; rebuilt on load.
		/// </summary>
		private IDictionary<int, ConfigurableElement> allElements = new Dictionary<int, ConfigurableElement>();

		public ProjectBase(ProductTypeEnum product, string projectName, string projectDescription, string projectStoragePath)
			: base(projectName, projectDescription)
		{
			productType = product;
			State = ConfigurableElementStateEnum.ProjectElement;
			// The project's own ID is the first one the generator hands out.
			idGenerator = new IDGenerator();
			ID = idGenerator.GetNextId();

			storageName = projectName;
			storagePath = projectStoragePath;

			UpdateProjectRef(this);
			allElements.Add(ID, this);

			// A newly constructed project counts as unsaved until the first Save.
			Dirty = true;
		}

		internal abstract IList<TreeModel> CreateTreeModels();

		#region Properties

		public IDictionary<int, MeasuringDevice> MeasuringDeviceList
		{
			get { return measuringDeviceList; }
		}

		public IDictionary<int, DeviceModule> DeviceModuleList
		{
			get { return deviceModuleList; }
		}

		public IDictionary<int, Folder> FolderList
		{
			get { return folderList; }
		}

		public ProjectTypeEnum ProjectType
		{
			get { return projectType; }
		}

		public ProductTypeEnum ProductType
		{
			get { return productType; }
		}

		public PMCImageLibrary ImageLibrary
		{
			get { return imageLibrary; }
		}

		public Guid Guid
		{
			get { return guid; }
			set { guid = value; }
		}

		public IDGenerator IDGenerator
		{
			get
			{
				if (idGenerator == null)
				{
					idGenerator = new IDGenerator();
				}
				return idGenerator;
			}
		}

		/// <summary>
		/// Collects the broken rules of the project and of all its elements.
		/// </summary>
		public BrokenRules BrokenRulesCollector
		{
			get { return BrokenRules; }
		}

		public virtual ISerializer Serializer
		{
			get { return serializer; }
			set { serializer = value; }
		}

		public CommandManagerImpl CommandManager
		{
			get
			{
				if (commandManager == null)
				{
					commandManager = new CommandManagerImpl();
				}
				return commandManager;
			}
		}

		public TreeModelDirector TreeModelDirector
		{
			get { return treeModelDirector; }
		}

		public HardwareTree HWTree
		{
			get { return this.TreeModelDirector.HWTree; }
		}

		public EDTTree EDTTree
		{
			get { return this.TreeModelDirector.EDTTree; }
		}

		public string StoragePath
		{
			get { return this.storagePath; }
			set
			{
				object tmpOldValue = storagePath;
				this.storagePath = value;
				Modified = true;
				FirePropertyChangeEvent("StoragePath", tmpOldValue, value);
			}
		}

		public string StorageName
		{
			get { return this.storageName; }
			set
			{
				object tmpOldValue = storageName;
				this.storageName = value;
				Modified = true;
				FirePropertyChangeEvent("StorageName", tmpOldValue, value);
			}
		}

		public override bool Dirty
		{
			get { return base.Dirty || (treeModelDirector != null && treeModelDirector.Dirty); }
			set
			{
				base.Dirty = value;
				if (treeModelDirector != null)
					treeModelDirector.Dirty = value;
			}
		}

		#endregion

		public event EventHandler LicensePointsChangedEvent;

		#region PMCBase Project Operations

		internal void Save()
		{
			if (Serializer == null)
			{
				Serializer = new DataContractSerializerCfg();
			}
			string extension = ProjectFactory.Instance(null).ProjectExtension;
			string storageNameWithExtension = storageName + (extension != "" ? "." + extension : "");

			Serializer.SaveProjectBase(this, StoragePath, storageNameWithExtension);
			CommandManager.Reset();

			Dirty = false;
		}

		internal void Delete()
		{
			if (serializer == null)
			{
				Serializer = new DataContractSerializerCfg();
			}
			string extension = ProjectFactory.Instance(null).ProjectExtension;
			string storageNameWithExtension = storageName + (extension != "" ? "." + extension : "");
			serializer.DeleteProjectBase(storageNameWithExtension, StoragePath);
		}

		internal void Close()
		{
			if (serializer != null)
			{
				serializer.CloseProject(this);
			}
		}

		/// <summary>
		/// Writes name and path directly, bypassing the property setters.
		/// </summary>
		public void UpdateProjectNameAndPath(string projectName, string projectPath)
		{
			this.storageName = projectName;
			this.storagePath = projectPath;
		}

		/// <summary>
		/// Updates the project shareable status.
		/// </summary>
		public virtual void UpdateProjectShareableStatus()
		{
		}

		#endregion

		#region entity specific methods

		public void AddEntity(ConfigurableElement entity)
		{
			entity.UpdateProjectRef(this);
			entity.OnAddedInProjectBase(this);
			BrokenRules.AddMemberBrokenRules(entity);

			if (entity is DeviceModule)
			{
				deviceModuleList.Add(entity.ID, (DeviceModule)entity);
				this.CheckLicensePoints();
			}
			else if (entity is Folder)
			{
				folderList.Add(entity.ID, (Folder)entity);
			}
			else if (entity is MeasuringDevice)
			{
				measuringDeviceList.Add(entity.ID, (MeasuringDevice)entity);
				this.CheckLicensePoints();
			}

			Modified = true;
			allElements.Add(entity.ID, entity);
		}

		public void RemoveEntity(ConfigurableElement entity)
		{
			entity.OnRemovedFromProjectBase(this);
			BrokenRules.RemoveMemberBrokenRules(entity);

			if (entity is DeviceModule)
			{
				deviceModuleList.Remove(entity.ID);
				this.CheckLicensePoints();
			}
			else if (entity is Folder)
			{
				folderList.Remove(entity.ID);
			}
			else if (entity is MeasuringDevice)
			{
				measuringDeviceList.Remove(entity.ID);
				this.CheckLicensePoints();
			}

			Modified = true;
			allElements.Remove(entity.ID);
		}

		public ConfigurableElement GetElementByID(int forID)
		{
			ConfigurableElement dataItem = null;
			allElements.TryGetValue(forID, out dataItem);
			return dataItem;
		}

		public ConfigurableElement GetElementByName(string name)
		{
			foreach (ConfigurableElement element in allElements.Values)
			{
				if (element.Name == name)
					return element;
			}
			return null;
		}

		public Device GetDeviceByID(int deviceID)
		{
			if (this.MeasuringDeviceList.ContainsKey(deviceID))
			{
				return this.MeasuringDeviceList[deviceID];
			}
			return null;
		}

		#endregion

		public override ConfigurableElement PMCClone()
		{
			throw new NotSupportedException("The method or operation is not supported for this class.");
		}

		/// <summary>
		/// Checks for Change of the LicencePoints
		/// </summary>
		public void CheckLicensePoints()
		{
			if (LicensePointsChangedEvent != null)
			{
				LicensePointsChangedEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Does loading specific initialization. Called after deserialization.
		/// </summary>
		public override void OnLoad(ProjectBase prj)
		{
			base.OnLoad(prj);
			allElements = new Dictionary<int, ConfigurableElement>();
			allElements.Add(ID, this);

			foreach (Folder folder in this.FolderList.Values)
			{
				folder.OnLoad(prj);
				BrokenRules.AddMemberBrokenRules(folder);
				allElements.Add(folder.ID, folder);
			}
			foreach (MeasuringDevice measuringDevice in this.MeasuringDeviceList.Values)
			{
				measuringDevice.OnLoad(prj);
				BrokenRules.AddMemberBrokenRules(measuringDevice);
				allElements.Add(measuringDevice.ID, measuringDevice);
			}
			foreach (DeviceModule deviceModule in this.DeviceModuleList.Values)
			{
				deviceModule.OnLoad(prj);
				BrokenRules.AddMemberBrokenRules(deviceModule);
				allElements.Add(deviceModule.ID, deviceModule);
			}
			treeModelDirector.OnLoad(prj);
		}

		public override string ToString()
		{
			return base.ToString() + " Name: " + this.Name;
		}
	}
}
