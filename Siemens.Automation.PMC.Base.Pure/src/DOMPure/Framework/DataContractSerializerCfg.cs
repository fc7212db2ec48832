using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;
using Siemens.Automation.PMC.Base.InterfacesPure;
using log4net;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    /// <summary>
    /// Creates, opens and saves projects (.spl) as DataContract XML over the [DataContract]/[KnownType]
    /// entities. Like the BinarySerializer it keeps the file of an opened or saved project open
    /// (unshared) until MakeProjectShareable or CloseProject.
    /// </summary>
    [Serializable]
    public class DataContractSerializerCfg : ISerializer
    {
        [NonSerialized]
        private Stream fileStream;

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Elements, nodes and tree models refer to each other, so object references are kept.
        /// A project is written as an object (root element anyType with its type), as the
        /// converters of later versions read it.
        /// </summary>
        private static DataContractSerializer CreateSerializer(Type type)
        {
            return new DataContractSerializer(type, new[] { typeof(Project) }, int.MaxValue, false, true, null);
        }

        /// <summary>
        /// The project is made in memory; SaveProjectBase writes it.
        /// </summary>
        public Project CreateProject(Datatypes.Enums.ProductTypeEnum type, string projectName, string projectDescription, string projectPath, string projExtension)
        {
            return new Project(type, projectName, projectDescription, projectPath);
        }

        public ProjectBase OpenProjectBase(string storageName, string storagePath)
        {
            try {
                CloseFileStream();
                fileStream = File.Open(Path.Combine(storagePath, storageName), FileMode.Open, FileAccess.Read, FileShare.None);
                ProjectBase projectBase = CreateSerializer(typeof(object)).ReadObject(fileStream) as ProjectBase;
                PostOpenProjectBase(projectBase);
                return projectBase;
            } catch (FileNotFoundException ex) {
                logger.Error("DataContractSerializerCfg '" + Path.Combine(storagePath, storageName) + "' couldn't be found.", ex);
                throw;
            } catch (SerializationException ex2) {
                logger.Error("DataContractSerializerCfg : Failed to deserialize. Reason: " + ex2.Message, ex2);
                throw;
            } catch (Exception ex3) {
                logger.Error("DataContractSerializerCfg : Failed to open project. Reason: " + ex3.Message, ex3);
                throw;
            }
        }

        public void SaveProjectBase(ProjectBase project, string storagePath, string storageName)
        {
            SerializeObjectToFile(project, Path.Combine(storagePath, storageName));
        }

        public void DeleteProjectBase(string storageName, string storagePath)
        {
            CloseFileStream();
            File.Delete(Path.Combine(storagePath, storageName));
        }

        public void MakeProjectShareable()
        {
            CloseFileStream();
        }

        public void CloseProject(ProjectBase project)
        {
            CloseFileStream();
        }

        public void ExportNode(BaseNode node, string storagePath, string storageName)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            using (Stream stream = File.Open(Path.Combine(storagePath, storageName), FileMode.Create, FileAccess.Write, FileShare.None)) {
                CreateSerializer(typeof(BaseNode)).WriteObject(stream, node);
            }
        }

        public BaseNode ImportNode(string storagePath, string storageName)
        {
            using (Stream stream = File.Open(Path.Combine(storagePath, storageName), FileMode.Open, FileAccess.Read, FileShare.None)) {
                return CreateSerializer(typeof(BaseNode)).ReadObject(stream) as BaseNode;
            }
        }

        public void DeleteExportFile(string storagePath, string storageName)
        {
            if (File.Exists(Path.Combine(storagePath, storageName)))
                File.Delete(Path.Combine(storagePath, storageName));
        }

        private void CloseFileStream()
        {
            if (fileStream != null)
                fileStream.Close();
            fileStream = null;
        }

        /// <summary>
        /// The file is rewritten from the start (XML allows no old bytes behind the new document)
        /// and stays open afterwards.
        /// </summary>
        private void SerializeObjectToFile(object obj, string fileNameWithPathWithExtension)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            if (fileNameWithPathWithExtension == null || fileNameWithPathWithExtension == String.Empty)
                throw new ArgumentOutOfRangeException("fileNameWithPathWithExtension");
            try {
                logger.Debug("Try to serialize " + obj.ToString() + " typeof '" + obj.GetType().ToString() + " ' in '" + fileNameWithPathWithExtension + "'");
                CloseFileStream();
                fileStream = File.Open(fileNameWithPathWithExtension, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                CreateSerializer(typeof(object)).WriteObject(fileStream, obj);
                fileStream.Flush();
            } catch (SerializationException ex) {
                logger.Error("DataContractSerializerCfg : Failed to serialize. Reason: " + ex.Message, ex);
                throw;
            } catch (Exception ex2) {
                logger.Error("DataContractSerializerCfg : Failed to save project. Reason: " + ex2.Message, ex2);
                throw;
            }
        }

        private static void PostOpenProjectBase(ProjectBase projectBase)
        {
            projectBase.OnLoad(projectBase);
            projectBase.Dirty = false;
        }
    }
}
