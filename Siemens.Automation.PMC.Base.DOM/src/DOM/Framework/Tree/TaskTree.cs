using System;
using System.Linq;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

using log4net;
using System.Reflection;


namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    /// <summary>
    /// A task tree contains tasks an folders only. 
    /// </summary>

    [Serializable()]
    public class TaskTree : TreeModel
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TaskTree(BaseNode rootNode) : base(rootNode)
        {
            this.type = TreeTypeEnum.Task;
        }

        public TaskTree(ConfigurableElement rootData) : this(new BaseNode(rootData))
        {
        }

        /// <summary>
        /// Adding are not allowed by default. Check if the child node can be added to the parent node.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="child"></param>
        /// <returns></returns>
        public override bool IsAllowedAdd(BaseNode parent, BaseNode child)
        {
            // tasks can only be put into folders.
            if (!base.IsAllowedAdd(parent, child))
            {
                return false;
            }

            if (child.Data.GetType() == typeof(Folder))
            {
                // Da Ordner sub ordner enthalten können, 
                // Müssen wir auch prüfen, ob die subordner inhalte in diesen ordner verschoben werden können.
                // z.b. ordner enthält subordner -> ordner darf nur in einen ordner verschoben werden, in den auch der subordner verschoben werden dürfte.                
                foreach (BaseNode childNode in child.Children)
                {
                    if (!IsAllowedAdd(parent, childNode))
                    {
                        return false;
                    }
                }
            }

            // no tasks can be added to a task;
            if (parent.Data is Task)
            {
                return false;
            }

            if (child.Data.GetType() != typeof(Folder) && !(child.Data is Task))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Moving are not allowed by default. Check if the node can be moved from oldParent to newParent
        /// </summary>
        /// <param name="nodeToBeMoved"></param>
        /// <param name="sourceNode"></param>
        /// <param name="destinationNode"></param>
        /// <returns></returns>
        public override bool IsAllowedMove(BaseNode nodeToBeMoved, BaseNode sourceNode, BaseNode destinationNode)
        {
            if (!base.IsAllowedMove(nodeToBeMoved, sourceNode, destinationNode))
            {
                return false;
            }

            if (nodeToBeMoved.Data.GetType() == typeof(Folder))
            {
                //Da Ordner sub ordner enthalten können, müssen wir auch prüfen, ob die subordner inhalte in diesen ordner 
                //verschoben werden können. z.b. ordner enthält subordner -> ordner darf nur in einen ordner verschoben werden, in den auch der 
                //subordner verschoben werden dürfte.
                foreach (BaseNode node in nodeToBeMoved.Children)
                {
                    if (!IsAllowedMove(node, nodeToBeMoved, destinationNode))
                    {
                        return false;
                    }
                }
            }

            // no tasks can be added to a task;
            if (destinationNode.Data is Task)
            {
                return false;
            }

            if (!(nodeToBeMoved.Data is Folder) && !(nodeToBeMoved.Data is Task))
            {
                return false;
            }

            return true;
        }

        public override bool IsAllowedRemove(BaseNode nodeToBeRemoved, out ConfigurableElement usedByElement)
        {
            usedByElement = null;
            return base.IsAllowedRemove(nodeToBeRemoved, out usedByElement);
        }

        public override void OnLoad(ProjectBase prj)
        {
        }
    }
}
