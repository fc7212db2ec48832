using System.Collections.Generic;
using System.Drawing;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    /// <summary>
    /// Pictures of the devices and connections, one per name; each is drawn once as a labelled
    /// tile and then shared.
    /// </summary>
    internal static class DeviceImages
    {
        private static readonly Dictionary<string, Bitmap> s_Images = new Dictionary<string, Bitmap>();

        public static Bitmap ATC { get { return Get("ATC"); } }

        public static Bitmap ATC6300 { get { return Get("ATC6300"); } }

        public static Bitmap ATC6500 { get { return Get("ATC6500"); } }

        public static Bitmap AUXCOM { get { return Get("AUXCOM"); } }

        public static Bitmap Bluetooth { get { return Get("Bluetooth"); } }

        public static Bitmap CDC { get { return Get("CDC"); } }

        public static Bitmap Com800 { get { return Get("Com800"); } }

        public static Bitmap Com800_Module { get { return Get("Com800_Module"); } }

        public static Bitmap Cross { get { return Get("Cross"); } }

        public static Bitmap DSP800 { get { return Get("DSP800"); } }

        public static Bitmap Ethernet { get { return Get("Ethernet"); } }

        public static Bitmap MCBAFDDEM { get { return Get("MCBAFDDEM"); } }

        public static Bitmap MCBEM { get { return Get("MCBEM"); } }

        public static Bitmap Modbus_Device { get { return Get("Modbus_Device"); } }

        public static Bitmap NoGateway { get { return Get("NoGateway"); } }

        public static Bitmap PA2200 { get { return Get("PA2200"); } }

        public static Bitmap PAC1200 { get { return Get("PAC1200"); } }

        public static Bitmap PAC1500 { get { return Get("PAC1500"); } }

        public static Bitmap PAC1600 { get { return Get("PAC1600"); } }

        public static Bitmap PAC3120 { get { return Get("PAC3120"); } }

        public static Bitmap PAC3200T { get { return Get("PAC3200T"); } }

        public static Bitmap PAC3220 { get { return Get("PAC3220"); } }

        public static Bitmap PAC3X00 { get { return Get("PAC3X00"); } }

        public static Bitmap PAC4200 { get { return Get("PAC4200"); } }

        public static Bitmap PAC5X00 { get { return Get("PAC5X00"); } }

        public static Bitmap PC { get { return Get("PC"); } }

        public static Bitmap Profibus { get { return Get("Profibus"); } }

        public static Bitmap SMARTFUSE { get { return Get("SMARTFUSE"); } }

        public static Bitmap Sentron3VA { get { return Get("Sentron3VA"); } }

        public static Bitmap Serial { get { return Get("Serial"); } }

        public static Bitmap TD400 { get { return Get("TD400"); } }

        public static Bitmap TD500 { get { return Get("TD500"); } }

        public static Bitmap UDC { get { return Get("UDC"); } }

        public static Bitmap UMGW { get { return Get("UMGW"); } }

        public static Bitmap Zigbee { get { return Get("Zigbee"); } }

        public static Bitmap _3VA27 { get { return Get("_3VA27"); } }

        public static Bitmap _3VL { get { return Get("_3VL"); } }

        public static Bitmap _3WA { get { return Get("_3WA"); } }

        public static Bitmap _3WL { get { return Get("_3WL"); } }

        public static Bitmap _3WL10 { get { return Get("_3WL10"); } }

        public static Bitmap _3WT8 { get { return Get("_3WT8"); } }

        public static Bitmap _7KT1653 { get { return Get("_7KT1653"); } }

        public static Bitmap _7KT1661 { get { return Get("_7KT1661"); } }

        public static Bitmap _7KT1670 { get { return Get("_7KT1670"); } }

        public static Bitmap _7KT1682 { get { return Get("_7KT1682"); } }

        public static Bitmap sem3 { get { return Get("sem3"); } }

        private static Bitmap Get(string name)
        {
            lock (s_Images)
            {
                Bitmap image;
                if (!s_Images.TryGetValue(name, out image))
                {
                    image = new Bitmap(48, 48);
                    using (Graphics graphics = Graphics.FromImage(image))
                    using (Font font = new Font(FontFamily.GenericSansSerif, 7f))
                    {
                        graphics.Clear(Color.WhiteSmoke);
                        graphics.DrawRectangle(Pens.DimGray, 0, 0, 47, 47);
                        graphics.DrawString(name.TrimStart('_'), font, Brushes.Black, new RectangleF(2, 2, 44, 44));
                    }
                    s_Images[name] = image;
                }
                return image;
            }
        }
    }
}
