using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.TileComponents;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview
{
    /// <summary>
    /// Tile of the controller's own supply: AC and DC supply lamps and the battery voltage.
    /// </summary>
    public class ATCSupplyTile : ATCPollableTile
    {
        public ATCSupplyTile()
            : base(FlowDirection.TopDown)
        {
            Panel.WrapContents = false;
            LedACSupply = new LEDDisplay { Text = "AC supply" };
            LedDCSupply = new LEDDisplay { Text = "DC supply" };
            DDBatteryVoltage = new DigitalDisplay();
            Panel.Controls.Add(LedACSupply);
            Panel.Controls.Add(LedDCSupply);
            Panel.Controls.Add(DDBatteryVoltage);
            RefreshDigitalDisplayCaption();
        }

        public LEDDisplay LedACSupply { get; private set; }

        public LEDDisplay LedDCSupply { get; private set; }

        public DigitalDisplay DDBatteryVoltage { get; private set; }

        public void Initialize(ATCOverviewDisplayControl display, Device device, ISupplyTileMapper mapper)
        {
            Initialize(display, device, () => new[] { mapper.GetBatteryDigitalDisplayUpdateWrapper(this), mapper.GetSupplyLedDisplayUpdater(this) });
        }

        public void RefreshDigitalDisplayCaption()
        {
            DDBatteryVoltage.UnitCaption = "V";
        }
    }
}
