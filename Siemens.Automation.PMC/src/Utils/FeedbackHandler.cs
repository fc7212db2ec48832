/*
 * Provides static entry points for user feedback (message boxes, open and save file dialogs, the
 * export dialog, progress tokens and trace output) that forward to a handler resolved on every
 * call. A handler registered in DependencyLookup under "FeedbackHandler" is preferred; otherwise a
 * FeedbackHandler is created once and cached. In the default handler, message boxes, save dialogs,
 * the export dialog and traces run through CommandProcessor.Instance.MainContext.Send. The folder
 * of a file chosen with OK becomes the start folder for the next dialog. Trace sinks and the
 * communication-settings callback are supplied through Init and must be set before traces or the
 * wizard path are used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.MassParameterization.ExportImport;
using Siemens.Automation.PMC.Business.SimarisImport;
using Siemens.Automation.PMC.Business.ATCImport;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Properties;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// The explicit interface members hold the real behaviour, so the public statics reach them
    /// only through the resolved Instance.
    /// </summary>
    public class FeedbackHandler : IFeedbackHandler, IFeedbackHandlerInit
    {
        /// <summary>
        /// Caches the last resolved handler, either a registered one or the lazily created default.
        /// </summary>
        protected static IFeedbackHandler s_Instance;

        /// <summary>
        /// Casts the resolved handler, so a registered handler that does not implement
        /// IFeedbackHandlerInit makes this getter throw InvalidCastException.
        /// </summary>
        public static IFeedbackHandlerInit Init
        {
            get
            {
                return (IFeedbackHandlerInit) Instance;
            }
        }

        private string m_LastPath;

        /// <summary>
        /// Set through SetGotoCommunicationSettings and invoked on a background task; it must be
        /// assigned before a wizard request arrives.
        /// </summary>
        private Action<IProjectItemHandle> m_GotoCommunicationSettings;

        /// <summary>
        /// Receives every trace message in the order the sinks were added.
        /// </summary>
        private readonly List<ITrace> m_Traces = new List<ITrace>();

        private static IFeedbackHandler Instance
        {
            get
            {
                // The lookup runs on every access, so a handler registered later replaces the
                // cached one from then on.
                var instance = (IFeedbackHandler) DependencyLookup.Get("FeedbackHandler");
                if (instance != null)
                {
                    s_Instance = instance;
                }
                // Only reached when nothing is registered and nothing is cached, so the default
                // handler is created at most once per cache lifetime.
                if (s_Instance == null && s_Instance == null)
                {
                    s_Instance = new FeedbackHandler();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// Lazily falls back to the folder of KernelSettings.Default.LastProject, or to the user's
        /// Personal folder when no last project is stored; ShowFileDialog overwrites it after each
        /// OK.
        /// </summary>
        private string LastPath
        {
            get
            {
                if (m_LastPath.IsNullOrEmpty())
                {
                    LastPath = KernelSettings.Default.LastProject.IsNullOrEmpty()
                        ? Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                        : Path.GetDirectoryName(KernelSettings.Default.LastProject);
                }
                return m_LastPath;
            }
            set { m_LastPath = value; }
        }

        public static void GotoCommunicationSettings(IProjectItemHandle handle)
        {
            Instance.GotoCommunicationSettings(handle);
        }

        public static IFeedbackProgressToken CreateProgress(string title, bool isStoppable = true)
        {
            return Instance.CreateProgress(title, isStoppable);
        }

        /// <summary>
        /// With the defaults this shows a warning box with an OK button; a dialogId stored in
        /// DialogsToIgnore returns its stored result without showing anything.
        /// </summary>
        public static DialogResult Show(string message,
                                        string details = "",
                                        PmcFeedbackBoxButton buttons = PmcFeedbackBoxButton.OK,
                                        PmcFeedbackBoxIcon icon = PmcFeedbackBoxIcon.Warning,
                                        PmcFeedbackBoxAcceptButton acceptButton = PmcFeedbackBoxAcceptButton.OK,
                                        DialogId dialogId = default(DialogId),
                                        IProjectItemHandle handle = null)
        {
            return Instance.Show(message, details, buttons, icon, acceptButton, dialogId, handle);
        }

        public static DialogResult ShowOpenFileDialog(FileDialogOptions openFileDialogOptions, out string fileName)
        {
            return Instance.ShowOpenFileDialog(openFileDialogOptions, out fileName);
        }

        public static DialogResult ShowOpenProjectFileDialog(string title, out string fileName)
        {
            var fileDialogOptions = new FileDialogOptions();
            fileDialogOptions.DefaultExt = "splx";
            // The filters are joined with "|" so the dialog offers project, Simaris export, ATC
            // device and mass-parameterization files in that order.
            fileDialogOptions.Filter = Business.Project.OpenFileFilter + "|"
                                     + SimarisExportFile.FileFilter + "|"
                                     + ATCDevice.FileFilter + "|"
                                     + MassParameterizationFileParserStrategy_V10.FileFilter
                                     ;
            fileDialogOptions.Title = title;
            return ShowOpenFileDialog(fileDialogOptions, out fileName);
        }

        public static DialogResult ShowSaveFileDialog(FileDialogOptions saveFileDialogOptions,
                                                      string fileNameDefault,
                                                      out string fileName,
                                                      out int selectedElement)
        {
            return Instance.ShowSaveFileDialog(saveFileDialogOptions, fileNameDefault, out fileName, out selectedElement);
        }

        /// <summary>
        /// The selected filter index is not needed here and is discarded.
        /// </summary>
        public static DialogResult ShowSaveProjectFileDialog(string title, string fileNameDefault, out string fileName)
        {
            int selectedElement;
            return ShowSaveFileDialog(new FileDialogOptions
            {
                DefaultExt = "splx",
                Filter = Business.Project.SaveFileFilter,
                Title = title
            },
                                      fileNameDefault,
                                      out fileName,
                                      out selectedElement);
        }

        public static DialogResult ShowOpenExportDialog(string fileName)
        {
            return Instance.ShowOpenExportDialog(fileName);
        }

        /// <summary>
        /// The numeric values follow the order of the filters built in ShowExportDevicesFileDialog.
        /// </summary>
        public enum ExportType
        {
            Project = 0,
            PowerManager = 1,
            MassParameterization = 2
        }

        public static DialogResult ShowExportDevicesFileDialog(out string fileName, out ExportType exportType)
        {
            int selectedElement;
            DialogResult ret = ShowSaveFileDialog(new FileDialogOptions
            {
                DefaultExt = "splx@|csv",
                Filter = Business.Project.SaveFileFilter
                       + "|powermanager (*.csv)|*.csv|"
                       + Resource.MassParameterFileFilter
                       + "|*.csv",
                Title = Resource.ExportFileDialogTitle
            },
                                                  "",
                                                  out fileName,
                                                  out selectedElement);
            // FilterIndex is one-based: 1 maps to Project, 2 to the powermanager csv entry, 3 to
            // mass parameterization, and any other index falls back to Project.
            switch (selectedElement)
            {
                case 1:
                    exportType = ExportType.Project;
                    break;
                case 2:
                    exportType = ExportType.PowerManager;
                    break;
                case 3:
                    exportType = ExportType.MassParameterization;
                    break;
                default:
                    exportType = ExportType.Project;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Message creation is passed as a delegate, so the text is built only inside each trace
        /// sink.
        /// </summary>
        public static void Trace(Func<string> createMessage, Func<TraceMessageType> messageType = null)
        {
            Instance.Trace(createMessage, null, null, messageType);
        }

        public static void Trace(Func<string> createMessage, Action selectedAction, Action doubleClickAction, Func<TraceMessageType> messageType = null)
        {
            Instance.Trace(createMessage, selectedAction, doubleClickAction, messageType);
        }

        /// <summary>
        /// Selecting the trace entry marks the item; double-clicking it makes the item current.
        /// </summary>
        public static void Trace(Func<string> createMessage, IProjectItemHandle handle, Func<TraceMessageType> messageType = null)
        {
            Instance.Trace(createMessage,
                           () => CommandProcessor.Instance.Do(new CommandMarkItems(new[] { handle })),
                           () => CommandProcessor.Instance.Do(new CommandSetCurrentItem(handle)),
                           messageType);
        }

        /// <summary>
        /// Same as the handle overload, but double-click navigates through a NavigationContext that
        /// also carries the topic.
        /// </summary>
        public static void Trace(Func<string> createMessage, IProjectItemHandle handle, string topic, Func<TraceMessageType> messageType = null)
        {
            Instance.Trace(createMessage,
               () => CommandProcessor.Instance.Do(new CommandMarkItems(new[] { handle })),
               () => CommandProcessor.Instance.Do(new CommandSetCurrentItem(new NavigationContext { Handle = handle, Topic = topic }, NavigationCommand.Default)),
               messageType);
        }

        void IFeedbackHandlerInit.AddTrace(ITrace trace)
        {
            m_Traces.Add(trace);
        }

        void IFeedbackHandlerInit.SetGotoCommunicationSettings(Action<IProjectItemHandle> runOnlineWizard)
        {
            m_GotoCommunicationSettings = runOnlineWizard;
        }

        IFeedbackProgressToken IFeedbackHandler.CreateProgress(string title, bool isStoppable)
        {
            return new FeedbackProgressToken(title, isStoppable);
        }

        void IFeedbackHandler.GotoCommunicationSettings(IProjectItemHandle handle)
        {
            // Returns at once without waiting; the callback runs on a task-pool task, and any
            // exception stays inside that task.
            Task.Factory.StartNew(() => m_GotoCommunicationSettings(handle));
        }

        DialogResult IFeedbackHandler.Show(string message,
                                           string details,
                                           PmcFeedbackBoxButton buttons,
                                           PmcFeedbackBoxIcon icon,
                                           PmcFeedbackBoxAcceptButton acceptButton,
                                           DialogId dialogId,
                                           IProjectItemHandle handle)
        {
            return ShowFeedbackBox(message, details, buttons, acceptButton, icon, dialogId, handle);
        }

        DialogResult IFeedbackHandler.ShowSaveFileDialog(FileDialogOptions saveFileDialogOptions,
                                                         string fileNameDefault,
                                                         out string fileName,
                                                         out int selectionIndex)
        {
            // The save dialog always starts in LastPath and ignores any InitialDirectory the
            // caller set.
            saveFileDialogOptions.InitialDirectory = LastPath;
            SaveFileDialog dialog = null;
            DialogResult ret = DialogResult.Cancel;
            // Out parameters cannot be captured by a lambda, so the name is collected in a local
            // and copied out after Send.
            var tempFileName = (string) null;

            CommandProcessor.Instance.MainContext.Send(() => ret = ShowFileDialog(saveFileDialogOptions, fileNameDefault, out tempFileName, out dialog));

            // dialog is assigned inside the Send callback, so it is read only after Send has
            // returned.
            selectionIndex = dialog.FilterIndex;
            fileName = tempFileName;
            return ret;
        }

        DialogResult IFeedbackHandler.ShowOpenFileDialog(FileDialogOptions openFileDialogOptions, out string fileName)
        {
            // Unlike the save path, a caller-supplied start folder is kept here.
            if (openFileDialogOptions.InitialDirectory.IsNullOrEmpty())
            {
                openFileDialogOptions.InitialDirectory = LastPath;
            }
            OpenFileDialog dialog;
            // This path calls ShowFileDialog directly on the calling thread, not through
            // MainContext.
            return ShowFileDialog(openFileDialogOptions, "", out fileName, out dialog);
        }

        DialogResult IFeedbackHandler.ShowOpenExportDialog(string filename)
        {
            var ret = DialogResult.Cancel;
            // The result is captured from the callback and returned once Send has finished; it
            // stays Cancel if the callback never assigns it.
            CommandProcessor.Instance.MainContext.Send(() =>
            {
                using (var openExportDialog = new OpenExportDialog(filename))
                {
                    ret = openExportDialog.ShowDialog();
                }
            });
            return ret;
        }

        void IFeedbackHandler.Trace(Func<string> createMessage, Action selectedAction, Action doubleClickAction, Func<TraceMessageType> messageType)
        {
            // Each registered sink receives the same delegates; with no sinks added, the message
            // is dropped.
            CommandProcessor.Instance.MainContext.Send(() => m_Traces.ForEach(x => x.Trace(createMessage, selectedAction, doubleClickAction, messageType)));
        }

        private DialogResult ShowFeedbackBox(string message,
                                             string details,
                                             PmcFeedbackBoxButton buttons,
                                             PmcFeedbackBoxAcceptButton acceptButton,
                                             PmcFeedbackBoxIcon icon,
                                             DialogId dialogId,
                                             IProjectItemHandle handle)
        {
            DialogState dialogState;
            // A dialog id found in the ignore list short-circuits the box and replays the stored
            // DialogResult.
            if (!KernelSettings.Default.DialogsToIgnore.TryGetValue(dialogId, out dialogState))
            {
                var result = DialogResult.None;
                CommandProcessor.Instance.MainContext.Send(() =>
                {
                    using (var feedback = new PmcFeedbackBox())
                    {
                        feedback.SetIcon(icon);
                        feedback.SetMessage(message);
                        feedback.SetButtons(buttons);
                        feedback.SetDialogId(dialogId);
                        feedback.SetDetails(details);
                        feedback.SetAcceptButton(acceptButton);
                        feedback.SetCancelButton(buttons);
                        result = feedback.ShowDialog();
                        // Cancel combined with the box's run-wizard flag starts the
                        // communication-settings callback for the given handle.
                        if (result == DialogResult.Cancel && feedback.IsRunWizard)
                        {
                            GotoCommunicationSettings(handle);
                        }
                    }
                });
                return result;
            }
            return dialogState.DialogResult;
        }

        /// <summary>
        /// T is created, configured, shown and disposed here; the disposed instance is still passed
        /// out so callers can read properties such as FilterIndex.
        /// </summary>
        private DialogResult ShowFileDialog<T>(FileDialogOptions fileDialogOptions, string fileNameDefault, out string fileName, out T dialog) where T : FileDialog, new()
        {
            using (var fileDialog = new T())
            {
                fileDialog.AddExtension = true;
                fileDialog.DefaultExt = fileDialogOptions.DefaultExt;
                fileDialog.Filter = fileDialogOptions.Filter;
                fileDialog.Title = fileDialogOptions.Title;
                fileDialog.InitialDirectory = fileDialogOptions.InitialDirectory;
                // RestoreDirectory makes the dialog put the process's current directory back after
                // it closes.
                fileDialog.RestoreDirectory = true;
                fileDialog.FileName = fileNameDefault;
                dialog = fileDialog;
                var ret = dialog.ShowDialog();

                // Only a confirmed choice updates LastPath, so cancelling keeps the previous start
                // folder.
                if (ret == DialogResult.OK)
                {
                    LastPath = Path.GetDirectoryName(dialog.FileName);
                }
                // Applies only when the filter is exactly the project save filter; the suffix
                // check ignores case, so "A.SPLX" is kept as is. This step runs whatever the
                // dialog result was.
                if (dialog.Filter == Business.Project.SaveFileFilter &&
                    !dialog.FileName.ToLower().EndsWith(".splx"))
                {
                    dialog.FileName += ".splx";
                }
                fileName = dialog.FileName;
                return ret;
            }
        }

        /// <summary>
        /// Walks up parent folders until one exists; for "C:\a\b\f.txt" where only "C:\a" exists,
        /// it returns "C:\a".
        /// </summary>
        public static string ValidatePath(string selectedPath)
        {
            var testPath = selectedPath;
            // Path.GetDirectoryName returns null at a root, which ends the loop, so null comes
            // back when no ancestor exists; null or empty input is returned unchanged.
            while (testPath.IsNotNullOrEmpty() && !Directory.Exists(testPath))
            {
                testPath = Path.GetDirectoryName(testPath);
            }
            return testPath;
        }
    }
}
