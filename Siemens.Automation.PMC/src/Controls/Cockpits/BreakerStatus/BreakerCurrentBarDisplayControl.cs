/*
 * Shows a breaker's current bar inside a display control, driven by a logic object picked for the
 * shown device. ShowItem picks the logic type, opens it with the device and a display strategy,
 * subscribes to the logic's channel value events and to the device's ParameterSetChanged, and then
 * computes the first bar values. Each channel value event recomputes CBStatusValue on the inner
 * bar control through Invoke. Configuration changes swap the logic's display strategy for certain
 * device types, and Dispose detaches the device handler and closes the logic.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.AUXCOM;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Runtime;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public partial class BreakerCurrentBarDisplayControl : DisplayControl
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set only when the parameter set is not named "AuxCom"; otherwise it stays null.
        /// </summary>
        private readonly BreakerCurrentBarDisplay m_Display;
        /// <summary>
        /// Built anew on every ShowItem and null before the first one, which is why ChangeCulture
        /// checks it.
        /// </summary>
        private BreakerCurrentBarLogic m_BreakerCurrentBarLogic;
        private BreakerCurrentBarControl breakerCurrentBarControl1;
        /// <summary>
        /// Kept so the ParameterSetChanged handler can be removed from this same device later.
        /// </summary>
        private Device m_Device = null;

        /// <summary>
        /// Builds the layout without a display model, so m_Display stays null.
        /// </summary>
        public BreakerCurrentBarDisplayControl()
        {
            this.InitializeComponent();
        }

        public BreakerCurrentBarDisplayControl(BreakerCurrentBarDisplay display, bool configurationMode) : base(display, configurationMode)
        {
            // The comparison is ordinal and case-sensitive, so only the exact name "AuxCom" skips
            // both the display reference and the child controls.
            if (!String.Equals(display.ParameterSet.Name, "AuxCom"))
            {
                this.m_Display = display;
                this.InitializeComponent();
                Invalidate();
            }
        }

        public override void ShowItem(ProjectItem item)
        {
            if (m_Device != null)
            {
                m_Device.ParameterSetChanged -= this.OnConfigurationChanged;
            }
            // Any item that is not a Device yields null here.
            m_Device = item as Device;
            // A BreakerDevice gets BreakerCurrentBarLogicBreaker; every other item, null included,
            // gets the base logic.
            this.m_BreakerCurrentBarLogic = m_Device is BreakerDevice ? new BreakerCurrentBarLogicBreaker() : new BreakerCurrentBarLogic();

            // For AUXCOM devices the logic is created but never opened or subscribed, and no
            // initial refresh happens.
            if (!(m_Device is AUXCOMDevice))
            {
                this.m_BreakerCurrentBarLogic.Open(this.m_Device, new BreakerStatusBreakerCurrentBarDisplay(this.m_Device, this.m_Display));
                m_BreakerCurrentBarLogic.ChannelValueEventHandler += new ChannelValueEventHandler(this.AfterChannelMultiplexerValueChanged);
                // The handler is detached from the previous device on each ShowItem call and on
                // dispose, so showing a second item keeps a single subscription.
                m_Device.ParameterSetChanged += this.OnConfigurationChanged;

                // Fills the bar at once, so it does not wait for the first channel event.
                this.RefreshBreakerCurrentBarControl();
            }
        }

        private void OnConfigurationChanged(object sender, EventArgs e)
        {
            var device = sender as Device;
           
            //Check the device type and version added to omit to invoke the Logic bar method for updating.
                if (device.Handle.TypeId == TypeId.Sentron3VA &&
               (new Version(device.FirmwareRevision).CompareTo(new Version(4, 3)) < 0))
            {
                // Reached only for a 3VA whose firmware parses below 4.3: "4.2.9" is lower and
                // updates, while "4.3" is equal and is skipped. The firmware string must be in
                // dotted numeric form for Version to parse it.
                m_BreakerCurrentBarLogic.UpdateDisplayStrategy(device, new BreakerStatusBreakerCurrentBarDisplay(device, this.m_Display));
            }

                //Check the device type and version added to omit to invoke the Logic bar method for updating.
                if (device.Handle.TypeId == TypeId.Sentron3WA)
                {
                    // A 3WA updates for any firmware. Both branches build the strategy from the
                    // sender, not from m_Device.
                    m_BreakerCurrentBarLogic.UpdateDisplayStrategy(device, new BreakerStatusBreakerCurrentBarDisplay(device, this.m_Display));
                }

        }


        public override void Close()
        {
            // Disposing first detaches the device handler and closes the logic before the base
            // class closes.
            this.Dispose();
            base.Close();
        }

        public override void ChangeCulture(CultureInfo culture)
        {
            base.ChangeCulture(culture);

            if (this.breakerCurrentBarControl1 != null)
            {
                // Bar values are rebuilt after the base culture change; with no logic yet, the bar
                // gets null.
                this.breakerCurrentBarControl1.CBStatusValue = this.m_BreakerCurrentBarLogic != null ? this.m_BreakerCurrentBarLogic.CalculateBarValues(this.m_Device, this.m_Display) : null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_Device != null)
                {
                    m_Device.ParameterSetChanged -= this.OnConfigurationChanged;
                }
                // The logic is closed only while a Workbench is present.
                if (Workbench != null && this.m_BreakerCurrentBarLogic != null)
                {
                    this.m_BreakerCurrentBarLogic.Close();
                }
            }
            base.Dispose(disposing);
        }

        public override IEnumerable<IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel)
        {
            firstIsKeepAliveChannel = false;
            // Needs a prior ShowItem, because the channels come from the current logic object.
            return this.m_BreakerCurrentBarLogic.GetCheckedInChannels();
        }

        /// <summary>
        /// Renders at a fixed 500x500 client size and then restores the old size; the caller owns
        /// the returned bitmap.
        /// </summary>
        public Bitmap GetControlAsBitmap()
        {
            var oldClientSize = this.ClientSize;
            this.ClientSize = new Size(500, 500);
            var clientRectangle = this.ClientRectangle;
            // create bitmap from control content
            var bitmap = new Bitmap(clientRectangle.Width, clientRectangle.Height);
            using (var g = Graphics.FromImage(bitmap))
            {
                var paintEventArgs = new PaintEventArgs(g, clientRectangle);

                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                var oldFrameColor = this.FrameColor;
                // A transparent frame keeps the frame out of the image; the old color is restored
                // after painting.
                this.FrameColor = Color.Transparent;

                // paint background and framework with transparent color
                this.InvokePaintBackground(this, paintEventArgs);
                this.InvokePaint(this, paintEventArgs);

                // InvokePaint runs only this control's own painting, so the inner bar control is
                // painted explicitly onto the same graphics.
                this.breakerCurrentBarControl1.Painting(paintEventArgs);

                g.Flush();

                this.FrameColor = oldFrameColor;
            }

            this.ClientSize = oldClientSize;
            return bitmap;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // A resize triggers a full redraw so the drawing follows the new size.
            Invalidate();
        }

        /// <summary>
        /// Draws this control and then every IPaintable child onto a supplied graphics, for example
        /// the bitmap export.
        /// </summary>
        public override void Painting(PaintEventArgs e)
        {
            Draw(e);
            foreach (Control control in Controls)
            {
                var graphics = e.Graphics;
                var graphicsState = graphics.Save();
                using (var childPaintEventArgs = new PaintEventArgs(graphics, control.ClientRectangle))
                {
                    // Moves the origin to the child's position: timefield at (242, 0) draws with
                    // its own (0, 0) at that point.
                    graphics.TranslateTransform(control.Location.X, control.Location.Y);
                    var paintable = control as IPaintable;
                    if (paintable != null)
                    {
                        // The child gets its own event args, with the translated graphics and
                        // its own client rectangle.
                        paintable.Painting(childPaintEventArgs);
                    }
                    // Restoring the state undoes the translation, so offsets do not add up from
                    // one child to the next.
                    graphics.Restore(graphicsState);
                }
            }
            base.Painting(e);
        }

        private void AfterChannelMultiplexerValueChanged(object sender, ChannelValueEventArgs e)
        {
            // The communication check runs on the event's thread, before the Enabled test.
            this.CheckCommunicationError();

            if (Enabled)
            {
                this.Invoke(
                    () =>
                    {
                        // Null event args skip both the invalidate and the recompute.
                        if (e != null)
                        {
                            this.Invalidate();
                            this.RefreshBreakerCurrentBarControl();
                        }
                    });
            }
        }

        public ICommunicationMaster Master { get; set; }

        private void RefreshBreakerCurrentBarControl()
        {
            // Needs ShowItem to have set both the logic and the device.
            breakerCurrentBarControl1.CBStatusValue = m_BreakerCurrentBarLogic.CalculateBarValues(m_Device, m_Display);
        }
    }
}
