/*
 * Manages the application's single open project: creating, opening with format conversion, closing
 * and disposing it. Opening reads the file's release version and rejects files that are missing,
 * in an unknown format or locked. It then builds an ordered converter chain from that version and
 * runs it, after a user prompt for a normal open or on a temp copy for an import, before handing
 * the resulting file to Project.Open. The Project setter disposes the old project, clears undo
 * history and rewires notification handlers, and create, open and close all go through it. Static
 * helpers map stored format versions onto ReleaseVersion bit flags and convert in-memory project
 * packages up or down between releases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using log4net;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Conversion;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using System.Linq;
using System.Globalization;

namespace Siemens.Automation.PMC.Business {
    public class ProjectHandler : IDisposable {
        /// <summary>
        /// May be null: the Project setter, CloseProject and the end of OpenProjectWithConversion
        /// check it before touching its notification handler.
        /// </summary>
        private readonly IApplication m_Application;
        readonly RecentProjects m_RecentProjects = new RecentProjects();
        private Project m_Project;
        /// <summary>
        /// HRESULT values compared with Marshal.GetHRForException in the lock probe of
        /// OpenProjectWithConversion; they exceed int.MaxValue, hence uint here and an unchecked
        /// cast at the comparison.
        /// </summary>
        private const uint FILE_USED_BY_OTHER_PROCESS = 2147942432u;
        private const uint FILE_IS_LOCKED_READONLY = 2147942405u;

        public ProjectHandler(IApplication application) {
            m_Application = application;
		}
				
        public bool IsProjectOpen {
            get { return m_Project != null; }
        }

        public Project Project {
            get { return m_Project; }
            // Every project switch goes through this setter, so the old project is released and
            // services are pointed at the new one in a single place.
            private set {
                if(m_Project != null) {
                    m_Project.Dispose();
                    // Undo history is cleared once the old project is disposed, so no undo entry
                    // outlives the project it belongs to.
                    Commands.CommandProcessor.Instance.Do(new Commands.CommandClearUndo());
                }
                m_Project = value;
                if(m_Project != null) {
                    m_Project.Application = m_Application;
                    // Undo/redo events are routed to the new project's notification handler; on
                    // null the handler keeps its previous target.
                    Commands.CommandProcessor.Instance.GetService<Commands.IUndoHandlerEvents>().SetNotificationHandler(m_Project.NotificationHandler);
                }
                // Runs for null as well, so the application's handler is told when no project is
                // open any more.
                if(m_Application != null && m_Application.NotificationHandler != null) {
                    ((INotificationHandlerApplication)m_Application.NotificationHandler).SetProject(value);
                }
            }
        }
        
        public RecentProjects RecentProjects {
            get { return m_RecentProjects; }
        }

        private INotificationHandlerApplicationProvider NotificationHandlerApplicationProvider {
            get { return (INotificationHandlerApplicationProvider)m_Application.NotificationHandler; }
        }

        /// <summary>
        /// Disposes the project directly, not through the setter, so no undo clearing or SetProject
        /// notification happens here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(disposing && m_Project != null)
            {
                m_Project.Dispose();
            }
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The new project replaces any open one through the setter, which disposes the old project
        /// first; the method always returns ProjectErrorCode.Empty.
        /// </summary>
        public ProjectErrorCode CreateProject(INewProject newProject)
        {
            Project project = Project.NewProject();
            newProject.WriteToProject(project);

            // Reset after WriteToProject so that the values just written do not mark a fresh
            // project as modified.
            project.IsDirty = false;
            Project = project;
            NotificationHandlerApplicationProvider.FireAfterProjectOpen(Project);

            return ProjectErrorCode.Empty;
        }

        public bool OpenProject(string fileName, Project.OpenType openType = Project.OpenType.Normal) {
            // No initial converters are passed, so only the version-based converters from
            // GetConverters apply.
            return OpenProjectWithConversion(fileName, openType);
        }

        public bool OpenTciProject(ProjectInfoTci projectInfoTci) {
            ProjectConverter[] projectConverters = new ProjectConverter[] {};

            // The TCI converter is only added when conversion is flagged; GetConverters puts
            // initial converters ahead of all version converters, so it runs first.
            if (projectInfoTci.IsConversionNecessary) {
                projectConverters = new ProjectConverter[] { new ProjectConverterTci(projectInfoTci.ProjectFileName, projectInfoTci.ProjectRoot, projectInfoTci.PlcId) } ;
            }
            return OpenProjectWithConversion(projectInfoTci.GetProjectFileName(), Project.OpenType.Normal, projectConverters);
        }

        public void CloseProject() {
            if(!IsProjectOpen) {
                return;
            }
            // The name is read while the project is still set and passed to the before-close
            // event, which fires before the setter disposes the project.
            var fileName = Project.FileName;

            Runtime.Runtime.Instance.StartRuntime(false);

            if(m_Application != null && m_Application.NotificationHandler != null) {
                m_Application.NotificationHandler.GetService<INotificationHandlerApplicationProvider>().FireBeforeProjectClose(fileName);
            }
            // Clearing through the setter disposes the project, clears undo history and tells the
            // application handler that no project is open.
            Project = null;
        }

        public LibraryTree GetLibraryTree() {
            // A new tree is built on each call. The third argument of each device entry is either
            // true or a feature toggle's IsActive, so the toggled communication devices depend on
            // the toggle states at call time.
            return new LibraryTreeBuilder()
                .Add(TypeId.Folder, null, true)
                .Add(Resource.PacDevices,
                    new LibraryTreeBuilder()
                        .Add(TypeId.PAC1020, "", true)
                        .Add(TypeId.PAC1200, "/catalog_pac1200.html", true)
                        .Add(TypeId.PAC1500, "/catalog_pac1500.html", true)
                        .Add(TypeId.PAC1600, "/catalog_pac1600.html", true)
                        .Add(TypeId.PAC2200, "/catalog_pac2200.html", true)
                        .Add(TypeId.PAC3100, "/catalog_pac3100.html", true)
                        .Add(TypeId.PAC3120, "/catalog_pac3120.html", true)
                        .Add(TypeId.PAC3200, "/catalog_pac3200.html", true)
                        .Add(TypeId.PAC3200T, "/catalog_pac3200t.html", true)
                        .Add(TypeId.PAC3220, "/catalog_pac3220.html", true)
                        .Add(TypeId.PAC4200, "/catalog_pac4200.html", true)
                        .Add(TypeId.PAC5100, "/catalog_pac5100.html", true)
                        .Add(TypeId.PAC5200, "/catalog_pac5200.html", true)
                        .Add(TypeId.SEM3, "", true))
                .Add(Resource.AirCircuitBreakers,
                    new LibraryTreeBuilder()
                        .Add(TypeId.Sentron3WL, "/catalog_3wl.html", true)
                        .Add(TypeId.Sentron3WL10, "/catalog_3wl10.html", true)
                        .Add(TypeId.Sentron3WT, "/catalog_3wl.html", true)
                        .Add(TypeId.Sentron3WA, "/catalog_3wl.html", true))
                .Add(Resource.MoldedCaseCircuitBreakers,
                    new LibraryTreeBuilder()
                        .Add(TypeId.Sentron3VA, "/catalog_3va.html", true)
                        .Add(TypeId.Sentron3VA27, "", true)
                        .Add(TypeId.Sentron3VL, "/catalog_3vl.html", true))
                .Add(Resource.CommDevices,
                    new LibraryTreeBuilder()
                        .Add(TypeId.COM100, "/catalog_comx00.html", true)
                        .Add(TypeId.COM800, "/catalog_comx00.html", true)
                        .Add(TypeId.CDC, "", FeatureToggle.EnableCDC.IsActive)
                        .Add(TypeId.AUXCOM, "", FeatureToggle.EnableAUXCOM.IsActive)
                        .Add(TypeId.MCBAFDDEM, "", FeatureToggle.EnableMCBAFDDEM.IsActive)
                        .Add(TypeId.MCBEM, "", FeatureToggle.EnableMCBEM.IsActive)
                        .Add(TypeId.SMARTFUSE, "", FeatureToggle.EnableSMARTFUSE.IsActive)
                        .Add(TypeId.UDC, "/catalog_udc.html", true)
                )
                .Add(Resource.TestDevices,
                    new LibraryTreeBuilder()
                        .Add(TypeId.TD400, "", true)
                        .Add(TypeId.TD500, "/catalog_td500.html", true))
                .Add(Resource.DisplayDevices,
                    new LibraryTreeBuilder()
                        .Add(TypeId.DSP800, "/catalog_dsp800.html", true))

                .Add(Resource.ControllerDevices,
                    new LibraryTreeBuilder()
                        .Add(TypeId.ATC5300, "/catalog_atc5300.html", true)
                        .Add(TypeId.ATC6300, "/catalog_atc6300.html", true)
                        .Add(TypeId.ATC6500, "", true))
                .Add(Resource.OtherDevices,
                    new LibraryTreeBuilder()
                        .Add(TypeId.UMG, "/catalog_umg.html", true)
                        .Add(TypeId.ThirdPartyDevice, "/catalog_otherdevice.html", true))
                .Tree;
        }

        /// <summary>
        /// Format version written by this release, derived from the newest ReleaseVersion flag.
        /// </summary>
        public static readonly Version CurrentProjectFormatVersion = ReleaseVersion.V317.GetProjectFormatVersion();

        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Each release has its own bit, so a file whose release cannot be pinned down can be
        /// represented as a union of releases. New (zero) means the format is not known here, and
        /// OpenProjectWithConversion rejects it.
        /// </summary>
        [Flags]
        internal enum ReleaseVersion {
            New = 0,
            V10 = 1 << 0,
            V11 = 1 << 1,
            V20 = 1 << 2,
            V21 = 1 << 3,
            V211 = 1 << 4,
            V22 = 1 << 5,
            V23 = 1 << 6,
            V231 = 1 << 7,
            V2311 = 1 << 8,
            V2312 = 1 << 9,
            V30 = 1 << 10,
            V31 = 1 << 11,
            V32 = 1 << 12,
            V33 = 1 << 13,
            V34 = 1 << 14,
            V35 = 1 << 15,
            V36 = 1 << 16,
            V37 = 1 << 17,
            V38 = 1 << 18,
            V39 = 1 << 19,
            V310 = 1 << 20,
            V311 = 1 << 21,
            V312 = 1 << 22,
            V313 = 1 << 23,
            V314 = 1 << 24,
            V315 = 1 << 25,
            V316 = 1 << 26,
            V317 = 1 << 27,
        }

        /// <summary>
        /// Maps only the major number of a stored format version. For example 12.x gives V38 and
        /// 20.x gives V317, while major 0 or anything above 20 falls to New.
        /// </summary>
        internal static ReleaseVersion GetReleaseVersion(Version projectFormatVersion) {
            switch(projectFormatVersion.Major) {
                case 1:
                    return ReleaseVersion.V22;
                case 2:
                    return ReleaseVersion.V23;
                case 3:
                    // A major of 3 cannot tell three releases apart, so all three bits are
                    // returned together.
                    return ReleaseVersion.V231 | ReleaseVersion.V2311 | ReleaseVersion.V2312;
                case 4:
                    return ReleaseVersion.V30;
                case 5:
                    return ReleaseVersion.V31;
                case 6:
                    return ReleaseVersion.V32;
                case 7:
                    return ReleaseVersion.V33;
                case 8:
                    return ReleaseVersion.V34;
                case 9:
                    return ReleaseVersion.V35;
                case 10:
                    return ReleaseVersion.V36;
                case 11:
                    return ReleaseVersion.V37;
                case 12:
                    return ReleaseVersion.V38;
                case 13:
                    return ReleaseVersion.V39;
                case 14:
                    return ReleaseVersion.V310;
                case 15:
                    return ReleaseVersion.V311;
                case 16:
                    return ReleaseVersion.V312;
                // Major 17 maps to V314; no major returns V313.
                case 17:
                    return ReleaseVersion.V314;
                case 18:
                    return ReleaseVersion.V315;
                case 19:
                    return ReleaseVersion.V316;
                case 20:
                    return ReleaseVersion.V317;
                default:
                    return ReleaseVersion.New;
            }
        }

        private ReleaseVersion GetReleaseVersion(string fileName) {
            Version formatVersion;
            // .splx files carry their format version inside the package and are read through
            // StorageHelper; any other extension is loaded as a ProjectFile.
            if(fileName.ToLower(CultureInfo.CurrentUICulture).EndsWith(".splx")) {
                formatVersion = StorageHelper.GetFormatVersion(fileName);
            } else {
                ProjectFile projectFile;
                try {
                    projectFile = new ProjectFile().Load(fileName);
                } catch(Exception ex) {
                    s_Logger.WarnFormat("Exception loading project {0}, asuming {1} : {2}", fileName, ReleaseVersion.V10, ex);
                    return ReleaseVersion.V10 | ReleaseVersion.V11;
                }

                if(projectFile.IsV20Format) {
                    return ReleaseVersion.V20;
                }

                formatVersion = projectFile.GetFormatVersion();
                if(formatVersion == null) {
                    // A ProjectFile without a format version and not in V20 format is taken as V21
                    // or V211.
                    return ReleaseVersion.V21 | ReleaseVersion.V211;
                }
            }
            return GetReleaseVersion(formatVersion);
        }

        private bool OpenProjectWithConversion(string fileName, Project.OpenType openType, params ProjectConverter[] initialConverters) {
            // Callers must close the open project first; this is checked before any file access.
            if(Project != null) {
                throw new InvalidOperationException("Project must be closed first");
            }

            if(!File.Exists(fileName)) {
                var errorProjectFileNotExist = new ProjectErrorCode(ProjectErrorCode.ErrorCode.FileNotExist, fileName, "");
                FeedbackHandler.Show(errorProjectFileNotExist.ErrorText, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
                return false;
            }


            var releaseVersion = GetReleaseVersion(fileName);
            // Zero is ReleaseVersion.New, i.e. a format major this code does not map, such as one
            // written by a later release.
            if(releaseVersion == 0) {
                var errorNewFileFormat = new ProjectErrorCode(ProjectErrorCode.ErrorCode.NewFileFormat, fileName, "");
                FeedbackHandler.Show(errorNewFileFormat.ErrorText, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
                return false;
            }

            try {
                // Opens the file for read/write and closes it at once, only to learn whether
                // another process holds it or it is read-only.
                using(new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite)) {
                }
            } catch(Exception ex) {
                var hresult = System.Runtime.InteropServices.Marshal.GetHRForException(ex);
                // Only the two HRESULTs above are handled; any other exception from the probe is
                // swallowed and opening continues.
                if(hresult == unchecked((int)FILE_USED_BY_OTHER_PROCESS) || hresult == unchecked((int)FILE_IS_LOCKED_READONLY)) {
                    // A locked file is rejected only when its format differs from the current one,
                    // i.e. when it would have to be converted; a locked file already at the
                    // current format goes on to open.
                    if(Project.CurrentProjectFormatVersion != releaseVersion.GetProjectFormatVersion().ToString(2)) {
                        var error = new ProjectErrorCode(ProjectErrorCode.ErrorCode.FilenameIsLocked_CAT_MESSAGE, fileName, "");
                        FeedbackHandler.Show(error.ErrorText, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
                        return false;
                    }
                }
            }

            var projectConverterResult = ConvertProject(fileName, openType, initialConverters, releaseVersion);
            // A failed or cancelled conversion is disposed here so that any temp copy it owns is
            // not kept.
            if(!projectConverterResult.IsSuccess) {
                projectConverterResult.Dispose();
                return false;
            }

            var project = Project.Open(projectConverterResult.FileName, openType);
            if(project != null) {
                // the items' communication is read with the open, after the index released the package (the trace of a
                // firmware its set doesn't list waits for the window thread), so the warning after the open names them
                project.Index.Items.Select(x => x.Communication).ToList();
                // The project takes over the conversion's clean-up, so an import's temp folder
                // lives as long as the project.
                project.AddCleanUp(projectConverterResult.CleanUp);
                // The recent list stores the converted file name, except for an import, where the
                // original file name is stored because the temp folder is deleted on close.
                m_RecentProjects.Add(project.ProjectName, openType == Project.OpenType.Import ? fileName : projectConverterResult.FileName);
                // Set before the after-open event is fired, so handlers see the new project
                // through the Project property.
                Project = project;
                if(m_Application != null && m_Application.NotificationHandler != null) {
                    ((INotificationHandlerApplicationProvider)m_Application.NotificationHandler).FireAfterProjectOpen(Project);
                }
            } else {
                // Project.Open returned no project, so the conversion result is released here; the
                // method still returns true because the conversion itself succeeded.
                Project = null;
                projectConverterResult.Dispose();
            }
            return true;
        }

        private static ProjectConverterResult ConvertProject(string fileName, Project.OpenType openType, IEnumerable<ProjectConverter> initialConverters, ReleaseVersion releaseVersion) {
            // Conversion is decided only by this list; with no converters the file is opened in
            // place for any open type.
            IEnumerable<ProjectConverter> converters = GetConverters(initialConverters, releaseVersion);
            var sourceFileName = fileName;
            Disposable fileNameCleanUp = null;
            if(converters.Any()) {
                switch(openType) {
                    case Project.OpenType.Normal: {
                            using(var projectSession = new ProjectSession()) {
                                // A session is created on the original file and disposed right
                                // away; if it reports the file as locked, nothing is converted.
                                if(projectSession.Create(fileName, true).Code == ProjectErrorCode.ErrorCode.FilenameIsLocked_CAT_MESSAGE) {
                                    return new ProjectConverterResult(false, fileName, null);
                                }
                            }

                            // The user must confirm converting an older project; Cancel returns a
                            // failed result with no clean-up.
                            if(FeedbackHandler.Show(String.Format(Resource.WarningMsgOldVersionWarning_CAT_MESSAGE, fileName), "", PmcFeedbackBoxButton.OKCancel, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK) == DialogResult.Cancel) {
                                return new ProjectConverterResult(false, fileName, null);
                            }
                            break;
                        }
                    case Project.OpenType.Import: {
                            // For an import the converters work on a copy in a new temp folder, so
                            // the imported file itself stays unchanged.
                            var tmpFolderName = PathExtensions.GetTempFolderName();
                            Directory.CreateDirectory(tmpFolderName);
                            sourceFileName = Path.Combine(tmpFolderName, Path.GetFileName(fileName) ?? "");
                            File.Copy(fileName, sourceFileName);
                            // Deletes the whole temp folder recursively; it is handed on in the
                            // result so that its owner decides when this runs.
                            fileNameCleanUp = new Disposable(() => Directory.Delete(tmpFolderName, true));
                            break;
                        }
                    default:
                        // Only reached when converters exist; an open type other than Normal or
                        // Import cannot be converted.
                        throw new NotSupportedException("OpenType not supported: " + openType);
                }
            }

            foreach(var converter in converters) {
                // Each converter receives the previous converter's output file, so the chain is
                // applied in list order.
                var conversionResult = converter.Do(sourceFileName);
                if(!conversionResult.IsSuccess) {
                    // The failed result gets the temp-folder clean-up, so disposing it in
                    // OpenProjectWithConversion also removes an import's copy.
                    conversionResult.CleanUp = fileNameCleanUp;
                    return conversionResult;
                }
                sourceFileName = conversionResult.FileName;
            }

            return new ProjectConverterResult(true, sourceFileName, fileNameCleanUp);
        }

        /// <summary>
        /// Converts an in-memory package to the target release, upward or downward. The stream is
        /// changed in place, and the method returns true on every path that does not throw.
        /// </summary>
        internal static bool ConvertProjectPackage(MemoryStream ms, ReleaseVersion targetReleaseVersion) {
            var releaseVersion = GetReleaseVersion(StorageHelper.GetFormatVersion(ms));

            if(targetReleaseVersion == releaseVersion) {
                return true;
            }

            // True when going down to an older release, in which case ConvertBack is used instead
            // of Convert.
            var convertBack = targetReleaseVersion.IsBefore(releaseVersion);

            foreach(var converter in GetPackageConverters(targetReleaseVersion, releaseVersion)) {
	            // The package is opened and closed around each converter so that each step's
	            // changes reach the stream before the next converter reads it.
	            using(var package = System.IO.Packaging.Package.Open(ms, FileMode.Open, FileAccess.ReadWrite)) {
		            if(convertBack) {
			            converter.ConvertBack(package);	
		            } else {
			            converter.Convert(package);	
		            }	            
                }
            }

            return true;
        }

        /// <summary>
        /// Collects the package converters whose release lies above the lower bound and at or below
        /// the upper bound. For example, between V39 and V312 this yields V310, V311 and V312; V314
        /// is left out because it is above V312.
        /// </summary>
        private static IEnumerable<IProjectPackageConverter> GetPackageConverters(ReleaseVersion targetReleaseVersion, ReleaseVersion currentReleaseVersion) {
            var projectPackageConverters = new List<IProjectPackageConverter>();

            // True when the target is older than the current release; the bounds are then swapped
            // and the list is reversed.
            var desired = targetReleaseVersion.IsBefore(currentReleaseVersion);
            var lowerReleaseVersion = desired ? targetReleaseVersion : currentReleaseVersion;
            var upperReleaseVersion = desired ? currentReleaseVersion : targetReleaseVersion;

            if(IsConverterForReleaseVersionNeeded(ReleaseVersion.V310, lowerReleaseVersion, upperReleaseVersion)) {
                projectPackageConverters.Add(new ProjectConverterToV310());
            }

            if(IsConverterForReleaseVersionNeeded(ReleaseVersion.V311, lowerReleaseVersion, upperReleaseVersion)) {
                projectPackageConverters.Add(new ProjectConverterToV311());
            }
            if(IsConverterForReleaseVersionNeeded(ReleaseVersion.V312, lowerReleaseVersion, upperReleaseVersion)) {
                projectPackageConverters.Add(new ProjectConverterToV312());
            }
            if(IsConverterForReleaseVersionNeeded(ReleaseVersion.V314, lowerReleaseVersion, upperReleaseVersion)) {
                projectPackageConverters.Add(new ProjectConverterToV314());
            }

            if(desired) {
                // Going down, converters run newest first; for the V312 to V39 case that is V312,
                // V311, then V310, each with ConvertBack.
                projectPackageConverters.Reverse();
            }
            return projectPackageConverters;
        }

        /// <summary>
        /// Compares the flags as integers. Each release is a higher single bit, so this checks
        /// lower &lt; release &lt;= upper.
        /// </summary>
        private static bool IsConverterForReleaseVersionNeeded(ReleaseVersion releaseVersion, ReleaseVersion lowerReleaseVersion, ReleaseVersion upperReleaseVersion) {
            return 
                releaseVersion > lowerReleaseVersion
                && 
                !(releaseVersion > upperReleaseVersion);
        }

        /// <summary>
        /// Builds the file converter chain: initial converters first, then one converter for each
        /// release the file's version IsBefore, added in ascending release order so each step
        /// starts from the output of the one before.
        /// </summary>
        private static IEnumerable<ProjectConverter> GetConverters(IEnumerable<ProjectConverter> initialConverters, ReleaseVersion releaseVersion) {
            var converters = new List<ProjectConverter>();
            // Null is accepted and treated as no initial converters.
            if(initialConverters != null)
                converters.AddRange(initialConverters);

            // V10 and V11 files are recognised by their bits; a file loaded as V10|V11 matches
            // both checks but gets this converter only once.
            if(releaseVersion.IsSet(ReleaseVersion.V10) || releaseVersion.IsSet(ReleaseVersion.V11)) {
                converters.Add(new ProjectConverterV10ToV20());
            }
            if(releaseVersion.IsBefore(ReleaseVersion.V21)) {
                converters.Add(new ProjectConverterToV21());
            }
            if(releaseVersion.IsBefore(ReleaseVersion.V30)) {
                converters.Add(new ProjectConverterToV30());
            }
            if(releaseVersion.IsBefore(ReleaseVersion.V31)) {
                converters.Add(new ProjectConverterToV31());
            }
            if(releaseVersion.IsBefore(ReleaseVersion.V32)) {
                converters.Add(new ProjectConverterToV32());
            }
            if(releaseVersion.IsBefore(ReleaseVersion.V33)) {
                converters.Add(new ProjectConverterToV33());
            }
            if(releaseVersion.IsBefore(ReleaseVersion.V34)) {
                converters.Add(new ProjectConverterToV34());
            }
            if(releaseVersion.IsBefore(ReleaseVersion.V35)) {
                converters.Add(new ProjectConverterToV35());
            }
            if(releaseVersion.IsBefore(ReleaseVersion.V36)) {
                converters.Add(new ProjectConverterToV36());
            }
            if(releaseVersion.IsBefore(ReleaseVersion.V37)) {
                converters.Add(new ProjectConverterToV37());
            }
            if(releaseVersion.IsBefore(ReleaseVersion.V38)) {
                converters.Add(new ProjectConverterToV38());
            }
            if(releaseVersion.IsBefore(ReleaseVersion.V39)) {
                converters.Add(new ProjectConverterToV39());
            }
            if(releaseVersion.IsBefore(ReleaseVersion.V310)) {
                converters.Add(new ProjectConverterToV310());
            }

            if(releaseVersion.IsBefore(ReleaseVersion.V311)) {
                converters.Add(new ProjectConverterToV311());
            }

            if(releaseVersion.IsBefore(ReleaseVersion.V312)) {
                converters.Add(new ProjectConverterToV312());
            }

            // No converter for V313 is added here; after V312 the chain continues with V314.
            if(releaseVersion.IsBefore(ReleaseVersion.V314)) {
                converters.Add(new ProjectConverterToV314());
            }

            if(releaseVersion.IsBefore(ReleaseVersion.V315)) {
                converters.Add(new ProjectConverterToV315());
            }

            if(releaseVersion.IsBefore(ReleaseVersion.V316)) {
                converters.Add(new ProjectConverterToV316());
            }

            if(releaseVersion.IsBefore(ReleaseVersion.V317)) {
                converters.Add(new ProjectConverterToV317());
            }
            
            return converters;
        }

		/// <summary>
		/// Reports the firmware collected in Storage.unsupportedFwlst and then clears that shared
		/// static list, so each entry is shown only once; an empty list shows nothing.
		/// </summary>
		public void CheckForUnsupportedFirmware()
		{
            System.Collections.Generic.List<string> msgUnsupportedFwVersion = new System.Collections.Generic.List<string>();
            if (Storage.unsupportedFwlst.Count > 0)
            {
                foreach (var kvp in Storage.unsupportedFwlst)
                {
                    // Each entry becomes the trimmed key, a tab, the resource text, a line break
                    // and then "V" plus the value.
                    var eachmessage = kvp.Key.Trim() + "\t" + Resource.ErrorMsgUnsupportedFwVersionConcat + "\n" + "V" + kvp.Value;
                    msgUnsupportedFwVersion.Add(eachmessage);
                }
                var msg = string.Join(Environment.NewLine, msgUnsupportedFwVersion);
                // The header text goes in the first argument; the details text plus the joined
                // lines goes in the second, shown through the Details button.
                FeedbackHandler.Show(Resource.ErrorMsgUnsupportedFwVersionDetailsHeader, string.Format(Resource.ErrorMsgUnsupportedFwVersionDetails + Environment.NewLine + msg), PmcFeedbackBoxButton.OKDetails, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                Storage.unsupportedFwlst.Clear();
            }
		}
    }
}
