/*
 * Keeps the whole model of one project in memory. Each kind of entity sits in its own dictionary
 * keyed by element ID, and the allElements index maps every registered ID to its element. Name
 * controllers map names to entities, and the project also owns a broken-rules collector, a system
 * message provider and the singleton roots: server, task root, cost-center root and message
 * categories. The AddEntity and RemoveEntity overloads keep these structures in step. Change
 * events from devices, device modules and measuring points become commands run by the command
 * manager, followed by rule and license-point checks. Dirty, Downloaded, WasChangedAfterDownload
 * and ResetDownload fan out over the roots and the dictionaries; Save, Delete and Close go through
 * a serializer, and OnLoad must run after deserialization to rebuild non-serialized state and
 * reattach handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Messages;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using TimeZoneInfo = Siemens.Automation.PMC.Base.Util.TimeZoneInfo;


namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
	/// <summary>
	/// The top level object of a project.
	/// </summary>
	[Serializable()]
	public abstract class ProjectBase : ConfigurableElement
	{
		/// <summary>
		/// One log4net logger, named after the type that declares this field, found by reflection
		/// when the type is initialized. The finalizer, the projection-tree builders,
		/// GetAllMessages and CheckConsistency all write to it.
		/// </summary>
		private static readonly ILog logger =
			LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// id of the default project
        /// </summary>
        public const int DEFAULT_PROJECT_ID = 1;
       
		#region Fields

        /// <summary>
        /// The image library of this project.
        /// </summary>
        private PMCImageLibrary imageLibrary = new PMCImageLibrary();

        /// <summary>
        /// The MAXNUMBEROFRASTERVALUES.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        public static readonly int MAXNUMBEROFRASTERVALUES = 5;
        /// <summary>
        /// The guid for this project
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private Guid guid = System.Guid.NewGuid();
        

		/// <summary>
		/// The timeZoneInfo.
		/// </summary>
		[ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private TimeZoneInfo timeZoneInfo = TimeZoneInfo.GetCurrentTimeZoneInfo();

		/// <summary>
		/// The user version.
		/// </summary>
		[ShouldFireProperyChanged]
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private string userVersion = "";

        /// <summary>
        /// Starts at IDGenerator.Empty and changes only through the ServerVersion setter, which
        /// assigns it directly. Debug_GetProjectInformation prints it.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        private int serverVersion = IDGenerator.Empty;

        /// <summary>
        /// the name of the user that downloaded the project last (empty if project was not downloaded
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private string userWhoDownloaded="";

		/// <summary>
		/// Version of the serialice project file
		/// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private VersionSPC version = new VersionSPC(1, 1, 0, 0);

		/// <summary>
		/// The idGenerator.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
        private IDGenerator idGenerator;
        
		/// <summary>
		/// The mediumList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, Medium> mediumList = new Dictionary<int, Medium>();

		/// <summary>
		/// The plcList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, PLC> plcList = new Dictionary<int,PLC>();

		/// <summary>
		/// The switchingDeviceList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, SwitchingDevice> switchingDeviceList = new Dictionary<int,SwitchingDevice>();

		/// <summary>
		/// The measuringDeviceList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, MeasuringDevice> measuringDeviceList = new Dictionary<int,MeasuringDevice>();
		/// <summary>
		/// The deviceModuleList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, DeviceModule> deviceModuleList = new Dictionary<int, DeviceModule>();

		/// <summary>
		/// The entityFormulaList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, EntityFormula> entityFormulaList = new Dictionary<int, EntityFormula>();

		/// <summary>
		/// The taskList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, Task> taskList = new Dictionary<int,Task>();

		/// <summary>
		/// The measuringPointList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, MeasuringPoint> measuringPointList = new Dictionary<int,MeasuringPoint>();
		/// <summary>
		/// The unitList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, Unit> unitList = new Dictionary<int, Unit>();
		/// <summary>
		/// The folderList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, Folder> folderList = new Dictionary<int, Folder>();

		/// <summary>
		/// The virtualMeasuringPointList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, VirtualMeasuringPoint> virtualMeasuringPointList = new Dictionary<int, VirtualMeasuringPoint>();

		/// <summary>
		/// The formulaMeasuringPointList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, FormulaMeasuringPoint> formulaMeasuringPointList = new Dictionary<int, FormulaMeasuringPoint>();

		/// <summary>
		/// The manualMeasuringPointList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, ManualMeasuringPoint> manualMeasuringPointList = new Dictionary<int, ManualMeasuringPoint>();


		/// <summary>
		/// The localizedFolderList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, LocalizedFolder> localizedFolderList = new Dictionary<int, LocalizedFolder>();

		/// <summary>
		/// The supplierAgreementList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, SupplierAgreement> supplierAgreementList = new Dictionary<int, SupplierAgreement>();

		/// <summary>
		/// The tariffList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, Tariff> tariffList = new Dictionary<int, Tariff>();

		/// <summary>
		/// The costcenterList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		private IDictionary<int, Costcenter> costcenterList = new Dictionary<int, Costcenter>();

		/// <summary>
		/// The supplyAgreementLinkList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, SupplyAgreementLink> supplyAgreementLinkList = new Dictionary<int, SupplyAgreementLink>();

		/// <summary>
		/// The mediumLinkList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, MediumLink> mediumLinkList = new Dictionary<int, MediumLink>();

		/// <summary>
		/// The measuringPointLinkList.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		private IDictionary<int, MeasuringPointBaseLink> measuringPointLinkList = new Dictionary<int, MeasuringPointBaseLink>();

		/// <summary>
		/// The opcItemNameController.
		/// </summary>
		private UniqueNameController opcItemNameController = new UniqueNameController();
		/// <summary>
		/// The mediumUnitNameController.
		/// </summary>
		private UniqueNameController mediumUnitNameController = new UniqueNameController();
		/// <summary>
		/// The taskNameController.
		/// </summary>
		private UniqueNameController taskNameController = new UniqueNameController();
		/// <summary>
		/// The costCenterNameController.
		/// </summary>
		private UniqueNameController costCenterNameController = new UniqueNameController();

		/// <summary>
		/// the storage path.
		/// </summary>
		[NonSerialized]
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private string storagePath = "";

		/// <summary>
		/// the name of the projekt
		/// </summary>
		[NonSerialized]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		[ShouldFireProperyChanged]
		[MakesTheObjectDirty]
		private string storageName = "";

		/// <summary>
		/// The server.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		private Server server = new Server("Server", "");

		/// <summary>
		/// The messageCategories.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		private MessageCategories messageCategories = new MessageCategories();

		/// <summary>
		/// The brokenRulesCollector.
		/// </summary>
		[NonSerialized]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private BrokenRuleCollector brokenRulesCollector = new BrokenRuleCollector();

		/// <summary>
		/// The taskRootElement.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
		[MakesTheObjectDirty]
		[ShouldFireProperyChanged]
		private TaskRootElement taskRootElement = new TaskRootElement();

		/// <summary>
		/// The costcenterRootElement.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
		[MakesTheObjectDirty]
        private CostcenterRoot costcenterRootElement = new CostcenterRoot();

		/// <summary>
		/// The commandManager.
		/// </summary>
		[NonSerialized]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		private CommandManagerImpl commandManager;

		/// <summary>
		/// The treeModelDirector.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
		protected TreeModelDirector treeModelDirector;

        /// <summary>
        /// The entity fromServerDB
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private bool fromServerDB = false;

        /// <summary>
        /// The serializer.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        protected ISerializer serializer;

        /// <summary>
        /// The systemMessageProvider.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
		private SystemMessageProvider systemMessageProvider;

		/// <summary>
		/// The projectType.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
		protected ProjectTypeEnum projectType;

		/// <summary>
		/// The productType.
		/// </summary>
		[CloneBehaviour(CloneBehaviourEnum.None)]
		protected ProductTypeEnum productType = ProductTypeEnum.SPControl;

		/// <summary>
		/// null object containing the the signal source type null
		/// </summary>
		[NonSerialized]
		[CloneBehaviour(CloneBehaviourEnum.None)]
		public static readonly NullMedium NullMedium = new NullMedium();

        #endregion

        /// <summary>
        /// All Configurable elements in this project.
        /// </summary>
        /// <remarks>
        /// Warning dont serialize this dictionary!!!!! otherwise the references in all managers will be lost
        /// </remarks>
        private IDictionary<int, ConfigurableElement> allElements = new Dictionary<int, ConfigurableElement>();


		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectBase"/> class.
		/// </summary>
		/// <param name="product">The product.</param>
		/// <param name="projectName">Name of the project.</param>
		/// <param name="projectDescription">The project description.</param>
		/// <param name="projectStoragePath">The project storage path.</param>
		public ProjectBase(ProductTypeEnum product, string projectName, string projectDescription, string projectStoragePath)
			: base(projectName, projectDescription)
		{
			// The product type is stored first and is only read back through ProductType; it has
			// no setter.
			productType = product;
			// The project marks itself as a project element through the State property inherited
			// from the base class.
			State = ConfigurableElementStateEnum.ProjectElement;
			// A fresh generator is created for each new project, and the first ID it hands out
			// becomes the project's own ID. The same instance is returned by the IDGenerator
			// property afterwards.
			idGenerator = new IDGenerator();
			ID = idGenerator.GetNextId();

			// Storage name starts out equal to the display name but the two are independent
			// afterwards. Only the storage name decides the file name used by Save and Delete.
			storageName = projectName;
			storagePath = projectStoragePath;

			// At the moment the server references the id of the corresponding project. Otherwise the project id will
			// not be not stored. Create the id of the server in class Server.
			server.UpdateProjectRef(this);
			// The task root and the cost-center root are given this project as owner before they
			// are indexed in allElements below.
			taskRootElement.UpdateProjectRef(this);
			costcenterRootElement.UpdateProjectRef(this);
		    // Calls the override defined further down, which sets Project only when the argument
		    // is non-null and differs from the current owner. After this line the project's
		    // Project reference points at itself.
		    UpdateProjectRef(this);
			// Message categories get their owner before the loop below indexes each configured
			// category by ID.
			messageCategories.UpdateProjectRef(this);

			// The provider is built after the owner references are set and receives this project.
			// Messages checks it for null, but Dirty, WasChangedAfterDownload, ResetDownload and
			// the Downloaded setter dereference it directly.
			systemMessageProvider = new SystemMessageProvider(this);

			// everytime a new system message comes up the collector is notified
			brokenRulesCollector.AddEntity(this);
            // Only the project and the server are registered with the rules collector at
            // construction. Every later entity is registered by PreAddEnt, and OnLoad repeats the
            // registration after loading.
            brokenRulesCollector.AddEntity(server);

			// make shure everything is present, which was present after the serialization (important for the messages)
			allElements.Add(ID, this);
			// allElements is the index behind GetElementByID. Dictionary.Add throws
			// ArgumentException on a repeated key, so the project, the server, both roots and each
			// configured message category must all carry distinct IDs.
			allElements.Add(server.ID, server);
			allElements.Add(taskRootElement.ID, taskRootElement);
			allElements.Add(costcenterRootElement.ID, costcenterRootElement);
			// Every category that MessageCategories was constructed with is indexed, so
			// GetElementByID finds them from the start without going through AddEntity.
			foreach (MessageCategory tmpMessageCategory in this.messageCategories.ConfiguredMessageCategories.Values)
			{
				allElements.Add(tmpMessageCategory.ID, tmpMessageCategory);
			}

			// Goes through the overridden Dirty setter. With true it skips the branch that clears
			// children and sets only the base flag, so a new project reports Dirty until it is
			// saved.
			Dirty = true;
		}

		/// <summary>
		/// Creates the tree models of this project.
		/// </summary>
		/// <returns>The tree models.</returns>
		internal abstract IList<TreeModel> CreateTreeModels();

		/// <summary>
		/// Releases unmanaged resources and performs other cleanup operations before the
		/// <see cref="ProjectBase"/> is reclaimed by garbage collection.
		/// </summary>
		~ProjectBase()
		{
			// Exceptions must not leave a finalizer, because an unhandled exception on the
			// finalizer thread ends the process. Any failure while building or writing the log
			// line is therefore caught and dropped.
			try
			{
				StringBuilder tmpMsg = new StringBuilder();
				tmpMsg.Append("Destructor of project called. GUID: ");
				// The GUID distinguishes instances in the log: each project draws a new one at
				// construction unless the Guid setter replaced it.
				tmpMsg.Append(guid);
				logger.Info(tmpMsg.ToString());
			}
			catch (Exception)
			{
				// noop
			}
		}

		#region Properties

        /// <summary>
        /// Gets the measuring points.
        /// </summary>
        /// <value>The measuring points.</value>
        public IDictionary<int, MeasuringPoint> MeasuringPointList
        {
            // Getter and setter expose the live dictionary. Writing into it, or replacing it with
            // the setter, bypasses AddEntity and RemoveEntity. As a result allElements,
            // opcItemNameController, the rules collector and the change-event subscription are not
            // updated. The same applies to every list property below.
            get
            {
                return measuringPointList;
            }
            set
            {
                measuringPointList = value;
            }
        }

        /// <summary>
        /// Gets the units.
        /// </summary>
        /// <value>The units.</value>
        public IDictionary<int, Unit> UnitList
        {
            get
            {
                return unitList;
            }
            // Units are also tracked by mediumUnitNameController. A dictionary assigned here is
            // not known to that controller, nor to allElements.
            set
            {
                unitList = value;
            }
        }

        /// <summary>
        /// Gets the virtual measuring points.
        /// </summary>
        /// <value>The virtual measuring points.</value>
        public IDictionary<int, VirtualMeasuringPoint> VirtualMeasuringPointList
        {
            get
            {
                return virtualMeasuringPointList;
            }
            // Virtual measuring points are registered with opcItemNameController by AddEntity. A
            // dictionary set here carries no such registration.
            set
            {
                virtualMeasuringPointList = value;
            }
        }

        /// <summary>
        /// Gets the formula measuring points.
        /// </summary>
        /// <value>The formula measuring points.</value>
        public IDictionary<int, FormulaMeasuringPoint> FormulaMeasuringPointList
        {
            get
            {
                return formulaMeasuringPointList;
            }
            // Formula measuring points go into opcItemNameController when added through AddEntity.
            // The setter only swaps the dictionary.
            set
            {
                formulaMeasuringPointList = value;
            }
        }

        /// <summary>
        /// Gets the manual measuring points.
        /// </summary>
        /// <value>The manual measuring points.</value>
        public IDictionary<int, ManualMeasuringPoint> ManualMeasuringPointList
        {
            get
            {
                return manualMeasuringPointList;
            }
            // Manual measuring points are registered with opcItemNameController on add. Replacing
            // the dictionary leaves that controller and allElements as they were.
            set
            {
                manualMeasuringPointList = value;
            }
        }

        /// <summary>
        /// Gets or sets the entity folders.
        /// </summary>
        /// <value>The entity folders.</value>
        public IDictionary<int, Folder> FolderList
        {
            get
            {
                return folderList;
            }
            // Folders are kept only in this dictionary, allElements and the rules collector. No
            // name controller or event handler is involved.
            set
            {
                folderList = value;
            }
        }

        /// <summary>
        /// Gets the localized folders.
        /// </summary>
        /// <value>The localized folders.</value>
        public IDictionary<int, LocalizedFolder> LocalizedFolderList
        {
            get
            {
                return localizedFolderList;
            }
            // Localized folders follow the same pattern as folders: a typed dictionary plus the
            // shared index and the collector.
            set
            {
                localizedFolderList = value;
            }
        }

        /// <summary>
        /// Gets the entity formulas.
        /// </summary>
        /// <value>The entity formulas.</value>
        public IDictionary<int, EntityFormula> EntityFormulaList
        {
            get
            {
                return entityFormulaList;
            }
            // Entity formulas take part only in the common add and remove steps, so this
            // dictionary, allElements and the collector are all that need to agree.
            set
            {
                entityFormulaList = value;
            }
        }

        /// <summary>
        /// Gets the task list.
        /// </summary>
        /// <value>The task list.</value>
        public IDictionary<int, Task> TaskList
        {
            get
            {
                return taskList;
            }
            // Tasks are also known to taskNameController. Only AddEntity and RemoveEntity keep it
            // consistent with this dictionary.
            set
            {
                taskList = value;
            }
        }

        /// <summary>
        /// Gets the plc list.
        /// </summary>
        /// <value>The plc list.</value>
        public IDictionary<int, PLC> PLCList
        {
            get
            {
                return plcList;
            }
            // PLCs added through AddEntity are subscribed to OnUpdateDeviceProperty and trigger
            // rule checks on the other PLCs. A dictionary set here gets neither.
            set
            {
                plcList = value;
            }
        }
        /// <summary>
        /// Gets the switching device list.
        /// </summary>
        /// <value>The switching device list.</value>
        public IDictionary<int, SwitchingDevice> SwitchingDeviceList
        {
            get
            {
                return switchingDeviceList;
            }
            // Switching devices are subscribed to OnUpdateDeviceProperty and named in
            // opcItemNameController when added through AddEntity.
            set
            {
                switchingDeviceList = value;
            }
        }

        /// <summary>
        /// Gets the measuring device list.
        /// </summary>
        /// <value>The measuring device list.</value>
        public IDictionary<int, MeasuringDevice> MeasuringDeviceList
        {
            get
            {
                return measuringDeviceList;
            }
            // Measuring devices get the same subscription and naming as switching devices when
            // added through AddEntity. The setter does neither.
            set
            {
                measuringDeviceList = value;
            }
        }

        /// <summary>
        /// Gets or sets the device module list.
        /// </summary>
        /// <value>The device module list.</value>
        public IDictionary<int, DeviceModule> DeviceModuleList
        {
            get
            {
                return deviceModuleList;
            }
            // Device modules are subscribed to OnUpdateDeviceModuleProperty on add. Replacing the
            // dictionary does not carry that subscription over.
            set
            {
                deviceModuleList = value;
            }
        }
        /// <summary>
        /// Gets all devices
        /// </summary>
        /// <value>The device list.</value>
        public IDictionary<int, Device> DeviceList
        {
            get
            {
                // Rebuilt on every read, so the result is a snapshot. Adding to it changes no
                // project list, and each caller, such as Close, pays for a fresh copy.
                IDictionary<int, Device> devices = new Dictionary<int, Device>();
                // PLCs first, then switching devices, then measuring devices. Dictionary.Add
                // throws ArgumentException if two of these lists hold the same ID.
                foreach (int key in plcList.Keys)
                {
                    devices.Add(key, plcList[key]);
                }
                foreach (int key in switchingDeviceList.Keys)
                {
                    devices.Add(key, switchingDeviceList[key]);
                }
                foreach (int key in measuringDeviceList.Keys)
                {
                    devices.Add(key, measuringDeviceList[key]);
                }

                return devices;
            }
        }

        /// <summary>
        /// Gets the medium list.
        /// </summary>
        /// <value>The medium list.</value>
        public IDictionary<int, Medium> MediumList
        {
            get
            {
                return mediumList;
            }
            // Medium names share mediumUnitNameController with units. GetListOfRasters and
            // GetUnitAndMedium read whichever dictionary is current at call time.
            set
            {
                mediumList = value;
            }
        }

        /// <summary>
        /// Gets the contract list.
        /// </summary>
        /// <value>The contract list.</value>
        public IDictionary<int, SupplierAgreement> SupplierAgreementList
        {
            get
            {
                return supplierAgreementList;
            }
            // Supplier agreements share costCenterNameController with cost centers and tariffs.
            // That controller is updated only by AddEntity and RemoveEntity.
            set
            {
                supplierAgreementList = value;
            }
        }

        /// <summary>
        /// Gets the tariff list.
        /// </summary>
        /// <value>The tariff list.</value>
        public IDictionary<int, Tariff> TariffList
        {
            get
            {
                return tariffList;
            }
            // Tariffs are also registered in costCenterNameController on add. Replacing this
            // dictionary leaves those names registered.
            set
            {
                tariffList = value;
            }
        }

        /// <summary>
        /// Gets the costcenter list.
        /// </summary>
        /// <value>The costcenter list.</value>
        public IDictionary<int, Costcenter> CostcenterList
        {
            get
            {
                return costcenterList;
            }
            // Cost centers are looked up by name through costCenterNameController in
            // GetCostcenterByName, not through this dictionary.
            set
            {
                costcenterList = value;
            }
        }


        /// <summary>
        /// Gets the supply agreement link list.
        /// </summary>
        /// <value>The supply agreement link list.</value>
        public IDictionary<int, SupplyAgreementLink> SupplyAgreementLinkList
        {
            get
            {
                return supplyAgreementLinkList;
            }
            // Supply agreement links have no name controller or handler. Only allElements and the
            // rules collector have to match this dictionary.
            set
            {
                supplyAgreementLinkList = value;
            }
        }

        /// <summary>
        /// Gets the medium link list.
        /// </summary>
        /// <value>The medium link list.</value>
        public IDictionary<int, MediumLink> MediumLinkList
        {
            get
            {
                return mediumLinkList;
            }
            // Medium links take part only in the common add and remove steps.
            set
            {
                mediumLinkList = value;
            }
        }

        /// <summary>
        /// Gets the measuring point link list.
        /// </summary>
        /// <value>The measuring point link list.</value>
        public IDictionary<int, MeasuringPointBaseLink> MeasuringPointLinkList
        {
            get
            {
                return measuringPointLinkList;
            }
            // Measuring point links take part only in the common add and remove steps, keyed by
            // element ID.
            set
            {
                measuringPointLinkList = value;
            }
        }


        /// <summary>
        /// Gets the type of the project.
        /// </summary>
        /// <value>The type of the project.</value>
        public ProjectTypeEnum ProjectType
        {
            // The protected field has no initializer here, so it keeps the enum's default value
            // unless a subclass assigns it.
            get { return projectType; }
        }

        /// <summary>
        /// Gets the type of the product.
        /// </summary>
        /// <value>The type of the product.</value>
        public ProductTypeEnum ProductType
        {
            // Starts as the value passed to the constructor, and no setter is offered.
            get { return productType; }
        }

		#region Calculation modul specific stuff
		/// <summary>
		/// Belong in the calc module, retrieves a medium and unit object for the given standardUnit
		/// </summary>
		/// <param name="standardUnit">The standard unit.</param>
		/// <param name="standardUnitPrefix">The standard unit prefix.</param>
		/// <param name="medium">The medium.</param>
		/// <param name="unit">The unit.</param>
		internal void GetUnitAndMedium(StandardUnitEnum standardUnit, QuantityPrefixEnum standardUnitPrefix, out Medium medium, out Unit unit)
		{
			// Both outputs start as null. A project without media, or where no medium knows the
			// requested unit, therefore returns two nulls.
			medium = null;
			unit = null;
			// Media are tried in the dictionary's enumeration order, and the first medium whose
			// GetUnit returns a non-null unit wins. If media A and B both know the requested unit
			// and prefix, whichever enumerates first is returned.
			foreach (Medium tmpMedium in this.MediumList.Values)
			{
				unit = tmpMedium.GetUnit(standardUnit, standardUnitPrefix);
				if (unit != null)
				{
					medium = tmpMedium;
					// Stops at the first match, so later media are never asked.
					return;
				}
			}
		}

		#endregion
		#endregion

		#region PMCBase Project Operations

        /// <summary>
        /// Saves this instance.
        /// </summary>
        internal void Save()
        {
            // The serializer is created on demand as a BinarySerializer. A project therefore saves
            // in binary form unless another serializer was assigned first.
            if (Serializer == null)
            {
                Serializer = new BinarySerializer();
            }
            // The extension comes from the project factory's shared instance. An empty extension
            // yields the bare storage name; otherwise a dot is inserted, so storage name Plant
            // with extension ext gives Plant.ext.
            string extension = ProjectFactory.Instance(null).ProjectExtension;
            string storageNameWithExtension = storageName + (extension != "" ? "." + extension : "");
            
            // Writes to StoragePath under that file name. If SaveProjectBase throws, the command
            // manager is not reset and Dirty keeps its value, because both steps follow this call.
            Serializer.SaveProjectBase(this, StoragePath, storageNameWithExtension);
            // The command manager is reset only after the save returned. CommandManager creates a
            // manager first if none exists yet.
            CommandManager.Reset();

            // Clearing Dirty runs the cascading setter. It clears the server, provider,
            // categories, both roots, the tree director and every entity, then the base flag.
            Dirty = false;
        }

        /// <summary>
        /// Deletes this instance.
        /// </summary>
        internal void Delete()
        {
            // Unregister event. Otherwise it will throw exception because treeModelDirector
            // is about to be removed.
            treeModelDirector.HWTree.AfterBulkOperation -= hwTree_AfterBulkOperation;

            // The check reads the field, while creation goes through the virtual Serializer
            // property. Both refer to the same field unless a subclass overrides the property.
            if (serializer == null)
            {
                Serializer = new BinarySerializer();
            }
			// The file name is built exactly as in Save. DeleteProjectBase takes the name first
			// and the path second, the reverse of SaveProjectBase.
			string extension = ProjectFactory.Instance(null).ProjectExtension;
			string storageNameWithExtension = storageName + (extension != "" ? "." + extension : "");
            serializer.DeleteProjectBase(storageNameWithExtension, StoragePath);
        }

        /// <summary>
        /// Detaches the hardware-tree bulk handler, shuts down the online connection of every
        /// device that has one, and then passes the project to the serializer. OnLoad attaches the
        /// handler again when a project is loaded.
        /// </summary>
        internal void Close()
        {
            // Unregister event. Otherwise it will throw exception because treeModelDirector
            // is about to be removed.
            treeModelDirector.HWTree.AfterBulkOperation -= hwTree_AfterBulkOperation;

            
            // foreach device, shutdown the online device (disconnect)
            foreach (Device tmpDevice in DeviceList.Values)
            {
                // Each link of the chain is checked separately. A device may have no
                // configuration, and a configuration may have no online device; only devices with
                // both are shut down.
                if (tmpDevice != null)
                {
                    if (tmpDevice.DeviceConfig != null)
                    {
                        if (tmpDevice.DeviceConfig.OnlineDevice != null)
                        {
                            tmpDevice.DeviceConfig.OnlineDevice.OnShutdown();
                        }
                    }
                }
            }

            // Same on-demand creation as in Delete. The call below then reads the field.
            if (serializer == null)
            {
                Serializer = new BinarySerializer();
            }
            // CloseProject receives the project object itself rather than a file name and path.
            serializer.CloseProject(this);
        }
        #endregion
        
        /// <summary>
        /// Gets a value indicating whether [was changed after download].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [was changed after download]; otherwise, <c>false</c>.
        /// </value>
        public bool WasChangedAfterDownload
        {
            // Returns true at the first element whose VersionHasBeenModified is set. The project
            // is checked first, then the server, the message provider, the message categories and
            // both roots, then each dictionary. Returns false only if none is set. The tree
            // director and individual messages are not consulted.
            get
            {
                if(VersionHasBeenModified)
                {
                    return true;
                }
                if(server.VersionHasBeenModified)
                {
                    return true;
                }
                if(systemMessageProvider.VersionHasBeenModified)
                {
                    return true;
                }
                if(messageCategories.VersionHasBeenModified)
                {
                    return true;
                }
                if(taskRootElement.VersionHasBeenModified)
                {
                    return true;
                }
                if(costcenterRootElement.VersionHasBeenModified)
                {
                    return true;
                }

                // costcenters
                foreach(Costcenter costcenter in CostcenterList.Values)
                {
                    // The collections are scanned in a fixed order. Any single hit returns true,
                    // so the order changes only how much is visited, never the result.
                    if(costcenter.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // device modules
                foreach(DeviceModule deviceModule in DeviceModuleList.Values)
                {
                    if(deviceModule.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // entity formulas
                foreach(EntityFormula entityFormula in EntityFormulaList.Values)
                {
                    if(entityFormula.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // folders
                foreach(Folder folder in FolderList.Values)
                {
                    if(folder.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // formula measuring points
                foreach(FormulaMeasuringPoint formulaMeasuringPoint in FormulaMeasuringPointList.Values)
                {
                    if(formulaMeasuringPoint.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // localized folders
                foreach(LocalizedFolder localizedFolder in LocalizedFolderList.Values)
                {
                    if(localizedFolder.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // manual measuring points
                foreach(ManualMeasuringPoint manualMeasuringPoint in ManualMeasuringPointList.Values)
                {
                    if(manualMeasuringPoint.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // measuring device
                foreach(MeasuringDevice measuringDevice in MeasuringDeviceList.Values)
                {
                    // Measuring devices, PLCs and switching devices are checked in their own
                    // dictionaries. DeviceList is not used, so no snapshot is built.
                    if(measuringDevice.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // measuring point links
                foreach(MeasuringPointBaseLink measuringPointBaseLink in MeasuringPointLinkList.Values)
                {
                    if(measuringPointBaseLink.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // measuring points
                foreach(MeasuringPoint measuringPoint in MeasuringPointList.Values)
                {
                    if(measuringPoint.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // medium links
                foreach(MediumLink mediumLink in MediumLinkList.Values)
                {
                    if(mediumLink.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // media
                foreach(Medium medium in MediumList.Values)
                {
                    if(medium.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // plcs
                foreach(PLC plc in PLCList.Values)
                {
                    if(plc.VersionHasBeenModified)
                    {
                        return true;
                    }
                }
                
                // supplieragreements
                foreach(SupplierAgreement supplierAgreement in SupplierAgreementList.Values)
                {
                    if(supplierAgreement.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // supply agreement links
                foreach(SupplyAgreementLink supplyAgreementLink in SupplyAgreementLinkList.Values)
                {
                    if(supplyAgreementLink.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // switching device links
                foreach(SwitchingDevice switchingDevice in SwitchingDeviceList.Values)
                {
                    if(switchingDevice.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // tariffs
                foreach(Tariff tariff in TariffList.Values)
                {
                    if(tariff.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // tasks
                foreach(Task task in TaskList.Values)
                {
                    if(task.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // units
                foreach(Unit unit in UnitList.Values)
                {
                    if(unit.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // virtual measuring points
                foreach(VirtualMeasuringPoint virtualMeasuringPoint in VirtualMeasuringPointList.Values)
                {
                    if(virtualMeasuringPoint.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                // Reached only after every root and every entity in every dictionary reported no
                // modified version.
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [from server DB].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [from server DB]; otherwise, <c>false</c>.
        /// </value>
        public bool FromServerDB
        {
            get
            {
                return fromServerDB;
            }
            set
            {
                // A plain flag: no change event and no Modified flag. It is serialized with the
                // project because it is not marked NonSerialized.
                fromServerDB = value;
            }
        }

        /// <summary>
        /// A project is never cloned.
        /// </summary>
        public override ConfigurableElement PMCClone()
        {
            // Projects are never cloned. Any call reaches this throw, so generic clone paths over
            // configurable elements must not pass a project here.
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        /// <summary>
        /// Gets the image library. Add all images used here to a special folder so that it can collect them up 
        /// when its serialised
        /// </summary>
        /// <value>The image library.</value>
        public PMCImageLibrary ImageLibrary
        {
            // Created with the project and never replaced, since there is no setter. The same
            // library instance lives as long as the project.
            get { return imageLibrary; }
        }

      

		/// <summary>
		/// Gets or sets the id of this project.
		/// </summary>
		/// <value>The id.</value>
		public Guid Guid
		{
			get
			{
				// A new GUID is drawn per instance when the field is initialized. The finalizer
				// and Debug_GetProjectInformation print it.
				return guid;
			}
			set
			{
				// Replaces the GUID without a change event or Modified flag.
				guid = value;
			}
		}

		/// <summary>
		/// Gets the id generator.
		/// </summary>
		/// <value>The id generator.</value>
		public IDGenerator IDGenerator
		{
			get
			{
				// fix for the same ID in HW and EDT
				// The IDGenerator has to be null after loading. Because of the projectupgrade.
				if (idGenerator == null)
				{
					// Once created, the same generator is returned by every later call, so IDs
					// keep counting from it for the rest of the session.
					idGenerator = new IDGenerator();
				}

				return idGenerator;
			}
		}

        /// <summary>
        /// Gets the broken rules.
        /// </summary>
        /// <value>The broken rules.</value>
        public BrokenRuleCollector BrokenRulesCollector
        {
            get
            {
                // The collector field is NonSerialized, so a deserialized project holds no
                // collector until OnLoad creates a new one.
                return this.brokenRulesCollector;
            }
        }

        /// <summary>
        /// Project-level messages come from the system message provider whenever it exists. Only
        /// when it is null are the base element's own messages returned.
        /// </summary>
        public override Siemens.Automation.PMC.Base.DOM.Framework.ReadOnlyDictionary<int, Message> Messages
        {
            get
            {
                if (systemMessageProvider != null)
                {
                    return systemMessageProvider.Messages;
                }

                return base.Messages;
            }
        }

        /// <summary>
        /// Gets a list of all messages
        /// </summary>
        public ReadOnlyCollection<Message> GetAllMessages
        {
            get
            {
                // Wall-clock ticks, 100 nanoseconds each, are taken only to warn about a slow
                // collection; they do not affect the result.
                long start = DateTime.Now.Ticks;

                List<Message> returnList = new List<Message>();
                // Starts with the project's own messages, which are the provider's when present,
                // and then those of the task root.
                returnList.AddRange(Messages.Values);
                returnList.AddRange(taskRootElement.Messages.Values);

                // Then each entity's messages, one dictionary after another. The server, the
                // cost-center root and the message categories add nothing, and a message held by
                // two elements appears twice.
                foreach (var item in costcenterList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in deviceModuleList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in entityFormulaList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in folderList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in formulaMeasuringPointList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in localizedFolderList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in manualMeasuringPointList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in measuringDeviceList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in measuringPointLinkList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in measuringPointList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in mediumLinkList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in mediumList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in plcList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in supplierAgreementList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in switchingDeviceList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in tariffList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in taskList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in unitList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }
                foreach (var item in virtualMeasuringPointList.Values)
                {
                    returnList.AddRange(item.Messages.Values);
                }

                long stop = DateTime.Now.Ticks;
                // 10E6 ticks equals 10,000,000 ticks, which is one second. A slower pass only logs
                // a warning and still returns the full list.
                if ((stop - start) > 10E6)
                {
                    logger.Warn("Getting all messages takes rather long.");
                }

                // The caller gets a read-only wrapper over a list built for this call, so later
                // changes to entity messages do not show up in it.
                return new ReadOnlyCollection<Message>(returnList);
            }
        }

        /// <summary>
		/// Gets or sets the serializer.
		/// </summary>
		/// <value>The serializer.</value>
		public virtual ISerializer Serializer
		{
			get
			{
                // Virtual, so a subclass can supply its own serializer. Save goes through this
                // property, while Delete and Close call their methods on the field.
                return serializer;
			}
			set
			{
				serializer = value;
			}
		}
		/// <summary>
		/// Gets or sets the time zone info.
		/// </summary>
		/// <value>The time zone info.</value>
		public TimeZoneInfo TimeZoneInfo
		{
			get
			{
				return timeZoneInfo;
			}
			set
			{
				// Null is rejected with ArgumentException before any state changes. The type is
				// the project's own TimeZoneInfo class from the util namespace, not the system
				// one.
				if (value == null)
				{
					throw new ArgumentException("The timeZoneInfo of the Project can not be null.");
				}
				// The old value is kept so the change event can carry both values. Any non-null
				// assignment, even of the same object, sets Modified and fires the event.
				TimeZoneInfo oldVal = timeZoneInfo;
				timeZoneInfo = value;
				Modified = true;
				FirePropertyChangeEvent(EntityPropertyEnum.PROP_PROJECT_TIMEZONE.ToString(), oldVal, value);
			}
		}

		/// <summary>
		/// Gets the command manager.
		/// </summary>
		/// <value>The command manager.</value>
		public CommandManagerImpl CommandManager
		{
			get
			{
				// commandManager is NonSerialized, so it is null after loading and is created here
				// on first use. Save, the change handlers and every other caller then share that
				// instance.
				if (commandManager == null)
				{
					commandManager = new CommandManagerImpl();
				}
				return commandManager;
			}
		}

		/// <summary>
		/// Gets the tree model container.
		/// </summary>
		/// <value>The tree model container.</value>
		public TreeModelDirector TreeModelDirector
		{
			get
			{
				// treeModelDirector is a protected field that is not assigned in this class's
				// constructor. Dirty, Delete, Close, OnLoad and the tree shortcuts below all
				// dereference it.
				return treeModelDirector;
			}
		}

        public int ServerVersion
        {
            get
            {
                return serverVersion;
            }
            set
            {
                // Plain assignment: no Modified flag and no change event, unlike UserVersion.
                serverVersion = value;
            }
        }

        public string UsernameWhoDownloaded
        {
            get
            {
                return userWhoDownloaded;
            }
            set { 
                // Plain assignment like ServerVersion. The field starts as an empty string for a
                // project that has not been downloaded.
                userWhoDownloaded = value; 
            }
        }

		/// <summary>
		/// Gets or sets the user version.
		/// </summary>
		/// <value>The user version.</value>
		public string UserVersion
		{
			get
			{
				return userVersion;
			}
			set
			{
				// The length is capped at 255 characters. A 255-character string is accepted; a
				// 256-character one throws ArgumentException before anything changes.
				if (value.Length > 255)
				{
					throw new ArgumentException("The length of the UserVersion is greater than maximum allowed");
				}
				// The old value is read through the getter so the event can report both values.
				object oldVal = UserVersion;
				userVersion = value;
                // Changing the user version marks the project modified before listeners are told.
                Modified = true;
				FirePropertyChangeEvent(EntityPropertyEnum.UserVersion.ToString(), oldVal, value);
			}
		}

		/// <summary>
		/// Gets or sets the immutable version number.
		/// </summary>
		/// <value>The version.</value>
		public VersionSPC Version
		{
			get
			{
				return version;
			}
			set
			{
				// Unlike UserVersion, changing Version fires the change event but does not set
				// Modified. The value is not checked for null.
				object oldVal = Version;
				version = value;
                FirePropertyChangeEvent(EntityPropertyEnum.Version.ToString(), oldVal, value);
			}
		}

        /// <summary>
        /// Gets or sets the storage path.
        /// </summary>
        /// <value>The storage path.</value>
		public string StoragePath
        {
            get
            {
                return this.storagePath;
            }
            set
            {
				// Sets Modified and fires the StoragePath event. UpdateProjectNameAndPath changes
				// the same field silently.
				object tmpOldValue = storagePath;
                this.storagePath = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.StoragePath.ToString(),
                    tmpOldValue, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the storage.
        /// </summary>
        /// <value>The name of the storage.</value>
		public string StorageName
        {
            get
            {
                return this.storageName;
            }
            set
            {
				// Same pattern as StoragePath. Save, Delete and ToString read the field this
				// setter writes.
				object tmpOldValue = storageName;
                this.storageName = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.StorageName.ToString(),
                    tmpOldValue, value);
            }
        }
		/// <summary>
		/// Gets the server.
		/// </summary>
		/// <value>The server.</value>
		public Server Server
		{
			// The server is created with the project and cannot be replaced. It is also indexed in
			// allElements and registered with the rules collector.
			get { return server; }
		}

        /// <summary>
        /// Gets the root node of the task tree.
        /// </summary>
        /// <value>The task root element.</value>
		public TaskRootElement TaskRootElement
        {
            get
            {
                // The task root has no setter. It is indexed in allElements at construction and
                // loaded by OnLoad.
                return taskRootElement;
            }
        }

        /// <summary>
        /// Gets the HW tree.
        /// </summary>
        /// <value>The HW tree.</value>
		public HardwareTree HWTree
        {
            get
            {
                // This and the following tree shortcuts read TreeModelDirector each time. They
                // throw NullReferenceException if no director has been set.
                return this.TreeModelDirector.HWTree;
            }
        }


        /// <summary>
        /// Gets the EDT tree.
        /// </summary>
        /// <value>The EDT tree.</value>
		public EDTTree EDTTree
        {
            get
            {
                // Returns the EDT tree held by the director. GetEDTProjectionTree builds its
                // projection from the same tree.
                return this.TreeModelDirector.EDTTree;
            }
        }

        /// <summary>
        /// Gets the task tree.
        /// </summary>
        /// <value>The task tree.</value>
		public TaskTree TaskTree
        {
            get
            {
                // Pass-through to the director's task tree; nothing is cached here.
                return this.TreeModelDirector.TaskTree;
            }
        }

        /// <summary>
        /// Gets the media tree.
        /// </summary>
        /// <value>The media tree.</value>
		public MediumTree MediumTree
        {
            get
            {
                // Pass-through to the director's medium tree.
                return this.TreeModelDirector.MediumTree;
            }
        }

        /// <summary>
        /// Gets the tariff tree.
        /// </summary>
        /// <value>The tariff tree.</value>
		public TariffTree TariffTree
        {
            get
            {
                // Pass-through to the director's tariff tree.
                return this.TreeModelDirector.TariffTree;
            }
        }
        /// <summary>
        /// Gets the costcenter tree.
        /// </summary>
        /// <value>The costcenter tree.</value>
		public CostcenterTree CostcenterTree
        {
            get
            {
                // Pass-through to the director's cost-center tree.
                return this.TreeModelDirector.CostcenterTree;
            }
        }
       

        /// <summary>
        /// Gets the message tree.
        /// </summary>
        /// <value>The message tree.</value>
        public MessageSystemTree MessageSystemTree
        {
            get
            {
                // Pass-through to the director's message system tree.
                return this.TreeModelDirector.MessageSystemTree;
            }
        }

        /// <summary>
        /// Gets the messageProvider and mediator.
        /// </summary>
        /// <value>The system message provider.</value>
        public SystemMessageProvider SystemMessageProvider
        {
            get
            {
                // Created in the constructor with this project as its owner. The Messages override
                // reads from it.
                return this.systemMessageProvider;
            }
        }

        /// <summary>
        /// Gets the message categories.
        /// </summary>
        /// <value>The message categories.</value>
        public MessageCategories MessageCategories
        {
            get
            {
                // The categories indexed in allElements at construction come from this object.
                // AddEntity and RemoveEntity for MessageCategory also change it.
                return this.messageCategories;
            }
        }

        /// <summary>
        /// Gets the costcenter root element.
        /// </summary>
        /// <value>The costcenter root element.</value>
        public CostcenterRoot CostcenterRootElement
        {
            get
            {
                // The cost-center root created with the project, and registered in allElements at
                // construction.
                return this.costcenterRootElement;
            }
        }

        /// <summary>
        /// Gets the license points required for this project
        /// </summary>
        /// <value>The license points.</value>
        public override int LicensePoints
        {
            get
            {
                // Adds up the license points of switching devices, measuring devices, PLCs and
                // device modules; every other entity type contributes nothing. For example, two
                // PLCs at 3 points each, one switching device at 1 and one module at 2 give
                // 3+3+1+2 = 9.
                int lpCount = 0;

                foreach (SwitchingDevice tmpSwitchingDevice in this.SwitchingDeviceList.Values)
                {
                    lpCount = lpCount + tmpSwitchingDevice.LicensePoints;
                }

                foreach (MeasuringDevice tmpMeasuringDevice in this.MeasuringDeviceList.Values)
                {
                    lpCount = lpCount + tmpMeasuringDevice.LicensePoints;
                }

                foreach (PLC tmpPlc in this.PLCList.Values)
                {
                    lpCount = lpCount + tmpPlc.LicensePoints;
                }

                foreach (DeviceModule tmpDevMod in this.DeviceModuleList.Values)
                {
                    lpCount = lpCount + tmpDevMod.LicensePoints;
                }

                // Recomputed on every read, so the value always reflects the current dictionaries.
                return lpCount;
            }
        }

        #region DURTY / DOWNLOADED
	   ///<summary>
        /// Gets or sets a value indicating whether this <see cref="ConfigurableElement"/> is dirty.
		/// </summary>
		/// <value><c>true</c> if dirty; otherwise, <c>false</c>.</value>
        public override bool Dirty
		{
			get
			{
                // The own base flag is checked first, then the server, provider, categories and
                // both roots, then the tree director, then each dictionary. The first dirty
                // element makes the result true.
                if(base.Dirty)
                {
                    return true;
                }
                if(server.Dirty)
                {
                    return true;
                }
                if(systemMessageProvider.Dirty)
                {
                    return true;
                }
                if(messageCategories.Dirty)
                {
                    return true;
                }
                if(taskRootElement.Dirty)
                {
                    return true;
                }
                if(costcenterRootElement.Dirty)
                {
                    return true;
                }
                // Unlike WasChangedAfterDownload, the tree director counts here. It is read
                // without a null check, so reading Dirty needs a director to be set.
                if(treeModelDirector.Dirty)
                {
                    return true;
                }

                // costcenters
                foreach(Costcenter costcenter in CostcenterList.Values)
                {
                    // Each dictionary is scanned in full until a dirty element turns up, so a
                    // clean project costs one pass over every entity.
                    if(costcenter.Dirty)
                    {
                        return true;
                    }
                }

                // entity formulas
                foreach(EntityFormula entityFormula in EntityFormulaList.Values)
                {
                    if(entityFormula.Dirty)
                    {
                        return true;
                    }
                }

                // device modules
                foreach(DeviceModule deviceModule in DeviceModuleList.Values)
                {
                    if(deviceModule.Dirty)
                    {
                        return true;
                    }
                }

                // folders
                foreach(Folder folder in FolderList.Values)
                {
                    if(folder.Dirty)
                    {
                        return true;
                    }
                }

                // formula measuring points
                foreach(FormulaMeasuringPoint formulaMeasuringPoint in FormulaMeasuringPointList.Values)
                {
                    if(formulaMeasuringPoint.Dirty)
                    {
                        return true;
                    }
                }

                // localized folders
                foreach(LocalizedFolder localizedFolder in LocalizedFolderList.Values)
                {
                    if(localizedFolder.Dirty)
                    {
                        return true;
                    }
                }

                // manual measuring points
                foreach(ManualMeasuringPoint manualMeasuringPoint in ManualMeasuringPointList.Values)
                {
                    if(manualMeasuringPoint.Dirty)
                    {
                        return true;
                    }
                }



                // measuring device
                foreach(MeasuringDevice measuringDevice in MeasuringDeviceList.Values)
                {
                    if(measuringDevice.Dirty)
                    {
                        return true;
                    }
                }

                // measuring point links
                foreach(MeasuringPointBaseLink measuringPointBaseLink in MeasuringPointLinkList.Values)
                {
                    if(measuringPointBaseLink.Dirty)
                    {
                        return true;
                    }
                }

                // measuring points
                foreach(MeasuringPoint measuringPoint in MeasuringPointList.Values)
                {
                    if(measuringPoint.Dirty)
                    {
                        return true;
                    }
                }

                // medium links
                foreach(MediumLink mediumLink in MediumLinkList.Values)
                {
                    if(mediumLink.Dirty)
                    {
                        return true;
                    }
                }

                // media
                foreach(Medium medium in MediumList.Values)
                {
                    if(medium.Dirty)
                    {
                        return true;
                    }
                }

                // plcs
                foreach(PLC plc in PLCList.Values)
                {
                    if(plc.Dirty)
                    {
                        return true;
                    }
                }
                
                // supplieragreements
                foreach(SupplierAgreement supplierAgreement in SupplierAgreementList.Values)
                {
                    if(supplierAgreement.Dirty)
                    {
                        return true;
                    }
                }

                // supply agreement links
                foreach(SupplyAgreementLink supplyAgreementLink in SupplyAgreementLinkList.Values)
                {
                    if(supplyAgreementLink.Dirty)
                    {
                        return true;
                    }
                }

                // switching device links
                foreach(SwitchingDevice switchingDevice in SwitchingDeviceList.Values)
                {
                    if(switchingDevice.Dirty)
                    {
                        return true;
                    }
                }

                // tariffs
                foreach(Tariff tariff in TariffList.Values)
                {
                    if(tariff.Dirty)
                    {
                        return true;
                    }
                }

                // tasks
                foreach(Task task in TaskList.Values)
                {
                    if(task.Dirty)
                    {
                        return true;
                    }
                }

                // units
                foreach(Unit unit in UnitList.Values)
                {
                    if(unit.Dirty)
                    {
                        return true;
                    }
                }

                // virtual measuring points
                foreach(VirtualMeasuringPoint virtualMeasuringPoint in VirtualMeasuringPointList.Values)
                {
                    if(virtualMeasuringPoint.Dirty)
                    {
                        return true;
                    }
                }

                // Reached only when neither the project, nor any root, the director, or any entity
                // reports Dirty.
                return false;
			}
			set
			{
                // Only false cascades: every root, the tree director and every entity is cleared
                // before the base flag. Setting true touches only the base flag, which is enough
                // because the getter returns true as soon as that flag is set.
                if(!value)
                {
                    server.Dirty = false;
                    systemMessageProvider.Dirty = false;
                    messageCategories.Dirty = false;
                    taskRootElement.Dirty = false;
                    costcenterRootElement.Dirty = false;
                    // The director is cleared together with the roots, matching the getter, which
                    // also reads it.
                    treeModelDirector.Dirty = false;

                    // costcenters
                    foreach(Costcenter costcenter in CostcenterList.Values)
                    {
                        // Every dictionary is walked so that no child keeps a stale dirty flag.
                        // Otherwise the getter would keep returning true after a save.
                        costcenter.Dirty = false;
                    }

                    // device modules
                    foreach(DeviceModule deviceModule in DeviceModuleList.Values)
                    {
                        deviceModule.Dirty = false;
                    }

                    // entity formulas
                    foreach(EntityFormula entityFormula in EntityFormulaList.Values)
                    {
                        entityFormula.Dirty = false;
                    }

                    // folders
                    foreach(Folder folder in FolderList.Values)
                    {
                        folder.Dirty = false;
                    }

                    // formula measuring points
                    foreach(FormulaMeasuringPoint formulaMeasuringPoint in FormulaMeasuringPointList.Values)
                    {
                        formulaMeasuringPoint.Dirty = false;
                    }

                    // localized folders
                    foreach(LocalizedFolder localizedFolder in LocalizedFolderList.Values)
                    {
                        localizedFolder.Dirty = false;
                    }

                    // manual measuring points
                    foreach(ManualMeasuringPoint manualMeasuringPoint in ManualMeasuringPointList.Values)
                    {
                        manualMeasuringPoint.Dirty = false;
                    }

                    // measuring device
                    foreach(MeasuringDevice measuringDevice in MeasuringDeviceList.Values)
                    {
                        measuringDevice.Dirty = false;
                    }

                    // measuring point links
                    foreach(MeasuringPointBaseLink measuringPointBaseLink in MeasuringPointLinkList.Values)
                    {
                        measuringPointBaseLink.Dirty = false;
                    }

                    // measuring points
                    foreach(MeasuringPoint measuringPoint in MeasuringPointList.Values)
                    {
                        measuringPoint.Dirty = false;
                    }

                    // medium links
                    foreach(MediumLink mediumLink in MediumLinkList.Values)
                    {
                        mediumLink.Dirty = false;
                    }

                    // media
                    foreach(Medium medium in MediumList.Values)
                    {
                        medium.Dirty = false;
                    }

                    // plcs
                    foreach(PLC plc in PLCList.Values)
                    {
                        plc.Dirty = false;
                    }
                
                    // supplieragreements
                    foreach(SupplierAgreement supplierAgreement in SupplierAgreementList.Values)
                    {
                        supplierAgreement.Dirty = false;
                    }

                    // supply agreement links
                    foreach(SupplyAgreementLink supplyAgreementLink in SupplyAgreementLinkList.Values)
                    {
                        supplyAgreementLink.Dirty = false;
                    }

                    // switching device links
                    foreach(SwitchingDevice switchingDevice in SwitchingDeviceList.Values)
                    {
                        switchingDevice.Dirty = false;
                    }

                    // tariffs
                    foreach(Tariff tariff in TariffList.Values)
                    {
                        tariff.Dirty = false;
                    }

                    // tasks
                    foreach(Task task in TaskList.Values)
                    {
                        task.Dirty = false;
                    }

                    // units
                    foreach(Unit unit in UnitList.Values)
                    {
                        unit.Dirty = false;
                    }

                    // virtual measuring points
                    foreach(VirtualMeasuringPoint virtualMeasuringPoint in VirtualMeasuringPointList.Values)
                    {
                        virtualMeasuringPoint.Dirty = false;
                    }
                }

                // The project's own flag is written last, for both true and false.
                base.Dirty = value;
			}
		}

        /// <summary>
        /// Gets a value indicating whether this <see cref="ConfigurableElement"/> is downloaded.
        /// </summary>
        /// <value><c>true</c> if downloaded; otherwise, <c>false</c>.</value>
        public override bool Downloaded
		{
			set
			{
                // Children always receive true whatever value is given; only the project's own
                // flag gets the value. Clearing download state therefore goes through
                // ResetDownload. The tree director is not touched.
                server.Downloaded = true;
                systemMessageProvider.Downloaded = true;
                messageCategories.Downloaded = true;
                taskRootElement.Downloaded = true;
                costcenterRootElement.Downloaded = true;

                // costcenters
                foreach(Costcenter costcenter in CostcenterList.Values)
                {
                    // The same fixed set of dictionaries as in Dirty and ResetDownload, each
                    // element marked downloaded.
                    costcenter.Downloaded = true;
                }

                // device modules
                foreach(DeviceModule deviceModule in DeviceModuleList.Values)
                {
                    deviceModule.Downloaded = true;
                }

                // entity formulas
                foreach(EntityFormula entityFormula in EntityFormulaList.Values)
                {
                    entityFormula.Downloaded = true;
                }

                // folders
                foreach(Folder folder in FolderList.Values)
                {
                    folder.Downloaded = true;
                }

                // formula measuring points
                foreach(FormulaMeasuringPoint formulaMeasuringPoint in FormulaMeasuringPointList.Values)
                {
                    formulaMeasuringPoint.Downloaded = true;
                }

                // localized folders
                foreach(LocalizedFolder localizedFolder in LocalizedFolderList.Values)
                {
                    localizedFolder.Downloaded = true;
                }

                // manual measuring points
                foreach(ManualMeasuringPoint manualMeasuringPoint in ManualMeasuringPointList.Values)
                {
                    manualMeasuringPoint.Downloaded = true;
                }

                // measuring device
                foreach(MeasuringDevice measuringDevice in MeasuringDeviceList.Values)
                {
                    measuringDevice.Downloaded = true;
                }

                // measuring point links
                foreach(MeasuringPointBaseLink measuringPointBaseLink in MeasuringPointLinkList.Values)
                {
                    measuringPointBaseLink.Downloaded = true;
                }

                // measuring points
                foreach(MeasuringPoint measuringPoint in MeasuringPointList.Values)
                {
                    measuringPoint.Downloaded = true;
                }

                // medium links
                foreach(MediumLink mediumLink in MediumLinkList.Values)
                {
                    mediumLink.Downloaded = true;
                }

                // media
                foreach(Medium medium in MediumList.Values)
                {
                    medium.Downloaded = true;
                }

                // plcs
                foreach(PLC plc in PLCList.Values)
                {
                    plc.Downloaded = true;
                }
                
                // supplieragreements
                foreach(SupplierAgreement supplierAgreement in SupplierAgreementList.Values)
                {
                    supplierAgreement.Downloaded = true;
                }

                // supply agreement links
                foreach(SupplyAgreementLink supplyAgreementLink in SupplyAgreementLinkList.Values)
                {
                    supplyAgreementLink.Downloaded = true;
                }

                // switching device links
                foreach(SwitchingDevice switchingDevice in SwitchingDeviceList.Values)
                {
                    switchingDevice.Downloaded = true;
                }

                // tariffs
                foreach(Tariff tariff in TariffList.Values)
                {
                    tariff.Downloaded = true;
                }

                // tasks
                foreach(Task task in TaskList.Values)
                {
                    task.Downloaded = true;
                }

                // units
                foreach(Unit unit in UnitList.Values)
                {
                    unit.Downloaded = true;
                }

                // virtual measuring points
                foreach(VirtualMeasuringPoint virtualMeasuringPoint in VirtualMeasuringPointList.Values)
                {
                    virtualMeasuringPoint.Downloaded = true;
                }

				// do not change version
                base.Downloaded = value;
			}
		}

        /// <summary>
        /// Resets the download status
        /// </summary>
        public override void ResetDownload()
        {
            // Each child is reset through its own ResetDownload, except the system message
            // provider. Its Downloaded flag is set to false directly.
            server.ResetDownload();
            // Set directly rather than through a reset call, so whatever else ResetDownload does
            // on other elements does not happen for the provider here.
            systemMessageProvider.Downloaded = false;
            messageCategories.ResetDownload();
            taskRootElement.ResetDownload();
            costcenterRootElement.ResetDownload();

            // costcenters
            foreach(Costcenter costcenter in CostcenterList.Values)
            {
                costcenter.ResetDownload();
            }

            // device modules
            foreach(DeviceModule deviceModule in DeviceModuleList.Values)
            {
                deviceModule.ResetDownload();
            }

            // entity formulas
            foreach(EntityFormula entityFormula in EntityFormulaList.Values)
            {
                entityFormula.ResetDownload();
            }

            // folders
            foreach(Folder folder in FolderList.Values)
            {
                folder.ResetDownload();
            }

            // formula measuring points
            foreach(FormulaMeasuringPoint formulaMeasuringPoint in FormulaMeasuringPointList.Values)
            {
                formulaMeasuringPoint.ResetDownload();
            }

            // localized folders
            foreach(LocalizedFolder localizedFolder in LocalizedFolderList.Values)
            {
                localizedFolder.ResetDownload();
            }

            // manual measuring points
            foreach(ManualMeasuringPoint manualMeasuringPoint in ManualMeasuringPointList.Values)
            {
                manualMeasuringPoint.ResetDownload();
            }

            // measuring device
            foreach(MeasuringDevice measuringDevice in MeasuringDeviceList.Values)
            {
                measuringDevice.ResetDownload();
            }

            // measuring point links
            foreach(MeasuringPointBaseLink measuringPointBaseLink in MeasuringPointLinkList.Values)
            {
                measuringPointBaseLink.ResetDownload();
            }

            // measuring points
            foreach(MeasuringPoint measuringPoint in MeasuringPointList.Values)
            {
                measuringPoint.ResetDownload();
            }

            // medium links
            foreach(MediumLink mediumLink in MediumLinkList.Values)
            {
                mediumLink.ResetDownload();
            }

            // media
            foreach(Medium medium in MediumList.Values)
            {
                medium.ResetDownload();
            }

            // plcs
            foreach(PLC plc in PLCList.Values)
            {
                plc.ResetDownload();
            }
                
            // supplieragreements
            foreach(SupplierAgreement supplierAgreement in SupplierAgreementList.Values)
            {
                supplierAgreement.ResetDownload();
            }

            // supply agreement links
            foreach(SupplyAgreementLink supplyAgreementLink in SupplyAgreementLinkList.Values)
            {
                supplyAgreementLink.ResetDownload();
            }

            // switching device links
            foreach(SwitchingDevice switchingDevice in SwitchingDeviceList.Values)
            {
                switchingDevice.ResetDownload();
            }

            // tariffs
            foreach(Tariff tariff in TariffList.Values)
            {
                tariff.ResetDownload();
            }

            // tasks
            foreach(Task task in TaskList.Values)
            {
                task.ResetDownload();
            }

            // units
            foreach(Unit unit in UnitList.Values)
            {
                unit.ResetDownload();
            }

            // virtual measuring points
            foreach(VirtualMeasuringPoint virtualMeasuringPoint in VirtualMeasuringPointList.Values)
            {
                virtualMeasuringPoint.ResetDownload();
            }

            // The project's own download state is reset only after every child has been reset.
            base.ResetDownload();
        }

		#endregion

        /// <summary>
        /// Occurs when [license points changed event].
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<EventArgs> LicensePointsChangedEvent;
		

        /// <summary>
        /// Adopts prj as owner only if it is non-null and differs from the current owner. Passing
        /// null or the current owner leaves Project unchanged. The constructor passes the project
        /// itself.
        /// </summary>
        internal override void UpdateProjectRef(ProjectBase prj)
        {
            if (Project != prj && prj != null)
            {
                Project = prj;
            }
        }

        /// <summary>
        /// Gets the rasters of the media of this project.
        /// </summary>
        /// <returns>The list of rasters.</returns>
        public ReadOnlyCollection<int> GetListOfRasters()
        {
            // Collects distinct raster values in the order the medium dictionary enumerates them.
            // Media with rasters 15, 60 and 15 give [15, 60], and an empty medium list gives an
            // empty collection.
            List<int> rasterList = new List<int>();

            foreach (KeyValuePair<int, Medium> pair in mediumList)
            {
                if (!rasterList.Contains(pair.Value.RasterValue))
                {
                    rasterList.Add(pair.Value.RasterValue);
                }
            }

            // The caller gets a read-only view of a list built for this call, so changing media
            // later does not change it.
            return rasterList.AsReadOnly();
        }
        #region entitiy specific methods
        /// <summary>
        /// Dispatches on runtime type to the typed overload. Because `is` also matches subtypes,
        /// the first matching test wins, and the order of tests decides where a subtype lands;
        /// VirtualMeasuringPoint is tested before MeasuringPoint, and MediumLink before Medium. A
        /// null entity or an unlisted type passes every test and nothing happens.
        /// </summary>
        public void AddEntity(ConfigurableElement entity)
        {
            // just forward it to the appropriate conternt holder
            if (entity is Costcenter)
            {
                // The cast makes the compiler pick the typed overload, so this is not a recursive
                // call back into the dispatcher.
                AddEntity((Costcenter)entity);
            }
            else if (entity is DeviceModule)
            {
                AddEntity((DeviceModule)entity);
            }
            else if (entity is EntityFormula)
            {
                AddEntity((EntityFormula)entity);
            }
            else if (entity is Folder)
            {
                AddEntity((Folder)entity);
            }
            else if (entity is FormulaMeasuringPoint)
            {
                AddEntity((FormulaMeasuringPoint)entity);
            }
            else if (entity is LocalizedFolder)
            {
                AddEntity((LocalizedFolder)entity);
            }
            else if (entity is ManualMeasuringPoint)
            {
                AddEntity((ManualMeasuringPoint)entity);
            }
            else if (entity is MeasuringDevice)
            {
                AddEntity((MeasuringDevice)entity);
            }
            else if (entity is MeasuringPointBaseLink)
            {
                AddEntity((MeasuringPointBaseLink)entity);
            }
            else if (entity is VirtualMeasuringPoint)
            {
                AddEntity((VirtualMeasuringPoint)entity);
            }
            else if (entity is MeasuringPoint)
            {
                AddEntity((MeasuringPoint)entity);
            }
            else if (entity is MediumLink)
            {
                AddEntity((MediumLink)entity);
            }
            else if (entity is Medium)
            {
                AddEntity((Medium)entity);
            }
            else if (entity is PLC)
            {
                AddEntity((PLC)entity);
            }
            
            else if (entity is SupplierAgreement)
            {
                AddEntity((SupplierAgreement)entity);
            }
            else if (entity is SupplyAgreementLink)
            {
                AddEntity((SupplyAgreementLink)entity);
            }
            else if (entity is SwitchingDevice)
            {
                AddEntity((SwitchingDevice)entity);
            }
            else if (entity is Tariff)
            {
                AddEntity((Tariff)entity);
            }
            else if (entity is Task)
            {
                AddEntity((Task)entity);
            }
            else if (entity is Unit)
            {
                AddEntity((Unit)entity);
            }
            else if (entity is MessageCategory)
            {
                AddEntity((MessageCategory)entity);
            }
            else if (entity is Message)
            {
                AddEntity((Message)entity);
            }
        }

        /// <summary>
        /// Runs before the entity enters any dictionary. First the owner reference is set, then the
        /// entity's own OnAddedInProjectBase hook runs, then the entity is registered with the
        /// rules collector. If the typed dictionary's Add then throws on a duplicate ID, these
        /// three steps have already taken effect.
        /// </summary>
        private void PreAddEnt(ConfigurableElement entity)
        {
            entity.UpdateProjectRef(this);
			entity.OnAddedInProjectBase(this);
			brokenRulesCollector.AddEntity(entity);
        }

        /// <summary>
        /// Marks the project modified and indexes the entity for GetElementByID. allElements.Add
        /// throws on an ID already indexed, even after the typed dictionary has accepted the
        /// entity.
        /// </summary>
        private void PostAddEnt(ConfigurableElement entity)
        {
            Modified = true;
            allElements.Add(entity.ID, entity);
        }


        /// <summary>
        /// AddEntity(PLC) binds to this overload because its argument's static type is PLC. After
        /// the common steps it calls CheckRules on every PLC except the one just added.
        /// </summary>
        private void PostAddEnt(PLC plc)
        {
            PostAddEnt((ConfigurableElement)plc);
            
            // rules for plc
            foreach (PLC plcBuffer in PLCList.Values)
            {
                // Reference comparison: only the very instance just added is skipped.
                if (plc != plcBuffer)
                {
                    plcBuffer.CheckRules();
                }
            }
        }


        /// <summary>
        /// Cost centers share costCenterNameController with supplier agreements and tariffs.
        /// GetCostcenterByName can therefore find any of the three names, but it returns only a
        /// Costcenter.
        /// </summary>
        public void AddEntity(Costcenter entity)
        {
            this.PreAddEnt(entity);
            costcenterList.Add(entity.ID, entity);
            costCenterNameController.AddEntity(entity);
            this.PostAddEnt(entity);
        }
        /// <summary>
        /// Device modules are named in opcItemNameController and their configuration changes go to
        /// OnUpdateDeviceModuleProperty. License points are announced before PostAddEnt, so
        /// listeners already see the module in the total, but before Modified is set.
        /// </summary>
        public void AddEntity(DeviceModule entity)
        {
            this.PreAddEnt(entity);
            deviceModuleList.Add(entity.ID, entity);
			opcItemNameController.AddEntity(entity);
            entity.ConfigurationPropertyChanged += OnUpdateDeviceModuleProperty;
            this.CheckLicensePoints();
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Entity formulas need only the common steps: no name controller, handler or license
        /// check.
        /// </summary>
        public void AddEntity(EntityFormula entity)
        {
            this.PreAddEnt(entity);
            entityFormulaList.Add(entity.ID, entity);
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Folders need only the common steps, keyed by their ID.
        /// </summary>
        public void AddEntity(Folder entity)
        {
            this.PreAddEnt(entity);
            folderList.Add(entity.ID, entity);
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Formula measuring points are named in opcItemNameController but get no change handler
        /// and trigger no license check.
        /// </summary>
        public void AddEntity(FormulaMeasuringPoint entity)
        {
            this.PreAddEnt(entity);
            formulaMeasuringPointList.Add(entity.ID, entity);
            opcItemNameController.AddEntity(entity);
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Localized folders need only the common steps.
        /// </summary>
        public void AddEntity(LocalizedFolder entity)
        {
            this.PreAddEnt(entity);
            localizedFolderList.Add(entity.ID, entity);
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Manual measuring points are named in opcItemNameController, with no change handler
        /// attached.
        /// </summary>
        public void AddEntity(ManualMeasuringPoint entity)
        {
            this.PreAddEnt(entity);
            manualMeasuringPointList.Add(entity.ID, entity);
            opcItemNameController.AddEntity(entity);
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Measuring devices are named, subscribed to OnUpdateDeviceProperty and counted by
        /// LicensePoints. The license announcement follows the dictionary insert, so the new total
        /// includes the device.
        /// </summary>
        public void AddEntity(MeasuringDevice entity)
        {
            this.PreAddEnt(entity);
            measuringDeviceList.Add(entity.ID, entity);
            opcItemNameController.AddEntity(entity);
            entity.DeviceConfigurationPropertyChanged += OnUpdateDeviceProperty;
            this.CheckLicensePoints();
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Measuring point links need only the common steps.
        /// </summary>
        public void AddEntity(MeasuringPointBaseLink entity)
        {
            this.PreAddEnt(entity);
            measuringPointLinkList.Add(entity.ID, entity);
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Measuring points are named and subscribed to MPConfigurationPropertyChanged.
        /// CheckLicensePoints fires its event here, although LicensePoints itself does not sum
        /// measuring points.
        /// </summary>
        public void AddEntity(MeasuringPoint entity)
        {
            this.PreAddEnt(entity);
            measuringPointList.Add(entity.ID, entity);
			opcItemNameController.AddEntity(entity);
            entity.MPConfigurationPropertyChanged += OnUpdateMeasuringPointProperty;
            this.CheckLicensePoints();
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Medium links need only the common steps.
        /// </summary>
        public void AddEntity(MediumLink entity)
        {
            this.PreAddEnt(entity);
            mediumLinkList.Add(entity.ID, entity);
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Media are named in mediumUnitNameController, which they share with units.
        /// </summary>
        public void AddEntity(Medium entity)
        {
            this.PreAddEnt(entity);
            mediumList.Add(entity.ID, entity);
            mediumUnitNameController.AddEntity(entity);
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Same as the other devices, but PostAddEnt resolves to the PLC overload, so the remaining
        /// PLCs have their rules checked afterwards.
        /// </summary>
        public void AddEntity(PLC entity)
        {
            this.PreAddEnt(entity);
            plcList.Add(entity.ID, entity);
			opcItemNameController.AddEntity(entity);
			entity.DeviceConfigurationPropertyChanged += OnUpdateDeviceProperty;
            this.CheckLicensePoints();
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Supplier agreements are named in costCenterNameController together with cost centers and
        /// tariffs.
        /// </summary>
        public void AddEntity(SupplierAgreement entity)
        {
            this.PreAddEnt(entity);
            supplierAgreementList.Add(entity.ID, entity);
            costCenterNameController.AddEntity(entity);
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Supply agreement links need only the common steps.
        /// </summary>
        public void AddEntity(SupplyAgreementLink entity)
        {
            this.PreAddEnt(entity);
            supplyAgreementLinkList.Add(entity.ID, entity);
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Switching devices are handled like measuring devices. PostAddEnt is the general
        /// overload, so no other device has its rules checked.
        /// </summary>
        public void AddEntity(SwitchingDevice entity)
        {
            this.PreAddEnt(entity);
            switchingDeviceList.Add(entity.ID, entity);
            opcItemNameController.AddEntity(entity);
            entity.DeviceConfigurationPropertyChanged += OnUpdateDeviceProperty;
            this.CheckLicensePoints();
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Tariffs are named in costCenterNameController.
        /// </summary>
        public void AddEntity(Tariff entity)
        {
            this.PreAddEnt(entity);
            tariffList.Add(entity.ID, entity);
            costCenterNameController.AddEntity(entity);
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Tasks are the only entities named in taskNameController.
        /// </summary>
        public void AddEntity(Task entity)
        {
            this.PreAddEnt(entity);
            taskList.Add(entity.ID, entity);
            taskNameController.AddEntity(entity);
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Units are named in mediumUnitNameController alongside media.
        /// </summary>
        public void AddEntity(Unit entity)
        {
            this.PreAddEnt(entity);
            unitList.Add(entity.ID, entity);
            mediumUnitNameController.AddEntity(entity);
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Virtual measuring points are named in opcItemNameController. Unlike MeasuringPoint, no
        /// handler is attached and no license check runs.
        /// </summary>
        public void AddEntity(VirtualMeasuringPoint entity)
        {
            this.PreAddEnt(entity);
            virtualMeasuringPointList.Add(entity.ID, entity);
			opcItemNameController.AddEntity(entity);
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Categories are stored in MessageCategories rather than in a dictionary of this class,
        /// and are still indexed in allElements.
        /// </summary>
        public void AddEntity(MessageCategory entity)
        {
            this.PreAddEnt(entity);
            this.MessageCategories.AddMessageCategory(entity);
            this.PostAddEnt(entity);
        }

        /// <summary>
        /// Messages have no typed dictionary here. They are only given an owner, registered with
        /// the collector, and indexed by ID.
        /// </summary>
        public void AddEntity(Message entity)
        {
            this.PreAddEnt(entity);
            this.PostAddEnt(entity);
        }

        #endregion

        #region RemoveEntity

        /// <summary>
        /// Removes an entity from this project.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public void RemoveEntity(ConfigurableElement entity)
        {
            // just forward it to the appropriate conternt holder
            if (entity is Costcenter)
            {
                // Same dispatch order as AddEntity, so each entity reaches the remove overload
                // matching the add overload it went through.
                RemoveEntity((Costcenter)entity);
            }
            else if (entity is DeviceModule)
            {
                RemoveEntity((DeviceModule)entity);
            }
            else if (entity is EntityFormula)
            {
                RemoveEntity((EntityFormula)entity);
            }
            else if (entity is Folder)
            {
                RemoveEntity((Folder)entity);
            }
            else if (entity is FormulaMeasuringPoint)
            {
                RemoveEntity((FormulaMeasuringPoint)entity);
            }
            else if (entity is LocalizedFolder)
            {
                RemoveEntity((LocalizedFolder)entity);
            }
            else if (entity is ManualMeasuringPoint)
            {
                RemoveEntity((ManualMeasuringPoint)entity);
            }
            else if (entity is MeasuringDevice)
            {
                RemoveEntity((MeasuringDevice)entity);
            }
            else if (entity is MeasuringPointBaseLink)
            {
                RemoveEntity((MeasuringPointBaseLink)entity);
            }
            else if (entity is VirtualMeasuringPoint)
            {
                RemoveEntity((VirtualMeasuringPoint)entity);
            }
            else if (entity is MeasuringPoint)
            {
                RemoveEntity((MeasuringPoint)entity);
            }
            else if (entity is MediumLink)
            {
                RemoveEntity((MediumLink)entity);
            }
            else if (entity is Medium)
            {
                RemoveEntity((Medium)entity);
            }
            else if (entity is PLC)
            {
                RemoveEntity((PLC)entity);
            }
            else if (entity is SupplierAgreement)
            {
                RemoveEntity((SupplierAgreement)entity);
            }
            else if (entity is SupplyAgreementLink)
            {
                RemoveEntity((SupplyAgreementLink)entity);
            }
            else if (entity is SwitchingDevice)
            {
                RemoveEntity((SwitchingDevice)entity);
            }
            else if (entity is Tariff)
            {
                RemoveEntity((Tariff)entity);
            }
            else if (entity is Task)
            {
                RemoveEntity((Task)entity);
            }
            else if (entity is Unit)
            {
                RemoveEntity((Unit)entity);
            }
            else if (entity is MessageCategory)
            {
                RemoveEntity((MessageCategory)entity);
            }
            else if (entity is Message)
            {
                RemoveEntity((Message)entity);
            }
        }

        /// <summary>
        /// Runs the entity's removal hook and drops it from the rules collector before it leaves
        /// any dictionary. The entity's Project reference is not cleared.
        /// </summary>
        private void PreRemoveEnt(ConfigurableElement entity)
        {
            entity.OnRemovedFromProjectBase(this);
			brokenRulesCollector.RemoveEntity(entity);

        }

        /// <summary>
        /// Dictionary.Remove returns false for an absent key instead of throwing. Removing an
        /// entity that was never added therefore still sets Modified and runs every other step.
        /// </summary>
        private void PostRemoveEnt(ConfigurableElement entity)
        {
            Modified = true;
            allElements.Remove(entity.ID);
        }

        /// <summary>
        /// The removed PLC is already gone from PLCList, so the loop visits only the remaining
        /// PLCs; the reference check has no match left to skip.
        /// </summary>
        private void PostRemoveEnt(PLC plc)
        {
            PostRemoveEnt((ConfigurableElement)plc);

            // rules for plc
            foreach (PLC plcBuffer in PLCList.Values)
            {
                if (plc != plcBuffer)
                {
                    plcBuffer.CheckRules();
                }
            }
        }

        /// <summary>
        /// Mirrors AddEntity: the cost center leaves costCenterNameController as well as the
        /// dictionary.
        /// </summary>
        public void RemoveEntity(Costcenter entity)
        {
            this.PreRemoveEnt(entity);
            costcenterList.Remove(entity.ID);
            costCenterNameController.RemoveEntity(entity);
            this.PostRemoveEnt(entity);
        }

        /// <summary>
        /// Unsubscribes the same handler that AddEntity and OnLoad attach. License points are
        /// announced after removal from the dictionary, so the total already excludes the module.
        /// </summary>
        public void RemoveEntity(DeviceModule entity)
        {
            this.PreRemoveEnt(entity);
            deviceModuleList.Remove(entity.ID);
			opcItemNameController.RemoveEntity(entity);
            entity.ConfigurationPropertyChanged -= OnUpdateDeviceModuleProperty;
            this.CheckLicensePoints();
            this.PostRemoveEnt(entity);
        }

        public void RemoveEntity(EntityFormula entity)
        {
            this.PreRemoveEnt(entity);
            entityFormulaList.Remove(entity.ID);
            this.PostRemoveEnt(entity);
        }

        public void RemoveEntity(Folder entity)
        {
            this.PreRemoveEnt(entity);
            folderList.Remove(entity.ID);
            this.PostRemoveEnt(entity);
        }

        /// <summary>
        /// The name is released from opcItemNameController, so another element may reuse it
        /// afterwards.
        /// </summary>
        public void RemoveEntity(FormulaMeasuringPoint entity)
        {
            this.PreRemoveEnt(entity);
            formulaMeasuringPointList.Remove(entity.ID);
            opcItemNameController.RemoveEntity(entity);
            this.PostRemoveEnt(entity);
        }

        public void RemoveEntity(LocalizedFolder entity)
        {
            this.PreRemoveEnt(entity);
            localizedFolderList.Remove(entity.ID);
            this.PostRemoveEnt(entity);
        }

        public void RemoveEntity(ManualMeasuringPoint entity)
        {
            this.PreRemoveEnt(entity);
            manualMeasuringPointList.Remove(entity.ID);
            opcItemNameController.RemoveEntity(entity);
            this.PostRemoveEnt(entity);
        }

        /// <summary>
        /// Unhooks OnUpdateDeviceProperty so later configuration events from a detached device no
        /// longer reach this project.
        /// </summary>
        public void RemoveEntity(MeasuringDevice entity)
        {
            this.PreRemoveEnt(entity);
            measuringDeviceList.Remove(entity.ID);
			opcItemNameController.RemoveEntity(entity);
            entity.DeviceConfigurationPropertyChanged -= OnUpdateDeviceProperty;
            this.CheckLicensePoints();
            this.PostRemoveEnt(entity);
        }

        public void RemoveEntity(MeasuringPointBaseLink entity)
        {
            this.PreRemoveEnt(entity);
            measuringPointLinkList.Remove(entity.ID);
            this.PostRemoveEnt(entity);
        }

        /// <summary>
        /// Detaches the measuring point's change handler before the license event fires.
        /// </summary>
        public void RemoveEntity(MeasuringPoint entity)
        {
            this.PreRemoveEnt(entity);
            measuringPointList.Remove(entity.ID);
			opcItemNameController.RemoveEntity(entity);
            entity.MPConfigurationPropertyChanged -= OnUpdateMeasuringPointProperty;
            this.CheckLicensePoints();
            this.PostRemoveEnt(entity);
        }

        public void RemoveEntity(MediumLink entity)
        {
            this.PreRemoveEnt(entity);
            mediumLinkList.Remove(entity.ID);
            this.PostRemoveEnt(entity);
        }

        /// <summary>
        /// Releases the medium's name from the controller it shares with units.
        /// </summary>
        public void RemoveEntity(Medium entity)
        {
            this.PreRemoveEnt(entity);
            mediumList.Remove(entity.ID);
            mediumUnitNameController.RemoveEntity(entity);
            this.PostRemoveEnt(entity);
        }

        /// <summary>
        /// Removal goes through PostRemoveEnt(PLC), so the remaining PLCs have their rules checked
        /// afterwards.
        /// </summary>
        public void RemoveEntity(PLC entity)
        {
            this.PreRemoveEnt(entity);
            plcList.Remove(entity.ID);
			opcItemNameController.RemoveEntity(entity);
			entity.DeviceConfigurationPropertyChanged -= OnUpdateDeviceProperty;
            this.CheckLicensePoints();
            this.PostRemoveEnt(entity);
        }

        public void RemoveEntity(SupplierAgreement entity)
        {
            this.PreRemoveEnt(entity);
            supplierAgreementList.Remove(entity.ID);
            costCenterNameController.RemoveEntity(entity);
            this.PostRemoveEnt(entity);
        }

        public void RemoveEntity(SupplyAgreementLink entity)
        {
            this.PreRemoveEnt(entity);
            supplyAgreementLinkList.Remove(entity.ID);
            this.PostRemoveEnt(entity);
        }

        /// <summary>
        /// Handled like a measuring device: unname, unhook, announce license points, then the
        /// common steps.
        /// </summary>
        public void RemoveEntity(SwitchingDevice entity)
        {
            this.PreRemoveEnt(entity);
            switchingDeviceList.Remove(entity.ID);
			opcItemNameController.RemoveEntity(entity);
            entity.DeviceConfigurationPropertyChanged -= OnUpdateDeviceProperty;
            this.CheckLicensePoints();
            this.PostRemoveEnt(entity);
        }

        public void RemoveEntity(Tariff entity)
        {
            this.PreRemoveEnt(entity);
            tariffList.Remove(entity.ID);
            costCenterNameController.RemoveEntity(entity);
            this.PostRemoveEnt(entity);
        }

        public void RemoveEntity(Task entity)
        {
            this.PreRemoveEnt(entity);
            // Releases the task's name from taskNameController.
            taskList.Remove(entity.ID);
            taskNameController.RemoveEntity(entity);
            this.PostRemoveEnt(entity);
        }

        public void RemoveEntity(Unit entity)
        {
            this.PreRemoveEnt(entity);
            unitList.Remove(entity.ID);
            mediumUnitNameController.RemoveEntity(entity);
            this.PostRemoveEnt(entity);
        }

        public void RemoveEntity(VirtualMeasuringPoint entity)
        {
            this.PreRemoveEnt(entity);
            virtualMeasuringPointList.Remove(entity.ID);
			opcItemNameController.RemoveEntity(entity);
            this.PostRemoveEnt(entity);
        }

        /// <summary>
        /// Categories are removed from MessageCategories by ID, then dropped from allElements.
        /// </summary>
        public void RemoveEntity(MessageCategory entity)
        {
            this.PreRemoveEnt(entity);
            this.MessageCategories.RemoveMessageCategory(entity.ID);
            this.PostRemoveEnt(entity);
        }

        /// <summary>
        /// Messages are only unregistered and removed from the index, matching how they were added.
        /// </summary>
        public void RemoveEntity(Message entity)
        {
            this.PreRemoveEnt(entity);
            this.PostRemoveEnt(entity);
        }

        #endregion

        #region Get by name
        /// <summary>
        /// Gets the measuring point by name.
        /// </summary>
        /// <param name="name">Name of the mp.</param>
        /// <returns>The measuring point.</returns>
        public MeasuringPointBase GetMeasuringPointByName(string name)
        {
            // opcItemNameController also holds devices and device modules. A name belonging to one
            // of those, or to any entity that is not a MeasuringPointBase, comes back as null
            // through the `as` cast.
            return opcItemNameController.GetEntityByName(name) as MeasuringPointBase;
        }
        /// <summary>
        /// Gets the costcenter by name.
        /// </summary>
        /// <param name="name">Name of the costcenter.</param>
        /// <returns>The costcenter.</returns>
        public Costcenter GetCostcenterByName(string name)
        {
            // Supplier agreements and tariffs share this controller, so their names also come back
            // as null through the cast.
            return costCenterNameController.GetEntityByName(name) as Costcenter;
        }
        #endregion
		/// <summary>
		/// Gets the element by ID.
		/// </summary>
		/// <param name="forID">For ID.</param>
		/// <returns>The Element</returns>
        public ConfigurableElement GetElementByID(int forID)
		{
			// Returns null when the ID is absent. The index covers the project, the server, both
			// roots, the categories present at construction, and everything added through
			// AddEntity.
			ConfigurableElement dataItem = null;
			allElements.TryGetValue(forID, out dataItem);
			return dataItem;
		}

        /// <summary>
        /// Returns the right device for the given id, else returns null
        /// </summary>
        /// <param name="deviceID">The device ID.</param>
        /// <returns>The Device</returns>
        public Device GetDeviceByID(int deviceID)
        {

            // Measuring devices are checked first, then switching devices, then PLCs. An ID
            // present in more than one list returns the measuring device. Unlike DeviceList,
            // nothing is copied.
            if (this.MeasuringDeviceList.ContainsKey(deviceID))
            {
                return this.MeasuringDeviceList[deviceID];
            }
            else if (this.SwitchingDeviceList.ContainsKey(deviceID))
            {
                return this.SwitchingDeviceList[deviceID];
            }
            else if (this.PLCList.ContainsKey(deviceID))
            {
                return this.PLCList[deviceID];
            }
            return null;
        }


		/// <summary>
		/// Gets the HW projection tree.
		/// </summary>
		/// <returns>The projectionTree</returns>
        public ProjectionTree GetHWProjectionTree()
        {
            ProjectionTree projTree = null;
            try
            {
                // Builds a projection over the current hardware tree. Any failure is logged and
                // rethrown with a bare throw, which keeps the original stack trace.
                projTree = new ProjectionTree(this.treeModelDirector.HWTree);
            }
            catch (Exception ex)
            {
                logger.Error("ProjectionTree couldn't be created", ex);
                throw;
            }
            return projTree;

        }

		/// <summary>
		/// Gets the EDT projection tree.
		/// </summary>
		/// <returns>The projectionTree</returns>
        public ProjectionTree GetEDTProjectionTree()
        {
            ProjectionTree projTree = null;
            try
            {
                // Same as the hardware variant, over the EDT tree.
                projTree = new ProjectionTree(this.treeModelDirector.EDTTree);
            }
            catch (Exception ex)
            {
                logger.Error("ProjectionTree couldn't be created", ex);
                throw;
            }
            return projTree;


        }

        #region private
		/// <summary>
		/// Called when [update measuring point property].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs"/> instance containing the event data.</param>
        internal void OnUpdateMeasuringPointProperty(object sender, PropertyChangedEventArgs e)
        {
            // The sender is taken as the changed element. The property name, new value and old
            // value go into a CmdUpdateProperty, which runs through the shared command manager.
            ConfigurableElement mp = sender as ConfigurableElement;

            CmdUpdateProperty cmd = CmdUpdateProperty.Create(this,mp, e.propertyName, e.NewValue, e.OldValue, null);
                

            CommandManager.ExecuteCommand(cmd);
            
            // License listeners are told after the command has run, so they see the updated value.
            this.CheckLicensePoints();
        }

		/// <summary>
		/// Handles the OnUpdateDevice events:
		/// ConfigurationPropertyChanged
		/// IOModuleListChanged
		/// /& IOListChanged
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Siemens.Automation.PMC.Base.Datatypes.Events.DeviceConfigurationChangedEventArgs"/> instance containing the event data.</param>
        internal void OnUpdateDeviceProperty(object sender, DeviceConfigurationChangedEventArgs e)
        {
            Device device = sender as Device;

            // The device's node is found in the hardware tree by the device's ID and passed to the
            // command along with the tree. The sender has to be a Device, because the null left by
            // a failed cast is dereferenced here.
            BaseNode node = HWTree.GetNodeWithDataID(device.ID);

            Siemens.Automation.PMC.Base.DOM.Framework.CommandBase cmd =
                new CmdUpdateDeviceConfiguration(this,device, e, this.HWTree, node, null);
                

            CommandManager.ExecuteCommand(cmd);
            // After the command runs, the project's rules are checked, then license points are
            // announced, in that order.
            this.CheckRules();
            this.CheckLicensePoints();
        }

		/// <summary>
		/// Handles the OnUpdateDeviceModule events:
		/// ConfigurationPropertyChanged
		/// IOModuleListChanged
		/// /& IOListChanged
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Siemens.Automation.PMC.Base.Datatypes.Events.DeviceConfigurationChangedEventArgs"/> instance containing the event data.</param>
        internal void OnUpdateDeviceModuleProperty(object sender, DeviceConfigurationChangedEventArgs e)
        {
            DeviceModule devMod = sender as DeviceModule;

            // Same flow as for devices, with the module's node looked up by the module's ID.
            BaseNode node = HWTree.GetNodeWithDataID(devMod.ID);

            Siemens.Automation.PMC.Base.DOM.Framework.CommandBase cmd =
                new CmdUpdateDeviceModuleConfiguration(this, devMod, e, this.HWTree, node, null);


            CommandManager.ExecuteCommand(cmd);
            // Rules are rechecked and license points announced after each module configuration
            // change.
            this.CheckRules();
            this.CheckLicensePoints();
        }

        #endregion

		/// <summary>
		/// Updates the project shareable status.
		/// </summary>
        public virtual void UpdateProjectShareableStatus()
        {
            
        }

		/// <summary>
		/// Updates the project name and path.
		/// </summary>
		/// <param name="projectName">Name of the project.</param>
		/// <param name="projectPath">The project path.</param>
        public void UpdateProjectNameAndPath(string projectName, string projectPath)
        {
            // Writes both fields directly: no Modified flag and no change events, unlike the
            // StorageName and StoragePath setters.
            this.storageName = projectName;
            this.storagePath = projectPath;
        }

		/// <summary>
		/// Does loading specific initialization.
		/// Called after deserialization.
		/// Cant be used in the Load methode cause the PMCBaseload is called right after this methode.
		/// </summary>
		/// <param name="prj">The prj.</param>
        public override void OnLoad(ProjectBase prj)
        {
			// The collector is NonSerialized and therefore null after deserialization. A new one
			// is created before base.OnLoad and before any element is registered with it.
			this.brokenRulesCollector = new BrokenRuleCollector();
			// The base element loads next, and only then is the project itself registered with the
			// new collector.
			base.OnLoad(prj);

			// everytime a new system message comes up the collector is notified
			brokenRulesCollector.AddEntity(this);
            
            // server
            this.server.OnLoad(prj);
            // The server is registered after its own OnLoad, matching the constructor, which also
            // registers only the project and the server among the roots.
            brokenRulesCollector.AddEntity(this.server);
			// The provider, the categories and both roots are loaded but not registered with the
			// rules collector.
			systemMessageProvider.OnLoad(prj);
			messageCategories.OnLoad(prj);
			taskRootElement.OnLoad(prj);
			costcenterRootElement.OnLoad(prj);

			// Each entity is loaded and then registered with the collector. Entity kinds without
			// change handlers come first.
			foreach (Costcenter costcenter in this.CostcenterList.Values)
			{
				costcenter.OnLoad(prj);
				brokenRulesCollector.AddEntity(costcenter);
			}

			foreach (EntityFormula entityFormula in this.EntityFormulaList.Values)
			{
				entityFormula.OnLoad(prj);
				brokenRulesCollector.AddEntity(entityFormula);
			}

			foreach (Folder folder in this.FolderList.Values)
			{
				folder.OnLoad(prj);
				brokenRulesCollector.AddEntity(folder);
			}

			foreach (FormulaMeasuringPoint formulaMeasuringPoint in this.FormulaMeasuringPointList.Values)
			{
				formulaMeasuringPoint.OnLoad(prj);
				brokenRulesCollector.AddEntity(formulaMeasuringPoint);
			}

			foreach (LocalizedFolder localizedFolder in this.LocalizedFolderList.Values)
			{
				localizedFolder.OnLoad(prj);
				brokenRulesCollector.AddEntity(localizedFolder);
			}

			foreach (ManualMeasuringPoint manualMeasuringPoint in this.ManualMeasuringPointList.Values)
			{
				manualMeasuringPoint.OnLoad(prj);
				brokenRulesCollector.AddEntity(manualMeasuringPoint);
			}

			foreach (MeasuringPointBaseLink measuringPointBaseLink in this.MeasuringPointLinkList.Values)
			{
				measuringPointBaseLink.OnLoad(prj);
				brokenRulesCollector.AddEntity(measuringPointBaseLink);
			}

			foreach (MediumLink mediumLink in this.MediumLinkList.Values)
			{
				mediumLink.OnLoad(prj);
				brokenRulesCollector.AddEntity(mediumLink);
			}

			foreach (Medium medium in this.MediumList.Values)
			{
				medium.OnLoad(prj);
				brokenRulesCollector.AddEntity(medium);
			}

			foreach (SupplierAgreement supplierAgreement in this.SupplierAgreementList.Values)
			{
				supplierAgreement.OnLoad(prj);
				brokenRulesCollector.AddEntity(supplierAgreement);
			}

			foreach (SupplyAgreementLink supplyAgreementLink in this.SupplyAgreementLinkList.Values)
			{
				supplyAgreementLink.OnLoad(prj);
				brokenRulesCollector.AddEntity(supplyAgreementLink);
			}

			foreach (Tariff tariff in this.TariffList.Values)
			{
				tariff.OnLoad(prj);
				brokenRulesCollector.AddEntity(tariff);
			}
			// Tasks, units and virtual measuring points follow the same load-then-register
			// pattern.
			foreach (Task task in this.TaskList.Values)
			{
				task.OnLoad(prj);
				brokenRulesCollector.AddEntity(task);
			}

			foreach (Unit unit in this.UnitList.Values)
			{
				unit.OnLoad(prj);
				brokenRulesCollector.AddEntity(unit);
			}
			foreach (VirtualMeasuringPoint virtualMeasuringPoint in this.VirtualMeasuringPointList.Values)
			{
				virtualMeasuringPoint.OnLoad(prj);
				brokenRulesCollector.AddEntity(virtualMeasuringPoint);
			}
			// Devices, device modules and measuring points also get their change handlers attached
			// again, mirroring AddEntity, and they are loaded after all other entity kinds.
			foreach (PLC plc in this.PLCList.Values)
			{
				plc.OnLoad(prj);
                // Attaches the same handler that RemoveEntity(PLC) unhooks, so a loaded PLC
                // behaves like one added through AddEntity.
                plc.DeviceConfigurationPropertyChanged += OnUpdateDeviceProperty;
				brokenRulesCollector.AddEntity(plc);
			}

			foreach (SwitchingDevice switchingDevice in this.SwitchingDeviceList.Values)
			{
				switchingDevice.OnLoad(prj);
				switchingDevice.DeviceConfigurationPropertyChanged += OnUpdateDeviceProperty;
				brokenRulesCollector.AddEntity(switchingDevice);
			}

			foreach (MeasuringDevice measuringDevice in this.MeasuringDeviceList.Values)
			{
				measuringDevice.OnLoad(prj);
				measuringDevice.DeviceConfigurationPropertyChanged += OnUpdateDeviceProperty;
				brokenRulesCollector.AddEntity(measuringDevice);
			}

			foreach (DeviceModule deviceModule in this.DeviceModuleList.Values)
			{
				deviceModule.OnLoad(prj);
				deviceModule.ConfigurationPropertyChanged += OnUpdateDeviceModuleProperty;
				brokenRulesCollector.AddEntity(deviceModule);
			}

			// Measuring points are the last entities loaded, each with its
			// MPConfigurationPropertyChanged handler attached again.
			foreach (MeasuringPoint mp in this.MeasuringPointList.Values)
			{
				mp.OnLoad(prj);
				mp.MPConfigurationPropertyChanged += OnUpdateMeasuringPointProperty;
                brokenRulesCollector.AddEntity(mp);
			}
			// The name controllers load only after every entity has been loaded.
			opcItemNameController.OnLoad(prj);
			mediumUnitNameController.OnLoad(prj);
            taskNameController.OnLoad(prj);
            costCenterNameController.OnLoad(prj);
			// The tree director loads last, just before the bulk-operation handler is attached
			// again.
			treeModelDirector.OnLoad(prj);

            // Register event. It was unregistered in Delete in order to avoid exception.
            treeModelDirector.HWTree.AfterBulkOperation += hwTree_AfterBulkOperation;
        }

        /// <summary>
        /// After each bulk operation on the hardware tree, the whole project's rules are checked
        /// once.
        /// </summary>
        void hwTree_AfterBulkOperation(object sender, EventArgs e)
        {
            CheckRules();
        }

		#region debug and development methodes

		/// <summary>
		/// Builds a multi-line summary for diagnostics: name, GUID, version, server version,
		/// download state, storage name and path, and counts for some dictionaries. Folders,
		/// formulas, links, media, units and tariffs are not counted.
		/// </summary>
		public string Debug_GetProjectInformation()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("Name: ");
			builder.Append(name);
			builder.Append(Environment.NewLine);

			builder.Append("Guid: ");
			builder.Append(guid);
			builder.Append(Environment.NewLine);

			builder.Append("Version: ");
			builder.Append(version);
			builder.Append(Environment.NewLine);
			
			builder.Append("Server version: ");
			builder.Append(serverVersion);
			builder.Append(Environment.NewLine);
			
			builder.Append("Downloaded: ");
			// Uses the Downloaded getter inherited from the base class, since this class overrides
			// only the setter.
			builder.Append(Downloaded);
			builder.Append(Environment.NewLine);
			
			builder.Append("Storage name: ");
			builder.Append(storageName);
			builder.Append(Environment.NewLine);

			builder.Append("Storage path: ");
			builder.Append(storagePath);
			builder.Append(Environment.NewLine);
			
			builder.Append("Number of MPs: ");
			builder.Append(measuringPointList.Count);
			builder.Append(Environment.NewLine);
			
			builder.Append("Number of VMPs: ");
			builder.Append(virtualMeasuringPointList.Count);
			builder.Append(Environment.NewLine);

			builder.Append("Number of plcs: ");
			builder.Append(plcList.Count);
			builder.Append(Environment.NewLine);

			builder.Append("Number of switches: ");
			builder.Append(switchingDeviceList.Count);
			builder.Append(Environment.NewLine);

			builder.Append("Number of measuring devices: ");
			builder.Append(measuringDeviceList.Count);
			builder.Append(Environment.NewLine);

            builder.Append("Number of device modules: ");
            builder.Append(deviceModuleList.Count);
			builder.Append(Environment.NewLine);
			
			builder.Append("Number of tasks: ");
			builder.Append(taskList.Count);
			builder.Append(Environment.NewLine);

			builder.Append("Number of supplier agreements: ");
			builder.Append(supplierAgreementList.Count);
			builder.Append(Environment.NewLine);

            builder.Append("Number of cost centers: ");
            builder.Append(costcenterList.Count);
			builder.Append(Environment.NewLine);

			return builder.ToString();
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// Starts from the base element's text and appends the name.
			StringBuilder builder = new StringBuilder();
			builder.Append(base.ToString());
			builder.Append(" Name: ");
			builder.Append(this.Name);
			// The path is shown only when both storage fields are non-empty. Storage path Projects
			// and storage name Plant give Projects\Plant on Windows; Path.Combine adds no
			// extension.
			if ((!string.IsNullOrEmpty(this.storagePath)) && (!string.IsNullOrEmpty(this.storageName)))
			{
				builder.Append(" Path: ");
				builder.Append(Path.Combine(this.storagePath, this.storageName));
			}
			return builder.ToString();
		}

        /// <summary>
        /// Checks for Change of the LicencePoints
        /// </summary>
		public void CheckLicensePoints()
        {
			// Raises the event only when there are subscribers. The event field is NonSerialized,
			// so subscribers are lost after loading until they attach again.
			if (LicensePointsChangedEvent != null)
			{
				LicensePointsChangedEvent(this, EventArgs.Empty);
			}
        }

        /// <summary>
        /// Checks that there exists no ID twice in the whole project.
        /// </summary>
        [ConditionalAttribute("DEBUG")]
        public void CheckConsistency()
        {
            // Because of ConditionalAttribute, calls are compiled away unless DEBUG is defined
            // where the call is made. Every element goes into one dictionary; the initial capacity
            // of 10000 is only a starting size and grows as needed.
            Dictionary<int, ConfigurableElement> dict = new Dictionary<int, ConfigurableElement>(10000);

            try
            {
                dict.Add(this.ID, this);
                dict.Add(costcenterRootElement.ID, costcenterRootElement);
                // Only the categories currently configured are included, alongside the project,
                // the cost-center root, the server and the task root.
                foreach (MessageCategory item in messageCategories.ConfiguredMessageCategories.Values)
                {
                    dict.Add(item.ID, item);
                }

                dict.Add(this.server.ID, this.server);
                dict.Add(taskRootElement.ID, taskRootElement);

                foreach (var item in this.costcenterList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.deviceModuleList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.entityFormulaList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.folderList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.formulaMeasuringPointList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.localizedFolderList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.manualMeasuringPointList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.measuringDeviceList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.measuringPointLinkList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.measuringPointList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.mediumLinkList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.mediumList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.plcList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.supplierAgreementList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.supplyAgreementLinkList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.switchingDeviceList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.tariffList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.taskList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.unitList.Values)
                {
                    dict.Add(item.ID, item);
                }
                foreach (var item in this.virtualMeasuringPointList.Values)
                {
                    dict.Add(item.ID, item);
                }

                // all messages are also configurable elements
                foreach (var item in this.GetAllMessages)
                {
                    // Messages are included because they are configurable elements with IDs in the
                    // same space. A message listed by two elements through GetAllMessages also
                    // makes Add throw here.
                    dict.Add(item.ID, item);
                }
            }
            catch (Exception ex)
            {
                // The first repeated ID makes Add throw. The failure is logged three times at
                // fatal level: once with the exception text, once as the exception, and once with
                // the project's description.
                logger.Fatal("IDs are not unique: "+ex);
                logger.Fatal(ex);
                logger.Fatal(this.ToString());

                // Rethrown after logging, so a debug caller sees the duplicate ID as an exception.
                throw;
            }
        }

		#endregion
	}
}
