using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using log4net;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Settings;
using Siemens.Automation.PMC.Base.DOMPure.Framework;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities
{
	/// <summary>
	/// The <c>ProjectFactory</c> supplies access to all functionality connected with the persistence of projects. 
	/// It provides functions for: 
	/// - Creation of projects 
	/// - opening/closing existing projects 
	/// - saving/closing existing projects 
	/// - deleting existing projects 
	/// In all cases where projects are opened or created this factory saves references of these projects.
	/// To get a valid instance of the factory it has to be set configured before calling <see cref="ConfigureForProduct"/>.
	/// After a factory is configured it's no possible to change the configuration until
	/// the referencing application is terminated.
	/// To get an instance of a already configured factory call the <see cref="Instance"/> method.
	/// </summary>
	public class ProjectFactory
	{
		#region Members

		/// <summary>
		/// An instance of a Logger writing to the global logfile
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
		/// <summary>
		///  Holds the instance of the singelton ProjectFactory.
		/// </summary>
		private static ProjectFactory _instance = null;
		/// <summary>
		/// An image library storage used to store the correct image for each object.
		/// </summary>
		private static IDictionary<string, int> imageLibrary = new Dictionary<string, int>();
		/// <summary>
		/// Random number generator used by this class.
		/// </summary>
		private static Random rdm = new Random();
		/// <summary>
		/// Object used for thread synchronization (Important for build-server)
		/// </summary>
		private static object syncObject = new object();
		/// <summary>
		/// ID generator used by this factory
		/// </summary>
		private IDGenerator generator = null;
		/// <summary>
		/// List of opened projects.
		/// </summary>
		private IDictionary<Guid, Project> openedProjects = new Dictionary<Guid, Project>();
		/// <summary>
		///  Reference to the standard object library of the current culture info of this factory.
		/// </summary>
		private StandardLibrary standardObjectLibrary;
		/// <summary>
		/// Defines what is the product that will be shown in the current instance. 
		/// </summary>
		private static ProductTypeEnum _product = ProductTypeEnum.Simatic;
		/// <summary>
		/// Holds all culture informations are supported by this project factory.
		/// </summary>
		private static List<CultureInfo> supportedCultureInfos;
		/// <summary>
		/// Culture info that holds the languses that will be shown for the instance of this project factory.
		/// </summary>
		private CultureInfo actualCultureInfo = null;
		#endregion

		#region construction and destruction

		/// <summary>
		/// Constructor hidden for singelton initialization
		/// </summary>
		private ProjectFactory()
		{
		}

		/// <summary>
		/// Configures the instance for a specific product.
		/// </summary>
		/// <param name="forProduct">The enum defines for which product it is configured.</param>
		public static void ConfigureForProduct(ProductTypeEnum forProduct)
		{
			// Only the first call before the singleton exists can set the product. Later calls are
			// logged and ignored, so the project extension and the generated library stay tied to
			// one product for the life of the process.
			logger.Info("Configuring project factory for: " + forProduct);
			if (_instance != null)
			{
				logger.Error("The instance was already set! Not re-setting the product!!!");
			}
			else
				_product = forProduct;
		}

		/// <summary>
		/// The <c>Instance</c> method is used to retrieve the singelton instance of this factory.
		/// </summary>
		/// <returns>The singelton instance</returns>
		public static ProjectFactory Instance(CultureInfo ci)
		{
			// The first call creates the singleton and runs Init. Later calls only replace the
			// culture when one is passed, so passing null keeps the current culture.
			if (_instance == null)
			{
				_instance = new ProjectFactory();

				// On the first call, a null culture falls back to the UI culture of the calling
				// thread.
				if (ci == null)
					ci = Thread.CurrentThread.CurrentUICulture;

				_instance.actualCultureInfo = ci;
				_instance.Init();
			}
			else if (ci != null)
			{
				// Changing the culture here does not close the cached standard library, so
				// StandardObjectLibrary keeps its earlier language until
				// CloseStandardObjectLibrary or Init runs.
				_instance.actualCultureInfo = ci;
			}
			return _instance;
		}
		
		/// <summary>
		/// Destroys internal data structures
		/// </summary>
		~ProjectFactory()
		{
			// Errors are only logged here, because an exception escaping a finalizer terminates
			// the process.
			try
			{
				// close all opened projects.
				CloseOpenedProjects();
				// close standard library
				CloseStandardObjectLibrary();
			}
			catch (Exception e)
			{
				logger.Error("Projectfactory couldn't be destroyed properly.", e);
			}
		}

		/// <summary>
		/// Open the standard-library in given culture and will save it as Property <see cref="StandardObjectLibrary"/>.
		/// </summary>
		private StandardLibrary OpenStandardLibrary()
		{
			// Returns null whenever the file cannot be used, so the StandardObjectLibrary getter
			// falls back to generating a library. The file is looked for under
			// LocalUserAppDataPath, then the configured FilePath, then the two-letter language
			// folder, e.g. "de" for a German culture.
			StandardLibrary result = null;
			ObjectLibrarySectionHandler myLibrarySettings = SPCPreferences.Instance.GetSection(ObjectLibrarySectionHandler.SECTIONNAME) as ObjectLibrarySectionHandler;
			if (myLibrarySettings != null)
			{
				// Only the first configured library entry is used.
				ObjectLibraryElement objLibrary = myLibrarySettings.ObjectLibraryElementCollection[0];
				string relFilePath = Path.Combine(objLibrary.FilePath, actualCultureInfo.TwoLetterISOLanguageName);
				string filePath = Path.Combine(Application.LocalUserAppDataPath, relFilePath);
				string fileName = Path.Combine(filePath, string.Format("{0}.{1}", objLibrary.FileName, ProjectExtension));
				if (File.Exists(fileName))
				{
					try
					{
						result = OpenProjectBase(objLibrary.FileName, filePath) as StandardLibrary;
					}
					catch (Exception e)
					{
						logger.Warn("The configured object-libary '" + fileName + "' couldn't be opened", e);
						// The file is deleted so that the next access generates a fresh library
						// instead of failing on the same file again.
						File.Delete(fileName);
						result = null;
					}
					if (result == null)
						return null;
					bool containsModule = false;
					foreach(DeviceModule dm in result.DeviceModuleList.Values)
					{
						// A library with no module whose driver name is "PAC RS485" counts as
						// outdated. Its file is deleted and null is returned, which makes the
						// caller regenerate it.
						if(dm.DeviceDriverName == "PAC RS485")
							containsModule = true;
					}
					if(!containsModule)
					{
						logger.Warn("The configured object-libary '" + fileName + "' doesn't contain a RS 485 module. So it is outdated.");
						try
						{
							result.Close();
						}
						catch (Exception e)
						{
							logger.Error("Standard Object-Library " + result.ToString() + " couldn't be closed", e);
						}
						File.Delete(fileName);
						result = null;
					}
				}
			}
			return result;
		}
		#endregion

		#region properties

		/// <summary>
		/// List of all opened projects
		/// </summary>
		public ReadOnlyDictionary<Guid, Project> OpenedProjects
		{
			get => ReadOnlyDictionary<Guid, Project>.ReadOnly(openedProjects);
		}

		/// <summary>
		/// Loaded lazily, first from file and then by generating one for the current culture and
		/// product. It can still return null when generation fails, and every later access retries.
		/// </summary>
		public StandardLibrary StandardObjectLibrary
		{
			get
			{
				if (standardObjectLibrary == null)
				{
					standardObjectLibrary = OpenStandardLibrary();

					if (standardObjectLibrary == null)
					{
						logger.Info("Standard-library couldn't be found or opened, try to create standard-library");
						standardObjectLibrary = StandardLibraryGenerator.Generate(actualCultureInfo, _product);

						if (standardObjectLibrary == null)
							logger.Error("Standard-library couldn't be created!");
					}
				}
				return standardObjectLibrary;
			}
		}

		public DeviceDriverFactory DeviceDriverFactory
		{
			get => DeviceDriverFactory.Instance;
		}

		/// <summary>
		/// Get the proper project extension related to the product.
		/// </summary>
		public string ProjectExtension
		{
			// The extension depends on the product fixed by ConfigureForProduct. If the
			// persistence section cannot be read, the result is an empty string, so file names
			// become e.g. "MyProject.".
			get
			{
				PersistenceSectionHandler myPersistenceSettings = null;

				try
				{
					myPersistenceSettings = SPCPreferences.Instance.GetSection(PersistenceSectionHandler.SECTIONNAME) as PersistenceSectionHandler;
				}
				catch (Exception e)
				{
					logger.Error("Project extension couldn't be fetched from configuration", e);
				}
				string retVal = string.Empty;
				switch (_product)
				{
					case ProductTypeEnum.Sentron:
						retVal = myPersistenceSettings != null ? myPersistenceSettings.ProjectExtensionSentronPowerconfig : "";
						break;
					case ProductTypeEnum.Simatic:
						retVal = myPersistenceSettings != null ? myPersistenceSettings.ProjectExtensionSimaticPowercontrol : "";
						break;
					default:
						retVal = myPersistenceSettings != null ? myPersistenceSettings.ProjectExtension : "";
						break;
				}
				return retVal;
			}
		}

		/// <summary>
		///  Holds the actual set culture info for accessing the language dependent standard-library.
		/// </summary>
		public CultureInfo ActualCultureInfo
		{
			get
			{
				// Falls back to the first supported culture, "en". Reading this property also sets
				// the calling thread's UI culture, which changes resource lookup on that thread.
				if (actualCultureInfo == null)
					actualCultureInfo = SupportedCultureInfos[0];
				Thread.CurrentThread.CurrentUICulture = actualCultureInfo;
				return actualCultureInfo;
			}
			set
			{
				actualCultureInfo = value;
			}
		}
		/// <summary>
		///  Getter for list of all languages are supported by this tool.
		///  Languages specific resources are stored in a seperate dll.
		///  The identifier the importer is using for e.g. the parameter-definitions
		///  must relate to the language-codes implemented in .Net. E.g. en, de among others.
		/// </summary>
		public static IList<CultureInfo> SupportedCultureInfos
		{
			get
			{
				// Built once on first access. The order matters because index 0 is the default
				// culture.
				if (supportedCultureInfos == null)
				{
					supportedCultureInfos = new List<CultureInfo>();
					supportedCultureInfos.Add(new CultureInfo("en"));
					supportedCultureInfos.Add(new CultureInfo("de"));
				}
				return supportedCultureInfos;
			}
		}
		#endregion

		#region methods

		/// <summary>
		/// Generate a new fast an temporary ID for use within a single session (unique for each session)
		/// </summary>
		/// <returns>The new ID.</returns>
		public int NextTempId()
		{
			// Created lazily with int.MinValue as the last allocated ID. These IDs are only
			// meaningful within the running session.
			if (generator == null)
			{
				generator = new IDGenerator();
				generator.SetLastAllocatedID(int.MinValue);
			}
			return generator.GetNextId();
		}

		/// <summary>
		/// Initialize the actual culture info and the image library with the paths stored in the config file.
		/// </summary>
		protected void Init()
		{
			// The image map is static and shared, so it is cleared before it is refilled. Add
			// throws if the configuration lists the same class type twice.
			imageLibrary.Clear();
			ImageListSectionHandler myLibrarySettings = SPCPreferences.Instance.GetSection(ImageListSectionHandler.SECTIONNAME) as ImageListSectionHandler;
			foreach (ImageElement item in myLibrarySettings.ImageCollection)
			{
				imageLibrary.Add(item.ClassType, item.Index);
			}
			// Forces the standard library to be reloaded in the culture set just before Init.
			CloseStandardObjectLibrary();
		}

		/// <summary>
		/// Close all opened projects.
		/// </summary>
		protected void CloseOpenedProjects()
		{
			if (openedProjects == null || openedProjects.Count == 0)
				return;
			// CloseProject removes the entry even when Close throws, and that removal invalidates
			// the enumerator. A fresh enumerator is taken after each project, and the loop ends
			// once the dictionary is empty.
			IEnumerator<KeyValuePair<Guid, Project>> aopEnumerator = openedProjects.GetEnumerator();
			while (aopEnumerator.MoveNext())
			{
				Project project = aopEnumerator.Current.Value;
				try
				{
					CloseProject(project);
				}
				catch(Exception e)
				{
					logger.Error("Project " + project.ToString() + " couldn't be closed", e);
				}
				finally
				{
					aopEnumerator = openedProjects.GetEnumerator();	
				}			
			}
		}
		#endregion

		#region projectbase related...

		/// <summary>
		/// Saves the specified underlying project
		/// </summary>
		/// <param name="projectBase">The project to save</param>
		public void SaveProjectBase(ProjectBase projectBase)
		{
			if (projectBase == null)
				throw new NullReferenceException("projectBase");

			// Failures are logged and rethrown, so the caller still sees the exception.
			try
			{
				projectBase.Save();
				//!!need to be called after saving
				projectBase.UpdateProjectShareableStatus();
			}
			catch (Exception e)
			{
				logger.Error("ProjectBase " + projectBase.ToString() + " couldn't be saved", e);
				throw;
			}
		}

		/// <summary>
		/// Opening a <c>ProjectBase</c> form a given name and path. It can be saved as Project or a standard lib.
		/// </summary>
		/// <param name="projectName">The name of the file.</param>
		/// <param name="projectPath">The path to the file.</param>
		/// <returns>The created projectbase.</returns>
		protected ProjectBase OpenProjectBase(string projectName, string projectPath)
		{
			ProjectBase retVal = null;

			// The file name is built as "<projectName>.<extension>", using the singleton's product
			// extension.
			string extension = Instance(null).ProjectExtension;
			string filename = string.Format("{0}.{1}", projectName, extension);

			DataContractSerializerCfg serializer = new DataContractSerializerCfg();

			if (serializer != null)
			{
				try
				{
					// If the file holds a different type, the cast yields null. The next line then
					// throws NullReferenceException, which goes through the catch path.
					retVal = serializer.OpenProjectBase(filename, projectPath) as ProjectBase;
					retVal.UpdateProjectNameAndPath(projectName, projectPath);
					retVal.Serializer = serializer;
				}
				catch (Exception e)
				{
					logger.Error("A Projectbase couldn't be opened from file " + projectPath + @"\" + filename, e);
					// On failure the serializer's shareable state is reset before rethrowing, and
					// no partially opened project is returned.
					serializer.MakeProjectShareable();
					serializer = null;
					retVal = null;
					throw;
				}
			}
			else
			{
				throw new NullReferenceException("Serializer couldn't be created.");
			}
			return retVal;
		}

		/// <summary>
		/// Deletes a specified ProjectBase that have been opened by this factory.
		/// </summary>
		private void DeleteProjectBase(ProjectBase projectBase)
		{
			try
			{
				projectBase.Delete();
			}
			catch (Exception e)
			{
				logger.Error("ProjectBase " + projectBase.ToString() + " couldn't be deleted", e);
				throw;
			}
		}
		#endregion

		#region standard object library related methods

		/// <summary>
		///  Close the standard-library and force a new one to be opened from the file with the current culture info.
		/// </summary>
		private void CloseStandardObjectLibrary()
		{
			// The reference is cleared even when Close fails, so the next access reopens the
			// library.
			if (standardObjectLibrary != null)
			{
				try
				{
					standardObjectLibrary.Close();
				}
				catch (Exception e)
				{
					logger.Error("Standard Object-Library " + standardObjectLibrary.ToString() + " couldn't be closed", e);
				}
				finally
				{
					standardObjectLibrary = null;
				}
			}
		}
		
		/// <summary>
		/// Close and deletes the standard object library.
		/// </summary>
		private void DeleteStandardObjectLibrary()
		{
			if (standardObjectLibrary != null)
			{
				try
				{
					// The reference is cleared even when deletion throws, and the exception still
					// propagates.
					DeleteProjectBase(standardObjectLibrary);
				}
				finally
				{
					standardObjectLibrary = null;
				}
			}
		}
		#endregion

		#region project related methods

		/// <summary>
		/// Creates a new empty project with the given name and path.
		/// </summary>
		/// <param name="projectName">The name of the project.</param>
		/// <param name="projectPath">The path where the project should be located.</param>
		/// <returns>A reference to the newly created project.</returns>
		public Project CreateProject(ProductTypeEnum type, string projectName, string projectDescription, string projectPath)
		{
			// Name and path are required. The description is passed through unchecked and may be
			// null.
			if (projectName == null)
				throw new NullReferenceException("projectName");

			if (projectPath == null)
				throw new NullReferenceException("projectPath");

			Project myProject = null;
			string extension = Instance(null).ProjectExtension;

			DataContractSerializerCfg serializer = new DataContractSerializerCfg();
			if (serializer != null)
			{
				try
				{
					myProject = serializer.CreateProject(type, projectName, projectDescription, projectPath, extension);
					myProject.Serializer = serializer;
					// The project is registered only after the serializer has created it. A
					// duplicate Guid makes Add throw, and that error is logged and rethrown.
					openedProjects.Add(myProject.Guid, myProject);
				}
				catch (Exception e)
				{
					logger.Error("Project: " + projectName + " path: '" + projectPath + "' Extension: " + extension + "' couldn't be created", e);
					throw;
				}
			}
			else
			{
				throw new NullReferenceException("Serializer couldn't be created.");
			}
			return myProject;
		}

		/// <summary>
		/// Opens a new project from the given path and name
		/// </summary>
		/// <param name="projectName">The name of the project.</param>
		/// <param name="projectPath">The path to the project.</param>
		/// <returns>The opened project.</returns>
		public Project OpenProject(string projectName, string projectPath)
		{
			Project project = OpenProjectBase(projectName, projectPath) as Project;
			// If a project with the same Guid is already open, Add throws and the newly opened
			// instance is not registered.
			openedProjects.Add(project.Guid, project);
			return project;
		}

		/// <summary>
		/// Closes a given project. If it could not be closed as requested an expcetion is thrown.
		/// </summary>
		/// <param name="project">The project to close.</param>
		public void CloseProject(Project project)
		{
			try
			{
				// The project is removed from the opened list even when Close throws, so a failed
				// close leaves no stale entry.
				project.Close();
			}
			finally
			{
				openedProjects.Remove(project.Guid);
			}
		}

		/// <summary>
		/// Saves a Project.
		/// </summary>
		/// <param name="project">The project to save.</param>
		public void SaveProjectAndCustomObjectLibrary(Project project)
		{
			SaveProjectBase(project);
		}

		/// <summary>
		/// Saves a Project and renames it to the passed storage name and path.
		/// </summary>
		/// <param name="project">The project to save.</param>
		/// <param name="storageName">The new name for the project.</param>
		/// <param name="path">The new storage path.</param>
		public void SaveProjectAs(Project project, string storageName, string path)
		{
			// The old identity is kept so it can be restored if the first save under the new name
			// fails.
			Guid oldGuid = project.Guid;
			string oldStorageName = project.StorageName;
			string oldName = project.Name;
			string oldPath = project.StoragePath;
			try
			{
				// A new Guid makes the saved copy a distinct project. The list entry moves from
				// the old Guid to the new one once the first save succeeds.
				project.Guid = Guid.NewGuid();
				project.StorageName = storageName;
				project.Name = storageName;
				project.StoragePath = path;
				SaveProjectBase(project);
			}
			catch (Exception)
			{
				project.Guid = oldGuid;
				project.StorageName = oldStorageName;
				project.Name = oldName;
				project.StoragePath = oldPath;
				throw;
			}
			openedProjects.Remove(oldGuid);
			openedProjects.Add(project.Guid, project);
			// Download state is reset on the renamed project and persisted with a second save.
			project.ResetDownload();
			SaveProjectBase(project);
		}

		/// <summary>
		/// Deletes a specified Project that have been opend by this factory.
		/// </summary>
		public void DeleteProject(Project project)
		{
			try
			{
				// The project is removed from the opened list even when deletion fails.
				DeleteProjectBase(project);
			}
			finally
			{
				openedProjects.Remove(project.Guid);
			}
		}
		#endregion

		#region helpful methods

		/// <summary>
		/// Get the index of an bitmap object for an class type
		/// </summary>
		/// <param name="type">The desired type</param>
		/// <returns>The index for image list</returns>
		public static int GetImageIndexOfType(string type)
		{
			// Types with no configured image map to index 0.
			if (!imageLibrary.ContainsKey(type))
				return 0;
			else
				return imageLibrary[type];
		}

		/// <summary>
		/// Get the users local application data path.
		/// </summary>
		public static String GetLocalApplicationDataPath()
		{
			string lPath = System.Windows.Forms.Application.LocalUserAppDataPath;
			DirectoryInfo myDir = new DirectoryInfo(lPath);
			// The folder is created if it is missing. A creation failure is only logged, and the
			// path is returned anyway.
			if (!myDir.Exists)
			{
				try
				{
					myDir.Create();
				}
				catch (Exception ex)
				{
					logger.Warn(ex.Message.ToString());
				}
			}
			return myDir.FullName;
		}
		#endregion
	}
}
