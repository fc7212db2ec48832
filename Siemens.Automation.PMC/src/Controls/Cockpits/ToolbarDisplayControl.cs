using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraBars;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.Cockpits;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// Cockpit control of a ToolbarDisplay: one button per ToolbarDisplayItem, in the display's
    /// order; a click runs the command of the shown device that the item names.
    /// </summary>
    public class ToolbarDisplayControl : DisplayControl
    {
        private readonly BarManager m_BarManager;
        private readonly Bar m_Bar;
        private readonly List<IToolbarDisplayItemEnabledStateProvider> m_StateProviders = new List<IToolbarDisplayItemEnabledStateProvider>();
        private Device m_Device;

        public ToolbarDisplayControl(ToolbarDisplay display, bool configurationMode)
            : base(display, configurationMode)
        {
            m_BarManager = new BarManager { Form = this };
            m_Bar = new Bar(m_BarManager, "Toolbar") { DockStyle = BarDockStyle.Top };
            m_BarManager.ForceInitialize();
            if (display != null && display.Items != null)
            {
                // the items the display's XML holds, in their order
                foreach (Business.Properties.Cockpits.ToolbarDisplayItem item in display.Items.OfType<Business.Properties.Cockpits.ToolbarDisplayItem>().Where(x => x.Visible))
                {
                    AddToolbarElement(m_Bar.ItemLinks.Count, item, null);
                }
                if (display.Maximized)
                {
                    // a maximized toolbar is a bar across the top of its cockpit, as high as its strip
                    Dock = System.Windows.Forms.DockStyle.Top;
                    Height = Controls.OfType<System.Windows.Forms.ToolStrip>().Sum(x => x.Height);
                }
            }
        }

        /// <summary>
        /// An item with a state provider is enabled as its provider tells for the shown device.
        /// </summary>
        public override void ShowItem(ProjectItem item)
        {
            m_Device = item as Device;
            CloseStateProviders();
            foreach (BarItemLink link in m_Bar.ItemLinks.Cast<BarItemLink>().ToList())
            {
                var toolbarItem = link.Item.Tag as Business.Properties.Cockpits.ToolbarDisplayItem;
                IToolbarDisplayItemEnabledStateProvider provider = toolbarItem == null || string.IsNullOrEmpty(toolbarItem.StateProvider) ? null
                    : new ToolbarDisplayItemStateProviderFactory().Create(toolbarItem.StateProvider);
                if (provider == null)
                {
                    continue;
                }
                BarItem barItem = link.Item;
                provider.EnableStatusChanged += (sender, e) => barItem.Enabled = e.Enabled;
                m_StateProviders.Add(provider);
                provider.Open(m_Device);
            }
        }

        public override void Close()
        {
            CloseStateProviders();
            base.Close();
        }

        private void CloseStateProviders()
        {
            m_StateProviders.ForEach(x => x.Dispose());
            m_StateProviders.Clear();
        }

        public void AddToolbarElement(int index, Business.Properties.Cockpits.ToolbarDisplayItem item, Image glyph)
        {
            var button = new BarButtonItem(m_BarManager, item.Text) { Glyph = glyph, Tag = item };
            button.ItemClick += OnItemClick;
            item.BarItem = button;
            m_Bar.ItemLinks.Insert(System.Math.Min(index, m_Bar.ItemLinks.Count), button).BeginGroup = item.StartNewGroup;
            m_BarManager.ForceInitialize();
        }

        public void MoveToolbarElement(int oldIndex, int newIndex)
        {
            BarItemLink link = m_Bar.ItemLinks[oldIndex];
            m_Bar.ItemLinks.Remove(link);
            m_Bar.ItemLinks.Insert(newIndex, link.Item).BeginGroup = link.BeginGroup;
            m_BarManager.ForceInitialize();
        }

        public void RemoveToolbarElement(int index)
        {
            m_Bar.ItemLinks.Remove(m_Bar.ItemLinks[index]);
            m_BarManager.ForceInitialize();
        }

        public void UpdateToolbarElement(int index, Business.Properties.Cockpits.ToolbarDisplayItem item, Image glyph)
        {
            BarItemLink link = m_Bar.ItemLinks[index];
            link.Item.Caption = item.Text;
            link.Item.Glyph = glyph;
            link.BeginGroup = item.StartNewGroup;
            m_BarManager.ForceInitialize();
        }

        private void OnItemClick(object sender, ItemClickEventArgs e)
        {
            var item = e.Item.Tag as Business.Properties.Cockpits.ToolbarDisplayItem;
            if (m_Device == null || ConfigurationMode || item == null || string.IsNullOrEmpty(item.Command))
            {
                return;
            }
            Item command;
            if (m_Device.ParameterSet.DictionaryCommands.TryGetValue(item.Command, out command))
            {
                m_Device.CmdDeviceAction((Command)command);
            }
        }
    }
}
