/*
 * Records where the user is in the client GUI, so that a position can be stored and restored
 * later. It holds a selected object and item, plus two button/selector/panel groups: one for
 * navigation and one for plain selection. Every value is a plain get/set with no checks.
 */
using System;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
	/// <summary>
	/// This class is used to identify the position of the client GUI.
	/// For example searching in type.
	/// </summary>
	public class UIPosition
	{
		private Object selectedObject;
		private Object selectedItem;

		/// <summary>
		/// The navigation trio describes the selection in the navigation area. The trio below holds
		/// the same three kinds of value separately.
		/// </summary>
		private String selectedNavigationButton;
		private String selectedNavigationSelector;
		private BasePanelPresenter.NavigationPanels selectedNavigationPanel;

		private String selectedButton;
		private String selectedSelector;
		private BasePanelPresenter.NavigationPanels selectedPanel;

		/// <summary>
		/// Only the object and item are set here. The strings stay null and both panels keep the
		/// enum's zero value until assigned.
		/// </summary>
		public UIPosition(Object selectedObject, Object selectedItem)
		{
			SelectedObject = selectedObject;
			SelectedItem = selectedItem;
		}

		/// <summary>
		/// Creates an empty position in which every field is at its default.
		/// </summary>
		public UIPosition() {}
		#region public get/set
		public Object SelectedObject
		{
			get
			{
				return selectedObject;
			}
			set
			{
				selectedObject = value;
			}
		}

		public Object SelectedItem
		{
			get
			{
				return selectedItem;
			}
			set
			{
				selectedItem = value;
			}
		}

		public string SelectedNavigationButton
		{
			get
			{
				return selectedNavigationButton;
			}

			set
			{
				selectedNavigationButton = value;
			}
		}

		public string SelectedNavigationSelector
		{
			get
			{
				return selectedNavigationSelector;
			}

			set
			{
				selectedNavigationSelector = value;
			}
		}

		public BasePanelPresenter.NavigationPanels SelectedNavigationPanel
		{
			get
			{
				return selectedNavigationPanel;
			}

			set
			{
				selectedNavigationPanel = value;
			}
		}

		public string SelectedButton
		{
			get
			{
				return selectedButton;
			}

			set
			{
				selectedButton = value;
			}
		}

		public string SelectedSelector
		{
			get
			{
				return selectedSelector;
			}

			set
			{
				selectedSelector = value;
			}
		}

		public BasePanelPresenter.NavigationPanels SelectedPanel
		{
			get
			{
				return selectedPanel;
			}

			set
			{
				selectedPanel = value;
			}
		}

		#endregion
	}
}
