using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;

namespace Siemens.Automation.PMC.Client.Base.Gui.GridEx
{
	/// <summary>
	/// Presents the whole project tree, or one subtree, as a flat DataTable whose ParentID column
	/// lets the grid rebuild the hierarchy.
	/// </summary>
	class TariffGridExPresenter : GridExPresenter {

		TariffGridEXView TariffGridEXView;

	    public TariffGridEXView TariffGridView {
	        get { return TariffGridEXView; }
	    }

		public IDGenerator idGenerator = new IDGenerator();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="activeProjectContainer">active ProjectContainer</param>
		public TariffGridExPresenter(ProjectContainer activeProjectContainer) : base(activeProjectContainer, null) {
			gridExProjectContainer = activeProjectContainer;
			TariffGridEXView = new TariffGridEXView();			
			GridExView = TariffGridEXView;
		}

		
		/// <summary>
		/// Fill a new Row in a DataTable, with the a TreeNode content.
		/// </summary>
		/// <param name="gridExNode">The TreeNode which content will be add to the DataTable.</param>
		/// <returns>The DataRow given as reference, with the TreeNode content.</returns>
		private DataRow PopulateTreeRows(BaseNode gridExNode) {
			// Every call builds a new row from GridExTable, so GridExTable must already carry the
			// Guid, TheObject and ParentID columns.
			DataRow gridExNodeRow = GridExTable.NewRow();
			
			// handle the guid separately, since atm we don't know when to update				
			gridExNodeRow["Guid"]        = gridExNode.Data.ID;
			gridExNodeRow["TheObject"]   = gridExNode.Data;

			// list containing all properties
			PropertyList = PropertyAccessor.GetAllProperties(gridExNode.Data);
			
			// for every key, get the corrosponding property and load it to the gridEXNodeRow
			PropertySpec PropertySpec = null;		
			// Only properties whose spec key names a column of GridExTable are copied, so any
			// other property is silently left out of the row.
			foreach (PropertyInfo pi in PropertyList) {		
				try {
					// A failing lookup is reported and that property is skipped, so one bad
					// property does not stop the whole row from being built.
					PropertySpec = PropertyDictionary.getPropertySpec(gridExNode.Data,pi);										
				} catch (Exception ex) {
					PropertySpec = null;
					ExceptionService.HandleException(ex);
				}
				if (PropertySpec != null && GridExTable.Columns.Contains(PropertySpec.Key)) {
					// The cell takes the spec's DefaultValue, so the value shown comes from the
					// PropertySpec rather than straight from the property.
					gridExNodeRow[PropertySpec.Key] = PropertySpec.DefaultValue;
				}
			}
			return gridExNodeRow;
		}

		/// <summary>
		/// Method to set the Values of an TreeView Element to the according DataRows in DataTable.
		/// </summary>
		/// <param name="selectedNode">Root node, that should be added for gridEX presentation.</param>
		/// <returns>DataTable containing the content of the TreeView.</returns>
		private DataTable PopulateRow(BaseNode selectedNode) {

			// The starting node gets no ParentID, so it stays a root row while each descendant
			// points at its parent's ID.
			DataRow gridExNodeRow = PopulateTreeRows(selectedNode);

			if (gridExNodeRow != null) {
				GridExTable.Rows.Add(gridExNodeRow);
			}

			// Rows are added depth first, so every parent row is already in the table before any
			// of its children.
			addUnitRow(selectedNode.Children, selectedNode);

			return GridExTable;
		}
		
		/// <summary>
		/// adds a new row in the gridEX table
		/// </summary>
		/// <param name="children">list of children BaseNodes in the actual treeview</param>
		/// <param name="parent">parent BaseNode in the actual treeview</param>
		private void addUnitRow(IList<BaseNode> children, BaseNode parent) {
			DataRow gridExNodeRow;
			// The loop walks parent.Children, so the children argument has no effect on which
			// nodes are visited.
			foreach (BaseNode child in parent.Children) {
				gridExNodeRow = PopulateTreeRows(child);
				// This is the link the self-referencing grid follows; a child whose parent row is
				// missing would end up as an orphan.
				gridExNodeRow["ParentID"] = parent.Data.ID;
				GridExTable.Rows.Add(gridExNodeRow);
				addUnitRow(child.Children, child);
			}
		}
				
		/// <summary>
		/// Populate the Grid Datasource table.
		/// </summary>
		/// <returns>Datatable containing the Tree elements of the project.</returns>
		protected override DataTable PopulateTables() {
			GridExView.TableToShow = PopulateRow(TreeModel.Root);			
			return GridExTable; 
		}

		/// <summary>
		/// Populate the grid. Should be called after the tariffgridview is loaded.
		/// </summary>
		protected override DataTable PopulateTables(BaseNode node) {
			GridExView.TableToShow = PopulateRow(node);
			return GridExTable;
		}

		/// <summary>
		/// EventHandler for Tree Selection Changes.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The event arguments.</param>
		public override void SelectionChanged(object sender, TreeViewEventArgs e) {
			base.SelectionChanged(sender, e);
			// The base handler runs first, then the grid is refilled from the newly selected node
			// and the view is given the project's medium list.
			PopulateTablesUpdate(e.Node.Tag as BaseNode);
			TariffGridEXView.MediumList = gridExProjectContainer.Project.MediumList;
		}

		protected override void ProjectContainer_ProjectClosed(object sender, System.EventArgs e) {
			// Closing the project shows an empty table, so no rows from the closed project stay
			// visible.
			TariffGridEXView.TableToShow = (TariffGridEXView.GetEmptyTable);
		}
	}
}
