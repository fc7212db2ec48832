using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.TileComponents;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles
{
    /// <summary>
    /// Alarm tile: one lamp per alarm key (A01..., UA01... for user alarms) the device's alarm
    /// mapper drives.
    /// </summary>
    public abstract class ATCAlarmTile : ATCPollableTile, IATCAlarmTile
    {
        private readonly Dictionary<string, ILEDDisplay> m_LedDisplays = new Dictionary<string, ILEDDisplay>();

        protected ATCAlarmTile(int alarmCount, int userAlarmCount)
            : base(FlowDirection.TopDown)
        {
            // the size of the overview's placeholder, which the tile takes the place of
            Size = new System.Drawing.Size(680, 160);
            var keys = Enumerable.Range(1, alarmCount).Select(x => "A" + x.ToString("00"))
                .Concat(Enumerable.Range(1, userAlarmCount).Select(x => "UA" + x.ToString("00")));
            foreach (var key in keys)
            {
                var led = new LEDDisplay { Text = key, Size = new System.Drawing.Size(60, 18) };
                m_LedDisplays.Add(key, led);
                Panel.Controls.Add(led);
            }
        }

        public IDictionary<string, ILEDDisplay> LedDisplays
        {
            get { return m_LedDisplays; }
        }

        public void Initialize(ATCOverviewDisplayControl display, Device device, IATCAlarmTileMapper mapper)
        {
            Initialize(display, device, () => mapper.GetLedDisplayUpdateWrappers(this));
        }
    }

    public class ATC5300AlarmTile : ATCAlarmTile
    {
        public ATC5300AlarmTile()
            : base(9, 0)
        {
        }
    }

    public class ATC6300AlarmTile : ATCAlarmTile
    {
        public ATC6300AlarmTile()
            : base(18, 4)
        {
        }
    }

    public class ATC6500AlarmTile : ATCAlarmTile
    {
        public ATC6500AlarmTile()
            : base(22, 8)
        {
        }
    }
}
