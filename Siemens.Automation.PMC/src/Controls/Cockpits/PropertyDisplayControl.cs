using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// Cockpit control of a PropertyDisplay: an ItemGrid over the workspace's shared property
    /// container, with the online column driven by the workspace's OnlineReceiver.
    /// </summary>
    public class PropertyDisplayControl : DisplayControl
    {
        /// <summary>
        /// Set when the online compare lost its connection; kept across the property cockpits of
        /// the project until WorkspaceControl.Clear.
        /// </summary>
        private static bool s_OnlineDeviceDown;

        private readonly ItemGrid m_ItemGrid;

        public PropertyDisplayControl(PropertyDisplay display, bool configurationMode)
            : base(display, configurationMode)
        {
            m_ItemGrid = new ItemGrid(this)
            {
                Bounds = ContentRectangle,
                ShowContentAsColumn = true,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            Controls.Add(m_ItemGrid);
        }

        public override WorkspaceControl Workbench
        {
            get { return base.Workbench; }
            set
            {
                base.Workbench = value;
                if (value == null)
                {
                    return;
                }
                m_ItemGrid.ItemNodeContainer = value.GetItemNodeContainer(typeof(PropertyDisplayControl));
                OnlineReceiver onlineReceiver = value.GetOnlineReceiver();
                onlineReceiver.OnlineCompareConnectionBrokenEvent -= OnOnlineCompareConnectionBroken;
                onlineReceiver.OnlineCompareConnectionBrokenEvent += OnOnlineCompareConnectionBroken;
                m_ItemGrid.OnlineReceiver = onlineReceiver;
            }
        }

        /// <summary>
        /// Shows the device's properties in the grid and follows the project's changes of them.
        /// </summary>
        public override void ShowItem(ProjectItem item)
        {
            Device device = item as Device;
            if (device == null)
            {
                return;
            }
            m_ItemGrid.Workbench = Workbench;
            m_ItemGrid.CreateCockpit();
            m_ItemGrid.SetParameterSetItems(device.ParameterSetProperties.GetTree());
            m_ItemGrid.UpdateDeviceEventSubscription();
        }

        /// <summary>
        /// Takes the grid's editor value and drops its subscriptions.
        /// </summary>
        public override void Close()
        {
            if (Workbench != null)
            {
                Workbench.GetOnlineReceiver().OnlineCompareConnectionBrokenEvent -= OnOnlineCompareConnectionBroken;
            }
            m_ItemGrid.CloseCockpit();
            base.Close();
        }

        public static void ClearStaticSettings()
        {
            s_OnlineDeviceDown = false;
        }

        public bool IsOnlineDeviceDown()
        {
            return s_OnlineDeviceDown;
        }

        /// <summary>
        /// Switches the online compare column on or off.
        /// </summary>
        public void ChangeOnlineDeviceState(bool onlineState)
        {
            if (onlineState)
            {
                s_OnlineDeviceDown = false;
            }
            m_ItemGrid.DoRuntimeModeChange(onlineState);
        }

        public override void ChangeCulture(System.Globalization.CultureInfo culture)
        {
            m_ItemGrid.ChangeCulture(culture);
            base.ChangeCulture(culture);
        }

        private void OnOnlineCompareConnectionBroken(object sender, EventArgs e)
        {
            s_OnlineDeviceDown = true;
            if (IsHandleCreated)
            {
                BeginInvoke((System.Action)delegate { ChangeOnlineDeviceState(false); });
            }
        }
    }
}
