/*
 * Keeps one shared factory that creates, opens, saves and closes project files through a binary
 * serializer, and tracks the open projects in a dictionary keyed by project Guid. It also opens a
 * standard object library (one folder per UI language) and a custom object library under the local
 * application data folder the first time each is read, and builds a new one when the file is
 * missing or unusable. Closing or saving a project also saves the custom library.
 * ConfigureForProduct must run before the first Instance call, because the product chosen there
 * selects the project file extension and the content of a generated standard library.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DomRepository;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings;
using Siemens.Automation.PMC.Base.DOM.Framework;
using log4net;
using Siemens.Automation.PMC.Base.Serialisation;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
	/// <summary>
	/// The constructor is private, so the only instance comes from Instance, which also runs Init
	/// exactly once.
	/// </summary>
	public class ProjectFactory
	{
        #region fields

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Once this is non-null, ConfigureForProduct refuses to change the product.
		/// </summary>
		private static ProjectFactory _instance = null;
        /// <summary>
        /// Created on the first NextTempId call and kept for the lifetime of the factory.
        /// </summary>
        private IDGenerator generator = null;
        /// <summary>
        /// A null value means not loaded or already closed; the StandardObjectLibrary getter then
        /// reopens or regenerates it.
        /// </summary>
        private StandardLibrary standardObjectLibrary = null;
        /// <summary>
        /// Null means not loaded or closed; the CustomObjectLibrary getter reopens it from local
        /// application data or generates it.
        /// </summary>
        private CustomLibrary customObjectLibrary = null;
        /// <summary>
        /// Static table from class type name to image index, rebuilt by Init from the image list
        /// preferences section.
        /// </summary>
        private static IDictionary<string, int> imageLibrary = new Dictionary<string, int>();
        /// <summary>
        /// Keyed by project Guid; Dictionary.Add throws if a project with the same Guid is already
        /// registered.
        /// </summary>
        private IDictionary<Guid, Project> openedProjects =
            new Dictionary<Guid, Project>();
        private static Random rdm = new Random();
        private static object syncObject = new object();
        
        /// <summary>
        /// Read by ProjectExtension and by StandardLibraryGenerator, so changing it after files
        /// were written changes which extension is looked up.
        /// </summary>
        private static ProductTypeEnum _product = ProductTypeEnum.SPControl;

        private static List<CultureInfo> supportedCultureInfos;

        /// <summary>
        /// Selects the language subfolder of the standard library and the culture that generated
        /// libraries are built for.
        /// </summary>
        private CultureInfo actualCultureInfo = null;

        #endregion


        #region constructor, destructor
		private ProjectFactory() {}

        /// <summary>
        /// Only takes effect before the first Instance call; afterwards the call is logged as an
        /// error and the earlier product stays.
        /// </summary>
        public static void ConfigureForProduct(ProductTypeEnum forProduct)
        {
            logger.Info("Configuring project factory for: " + forProduct);
            if (_instance != null)
            {
                logger.Error("The instance was already set! Not re-setting the product!!!");
                return;
            }
            _product = forProduct;
        }

		/// <summary>
		/// The first call creates the factory, uses ci or, if ci is null, the thread's UI culture,
		/// and runs Init. Later calls with a non-null ci only replace the culture. For example,
		/// Instance(de) after an English start switches the culture, but an already cached standard
		/// library stays English until it is closed.
		/// </summary>
		public static ProjectFactory Instance(CultureInfo ci = null)
		{
			if (_instance == null) 
			{
				_instance = new ProjectFactory();
            if (ci == null)
            {
                    ci = Thread.CurrentThread.CurrentUICulture;
            }
                _instance.actualCultureInfo = ci;
				_instance.Init();
			}
            else if (ci != null)
            {
                _instance.actualCultureInfo = ci;
            }
            return _instance;
		}
        
		/// <summary>
		/// An exception escaping a finalizer ends the process, so every close error is caught and
		/// logged here.
		/// </summary>
		~ProjectFactory()
		{
			try
			{
                // Projects close first because CloseProject saves the custom library; closing the
                // library before this would make those saves do nothing.
                CloseOpenedProjects();
                CloseStandardObjectLibrary();
                CloseCustomObjectLibrary();
			}
			catch (Exception exc)
			{
                logger.Error("Projectfactory couldn't be destroyed properly.", exc);
			}
		}
        #endregion

		#region utility methods
        /// <summary>
        /// Builds FilePath\&lt;two-letter language&gt;\FileName.&lt;extension&gt; from the first
        /// configured element. For example, FilePath "lib", culture de-DE, FileName "std" and
        /// extension "x" give "lib\de\std.x". Returns null when the section is missing, the file is
        /// absent, opening fails, or the RS485 module is missing. In the last two cases the file is
        /// deleted, and the null makes StandardObjectLibrary generate a new library.
        /// </summary>
        private StandardLibrary OpenStandardLibrary()
        {
            StandardLibrary standardObjectLibrary=null;
            ObjectLibrarySectionHandler osh = SPCPreferences.Instance.GetSection(ObjectLibrarySectionHandler.SECTIONNAME) as ObjectLibrarySectionHandler;
            if (osh != null)
            {
                ObjectLibraryElement ole = osh.ObjectLibraryElementCollection[0];
                String path=Path.Combine(ole.FilePath, actualCultureInfo.TwoLetterISOLanguageName);
                String totalPath = Path.Combine(path,string.Format("{0}.{1}", ole.FileName, ProjectExtension));
                if (File.Exists(totalPath))
                {
                    try
                    {
                        // The cast gives null if the file holds another ProjectBase type, and the
                        // RS485 check below is then skipped.
                        standardObjectLibrary = OpenProjectBase(ole.FileName, path) as StandardLibrary;
                    }
                    catch (Exception e)
                    {
                        logger.Warn("The configured object-libary '" + totalPath + "' couldn't be opened", e);
                        // Deletes the unreadable file so that a later lookup does not open the
                        // same broken file again.
                        File.Delete(totalPath);
                        standardObjectLibrary = null;
                    }
                    if (standardObjectLibrary != null)
                    {
                        // to check if the PAC RS485 communication module is present in the object library
                        // if not we delete the file such that it is recreated in further processing
                        bool hasRS485 = false;
                        // The loop has no break, so all modules are scanned even after a match.
                        foreach (DeviceModule mod in standardObjectLibrary.DeviceModuleList.Values)
                        {
                            if (mod.DeviceDriverName == "PAC RS485")
                            {
                                hasRS485 = true;
                            }
                        }
                        if (!hasRS485)
                        {
                            logger.Warn("The configured object-libary '" + totalPath + "' doesn't contain a RS 485 module. So it is outdated.");
                            try
                            {
                                // A failed close is only logged; the delete and the null result
                                // below still happen.
                                standardObjectLibrary.Close();
                            }
                            catch (Exception exc)
                            {
                                logger.Error("Standard Object-Library " + standardObjectLibrary.ToString() + " couldn't be closed", exc);
                            }
                            File.Delete(totalPath);
                            standardObjectLibrary = null;
                        }
                    }
                }
            }
            return standardObjectLibrary;
        }
        #endregion

		#region properties
        /// <summary>
        /// Callers receive the dictionary wrapped by ReadOnlyDictionary.ReadOnly; projects are
        /// added and removed only by this class's create, open, close, save-as and delete methods.
        /// </summary>
        public ReadOnlyDictionary<Guid, Project> OpenedProjects
		{
			get
			{
                return ReadOnlyDictionary<Guid, Project>.ReadOnly(openedProjects);
			}
		}

        /// <summary>
        /// If both opening and generating fail, the field stays null, so the next access tries
        /// again.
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
                        {
                            logger.Error("Standard-library couldn't be created!");
                        }
                    }
                }
                return standardObjectLibrary;
            }
        }

        /// <summary>
        /// Expects the file CUSTOMLIBNAME.&lt;extension&gt; in the local application data folder. A
        /// file that opens gets its display name from the "CustomLibraryName" resource in the
        /// thread's UI culture. A file that fails is renamed aside, and a new library is generated.
        /// </summary>
        public CustomLibrary CustomObjectLibrary
        {
            get
            {
                if (customObjectLibrary == null)
                {
                    CloseCustomObjectLibrary();

                    String totalPathCustomLibrary = String.Format("{0}.{1}", CustomLibraryGenerator.CUSTOMLIBNAME, ProjectExtension);
                    String pathAndNameCustomLibrary = Path.Combine(GetLocalApplicationDataPath(), totalPathCustomLibrary);

                    if (File.Exists(pathAndNameCustomLibrary))
                    {
                        try
                        {
							// If the cast yields null, the Name assignment below throws, so that
							// case also ends in the catch and the file is moved aside.
							customObjectLibrary = OpenProjectBase(CustomLibraryGenerator.CUSTOMLIBNAME, GetLocalApplicationDataPath()) as CustomLibrary;
                            ResourceText rt = new ResourceText("CustomLibraryName");
                            customObjectLibrary.Name = rt.GetText(Thread.CurrentThread.CurrentUICulture);
                        }
                        catch (Exception e)
                        {
                            // the existing Cutom-Library will be deleted
                            logger.Error("Custom-library " + pathAndNameCustomLibrary + " couldn't be opened, the existing Cutom-Library will be deleted", e);
                            FileInfo customLibFileInfo = new FileInfo(pathAndNameCustomLibrary);
                            DateTime time = DateTime.Now;
                            // The backup name pads month and day to two digits but leaves hour,
                            // minute and second unpadded, so 9:05:07 becomes "_9.5.7" before the
                            // extension.
                            string extendendLibName = string.Format("{0}_{1}-{2}-{3}_{4}.{5}.{6}.{7}", CustomLibraryGenerator.CUSTOMLIBNAME, time.Year.ToString(),time.Month.ToString("00"),
                            time.Day.ToString("00"), time.Hour.ToString(), time.Minute.ToString(), time.Second.ToString(), ProjectExtension );


                            // The broken file is moved, not deleted, so its content stays on disk
                            // under the timestamped name.
                            customLibFileInfo.MoveTo(Path.Combine(GetLocalApplicationDataPath(), extendendLibName));
                            customObjectLibrary = null;
                        }
                    }
                    if (customObjectLibrary == null)
                    {
                        logger.Info("Custom-library " + pathAndNameCustomLibrary + " couldn't be found or opened, try to create custom-library");
                        customObjectLibrary = CustomLibraryGenerator.Generate();
                        if (customObjectLibrary == null)
                        {
                            logger.Error("Custom-library couldn't be created!");
                        }
                    }
                }
                return customObjectLibrary;
            }
        }


        /// <summary>
        /// Passes through to the DeviceDriverFactory singleton, which Init has already initialised.
        /// </summary>
        public DeviceDriverFactory DeviceDriverFactory
        {
            get
            {
                return DeviceDriverFactory.Instance;
            }
        }

		/// <summary>
		/// Gets the project extension.
		/// </summary>
		/// <value>The project extension.</value>
		public string ProjectExtension
		{
			// Read from preferences on every call. If the section cannot be fetched, the result is
			// an empty string, and names built as "{0}.{1}" then end in a bare dot, such as
			// "proj.".
			get
			{
                PersistenceSectionHandler persistenceSectionHandler = null;
                try
                {
                    persistenceSectionHandler =
                        SPCPreferences.Instance.GetSection(PersistenceSectionHandler.SECTIONNAME) as PersistenceSectionHandler;
                }
                catch (Exception ex)
                {
                    logger.Error("Project extension couldn't be fetched from configuration", ex);
                }

                String extension = string.Empty;
                // SPConfig and SPControl each have their own extension setting; every other
                // product uses the generic ProjectExtension.
                switch (_product)
                {
                    case ProductTypeEnum.SPConfig:
                        extension = (persistenceSectionHandler != null ? persistenceSectionHandler.ProjectExtensionSentronPowerconfig : "");
                        break;
                    case ProductTypeEnum.SPControl:
                        extension = (persistenceSectionHandler != null ? persistenceSectionHandler.ProjectExtensionSimaticPowercontrol : "");
                        break;
                    default:
                        extension = (persistenceSectionHandler != null ? persistenceSectionHandler.ProjectExtension : "");
                        break;
                }
                return extension;
			}
		}

        /// <summary>
        /// Gets the actual culture, falling back to the first supported one,
        /// and applies it to the current thread's UI culture.
        /// </summary>
        public CultureInfo ActualCultureInfo
        {
            get 
            {
                // Falls back to the first supported culture, English. Setting null through the
                // setter makes the next get apply that fallback.
                if (actualCultureInfo == null)
                {
                    actualCultureInfo = SupportedCultureInfos[0];
                }
                // Each read also switches the current thread's UI culture, which resource lookups
                // such as ResourceText depend on.
                Thread.CurrentThread.CurrentUICulture = actualCultureInfo; // change for the resources
                return actualCultureInfo; 
            }
            set 
            { 
                actualCultureInfo = value;
            }

        }

        /// <summary>
        /// The order matters, because index 0 is the fallback culture used by ActualCultureInfo.
        /// </summary>
        public static IList<CultureInfo> SupportedCultureInfos
        {
            get
            {
                if (supportedCultureInfos == null)
                {
                    // this is the point where to add new cultures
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
        /// On first use the generator is seeded with int.MinValue as the last allocated ID, so
        /// temporary IDs come from the bottom of the int range.
        /// </summary>
        public int NextTempId()
        {
            if (generator == null)
            {
                generator = new IDGenerator();
                generator.SetLastAllocatedID(int.MinValue);
            }
            return generator.GetNextId();
        }

        /// <summary>
        /// Called once from Instance. It initialises the device drivers and reloads the image
        /// table; the table is cleared first because Add would throw on keys left over from before.
        /// It also drops any cached libraries so the getters load them for the current culture.
        /// </summary>
        protected void Init()
        {
            DeviceDriverFactory.Instance.Init();
            imageLibrary.Clear();
            ImageListSectionHandler imageSect = SPCPreferences.Instance.GetSection(ImageListSectionHandler.SECTIONNAME) as ImageListSectionHandler;
            foreach (ImageElement ie in imageSect.ImageCollection)
            {
                imageLibrary.Add(ie.ClassType, ie.Index);
            }
            CloseStandardObjectLibrary();
            CloseCustomObjectLibrary();
        }
        #endregion

        #region project manipulation methods
        /// <summary>
        /// CloseProject removes each project from the dictionary in its finally block, which
        /// invalidates the enumerator. A fresh enumerator is therefore taken after every attempt,
        /// and the loop ends when the dictionary is empty.
        /// </summary>
        protected void CloseOpenedProjects()
        {
            if (openedProjects == null || openedProjects.Count == 0)
            {
                return;
            }
            IEnumerator<KeyValuePair<Guid, Project>> enumerator =  openedProjects.GetEnumerator();
            while(enumerator.MoveNext())
            {
                KeyValuePair<Guid, Project> pair = enumerator.Current;
                Project project = pair.Value;
                try
                {
                    CloseProject(project);
                }
                catch (Exception exc)
                {
                    logger.Error("Project " + project.ToString() + " couldn't be closed", exc);
                }
                finally
                {
                    // in case an exception occurs, no endless loop
                    enumerator = openedProjects.GetEnumerator(); 
                }
            }
        }

        /// <summary>
        /// Saves first and then refreshes the shareable status; any failure is logged and rethrown
        /// unchanged.
        /// </summary>
        public void SaveProjectBase(ProjectBase projectBase)
        {
            if (projectBase == null)
            {
                throw new NullReferenceException("projectBase");
            }
            try
            {
                projectBase.Save();
                projectBase.UpdateProjectShareableStatus();
            }
            catch (Exception exc)
            {
                logger.Error("ProjectBase " + projectBase.ToString() + " couldn't be saved", exc);
                throw;
            }
        }
        /// <summary>
        /// Saves through PMCDomFactory using the project's own storage path and name, without the
        /// serializer attached to the project.
        /// </summary>
        public void SaveProjectBaseEx(ProjectBase projectBase)
        {
            PMCDomFactory.SaveProject(projectBase, projectBase.StoragePath, projectBase.StorageName);
        }

        /// <summary>
        /// Opens "&lt;name&gt;.&lt;extension&gt;" from projectPath and records the name and path.
        /// It then attaches the serializer to the result so that later Save calls go through it.
        /// Errors are logged and rethrown, so a caller never receives a half-opened result.
        /// </summary>
        protected ProjectBase OpenProjectBase(String projectName, String projectPath)
        {
            ProjectBase projectBase = null;
            String extension = ProjectFactory.Instance(null).ProjectExtension;
            String fileName = string.Format("{0}.{1}", projectName, extension);
            Siemens.Automation.PMC.Base.DOM.Framework.BinarySerializer serializer =
                new Siemens.Automation.PMC.Base.DOM.Framework.BinarySerializer();
            if (serializer != null)
            {
                try
                {
                    projectBase = serializer.OpenProjectBase(fileName, projectPath);
                    projectBase.UpdateProjectNameAndPath(projectName, projectPath);
                    projectBase.Serializer = serializer;
                    projectBase.UpdateProjectShareableStatus();
                }
                catch (Exception exc)
                {
                    logger.Error(
                        "A Projectbase couldn't be opened from file " + projectPath + "\\" + fileName, exc);
                    // no usable data in projectBase, so we should remove the share flag.
                    serializer.MakeProjectShareable();
                    serializer = null;
                    projectBase = null;
                    throw;
                }
            }
            else
            {
                throw new NullReferenceException("Serializer couldn't be created.");
            }
            return projectBase;
        }

        /// <summary>
        /// Loads through PMCDomFactory and casts the content's destination data to ProjectBase,
        /// then sets the name and path and calls OnLoad on the loaded object.
        /// </summary>
        protected ProjectBase OpenProjecBaseEx(String projectName, String projectPath)
        {
            IPMCContent content = PMCDomFactory.LoadProject(projectPath,projectName);
            ProjectBase projectBase = content.DestinationData as ProjectBase;
            projectBase.UpdateProjectNameAndPath(projectName, projectPath);
            projectBase.OnLoad(projectBase); 
            return projectBase;
        }

        /// <summary>
        /// Failures are logged and rethrown, so callers such as DeleteProject still see them.
        /// </summary>
        private void DeleteProjectBase(ProjectBase projectBase)
        {
            try
            {
                projectBase.Delete();
            }
            catch (Exception exc)
            {
                logger.Error("ProjectBase " + projectBase.ToString() + " couldn't be deleted", exc);
                throw;
            }
        }

        /// <summary>
        /// The field is cleared in finally even when Close throws, so the next getter access always
        /// loads a new instance.
        /// </summary>
        private void CloseStandardObjectLibrary()
        {
            if (standardObjectLibrary != null)
            {
                try
                {
                    standardObjectLibrary.Close();
                }
                catch (Exception exc)
                {
                    logger.Error("Standard Object-Library " + standardObjectLibrary.ToString() + " couldn't be closed", exc);
                }
                finally
                {
                    standardObjectLibrary = null;
                }
            }
        }

        public void CloseCustomObjectLibrary()
        {
            if (customObjectLibrary != null)
            {
                try
                {
                    customObjectLibrary.Close();
                }
                catch (Exception exc)
                {
                    logger.Error("Custom Object-Library " + customObjectLibrary.ToString() + " couldn't be closed", exc);
                }
                finally
                {
                    customObjectLibrary = null;
                }
            }
        }

        /// <summary>
        /// The cached field is cleared even if the delete throws; the exception itself still
        /// reaches the caller.
        /// </summary>
        private void DeleteStandardObjectLibrary()
        {
            if (standardObjectLibrary != null)
            {
                try
                {
                    DeleteProjectBase(standardObjectLibrary);
                }
                finally
                {
                    standardObjectLibrary = null;
                }
            }
        }

        /// <summary>
        /// Like the standard variant: the field is cleared even on failure, so a later read of
        /// CustomObjectLibrary generates or opens a new one.
        /// </summary>
        public void DeleteCustomObjectLibrary()
        {
            if (customObjectLibrary != null)
            {
                try
                {
                    DeleteProjectBase(customObjectLibrary);
                }
                finally
                {
                    customObjectLibrary = null;
                }
            }
        }

        /// <summary>
        /// Only saves a library that is already loaded; it never triggers the loading in the
        /// getter.
        /// </summary>
        private void SaveCustomObjectLibrary()
        {
            if (customObjectLibrary != null)
            {
                SaveProjectBase(customObjectLibrary);
            }
        }

        /// <summary>
        /// The type argument goes to the serializer, while the file extension always follows the
        /// configured product. A created project gets the serializer attached and is registered by
        /// Guid; creation errors are logged and rethrown.
        /// </summary>
        public Project CreateProject(ProductTypeEnum type, String projectName, String projectDescription, String projectPath)
        {
            if (projectName == null)
            {
                throw new NullReferenceException("projectName");
            }
            if (projectPath == null)
            {
                throw new NullReferenceException("projectPath");
            }

            Project project = null;
            String extension = ProjectFactory.Instance(null).ProjectExtension;
            Siemens.Automation.PMC.Base.DOM.Framework.BinarySerializer serializer =
                new Siemens.Automation.PMC.Base.DOM.Framework.BinarySerializer();
            if (serializer != null)
            {
                try
                {
                    project = serializer.CreateProject(type, projectName, projectDescription, projectPath, extension);
                    project.Serializer = serializer;
                    openedProjects.Add(project.Guid, project);
                }
                catch (Exception exc)
                {
                    logger.Error("Project '" + projectPath  + "//" + projectName + "' couldn't be created", exc);
                    throw;
                }
            }
            else
            {
                throw new NullReferenceException("Serializer couldn't be created.");
            }
            return project;
        }

        /// <summary>
        /// Opens a project synchronously.
        /// </summary>
        /// <param name="projectName"></param>
        /// <param name="projectPath"></param>
        /// <returns></returns>
        public Project OpenProject(String projectName, String projectPath)
        {
            // No try block here, so open errors from OpenProjectBase reach the caller, and nothing
            // is registered.
            Project project = OpenProjectBase(projectName, projectPath) as Project;
			openedProjects.Add(project.Guid, project);
            return project; 
        }

        /// <summary>
        /// Removal sits in finally, so a project whose Close throws is still unregistered. Errors
        /// from saving the custom library are swallowed, while an error from Close still
        /// propagates.
        /// </summary>
        public void CloseProject(Project project)
        {
            try
            {
                project.Close();
                try
                {
                    // Every project reference the library so when the last project is closed this library should be saved also.
                    SaveCustomObjectLibrary();
                }
                catch
                {
                    // in case another instance has opened the library for write, this write fails. --> ignore
                }
				
            }
            finally
            {
                openedProjects.Remove(project.Guid);
            }
        }

        /// <summary>
        /// If saving the project throws, the custom library is not saved.
        /// </summary>
        public void SaveProjectAndCustomObjectLibrary(Project project)
        {
            SaveProjectBase(project);
            SaveCustomObjectLibrary();
        }

        /// <summary>
        /// Gives the project a new Guid, name and storage location before saving. If that save or
        /// the library save fails, all four values are restored and the exception is rethrown. Only
        /// after success is the download state reset and the project saved again. The project is
        /// then re-keyed in the dictionary from the old Guid to the new one.
        /// </summary>
        public void SaveProjectAs(Project project, String storageName, String path)
        {
            Guid formerProjectID = project.Guid;
            string formerStorageName = project.StorageName;
            string formerName = project.Name;
            string formerPath = project.StoragePath;
            try
            {
				project.Guid = Guid.NewGuid();
				project.StorageName = storageName;
                project.Name = storageName;
				project.StoragePath = path;
				SaveProjectBase(project);
                SaveCustomObjectLibrary();
            }
            catch (Exception)
            {
                project.Guid = formerProjectID;
                project.StorageName = formerStorageName;
                project.Name = formerName;
                project.StoragePath = formerPath;
                throw;
            }
            project.ResetDownload();
			SaveProjectBase(project);
            openedProjects.Remove(formerProjectID);
            openedProjects.Add(project.Guid, project);
        }

        /// <summary>
        /// The project is unregistered even when the delete throws.
        /// </summary>
        public void DeleteProject(Project project)
        {
            try
            {
                DeleteProjectBase(project);
            }
            finally
            {
                openedProjects.Remove(project.Guid);
            }
        }
        #endregion
	
		
        #region static methods
        /// <summary>
        /// Unknown types, including those missing from the image list section, get index 0.
        /// </summary>
        public static int GetImageIndexOfType(String type)
        {
            if (!imageLibrary.ContainsKey(type))
            {
                return 0;
            }
            return imageLibrary[type];
        }

        /// <summary>
        /// Appends a fixed subfolder to the user's local application data folder and tries to
        /// create it. A failed create is only logged, so the returned path may not exist.
        /// </summary>
        public static string GetLocalApplicationDataPath()
        {
            string directory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                               + @"\Simatic Powercontrol\";
            DirectoryInfo localAppDir = new DirectoryInfo(directory);
            if (!localAppDir.Exists)
            {
                try
                {
                    localAppDir.Create();
                }
                catch (Exception ex)
                {
                    logger.Warn(ex.Message.ToString());
                }
            }

            return localAppDir.FullName;
        }

        #endregion
	}
}
