using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.TileComponents;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview
{
    /// <summary>
    /// Tile of the controller's own supply: AC and DC supply lamps and the battery voltage.
    /// </summary>
    public class ATCSupplyTile : UserControl, IATCPollableTile
    {
        private readonly TileUpdates m_Updates = new TileUpdates();

        public ATCSupplyTile()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            Controls.Add(panel);
            LedACSupply = new LEDDisplay { Text = "AC supply" };
            LedDCSupply = new LEDDisplay { Text = "DC supply" };
            DDBatteryVoltage = new DigitalDisplay();
            panel.Controls.Add(LedACSupply);
            panel.Controls.Add(LedDCSupply);
            panel.Controls.Add(DDBatteryVoltage);
            RefreshDigitalDisplayCaption();
        }

        public ATCOverviewDisplayControl Display { get; private set; }

        public Device Device { get; private set; }

        public LEDDisplay LedACSupply { get; private set; }

        public LEDDisplay LedDCSupply { get; private set; }

        public DigitalDisplay DDBatteryVoltage { get; private set; }

        public bool IsCheckedIn
        {
            get { return m_Updates.IsCheckedIn; }
        }

        public bool ForceOfflineValue
        {
            get { return m_Updates.ForceOfflineValue; }
            set { m_Updates.ForceOfflineValue = value; }
        }

        public void Initialize(ATCOverviewDisplayControl display, Device device, ISupplyTileMapper mapper)
        {
            Display = display;
            Device = device;
            m_Updates.Set(new[] { mapper.GetBatteryDigitalDisplayUpdateWrapper(this), mapper.GetSupplyLedDisplayUpdater(this) });
        }

        public void RefreshDigitalDisplayCaption()
        {
            DDBatteryVoltage.UnitCaption = "V";
        }

        public void CheckIn()
        {
            m_Updates.CheckIn();
        }

        public void CheckOut()
        {
            m_Updates.CheckOut();
        }

        public IEnumerable<IRuntimeInfo> GetChannels()
        {
            return m_Updates.GetChannels();
        }
    }
}
