/*
 * Defines the standard library project, an ObjectLibrary that is always read-only and of library
 * type Standard, and builds its fixed set of tree models. The constructor sets the project and
 * library type and creates a TreeModelDirector for this project. CreateTreeModels builds eight
 * trees, mostly through TreeModelFactory. Before returning them, it puts one default user into the
 * user management tree and registers a limit-system message category ahead of building the message
 * system tree. The UserManagementTree property later finds that tree again through the director by
 * its tree type, and UpdateFrom always throws.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using log4net;
using System.Collections;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    [Serializable]
    public class StandardLibrary : ObjectLibrary
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static ResourceText typeName = new ResourceText("StandardLibraryTypeName");

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inType"></param>
        /// <param name="projectName"></param>
        /// <param name="projectDescription"></param>
        /// <param name="projectStoragePath"></param>
        public StandardLibrary(ProductTypeEnum inType, string projectName, string projectDescription, string projectStoragePath)
            : base(inType, projectName, projectDescription, projectStoragePath)
        {
            this.projectType = ProjectTypeEnum.StandartLibraryProject;
            this.type = ObjectLibraryEnum.Standard;
            // Every standard library is read-only from construction; no code path in this class
            // sets the flag back.
            readOnly = true;
            treeModelDirector = new TreeModelDirector(this);
            

        }

        #region IConfigurableElement Members

        /// <summary>
        /// Always throws NotSupportedException, so a standard library cannot take its settings from
        /// another element.
        /// </summary>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        #endregion

        /// <summary>
        /// Create all special tree models possible for this type of project.
        /// </summary>
        internal override System.Collections.Generic.IList<TreeModel> CreateTreeModels()
        {
            IList<TreeModel> trees = new List<TreeModel>();

            EDTTree edtTree = TreeModelFactory.CreateTreeModel(TreeTypeEnum.EDT, this.ProductType,
                ProjectTypeEnum.StandartLibraryProject, this) as EDTTree;
            // Only the EDT and hardware trees have their lost-and-found folder removed; the other
            // trees keep the structure the factory gives them.
            edtTree.RemoveLostAndFoundFolder();

            HardwareTree hardwareTree = TreeModelFactory.CreateTreeModel(TreeTypeEnum.HW, this.ProductType,
                ProjectTypeEnum.StandartLibraryProject, this) as HardwareTree;
            hardwareTree.RemoveLostAndFoundFolder();

            TaskTree taskTree = TreeModelFactory.CreateTreeModel(TreeTypeEnum.Task, this.ProductType,
                ProjectTypeEnum.StandartLibraryProject, this) as TaskTree;

            MediumTree mediumTree = TreeModelFactory.CreateTreeModel(TreeTypeEnum.Medium, this.ProductType,
                ProjectTypeEnum.StandartLibraryProject, this) as MediumTree;

            TariffTree tariffTree = TreeModelFactory.CreateTreeModel(TreeTypeEnum.Tariff, this.ProductType,
                ProjectTypeEnum.StandartLibraryProject, this) as TariffTree;

            LocalizedFolder fixedUserRoot = new LocalizedFolder("UserManagementTree",
                "");
            fixedUserRoot.UpdateProjectRef(this);

            UserManagementTree userTree = TreeModelFactory.CreateTreeModel(TreeTypeEnum.UserManagement, ProductType,
                ProjectTypeEnum.StandartLibraryProject, this) as UserManagementTree;  
            
            ResourceText adminText = new ResourceText("StandardLibraryUser");
            // The default user's name is the StandardLibraryUser resource text, resolved in the
            // culture currently set on the ProjectFactory singleton. The stored name therefore
            // depends on that culture at the moment the trees are created.
            User rootUser = new User(adminText.GetText(ProjectFactory.Instance().ActualCultureInfo));
            rootUser.UpdateProjectRef(this);
            // The user goes under the first child of the user tree's root. This requires the
            // factory to have created at least one node there; an empty root makes this indexing
            // throw.
            userTree.Root.Children[0].Add(rootUser);


            // The LimitSystem category is added as an entity before the message system tree is
            // built. That tree is constructed from MessageCategories, so the category must already
            // be present.
            MessageCategory cat = MessageCategory.Create(Datatypes.Enums.Messages.MessageCategoryTypeEnum.LimitSystem);
            AddEntity(cat);

            MessageSystemTree messageSystemTree = new MessageSystemTree(this,MessageCategories);
            
            
            CostcenterTree costcenterTree = TreeModelFactory.CreateTreeModel(TreeTypeEnum.Costcenter, this.ProductType,
                ProjectTypeEnum.StandartLibraryProject, this) as CostcenterTree;

            
            // The order of adding fixes the order of the returned list: EDT, hardware, task,
            // medium, tariff, user management, message system, cost center.
            trees.Add(edtTree);
            trees.Add(hardwareTree);
            trees.Add(taskTree);
            trees.Add(mediumTree);
            trees.Add(tariffTree);
            trees.Add(userTree);
            trees.Add(messageSystemTree);   
            trees.Add(costcenterTree);
            
            return trees;
        }

        public override ResourceText TypeName
        {
            get { return StandardLibrary.typeName; }
        }

        /// <summary>
        /// Returns the only Treemodel with type 'UserManagementTree'
        /// </summary>
        public UserManagementTree UserManagementTree
        {
            // Gives null when the director holds no user management tree, or when the tree
            // registered under that type is of another class.
            get { return this.TreeModelDirector.GetTreeModel(TreeTypeEnum.UserManagement) as UserManagementTree; }
        }

    }
}
