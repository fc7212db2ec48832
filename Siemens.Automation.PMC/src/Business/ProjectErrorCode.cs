/*
 * Carries the outcome of a project file operation as an error code plus file and project names,
 * and turns it into user-facing text built from resource format strings. ErrorText and
 * ErrorDetails call SetErrorCode on every read, so the message is rebuilt from the current Code,
 * file name and ProjectName each time and is then logged. Changing Code or ProjectName after
 * construction therefore changes what the next read returns. For Internal the texts given to the
 * four-argument constructor survive, because SetErrorCode leaves both fields alone for that code.
 */
using System;


using log4net;

namespace Siemens.Automation.PMC.Business
{
    public class ProjectErrorCode
    {
        /// <summary>
        /// Shared NoError instance with empty file and project names; Code and ProjectName have
        /// public setters, so a change made through this instance is visible to every holder of it.
        /// </summary>
        public static readonly ProjectErrorCode Empty = new ProjectErrorCode(ErrorCode.NoError, "", "");

        /// <summary>
        /// Logger of the current class
        /// </summary>
        private static readonly ILog m_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public enum ErrorCode
        {
            NoError = 0,
            Readonly = 1,
            FilenameIsLocked_CAT_MESSAGE = 2,
            WrongFileFormat = 3,
            NewFileFormat = 4,
            DiskFull = 5,
            Internal = 6,
            FileNotExist = 7,
            NotAccessRight = 8,
            PathTooLong = 9,
            /// <summary>
            /// Has no case of its own in SetErrorCode, so its text and details both become the enum
            /// name.
            /// </summary>
            InvalidSwitchCommandLine = 10
        }
        /// <summary>
        /// Never null after Init, because null is replaced by an empty string.
        /// </summary>
        private string m_FileName;
        /// <summary>
        /// Holds the last built message; for Internal it keeps the value passed in at construction,
        /// which is not null-checked.
        /// </summary>
        private string m_ErrorText;
        private string m_ErrorDetails;

        public ErrorCode Code
        {
            get;
            set;
        }

        public string ErrorText
        {
            get
            {
                // Rebuilds the text from the current state on every read, so the returned value
                // follows later changes to Code or ProjectName.
                SetErrorCode(Code, m_FileName, ProjectName);
                return this.m_ErrorText;
            }
        }

        public string ErrorDetails
        {
            get
            {
                SetErrorCode(Code, m_FileName, ProjectName);
                return this.m_ErrorDetails;
            }
        }

        public bool IsError
        {
            get
            {
                // Any code other than NoError, including Internal, counts as an error.
                return !IsSuccess;
            }
        }

        public bool IsSuccess
        {
            get
            {
                return Code == ErrorCode.NoError;
            }
        }

        public string ProjectName
        {
            get;
            set;
        }

        /// <summary>
        /// Ctor
        /// </summary>
        public ProjectErrorCode(ErrorCode errorCode, string fileName, string projectName = "")
        {
            // Starts with empty text fields; the real message is produced lazily on the first read
            // of ErrorText or ErrorDetails.
            Init(errorCode, fileName, projectName, "", "");
        }

        /// <summary>
        /// Ctor 
        /// </summary>
        public ProjectErrorCode(string fileName, string projectName = "")
        {
            // A success result that still remembers the file and project names.
            Init(ErrorCode.NoError, fileName, projectName, "", "");
        }

        /// <summary>
        /// Initializes a new instance of the class
        /// <see cref="ProjectErrorCode"/>.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public ProjectErrorCode(string fileName, string projectName, string lastErrorText,
            string lastErrorDetails)
        {
            // The only path whose supplied texts reach callers, since the Internal case in
            // SetErrorCode does not overwrite them.
            Init(ErrorCode.Internal, fileName, projectName, lastErrorText, lastErrorDetails);
        }

        private void Init(ErrorCode errorCode, string fileName, string projectName, string lastErrorText,
            string lastErrorDetails)
        {
            Code = errorCode;
            m_FileName = fileName ?? "";
            ProjectName = projectName ?? "";
            // Unlike the names, these are stored as given, so a null here stays null for Internal.
            m_ErrorText = lastErrorText;
            m_ErrorDetails = lastErrorDetails;
        }

        /// <summary>
        /// Two-name messages receive the project name as {0} and the file name as {1}; one-name
        /// messages receive only the file name as {0}. For example, Readonly with project "P" and
        /// file "a.ap" formats the read-only resource with "P" and "a.ap". Details are cleared for
        /// every known code except Internal.
        /// </summary>
        private void SetErrorCode(ErrorCode error, string fileName, string projectName)
        {
            switch (error)
            {
                case ErrorCode.Readonly:
                    this.m_ErrorText = String.Format(
                      PMC.Properties.Resource.ErrorMsgCannotSaveProjectIsReadonly_CAT_MESSAGE, projectName, fileName);
                    this.m_ErrorDetails = "";
                    break;

                case ErrorCode.FilenameIsLocked_CAT_MESSAGE:
                    this.m_ErrorText = String.Format(
                      PMC.Properties.Resource.ErrorMsgProjectIsStillOpen_CAT_MESSAGE, projectName, fileName);
                    this.m_ErrorDetails = "";
                    break;

                case ErrorCode.NoError:
                    this.m_ErrorText = "";
                    this.m_ErrorDetails = "";
                    break;

                case ErrorCode.WrongFileFormat:
                    this.m_ErrorText = String.Format(
                        PMC.Properties.Resource.ErrorMsgWrongFileFormat_CAT_MESSAGE, projectName, fileName);
                    this.m_ErrorDetails = "";
                    break;

                // Only the file name is passed, so the resource must not reference {1}.
                case ErrorCode.NewFileFormat:
                    this.m_ErrorText = String.Format(
                        PMC.Properties.Resource.ErrorMsgNewFileFormat_CAT_MESSAGE, fileName);
                    this.m_ErrorDetails = "";
                    break;

                case ErrorCode.FileNotExist:
                    this.m_ErrorText = String.Format(
                        PMC.Properties.Resource.ErrorMsgFileNotExist_CAT_MESSAGE, fileName);
                    this.m_ErrorDetails = "";
                    break;

                case ErrorCode.DiskFull:
                    this.m_ErrorText = String.Format(
                        PMC.Properties.Resource.ErrorMsgDiskFull_CAT_MESSAGE, projectName, fileName);
                    this.m_ErrorDetails = "";
                    break;

                case ErrorCode.NotAccessRight:
                    this.m_ErrorText = String.Format(
                        PMC.Properties.Resource.ErrorMsgAccessDenied_CAT_MESSAGE, fileName);
                    this.m_ErrorDetails = "";
                    break;
                case ErrorCode.PathTooLong:
                    this.m_ErrorText = String.Format(
                        PMC.Properties.Resource.ErrorMsgPathTooLong_CAT_MESSAGE, fileName);
                    this.m_ErrorDetails = "";
                    break;
                // Leaves both fields as set by the constructor.
                case ErrorCode.Internal:
                    {
                        // do nothing now..
                    } break;

                default:
                    {
                        // Any code without a case, such as InvalidSwitchCommandLine or a value
                        // cast from an undeclared number, uses its ToString form for both fields.
                        this.m_ErrorText = error.ToString();
                        this.m_ErrorDetails = error.ToString();
                    } break;
            }

            // Runs on each property read, so reading both ErrorText and ErrorDetails writes two
            // log entries.
            m_Logger.InfoFormat("ErrorText = {0}, ErrorDetails = {1}", this.m_ErrorText, this.m_ErrorDetails);
        }
    }
}
