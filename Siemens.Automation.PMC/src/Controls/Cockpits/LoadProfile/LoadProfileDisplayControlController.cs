/*
 * Keeps a DevExpress tree-list legend and a chart in step for load-profile data. The constructor
 * builds a LegendTree whose layout depends on the device TypeId, and the chart's series are tied
 * to legend entries by parsing the series Tag or first value data member into a
 * LoadProfileChannel. When a legend node's check state changes, SetCheckedState or
 * UpdateCheckedState updates the node, the matching LegendItem and series visibility. They then
 * call UpdateLegend and UpdatePanes, which read that shared checked state to hide dependent
 * min/max entries and to show or hide whole panes. GetColor reads the same LegendItem flags, so it
 * sees whatever state the last update left.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.LoadProfile
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;

	using DevExpress.Utils;
	using DevExpress.XtraCharts;
	using DevExpress.XtraTreeList;
	using DevExpress.XtraTreeList.Nodes;

	using Siemens.Automation.PMC.Business;
	using Siemens.Automation.PMC.Utils;

	/// <summary>
	/// Owns the LegendTree it builds and must be disposed; the TreeList and ChartControl are passed
	/// in and only manipulated.
	/// </summary>
	internal class LoadProfileDisplayControlController : IDisposable
	{
		#region Fields

		/// <summary>
		/// Selects the legend layout in CreateLegendTree and turns on the Sentron3VA series skip in
		/// UpdateCheckedState.
		/// </summary>
		private readonly TypeId m_TypeId;

		private readonly TreeList m_TreeListLegend;

		private readonly ChartControl m_ChartControl;

		/// <summary>
		/// Each LegendItem.Checked is written next to its tree node's Checked, and UpdatePanes and
		/// GetColor read only these item flags.
		/// </summary>
		private readonly LegendTree m_Legend;

		#endregion Fields

		#region Properties

		public LegendTree LegendTree
		{
			get
			{
				return this.m_Legend;
			}
		}

		#endregion Properties

		#region Constructors and Destructors

		/// <summary>
		/// The tree list must already be the control bound to this legend, because nodes are later
		/// mapped back to LegendItem through GetItem.
		/// </summary>
		public LoadProfileDisplayControlController(TypeId typeId, TreeList treeListLegend, ChartControl chartControl)
		{
			this.m_TypeId = typeId;
			this.m_TreeListLegend = treeListLegend;
			this.m_ChartControl = chartControl;

			this.m_Legend = CreateLegendTree(this.m_TypeId);

			// The image list belongs to m_Legend, so it stays valid only until Dispose.
			this.m_TreeListLegend.SelectImageList = this.m_Legend.ImageList;
		}

		#endregion Constructors and Destructors

		#region Public Methods and Operators

		/// <summary>
		/// Disposes the legend tree, whose image list the tree list still references after this
		/// call.
		/// </summary>
		public void Dispose()
		{
			this.m_Legend.Dispose();
		}

		/// <summary>
		/// Chooses a series colour from three facts: min, max or neither; import or not; and
		/// whether its legend entry is checked.
		/// </summary>
		public Color GetColor(Series series)
		{
			LoadProfileChannel channel = GetChannel(series);
			// First throws when no legend item matches the channel's legend channel, unlike
			// GetLegendItem, which falls back to LegendItem.Empty.
			bool isChecked = this.m_Legend.Items.First(x => x.Id == channel.GetLegendChannel()).Checked;

			// Example: an unchecked min export series gets Color.Transparent, and an unchecked min
			// import series gets the plain import colour.
			if (channel.IsMin())
			{
				if (isChecked)
				{
					if (channel.IsImport())
					{
						return SiemensColor.LoadProfileMinImport;
					}

					return SiemensColor.LoadProfileMinExport;
				}

				if (channel.IsImport())
				{
					return SiemensColor.LoadProfileImport;
				}

				return Color.Transparent;
			}

			// The unchecked max case is the reverse of min: import becomes transparent and export
			// keeps the plain export colour.
			if (channel.IsMax())
			{
				if (isChecked)
				{
					if (channel.IsImport())
					{
						return SiemensColor.LoadProfileMaxImport;
					}

					return SiemensColor.LoadProfileMaxExport;
				}

				if (channel.IsImport())
				{
					return Color.Transparent;
				}

				return SiemensColor.LoadProfileExport;
			}

			// Channels that are neither min nor max get the plain import or export colour whatever
			// their checked state.
			if (channel.IsImport())
			{
				return SiemensColor.LoadProfileImport;
			}

			return SiemensColor.LoadProfileExport;
		}

		/// <summary>
		/// A non-null Tag takes priority, so a series can carry a channel that differs from its
		/// data member name.
		/// </summary>
		public LoadProfileChannel GetChannel(Series series)
		{
			if (series.Tag != null)
			{
				return series.Tag.ToString().Parse<LoadProfileChannel>();
			}

			// Requires at least one value data member whose name parses as a LoadProfileChannel.
			return series.ValueDataMembers[0].Parse<LoadProfileChannel>();
		}

		/// <summary>
		/// Applies one check state to every legend node whose item id is among the channels; an
		/// empty channels array changes no node but still reruns the legend and pane updates.
		/// </summary>
		public void SetCheckedState(CheckState checkState, params LoadProfileChannel[] channels)
		{
			foreach (TreeListNode node in this.m_TreeListLegend.GetAllNodes())
			{
				LegendItem item = node.GetItem<LegendItem>();
				if (!channels.Contains(item.Id))
				{
					continue;
				}

				this.m_TreeListLegend.SetNodeCheckState(node, checkState, true);
				// For Indeterminate this first stores false, but the UpdateCheckedState call below
				// then stores true, because only Unchecked counts as off.
				item.Checked = checkState == CheckState.Checked;
				UpdateCheckedState(node, checkState != CheckState.Unchecked);
			}

			this.UpdateLegend();
			this.UpdatePanes();
		}

		/// <summary>
		/// Handles a user check change, so treeListLegend should call it after the node's
		/// CheckState has changed.
		/// </summary>
		public void UpdateCheckedState(TreeListNode legendNode)
		{
			this.UpdateCheckedState(legendNode, legendNode.CheckState != CheckState.Unchecked);

			// The first call has just set legendNode.Checked, so every descendant gets that same
			// value; an indeterminate node therefore checks its whole subtree.
			foreach (TreeListNode child in legendNode.GetAllChildNodes())
			{
				this.UpdateCheckedState(child, legendNode.Checked);
			}

			this.UpdateLegend();
			this.UpdatePanes();

			this.m_ChartControl.Refresh();
		}

		#endregion Public Methods and Operators

		#region Methods

		/// <summary>
		/// PAC2200 devices get energy and tariff-energy groups only, and every other type gets
		/// power groups.
		/// </summary>
		private static LegendTree CreateLegendTree(TypeId typeId)
		{
			LegendTreeBuilder builder = new LegendTreeBuilder();

			// Two tariffs, each with import and export leaves, sit under ActiveEnTariff beside the
			// ActiveEnergy import/export pair.
			if (typeId == TypeId.PAC2200)
			{
				builder.Add(
					LoadProfileChannel.ActiveEnergy, 
					new LegendTreeBuilder().Add(LoadProfileChannel.ActiveEnergyImport, false)
										   .Add(LoadProfileChannel.ActiveEnergyExport, false))
					   .Add(
						   LoadProfileChannel.ActiveEnTariff, 
						   new LegendTreeBuilder().Add(
							   LoadProfileChannel.ActiveEnTariff1, 
							   new LegendTreeBuilder().Add(LoadProfileChannel.ActiveEnImportT1, false)
													  .Add(LoadProfileChannel.ActiveEnExportT1, false))
												  .Add(
													  LoadProfileChannel.ActiveEnTariff2, 
													  new LegendTreeBuilder().Add(
														  LoadProfileChannel.ActiveEnImportT2, 
														  false)
																			 .Add(
																				 LoadProfileChannel.ActiveEnExportT2, 
																				 false)));
			}
			else
			{
				// Active and reactive power have Cumulated and Average import/export subtrees plus
				// min and max entries. For Sentron3VA, default(LoadProfileChannel) is added in
				// place of each min/max channel.
				builder.Add(
					LoadProfileChannel.ActivePower, 
					new LegendTreeBuilder()
						   .Add(
							   LoadProfileChannel.CumulatedActivePower, 
							   new LegendTreeBuilder().Add(
								   LoadProfileChannel.CumulatedActivePowerImport, 
								   false)
													  .Add(
														  LoadProfileChannel.CumulatedActivePowerExport, 
														  false))
						   .Add(
							   LoadProfileChannel.AverageActivePower, 
							   new LegendTreeBuilder().Add(LoadProfileChannel.AverageActivePowerImport, false)
													  .Add(LoadProfileChannel.AverageActivePowerExport, false))
						   .Add(
							   typeId == TypeId.Sentron3VA
								   ? default(LoadProfileChannel)
								   : LoadProfileChannel.MinValueActivePower, 
							   true)
						   .Add(
							   typeId == TypeId.Sentron3VA
								   ? default(LoadProfileChannel)
								   : LoadProfileChannel.MaxValueActivePower, 
							   true))
					   .Add(
						   LoadProfileChannel.ReactivePower, 
						   new LegendTreeBuilder()
							   .Add(
								   LoadProfileChannel.CumulatedReactivePower, 
								   new LegendTreeBuilder().Add(
									   LoadProfileChannel.CumulatedReactivePowerImport, 
									   false)
														  .Add(
															  LoadProfileChannel.CumulatedReactivePowerExport, 
															  false))
							   .Add(
								   LoadProfileChannel.AverageReactivePower, 
								   new LegendTreeBuilder().Add(
									   LoadProfileChannel.AverageReactivePowerImport, 
									   false)
														  .Add(
															  LoadProfileChannel.AverageReactivePowerExport, 
															  false))
							   .Add(
								   typeId == TypeId.Sentron3VA
									   ? default(LoadProfileChannel)
									   : LoadProfileChannel.MinValueReactivePower, 
								   true)
							   .Add(
								   typeId == TypeId.Sentron3VA
									   ? default(LoadProfileChannel)
									   : LoadProfileChannel.MaxValueReactivePower, 
								   true))
					   .Add(
						   LoadProfileChannel.ApparentPower, 
						   new LegendTreeBuilder().Add(LoadProfileChannel.CumulatedApparentPower, true)
												  .Add(LoadProfileChannel.AverageApparentPower, true)
												  .Add(
													  typeId == TypeId.Sentron3VA
														  ? default(LoadProfileChannel)
														  : LoadProfileChannel.MinValueApparentPower, 
													  true)
												  .Add(
													  typeId == TypeId.Sentron3VA
														  ? default(LoadProfileChannel)
														  : LoadProfileChannel.MaxValueApparentPower, 
													  true))
					   .Add(
						   LoadProfileChannel.PowerFactor, 
						   new LegendTreeBuilder()
							   .Add(LoadProfileChannel.PowerFactorImport, true)
							   .Add(LoadProfileChannel.PowerFactorExport, true));
			}

			// The tree exists only after all nested builders have been added to the outer one.
			return builder.Tree;
		}

		/// <summary>
		/// Maps the channel through GetLegendChannel before the lookup, so several channels can
		/// share one legend item; returns LegendItem.Empty instead of throwing.
		/// </summary>
		internal LegendItem GetLegendItem(LoadProfileChannel channel)
		{
			LegendItem item = this.m_Legend.Items.FirstOrDefault(x => x.Id == channel.GetLegendChannel());
			if (item == null)
			{
				return LegendItem.Empty;
			}

			return item;
		}

		/// <summary>
		/// Compares node ids with the channel as given, without GetLegendChannel, and throws when
		/// no node has that id.
		/// </summary>
		private TreeListNode GetLegendNode(LoadProfileChannel channel)
		{
			return this.m_TreeListLegend.GetAllNodes()
					   .First(x => x.GetItem<LegendItem>().Id == channel);
		}

		/// <summary>
		/// Matches on a substring of the first data member name, so CumulatedActivePower also
		/// selects CumulatedActivePowerImport and CumulatedActivePowerExport series.
		/// </summary>
		private IEnumerable<Series> GetSeries(LoadProfileChannel channel)
		{
			return this.m_ChartControl.Series.AsEnumerable()
					   .Where(x => x.ValueDataMembers[0].Contains(channel.ToString()))
					   .Cast<Series>();
		}

		/// <summary>
		/// The pattern is unanchored and '.' matches any character, so
		/// "CumulatedM..ValueActivePower" selects both CumulatedMinValueActivePower and
		/// CumulatedMaxValueActivePower series.
		/// </summary>
		private IEnumerable<Series> GetSeries(string channelPattern)
		{
			Regex pattern = new Regex(channelPattern);
			return this.m_ChartControl.Series.Where(x => pattern.IsMatch(x.ValueDataMembers[0]))
					   .Cast<Series>();
		}

		/// <summary>
		/// Sets node and item state, then shows or hides the item's series, leaving min/max series
		/// to UpdateLegend and GetColor.
		/// </summary>
		private void UpdateCheckedState(TreeListNode legendNode, bool isChecked)
		{
			legendNode.Checked = isChecked;

			LegendItem legendItem = legendNode.GetItem<LegendItem>();
			legendItem.Checked = isChecked;

			foreach (Series series in this.GetSeries(legendItem.Id))
			{
				// On Sentron3VA, series named with "Minimum" keep their current visibility.
				if (this.m_TypeId == TypeId.Sentron3VA && series.Name.Contains("Minimum"))
				{
					continue;
				}

				// A series is left alone when it is named "Maximum" or when the item is itself a
				// min or max channel.
				if (series.Name.Contains("Maximum") || legendItem.Id.IsMin() || legendItem.Id.IsMax())
				{
					continue;
				}

				series.Visible = isChecked;
			}
		}

		/// <summary>
		/// Makes min and max entries depend on their group: when neither the Cumulated nor the
		/// Average entry of a quantity is checked, that quantity's min and max entries are
		/// unchecked too.
		/// </summary>
		private void UpdateLegend()
		{
			// Returns at once when MinValueActivePower resolves to no legend item, because the
			// indexed lookups and GetLegendNode calls below would fail without those nodes.
			if (this.GetLegendItem(LoadProfileChannel.MinValueActivePower).IsEmpty)
			{
				return;
			}

			// Snapshots every node's Checked before the forced unchecks below, so the visibility
			// assignments use the state from before this method ran.
			Dictionary<LoadProfileChannel, bool> checkState =
				this.m_TreeListLegend.GetAllNodes().ToDictionary(x => x.GetItem<LegendItem>().Id, x => x.Checked);

			// Example: with CumulatedActivePower and AverageActivePower both false, the
			// MinValueActivePower and MaxValueActivePower nodes and items are set to unchecked.
			if (!checkState[LoadProfileChannel.CumulatedActivePower]
				&& !checkState[LoadProfileChannel.AverageActivePower])
			{
				this.m_TreeListLegend.SetNodeCheckState(
					this.GetLegendNode(LoadProfileChannel.MinValueActivePower),
					CheckState.Unchecked,
					true);
				this.GetLegendItem(LoadProfileChannel.MinValueActivePower).Checked = false;

				this.m_TreeListLegend.SetNodeCheckState(
					this.GetLegendNode(LoadProfileChannel.MaxValueActivePower),
					CheckState.Unchecked,
					true);
				this.GetLegendItem(LoadProfileChannel.MaxValueActivePower).Checked = false;
			}

			// The Cumulated min/max series follow the Cumulated entry and the Average ones follow
			// Average, whatever the min and max checkboxes show.
			this.GetSeries("CumulatedM..ValueActivePower").ForEach(
				x => { x.Visible = checkState[LoadProfileChannel.CumulatedActivePower]; });
			this.GetSeries("AverageM..ValueActivePower").ForEach(
				x => { x.Visible = checkState[LoadProfileChannel.AverageActivePower]; });

			if (!checkState[LoadProfileChannel.CumulatedReactivePower]
				&& !checkState[LoadProfileChannel.AverageReactivePower])
			{
				this.m_TreeListLegend.SetNodeCheckState(
					this.GetLegendNode(LoadProfileChannel.MinValueReactivePower),
					CheckState.Unchecked,
					true);
				this.GetLegendItem(LoadProfileChannel.MinValueReactivePower).Checked = false;

				this.m_TreeListLegend.SetNodeCheckState(
					this.GetLegendNode(LoadProfileChannel.MaxValueReactivePower),
					CheckState.Unchecked,
					true);
				this.GetLegendItem(LoadProfileChannel.MaxValueReactivePower).Checked = false;
			}

			this.GetSeries("CumulatedM..ValueReactivePower").ForEach(
				x => { x.Visible = checkState[LoadProfileChannel.CumulatedReactivePower]; });
			this.GetSeries("AverageM..ValueReactivePower").ForEach(
				x => { x.Visible = checkState[LoadProfileChannel.AverageReactivePower]; });

			if (!checkState[LoadProfileChannel.CumulatedApparentPower]
				&& !checkState[LoadProfileChannel.AverageApparentPower])
			{
				this.m_TreeListLegend.SetNodeCheckState(
					this.GetLegendNode(LoadProfileChannel.MinValueApparentPower),
					CheckState.Unchecked,
					true);
				this.GetLegendItem(LoadProfileChannel.MinValueApparentPower).Checked = false;

				this.m_TreeListLegend.SetNodeCheckState(
					this.GetLegendNode(LoadProfileChannel.MaxValueApparentPower),
					CheckState.Unchecked,
					true);
				this.GetLegendItem(LoadProfileChannel.MaxValueApparentPower).Checked = false;
			}

			this.GetSeries("CumulatedM..ValueApparentPower").ForEach(
				x => { x.Visible = checkState[LoadProfileChannel.CumulatedApparentPower]; });
			this.GetSeries("AverageM..ValueApparentPower").ForEach(
				x => { x.Visible = checkState[LoadProfileChannel.AverageApparentPower]; });
		}

		/// <summary>
		/// Works out from the LegendItem flags which chart panes are needed; a pane stays visible
		/// if any one of its group's items is checked.
		/// </summary>
		private void UpdatePanes()
		{
			bool activePowerVisible = false;
			bool reactivePowerVisible = false;
			bool apparentPowerVisible = false;
			bool powerFactorVisible = false;
			bool energyVisible = false;
			bool tariffEnergyVisible = false;
			// Group items such as ActivePower and ActiveEnTariff match no case, so only leaf and
			// sub-group entries affect panes.
			foreach (LegendItem item in this.m_Legend.Items)
			{
				switch (item.Id)
				{
					case LoadProfileChannel.CumulatedActivePower:
					case LoadProfileChannel.AverageActivePower:
					case LoadProfileChannel.MinValueActivePower:
					case LoadProfileChannel.MaxValueActivePower:
						activePowerVisible |= item.Checked;
						break;
					case LoadProfileChannel.CumulatedReactivePower:
					case LoadProfileChannel.AverageReactivePower:
					case LoadProfileChannel.MinValueReactivePower:
					case LoadProfileChannel.MaxValueReactivePower:
						reactivePowerVisible |= item.Checked;
						break;
					case LoadProfileChannel.CumulatedApparentPower:
					case LoadProfileChannel.AverageApparentPower:
					case LoadProfileChannel.MinValueApparentPower:
					case LoadProfileChannel.MaxValueApparentPower:
						apparentPowerVisible |= item.Checked;
						break;
					case LoadProfileChannel.PowerFactorImport:
					case LoadProfileChannel.PowerFactorExport:
						powerFactorVisible |= item.Checked;
						break;
					case LoadProfileChannel.ActiveEnergyImport:
					case LoadProfileChannel.ActiveEnergyExport:
						energyVisible |= item.Checked;
						break;
					case LoadProfileChannel.ActiveEnImportT1:
					case LoadProfileChannel.ActiveEnExportT1:
					case LoadProfileChannel.ActiveEnImportT2:
					case LoadProfileChannel.ActiveEnExportT2:
						tariffEnergyVisible |= item.Checked;
						break;
				}
			}

			// Any diagram that is not an XYDiagram leaves the panes unchanged.
			XYDiagram diagram = this.m_ChartControl.Diagram as XYDiagram;
			if (diagram == null)
			{
				return;
			}

			// The active power group uses the default pane and primary Y axis. Panes[0..4] hold
			// reactive, apparent, power factor, energy and tariff energy, each paired with the
			// SecondaryAxesY entry at the same index, so at least five of each are required.
			diagram.DefaultPane.Visible = activePowerVisible;
			diagram.AxisY.Visibility = activePowerVisible ? DefaultBoolean.True : DefaultBoolean.False;
			diagram.AxisY.GridLines.Visible = activePowerVisible;

			diagram.Panes[0].Visible = reactivePowerVisible;
			diagram.SecondaryAxesY[0].Visibility = reactivePowerVisible ? DefaultBoolean.True : DefaultBoolean.False;
			diagram.SecondaryAxesY[0].GridLines.Visible = reactivePowerVisible;

			diagram.Panes[1].Visible = apparentPowerVisible;
			diagram.SecondaryAxesY[1].Visibility = apparentPowerVisible ? DefaultBoolean.True : DefaultBoolean.False;
			diagram.SecondaryAxesY[1].GridLines.Visible = apparentPowerVisible;

			diagram.Panes[2].Visible = powerFactorVisible;
			diagram.SecondaryAxesY[2].Visibility = powerFactorVisible ? DefaultBoolean.True : DefaultBoolean.False;
			diagram.SecondaryAxesY[2].GridLines.Visible = powerFactorVisible;

			diagram.Panes[3].Visible = energyVisible;
			diagram.SecondaryAxesY[3].Visibility = energyVisible ? DefaultBoolean.True : DefaultBoolean.False;
			diagram.SecondaryAxesY[3].GridLines.Visible = energyVisible;

			diagram.Panes[4].Visible = tariffEnergyVisible;
			diagram.SecondaryAxesY[4].Visibility = tariffEnergyVisible ? DefaultBoolean.True : DefaultBoolean.False;
			diagram.SecondaryAxesY[4].GridLines.Visible = tariffEnergyVisible;

			// The X axis is hidden in all six panes first, so that only the panes chosen below
			// show it.
			if (diagram.AxisX.GetVisibilityInPane(diagram.DefaultPane))
			{
				diagram.AxisX.SetVisibilityInPane(false, diagram.DefaultPane);
			}

			if (diagram.AxisX.GetVisibilityInPane(diagram.Panes[0]))
			{
				diagram.AxisX.SetVisibilityInPane(false, diagram.Panes[0]);
			}

			if (diagram.AxisX.GetVisibilityInPane(diagram.Panes[1]))
			{
				diagram.AxisX.SetVisibilityInPane(false, diagram.Panes[1]);
			}

			if (diagram.AxisX.GetVisibilityInPane(diagram.Panes[2]))
			{
				diagram.AxisX.SetVisibilityInPane(false, diagram.Panes[2]);
			}

			if (diagram.AxisX.GetVisibilityInPane(diagram.Panes[3]))
			{
				diagram.AxisX.SetVisibilityInPane(false, diagram.Panes[3]);
			}

			if (diagram.AxisX.GetVisibilityInPane(diagram.Panes[4]))
			{
				diagram.AxisX.SetVisibilityInPane(false, diagram.Panes[4]);
			}

			// Tariff and energy panes each show their own X axis whenever they are visible.
			if (tariffEnergyVisible)
			{
				diagram.AxisX.SetVisibilityInPane(true, diagram.Panes[4]);
			}

			if (energyVisible)
			{
				diagram.AxisX.SetVisibilityInPane(true, diagram.Panes[3]);
			}

			// Among the four power panes only the lowest visible one gets the X axis. Example:
			// with active and reactive power checked and the rest off, only Panes[0] shows it.
			if (powerFactorVisible)
			{
				diagram.AxisX.SetVisibilityInPane(true, diagram.Panes[2]);
			}
			else if (apparentPowerVisible)
			{
				diagram.AxisX.SetVisibilityInPane(true, diagram.Panes[1]);
			}
			else if (reactivePowerVisible)
			{
				diagram.AxisX.SetVisibilityInPane(true, diagram.Panes[0]);
			}
			else if (activePowerVisible)
			{
				diagram.AxisX.SetVisibilityInPane(true, diagram.DefaultPane);
			}
		}

		#endregion Methods
	}
}
