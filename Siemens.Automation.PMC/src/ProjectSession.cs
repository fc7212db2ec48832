#region Using Directives

using System;
using System.IO;
using System.Reflection;
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Utils;
using System.Windows.Forms;
using System.Runtime.Versioning;

#endregion

namespace Siemens.Automation.PMC
{
	/// <summary>
	/// Provides session based project accessing.
	/// </summary>
	public class ProjectSession : IDisposable
	{
		#region Fields

		private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private Guid m_SessionId;
		private string m_FileName;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the error code of this session.
		/// </summary>
		/// <value>The error code.</value>
		public ProjectErrorCode.ErrorCode ErrorCode { private get; set; }

		/// <summary>
		/// Gets a value indicating whether project has no errors and can be saved.
		/// </summary>
		public bool CanSave
		{
			get
			{
				return (ErrorCode == ProjectErrorCode.ErrorCode.NoError) && !IsLocked;
			}
		}

		/// <summary>
		/// Is project locked by an other process?
		/// </summary>
		private bool IsLocked { get; set; } = false;

		#endregion

		#region Public methods

		/// <summary>
		/// Creates a session based project access.
		/// </summary>
		/// <param name="fileName">project file name.</param>
		/// <param name="willConverted"></param>
		public ProjectErrorCode Create(string fileName, bool willConverted = false)
		{
			// Lets go of the marker held by this session before taking a new one.
			RemoveSessionFile();
			IsLocked = false;

			// A new id even for the same file, so a marker from an earlier call no longer counts
			// as ours.
			m_SessionId = Guid.NewGuid();
			m_FileName = fileName;

			string sessionPath = GetSessionFileName(fileName);

			if (File.Exists(sessionPath))
			{
				var error = new ProjectErrorCode(ProjectErrorCode.ErrorCode.FilenameIsLocked_CAT_MESSAGE,
					fileName);
				var dr = FeedbackHandler.Show(
					willConverted ? string.Format(Resource.ConvertError_CAT_MESSAGE, error.ErrorText) : error.ErrorText, 
					error.ErrorDetails, 
					PmcFeedbackBoxButton.OKDetails, 
					PmcFeedbackBoxIcon.Warning, 
					PmcFeedbackBoxAcceptButton.OK);
				// Any answer except Ignore keeps the foreign marker and marks this session locked,
				// which blocks saving.
				if (dr != DialogResult.Ignore)
				{
					IsLocked = true;
					return error;
				}
				// Ignore takes the lock over by deleting the other marker.
				File.Delete(sessionPath);
			}

			var directoryName = Path.GetDirectoryName(fileName) ?? ".";
			if (!Directory.Exists(directoryName))
			{
				// Ensure that the directory is available
			    Directory.CreateDirectory(directoryName);
			}

			// Remove file attribute read only to be able to add a session file in case
			// user opens a project file in the installation directory.
			if  (!File.Exists(fileName) || File.Exists(fileName) && !(new FileInfo(fileName).IsReadOnly))
			{
				using (var fileStream = new StreamWriter(GetSessionFileName()))
				{
					fileStream.WriteLine(m_SessionId.ToString());
					fileStream.WriteLine("Project is currently locked by " + Environment.UserName);
				}
			}

			return new ProjectErrorCode(fileName);
		}

		/// <summary>
		/// Gets a value indicating whether this session is actually locking the file.
		/// </summary>
		/// <param name="fileName">File name.</param>
		/// <returns>
		///   <c>true</c> if locking; otherwise, <c>false</c>.
		/// </returns>
		public bool IsLocking(string fileName)
		{
			// Checks the id inside the marker, so a marker written by another session yields
			// false.
			return (m_FileName == fileName) && IsSessionFile(GetSessionFileName());
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or
		/// resetting unmanaged resources.
		/// </summary>
		/// <remarks>
		///  called when closing a project.
		/// </remarks>
		public void Dispose()
		{
			RemoveSessionFile();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Determines whether the given session file name is equal to sessions old file name.
		/// </summary>
		/// <param name="sessionFileName">Name of the session file.</param>
		/// <returns>
		///   <c>true</c> if the session file name is equal old session file name; otherwise, <c>false</c>.
		/// </returns>
		private bool IsSessionFile(string sessionFileName)
		{
			if (!File.Exists(sessionFileName))
			{
				return false;
			}

			using (var file = new StreamReader(sessionFileName))
			{
				var id = file.ReadLine();
				return id == m_SessionId.ToString();
			}
		}

		/// <summary>
		/// Removes the session file.
		/// </summary>
		private void RemoveSessionFile()
		{
			if (string.IsNullOrEmpty(m_FileName))
			{
				return;
			}

			var sessionPath = GetSessionFileName();
			// Deletes only a marker carrying this session's id, never one from another session.
			if (IsSessionFile(sessionPath))
			{
				// Retry Delete file for 8*200 = 1600 ms

				for (int i = 0; i < 8; i++)
				{
					try
					{
						File.Delete(sessionPath);
					}
					catch (IOException e)
					{
						s_Logger.WarnFormat("Caught IOException on session file delete, retrying {0}/8: {1}", i, e);
						// Maybe other session file is not correctly released, wait in background, then try again.
						Thread.Sleep(200);
						continue;
					}
					catch (UnauthorizedAccessException e)
					{
						s_Logger.WarnFormat("Caught UnauthorizedAccessException on session file delete, retrying {0}/8: {1}", i, e);
						// Maybe other session file is not correctly released, wait in background, then try again.
						Thread.Sleep(200);
						continue;
					}
					break;
				}
			}
			// Cleared in every case so a later call does nothing.
			m_FileName = "";
		}

		/// <summary>
		/// Gets the session file name.
		/// </summary>
		/// <returns></returns>
		private string GetSessionFileName()
		{
			return GetSessionFileName(m_FileName);
		}

		/// <summary>
		/// Gets the session file name for the given file name.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <returns>Compiled session file name for the given project file name.</returns>
		private static string GetSessionFileName(string fileName)
		{
			return fileName + ".locked";
		}

		#endregion
	}
}
