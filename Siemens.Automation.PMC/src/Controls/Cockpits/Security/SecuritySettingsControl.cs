using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// Base of the panels of the security cockpit: one row per setting, captioned by the Resource
    /// text of its name, a toggle for an on/off
    /// setting, a text field for an address or name and a number field for a port. Each row reads
    /// its values through the getter its logic registered (offline value shown, online value and
    /// any difference in the tooltip) and writes a change through the registered setter.
    /// </summary>
    public class SecuritySettingsControl : UserControl
    {
        private readonly TableLayoutPanel m_Table;
        private readonly SiemensToolTip m_ToolTip = new SiemensToolTip();
        private readonly List<Action> m_Updates = new List<Action>();
        private bool m_Updating;
        private bool m_Online;

        public SecuritySettingsControl()
        {
            // no height of its own: a table's last row would take the room below the rows
            m_Table = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Height = 0 };
            Controls.Add(m_Table);
            AutoSize = true;
        }

        /// <summary>
        /// Tells whether the device waits for the user (e.g. a confirmation on its display); the
        /// settings cannot be changed meanwhile.
        /// </summary>
        protected Func<bool> WaitingForUserAction { get; set; }

        /// <summary>
        /// The settings can be changed only while the runtime is online.
        /// </summary>
        public void SetVisibility(bool online)
        {
            m_Online = online;
            m_Table.Enabled = online;
        }

        public void UpdateControl(bool toggle = true)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<bool>(UpdateControl), toggle);
                return;
            }
            m_Updating = true;
            try
            {
                m_Updates.ForEach(x => x());
                if (WaitingForUserAction != null)
                {
                    // the own online state: Enabled reads false while the form is disabled, as during a device action
                    m_Table.Enabled = m_Online && !WaitingForUserAction();
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        protected void ClearRows()
        {
            m_Updates.Clear();
        }

        protected void AddToggleRow(string name, Action<ushort> setter, Func<ParameterChannelValueChanges> changes)
        {
            var toggle = AddRow(name, new SecurityToggle());
            toggle.CheckedChanged += (s, e) => { if (!m_Updating) setter(toggle.IsOn ? (ushort)1 : (ushort)0); };
            m_Updates.Add(() =>
            {
                ParameterChannelValueChanges values = changes();
                if (values == null)
                {
                    return;
                }
                toggle.IsOn = values.PropertyValue > 0;
                m_ToolTip.SetContent(toggle, values.IsDifferent, values.ChannelValue.ToString("0"), values.PropertyValue.ToString("0"));
            });
        }

        protected void AddTextRow(string name, Action<string> setter, Func<ParameterChannelValueChanges> changes)
        {
            var text = AddRow(name, new TextBox { Width = 160 });
            text.Leave += (s, e) => { if (!m_Updating) setter(text.Text); };
            m_Updates.Add(() =>
            {
                ParameterChannelValueChanges values = changes();
                if (values == null)
                {
                    return;
                }
                text.Text = values.PropertyTextValue;
                m_ToolTip.SetContent(text, values.IsDifferent, values.ChannelValue.ToString("0"), values.PropertyValue.ToString("0"));
            });
        }

        protected void AddNumberRow(string name, Action<int> setter, Func<ParameterChannelValueChanges> changes)
        {
            var number = AddRow(name, new NumericUpDown { Minimum = 0, Maximum = 65535, Width = 100 });
            number.ValueChanged += (s, e) => { if (!m_Updating) setter((int)number.Value); };
            m_Updates.Add(() =>
            {
                ParameterChannelValueChanges values = changes();
                if (values == null)
                {
                    return;
                }
                number.Value = Math.Max(number.Minimum, Math.Min(number.Maximum, (decimal)values.PropertyValue));
                m_ToolTip.SetContent(number, values.IsDifferent, values.ChannelValue.ToString("0", CultureInfo.CurrentCulture), values.PropertyValue.ToString("0", CultureInfo.CurrentCulture));
            });
        }

        protected T AddRow<T>(T control) where T : Control
        {
            int row = m_Table.RowCount++;
            m_Table.Controls.Add(control, 0, row);
            m_Table.SetColumnSpan(control, 2);
            return control;
        }

        private T AddRow<T>(string name, T control) where T : Control
        {
            int row = m_Table.RowCount++;
            m_Table.Controls.Add(new Label { Text = Resource.ResourceManager.GetString(name), AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            m_Table.Controls.Add(control, 1, row);
            return control;
        }
    }

    /// <summary>
    /// On/off switch of a security setting.
    /// </summary>
    public class SecurityToggle : CheckBox
    {
        public SecurityToggle()
        {
            AutoSize = true;
        }

        public bool IsOn
        {
            get { return Checked; }
            set { Checked = value; }
        }
    }

    /// <summary>
    /// Panel of a single protection level (password or hardware write protection).
    /// </summary>
    public class ProtectionControl : SecuritySettingsControl, IProtectionControl
    {
        private readonly string m_Name;

        public ProtectionControl(string name)
        {
            m_Name = name;
        }

        public void RegisterAction(Action<ushort> action, Func<ParameterChannelValueChanges> protectionLevel, Func<bool> waitingForUserAction)
        {
            ClearRows();
            AddToggleRow(m_Name, action, protectionLevel);
            WaitingForUserAction = waitingForUserAction;
        }
    }
}
