using System;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Archive;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;


namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    /// <summary>
    /// Tree model for archive management.
    /// </summary>
    [Serializable]
    public class ArchiveManagementTree : TreeModel
    {
        BaseNode archiveLogFolderNode;

        /// <summary>
        /// The root data must be an ArchiveConfigManager; any other type makes the cast yield null
        /// and the ID lookup below throw.
        /// </summary>
        public ArchiveManagementTree(ConfigurableElement rootData)
            : base(rootData)
        {
            ArchiveConfigManager archiveConfigManager = rootData as ArchiveConfigManager;

            type = TreeTypeEnum.ArchiveManagement;
            LocalizedFolder lf = new LocalizedFolder("ArchiveLogFolder", "");
            // The folder gets an ID from the manager's generator so it can be looked up by data ID
            // like the other nodes.
            lf.ID = archiveConfigManager.IDGenerator.GetNextId();
            // The log folder must exist, empty, before initialization, which checks this and fills
            // it.
            archiveLogFolderNode = Root.Add(lf);
            InitializeFromArchiveConfigManager(archiveConfigManager);
        }

        public BaseNode ArchiveLogFolderNode
        {
            get { return archiveLogFolderNode; }
        }

        private void InitializeFromArchiveConfigManager(ArchiveConfigManager archiveConfigManager)
        {
            #region Sanity check

            if(archiveConfigManager == null)
            {
                throw new ArgumentNullException("archiveConfigManager");
            }

            if(Root == null)
            {
                throw new InvalidOperationException("A non-null root of the TreeModel is expected");
            }

            // An already filled folder would receive the logs a second time, so initialization
            // refuses to run twice.
            if(archiveLogFolderNode == null || archiveLogFolderNode.Children.Count != 0)
            {
                throw new InvalidOperationException("archiveLogFolderNode is not valid");
            }
            #endregion


            // The archive configuration goes directly under the root, beside the log folder; each
            // available archive log becomes a child of the folder.
            Root.Add(archiveConfigManager.ArchiveConfig);
            foreach(ArchiveLog logItem in archiveConfigManager.AvailableArchiveLog)
            {
                archiveLogFolderNode.Add(logItem);
            }
        }

        #region IFixedTree Members

        /// <summary>
        /// Returns false always - we don't allow manipulation of this fixed tree.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="child"></param>
        /// <returns></returns>
        public override bool IsAllowedAdd(BaseNode parent, BaseNode child)
        {
            //Return false always - we don't allow manipulation of this fixed tree.
            return false;
        }

        /// <summary>
        /// Returns false always - we don't allow manipulation of this fixed tree.
        /// </summary>
        /// <param name="nodeToBeMoved"></param>
        /// <param name="sourceNode"></param>
        /// <param name="destinationNode"></param>
        /// <returns></returns>
        public override bool IsAllowedMove(BaseNode nodeToBeMoved, BaseNode sourceNode, BaseNode destinationNode)
        {
            //Return false always - we don't allow manipulation of this fixed tree.
            return false;
        }

        /// <summary>
        /// Returns false always - we don't allow manipulation of this fixed tree.
        /// </summary>
        /// <param name="nodeToBeRemoved"></param>
        /// <param name="usedByElement"></param>
        /// <returns></returns>
        public override bool IsAllowedRemove(BaseNode nodeToBeRemoved, out ConfigurableElement usedByElement)
        {
            //Return false always - we don't allow manipulation of this fixed tree.
            usedByElement = null;
            return false;
        }

        public override void OnLoad(ProjectBase prj)
        {
        }

        #endregion

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
