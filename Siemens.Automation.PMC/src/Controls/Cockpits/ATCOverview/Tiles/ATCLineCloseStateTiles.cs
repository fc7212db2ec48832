using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.TileComponents;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles
{
    /// <summary>
    /// Open and close command lamps of one line.
    /// </summary>
    public class ATC5300LineCloseStateTile : ATCPollableTile, IATCLineCloseStateTile
    {
        private readonly LEDDisplay m_LedDisplayOpen = new LEDDisplay { Text = "Open" };

        private readonly LEDDisplay m_LedDisplayClose = new LEDDisplay { Text = "Close" };

        public ATC5300LineCloseStateTile()
            : base(FlowDirection.TopDown)
        {
            // the size of the overview's placeholder, which the tile takes the place of
            Size = new System.Drawing.Size(220, 90);
            Panel.Controls.Add(m_LedDisplayOpen);
            Panel.Controls.Add(m_LedDisplayClose);
        }

        public ATCOverviewDisplayControl Dispaly
        {
            get { return Display; }
        }

        public ILEDDisplay LedDisplayOpen
        {
            get { return m_LedDisplayOpen; }
        }

        public ILEDDisplay LedDisplayClose
        {
            get { return m_LedDisplayClose; }
        }

        public int LineNumber { get; private set; }

        public void Initialize(ATCOverviewDisplayControl display, Device device, ILineCloseStateTileMapper mappper, int lineNumber)
        {
            LineNumber = lineNumber;
            Initialize(display, device, () => mappper.GetLineCloseStateUpdateWrapper(this));
        }
    }

    public class ATC6300LineCloseStateTile : ATC5300LineCloseStateTile
    {
    }
}
