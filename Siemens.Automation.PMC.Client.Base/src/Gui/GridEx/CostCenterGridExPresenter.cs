/*
 * Builds a flat grid table from a cost-center tree, with one row per node of the chosen subtree.
 * Each row is keyed by its Guid, carries the node's data object and fills matching columns from
 * property-spec default values. When the tree selection changes, the base class first switches the
 * tree model. PopulateTablesUpdate then calls PopulateTables(node) here to refill the view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;

namespace Siemens.Automation.PMC.Client.Base.Gui.GridEx
{
	internal class CostCenterGridExPresenter : GridExPresenter
	{
		private CostCenterGridEXView costCenterGridEXView;

		public CostCenterGridEXView CostCenterGridView
		{
			get { return costCenterGridEXView; }
		}
		
		public IDGenerator idGenerator = new IDGenerator ();
		
		public CostCenterGridExPresenter( ProjectContainer activeProjectContainer ) : 
				base(activeProjectContainer, null)
		{	
			gridExProjectContainer = activeProjectContainer;
			costCenterGridEXView = new CostCenterGridEXView();
			// The GridExView setter rewires event handlers to this view and adopts its TableToShow
			// as GridExTable, which the row builders below fill.
			GridExView = costCenterGridEXView;
		}

		private DataRow PopulateTreeRows( BaseNode gridExNode ) {
			DataRow newRow = GridExTable.NewRow();
			newRow[ "Guid" ] = gridExNode.Data.ID;
			newRow[ "TheObject" ] = gridExNode.Data;

			// PropertyList is shared presenter state and is replaced for every node visited.
			PropertyList = PropertyAccessor.GetAllProperties( gridExNode.Data );
			
			PropertySpec ps = null;
			
			object existingValue;
	
			foreach ( System.Reflection.PropertyInfo pi in this.PropertyList ) {
				try {
					ps = PropertyDictionary.getPropertySpec( gridExNode.Data, pi ); 
				} catch ( Exception ex ) {
					ps = null;
					ExceptionService.HandleException( ex );
				}
				
				// A property whose spec lookup threw, or that has no matching column, is skipped
				// and keeps DBNull.
				if ( ps != null ) {
					if ( GridExTable.Columns.Contains( ps.Key ) ) {
						existingValue = ps.DefaultValue;
						newRow[ps.Key] = existingValue;
					}
				}
			}
			return newRow;
		}

		private DataTable PopulateRow( BaseNode selectedNode)
		{
			// The root row gets no ParentID, so PopulateTablesUpdate finds the current root as the
			// row whose ParentID is not an int.
			DataRow myNewRow = PopulateTreeRows( selectedNode);
			if ( myNewRow != null )
				GridExTable.Rows.Add( myNewRow );
			
			addUnitRow(selectedNode.Children,selectedNode);
			return GridExTable;
		}
		
		private void addUnitRow(IList<BaseNode> children, BaseNode parent)
		{
			// Rows are added depth-first, each parent before its children: root R with children A
			// (child A1) and B gives R, A, A1, B.
			foreach (BaseNode node in parent.Children)
			{
				DataRow row = PopulateTreeRows(node);
				row[ "ParentID" ] = parent.Data.ID;
				GridExTable.Rows.Add(row);
				addUnitRow(node.Children,node);
			}
		}
		
		protected override DataTable PopulateTables()
		{
			GridExView.TableToShow = PopulateRow(TreeModel.Root);
			return GridExTable;
		}
		
		protected override DataTable PopulateTables( BaseNode node ) {
			GridExView.TableToShow =  PopulateRow(node);
			return GridExTable;
		}
		
		public override void SelectionChanged( object sender, TreeViewEventArgs e ) {

			base.SelectionChanged(sender, e);
			PopulateTablesUpdate(e.Node.Tag as BaseNode);
			this.costCenterGridEXView.MediumList = this.gridExProjectContainer.Project.MediumList;
		}

		protected override void ProjectContainer_ProjectClosed(object sender, EventArgs e) {
			costCenterGridEXView.TableToShow = costCenterGridEXView.GetEmptyTable;
		}
	}
}
