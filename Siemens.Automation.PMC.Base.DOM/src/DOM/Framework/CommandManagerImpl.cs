/*
 * Runs commands with undo and redo: a command is executed, pushed onto an undo stack that is
 * bounded and drops its oldest entry when full, and the redo stack is cleared. Undo pops a
 * command, reverses it and moves it to the redo stack; redo does the opposite. Commands of type
 * CmdTreeModel are bracketed by before/after bulk-operation calls on their tree models, and the
 * bulk state lets a series of commands share one bracket. DoTreeModelCommand checks a move, clone
 * or delete with IsAllowed, builds the matching command and runs it through the same path. Every
 * stack change raises UndoRedoStatusChanged with the new undo/redo flags.
 */
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using System;
using System.Collections.Generic;
using log4net;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
	public class CommandManagerImpl
	{
		/// <summary>
		/// Controls the tree-model bracket: Default opens and closes it, First only opens it, Last
		/// only closes it, and Middle does neither. For a series run as First, Middle, Last,
		/// OnBeforeBulkOperation runs on the first command and OnAfterBulkOperation on the last.
		/// </summary>
		public enum CommandStateInBulkOperation
		{
			Default,
			First,
			Last,
			Middle
		}

		private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Bounded history; when it is full, a push drops the oldest command, so the earliest
		/// actions can no longer be undone.
		/// </summary>
		private StackWithCapacity<CommandBase> undoStack;
		/// <summary>
		/// Unbounded; it only holds commands that were undone since the last new execution.
		/// </summary>
		private Stack<CommandBase> redoStack = new Stack<CommandBase>();
		
		[field: NonSerialized]
		public event EventHandler<UndoRedoStatusChangedEventArgs> UndoRedoStatusChanged;

		public CommandManagerImpl()
		{
			// Capacity comes from the "UndoStackCapacity" setting. If the setting is missing or
			// not positive, the capacity is 50: "20" gives 20, while "0" or "-3" give 50. A
			// non-numeric value makes Convert.ToInt32 throw, so construction fails.
			var appSettings = SPCPreferences.Instance.GetAppSettingsSection();
			if (appSettings.Settings["UndoStackCapacity"] == null)
			{
					undoStack = new StackWithCapacity<CommandBase>(50);
			}
			else if (Convert.ToInt32(appSettings.Settings["UndoStackCapacity"].Value) > 0)
			{
					undoStack = new StackWithCapacity<CommandBase>(Convert.ToInt32(appSettings.Settings["UndoStackCapacity"].Value));
			}
			else
			{
					undoStack = new StackWithCapacity<CommandBase>(50);
			}
		}
		/// <summary>
		/// Public callers always get a complete bracket around the single command.
		/// </summary>
		public void ExecuteCommand(CommandBase command)
		{
			ExecuteCommand(command, CommandStateInBulkOperation.Default);
		}

		/// <summary>
		/// The command is pushed only after it has run. If execution throws, the undo stack is
		/// unchanged, the redo stack keeps its contents and no event is raised.
		/// </summary>
		private void ExecuteCommand(CommandBase command, CommandStateInBulkOperation state)
		{
			logger.Debug("Try to execute Command:" + command);

			ExecuteCommandAndInformTreeModels(command, state);

			logger.Debug("Execution of Command:" + command + " is succeded");

			undoStack.Push(command);

			logger.Debug("Command:" + command + " is pushed into UndoStack");
			// A new action starts a new history branch, so commands undone earlier can no longer
			// be redone.
			redoStack.Clear();

			if (UndoRedoStatusChanged != null)
			{
				UndoRedoStatusChanged(this, new UndoRedoStatusChangedEventArgs(IsUndoPossible(), IsRedoPossible()));
			}
		}

		/// <summary>
		/// On success the bracket is closed only for Default or Last. On an exception,
		/// OnAfterBulkOperation runs for every state, including First and Middle, and the exception
		/// is then rethrown.
		/// </summary>
		private static void ExecuteCommandAndInformTreeModels(CommandBase command, CommandStateInBulkOperation state)
		{
			if ((state == CommandStateInBulkOperation.Default) || (state == CommandStateInBulkOperation.First))
			{
				BeforeBulkOperationOnTreeModels(command);
			}

			try
			{
				command.ExecuteCommand();

				if ((state  == CommandStateInBulkOperation.Default) || (state  == CommandStateInBulkOperation.Last))
				{
					AfterBulkOperationOnTreeModels(command);
				}
			}
			catch
			{
				AfterBulkOperationOnTreeModels(command);
				throw;
			}
		}

		/// <summary>
		/// Undo always uses its own bracket, whatever bulk state the command first ran in. The
		/// finally block closes the bracket even when UnExecuteCommand throws.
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
			// Commands that are not CmdTreeModel have no tree models to notify, so the bracket
			// does nothing for them.
			if (!(command is CmdTreeModel)) return;

			CmdTreeModel cmdTreeModel = command as CmdTreeModel;
			foreach (TreeModel treeModel in cmdTreeModel.TreeModelsToBeRefreshed)
			{
				treeModel.OnBeforeBulkOperation();
			}
		}

		private static void AfterBulkOperationOnTreeModels(CommandBase command)
		{
			if (!(command is CmdTreeModel)) return;

			CmdTreeModel cmdTreeModel = command as CmdTreeModel;
			foreach (TreeModel treeModel in cmdTreeModel.TreeModelsToBeRefreshed)
			{
				treeModel.OnAfterBulkOperation();
			}
		}

		public bool IsRedoPossible()
		{
			return redoStack.Count > 0;
		}

		public bool IsUndoPossible()
		{
			return undoStack.Count > 0;
		}

		public object Redo()
		{
			// An empty redo stack gives null and raises no event.
			if (redoStack.Count > 0)
			{
				logger.Debug("Try to redo the last command");

				CommandBase command = redoStack.Pop();

				logger.Debug("Command:" + command + " is poped from RedoStack");

				if (command != null)
				{
					// Always runs as Default. If it throws, the popped command is on neither
					// stack.
					ExecuteCommandAndInformTreeModels(command, CommandStateInBulkOperation.Default);

					undoStack.Push(command);

					logger.Debug("Command:" + command + " is pushed into UndoStack" + Environment.NewLine);

					if (UndoRedoStatusChanged != null)
					{
						UndoRedoStatusChanged(this, new UndoRedoStatusChangedEventArgs(IsUndoPossible(), IsRedoPossible()));
					}
					// The NavigationObject is returned so the caller can go to the affected
					// object.
					return command.NavigationObject;
				}
			}
			return null;
		}

		public object Undo()
		{
			// Mirrors Redo. An exception from UnExecuteCommandAndInformTreeModels leaves the
			// popped command on neither stack.
			if (undoStack.Count > 0)
			{
				logger.Debug("Try to undo the last command");

				CommandBase command = undoStack.Pop();

				logger.Debug("Command:" + command + " is poped from UndoStack.");

				if (command != null)
				{
					UnExecuteCommandAndInformTreeModels(command);

					redoStack.Push(command);

					logger.Debug("Command:" + command + " is pushed into RedoStack" + Environment.NewLine);

					if (UndoRedoStatusChanged != null)
					{
						UndoRedoStatusChanged(this, new UndoRedoStatusChangedEventArgs(IsUndoPossible(), IsRedoPossible()));
					}

					return command.NavigationObject;
				}
			}
			return null;
		}

		public void Reset()
		{
			undoStack.Clear();
			redoStack.Clear();

			// After the clear both flags are false, so listeners can disable undo and redo.
			if (UndoRedoStatusChanged != null)
			{
				UndoRedoStatusChanged(this, new UndoRedoStatusChangedEventArgs(IsUndoPossible(), IsRedoPossible()));
			}
		}
		 /// <summary>
		 /// This method is executing DD, CD, UD and DELETE,
		 /// It first checks whether a particular operation is allowed or not.
		 /// </summary>
		 /// <param name="treeModelCommandEnum"> Command enum like DD,CD and UD</param>
		 /// <param name="srcParameters">Source Parameters like SrcNode and SrcTreeModel</param>
		 /// <param name="dstParameters">Target Parameters like DstNode and DstTreeModel</param>
		 /// <param name="genericParameters">Generic Parameters like User Message  and User Name</param>
		 /// <returns> TRUE if operation is successfull else FALSE </returns>
		public bool DoTreeModelCommand(TreeModelCommandEnum treeModelCommandEnum, SourceParameters srcParameters, DestinationParameters dstParameters, GenericCommandParameters genericParameters)
		{
			// The destination project is taken from the data of the destination parent node. The
			// source project is known only by its GUID.
			ProjectBase destinationProject = dstParameters.DstParentNode.Data.Project;
			// When ExecuteCommand is false, the call is only a permission query, answered on the
			// last line.
			if (genericParameters.ExecuteCommand)
			{
				if (!IsAllowed(treeModelCommandEnum, srcParameters, dstParameters, genericParameters))
					return false;

				CommandBase cmd = null;
				switch (treeModelCommandEnum)
				{
					//Drag and drop Move
					case TreeModelCommandEnum.Move:
						// A move within the same project and tree type relocates the node.
						if (srcParameters.SrcProjectGuid == destinationProject.Guid && srcParameters.SrcTreeModelType == dstParameters.DstTreeModel.Type)
						{
							cmd = CmdMoveNode.Create(srcParameters.SrcTreeModelType, srcParameters.SrcNode, srcParameters.SrcProjectGuid,
													 dstParameters.DstTreeModel, dstParameters.DstParentNode, genericParameters.ExecuteCommandForSubNodes,
													 true, genericParameters.NavigationObject);
						}
						else if ((srcParameters.SrcProjectGuid == destinationProject.Guid) && (dstParameters.DstTreeModel is CostcenterTree))	
						{
							CmdCreateElementLinkAndCreateNode cmdCreateLink = null;
							// For a folder, the first qualifying child becomes the main command
							// and every later one is added to its sibling list, so one undo entry
							// covers all of them. Qualifying children are measuring points whose
							// medium is not NullMedium, media and supplier agreements. If no child
							// qualifies, cmd stays null and the method returns false.
							if (srcParameters.SrcNode.Data is Folder)
							{
								foreach (BaseNode child in srcParameters.SrcNode.Children)
								{
									if (((child.Data is Siemens.Automation.PMC.Base.DOM.MeasuringPoints.MeasuringPointBase) && !((child.Data as Siemens.Automation.PMC.Base.DOM.MeasuringPoints.MeasuringPointBase).Medium is NullMedium))
										|| (child.Data is Medium) || (child.Data is Siemens.Automation.PMC.Base.DOM.CostCenters.SupplierAgreement))	
									{
										if (cmdCreateLink == null)
										{										
											cmdCreateLink = CmdCreateElementLinkAndCreateNode.Create(destinationProject, dstParameters.DstTreeModel, dstParameters.DstParentNode,
																	child.Data, true, genericParameters.NavigationObject);											
										}
										else
										{											
											cmdCreateLink.CmdCreateLinksForSiblingNodes.Add(CmdCreateElementLinkAndCreateNode.Create(destinationProject,
												dstParameters.DstTreeModel, dstParameters.DstParentNode, child.Data, true, genericParameters.NavigationObject));											
										}
									}									
								}
								cmd = cmdCreateLink;
							}
							else if ((srcParameters.SrcNode.Data is Siemens.Automation.PMC.Base.DOM.MeasuringPoints.MeasuringPointBase) ||	(srcParameters.SrcNode.Data is Medium)
								|| (srcParameters.SrcNode.Data is Siemens.Automation.PMC.Base.DOM.CostCenters.SupplierAgreement))
							{								
								cmd = CmdCreateElementLinkAndCreateNode.Create(destinationProject, dstParameters.DstTreeModel, dstParameters.DstParentNode,
																				srcParameters.SrcNode.Data, true, genericParameters.NavigationObject);
							}
						}
						else
						{
							// Covers the remaining combinations that IsAllowed accepted, such as a
							// HW source into a HardwareTree or an EmsDataTransfer source into an
							// EDTTree.
							cmd = CmdMoveNode.Create(srcParameters.SrcTreeModelType, srcParameters.SrcNode, srcParameters.SrcProjectGuid,
													 dstParameters.DstTreeModel, dstParameters.DstParentNode, genericParameters.ExecuteCommandForSubNodes,
													 true, genericParameters.NavigationObject);
						}
						break;
					//Drag and drop Copy
					case TreeModelCommandEnum.Clone:
						cmd = CmdCloneNode.Create(destinationProject, dstParameters.DstTreeModel, dstParameters.DstParentNode, srcParameters.SrcNode,
													genericParameters.ExecuteCommandForSubNodes, true, genericParameters.NavigationObject);
						break;
					//Delete command
					case TreeModelCommandEnum.Delete:
						
						cmd = CmdDeleteNodeAndRemoveElement.Create(destinationProject, dstParameters.DstTreeModel, srcParameters.SrcNode, srcParameters.SrcNode.Parent,
																	genericParameters.ExecuteCommandForSubNodes, genericParameters.KeepMeasuringPointsDuringDelete,
																	true, genericParameters.NavigationObject);
						break;
				}
				if (cmd != null)
				{
					// Passes the caller's bulk state, so a series of drops can share one
					// tree-model bracket.
					ExecuteCommand(cmd, genericParameters.State);
					return true;
				}
				return false;
			}
			return IsAllowed(treeModelCommandEnum, srcParameters, dstParameters, genericParameters);
		}

		private bool IsAllowed(TreeModelCommandEnum treeModelCommandEnum, SourceParameters srcParameters, DestinationParameters dstParameters, GenericCommandParameters genericParameters)
		{
			ProjectBase destinationProject = dstParameters.DstParentNode.Data.Project;

			// A move is allowed only within the same project, and only for these pairs: the same
			// tree type, HW into HardwareTree, EmsDataTransfer into EDTTree, or any source into a
			// CostcenterTree. Any other move falls through to false.
			if (treeModelCommandEnum == TreeModelCommandEnum.Move)
			{
				//prevent to be moved into itself
				if (ReferenceEquals(srcParameters.SrcNode.Data, dstParameters.DstParentNode.Data))
					return false;

				if ((srcParameters.SrcProjectGuid == destinationProject.Guid && srcParameters.SrcTreeModelType == dstParameters.DstTreeModel.Type) ||
					(srcParameters.SrcProjectGuid == destinationProject.Guid && ((srcParameters.SrcTreeModelType == Datatypes.Enums.Tree.TreeTypeEnum.HW && dstParameters.DstTreeModel is HardwareTree) || (srcParameters.SrcTreeModelType == Datatypes.Enums.Tree.TreeTypeEnum.EmsDataTransfer && dstParameters.DstTreeModel is EDTTree))) ||
					(srcParameters.SrcProjectGuid == destinationProject.Guid && (dstParameters.DstTreeModel is CostcenterTree)))
				{
					return dstParameters.DstTreeModel.IsAllowedMove(srcParameters.SrcNode, srcParameters.SrcNode, dstParameters.DstParentNode);
				}
			}
			else if (treeModelCommandEnum == TreeModelCommandEnum.Clone)
			{
				//prevent to be moved into itself
				if (ReferenceEquals(srcParameters.SrcNode.Data, dstParameters.DstParentNode.Data))
					return false;

				// A Package project may only be cloned into another project between two
				// EmsDataTransfer trees.
				if (srcParameters.SrcProjectType == Datatypes.Enums.ProjectTypeEnum.Package && srcParameters.SrcProjectGuid != destinationProject.Guid)
					if (!(srcParameters.SrcTreeModelType == TreeTypeEnum.EmsDataTransfer && dstParameters.DstTreeModel.Type == TreeTypeEnum.EmsDataTransfer))
						return false;

				// Both alternatives reduce to the same tree type, so a clone across projects
				// passes here just as one within a project does.
				if ((srcParameters.SrcProjectGuid == destinationProject.Guid && srcParameters.SrcTreeModelType == dstParameters.DstTreeModel.Type) ||
					(srcParameters.SrcProjectGuid != destinationProject.Guid && srcParameters.SrcTreeModelType == dstParameters.DstTreeModel.Type))
				{
					return dstParameters.DstTreeModel.IsAllowedAdd(dstParameters.DstParentNode, srcParameters.SrcNode);
				}
			}
			else if (treeModelCommandEnum == TreeModelCommandEnum.Delete)
			{
				ConfigurableElement element;
				
				// The element that blocks removal is handed back through genericParameters so the
				// caller can report it.
				bool returnValue= dstParameters.DstTreeModel.IsAllowedRemove(srcParameters.SrcNode, out element);
				genericParameters.UsedByElement = element;
				return returnValue;
			}
			// Reached for a disallowed move or clone pair and for any other command value.
			return false;
		}

		/// <summary>
		/// This method returns the default action i.e move, clone or delete, to be performed according to the
		/// source and destination project and tree type.
		/// </summary>
		/// <param name="srcTreeModelType">Source tree type</param>
		/// <param name="srcNode">Source node</param>
		/// <param name="srcProjectGuid">source project guid</param>
		/// <param name="dstTreeModel">destination tree model</param>
		/// <param name="dstParentNode">destination parent node</param>
		/// <returns>Returns the action need to be performed on drag and drop of source node</returns>
		public TreeModelCommandEnum GetDefaultDragDrop(TreeTypeEnum srcTreeModelType, BaseNode srcNode, Guid srcProjectGuid, TreeModel dstTreeModel, BaseNode dstParentNode)
		{
			// Returns the action a drop would get. Example: an HW node from the same project
			// dropped on a CostcenterTree gives Move, while a node from another project with a
			// different tree type gives NotAllowed.
			if (srcNode == null) throw new ArgumentNullException("srcNode");
			if (dstTreeModel == null) throw new ArgumentNullException("dstTreeModel");
			if (dstParentNode == null) throw new ArgumentNullException("dstParentNode");

			ProjectBase destinationProject = dstParentNode.Data.Project;
			// Unlike IsAllowed, a same-project drop on a CostcenterTree gives Move only for HW or
			// EmsDataTransfer sources.
			if (srcProjectGuid == destinationProject.Guid)
			{
				if (srcTreeModelType == dstTreeModel.Type ||
					(srcTreeModelType == TreeTypeEnum.HW && dstTreeModel is HardwareTree) ||
					(srcTreeModelType == TreeTypeEnum.EmsDataTransfer && dstTreeModel is EDTTree) ||
					((srcTreeModelType == TreeTypeEnum.HW || srcTreeModelType == TreeTypeEnum.EmsDataTransfer) && dstTreeModel is CostcenterTree))
				{
					return TreeModelCommandEnum.Move;
				}
			}
			else if (srcProjectGuid != destinationProject.Guid)
			{
				// Across projects, only a tree of the same type gives Clone.
				if (srcTreeModelType == dstTreeModel.Type)
				{
					return TreeModelCommandEnum.Clone;
				}
			}
			return TreeModelCommandEnum.NotAllowed;
		}
	}
}
