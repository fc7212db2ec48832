using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.TileComponents;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview
{
    /// <summary>
    /// Tile of one line: a header with the generator lamps, the seven measured values (three
    /// phase voltages, three line voltages, frequency) and the eight limit lamps.
    /// </summary>
    public class ATCLineTileWithHeader : UserControl, IATCPollableTile
    {
        private readonly TileUpdates m_Updates = new TileUpdates();

        private readonly Label m_Header = new Label { AutoSize = true };

        private readonly FlowLayoutPanel m_Panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };

        public ATCLineTileWithHeader()
        {
            Controls.Add(m_Panel);
            m_Panel.Controls.Add(m_Header);
            LedDisplayGeneratorStart = AddLed("Generator start");
            LedDisplayGeneratorCooling = AddLed("Generator cooling");
            DDL1 = AddDigital();
            DDL2 = AddDigital();
            DDL3 = AddDigital();
            DDL1L2 = AddDigital();
            DDL2L3 = AddDigital();
            DDL3L1 = AddDigital();
            DDFreq = AddDigital();
            LedDisplayLimit = AddLed("Limits");
            LedDisplayLineOK = AddLed("Line OK");
            LedDisplayVmax = AddLed("U max");
            LedDisplayVmin = AddLed("U min");
            LedDisplayVasy = AddLed("U asymmetry");
            LedDisplayVphi = AddLed("Phase loss");
            LedDisplayFmax = AddLed("f max");
            LedDisplayFmin = AddLed("f min");
            RefreshDigitalDisplayUnitCaptions();
        }

        public ATCOverviewDisplayControl Display { get; private set; }

        public Device Device { get; private set; }

        public int LineNumber { get; private set; }

        public DigitalDisplay DDL1 { get; private set; }

        public DigitalDisplay DDL2 { get; private set; }

        public DigitalDisplay DDL3 { get; private set; }

        public DigitalDisplay DDL1L2 { get; private set; }

        public DigitalDisplay DDL2L3 { get; private set; }

        public DigitalDisplay DDL3L1 { get; private set; }

        public DigitalDisplay DDFreq { get; private set; }

        public LEDDisplay LedDisplayGeneratorStart { get; private set; }

        public LEDDisplay LedDisplayGeneratorCooling { get; private set; }

        public LEDDisplay LedDisplayLimit { get; private set; }

        public LEDDisplay LedDisplayLineOK { get; private set; }

        public LEDDisplay LedDisplayVmax { get; private set; }

        public LEDDisplay LedDisplayVmin { get; private set; }

        public LEDDisplay LedDisplayVasy { get; private set; }

        public LEDDisplay LedDisplayVphi { get; private set; }

        public LEDDisplay LedDisplayFmax { get; private set; }

        public LEDDisplay LedDisplayFmin { get; private set; }

        public bool IsCheckedIn
        {
            get { return m_Updates.IsCheckedIn; }
        }

        public bool ForceOfflineValue
        {
            get { return m_Updates.ForceOfflineValue; }
            set { m_Updates.ForceOfflineValue = value; }
        }

        /// <summary>
        /// The generator lamps are shown and polled only for a line with a generator terminal.
        /// </summary>
        public void Initialize(ATCOverviewDisplayControl display, Device device, IATCLineTileMapper mapper, int lineNumber, bool hasRightGeneratorTerminal)
        {
            Display = display;
            Device = device;
            LineNumber = lineNumber;
            m_Header.Text = "Line " + lineNumber;
            LedDisplayGeneratorStart.Visible = hasRightGeneratorTerminal;
            LedDisplayGeneratorCooling.Visible = hasRightGeneratorTerminal;
            IEnumerable<OnlineChannelUpdates.IATCOnlineChannelUpdate> updates = mapper.GetUpdatersForLineDigitalDisplays(this).Concat(mapper.GetUpdatersForLineLedDisplays(this));
            if (hasRightGeneratorTerminal)
            {
                updates = updates.Concat(mapper.GetUpdatersForLineHeaderGeneratorLedDisplays(this));
            }
            m_Updates.Set(updates);
        }

        public void RefreshDigitalDisplayUnitCaptions()
        {
            foreach (var display in new[] { DDL1, DDL2, DDL3, DDL1L2, DDL2L3, DDL3L1 })
            {
                display.UnitCaption = "V";
            }
            DDFreq.UnitCaption = "Hz";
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

        private DigitalDisplay AddDigital()
        {
            var display = new DigitalDisplay();
            m_Panel.Controls.Add(display);
            return display;
        }

        private LEDDisplay AddLed(string text)
        {
            var led = new LEDDisplay { Text = text };
            m_Panel.Controls.Add(led);
            return led;
        }
    }
}
