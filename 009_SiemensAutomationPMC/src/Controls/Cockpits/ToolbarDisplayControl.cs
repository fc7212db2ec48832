using System.Drawing;
using DevExpress.XtraBars;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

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
        private Device m_Device;

        public ToolbarDisplayControl(ToolbarDisplay display, bool configurationMode)
            : base(display, configurationMode)
        {
            m_BarManager = new BarManager { Form = this };
            m_Bar = new Bar(m_BarManager, "Toolbar") { DockStyle = BarDockStyle.Top };
            m_BarManager.ForceInitialize();
        }

        public override void ShowItem(ProjectItem item)
        {
            m_Device = item as Device;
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
