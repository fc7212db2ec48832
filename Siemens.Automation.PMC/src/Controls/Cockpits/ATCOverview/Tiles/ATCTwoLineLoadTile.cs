using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles
{
    /// <summary>
    /// Load tile of a two-line transfer switch: the breakers of line 1 and line 2, the load
    /// picture showing which line feeds it and the transfer arrows.
    /// </summary>
    public class ATCTwoLineLoadTile : ATCPollableTile, IATCUpdatableLoadTile
    {
        public ATCTwoLineLoadTile()
            : this(false)
        {
        }

        /// <summary>
        /// With a tie breaker the tile shows a third breaker control between the two lines.
        /// </summary>
        protected ATCTwoLineLoadTile(bool hasTieBreaker)
            : base(FlowDirection.LeftToRight)
        {
            // the size of the overview's placeholder, which the tile takes the place of; the breaker symbols scale to their
            // size, so breaker 1, the arrows and breaker 2 (with a tie breaker: breaker 1, the tie breaker and breaker 2, in
            // line order) fill one row and the rest the next
            Size = new Size(220, 220);
            BreakerControl1 = new BreakerControl { Size = new Size(60, 100) };
            BreakerControl2 = new BreakerControl { Size = new Size(60, 100) };
            PictureBoxArrows = new PictureBox { Size = new Size(80, 40) };
            PictureBoxLoad = new PictureBox { Size = new Size(80, 40), Image = CreateImage("Load") };
            Panel.Controls.Add(BreakerControl1);
            Panel.Controls.Add(PictureBoxArrows);
            if (hasTieBreaker)
            {
                BreakerControlT = new BreakerControl { Size = new Size(60, 100) };
                Panel.Controls.Add(BreakerControlT);
            }
            Panel.Controls.Add(BreakerControl2);
            if (hasTieBreaker)
            {
                Panel.Controls.SetChildIndex(PictureBoxArrows, 3);
            }
            Panel.Controls.Add(PictureBoxLoad);
        }

        public BreakerControl BreakerControl1 { get; private set; }

        public BreakerControl BreakerControl2 { get; private set; }

        /// <summary>
        /// Null when the switch has no tie breaker.
        /// </summary>
        public BreakerControl BreakerControlT { get; private set; }

        public PictureBox PictureBoxLoad { get; private set; }

        public PictureBox PictureBoxArrows { get; private set; }

        public void Initialize(ATCOverviewDisplayControl display, Device device, IATCTwoLineLoadTileMapper mapper)
        {
            Initialize(display, device, () => mapper.GetBreakerMappers(this).Concat(mapper.GetPictureboxMappers(this)));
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
