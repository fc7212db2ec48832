/*
 * Draws a vertical communication diagram: a PC icon at the top, optional gateway icons below it,
 * and the target device at the bottom. The icons are joined by a tiled line whose image, colour
 * and rotated label depend on the PC interface kind. OnDraw recomputes the vertical layout from
 * GatewayCount and DeviceImageStart on every paint and stores the gateway positions in fields.
 * OnMouseMove reads those stored positions to hit-test the gateways, so it relies on a previous
 * paint, and sends a mark command for the gateway under the cursor.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Business.Commands;
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Devices.PAC1600;
    using Siemens.Automation.PMC.Business.Properties;

    using Resource = Siemens.Automation.PMC.Properties.Resource;

    public class ConnectionImages : DrawingArea
    {
        #region private consts and vals

        /// <summary>
        /// Label colour used when the connection is shown as PROFIBUS.
        /// </summary>
        private static readonly Color m_ColorProfibus = Color.FromArgb(88, 31, 128);

        /// <summary>
        /// Label colour used when the connection is shown as Ethernet.
        /// </summary>
        private static readonly Color m_ColorEthernet = Color.FromArgb(2, 122, 2);

        private static readonly Color m_ColorDefault = Color.FromArgb(65, 65, 65);

        /// <summary>
        /// Colour of the 4-pixel border drawn while the device is polling.
        /// </summary>
        private static readonly Color m_ColorOnline = Color.FromArgb(255, 168, 0);

        /// <summary>
        /// Gateway icon positions, recomputed on every OnDraw and read by OnMouseMove for
        /// hit-testing; they stay at (0,0) until the first paint.
        /// </summary>
        private Point m_PointGw;

        private Point m_PointGw2;

        private Point m_PointGw3;

        /// <summary>
        /// Vertical space reserved for the PC and for each gateway, and also the side length of the
        /// square hit area around a gateway.
        /// </summary>
        private const int MinDistance = 96;

        #endregion

        #region Prop

        /// <summary>
        /// Requested Y position of the device icon; OnDraw raises it to at least 96 per gateway
        /// plus 96, and never below 120.
        /// </summary>
        public int DeviceImageStart { get; set; }

        /// <summary>
        /// Gateway layout uses one slot for counts 0 to 2 and a quarter-height grid for 3 or more,
        /// but only counts 2 and 3 draw extra gateway icons.
        /// </summary>
        public int GatewayCount { get; set; }

        public Image ImagePc { get; set; }

        public Image ImageGateway { get; set; }

        public Image ImageGateway2 { get; set; }

        public Image ImageGateway3 { get; set; }

        public Image ImageDevice { get; set; }

        public Image ImageCross { get; set; }

        public Image ImageLineGatewayToDevice { get; set; }

        public Image ImageEthernet { get; set; }

        public Image ImageProfibus { get; set; }

        public Image ImageSerial { get; set; }

        public Image ImageBluetooth { get; set; }

        public Image ImageZigbee { get; set; }

        public PcInterface PcInterface { get; set; }

        public bool IsTcp { get; set; }

        public bool ConnectionReady { get; set; }

        public bool IsGatewayPresent { get; set; }

        public IProjectItemHandle DeviceHandle { get; set; }

        public IProjectItemHandle GatewayHandle1 { get; set; }

        public IProjectItemHandle GatewayHandle2 { get; set; }

        public IProjectItemHandle GatewayHandle3 { get; set; }

        #endregion

        /// <summary>
        /// Defaults show empty gateway slots and a cross in place of the device until the owner
        /// assigns real images.
        /// </summary>
        public ConnectionImages()
        {
            ImagePc = DeviceImages.PC;

            ImageGateway = DeviceImages.NoGateway;
            ImageGateway2 = DeviceImages.NoGateway;
            ImageGateway3 = DeviceImages.NoGateway;
            ImageDevice = DeviceImages.Cross;
            ImageCross = DeviceImages.Cross;

            ImageEthernet = DeviceImages.Ethernet;
            ImageProfibus = DeviceImages.Profibus;
            ImageSerial = DeviceImages.Serial;
            ImageBluetooth = DeviceImages.Bluetooth;
            ImageZigbee = DeviceImages.Zigbee;

            IsGatewayPresent = false;
            DeviceImageStart = 350;
        }

        #region methods & functions

        /// <summary>
        /// Paints the whole diagram; it returns early in the designer or when the PC image, device
        /// image or interface is missing.
        /// </summary>
        protected override void OnDraw()
        {
            if (DesignMode)
            {
                return;
            }

            if (ImagePc == null || ImageDevice == null || PcInterface == null)
            {
                return;
            }

            // Text rotation is centred on the PC image, so its size sets the label pivot.
            var imageWidth = ImagePc.Size.Width;
            var imageHeight = ImagePc.Size.Height;

            var pointPc = new Point(2, 0);
            var pointDevice = new Point();
            var pointCross = new Point();

            // Calculate the lowest possible at which the device image should start
            var minStart = MinDistance + (MinDistance * GatewayCount);

            // Get the maximum between this value and the configured device image start
            var height = Math.Max(DeviceImageStart, minStart);

            // Min height is: 96 + 24 = 120
            height = Math.Max(120, height);
            // Doubles a height that still equals the bare minimum distance when there is no
            // connection.
            if (ConnectionReady == false && height == MinDistance)
            {
                height *= 2;
            }

            // Example with height 350: one gateway (divider 2) sits at 175; two gateways sit at
            // 350/3=116 and (350/3)*2=232, using integer division.
            if (GatewayCount < 3)
            {
                var heightDivider = GatewayCount == 2 ? 3 : 2;

                m_PointGw = new Point(2, height / heightDivider);
                m_PointGw2 = new Point(2, (height / 3) * 2);
            }
            else
            {
                // Three gateways split the height into quarters, e.g. height 384 gives 96, 192 and
                // 288, with the device at 384.
                m_PointGw = new Point(2, height / 4);
                m_PointGw2 = new Point(2, (height / 4) * 2);
                m_PointGw3 = new Point(2, (height / 4) * 3);
            }

            pointDevice = new Point(2, height);
            // The cross marking a missing connection sits a quarter of the way down, between PC
            // and device.
            pointCross = new Point(2, height / 4);

            Color showColor;
            Image showImage;
            int showOffset;
            string showText;
            float showFontSize;
            Point showPoint;

            // A polling device is highlighted by an inset border around the whole control.
            if (DeviceHandle != null && DeviceHandle.GetRawBody<Device>().IsPolling)
            {
                using (var pen = new Pen(m_ColorOnline, 4))
                {
                    var rectangle = new Rectangle(2, 2, Width - 4, Height - 4);
                    graphics.DrawRectangle(pen, rectangle);
                }
            }

            showOffset = 0;
            // Chooses label text, label colour, the line tile image and the label shift along the
            // line; the default case keeps offset 0 and no text.
            switch (PcInterface.InterfaceKind)
            {
                case InterfaceKind.Ethernet:
                    showText = Resource.ConnectionEthernet;
                    showColor = m_ColorEthernet;
                    showImage = ImageEthernet;
                    showOffset = 20;
                    break;

                case InterfaceKind.Step7:
                {
                    // Step7 is drawn as Ethernet over TCP and as PROFIBUS otherwise.
                    if (IsTcp)
                    {
                        showText = Resource.ConnectionEthernet;
                        showColor = m_ColorEthernet;
                        showImage = ImageEthernet;
                        showOffset = 20;
                    }
                    else
                    {
                        showText = Resource.ConnectionPROFIBUS;
                        showColor = m_ColorProfibus;
                        showImage = ImageProfibus;
                        showOffset = 10;
                    }
                    break;
                }

                case InterfaceKind.Profibus:
                    showText = Resource.ConnectionPROFIBUS;
                    showColor = m_ColorProfibus;
                    showImage = ImageProfibus;
                    showOffset = 10;
                    break;

                case InterfaceKind.Serial:
                    showText = Resource.ConnectionSerial;
                    showColor = m_ColorDefault;
                    showImage = ImageSerial;
                    showOffset = 30;
                    break;

                case InterfaceKind.Bluetooth:
                    showText = string.Empty;
                    showColor = m_ColorDefault;
                    showImage = ImageBluetooth;
                    showOffset = 10;
                    break;

                default:
                    showText = string.Empty;
                    showColor = m_ColorDefault;
                    showImage = ImageSerial;
                    break;
            }

            // Line segments are 3-pixel-wide bitmaps filled by tiling the interface image
            // vertically, then drawn at x=47, y=48 below the PC icon.
            if (IsGatewayPresent)
            {
                // Draw port image to gateway #1
                Bitmap bitmap = new Bitmap(3, m_PointGw.Y);
                using (var brush = new TextureBrush(showImage, WrapMode.Tile))
                {
                    using (var gfx = Graphics.FromImage(bitmap))
                    {
                        gfx.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
                    }
                }

                // Bluetooth shows a single icon instead of a tiled line.
                if (PcInterface.InterfaceKind == InterfaceKind.Bluetooth)
                {
                    graphics.DrawImage(showImage, new Point(25, 77));
                }
                else
                {
                    graphics.DrawImage(bitmap, new Point(47, 48));
                }

                // Draw line between gw#1 and device
                bitmap.Dispose();
                // For this PC interface value, a Zigbee icon is placed between the first gateway
                // and the device, lower when the gateway sits below y=140.
                if (DeviceHandle != null && DeviceHandle.Communication.PCInterface == "OverPowerCenter1000")
                {
                    bitmap = new Bitmap(3, pointDevice.Y - m_PointGw.Y);
                    using (var brush = new TextureBrush(IsGatewayPresent ? ImageSerial : ImageZigbee, WrapMode.Tile))
                    {
                        using (var gfx = Graphics.FromImage(bitmap))
                        {
                            gfx.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
                        }
                    }

                    if (m_PointGw.Y > 140)
                    {
                        graphics.DrawImage(ImageZigbee, new Point(20, m_PointGw.Y + 120));
                    }
                    else
                    {
                        graphics.DrawImage(ImageZigbee, new Point(18, m_PointGw.Y + 85));
                    }
                }
                else
                {
                    // Second segment runs from the first gateway down to the device, so its height
                    // is the gap between the two Y positions.
                    bitmap = new Bitmap(3, pointDevice.Y - m_PointGw.Y);
                    using (var brush = new TextureBrush(IsGatewayPresent ? ImageSerial : showImage, WrapMode.Tile))
                    {
                        using (var gfx = Graphics.FromImage(bitmap))
                        {
                            gfx.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
                        }
                    }

                    graphics.DrawImage(bitmap, new Point(47, m_PointGw.Y + 48));
                }

                bitmap.Dispose();
            }
            else if (PcInterface.InterfaceKind == InterfaceKind.Bluetooth)
            {
                graphics.DrawImage(showImage, new Point(25, 80));
            }
            else
            {
                // Without a gateway, one segment runs from the PC straight down to the device's Y
                // position.
                Bitmap bitmap = new Bitmap(3, pointDevice.Y);
                using (var brush = new TextureBrush(showImage, WrapMode.Tile))
                {
                    using (var gfx = Graphics.FromImage(bitmap))
                    {
                        gfx.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
                    }
                }

                graphics.DrawImage(bitmap, new Point(47, 48));
                bitmap.Dispose();
            }

            // Draw text on picture
            graphics.TranslateTransform(imageWidth / 2f, imageHeight / 2f);
            graphics.RotateTransform(-90);

            showFontSize = 6;

            showPoint = new Point(-90 + showOffset, -10);
            using (var showBrush = new SolidBrush(showColor))
            {
                DrawText(showText, "Small Font", showFontSize, FontStyle.Regular, showBrush, showPoint);
            }

            graphics.RotateTransform(90);
            // Restores identity so the icons below are drawn at plain control coordinates.
            graphics.ResetTransform();

            // Icons are drawn after the lines so they cover the line ends.
            if (ConnectionReady == false)
            {
                graphics.DrawImage(ImageCross, pointCross);
            }

            graphics.DrawImage(ImagePc, pointPc);

            if (IsGatewayPresent)
            {
                graphics.DrawImage(ImageGateway, m_PointGw);
                // Count 2 adds the second gateway; count 3 adds the second and third; any other
                // count shows only the first.
                if (GatewayCount == 2)
                {
                    graphics.DrawImage(ImageGateway2, m_PointGw2);
                }

                if (GatewayCount == 3)
                {
                    graphics.DrawImage(ImageGateway2, m_PointGw2);
                    graphics.DrawImage(ImageGateway3, m_PointGw3);
                }
            }

            graphics.DrawImage(ImageDevice, pointDevice);
        }

        /// <summary>
        /// Hit-tests 96x96 squares at x=2 and each stored gateway Y; the first match wins, the
        /// third is tested only with three gateways, and a miss sends an empty mark command, so
        /// every mouse move issues a command.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var mousePoint = new Rectangle(e.X, e.Y, 1, 1);
            var gatewayPoint1 = new Rectangle(2, m_PointGw.Y, MinDistance, MinDistance);
            var gatewayPoint2 = new Rectangle(2, m_PointGw2.Y, MinDistance, MinDistance);
            var gatewayPoint3 = new Rectangle(2, m_PointGw3.Y, MinDistance, MinDistance);

            if (gatewayPoint1.IntersectsWith(mousePoint))
            {
                CommandProcessor.Instance.Do(new CommandMarkItems(GatewayHandle1));
            }
            else if (gatewayPoint2.IntersectsWith(mousePoint))
            {
                CommandProcessor.Instance.Do(new CommandMarkItems(GatewayHandle2));
            }
            else if (GatewayCount == 3 && gatewayPoint3.IntersectsWith(mousePoint))
            {
                CommandProcessor.Instance.Do(new CommandMarkItems(GatewayHandle3));
            }
            else
            {
                CommandProcessor.Instance.Do(new CommandMarkItems());
            }
        }

        #endregion
    }
}
