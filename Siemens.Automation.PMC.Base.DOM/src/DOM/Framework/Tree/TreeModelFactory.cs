using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    public class TreeModelFactory
    {
        /// <summary>
        /// Creates a new TreeModel of the given type for a given root.
        /// Returns null for a tree type not handled here.
        /// </summary>
        public static TreeModel CreateTreeModel(
            TreeTypeEnum treeType,
            ProductTypeEnum productType,
            ProjectTypeEnum projectType,
            ConfigurableElement root)
        {
            TreeModel treeModel = null;
            switch (treeType)
            {
                case TreeTypeEnum.EDT:
                    treeModel = new EDTTree(root);
                    break;
                case TreeTypeEnum.HW:
                    if (projectType == ProjectTypeEnum.CustomLibraryProject)
                        treeModel = new CustomLibraryHardwareTree(root);
                    else if (productType == ProductTypeEnum.SPConfig)
                        treeModel = new SPConfigHardwareTree(root);
                    else
                        treeModel = new NormalHardwareTree(root);
                    break;
                case TreeTypeEnum.Task:
                    treeModel = new TaskTree(root);
                    break;
                case TreeTypeEnum.Medium:
                    treeModel = new MediumTree(root);
                    break;
                case TreeTypeEnum.Tariff:
                    treeModel = new TariffTree(root);
                    break;
                case TreeTypeEnum.Costcenter:
                    treeModel = new CostcenterTree(root);
                    break;
                case TreeTypeEnum.UserManagement:
                    treeModel = new UserManagementTree(root);
                    break;
                case TreeTypeEnum.ArchiveManagement:
                    treeModel = new ArchiveManagementTree(root);
                    break;
                case TreeTypeEnum.MessageSystemTree:
                    treeModel = new MessageSystemTree(root);
                    break;
                default:
                    break;
            }
            return treeModel;
        }
    }
}
