using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles
{
    /// <summary>
    /// Load tile of a two-line transfer switch: the breakers of line 1 and line 2, the load
    /// picture showing which line feeds it and the transfer arrows.
    /// </summary>
    public class ATCTwoLineLoadTile : UserControl, IATCUpdatableLoadTile
    {
        private readonly TileUpdates m_Updates = new TileUpdates();

        public ATCTwoLineLoadTile()
            : this(false)
        {
        }

        /// <summary>
        /// With a tie breaker the tile shows a third breaker control between the two lines.
        /// </summary>
        protected ATCTwoLineLoadTile(bool hasTieBreaker)
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.LeftToRight };
            Controls.Add(panel);
            BreakerControl1 = new BreakerControl();
            BreakerControl2 = new BreakerControl();
            PictureBoxArrows = new PictureBox { Size = new Size(80, 40) };
            PictureBoxLoad = new PictureBox { Size = new Size(80, 40) };
            panel.Controls.Add(BreakerControl1);
            panel.Controls.Add(PictureBoxArrows);
            if (hasTieBreaker)
            {
                BreakerControlT = new BreakerControl();
                panel.Controls.Add(BreakerControlT);
            }
            panel.Controls.Add(BreakerControl2);
            panel.Controls.Add(PictureBoxLoad);
        }

        public ATCOverviewDisplayControl Display { get; private set; }

        public Device Device { get; private set; }

        public BreakerControl BreakerControl1 { get; private set; }

        public BreakerControl BreakerControl2 { get; private set; }

        /// <summary>
        /// Null when the switch has no tie breaker.
        /// </summary>
        public BreakerControl BreakerControlT { get; private set; }

        public PictureBox PictureBoxLoad { get; private set; }

        public PictureBox PictureBoxArrows { get; private set; }

        public bool IsCheckedIn
        {
            get { return m_Updates.IsCheckedIn; }
        }

        public bool ForceOfflineValue
        {
            get { return m_Updates.ForceOfflineValue; }
            set { m_Updates.ForceOfflineValue = value; }
        }

        public void Initialize(ATCOverviewDisplayControl display, Device device, IATCTwoLineLoadTileMapper mapper)
        {
            Display = display;
            Device = device;
            m_Updates.Set(mapper.GetBreakerMappers(this).Concat(mapper.GetPictureboxMappers(this)));
        }

        /// <summary>
        /// Offline, fed by line 1, fed by line 2.
        /// </summary>
        public virtual IEnumerator GetImageEnumeratorForPictureBoxLoad()
        {
            return new[] { CreateImage("Load"), CreateImage("Load < 1"), CreateImage("Load < 2") }.GetEnumerator();
        }

        /// <summary>
        /// Transfer from line 2 to line 1, transfer from line 1 to line 2.
        /// </summary>
        public IEnumerator GetImageEnumeratorForPictureBoxArrows()
        {
            return new[] { CreateImage("<--"), CreateImage("-->") }.GetEnumerator();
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

        protected static Image CreateImage(string text)
        {
            var bitmap = new Bitmap(80, 40);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                TextRenderer.DrawText(graphics, text, SystemFonts.DefaultFont, new Rectangle(0, 0, 80, 40), Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            return bitmap;
        }
    }
}
