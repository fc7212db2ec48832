using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.TileComponents;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview
{
    /// <summary>
    /// Tile of one line: a header with the generator lamps, the seven measured values (three
    /// phase voltages, three line voltages, frequency) and the eight limit lamps.
    /// </summary>
    public class ATCLineTileWithHeader : ATCPollableTile
    {
        private readonly Label m_Header = new Label { AutoSize = true };

        public ATCLineTileWithHeader()
            : base(FlowDirection.TopDown)
        {
            Panel.WrapContents = false;
            Panel.AutoScroll = true;
            Panel.Controls.Add(m_Header);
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

        /// <summary>
        /// The generator lamps are shown and polled only for a line with a generator terminal.
        /// </summary>
        public void Initialize(ATCOverviewDisplayControl display, Device device, IATCLineTileMapper mapper, int lineNumber, bool hasRightGeneratorTerminal)
        {
            LineNumber = lineNumber;
            m_Header.Text = "Line " + lineNumber;
            LedDisplayGeneratorStart.Visible = hasRightGeneratorTerminal;
            LedDisplayGeneratorCooling.Visible = hasRightGeneratorTerminal;
            Initialize(display, device, () =>
            {
                IEnumerable<OnlineChannelUpdates.IATCOnlineChannelUpdate> updates = mapper.GetUpdatersForLineDigitalDisplays(this).Concat(mapper.GetUpdatersForLineLedDisplays(this));
                if (hasRightGeneratorTerminal)
                {
                    updates = updates.Concat(mapper.GetUpdatersForLineHeaderGeneratorLedDisplays(this));
                }
                return updates;
            });
        }

        public void RefreshDigitalDisplayUnitCaptions()
        {
            foreach (var display in new[] { DDL1, DDL2, DDL3, DDL1L2, DDL2L3, DDL3L1 })
            {
                display.UnitCaption = "V";
            }
            DDFreq.UnitCaption = "Hz";
        }

        private DigitalDisplay AddDigital()
        {
            var display = new DigitalDisplay();
            Panel.Controls.Add(display);
            return display;
        }

        private LEDDisplay AddLed(string text)
        {
            var led = new LEDDisplay { Text = text };
            Panel.Controls.Add(led);
            return led;
        }
    }
}
