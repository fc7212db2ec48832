using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.TileComponents;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles
{
    /// <summary>
    /// Open and close command lamps of one line.
    /// </summary>
    public class ATC5300LineCloseStateTile : UserControl, IATCLineCloseStateTile
    {
        private readonly TileUpdates m_Updates = new TileUpdates();

        private readonly LEDDisplay m_LedDisplayOpen = new LEDDisplay { Text = "Open" };

        private readonly LEDDisplay m_LedDisplayClose = new LEDDisplay { Text = "Close" };

        public ATC5300LineCloseStateTile()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            Controls.Add(panel);
            panel.Controls.Add(m_LedDisplayOpen);
            panel.Controls.Add(m_LedDisplayClose);
        }

        public ATCOverviewDisplayControl Dispaly { get; private set; }

        public Device Device { get; private set; }

        public ILEDDisplay LedDisplayOpen
        {
            get { return m_LedDisplayOpen; }
        }

        public ILEDDisplay LedDisplayClose
        {
            get { return m_LedDisplayClose; }
        }

        public int LineNumber { get; private set; }

        public bool IsCheckedIn
        {
            get { return m_Updates.IsCheckedIn; }
        }

        public bool ForceOfflineValue
        {
            get { return m_Updates.ForceOfflineValue; }
            set { m_Updates.ForceOfflineValue = value; }
        }

        public void Initialize(ATCOverviewDisplayControl display, Device device, ILineCloseStateTileMapper mappper, int lineNumber)
        {
            Dispaly = display;
            Device = device;
            LineNumber = lineNumber;
            m_Updates.Set(mappper.GetLineCloseStateUpdateWrapper(this));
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

    public class ATC6300LineCloseStateTile : ATC5300LineCloseStateTile
    {
    }
}
