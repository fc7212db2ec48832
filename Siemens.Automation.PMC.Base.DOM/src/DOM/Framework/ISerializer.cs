/*
 * Storage interface for projects and tree nodes. It opens, saves, closes and deletes a ProjectBase
 * by storage name and path, creates a Project of a product type, and makes projects shareable. It
 * also imports a BaseNode from a file, exports one to a file, and deletes export files.
 */
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
	/// <summary>
	/// Basisschnittstelle für Casting-Schnittstellen aller Serialiser.
	/// </summary>
	public interface ISerializer 
	{
		void DeleteProjectBase(string storageName, string storagePath);
		ProjectBase OpenProjectBase(string storageName, string storagePath);
		/// <summary>
		/// Unlike Delete and Open, this method takes the storage path before the storage name.
		/// </summary>
		void SaveProjectBase(ProjectBase project, string storagePath, string storageName);
		void CloseProject(ProjectBase project);
		void MakeProjectShareable();
        Project CreateProject(ProductTypeEnum type, string projectName, string projectDescription, string projectPath, string projExtension);	
		BaseNode ImportNode(string storagePath, string storageName);
		void ExportNode(BaseNode node, string storagePath, string storageName);
		void DeleteExportFile(string storagePath, string storageName);
	}
}
