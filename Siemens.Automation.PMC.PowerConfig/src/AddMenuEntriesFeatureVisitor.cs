using System.Collections.Generic;
using DevExpress.XtraBars;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.PowerConfig
{
	/// <summary>
	/// Adds the feature toggles to a menu: a category becomes a sub menu, a feature a check item
	/// that switches it, an action a button that runs it.
	/// </summary>
	internal class AddMenuEntriesFeatureVisitor : IFeatureVisitor
	{
		private readonly Stack<BarSubItem> m_Menus = new Stack<BarSubItem>();

		internal AddMenuEntriesFeatureVisitor(BarSubItem menu)
		{
			m_Menus.Push(menu);
		}

		private BarManager Manager => m_Menus.Peek().Manager;

		public bool VisitFeature(Feature feature)
		{
			if (feature is FeatureCategory || feature is FeatureAction)
			{
				return true;
			}

			var item = new BarCheckItem(Manager, feature.IsActive) { Caption = feature.Text, Hint = feature.Description };
			item.CheckedChanged += (s, e) => feature.IsActive = item.Checked;
			feature.IsActiveEvent += (s, e) => item.Checked = feature.IsActive;
			m_Menus.Peek().AddItem(item);
			return true;
		}

		public bool VisitAction(FeatureAction action)
		{
			var item = new BarButtonItem(Manager, action.Text);
			item.ItemClick += (s, e) => action.Action?.Invoke();
			m_Menus.Peek().AddItem(item);
			return true;
		}

		public bool EnterCategory(FeatureCategory category)
		{
			var subItem = new BarSubItem(Manager, category.Text);
			m_Menus.Peek().AddItem(subItem);
			m_Menus.Push(subItem);
			return true;
		}

		public bool LeaveCategory(FeatureCategory category)
		{
			m_Menus.Pop();
			return true;
		}
	}
}
