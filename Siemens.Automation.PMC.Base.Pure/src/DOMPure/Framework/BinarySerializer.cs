/*
 * Persists ProjectBase objects and tree nodes with BinaryFormatter, either to files or to byte
 * arrays, and reads them back. The instance field fileStream is state shared by the file-based
 * project methods. OpenProjectBase and SerializeObjectToFile leave it open with FileShare.None, so
 * the project file stays locked until CloseFileStream runs through MakeProjectShareable,
 * CloseProject, or the next open or save. Each ProjectBase load path ends in PostOpenProjectBase,
 * which lets the object graph restore itself and then marks it clean. ExportNode and ImportNode
 * use their own short-lived streams and never touch fileStream.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Util;
using log4net;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    [Serializable]
    public class BinarySerializer : ISerializer
    {
        /// <summary>
        /// Handle to the project file most recently opened or saved. It stays open between calls so
        /// the file remains locked, and it is null until the first open or save.
        /// </summary>
        [NonSerialized]
        private Stream fileStream;

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void DeleteProjectBase(string storageName, string storagePath)
        {
            try {
                // The path is joined with a backslash instead of Path.Combine, so storagePath
                // should have no trailing separator; for example "C:\p" and "a.prj" give
                // "C:\p\a.prj". Both catch blocks log and then rethrow the original exception.
                File.Delete(storagePath + "\\" + storageName);
            } catch (FileNotFoundException ex) {
                logger.Error("BinarySerializer '" + storagePath + "\\" + storageName + "' couldn't be found.", ex);
                throw;
            } catch (Exception ex2) {
                logger.Error("BinarySerializer '" + storagePath + "\\" + storageName + "' couldn't be deleted.", ex2);
                throw;
            }
        }

        /// <summary>
        /// Reads the whole stream into a byte array. For each '=' byte found, it passes the
        /// position just after it, together with oldFileVersion, to
        /// SerializerHelpers.ChangeOldVersionName and keeps the buffer that call returns. The
        /// result is wrapped in a new MemoryStream rewound to 0 so BinaryFormatter reads from the
        /// start. Any exception is logged and becomes a null return.
        /// </summary>
        protected MemoryStream GetStreamFromOldVersionedFile(Stream sourceFileStream, string oldFileVersion)
        {
            try {
                // The buffer length comes from the fileStream field; OpenProjectBase passes that
                // same stream, already rewound to 0, so the read covers the whole file.
                byte[] buffer = new byte[fileStream.Length];
                sourceFileStream.Read(buffer, 0, buffer.Length);
                byte equalsSign = Convert.ToByte('=');
                int searchStart = 0;
                int equalsIndex = Array.IndexOf(buffer, equalsSign, searchStart);
                // IndexOf returns -1 when no '=' is left, which ends the loop. Each new search
                // starts at the byte after the previous '='.
                while (equalsIndex > 0) {
                    equalsIndex++;
                    buffer = SerializerHelpers.ChangeOldVersionName(buffer, equalsIndex, oldFileVersion);
                    searchStart = equalsIndex;
                    equalsIndex = Array.IndexOf(buffer, equalsSign, searchStart);
                }
                MemoryStream memoryStream = new MemoryStream();
                memoryStream.Write(buffer, 0, buffer.Length);
                memoryStream.Position = 0L;
                return memoryStream;
            } catch (Exception ex) {
                logger.Error("BinarySerializer : Failed to open project. Reason: " + ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Opens the project file read-only after closing any stream already held, and keeps it in
        /// fileStream with FileShare.None, so the file stays locked after a successful load.
        /// </summary>
        public ProjectBase OpenProjectBase(string storageName, string storagePath)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            ProjectBase result;
            try {
                CloseFileStream();
                fileStream = File.Open(Path.Combine(storagePath, storageName), FileMode.Open, FileAccess.Read, FileShare.None);
                binaryFormatter = new BinaryFormatter();
                // If the root object is not a ProjectBase, the as-cast yields null and
                // PostOpenProjectBase throws NullReferenceException, which the general catch logs
                // and rethrows after closing the stream.
                ProjectBase projectBase = binaryFormatter.Deserialize(fileStream) as ProjectBase;
                PostOpenProjectBase(projectBase);
                result = projectBase;
            } catch (FileNotFoundException ex) {
                logger.Error("BinarySerializer '" + Path.Combine(storagePath, storageName) + "' couldn't be found.", ex);
                throw;
            } catch (SerializationException ex2) {
                logger.Error("BinarySerializer : Failed to deserialize. Reason: " + ex2.Message, ex2);
                CloseFileStream();
                throw;
            } catch (FileLoadException ex3) {
                // A FileLoadException leads to a second attempt: the stream is rewound, and the
                // version text taken from the exception is used to rewrite the bytes before
                // deserializing again.
                fileStream.Position = 0L;
                string oldvalue = "=";
                var versionStart = ex3.FileName.IndexOf(oldvalue);
                versionStart += oldvalue.Length;
                var versionEnd = ex3.FileName.IndexOf(",", versionStart);
                var oldFileVersion = ex3.FileName.Substring(versionStart, versionEnd - versionStart);
                // Exceptions thrown during this retry are not caught by the sibling catch clauses
                // and reach the caller unlogged.
                ProjectBase projectBase = binaryFormatter.Deserialize(GetStreamFromOldVersionedFile(fileStream, oldFileVersion)) as ProjectBase;
                PostOpenProjectBase(projectBase);
                return projectBase;
            } catch (Exception ex4) {
                logger.Error("BinarySerializer : Failed to open project. Reason: " + ex4.Message, ex4);
                CloseFileStream();
                throw;
            }
            return result;
        }

        /// <summary>
        /// Creates the project and writes it at once under projectPath as projectName + "." +
        /// projExtension; for example "Plant" and "prj" give "Plant.prj". The new file stays locked
        /// afterwards because SerializeObjectToFile keeps its stream open.
        /// </summary>
        public Project CreateProject(Datatypes.Enums.ProductTypeEnum type, string projectName, string projectDescription, string projectPath, string projExtension)
        {
            Project project = new Project(type, projectName, projectDescription, projectPath);

            var fileName = String.Format("{0}.{1}", projectName, projExtension);
            SerializeObjectToFile(project, Path.Combine(projectPath, fileName));

            return project;
        }

        public void MakeProjectShareable()
        {
            CloseFileStream();
        }

        /// <summary>
        /// The field is not reset to null, so later calls may close the same stream again; closing
        /// an already closed Stream has no effect.
        /// </summary>
        private void CloseFileStream()
        {
            if (fileStream != null)
                fileStream.Close();
        }

        /// <summary>
        /// Serializes an object graph into a new byte array without touching fileStream; the static
        /// OpenProjectBase(byte[]) reads such an array back. A null obj throws
        /// ArgumentNullException before anything is logged.
        /// </summary>
        public static byte[] SerializeObjectToByteArray(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            MemoryStream memoryStream = new MemoryStream();
            try {
                logger.Debug("Try to serialize " + obj.ToString() + " typeof '" + obj.GetType().ToString() + " ' in a byte array'");
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(memoryStream, obj);
            } catch (SerializationException ex) {
                logger.Error("BinarySerializer : Failed to serialize. Reason: " + ex.Message, ex);
                throw;
            } catch (Exception ex2) {
                logger.Error("BinarySerializer : Failed to open project. Reason: " + ex2.Message, ex2);
                throw;
            }
            return memoryStream.ToArray();
        }

        /// <summary>
        /// In-memory counterpart of the file overload. It uses no shared state and has no version
        /// retry, and the finally block closes its MemoryStream on every path.
        /// </summary>
        public static ProjectBase OpenProjectBase(byte[] fileBytes)
        {
            MemoryStream fileStream = new MemoryStream(fileBytes);
            ProjectBase result;
            try {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                ProjectBase projectBase = binaryFormatter.Deserialize(fileStream) as ProjectBase;
                PostOpenProjectBase(projectBase);
                result = projectBase;
            } catch (SerializationException ex) {
                logger.Error("BinarySerializer : Failed to deserialize. Reason: " + ex.Message, ex);
                throw;
            } catch (Exception ex2) {
                logger.Error("BinarySerializer : Failed to open project. Reason: " + ex2.Message, ex2);
                throw;
            } finally {
                if (fileStream != null)
                    fileStream.Close();
            }
            return result;
        }

        /// <summary>
        /// Goes through SerializeObjectToFile, which recreates (truncates) the file and leaves it
        /// locked by the new stream.
        /// </summary>
        public void SaveProjectBase(ProjectBase project, string storagePath, string storageName)
        {
            SerializeObjectToFile(project, Path.Combine(storagePath, storageName));
        }

        /// <summary>
        /// Writes one node to its own stream, which the finally block closes.
        /// FormatterAssemblyStyle.Simple stores assembly names without version details, so reading
        /// the export back does not need the exact assembly version that wrote it.
        /// </summary>
        public void ExportNode(BaseNode node, string storagePath, string storageName)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            Stream stream = null;
            try {
                stream = File.Open(Path.Combine(storagePath, storageName), FileMode.Create, FileAccess.Write, FileShare.None);
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
                binaryFormatter.Serialize(stream, node);
            } catch (SerializationException ex) {
                logger.Error("BinarySerializer : Failed to export. Reason: " + ex.Message, ex);
                throw;
            } catch (Exception ex2) {
                logger.Error("BinarySerializer : Failed to export. Reason: " + ex2.Message, ex2);
                throw;
            } finally {
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Reads a file written by ExportNode. If the root object is not a BaseNode, the as-cast
        /// returns null rather than throwing.
        /// </summary>
        public BaseNode ImportNode(string storagePath, string storageName)
        {
            Stream stream = null;
            BaseNode result;
            try {
                stream = File.Open(Path.Combine(storagePath, storageName), FileMode.Open, FileAccess.Read, FileShare.None);
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                BaseNode baseNode = binaryFormatter.Deserialize(stream) as BaseNode;
                result = baseNode;
            } catch (SerializationException ex) {
                logger.Error("BinarySerializer : Failed to export. Reason: " + ex.Message, ex);
                throw;
            } catch (Exception ex2) {
                logger.Error("BinarySerializer : Failed to export. Reason: " + ex2.Message, ex2);
                throw;
            } finally {
                if (stream != null)
                    stream.Close();
            }
            return result;
        }

        public void DeleteExportFile(string storagePath, string storageName)
        {
            // A missing export file is not an error; the delete is simply skipped.
            if (File.Exists(Path.Combine(storagePath, storageName)))
                File.Delete(Path.Combine(storagePath, storageName));
        }

        private void SerializeObjectToFile(object obj, string fileNameWithPathWithExtension)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            // A null or empty path is rejected with ArgumentOutOfRangeException, not
            // ArgumentNullException.
            if (fileNameWithPathWithExtension == null || fileNameWithPathWithExtension == String.Empty)
                throw new ArgumentOutOfRangeException("fileNameWithPathWithExtension");
            try {
                logger.Debug("Try to serialize " + obj.ToString() + " typeof '" + obj.GetType().ToString() + " ' in '" + fileNameWithPathWithExtension + "'");
                // The held stream is closed first. It was opened with FileShare.None, so reopening
                // the same file, as SaveProjectBase does after OpenProjectBase, would otherwise
                // fail with a sharing violation.
                if (fileStream != null)
                    fileStream.Close();
                // FileMode.Create truncates an existing file. The stream stays open in fileStream
                // after writing, keeping the file locked until CloseFileStream runs.
                fileStream = File.Open(fileNameWithPathWithExtension, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
                binaryFormatter.Serialize(fileStream, obj);
            } catch (FileNotFoundException ex) {
                logger.Error("BinarySerializer '" + fileNameWithPathWithExtension + "' couldn't be found.", ex);
                throw;
            } catch (SerializationException ex2) {
                logger.Error("BinarySerializer : Failed to serialize. Reason: " + ex2.Message, ex2);
                throw;
            } catch (Exception ex3) {
                logger.Error("BinarySerializer : Failed to open project. Reason: " + ex3.Message, ex3);
                throw;
            }
        }

        /// <summary>
        /// The project argument is not used; the call only releases the held file stream.
        /// </summary>
        public void CloseProject(ProjectBase project)
        {
            CloseFileStream();
        }

        /// <summary>
        /// Dirty is cleared after OnLoad, not before, so changes made while the graph restores
        /// itself do not leave the freshly loaded project marked modified. A null projectBase
        /// throws NullReferenceException here.
        /// </summary>
        private static void PostOpenProjectBase(ProjectBase projectBase)
        {
            projectBase.OnLoad(projectBase);
            projectBase.Dirty = false;
        }
    }
}
