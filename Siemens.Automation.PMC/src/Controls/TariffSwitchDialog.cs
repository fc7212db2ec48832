using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// How a meter takes the tariff command: OneValue writes 0 for the high and 1 for the low
    /// tariff, TwoValue writes 1 and 2.
    /// </summary>
    public enum TariffType
    {
        OneValue,
        TwoValue
    }

    /// <summary>
    /// Switches a meter between high and low tariff by writing its command register, and shows the
    /// active tariff read from the device every refresh interval.
    /// </summary>
    public class TariffSwitchDialog : Form
    {
        private readonly DeviceAction m_DeviceAction;
        private readonly IAddress m_ActualTariff;
        private readonly IAddress m_CommandAddress;
        private readonly TariffType m_TariffType;
        private readonly Label m_ActualTariffLabel;
        private readonly Timer m_Timer;

        public TariffSwitchDialog(DeviceAction deviceAction, IAddress actualTariff, Address commandAddress, bool showActualTariff, int refreshInterval)
            : this(deviceAction, actualTariff, commandAddress, showActualTariff, TariffType.OneValue, refreshInterval)
        {
        }

        public TariffSwitchDialog(DeviceAction deviceAction, IAddress actualTariff, Address commandAddress, bool showActualTariff, TariffType tariffType)
            : this(deviceAction, actualTariff, commandAddress, showActualTariff, tariffType, 2000)
        {
        }

        private TariffSwitchDialog(DeviceAction deviceAction, IAddress actualTariff, Address commandAddress, bool showActualTariff, TariffType tariffType, int refreshInterval)
        {
            m_DeviceAction = deviceAction;
            m_ActualTariff = actualTariff;
            m_CommandAddress = commandAddress;
            m_TariffType = tariffType;
            Text = deviceAction.Text;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            var panel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            m_ActualTariffLabel = new Label { AutoSize = true, Visible = showActualTariff && actualTariff != null };
            var high = new Button { Text = "High tariff", AutoSize = true };
            var low = new Button { Text = "Low tariff", AutoSize = true };
            var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            high.Click += (s, e) => Switch(false);
            low.Click += (s, e) => Switch(true);
            panel.Controls.Add(m_ActualTariffLabel);
            panel.Controls.Add(high);
            panel.Controls.Add(low);
            panel.Controls.Add(close);
            Controls.Add(panel);
            CancelButton = close;
            m_Timer = new Timer { Interval = Math.Max(refreshInterval, 100) };
            m_Timer.Tick += (s, e) => ShowActualTariff();
            if (m_ActualTariffLabel.Visible)
            {
                Shown += (s, e) => { ShowActualTariff(); m_Timer.Start(); };
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_Timer.Stop();
            m_Timer.Dispose();
            base.OnFormClosed(e);
        }

        private void Switch(bool lowTariff)
        {
            ushort value = m_TariffType == TariffType.TwoValue ? (ushort)(lowTariff ? 2 : 1) : (ushort)(lowTariff ? 1 : 0);
            m_DeviceAction.SendToDevice(m_CommandAddress, new ActionCommand(value));
            ShowActualTariff();
        }

        private void ShowActualTariff()
        {
            ushort[] data;
            if (m_ActualTariffLabel.Visible && m_DeviceAction.ReceiveFromDevice(m_ActualTariff, out data) && data != null && data.Length > 0)
            {
                m_ActualTariffLabel.Text = "Active tariff: " + (data[0] == 0 ? "High tariff" : "Low tariff");
            }
        }
    }
}
