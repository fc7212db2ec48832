using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    /// <summary>
    /// Persistence contract for whole projects and for exported node subtrees; storage is addressed
    /// by a path and a name passed separately.
    /// </summary>
    public interface ISerializer
    {
        /// <summary>
        /// Serializes the project as a whole.
        /// </summary>
        /// <param name="project">The project to be serialized.</param>
        /// <param name="storagePath">The path where the project should be serialized.</param>
        /// <param name="storageName">The name used for serialization.</param>
        void SaveProjectBase(ProjectBase project, string storagePath, string storageName);

        /// <summary>
        /// Closes the project. If there are references to the proejct then these references must be invalied.
        /// </summary>
        /// <param name="project"></param>
        void CloseProject(ProjectBase project);

        /// <summary>
        /// Deletes the project. The parameters for the target description are pre-set.
        /// </summary>
        /// <param name="storageName">Not used.</param>
        /// <param name="storagePath">Not used.</param>
        void DeleteProjectBase(string storageName, string storagePath);

        /// <summary>
        /// Opens the project. The information for the source must be given.
        /// </summary>
        /// <param name="storageName">The name of the project to be opened.</param>
        /// <param name="storagePath">The path of the project. Must not include the project name or the project file extension.</param>
        /// <returns>The opened project.</returns>
        ProjectBase OpenProjectBase(string storageName, string storagePath);

        /// <summary>
        /// Used when the project itself needs to be shared in any way.
        /// </summary>
        void MakeProjectShareable();

        /// <summary>
        /// Used when the new project is created. Allways uses Project created as isNew
        /// </summary>
        /// <returns></returns>
        Project CreateProject(Datatypes.Enums.ProductTypeEnum type, string projectName, string projectDescription, string projectPath, string projExtension);

        #region methods for ExportImport

        /// <summary>
        /// Imports a serialized node.
        /// </summary>
        /// <param name="storagePath">The path to the serialized node.</param>
        /// <param name="storageName">The name of the serialized node.</param>
        /// <returns>The deserialized node.</returns>
        BaseNode ImportNode(string storagePath, string storageName);

        /// <summary>
        /// Export a node (and subnodes).
        /// </summary>
        /// <param name="node">The node (complete sub tree) to be serialized.</param>
        /// <param name="storagePath">The target path where to store the serialized node.</param>
        /// <param name="storageName">The target name with which the node should be serialized.</param>
        void ExportNode(BaseNode node, string storagePath, string storageName);

        /// <summary>
        /// Deletes an serialized node if such still exists.
        /// </summary>
        /// <param name="storagePath">The storage path where the serialized node should be.</param>
        /// <param name="storageName">The storage name of the serialized node.</param>
        void DeleteExportFile(string storagePath, string storageName);
        #endregion
    }
}
