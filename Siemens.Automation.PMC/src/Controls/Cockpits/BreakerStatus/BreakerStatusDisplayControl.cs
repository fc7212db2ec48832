/*
 * Shows the switching status of one breaker device as a graphic and offers toolbar commands to
 * switch it off, switch it on, clear it or acknowledge it. ShowItem binds the control to a device.
 * It picks a properties object by device type, opens a status logic whose channel value events
 * drive refreshes, and creates a motor logic, which may be null, that decides which commands are
 * currently allowed. Each value change recomputes the status, updates the graphic and its text,
 * then sets the buttons from the motor logic and the gateway rules. Stopping the runtime resets
 * the buttons with an empty status, and Dispose releases the logic objects and removes the
 * toolbar. ShowItem must run before culture changes, channel queries or value events, since they
 * read the device and logic it sets.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Windows.Forms;

    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Properties.Cockpits;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Runtime;
    using Siemens.Automation.PMC.Utils;
    using System.Collections.Generic;
    using System.Drawing.Imaging;

    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Localization;

    public partial class BreakerStatusDisplayControl : DisplayControl
    {
        /// <summary>
        /// This form leaves m_Display null and does not call Sizing; it only creates the designer
        /// components and the tooltip.
        /// </summary>
        public BreakerStatusDisplayControl()
        {
            InitializeComponent();
            m_ToolTip = new SiemensToolTip();
        }

        /// <summary>
        /// m_Display is assigned before InitializeComponent, and Sizing runs last so the breaker
        /// graphic is placed in the content area computed by the base control.
        /// </summary>
        public BreakerStatusDisplayControl(Siemens.Automation.PMC.Business.Properties.BreakerStatusDisplay display, bool configurationMode)
            : base(display, configurationMode)
        {
            m_Display = display;
            InitializeComponent();
            m_ToolTip = new SiemensToolTip();
            this.Sizing();
        }

        private readonly Siemens.Automation.PMC.Business.Properties.BreakerStatusDisplay m_Display;

        /// <summary>
        /// May be null; SetVisibility then treats the market as supported, and SetButtonStates
        /// leaves the buttons unchanged.
        /// </summary>
        private IBreakerMotorLogic m_BreakerMotorLogic;

        /// <summary>
        /// Chosen in ShowItem by device type; it decides which command buttons are shown and
        /// carries out their actions.
        /// </summary>
        protected IBreakerProperties m_BreakerProperties;

        private readonly SiemensToolTip m_ToolTip;

        protected Device m_Device;

        /// <summary>
        /// Order matters: the status logic is opened before its value event is subscribed, and the
        /// motor logic must exist before SetVisibility, which reads MarketIsSupported. The cast
        /// throws InvalidCastException when item is not a Device.
        /// </summary>
        public override void ShowItem(ProjectItem item)
        {
            // Removed again in Dispose.
            Workbench.AddToRightToolbar(barRight);

            m_Device = (Device)item;

            // Sentron3VA gets the MCCB properties, Sentron3VA27 and Sentron3WL10 get the breaker
            // properties, and every other type gets the default properties.
            if (m_Device.Handle.TypeId == TypeId.Sentron3VA)
            {
                m_BreakerProperties = new BreakerPropertiesMccb(m_Device);
            }
            else if (m_Device.Handle.TypeId == TypeId.Sentron3VA27 || m_Device.Handle.TypeId == TypeId.Sentron3WL10)
            {
                m_BreakerProperties = new BreakerPropertiesBreaker(m_Device);
            }
            else
            {
                m_BreakerProperties = new BreakerPropertiesSentron(m_Device);
            }

            m_BreakerStatusLogic = BreakerLogicFactory.CreateBreakerStatusLogic(m_Device);
            m_BreakerStatusLogic.Open(m_Device, new Siemens.Automation.PMC.Business.Properties.BreakerStatusBreakerStatusDisplay(m_Device, m_Display));
            m_BreakerStatusLogic.ChannelValueEventHandler += new ChannelValueEventHandler(AfterChannelMultiplexerValueChanged);

            m_BreakerMotorLogic = BreakerLogicFactory.CreateBreakerMotorLogic(m_Device, Siemens.Automation.PMC.Runtime.Runtime.Instance);

            SetVisibility();

            Siemens.Automation.PMC.Runtime.Runtime.Instance.AfterRuntimeModeChanged += new EventHandler<RuntimeEventArgs>(OnRuntimeModeChanged);
        }

        /// <summary>
        /// Visibility is fixed per device, while the enabled state is updated separately by
        /// SetButtonStates. The clear button, bound to the Undefined parameter, is not gated by
        /// market support; the other three are.
        /// </summary>
        private void SetVisibility()
        {
            barButtonItemSwitchClear.Visibility = this.ConvertBoolToBarItemVisibility(
                this.m_BreakerProperties.Visible(DeviceCommandFactory.SwitchSeoParameter.Undefined));

            // Without motor logic the market counts as supported, so only the properties object
            // decides.
            bool gridIsSupported = (m_BreakerMotorLogic == null) ? true : m_BreakerMotorLogic.MarketIsSupported;

            barButtonItemAcknowledge.Visibility = this.ConvertBoolToBarItemVisibility(
                gridIsSupported && this.m_BreakerProperties.Visible(DeviceCommandFactory.SwitchSeoParameter.Reset));

            barButtonItemSwitchOff.Visibility = this.ConvertBoolToBarItemVisibility(
                gridIsSupported && this.m_BreakerProperties.Visible(DeviceCommandFactory.SwitchSeoParameter.Off));

            barButtonItemSwitchOn.Visibility = this.ConvertBoolToBarItemVisibility(
                gridIsSupported && this.m_BreakerProperties.Visible(DeviceCommandFactory.SwitchSeoParameter.On));
        }

        private BarItemVisibility ConvertBoolToBarItemVisibility(bool isVisible)
        {
            if (isVisible == false)
            {
                return BarItemVisibility.Never;
            }
            else
            {
                return BarItemVisibility.Always;
            }
        }

        /// <summary>
        /// Only a stop is handled: passing StatusEmpty lets the motor logic recompute the allowed
        /// commands for a device with no live status.
        /// </summary>
        private void OnRuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            if (e.Running == false)
            {
                this.SetButtonStates(CBStatus.StatusEmpty);
            }
        }

        public override void Close()
        {
            // Removing a new delegate instance works because delegates to the same method and
            // target compare equal.
            Siemens.Automation.PMC.Runtime.Runtime.Instance.AfterRuntimeModeChanged -= new EventHandler<RuntimeEventArgs>(OnRuntimeModeChanged);
            base.Dispose();
            base.Close();
        }

        /// <summary>
        /// Rebuilds the status text in the new culture from the current status; Sizing then
        /// re-places the graphic and repaints.
        /// </summary>
        public override void ChangeCulture(CultureInfo culture)
        {
            base.ChangeCulture(culture);

            new ApplyResources(this).Do(culture);

            BreakerStatusBreakerStatusDisplay breakerStatus = new BreakerStatusBreakerStatusDisplay(m_Device, m_Display);
            this.breakerControl.DisplayStatusText = BreakerStatusLogic.GetBreakerStatusText(
                breakerStatus,
                m_BreakerStatusLogic.GetBreakerStatus(breakerStatus));

            this.Sizing();
        }

        /// <summary>
        /// The logic objects are disposed and the bar is removed only when a Workbench exists; the
        /// tooltip is disposed in any case when disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Workbench != null)
                {
                    if (m_BreakerStatusLogic != null)
                    {
                        m_BreakerStatusLogic.Dispose();
                    }

                    if (m_BreakerMotorLogic != null)
                    {
                        m_BreakerMotorLogic.Dispose();
                    }

                    Workbench.RemoveFromRightToolbar(barRight);
                }

                Siemens.Automation.PMC.Utils.Disposer.Dispose(m_ToolTip);
            }
            base.Dispose(disposing);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            Sizing();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Draw(e);
        }

        /// <summary>
        /// Renders the control and its children onto an external Graphics. Each child is drawn with
        /// the origin shifted to its location, so it can use its own client coordinates. The saved
        /// state is restored afterwards, so the next child starts from the parent's transform.
        /// Children that are not IPaintable are skipped.
        /// </summary>
        public override void Painting(System.Windows.Forms.PaintEventArgs e)
        {
            Draw(e);

            foreach (Control control in this.Controls)
            {
                var g = e.Graphics;
                var state = g.Save();
                g.TranslateTransform(control.Location.X, control.Location.Y);
                var controlPaintArgs = new PaintEventArgs(g, control.ClientRectangle);
                if (control is IPaintable)
                {
                    (control as IPaintable).Painting(controlPaintArgs);
                }
                g.Restore(state);
                controlPaintArgs.Dispose();
            }

            base.Painting(e);
        }

        /// <summary>
        /// The first returned channel is never a keep-alive channel. This needs ShowItem to have
        /// created the status logic.
        /// </summary>
        public override IEnumerable<IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel)
        {
            firstIsKeepAliveChannel = false;

            return m_BreakerStatusLogic.GetCheckedInChannels();
        }

        /// <summary>
        /// Renders a frameless 500 x 250 image of the control, then restores the previous client
        /// size and frame. The caller owns the returned bitmap.
        /// </summary>
        public Bitmap GetControlAsBitmap()
        {
            Size previousSize = this.ClientSize;
            this.ClientSize = new Size(500, 250);

            // We need to make a frameless representation of the control
            Rectangle clipRectangle = this.ClientRectangle;
            Bitmap controlImage = new Bitmap(clipRectangle.Width, clipRectangle.Height);
            ShowFrame = false;

            using (Graphics destinationGraphics = Graphics.FromImage(controlImage))
            {
                PaintEventArgs paintEventArgs = new PaintEventArgs(destinationGraphics, clipRectangle);
                destinationGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                destinationGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                destinationGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                InvokePaintBackground(this, paintEventArgs);
                InvokePaint(this, paintEventArgs);
                // The breaker graphic is a child control, so it is painted explicitly onto the
                // bitmap's Graphics after the parent.
                breakerControl.Painting(paintEventArgs);
                destinationGraphics.Flush();
            }

            ShowFrame = true;
            this.ClientSize = previousSize;

            return controlImage;
        }

        /// <summary>
        /// Each button maps to one parameter: Off, On, Reset for acknowledge and Undefined for
        /// clear.
        /// </summary>
        private void barButtonItemSwitchOff_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.m_BreakerProperties.RunAction(DeviceCommandFactory.SwitchSeoParameter.Off);
        }

        private void barButtonItemSwitchOn_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.m_BreakerProperties.RunAction(DeviceCommandFactory.SwitchSeoParameter.On);
        }

        private void barButtonItemAcknowledge_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.m_BreakerProperties.RunAction(DeviceCommandFactory.SwitchSeoParameter.Reset);
        }

        private void barButtonItemSwitchClear_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.m_BreakerProperties.RunAction(DeviceCommandFactory.SwitchSeoParameter.Undefined);
        }

        /// <summary>
        /// Fits the breaker graphic into the base control's content area. The null check covers
        /// calls made before InitializeComponent has assigned it.
        /// </summary>
        private void Sizing()
        {
            if (breakerControl != null)
            {
                breakerControl.Location = new Point(ContentX, ContentY);
                breakerControl.Size = new Size(ContentWidth, ContentHeight);
            }
            Invalidate();
        }

        /// <summary>
        /// A fresh status wrapper is built for each refresh. The status drives the graphic, then
        /// its text, then the button states.
        /// </summary>
        private void RefreshBreakerControl()
        {
            BreakerStatusBreakerStatusDisplay breakerStatus = new BreakerStatusBreakerStatusDisplay(m_Device, m_Display);

            CBStatus status = m_BreakerStatusLogic.GetBreakerStatus(breakerStatus);
            breakerControl.DisplayStatus = status;
            breakerControl.DisplayStatusText = BreakerStatusLogic.GetBreakerStatusText(breakerStatus, status);

            this.SetButtonStates(status);
        }

        /// <summary>
        /// Without motor logic the buttons keep their current enabled state, which starts as false
        /// from the designer. The TD400 rules run last, so they override what the motor logic
        /// allows.
        /// </summary>
        private void SetButtonStates(CBStatus status)
        {
            if (m_BreakerMotorLogic != null)
            {
                this.m_BreakerMotorLogic.UpdateState(status);

                this.barButtonItemSwitchClear.Enabled = this.m_BreakerMotorLogic.RemoteClearAllowed;

                this.barButtonItemSwitchOff.Enabled = this.m_BreakerMotorLogic.RemoteTurnOffAllowed;

                this.barButtonItemSwitchOn.Enabled = this.m_BreakerMotorLogic.RemoteTurnOnAllowed;

                this.barButtonItemAcknowledge.Enabled = this.m_BreakerMotorLogic.IsWaitingForAcknowledge;

                this.DisableBreakerCommandsForTD400();
            }
        }

        /// <summary>
        /// Examples: a Sentron3WL under a TD400 gateway with Firmware 1.1, or one using the "RFCOMM
        /// Protocol TDI" interface, loses all four commands. With Firmware 1.2 and another
        /// interface, only clear is disabled. A Sentron3VA under a TD400 loses all four commands up
        /// to Firmware 1.2.
        /// </summary>
        private void DisableBreakerCommandsForTD400()
        {
            if (m_Device.Handle.TypeId == TypeId.Sentron3WL && m_Device.Handle.GetGatewayParent().IsNotNull())
            {
                if (m_Device.Handle.GetGatewayParent().TypeId == TypeId.TD400 &&
                    (m_Device.Handle.GetGatewayParent().GetRawBody().ParameterSetProperties.Get<IProperty>("Firmware").Value.ToDouble() <= 1.1 ||
                     m_Device.Handle.GetGatewayParent().Communication.PCInterface == "RFCOMM Protocol TDI"))
                {
                    barButtonItemSwitchClear.Enabled = false;
                    barButtonItemSwitchOff.Enabled = false;
                    barButtonItemSwitchOn.Enabled = false;
                    barButtonItemAcknowledge.Enabled = false;
                    // Returning skips the clear-only rule below, which would change nothing
                    // further.
                    return;
                }
            }

            if (m_Device.Handle.TypeId == TypeId.Sentron3WL && m_Device.Handle.GetGatewayParent().IsNotNull())
            {
                if (m_Device.Handle.GetGatewayParent().TypeId == TypeId.TD400)
                {
                    barButtonItemSwitchClear.Enabled = false;
                }
            }

            if (m_Device.Handle.TypeId == TypeId.Sentron3VA && m_Device.Handle.GetGatewayParent().IsNotNull())
            {
                if (m_Device.Handle.GetGatewayParent().TypeId == TypeId.TD400 && m_Device.Handle.GetGatewayParent().GetRawBody().ParameterSetProperties.Get<IProperty>("Firmware").Value.ToDouble() <= 1.2)
                {
                    barButtonItemSwitchClear.Enabled = false;
                    barButtonItemSwitchOff.Enabled = false;
                    barButtonItemSwitchOn.Enabled = false;
                    barButtonItemAcknowledge.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Raised by the status logic. The communication check runs on every value, but the refresh
        /// is handed to Invoke only while the control is enabled.
        /// </summary>
        private void AfterChannelMultiplexerValueChanged(object sender, ChannelValueEventArgs e)
        {
            CheckCommunicationError();

            if (Enabled == true)
            {
                this.Invoke(
                    () =>
                    {
                        this.ChannelMultiplexerValueChanged(e);
                    });
            }
        }

        /// <summary>
        /// Only a ChannelValueEventArgs triggers the repaint and refresh; its content is not read.
        /// </summary>
        private void ChannelMultiplexerValueChanged(object data)
        {
            if (data is ChannelValueEventArgs)
            {
                this.Invalidate();
                this.RefreshBreakerControl();
            }
        }
    }
}
