/*
 * Keeps the undo and redo history for commands and builds the move, clone and delete commands used
 * for tree nodes. Commands run through ExecuteCommandAndInformTreeModels, and undo runs through
 * UnExecuteCommandAndInformTreeModels. Both wrap the command in OnBeforeBulkOperation and
 * OnAfterBulkOperation calls on the tree models that a CmdTreeModel names, so a group of commands
 * can share one refresh when they are given the First, Middle and Last states. A successful
 * execution pushes the command onto a bounded undo stack and empties the redo stack, and Undo and
 * Redo move a command between the two stacks. Each of these stack changes raises
 * UndoRedoStatusChanged.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using log4net;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;
using Siemens.Automation.PMC.Base.DOMPure.Common.Commands;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.Configuration;
using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    /// <summary>
    /// Owns both history stacks, so a command counts as undoable only if it was executed through
    /// this instance.
    /// </summary>
    public class CommandManagerImpl
    {
        /// <summary>
        /// For a bulk of N commands, the caller passes First to the first, Middle to the ones in
        /// between and Last to the final one, so each tree model gets exactly one Before call and
        /// one After call for the whole bulk.
        /// </summary>
        public enum CommandStateInBulkOperation
        {
            /// <summary>command will be executed standalone, OnBeforeBulkOperation and OnAfterBulkOperation will be call in treemodels</summary>
            Default,
            /// <summary>command will be executed first in bulk operation, only OnBeforeBulkOperation will be call in treemodels</summary>
            First,
            /// <summary>command will be executed last in bulk operation, only OnAfterBulkOperation will be call in treemodels</summary>
            Last,
            /// <summary>command will be executed in middle of bulk operation, none of the method will be called in treemodel</summary>
            Middle
        }

        private static readonly ILog logger = LogManager.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Bounded history: when the stack is full, pushing a new command drops the oldest one,
        /// which then can no longer be undone.
        /// </summary>
        private StackWithCapacity<CommandBase> undoStack;

        /// <summary>
        /// Holds the commands that were undone, with the most recent on top, and has no size limit.
        /// </summary>
        private Stack<CommandBase> redoStack = new Stack<CommandBase>();

        /// <summary>
        /// The arguments carry the current results of IsUndoPossible and IsRedoPossible, so
        /// listeners can enable or disable their undo and redo controls.
        /// </summary>
        public event EventHandler<UndoRedoStatusChangedEventArgs> UndoRedoStatusChanged;

        public CommandManagerImpl()
        {
            // The capacity comes from the UndoStackCapacity setting. A missing value gives 50,
            // "20" gives 20, "0" or "-3" gives 50, and a non-numeric value makes Convert.ToInt32
            // throw.
            AppSettingsSection commandStackSection = SPCPreferences.Instance.GetAppSettingsSection();

            if (commandStackSection.Settings["UndoStackCapacity"] == null)
                undoStack = new StackWithCapacity<CommandBase>(50);
            else if (Convert.ToInt32(commandStackSection.Settings["UndoStackCapacity"].Value) > 0)
                undoStack = new StackWithCapacity<CommandBase>(Convert.ToInt32(commandStackSection.Settings["UndoStackCapacity"].Value));
            else
                undoStack = new StackWithCapacity<CommandBase>(50);
        }

        public void ExecuteCommand(CommandBase command)
        {
            ExecuteCommand(command, CommandStateInBulkOperation.Default);
        }

        /// <summary>
        /// DoTreeModelCommand uses this overload to pass a bulk state, while the public overload
        /// always uses Default.
        /// </summary>
        private void ExecuteCommand(CommandBase command, CommandStateInBulkOperation state)
        {
            logger.Debug("Try to execute Command:" + command.ToString());
            // The push comes after execution, so a command that throws never enters the undo stack
            // and the redo stack stays as it was.
            ExecuteCommandAndInformTreeModels(command, state);//order is important
            logger.Debug("Execution of Command:" + command.ToString() + " is succeded");
            undoStack.Push(command);
            logger.Debug("Command:" + command.ToString() + " is pushed into UndoStack");
            // A new command starts a new history branch, so commands undone before it can no
            // longer be redone.
            redoStack.Clear();

            if (this.UndoRedoStatusChanged != null)
                this.UndoRedoStatusChanged(this, new UndoRedoStatusChangedEventArgs(this.IsUndoPossible(), this.IsRedoPossible()));
        }

        public bool IsRedoPossible()
        {
            if (redoStack.Count <= 0)
            {
                return false;
            }
            else
                return true;
        }

        public bool IsUndoPossible()
        {
            if (undoStack.Count <= 0)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Re-executes the most recently undone command and returns its NavigationObject, or
        /// returns null when there is nothing to redo.
        /// </summary>
        public object Redo()
        {
            if (redoStack.Count > 0)
            {
                logger.Debug(@"Try to redo the last command");
                CommandBase cmd = redoStack.Pop();
                logger.Debug("Command:" + cmd.ToString() + " is popped from RedoStack");

                if (cmd != null)
                {

                    // A redo always uses the Default state, so each redo gets its own complete
                    // Before and After pair.
                    ExecuteCommandAndInformTreeModels(cmd,CommandStateInBulkOperation.Default );
                    undoStack.Push(cmd);
                    logger.Debug("Command:" + cmd.ToString() + " is pushed into UndoStack" +
                        Environment.NewLine);
                    if (this.UndoRedoStatusChanged != null)
                        this.UndoRedoStatusChanged(this, new UndoRedoStatusChangedEventArgs(this.IsUndoPossible(), this.IsRedoPossible()));
                    return cmd.NavigationObject;
                }

            }
            return null;
        }

        /// <summary>
        /// Reverts the most recent command and returns its NavigationObject, or returns null when
        /// the undo stack is empty.
        /// </summary>
        public object Undo()
        {
            if (undoStack.Count > 0)
            {
                logger.Debug("Try to undo the last command");
                CommandBase cmd = undoStack.Pop();
                logger.Debug("Command:" + cmd.ToString() + " is poped from UndoStack.");

                if (cmd != null)
                {
                    // If UnExecuteCommand throws, the command has already been popped and is not
                    // pushed onto the redo stack, so it is in neither stack.
                    UnExecuteCommandAndInformTreeModels(cmd);
                    redoStack.Push(cmd);
                    logger.Debug("Command:" + cmd.ToString() + " is pushed into RedoStack" +
                        Environment.NewLine);
                    if (this.UndoRedoStatusChanged != null)
                        this.UndoRedoStatusChanged(this, new UndoRedoStatusChangedEventArgs(this.IsUndoPossible(), this.IsRedoPossible()));
                    return cmd.NavigationObject;
                }
            }
            return null;
        }

        /// <summary>
        /// For example, with Default both notifications fire, with First only Before fires, with
        /// Last only After fires, and with Middle neither fires on success.
        /// </summary>
        private static void ExecuteCommandAndInformTreeModels(CommandBase command, CommandStateInBulkOperation state) 
        {
            if (state == CommandStateInBulkOperation.Default || state == CommandStateInBulkOperation.First)
                BeforeBulkOperationOnTreeModels(command);

            try
            {
                command.ExecuteCommand();
                if (state == CommandStateInBulkOperation.Default || state == CommandStateInBulkOperation.Last)
                    AfterBulkOperationOnTreeModels(command);
            }
            catch
            {
                // On failure, After is called whatever the state, so tree models opened by an
                // earlier First command are closed again. The bare throw then rethrows the
                // exception and keeps its stack trace.
                AfterBulkOperationOnTreeModels(command);
                throw;
            }
        }

        /// <summary>
        /// An undo is always treated as standalone, so it is bracketed by both notifications, and
        /// After also runs when UnExecuteCommand throws.
        /// </summary>
        private static void UnExecuteCommandAndInformTreeModels(CommandBase command)
        {
            BeforeBulkOperationOnTreeModels(command);
            try
            {
                command.UnExecuteCommand();                
            }
            finally
            {
                AfterBulkOperationOnTreeModels(command);
            }
        }

        private static void BeforeBulkOperationOnTreeModels(CommandBase command)
        {
            // Commands that are not CmdTreeModel have no tree models to notify.
            if (command is CmdTreeModel == false)
                return;

            CmdTreeModel cmd = command as CmdTreeModel;
            foreach (TreeModel treeModel in cmd.TreeModelsToBeRefreshed)
            {
                treeModel.OnBeforeBulkOperation();
            }
        }

        private static void AfterBulkOperationOnTreeModels(CommandBase command)
        {
            if (command is CmdTreeModel == false)
                return;

            CmdTreeModel cmd = command as CmdTreeModel;
            foreach (TreeModel treeModel in cmd.TreeModelsToBeRefreshed)
            {
                treeModel.OnAfterBulkOperation();
            }
        }

        /// <summary>
        /// Empties both stacks, for example when the history no longer applies, and reports that
        /// neither undo nor redo is possible.
        /// </summary>
        public void Reset()
        {
            undoStack.Clear();
            redoStack.Clear();

            if (this.UndoRedoStatusChanged != null)
                this.UndoRedoStatusChanged(this, new UndoRedoStatusChangedEventArgs(this.IsUndoPossible(), this.IsRedoPossible()));
        }

        /// <summary>
        /// When genericParameters.ExecuteCommand is false, the method only answers whether the
        /// operation is allowed. Otherwise it checks IsAllowed, builds the matching command and
        /// executes it with genericParameters.State, returning true only if a command ran.
        /// </summary>
        public bool DoTreeModelCommand(TreeModelCommandEnum treeModelCommandEnum,
            SourceParameters srcParameters, DestinationParameters dstParameters, GenericCommandParameters genericParameters)
        {
            // The destination project is always read from DstParentNode, so the parent node must
            // be set even for Delete.
            ProjectBase dstProject = dstParameters.DstParentNode.Data.Project;

            if (genericParameters.ExecuteCommand)
            {

                if (IsAllowed(treeModelCommandEnum, srcParameters, dstParameters, genericParameters) == false)
                    return false; 

                CommandBase command = null;
                switch (treeModelCommandEnum)
                {
                    case TreeModelCommandEnum.Move:
                        // Both branches build the same CmdMoveNode call, so a move across projects
                        // or across tree types is created the same way.
                        if (srcParameters.SrcProjectGuid == dstProject.Guid && srcParameters.SrcTreeModelType == dstParameters.DstTreeModel.Type)
                            command = CmdMoveNode.Create(srcParameters.SrcTreeModelType,
                                srcParameters.SrcNode, srcParameters.SrcProjectGuid,
                                dstParameters.DstTreeModel, dstParameters.DstParentNode,
                                genericParameters.ExecuteCommandForSubNodes, true, genericParameters.NavigationObject);
                        else
                            command = CmdMoveNode.Create(srcParameters.SrcTreeModelType,
                                srcParameters.SrcNode, srcParameters.SrcProjectGuid,
                                dstParameters.DstTreeModel, dstParameters.DstParentNode,
                                genericParameters.ExecuteCommandForSubNodes, true, genericParameters.NavigationObject);
                        break;
                    case TreeModelCommandEnum.Clone:
                        command = CmdCloneNode.Create(dstProject,
                            dstParameters.DstTreeModel, dstParameters.DstParentNode,
                            srcParameters.SrcNode, genericParameters.ExecuteCommandForSubNodes, true,genericParameters.NavigationObject);
                        break;
                    case TreeModelCommandEnum.Delete:
                        // A delete takes its parent from the source node itself, and the
                        // destination parameters only supply the tree model and the project.
                        command = CmdDeleteNodeAndRemoveElement.Create(dstProject,
                            dstParameters.DstTreeModel, srcParameters.SrcNode, srcParameters.SrcNode.Parent,
                            genericParameters.ExecuteCommandForSubNodes, 
                            genericParameters.KeepMeasuringPointsDuringDelete, true, genericParameters.NavigationObject);
                        break;
                }
                if (command != null)
                {
                    ExecuteCommand(command, genericParameters.State);
                    return true;
                }
                // Reached for command kinds other than Move, Clone and Delete, for which no
                // command is built.
                return false;
            }
            else
            {
                // Query mode: no command is created and the stacks are not touched.
                return IsAllowed(treeModelCommandEnum, srcParameters, dstParameters, genericParameters);
            }

        }

        /// <summary>
        /// Suggests the operation for a drop. In the same project, it returns Move when the tree
        /// types match, when a DeviceTree node is dropped on a HardwareTree, or when an EDT node is
        /// dropped on an EDTTree. Across projects, it returns Clone only when the tree types match,
        /// and every other case gives NotAllowed.
        /// </summary>
        public TreeModelCommandEnum GetDefaultDragDrop(TreeTypeEnum srcTreeModelType, BaseNode srcNode, Guid srcProjectGuid, TreeModel dstTreeModel, BaseNode dstParentNode)
        {
            if (srcNode == null)
                throw new ArgumentNullException("srcNode");
            if (dstTreeModel == null)
                throw new ArgumentNullException("dstTreeModel");
            if (dstParentNode == null)
                throw new ArgumentNullException("dstParentNode");
            ProjectBase dstProject = dstParentNode.Data.Project;

            if (srcProjectGuid == dstProject.Guid)
            {
                if ((srcTreeModelType == dstTreeModel.Type) ||
                    (srcTreeModelType == TreeTypeEnum.DeviceTree && dstTreeModel is HardwareTree) ||
                    (srcTreeModelType == TreeTypeEnum.EDT && dstTreeModel is EDTTree))
                    return TreeModelCommandEnum.Move;//default possible
            }
            else if ((srcProjectGuid != dstProject.Guid && srcTreeModelType == dstTreeModel.Type))
            {
                return TreeModelCommandEnum.Clone;//default possible
            }
            return TreeModelCommandEnum.NotAllowed;//no default command possible
        }


        /// <summary>
        /// Applies the rules shared by all callers before a command is built. For Delete it also
        /// passes the blocking element back through genericParameters.UsedByElement.
        /// </summary>
        private bool IsAllowed(TreeModelCommandEnum treeModelCommandEnum, SourceParameters srcParameters,
            DestinationParameters dstParameters, GenericCommandParameters genericParameters)
        {
            ProjectBase dstProject = dstParameters.DstParentNode.Data.Project;

            //CommonRules
            //begin code for all
            if (treeModelCommandEnum == TreeModelCommandEnum.Move)
            {
                // Dropping a node onto the node holding the same data object is rejected.
                if (Object.ReferenceEquals(srcParameters.SrcNode.Data, dstParameters.DstParentNode.Data))
                    return false;

                // Moving a node under one of its own descendants would make the subtree its own
                // parent.
                if (dstParameters.DstParentNode.IsChildOf(srcParameters.SrcNode))
                    return false;
            }
            else if (treeModelCommandEnum == TreeModelCommandEnum.Clone)
            {
                if (Object.ReferenceEquals(srcParameters.SrcNode.Data, dstParameters.DstParentNode.Data))
                    return false;

                if (dstParameters.DstParentNode.IsChildOf(srcParameters.SrcNode))
                    return false;

                // A clone out of a template project into another project is allowed only when both
                // the source tree and the destination tree are EDT.
                if (srcParameters.SrcProjectType == ProjectTypeEnum.Template &&
                    (srcParameters.SrcProjectGuid != dstProject.Guid &&
                    (srcParameters.SrcTreeModelType != TreeTypeEnum.EDT || dstParameters.DstTreeModel.Type != TreeTypeEnum.EDT)))
                    return false;

                // Both alternatives require the same tree type, so this amounts to that test
                // alone. A LocalizedFolder node is never cloned, and other node types are allowed.
                if ((srcParameters.SrcProjectGuid == dstProject.Guid && srcParameters.SrcTreeModelType == dstParameters.DstTreeModel.Type) ||
                    (srcParameters.SrcProjectGuid != dstProject.Guid && srcParameters.SrcTreeModelType == dstParameters.DstTreeModel.Type))
                {
                    if (srcParameters.SrcNode.Data is LocalizedFolder)
                        return false;
                    else
                        return true;
                }
                
                
            }
            else if (treeModelCommandEnum == TreeModelCommandEnum.Delete)
            {
                ConfigurableElement usedByElement;
                // The tree model decides whether removal is possible, and usedByElement names the
                // element that still uses the node when it is not.
                bool isAllowed = dstParameters.DstTreeModel.IsAllowedRemove(srcParameters.SrcNode, out usedByElement);
                genericParameters.UsedByElement = usedByElement;
                return isAllowed;
            }
            //end code for all

            return true;
        }
    }
}
