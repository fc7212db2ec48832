/*
 * Reads and writes projects and tree nodes as BinaryFormatter data, either in files or in byte
 * arrays, and deletes those files. The instance field fileStream holds the stream of the most
 * recently opened or saved project file. OpenProjectBase and SerializeObjectToFile leave that
 * stream open with FileShare.None, so the file stays locked until CloseFileStream runs, either
 * through MakeProjectShareable, through CloseProject or on some failure paths. ExportNode and
 * ImportNode use local streams that they close in finally. Both OpenProjectBase overloads pass the
 * loaded project through PostOpenProjectBase. When opening fails with a FileLoadException, the
 * assembly version is cut out of the exception's FileName, the file bytes are rewritten by
 * SerializerHelpers and then deserialized again.
 */
using System;
using System.Linq;
using System.IO;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Common;
using System.Runtime.Serialization.Formatters.Binary;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.Runtime.Serialization;

using log4net;
using System.Reflection;


namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    /// <summary>
    /// fileStream is marked NonSerialized, so serializing an instance of this class does not try to
    /// include its open stream.
    /// </summary>
    [Serializable()]
    public class BinarySerializer : ISerializer
    {
        /// <summary>
        /// Stream of the current project file, kept open after a successful open or save so that
        /// the file stays locked; it is replaced only after the previous stream has been closed.
        /// </summary>
        [NonSerialized()]
        private Stream fileStream;

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region ISerializable members
        /// <summary>
        /// The path is built by joining with a backslash rather than with Path.Combine. Any
        /// exception is logged and then rethrown to the caller.
        /// </summary>
        public void DeleteProjectBase(string storageName, string storagePath)
        {
            try
            {
                System.IO.File.Delete(storagePath + "\\" + storageName);
            }
            catch (FileNotFoundException fnfe)
            {
                logger.Error("BinarySerializer '" + storagePath + "\\" + storageName + "' couldn't be found.", fnfe);
                throw;
            }
            catch (Exception e)
            {
                logger.Error("BinarySerializer '" + storagePath + "\\" + storageName + "' couldn't be deleted.", e);
                throw;
            }
        }

        /// <summary>
        /// To support opening of old file formats. This reads the old files and converts it to a memorystream
        /// </summary>
        /// <param name="sourceFileStream">the original, unchanged file of old format, from which to read</param>
        /// <param name="oldFileVersion">current version of the file format, to be compared against newer ones</param>
        /// <returns></returns>
        protected MemoryStream GetStreamFromOldVersionedFile(Stream sourceFileStream, string oldFileVersion)
        {
            // Reads the whole source stream into a buffer. After every '=' byte, it hands the
            // buffer and the index just after that byte to SerializerHelpers.ChangeOldVersionName,
            // then returns the result as a MemoryStream rewound to position 0.
            try
            {
                // The buffer length is taken from the instance field fileStream; the only shown
                // caller passes that same stream as sourceFileStream.
                byte[] readBuffer = new byte[this.fileStream.Length];
                // A single Read call starts at the stream's current position, so the caller must
                // rewind the stream to 0 first.
                sourceFileStream.Read(readBuffer, 0, readBuffer.Length);

                byte separatorByte = Convert.ToByte('=');
                int startIndex = 0;
                // IndexOf returns -1 when no separator is found, which ends the loop at once.
                int byteArrayIndex = Array.IndexOf<byte>(readBuffer, separatorByte, startIndex);

                // find all indexes of the version separator, and replace with current assembly version
                while (byteArrayIndex > 0)
                {
                    // Step past the '=' so that the helper starts at the first version character
                    // and the next search begins after this separator. For example, '=' at index
                    // 40 gives index 41 for both.
                    byteArrayIndex++;
                    // The helper's returned array replaces the buffer, and every later search and
                    // the final write use that returned array.
                    readBuffer = SerializerHelpers.ChangeOldVersionName(readBuffer, byteArrayIndex, oldFileVersion);
                    startIndex = byteArrayIndex;
                    byteArrayIndex = Array.IndexOf<byte>(readBuffer, separatorByte, startIndex);
                }

                // fill the byte buffer with changed version name into memory stream
                MemoryStream stream = new MemoryStream();
                stream.Write(readBuffer, 0, readBuffer.Length);
                // Rewind the stream so that Deserialize reads from the first byte.
                stream.Position = 0;
                return stream;
            }
            catch (Exception e)
            {
                logger.Error( "BinarySerializer : Failed to open project. Reason: " + e.Message , e);
                throw;
            }
        }

        /// <summary>
        /// Opens the file read-only with FileShare.None and keeps the stream in the field after a
        /// successful load, so other processes cannot open the file until CloseFileStream runs.
        /// </summary>
        public ProjectBase OpenProjectBase(string storageName, string storagePath)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            try
            {
                // Close any stream left from an earlier open or save before the field is
                // overwritten, so that handle is not left open.
                this.CloseFileStream();
                fileStream = File.Open(Path.Combine(storagePath, storageName), FileMode.Open, FileAccess.Read, FileShare.None);
                formatter = new BinaryFormatter();
                // The 'as' cast yields null when the root object of the stream is not a
                // ProjectBase.
                ProjectBase pb = formatter.Deserialize(this.fileStream) as ProjectBase;
                PostOpenProjectBase(pb);
                return pb;
            }
            catch (FileNotFoundException ex)
            {
                logger.Error("BinarySerializer '" + Path.Combine(storagePath, storageName) + "' couldn't be found.", ex);
                throw;
            }
            catch (SerializationException se)
            {
                logger.Error("BinarySerializer : Failed to deserialize. Reason: " + se.Message, se);
                // Release the file lock after a failed deserialization. The FileNotFoundException
                // path above has no new stream to close.
                this.CloseFileStream();
                throw;
            }
            catch (FileLoadException fe)
            {
                // <fileStream> has been read in the code above and is now on lastposition, we have to put it back to zero.
                this.fileStream.Position = 0;

                // to load older projects:
                // we've found a warning that's pointing in that direction
                // cutting version number from warning
                string versionSeperator = "=";
                // FileName holds an assembly display name such as "Name, Version=A.B,
                // Culture=neutral". The text between the first '=' and the next comma gives "A.B".
                int versionStart = fe.FileName.IndexOf(versionSeperator);
                versionStart += versionSeperator.Length;
                int versionEnd = fe.FileName.IndexOf(",", versionStart);
                string fileVersion = fe.FileName.Substring(versionStart, versionEnd - versionStart);

                // Deserializes the rewritten bytes from a MemoryStream; fileStream stays open and
                // locked. Exceptions thrown inside this handler go straight to the caller, and the
                // catch blocks below do not see them.
                ProjectBase pb = formatter.Deserialize(GetStreamFromOldVersionedFile(this.fileStream, fileVersion)) as ProjectBase;
                PostOpenProjectBase(pb);
                return pb;
            }
            catch (Exception e)
            {
                logger.Error( "BinarySerializer : Failed to open project. Reason: " + e.Message , e);
                this.CloseFileStream();
                throw;
            }
        }

        /// <summary>
        /// Builds the project and writes it to "projectName.projExtension" inside projectPath. The
        /// file stays open and locked through fileStream after it returns.
        /// </summary>
        public Project CreateProject(ProductTypeEnum type, string projectName, string projectDescription, string projectPath, string projExtension)
        {
            Project prj = new Siemens.Automation.PMC.Base.DOM.Common.Entities.Project(type, projectName, projectDescription, projectPath);
            string prjFileName = String.Format("{0}.{1}", projectName, projExtension);
            this.SerializeObjectToFile(prj, Path.Combine(projectPath, prjFileName));
            return prj;
        }



        /// <summary>
        /// Only closes the held stream, which releases the FileShare.None lock so that the project
        /// file can be opened elsewhere.
        /// </summary>
        public void MakeProjectShareable()
        {
            this.CloseFileStream();
        }

        /// <summary>
        /// The field keeps its reference after Close, so later calls close the same stream again.
        /// </summary>
        private void CloseFileStream()
        {
            if (this.fileStream != null)
            {
                this.fileStream.Close();
            }
        }
        #endregion

        #region ISerializer members
        /// <summary>
        /// Unlike the file writers, this uses the formatter's default assembly format. Null input
        /// throws before any work, and the result holds every byte written.
        /// </summary>
        public static byte[] SerializeObjectToByteArray(object obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            MemoryStream fs = new MemoryStream();
            try
            {
                logger.Debug("Try to serialize " + obj.ToString() + " typeof '" + obj.GetType().ToString() + " ' in a byte array'");
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, obj);
            }
            catch (SerializationException se)
            {
                logger.Error( "BinarySerializer : Failed to serialize. Reason: " + se.Message , se);
                throw;
            }
            catch (Exception e)
            {
                logger.Error( "BinarySerializer : Failed to open project. Reason: " + e.Message , e);
                throw;
            }
            return fs.ToArray();
        }

        /// <summary>
        /// The in-memory counterpart of OpenProjectBase. The byte-array stream is closed in finally
        /// whether the load succeeds or fails.
        /// </summary>
        public static ProjectBase OpenProjectBase(byte[] fileBytes)
        {
            MemoryStream fs = new MemoryStream(fileBytes);
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                ProjectBase project = formatter.Deserialize(fs) as ProjectBase;
                PostOpenProjectBase(project);
                return project;
            }
            catch (SerializationException se)
            {
                logger.Error( "BinarySerializer : Failed to deserialize. Reason: " + se.Message , se);
                throw;
            }
            catch (Exception e)
            {
                logger.Error( "BinarySerializer : Failed to open project. Reason: " + e.Message , e);
                throw;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Overwrites storagePath/storageName and, like CreateProject, leaves the file open and
        /// locked.
        /// </summary>
        public void SaveProjectBase(ProjectBase project, String storagePath, string storageName)
        {
            this.SerializeObjectToFile(project, Path.Combine(storagePath, storageName));
        }

        /// <summary>
        /// Uses a local stream that shadows the field, so an export never touches the lock on the
        /// project file. The Simple assembly format lets the data load later without an exact
        /// assembly version match. FileMode.Create overwrites an existing file.
        /// </summary>
        public void ExportNode(BaseNode node, String storagePath, string storageName)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            Stream fileStream = null;
            try
            {
                fileStream = File.Open(Path.Combine(storagePath, storageName), FileMode.Create, FileAccess.Write, FileShare.None);
                BinaryFormatter bf = new BinaryFormatter();
                bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                bf.Serialize(fileStream, node);

            }
            catch (SerializationException se)
            {
                logger.Error( "BinarySerializer : Failed to export. Reason: " + se.Message , se);
                throw;
            }
            catch (Exception e)
            {
                logger.Error( "BinarySerializer : Failed to export. Reason: " + e.Message , e);
                throw;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Returns null when the stored root object is not a BaseNode. The local stream is closed
        /// in finally on every path.
        /// </summary>
        public BaseNode ImportNode(String storagePath, string storageName)
        {
            Stream fileStream = null;
            try
            {
                fileStream = File.Open(Path.Combine(storagePath, storageName), FileMode.Open, FileAccess.Read, FileShare.None);
                BinaryFormatter bf = new BinaryFormatter();
                return bf.Deserialize(fileStream) as BaseNode;
            }
            catch (SerializationException se)
            {
                logger.Error( "BinarySerializer : Failed to export. Reason: " + se.Message , se);
                throw;
            }
            catch (Exception e)
            {
                logger.Error( "BinarySerializer : Failed to export. Reason: " + e.Message , e);
                throw;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Does nothing when the file does not exist.
        /// </summary>
        public void DeleteExportFile(String storagePath, string storageName)
        {
            if (File.Exists(Path.Combine(storagePath, storageName)))
            {
                File.Delete(Path.Combine(storagePath, storageName));
            }
        }

        /// <summary>
        /// A null object throws ArgumentNullException, and a null or empty path throws
        /// ArgumentOutOfRangeException. The file is created or truncated, opened ReadWrite with
        /// FileShare.None and left open in the field after serialization.
        /// </summary>
        private void SerializeObjectToFile(Object obj, String fileNameWithPathWithExtension)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            if ((fileNameWithPathWithExtension == null) || (fileNameWithPathWithExtension == string.Empty))
            {
                throw new ArgumentOutOfRangeException("fileNameWithPathWithExtension");
            }
            try
            {
                logger.Debug("Try to serialize " + obj.ToString() + " typeof '" + obj.GetType().ToString() + " ' in '" + fileNameWithPathWithExtension + "'");
                // The previous handle must be closed first, because it holds FileShare.None;
                // reopening the same path while it is open would fail.
                if (this.fileStream != null)
                {
                    this.fileStream.Close();
                }

                this.fileStream = File.Open(
                    fileNameWithPathWithExtension,
                    FileMode.Create,
                    FileAccess.ReadWrite,
                    FileShare.None);

                BinaryFormatter bf = new BinaryFormatter();
                bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                bf.Serialize(this.fileStream, obj);
            }
            catch (FileNotFoundException ex)
            {
                logger.Error("BinarySerializer '" + fileNameWithPathWithExtension + "' couldn't be found.", ex);
                throw;
            }
            catch (SerializationException se)
            {
                logger.Error( "BinarySerializer : Failed to serialize. Reason: " + se.Message , se);
                throw;
            }
            catch (Exception e)
            {
                logger.Error( "BinarySerializer : Failed to open project. Reason: " + e.Message , e);
                throw;
            }
        }

        /// <summary>
        /// The project argument is not used; this only closes the held stream.
        /// </summary>
        public void CloseProject(ProjectBase project)
        {            
            this.CloseFileStream();
        }

        #endregion

        /// <summary>
        /// Dirty is reset after OnLoad runs, so a freshly opened project reports itself as
        /// unmodified even if OnLoad changed it.
        /// </summary>
        private static void PostOpenProjectBase(ProjectBase projectBase)
        {
            projectBase.OnLoad(projectBase);
            projectBase.Dirty = false;
        }
    }
}
