using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    public interface ICommandManager
    {
        event EventHandler<UndoRedoStatusChangedEventArgs> UndoRedoStatusChanged;

        bool IsRedoPossible();

        bool IsUndoPossible();

        bool DoTreeModelCommand(TreeModel srcTreeModel, BaseNode srcNode, TreeModel dstTreeModel, BaseNode dstParentNode, TreeModelCommandEnum treeModelCommandEnum, bool executeCommand, bool executeCommandForSubNodes, bool keepMeasuringPointsDuringDelete);


        /// <summary>
        /// Return the configured default move/copy command for drag and drop.
        /// </summary>
        /// <param name="srcTreeModel">The current hightligthed tree model.</param>
        /// <param name="srcNode">The node that was dragged over (or started the drag).</param>
        /// <param name="dstTreeModel">The destination tree model.</param>
        /// <param name="dstParentNode">The destination node.</param>
        /// <returns>A <see cref="TreeModelCommandEnum"/> value.</returns>
        TreeModelCommandEnum GetDefaultDragDrop(TreeModel srcTreeModel, BaseNode srcNode, TreeModel dstTreeModel, BaseNode dstParentNode);

        /// <summary>
        /// Redoes the latest command.
        /// </summary>
        void Redo();

        /// <summary>
        /// Undoes the latest command.
        /// </summary>
        void Undo();

        /// <summary>
        /// Execute a command an appends it to the commands list.
        /// </summary>
        void ExecuteCommand(CommandBase command);

        /// <summary>
        /// Resets the command Manager
        /// </summary>
        void Reset();

    }
}
