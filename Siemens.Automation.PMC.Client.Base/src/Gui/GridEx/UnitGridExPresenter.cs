/*
 * Fills the unit grid's table from the project tree. Starting at a given node, it adds one row for
 * that node and then, depth first, one row for every descendant. Each child row carries its
 * parent's ID in ParentID, so the rows form a hierarchy. Common columns come from the node's data,
 * and the type-specific helpers for CapacityUnit, Medium and WorkUnit fill the rest, turning enum
 * Type values into localized text. Closing the project swaps the view to its empty table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;


namespace Siemens.Automation.PMC.Client.Base.Gui.GridEx
{
    /// <summary>
    /// Presenter class for the GridExView
    /// </summary>
    internal class UnitGridExPresenter : GridExPresenter
    {
		#region "Properties"

        /// <summary>
        /// The GridExView Property for the View
        /// </summary>
        public Gui.Workbench.UnitGridEXView UnitGridView
        {
            get { return UnitGridExView; }
        }

		#endregion

		#region "variables"
        /// <summary>
        /// Same instance as the inherited GridExView. It is kept typed so that UnitGridView and
        /// ProjectContainer_ProjectClosed reach it without a cast.
        /// </summary>
        private Gui.Workbench.UnitGridEXView UnitGridExView;
		/// <summary>
		/// The ID Generator
		/// </summary>
        public IDGenerator idGenerator = new IDGenerator();

		#endregion

        /// <summary>
        /// Is the Constructor. Generates the GridExView.
        /// </summary>
        /// <param name="activeProjectContainer"></param>
        public UnitGridExPresenter(ProjectContainer activeProjectContainer)
            : base(activeProjectContainer, null)
        {
            this.gridExProjectContainer = activeProjectContainer;
            this.UnitGridExView = new Gui.Workbench.UnitGridEXView();
            // Base members work through GridExView, so both fields must refer to this one view.
            this.GridExView = this.UnitGridExView;
        }


        /// <summary>
        /// Populates a Single Capacity Unit Row
        /// </summary>
        /// <param name="GridExCapacityUnit"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        private DataRow PopulateSingleCapacityUnitRow(CapacityUnit GridExCapacityUnit, DataRow row)
        {
            row["Designation"] = GridExCapacityUnit.Designation;
            row["IsBaseUnit"] = GridExCapacityUnit.IsBaseUnit;
            // Stores the localized text for the enum value, not the value itself, so the Type
            // column shows readable text.
            row["Type"] = PropertyDictionary.getLocalizedValue(typeof(Siemens.Automation.PMC.Base.Datatypes.Enums.UnitTypeEnum), GridExCapacityUnit.Type);
            row["FactorToBaseUnit"] = GridExCapacityUnit.FactorToBaseUnit;
            row["Description"] = GridExCapacityUnit.Description;
            row["FactorToWorkUnit"] = GridExCapacityUnit.FactorToWorkUnit;
            return row;
        }

        /// <summary>
        /// Medium rows fill only Type, Description and RasterValue, and every other column keeps
        /// what NewRow gave it.
        /// </summary>
        private DataRow PopulateSingleMeduimRow(Medium GridExMedium, DataRow row)
        {
            row["Type"] = PropertyDictionary.getLocalizedValue(typeof(Siemens.Automation.PMC.Base.DOM.Common.Entities.MediumTypeEnum), GridExMedium.Type); 
            row["Description"] = GridExMedium.Description;           
            row["RasterValue"] = GridExMedium.RasterValue;
            return row;
        }

        /// <summary>
        /// Same as the capacity unit helper, but without FactorToWorkUnit.
        /// </summary>
        private DataRow PopulateSingleWorkUnitRow(WorkUnit GridExWorkUnit, DataRow row)
        {
            row["Designation"] = GridExWorkUnit.Designation;
            row["IsBaseUnit"] = GridExWorkUnit.IsBaseUnit;
            row["Type"] = PropertyDictionary.getLocalizedValue(typeof(Siemens.Automation.PMC.Base.Datatypes.Enums.UnitTypeEnum), GridExWorkUnit.Type);
            row["FactorToBaseUnit"] = GridExWorkUnit.FactorToBaseUnit;
            row["Description"] = GridExWorkUnit.Description;
            return row;
        }


        /// <summary>
        /// Calls the single modul row generator for each row or element of a TreeMOdul.
        /// </summary>
        /// <param name="gridExNode"></param>
        private DataRow PopulateUnitRows(BaseNode gridExNode)
        {
            DataRow newRow = null;

            // TheObject holds the entity itself and Guid its ID, set for every node whatever its
            // type.
            newRow = GridExTable.NewRow();
            newRow["TheObject"] = gridExNode.Data;
            newRow["Guid"] = gridExNode.Data.ID;
            newRow["Name"] = gridExNode.Data.Name;
            // The three checks are independent rather than else-if. Data matching more than one
            // type passes through each matching helper in this order, and later ones overwrite
            // shared columns such as Type. Data matching none keeps only the common columns.
            if (gridExNode.Data is CapacityUnit)
            {
                newRow = PopulateSingleCapacityUnitRow(gridExNode.Data as CapacityUnit, newRow);
            }
            if (gridExNode.Data is Medium)
            {
                newRow = PopulateSingleMeduimRow(gridExNode.Data as Medium, newRow);
            }
            if (gridExNode.Data is WorkUnit)
            {
                newRow = PopulateSingleWorkUnitRow(gridExNode.Data as WorkUnit, newRow);
            }

            return newRow;
        }


        /// <summary>
        /// Populates the Rows of the Modul Grid
        /// </summary>
        /// <param name="selectedNode"></param>
        /// <returns></returns>
        private DataTable PopulateUnitTables(BaseNode selectedNode)
        {
            DataRow newRow = PopulateUnitRows(selectedNode);

            // The starting node's row gets no ParentID, which makes it the top of the shown
            // hierarchy.
            if (newRow != null)
            {
                GridExTable.Rows.Add(newRow);
            }
            
            addUnitRow(selectedNode.Children, selectedNode);
            return GridExTable;
        }

        private void addUnitRow(IList<BaseNode> children, BaseNode parent)
        {
            DataRow newRow;
            // A parent's row goes in before its children's rows. For root R with children A, which
            // has child A1, and B, rows are added as R, A, A1, B, with ParentID R for A and B and
            // A for A1.
            foreach (BaseNode node in parent.Children)
            {
                newRow = PopulateUnitRows(node);
                newRow["ParentID"] = parent.Data.ID;
                GridExTable.Rows.Add(newRow);
                addUnitRow(node.Children, node);
            }
        }

        /// <summary>
        //The Standardmethod to Populate the selectedNode, until Project is not selectet.
        /// </summary>
        /// <returns></returns>
        protected override DataTable PopulateTables()
        {
            // Builds from the tree root, so the grid covers the whole project. The table is set on
            // the view here and also returned.
            GridExView.TableToShow = PopulateUnitTables(TreeModel.Root);
            return GridExTable;
        }

        /// <summary>
        /// Populates the selectedNode
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        protected override DataTable PopulateTables(BaseNode node)
        {
            GridExView.TableToShow = PopulateUnitTables(node);
            return GridExTable;
        }

		/// <summary>
		/// Selects a new Node to View the selected content.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        public override void SelectionChanged(object sender, TreeViewEventArgs e)
        {
			// The base handler runs first. The rows for the newly selected node, taken from its
			// Tag, are then set on the view through PopulateTablesUpdate.
			base.SelectionChanged(sender, e);
            GridExView.TableToShow = PopulateTablesUpdate(e.Node.Tag as BaseNode);
        }

        protected override void ProjectContainer_ProjectClosed(object sender, EventArgs e)
        {
            // Shows an empty table so that no rows of the closed project stay visible.
            this.UnitGridExView.TableToShow = this.UnitGridExView.GetEmptyTable;
        }

    }
}
