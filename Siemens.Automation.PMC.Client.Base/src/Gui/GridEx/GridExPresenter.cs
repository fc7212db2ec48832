using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Data;
using System.Collections;
using Janus.Windows.GridEX;
using log4net;

using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Client.Base.Gui.GridEx {
	/// <summary>
	/// Presents the nodes of a TreeModel as rows of a DataTable shown in a GridEXView, keeps the
	/// rows in step with tree events, and turns cell edits and row drags into project commands.
	/// </summary>
	public class GridExPresenter : IPresenter {

		public static readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// DragOver fires many times while the mouse rests, so scrolling runs only on every 5th
		/// event to keep the grid from jumping.
		/// </summary>
		protected const int SlakefactorForDragDropScrolling = 5;
		/// <summary>
		/// A row expands only after the pointer has stayed on it for at least 20 further DragOver
		/// events, and for up to 40.
		/// </summary>
		protected const int SlakefactorForDragDropExpansion = 20;
		
		private GridEXView gridExView;
		private TreeModel gridExModel;
		private DataTable gridExTable;
		private ArrayList propertyList; // PropertySpec

		protected ProjectContainer gridExProjectContainer;
		
		/// <summary>
		/// Counts DragOver events for both slake factors; it is never reset, and as a uint it wraps
		/// to zero instead of overflowing.
		/// </summary>
		private uint dragDropSlakeCounter = 0;
		protected GridEXRow lastDragOverRowForExpansion = null;
		/// <summary>
		/// Set whenever the shown tree changes or a structure event arrives during a bulk
		/// operation; PopulateTablesUpdate reads and clears it to decide between a full rebuild and
		/// a selection refresh.
		/// </summary>
		protected bool structureChanged;
		/// <summary>
		/// True between BeforeBulkOperation and AfterBulkOperation, so tree events are deferred
		/// instead of rebuilding the grid once per change.
		/// </summary>
		protected bool isSuspendedBulk;

		/// <summary>
		/// This is needed since TreeModel is a superset programmatically and we do not want to call all 
		/// TreePresenters for the GridExPresenter
		/// </summary>
		protected TreePresenter correspondingTreePresenter;

		public GridExPresenter( ProjectContainer activeProjectContainer, TreeModel treeModel ) {
			gridExProjectContainer = activeProjectContainer;
			TreeModel = treeModel;
		}

		#region GetterSetter
		public DataTable GridExTable {
			get {
				return this.gridExTable;
			}
			set {
				this.gridExTable = value;
			}
		}

		public ArrayList PropertyList {
			get {
				return this.propertyList;
			}
			set {
				this.propertyList = value;
			}
		}

		/// <summary>
		/// Handlers are removed before the container and model are swapped, so none stays attached
		/// to the old objects.
		/// </summary>
		public virtual void Refresh( ProjectContainer projectContainer, TreeModel treeModel ) {
			UnregisterAll();
			this.gridExProjectContainer = projectContainer;
			TreeModel = treeModel;
			RegisterAll();
		}


		protected virtual TreeModel TreeModel {
			get {
				return gridExModel;
			}
			set {
				// Assigning the same model again keeps the handlers and the shown rows as they
				// are.
				if ( object.ReferenceEquals( gridExModel, value ) ) {
					// The Tree has not changed
					return;
				}

				// Handlers must come off the old model before gridExModel is replaced, or they
				// could never be removed.
				UnregisterAll();

				if ( GridExTable != null )  {
					// Clear the GridEx first
					GridExTable.Clear();
					GridExView.Refresh();
				}

				// Forces the next PopulateTablesUpdate to rebuild the table, even when the root
				// node ID matches.
				structureChanged = true;
				correspondingTreePresenter = null;
				gridExModel = value;

				if ( value != null ) {
					RegisterAll();
				}
			}
		}

		public GridEXView GridExView {
			get {
				return gridExView;
			}
			set {
				// The drag events live on the view's inner View control, so handlers are moved to
				// the new view.
				UnregisterAll();
				gridExView = value;
				RegisterAll();
				if ( value != null ) {
					// The presenter works on the same DataTable that the view displays, so edits
					// to its rows show in the grid.
					gridExTable = gridExView.TableToShow;
				}
			}
		}

		#endregion

		public virtual void Release() {
			UnregisterAll();
		}

		protected virtual DataTable PopulateTables() {
			return null;
		}

		protected virtual DataTable PopulateTables( BaseNode node ) {
			return null;
		}

		/// <summary>
		/// Removing a handler that was never added does nothing, so this may run at any time.
		/// </summary>
		public virtual void UnregisterAll() {

			if ( gridExProjectContainer != null ) {
				gridExProjectContainer.ProjectCreated -= new ProjectCreatedHandler( ProjectContainer_ProjectCreated );
				gridExProjectContainer.ProjectSaved -= new ProjectSaveHandler( ProjectContainer_ProjectSaved );
				gridExProjectContainer.ProjectClosed -= new ProjectCloseHandler( ProjectContainer_ProjectClosed );
			}

			if ( gridExModel != null ) {
				gridExModel.TreeNodeDataPropertyChanged -= new EventHandler<TreeNodeDataPropertyChangedEventArgs>( GridExModel_TreeNodePropertyChanged );
				gridExModel.TreeStructureChanged -= new EventHandler<TreeStructureChangedEventArgs>( GridExModel_TreeStructureChanged );
				
				gridExModel.BeforeBulkOperation -= new EventHandler( gridExModel_BeforeBulkOperation );
				gridExModel.AfterBulkOperation -= new EventHandler( gridExModel_AfterBulkOperation );
			}


			if ( gridExView != null ) {
				gridExView.UpdateCell -= new UpdatingCellHandler( gridExView_UpdateCell );
				if ( gridExView.View != null ) {
					gridExView.View.DragDrop -= new DragEventHandler( View_DragDrop );
					gridExView.View.DragOver -= new DragEventHandler( View_DragOver );
					gridExView.View.RowDrag -= new RowDragEventHandler( View_RowDrag );
				}
			}
		}

		public virtual void RegisterAll() {
			// Clearing first keeps each handler from being added twice when RegisterAll is called
			// again.
			UnregisterAll();

			if ( gridExProjectContainer != null ) {
				gridExProjectContainer.ProjectCreated += new ProjectCreatedHandler( ProjectContainer_ProjectCreated );
				gridExProjectContainer.ProjectSaved += new ProjectSaveHandler( ProjectContainer_ProjectSaved );
				gridExProjectContainer.ProjectClosed += new ProjectCloseHandler( ProjectContainer_ProjectClosed );
			}
			if ( gridExModel != null ) {
				gridExModel.TreeNodeDataPropertyChanged += new EventHandler<TreeNodeDataPropertyChangedEventArgs>( GridExModel_TreeNodePropertyChanged );
				gridExModel.TreeStructureChanged += new EventHandler<TreeStructureChangedEventArgs>( GridExModel_TreeStructureChanged );

				gridExModel.BeforeBulkOperation += new EventHandler( gridExModel_BeforeBulkOperation );
				gridExModel.AfterBulkOperation += new EventHandler( gridExModel_AfterBulkOperation );
			}

			if ( gridExView != null ) {
				gridExView.UpdateCell += new UpdatingCellHandler( gridExView_UpdateCell );
				if ( gridExView.View != null ) {
					gridExView.View.DragDrop += new DragEventHandler( View_DragDrop );
					gridExView.View.DragOver += new DragEventHandler( View_DragOver );
					gridExView.View.RowDrag += new RowDragEventHandler( View_RowDrag );
				}
			}
		}

		protected virtual void ProjectContainer_ProjectClosed( object sender, EventArgs e ) {
		}

		protected virtual void ProjectContainer_ProjectSaved( object sender, EventArgs e ) {
		}

		protected virtual void ProjectContainer_ProjectCreated( object sender, EventArgs e ) {
		}

		protected virtual bool DoCommand( BaseNode baseNodeOfSource, ProjectTypeEnum projectTypeOfSource, TreeTypeEnum treeModelTypeOfSource, Guid projectGuidOfSource, TreeModel treeModelOfSource, 
		                                 bool isInterProcessCommunication, 
		                                 BaseNode baseNodeOfDestination, TreeModel treeModelOfDestination,
		                                 TreeModelCommandEnum doCommand, bool checkOnly )
		{
			// No tree presenter is known, so every command, including the checkOnly probes from
			// DragOver, is refused.
			if (correspondingTreePresenter == null) return false;

			return correspondingTreePresenter.DoCommand( baseNodeOfSource, projectTypeOfSource, treeModelTypeOfSource, projectGuidOfSource, treeModelOfSource, isInterProcessCommunication,
			                                  baseNodeOfDestination, treeModelOfDestination, doCommand, checkOnly );
		}

		protected virtual bool DoCommand( List<BaseNode> baseNodeOfSourceList, ProjectTypeEnum projectTypeOfSource, TreeTypeEnum treeModelTypeOfSource, Guid projectGuidOfSource, TreeModel treeModelOfSource,
		                                  bool isInterProcessCommunication,
		                                  BaseNode baseNodeOfDestination, TreeModel treeModelOfDestination,
		                                  TreeModelCommandEnum doCommand, bool checkOnly)
		{
			if (correspondingTreePresenter == null) return false;

			return correspondingTreePresenter.DoCommand( baseNodeOfSourceList, projectTypeOfSource, treeModelTypeOfSource, projectGuidOfSource, treeModelOfSource, isInterProcessCommunication,
			                                  baseNodeOfDestination, treeModelOfDestination, doCommand, checkOnly );
		}

		protected DataTable PopulateTablesUpdate() {
			return PopulateTablesUpdate( null );
		}

		/// <summary>
		/// Rebuilds the table or only refreshes the selection, depending on the current root,
		/// newRootBaseNode and structureChanged; a null argument keeps the current root.
		/// </summary>
		protected DataTable PopulateTablesUpdate( BaseNode newRootBaseNode ) {
			BaseNode myCurrentRootNode = null; // The node from which we currently show the information
			// The flag is read and cleared at once, so only one call reacts to a given structure
			// change.
			bool myRebuildGridExWithNewRoot = this.structureChanged;
			this.structureChanged = false;

			// Get an Guid from the gridView
			if ( (this.GridExTable != null) && (this.GridExTable.Columns.Contains( "ParentID" ) == true)
			                 && (this.GridExTable.Columns.Contains( "Guid" ) == true) && (TreeModel != null) ) {
				foreach ( DataRow row in this.GridExTable.Rows ) {
					// The root row is the only row whose ParentID is not an int (it holds DBNull),
					// and its Guid column holds the node's data ID.
					if ( row["ParentID"].GetType() != typeof( int ) ) {
						myCurrentRootNode = TreeModel.GetNodeWithDataID( (int) row["Guid"] );
						break;
					}
				}
			} else {
				// Without the expected columns or a model, the table cannot be searched for a
				// root, so a fresh empty table is filled. With a null TreeModel this goes on to
				// the PopulateTables overrides.
				gridExTable = gridExView.GetEmptyTable;
				if ( newRootBaseNode == null ) {
					return PopulateTables();
				} else {
					return PopulateTables( newRootBaseNode );
				}
			}
	
			if ( myCurrentRootNode == null ) {
				// No root found so build the tables from scratch
				this.gridExTable = gridExView.GetEmptyTable;
				if ( newRootBaseNode == null ) {
					return PopulateTables();
				} else {
					return PopulateTables( newRootBaseNode );
				}
			} else {
				// The roots are both not null
				// Check if we have the same root and if we carry out a bulk update
				if ( ( newRootBaseNode != null ) && ( myCurrentRootNode.Data.ID == newRootBaseNode.Data.ID ) ) {
					// The same root, with no structure change since the last build, needs only a
					// selection refresh, not a rebuild.
					if ( myRebuildGridExWithNewRoot ) {
						// The structure has changed - rebuild the ListView
						myCurrentRootNode = newRootBaseNode;
					} else {
						// The Structure has not changed - so update only the selection
						gridExView.TriggerSelectionHasChanged();
						return this.GridExTable;
					}
				}

				// The roots are both not null and are not equal
				if ( ( newRootBaseNode != null ) && ( myCurrentRootNode.Data.ID != newRootBaseNode.Data.ID ) ) {
					myCurrentRootNode = newRootBaseNode;
				}

				// Build a new table according to the new TreeNode
				this.gridExTable = gridExView.GetEmptyTable;
				PopulateTables( myCurrentRootNode );
				return this.GridExTable;
			}

		}

		/// <summary>
		/// Returns false only when the edit was refused with a reported error; a PMCException that
		/// was only shown still returns true.
		/// </summary>
		protected virtual bool gridExView_UpdateCell( object sender, object previousValue, object newValue, object guid, object entity, string propKey ) {
			bool returnValue = true;
			// DBNull cells become empty strings, so the update command compares and stores "" and
			// not DBNull.
			if ( newValue is DBNull ) {
				newValue = "";
			}

			if ( previousValue is DBNull ) {
				previousValue = "";
			}

			CommandBase cmd = CommandFactory.getUpdateCommand( this.gridExProjectContainer.Project, (ConfigurableElement) entity, propKey, newValue, previousValue );
			if ( cmd != null ) {
				try {
					gridExProjectContainer.Project.CommandManager.ExecuteCommand( cmd );
				} catch ( TargetInvocationException ex ) {    // since we invoked this command it is wrapped in a TargetInvocationException
					// A duplicate name is logged as well as shown, then the edit is refused.
					if ( ex.InnerException is EntityNameException ) {
						// dont show the exception that comes from the command (this name can not be shown since its already taken
						string messageTemplate = Siemens.Automation.PMC.Properties.Resources.expDuplicateObjectName; // "Name {0} is already assigned to another object.";
						string message = string.Format( messageTemplate, newValue );

						// create and publish the error because until this point the exception was hidden
						ExceptionService.HandleException( ex.InnerException );
						ExceptionService.Show( message );
						returnValue = false;
					} else if ( ex.InnerException is PMCException ) {
						// For all other PMCExceptions return with cutted stack
						ExceptionService.Show( ex.InnerException.Message );
					} else {
						string innerMessage = null;
						if ( ex.InnerException != null ) {
							innerMessage = ex.InnerException.Message;
						}

						string messageTemplate = Siemens.Automation.PMC.Properties.Resources.expPropertyIsNotValid;
						// The template is formatted without arguments, so it must not contain
						// placeholders.
						string message = string.Format( messageTemplate );

						if ( innerMessage != null ) {
							ExceptionService.ShowMessageAndDetails( message, innerMessage, ex.InnerException, false );
						} else {
							ExceptionService.Show( message );
						}
						returnValue = false;
					}
				} catch ( PMCException ex ) {
					// For all other PMCExceptions return with cutted stack
					ExceptionService.Show( ex.Message );
				}
			}
			return returnValue;
		}


		private void GridExModel_TreeStructureChanged( object sender, TreeStructureChangedEventArgs e ) {
			// During a bulk operation the rebuild is postponed to AfterBulkOperation.
			if ( isSuspendedBulk ) {
				structureChanged = true;
				return;
			}
			PopulateTablesUpdate();
			
		}

		private void GridExModel_TreeNodePropertyChanged( object sender, TreeNodeDataPropertyChangedEventArgs e ) {
			// A full rebuild is already pending, so patching single cells would be wasted work.
			if ( isSuspendedBulk && structureChanged ) {
				return;
			}

			// Several trees may raise this event, and only changes from the tree shown here may
			// touch these rows.
			if ( !object.ReferenceEquals( sender, TreeModel ) ) {
				// The Event was triggered from another tree - do not refresh the gridEx
				return;
			}
			if ( e.propertyChangedEventArgs.ChangeType == ChangeTypeEnum.Propertychanged  ) {
				DataRow row = null;
				
				// Get the Row from the List of DataRows but reduce the Column Set to a list of DataRows
				// THIS IS TRICKY! Unfortunately the datatable supports more columns than the ListView constructed 
				//				  in the tab adapter
				//                In the line below we update only an Item in the GridExTable - that contains all Information -
				//				 then after that we update the ListView (Control) we need to update the Item with the values 
				//				 from the ListView and to show them
				if ( gridExTable.Columns.Contains( e.propertyChangedEventArgs.propertyName ) ) {
					try  {
						// Rows.Find needs a primary key on the table; when Find throws, the
						// exception is logged and the cell is skipped.
						row = gridExTable.Rows.Find( e.node.Data.ID );
					} catch ( Exception ex ) {
						if ( logger.IsWarnEnabled ) {
							logger.Warn( ex.Message );
						}
					}

					if ( row != null ) {
						row[e.propertyChangedEventArgs.propertyName] = e.propertyChangedEventArgs.NewValue;

						// Update the ListView so the ListView control shows the new Information in the cell
						GridExView.View.UpdateData();
					}
				}
			}
		}

		private void View_DragOver( object sender, DragEventArgs e ) {

			try {
				// The effect starts at None, so every early return refuses the drop.
				e.Effect = DragDropEffects.None;
				
				if ( GridExView.IsMessageGridView ) {
					return;
				}

				if ( GridExView.IsFiltered() ) {
					return;
				}

				TransferContainer tc = e.Data.GetData( typeof( TransferContainer ) ) as TransferContainer;

				// Test if container is of valid type - by ignoring the invalid base nodes
				if ( tc == null || !tc.AreValidBaseNodes() ) {
					return;
				}

				Point pt = GridExView.View.PointToClient( new Point( e.X, e.Y ) );
				int rowPosition = GridExView.View.RowPositionFromPoint( pt.X, pt.Y );
				
				GridEXRow targetRow = GridExView.View.GetRow( rowPosition );
				
				DataRowView drv = null;
				if ( targetRow != null ) {
					drv = targetRow.DataRow as DataRowView;
				}
				BaseNode targetNode = null;
				if ( drv != null ) {
					targetNode = TreeModel.GetNodeWithDataID( (int) drv.Row["Guid"] );
				}

				if ( targetNode != null ) {
					DragDropEffects move = DragDropEffects.None;
					bool isDroppingUnknownType = false;

					// If the things are the same - move them
					if ( tc.TreeModelType == TreeModel.Type && TreeModel.TreeModelDirector != null && TreeModel.TreeModelDirector.ProjectBase != null && TreeModel.TreeModelDirector.ProjectBase.ProjectType == tc.ProjectType ) {
						// True when the source has the same tree type and project type as this
						// grid, which makes Move the starting effect.
						isDroppingUnknownType = true;
					}

					bool isMoveAllowed = false;
					bool isCopyAllowed = false;
					bool isIPCAllowed = false;

					if ( isDroppingUnknownType ) {
						// Identical drag and drop (by default) is a move
						// Only if the Ctrl is pressed down there can be a copy
						move = DragDropEffects.Move;
					} else {
						// If something from another Tree is dropped we want a copy by default
						// Only if the Ctrl is pressed down there can be a move
						move = DragDropEffects.Copy;
					}

					// Only the first node is used to ask for the default effect; the permission
					// checks below use the whole list.
					BaseNode baseNodeOfSouce = tc.GetBaseNodes()[0];
					if ( baseNodeOfSouce.Data.Project != null && targetNode.Data.Project != null ) {
						TreeModelCommandEnum preferred = gridExProjectContainer.Project.CommandManager.GetDefaultDragDrop( tc.TreeModelType, baseNodeOfSouce, baseNodeOfSouce.Data.Project.Guid, this.TreeModel, targetNode ); 
						switch ( preferred )
						{
							case TreeModelCommandEnum.Clone:
								move = DragDropEffects.Copy;
								break;
							case TreeModelCommandEnum.Move:
								move = DragDropEffects.Move;
								break;
						}
					}


					// IPC operation will always be copied as default
					if ( tc.IsInterProcessCommunication() ) {
						move = DragDropEffects.Copy;
					}


					// Both commands are run with checkOnly true, so nothing changes while the drag
					// is only hovering.
					if ( e.AllowedEffect.HasFlag( DragDropEffects.Move ) && this.DoCommand( tc.GetBaseNodes(), tc.ProjectType, tc.TreeModelType, tc.ProjectGuid, tc.GetTreeModel(), 
					                                    tc.IsInterProcessCommunication(), targetNode, this.TreeModel, TreeModelCommandEnum.Move, true ) ) {
						isMoveAllowed = true;
					}

					if ( e.AllowedEffect.HasFlag( DragDropEffects.Copy ) && this.DoCommand( tc.GetBaseNodes(), tc.ProjectType, tc.TreeModelType, tc.ProjectGuid, tc.GetTreeModel(), 
					                                    tc.IsInterProcessCommunication(), targetNode, this.TreeModel, TreeModelCommandEnum.Clone, true ) ) {
						isCopyAllowed = true;
					}

					// KeyState bits: 4 is Shift, 8 is Ctrl, 32 is Alt. When several are held, the
					// later check wins.
					if ( (e.KeyState & 4) == 4 ) {
						// Shift key was pressed -  this is a move operation
						if ( isMoveAllowed ) {
							move = DragDropEffects.Move;
						}
					}

					if ( (e.KeyState & 8) == 8 ) {
						// Ctrl key was pressed -  this is a copy operation
						if ( isCopyAllowed ) {
							move = DragDropEffects.Copy; // Copy
						}
					}

					if ( (e.KeyState & 32) == 32 ) {
						// Alt key was pressed - this is a link operation
						if ( isIPCAllowed ) {
							move = DragDropEffects.Link; // Alt
						}
					}

					// The effect falls back from Link to Move, from Move to Copy, and from Copy to
					// Move, then Link, then None, so only an allowed effect is shown.
					if ( !isIPCAllowed && move == DragDropEffects.Link ) {
						move = DragDropEffects.Move;
					}
					if ( !isMoveAllowed && move == DragDropEffects.Move ) {
						move = DragDropEffects.Copy;
					}
					if ( !isCopyAllowed && move == DragDropEffects.Copy ) {
						if ( isMoveAllowed ) {
							move = DragDropEffects.Move;
						} else if ( isIPCAllowed ) {
							move = DragDropEffects.Link;
						} else {
							move = DragDropEffects.None;
						}
					}
						
					e.Effect = move;
				}

				if ( (dragDropSlakeCounter % SlakefactorForDragDropScrolling) == 0 ) {
					// Show something around the current Position
					// Offset of +1 for background coloring
					GridExView.View.EnsureVisible( rowPosition + 1 );
					GridExView.View.EnsureVisible( rowPosition - 1 );
				}

				// Increment Slake counter
				dragDropSlakeCounter++; 

				// Reset Expansion counter and check if it is null
				if ( lastDragOverRowForExpansion != targetRow ) {
					lastDragOverRowForExpansion = null;
				}

				if ( (dragDropSlakeCounter % SlakefactorForDragDropExpansion) == 0 ) {
					// Implement a slake counter
					if ( lastDragOverRowForExpansion == null ) {
						// the First has changed
						lastDragOverRowForExpansion = targetRow;
					} else {
						// Expand this Row
						lastDragOverRowForExpansion.Expanded = true;
					}
				}

			} catch ( Exception ex ) {
				ExceptionService.Show( ex );
				// The error is shown and then thrown again, so it still reaches the caller of the
				// event.
				throw;
			}
		}

		private void View_DragDrop( object sender, DragEventArgs e ) {
			try {
				Point pt = GridExView.View.PointToClient( new Point( e.X, e.Y ) );
				GridEXRow targetRow = GridExView.View.GetRow( GridExView.View.RowPositionFromPoint( pt.X, pt.Y ) );

				DataRowView drv = null;
				if ( targetRow != null ) {
					drv = targetRow.DataRow as DataRowView;
				}
				BaseNode targetNode = null;
				if ( drv != null ) {
					targetNode = TreeModel.GetNodeWithDataID( (int) drv.Row["Guid"] );
				}


				TransferContainer tc = e.Data.GetData( typeof( TransferContainer ) ) as TransferContainer;
				// Link runs the same Move command as Move.
				if ( e.Effect == DragDropEffects.Link ) {
					DoCommand( tc.GetBaseNodes(), tc.ProjectType, tc.TreeModelType, tc.ProjectGuid, tc.GetTreeModel(), tc.IsInterProcessCommunication(), targetNode, TreeModel, TreeModelCommandEnum.Move, false );
				} else if ( e.Effect == DragDropEffects.Move ) {
					DoCommand( tc.GetBaseNodes(), tc.ProjectType, tc.TreeModelType, tc.ProjectGuid, tc.GetTreeModel(), tc.IsInterProcessCommunication(), targetNode, TreeModel, TreeModelCommandEnum.Move, false );
				} else if ( e.Effect == DragDropEffects.Copy ) {
					DoCommand( tc.GetBaseNodes(), tc.ProjectType, tc.TreeModelType, tc.ProjectGuid, tc.GetTreeModel(), tc.IsInterProcessCommunication(), targetNode, TreeModel, TreeModelCommandEnum.Clone, false );
				}
			} catch ( Exception ex ) {
				ExceptionService.Show( ex );
				throw;
			}
		}

		private void View_RowDrag( object sender, RowDragEventArgs e ) {
			 GridEX gridEx = (GridEX)sender;
			 System.Collections.Generic.List<DataRowView> selectedDataRowViews = new System.Collections.Generic.List<DataRowView>();
			 System.Collections.Generic.List<BaseNode> selectedBaseNodes = new System.Collections.Generic.List<BaseNode>();
			 GridEXSelectedItemCollection selectedRows = gridEx.SelectedItems;

			if ( GridExView.IsMessageGridView ) {
				return;
			}

			 // No selection means there is nothing to drag.
			 if (gridEx.SelectedItems.Count==0)
			 	return; // an empty list 
			 if (selectedRows.Count>1) {
				 foreach (GridEXSelectedItem gridExSelectedItem in selectedRows ) {
				 	GridEXRow row = gridExSelectedItem.GetRow();
				 	if (row == null) return;
				 	DataRowView drv = row.DataRow as DataRowView;
				 	if (drv == null) return;
				 	selectedDataRowViews.Add(drv);
				 }
			 } else {
				 // selectedRows has only one Element so use the CurrentRow
				 GridEXRow row = gridEx.CurrentRow;
				 if (row == null) return;
				 DataRowView drv = row.DataRow as DataRowView;
				 if (drv == null) return;
				 selectedDataRowViews.Add(drv);
			 }

			 // collected the DataRowViews => Now the RowViews have to be transformed into BaseNodes
			 foreach ( DataRowView drv in selectedDataRowViews ) {
			 	BaseNode selectedNode = null;
			 	selectedNode = TreeModel.GetNodeWithDataID( (int) drv.Row[ "Guid" ] );
			 	// When any row has no node, or a node is the root, the whole drag is cancelled.
			 	if (selectedNode == null) return;
			 	if (selectedNode.Parent == null) return;
			 	selectedBaseNodes.Add(selectedNode);
			 }

			 // were all nodes dragged because one of the nodes is the parent of anoter node, don't drag it
			 foreach (BaseNode node in selectedBaseNodes) {
			 	foreach (BaseNode otherNode in selectedBaseNodes) {
			 	 	if (!object.ReferenceEquals(node,otherNode)) {
			 		 	if (node.IsChildOf(otherNode)) return;
			 	 	}
			 	}
			 }
			
			try {
				TransferContainer container = new TransferContainer( TransferContainer.TransferType.DragAndDrop );
				container.SetObjects( this.gridExProjectContainer, new ArrayList( selectedBaseNodes ), TreeModel, false );
			
				gridEx.DoDragDrop( container, DragDropEffects.Move | DragDropEffects.Copy );
			
			} catch ( Exception ex ) {
				ExceptionService.Show( ex );
				throw;
			} finally {
				// The drag data is cleared whatever the outcome, because DoDragDrop blocks until
				// the drop ends.
				TransferContainer.ClearDict( TransferContainer.TransferType.DragAndDrop );
			}
		}

		private void gridExModel_AfterBulkOperation( object sender, EventArgs e ) {
			// The flag is cleared before rebuilding so that events raised during the rebuild are
			// handled normally.
			isSuspendedBulk = false;
			if ( this.structureChanged ) {
				PopulateTablesUpdate();
			}
		}

		private void gridExModel_BeforeBulkOperation( object sender, EventArgs e ) {
			this.isSuspendedBulk = true;
		}

		#region some functions necessary to keep the GridExPresenter consitent with the TreePresenter

		public virtual void SelectionChanged( object sender, TreeViewEventArgs e ) {
			BasePanelPresenter treeViewPanelPresenter = sender as BasePanelPresenter;
			// The tree presenter is cleared first, so a sender that is not a panel presenter
			// leaves no tree presenter set.
			correspondingTreePresenter = null;

			if ( treeViewPanelPresenter != null ) {
				if ( treeViewPanelPresenter.TreePresenter != null && treeViewPanelPresenter.TreePresenter.TreeModel != null ) {
					TreeModel = treeViewPanelPresenter.TreePresenter.TreeModel;
					correspondingTreePresenter = treeViewPanelPresenter.TreePresenter; // needed for dodragdrop

				} else {
					TreeModel = null;
				}
			}

		}
		#endregion

		/// <summary>
		/// Shows the wait cursor until it is disposed.
		/// </summary>
		protected class ShowWaitCursor : IDisposable {
			public ShowWaitCursor() {
				// show the wait cursor
				Cursor.Current = Cursors.WaitCursor;
			}

			#region IDisposable Members

			public void Dispose() {
				// show the default cursor
				Cursor.Current = Cursors.Default;
			}

			#endregion
		}
	}
}
