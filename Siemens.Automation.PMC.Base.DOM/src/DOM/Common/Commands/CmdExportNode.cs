/*
 * Wraps the export of one tree node to a file as an undoable command. The constructor checks and
 * stores the node and the target location. Execute writes the node through a BinarySerializer, and
 * UnExecute deletes the export file at that same location, so undo removes what the export
 * produced.
 */
using System;
using System.IO;

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    /// <summary>
    /// The command owns one serializer, created in the constructor, so Execute and UnExecute always
    /// work through the same instance and the same path pair.
    /// </summary>
    public class CmdExportNode : CommandBase
    {
        #region Fields

        static ResourceText typeName = new ResourceText("CmdExportNodeTypeName");

        private BinarySerializer serializer;

        private BaseNode nodeToBeExported;

        private string storagePath;

        private string storageName;
        #endregion
        #region Constructors

        public CmdExportNode(BaseNode node, string storagePath, string storageName, object navigationObject)
            : base(navigationObject)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            // Empty strings are rejected as well as null, and both are reported with
            // ArgumentNullException, because the path and name are later combined into the target
            // file path.
            if (String.IsNullOrEmpty(storagePath))
                throw new ArgumentNullException("storagePath");
            if (String.IsNullOrEmpty(storageName))
                throw new ArgumentNullException("storageName");

            this.nodeToBeExported = node;
            this.storagePath = storagePath;
            this.storageName = storageName;
            
            serializer = new BinarySerializer();
            
            if (serializer == null)
            {
                throw new NullReferenceException("Serializer couldn't be created.");
            }
        }

        #endregion
        #region Overrides from CommandBase

        protected override void Execute()
        {
            serializer.ExportNode(nodeToBeExported, storagePath, storageName);
        }

        /// <summary>
        /// The fields are assigned only in the constructor, so the delete targets exactly the file
        /// name that Execute exported to.
        /// </summary>
        protected override void UnExecute()
        {
            serializer.DeleteExportFile(storagePath, storageName);
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        public override string ToString()
        {
            return "'Export node " + nodeToBeExported.ToString() + 
                " to file " + Path.Combine(storagePath, storageName) + "'";
        }
        #endregion
    }
}
