using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    /// <summary>
    /// Store source parameters for the copy node command.
    /// </summary>
    public class SourceParameters
    {
        /// <summary>
        /// Source Model from where the node is being copied.
        /// </summary>
        private Datatypes.Enums.Tree.TreeTypeEnum srcTreeModelType;

        /// <summary>
        /// Source node being copied.
        /// </summary>
        private Tree.BaseNode srcNode;

        /// <summary>
        /// Source project id.
        /// </summary>
        private Guid srcProjectGuid;

        /// <summary>
        /// Source project type.
        /// </summary>
        private ProjectTypeEnum srcProjectType;

        /// <summary>
        /// Initializes a new instance of the <see cref="SourceParameters"/> class.
        /// </summary>
        /// <param name="srcTreeModelType">Type of the source tree model.</param>
        /// <param name="srcNode">The source node.</param>
        /// <param name="srcProjectGuid">The source project GUID.</param>
        /// <param name="srcProjectType">Type of the source project.</param>
        public SourceParameters( Datatypes.Enums.Tree.TreeTypeEnum srcTreeModelType,
            Tree.BaseNode srcNode,
            System.Guid srcProjectGuid,
            ProjectTypeEnum srcProjectType )
        {
            // The source node, project GUID and types are stored as given and are read-only
            // afterwards, so a copy command sees the source exactly as it was when the command was
            // created.
            this.srcTreeModelType = srcTreeModelType;
            this.srcNode = srcNode;
            this.srcProjectGuid = srcProjectGuid;
            this.srcProjectType = srcProjectType;

        }

        /// <summary>
        /// Gets the type of the source tree model.
        /// </summary>
        /// <value>The type of the source tree model.</value>
        public Datatypes.Enums.Tree.TreeTypeEnum SrcTreeModelType
        {
            get
            {
                return srcTreeModelType;
            }
        }

        /// <summary>
        /// Gets the source node.
        /// </summary>
        /// <value>The source node.</value>
        public BaseNode SrcNode
        {
            get
            {
                return srcNode;
            }
        }

        /// <summary>
        /// Gets the source project GUID.
        /// </summary>
        /// <value>The source project GUID.</value>
        public Guid SrcProjectGuid
        {
            get
            {
                return srcProjectGuid;
            }
        }

        /// <summary>
        /// Gets the type of the source project.
        /// </summary>
        /// <value>The type of the source project.</value>
        public ProjectTypeEnum SrcProjectType
        {
            get
            {
                return srcProjectType;
            }
        }
    }

    /// <summary>
    /// Store destination parameters for the copy node command.
    /// </summary>
    public class DestinationParameters
    {
        /// <summary>
        /// Destination Model where the node is being copied.
        /// </summary>
        private TreeModel dstTreeModel;

        /// <summary>
        /// Destination parent node where the node is being copied.
        /// </summary>
        private BaseNode dstParentNode;

        /// <summary>
        /// Initializes a new instance of the <see cref="DestinationParameters"/> class.
        /// </summary>
        /// <param name="dstTreeModel">The destination tree model.</param>
        /// <param name="dstParentNode">The destination parent node.</param>
        public DestinationParameters( TreeModel dstTreeModel, BaseNode dstParentNode )
        {
            // The destination model and parent node are read-only after construction. The parent
            // node names where copied nodes are placed inside the model.
            this.dstTreeModel = dstTreeModel;
            this.dstParentNode = dstParentNode;
        }

        /// <summary>
        /// Gets the destination tree model.
        /// </summary>
        /// <value>The destination tree model.</value>
        public TreeModel DstTreeModel
        {
            get
            {
                return dstTreeModel;
            }
        }

        /// <summary>
        /// Gets the destination parent node.
        /// </summary>
        /// <value>The destination parent node.</value>
        public BaseNode DstParentNode
        {
            get
            {
                return dstParentNode;
            }
        }
    }
}
