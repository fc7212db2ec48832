/*
 * Imports a serialized node subtree from storage and attaches it under a given parent node as an
 * undoable command. Execute reads the subtree once, registers the data of every node in it with
 * the parent's project, then adds the subtree to the parent. UnExecute detaches it and unregisters
 * the same data.
 */
using System;
using System.IO;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdImportNode : CommandBase
    {
        #region member
        private static ResourceText typeName = new ResourceText("CmdImportNodeTypeName");
        private BinarySerializer serializer;

        private BaseNode parentNode;
        private BaseNode importedNode;
        private String storagePath;
        private String storageName;
        #endregion

        #region constructors
        public CmdImportNode(BaseNode parentNode, String storagePath, String storageName, object navigationObject) : base(navigationObject)
        {
            if (parentNode == null)
            {
                throw new ArgumentNullException("parentNode");
            }
            // Empty strings are rejected as well, with the same exception type as null.
            if (String.IsNullOrEmpty(storagePath))
            {
                throw new ArgumentNullException("storagePath");
            }
            if (String.IsNullOrEmpty(storageName))
            {
                throw new ArgumentNullException("storageName");
            }

            this.parentNode = parentNode;
            this.storagePath = storagePath;
            this.storageName = storageName;
            this.serializer = new BinarySerializer();
        }
        #endregion

        /// <summary>
        /// Depth-first, pre-order: a node's data is added before its children's, so for a parent
        /// with two children the order is parent, first child, second child.
        /// </summary>
        private void AddEntityIntoProject(BaseNode node, Project project)
        {
            project.AddEntity(node.Data);
            foreach (BaseNode child in node.Children)
            {
                AddEntityIntoProject(child, project);
            }
        }

        private void RemoveEntityFromProject(BaseNode node, Project project)
        {
            project.RemoveEntity(node.Data);
            foreach (BaseNode child in node.Children)
            {
                RemoveEntityFromProject(child, project);
            }
        }

        protected override void Execute()
        {
            // The file is read only on the first Execute; a redo reuses the same node objects, so
            // the entities added again are the ones UnExecute removed.
            if (importedNode == null)
            {
                importedNode = serializer.ImportNode(storagePath, storageName);
            }
            AddEntityIntoProject(importedNode, parentNode.Data.Project as Project);
            parentNode.Add(importedNode);
        }
        protected override void UnExecute()
        {
            // The node is detached before its entities are removed, the reverse of Execute.
            parentNode.Remove(importedNode);
            RemoveEntityFromProject(importedNode, parentNode.Data.Project as Project);
        }

        public override ResourceText TypeName
        {
            get { return CmdImportNode.typeName; }
        }

        public override string ToString()
        {
            return "'Import file " + Path.Combine(this.storagePath, this.storageName) + " to node " + parentNode.ToString() + "'";
        }
    }
}
