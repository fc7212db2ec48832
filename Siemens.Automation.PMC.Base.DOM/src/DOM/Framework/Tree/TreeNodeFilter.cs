/*
 * Builds filtered projections of a tree model. Each node whose data matches a filter is copied,
 * together with its ancestors below the root, into a new ProjectionTree that reuses the source
 * data objects. Filters apply in sequence, each working on the previous result, and an empty
 * result stops the run early. Nodes are matched across trees by their data ID. An instance wraps a
 * mutable filter list and delegates to the static Filter.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Common;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    /// <summary>
    /// Filter for <see cref="TreeModel"/>
    /// </summary>
    public class TreeNodeFilter
    {
        /// <summary>
        /// The constructor replaces this initial list with its argument. The filter then uses the
        /// caller's own list, AddFilter changes that list, and a null argument leaves Filters null.
        /// </summary>
        private IList<IConfigurableElementFilter> filters = new List<IConfigurableElementFilter>();


        /// <summary>
        /// Creates the filter with a list of filters
        /// </summary>
        public TreeNodeFilter(List<IConfigurableElementFilter> filters)
        {
            this.filters = filters;
        }

        /// <summary>
        /// Avaliable filters
        /// </summary>
        public IList<IConfigurableElementFilter> Filters
        {
            set { filters = value; }
            get { return filters; }
        }

        /// <summary>
        /// Filter with the filter contained in list
        /// </summary>
        /// <param name="treeModel"></param>
        /// <param name="filterList"></param>
        /// <returns></returns>
        public static TreeModel Filter(TreeModel treeModel, IList<IConfigurableElementFilter> filterList)
        {
            if (filterList == null || filterList.Count == 0)
            {
                // With no filters the input tree itself is returned, not a copy.
                return treeModel;
            }
            ProjectionTree filteredTree = new ProjectionTree(treeModel.Root.Data);
            BaseNode root = treeModel.Root;
            foreach(IConfigurableElementFilter filter in filterList)
            {
                // From the second filter on, the previous result becomes the source and a fresh
                // empty tree is started; the first pass reads the original tree.
                if(filteredTree.Root.Children.Count != 0)
                {
                    root = filteredTree.Root;
                    filteredTree = new ProjectionTree(treeModel.Root.Data);
                }
                FindNodesAccordingtoFilterAndAddIntoTree(root, filteredTree, filter);
                // Once a pass finds nothing, later filters have no nodes to work on, so the empty
                // tree is returned at once.
                if(filteredTree.Root.Children.Count == 0)
                {
                    return filteredTree;
                }
            }
            return filteredTree;
        }

        /// <summary>
        /// Filter the tree passed in accordingly to the filters
        /// </summary>
        public TreeModel Filter(TreeModel treeModel)
        {
            return Filter(treeModel, Filters);
        }

        private void OnAddEvent()
        {
        }

        /// <summary>
        /// Add the filter in the end of the filter list
        /// </summary>
        public void AddFilter(IConfigurableElementFilter newFilter)
        {
            if (newFilter == null)
            {
                throw new ArgumentNullException("newFilter");
            }
            Filters.Add(newFilter);
        }


        /// <summary>
        /// Walks the tree depth-first. For each matching node it rebuilds the path down from the
        /// top-level ancestor, adding only nodes whose data ID is not yet present, so shared
        /// ancestors appear once. Example: a match on C in Root/A/B/C adds A under the new root,
        /// then B under A, then C under B.
        /// </summary>
        private static void FindNodesAccordingtoFilterAndAddIntoTree(BaseNode root, TreeModel filteredTree, IConfigurableElementFilter filter)
        {
            if (root == null)
            {
                throw new ArgumentNullException("root");
            }
            if (filteredTree == null)
            {
                throw new ArgumentNullException("filteredTree");
            }
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }
            foreach (BaseNode node in root.Children)
            {
                if (filter.IsMatch(node.Data))
                {
                    List<BaseNode> baseNodePath = new List<BaseNode>();
                    FindPathBetweenNodeAndRoot(node, baseNodePath);
                    // The path is collected from the node upward, so it is read backwards to
                    // create parents before their children.
                    for (int i = baseNodePath.Count - 1; i >= 0; i--)
                    {
                        BaseNode eachBaseNode = baseNodePath[i];
                        if (!filteredTree.HasNodeWithDataID(eachBaseNode.Data.ID))
                        {
                            BaseNode newBaseNode = new BaseNode(eachBaseNode.Data);
                            BaseNode newBaseNodeParent = null;
                            if (eachBaseNode.Parent != null)
                            {
                                // The parent copy is looked up by data ID in the new tree. If none
                                // is found, the copy is placed directly under the new root.
                                newBaseNodeParent = filteredTree.GetNodeWithDataID(eachBaseNode.Parent.Data.ID);
                                if (newBaseNodeParent != null)
                                {
                                    newBaseNodeParent.Add(newBaseNode);
                                }
                                else
                                {
                                    filteredTree.Root.Add(newBaseNode);
                                }
                            }
                            else
                            {
                                filteredTree.Root.Add(newBaseNode);
                            }
                        }
                    }
                }
                // Recursion also enters matched nodes, so matching descendants are added beneath
                // their already copied ancestors.
                FindNodesAccordingtoFilterAndAddIntoTree(node, filteredTree, filter);
            }
        }

        /// <summary>
        /// Collects the node and its ancestors, nearest first, stopping before the root; a root
        /// node yields an empty path.
        /// </summary>
        private static void FindPathBetweenNodeAndRoot(BaseNode foundNode, List<BaseNode> baseNodePath)
        {
            if (foundNode == null)
            {
                throw new ArgumentNullException("foundNode");
            }
            if (baseNodePath == null)
            {
                throw new ArgumentNullException("baseNodePath");
            }
            if (foundNode.IsRoot())
            {
                return;
            }
            baseNodePath.Add(foundNode);
            FindPathBetweenNodeAndRoot(foundNode.Parent, baseNodePath);
        }


    }
}
