/*
 * Represents a read-only standard object library. The constructor fixes the project type to
 * StandartLibraryProject, the library type to Standard and readOnly to true, then creates the tree
 * model director. Its tree models are an EDT tree and a hardware tree built for the library
 * project type, and its display type name comes from a resource text shared by all instances.
 * Updating in place from another element is not supported and throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;
using log4net;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities
{
    [System.Runtime.Serialization.DataContractAttribute(Name = "StandardLibrary")]
    public class StandardLibrary : ObjectLibrary
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        [System.Runtime.Serialization.DataMemberAttribute(Name = "StandardLibraryTypeName")]
        private static ResourceText typeName = new ResourceText("StandardLibraryTypeName");

        public StandardLibrary(ProductTypeEnum inType, string projectName, string projectDescription, string projectStoragePath)
            : base(inType, projectName, projectDescription, projectStoragePath)
        {
            // the folder library is always a standard folder library!
            projectType = ProjectTypeEnum.StandartLibraryProject;
            // Set after the base constructor, so no constructor argument can make the library
            // writable or non-standard.
            type = ObjectLibraryEnum.Standard;
            readOnly = true;

            // Created last, after the type fields are set.
            treeModelDirector = new TreeModelDirector(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom) {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }
       
        /// <summary>
        /// Same order as for a user project, EDT then hardware, but requested for the library
        /// project type; a factory result of another type becomes a null entry through the as cast.
        /// </summary>
        internal override IList<TreeModel> CreateTreeModels()
        {
            IList<TreeModel> tree = new List<TreeModel>();
            EDTTree edt = TreeModelFactory.CreateTreeModel(TreeTypeEnum.EDT, ProductType, ProjectTypeEnum.StandartLibraryProject, this) as EDTTree;
            HardwareTree ht = TreeModelFactory.CreateTreeModel(TreeTypeEnum.HW, ProductType, ProjectTypeEnum.StandartLibraryProject, this) as HardwareTree;  
            tree.Add(edt);
            tree.Add(ht);
            return tree;
        }

        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }
    }
}
