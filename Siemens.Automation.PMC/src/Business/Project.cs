/*
 * Holds a power-configuration project. That means its storage backend, its item index, the
 * master-data item that carries project-wide properties such as name and file path, and a dirty
 * flag that fires a modified notification. Static Open methods create a project and have storage
 * fill it from a file or a memory stream. Storage errors are shown to the user, and the project is
 * still returned. Save writes through the same storage; a successful file save also records the
 * file name, clears the dirty flag and clears undo. Dispose closes storage, disposes the index and
 * then disposes registered clean-up objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    public class Project : IProject, IDisposable
    {
        /// <summary>
        /// Length used to cut FileName when the directory cannot be derived from an over-long path.
        /// </summary>
        public const int MaxPath = 260;
        private readonly IStorage m_Storage;
        private readonly ObjectHandlerProject m_ObjectHandlerProject;
        private bool m_IsDirty;
        private List<IDisposable> m_CleanUp;
        public static readonly string OpenFileFilter = @"powerconfig (*.splx;*.spl)|*.splx;*.spl";
        public static readonly string SaveFileFilter = @"powerconfig (*.splx)|*.splx;";

        public IApplication Application { get; set; }

        private string m_CommServerProgId;
        /// <summary>
        /// Falls back to a fixed ProgID when nothing, or an empty string, has been set.
        /// </summary>
        public string CommServerProgId 
        { 
            get 
            {
                if (string.IsNullOrEmpty(m_CommServerProgId))
                    return "TCI.SimaticCommunicationServer";

                return m_CommServerProgId;
            }

            set => m_CommServerProgId = value;
        }

        public string ProjectFormatVersion { get; set; }
        public Index Index { get; private set; }
        public Controls.Reports.ReportProperties ReportProperties { get; set; }

        /// <summary>
        /// Returns the single item of type TypeId.Project. If the index has none yet, it creates
        /// one with the default project name and adds it at the root, so reading this property can
        /// modify the index.
        /// </summary>
        public Devices.MasterData.MasterDataDevice MasterData
        {
            get
            {
                var result = Index.Items.FirstOrDefault(x => x.TypeId == TypeId.Project);
                if (result == null)
                {
                    var masterData = Devices.MasterData.MasterDataDevice.NewItem();
                    masterData.Project = this;
                    result = Index.AddItem(masterData, InsertPosition.None, null, PMC.Properties.Resource.NewProjectName);
                }
                return (Devices.MasterData.MasterDataDevice)result.GetBody();
            }
        }

        public bool IsDirty
        {
            get
            {
                return m_IsDirty;
            }
            set
            {
                // The modified event fires only when the value actually changes, so repeated
                // assignments of the same value are silent.
                if (m_IsDirty != value)
                {
                    m_IsDirty = value;
                    NotificationHandler.GetService<INotificationHandlerProjectProvider>().FireProjectModified();
                }
            }
        }
        /// <summary>
        /// The path is stored as the "File" property of the master-data item rather than in a
        /// field.
        /// </summary>
        public string FileName
        {
            get
            {
                return MasterData.ParameterSetProperties.Get<Properties.IProperty>("File").Value.ToString();
            }
            set
            {
                // The master-data handle is flagged as loading while the raw value is written;
                // finally resets the flag even if the write throws.
                MasterData.Handle.IsLoading = true;
                try
                {
                    MasterData.ParameterSetProperties.Get<Properties.IProperty>("File").SetValueRaw(value);
                }
                finally
                {
                    MasterData.Handle.IsLoading = false;
                }
            }
        }
        public bool CanSave
        {
            get
            {
                return !m_Storage.IsLocked;
            }
        }

        /// <summary>
        /// The version is formatted with two components.
        /// </summary>
        public static string CurrentProjectFormatVersion
        {
            get
            {
                return ProjectHandler.CurrentProjectFormatVersion.ToString(2);
            }
        }

        /// <summary>
        /// Empty file name gives an empty folder. If the path is too long, the first MaxPath
        /// characters of the file name are returned instead of the directory.
        /// </summary>
        public string Folder
        {
            get
            {
                if (FileName == "")
                {
                    return "";
                }
                try
                {
                    return Path.GetDirectoryName(FileName);
                }
                catch (PathTooLongException)
                {
                    return FileName.Substring(0, MaxPath);
                }
            }
        }

        public bool IsStep7Project { get; set; }

        ObjectHandlerProject IProject.ObjectHandler { get { return m_ObjectHandlerProject; } }
        public ObjectHandlerProject ObjectHandler { get { return m_ObjectHandlerProject; } }
        public string ProjectName
        {
            get
            {
                return MasterData.Name;
            }

            set
            {
                MasterData.Name = value;
            }
        }
        public INotificationHandlerProject NotificationHandler
        {
            get { return (INotificationHandlerProject)Business.Notification.NotificationHandler.Instance; }
        }
        public bool IsShowVersions
        {
            get
            {
                return Application != null && Application.IsShowVersions;
            }
        }

        public static Project NewProject()
        {
            return new Project();
        }

        public Project() : this(new Storage())
        {
        }

        /// <summary>
        /// The object handler is created first and receives this. Index is built last because it
        /// needs m_Storage to be assigned.
        /// </summary>
        internal Project(IStorage storage)
        {
            m_ObjectHandlerProject = new ObjectHandlerProject(this);
            ProjectFormatVersion = CurrentProjectFormatVersion;
            ReportProperties = new Controls.Reports.ReportProperties();
            m_Storage = storage;
            Index = new Index(this, m_Storage);
        }

        public void Dispose()
        {
            m_Storage.Close();
            Index.Dispose();
            // Clean-up objects are disposed in the order they were added, and the list is dropped
            // so a second Dispose does not dispose them again.
            if (m_CleanUp != null)
            {
                m_CleanUp.ForEach(x => x.Dispose());
                m_CleanUp = null;
            }
        }

        /// <summary>
        /// If anything throws before Detach, the Disposer disposes the half-opened project. A
        /// storage error only shows a warning, and the project is still returned with FileName set.
        /// </summary>
        public static Project Open(string fileName, OpenType openType)
        {
            using (var project = Disposer.Create(new Project()))
            {
                var projectValue = project.Value;
                var errorCode = projectValue.m_Storage.Open(fileName, projectValue, openType);
                if (errorCode.IsError)
                {
                    FeedbackHandler.Show(errorCode.ErrorText, errorCode.ErrorDetails, PmcFeedbackBoxButton.OKDetails, PmcFeedbackBoxIcon.Warning);
                }
                projectValue.FileName = fileName;
                if (FeatureToggle.Step7Mode.IsActive)
                {
                    projectValue.IsStep7Project = true;
                }
                project.Detach();
                return projectValue;
            }

        }

        /// <summary>
        /// The stream variant sets no file name and does not apply the Step 7 toggle.
        /// </summary>
        public static Project Open(MemoryStream stream)
        {
            Project project = new Project();
            var errorCode = project.m_Storage.Open(stream, project);
            if (errorCode.IsError)
            {
                FeedbackHandler.Show(errorCode.ErrorText, errorCode.ErrorDetails, PmcFeedbackBoxButton.OKDetails, PmcFeedbackBoxIcon.Warning);
            }

            return project;
        }

        /// <summary>
        /// The error code is returned in both cases; on failure a warning is also shown and the
        /// state is left unchanged.
        /// </summary>
        public ProjectErrorCode Save(string fileName)
        {
            var errorCode = m_Storage.Save(this, fileName);
            errorCode.ProjectName = ProjectName;

            if (errorCode.IsSuccess)
            {
                FileName = fileName;
                IsDirty = false;
                Commands.CommandProcessor.Instance.Do(new Commands.CommandClearUndo());
            }
            else
            {
                FeedbackHandler.Show(errorCode.ErrorText, errorCode.ErrorDetails, PmcFeedbackBoxButton.OKDetails, PmcFeedbackBoxIcon.Warning);
            }
            return errorCode;
        }

        /// <summary>
        /// The final false flag is what distinguishes a normal stream save from SaveToTempPackage,
        /// which passes true.
        /// </summary>
        public void Save(Stream stream, IFeedbackProgressToken progressToken)
        {
            m_Storage.Save(this, stream, progressToken, false);
        }

        public void SaveToTempPackage(Stream stream, IFeedbackProgressToken progressToken)
        {
            m_Storage.Save(this, stream, progressToken, true);
        }

        /// <summary>
        /// Null is ignored. The list is created on first use and is disposed with the project.
        /// </summary>
        public void AddCleanUp(IDisposable cleanUp)
        {
            if (cleanUp != null)
            {
                if (m_CleanUp == null)
                {
                    m_CleanUp = new List<IDisposable>();
                }
                m_CleanUp.Add(cleanUp);
            }
        }

        public enum OpenType
        {
            Normal,
            Import
        }
    }
}
