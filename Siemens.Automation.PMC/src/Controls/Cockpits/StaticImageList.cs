/*
 * Two image lists are loaded from this class's embedded resources and shared through one instance
 * that is created on first access and then reused. The private constructor builds both lists
 * through InitializeComponent, which reads each list's image stream and assigns key names by
 * position. ImageIndices holds fixed positions in the device list.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    [ToolboxItem(false)]
    public class StaticImageList : Component
    {
        public static StaticImageList Instance
        {
            get { return s_Instance ?? (s_Instance = new StaticImageList()); }
        }

        public ImageList GlobalImageList
        {
            get { return imageListDevices; }
        }

        public ImageList Views
        {
            get { return imageListViews; }
        }

        static StaticImageList s_Instance;

        ImageList imageListDevices;
        ImageList imageListViews;
        private System.ComponentModel.IContainer components;

        private StaticImageList()
        {
            components = new System.ComponentModel.Container();
            InitializeComponent();

            components.AddIfNotExists(imageListDevices);
            components.AddIfNotExists(imageListViews);
        }
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StaticImageList));
            this.imageListDevices = new System.Windows.Forms.ImageList(this.components);
            this.imageListViews = new System.Windows.Forms.ImageList(this.components);
            // 
            // imageListDevices
            // 
            this.imageListDevices.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListDevices.ImageStream")));
            this.imageListDevices.TransparentColor = System.Drawing.Color.Magenta;
            this.imageListDevices.Images.SetKeyName(0, "Project.bmp");
            this.imageListDevices.Images.SetKeyName(1, "Category.png");
            this.imageListDevices.Images.SetKeyName(2, "Folder.png");
            this.imageListDevices.Images.SetKeyName(3, "PAC3200.bmp");
            this.imageListDevices.Images.SetKeyName(4, "PAC4200.bmp");
            this.imageListDevices.Images.SetKeyName(5, "3VL.bmp");
            this.imageListDevices.Images.SetKeyName(6, "3WL.bmp");
            this.imageListDevices.Images.SetKeyName(7, "TD500.bmp");
            this.imageListDevices.Images.SetKeyName(8, "3VA.bmp");
            this.imageListDevices.Images.SetKeyName(9, "COM800.bmp");
            this.imageListDevices.Images.SetKeyName(10, "DSP.bmp");
            this.imageListDevices.Images.SetKeyName(11, "Folder.png");
            this.imageListDevices.Images.SetKeyName(12, "Unknown.png");
            this.imageListDevices.Images.SetKeyName(13, "ATC.png");
            this.imageListDevices.Images.SetKeyName(14, "UGW.png");
            this.imageListDevices.Images.SetKeyName(15, "PAC5X00.png");
            this.imageListDevices.Images.SetKeyName(16, "PAC1500.png");
            this.imageListDevices.Images.SetKeyName(17, "powerconfig.bmp");
            this.imageListDevices.Images.SetKeyName(18, "Com060.png");
            this.imageListDevices.Images.SetKeyName(19, "PAC1200.png");
            this.imageListDevices.Images.SetKeyName(20, "PAC3200T.png");
            this.imageListDevices.Images.SetKeyName(21, "PAC2200.png");
            this.imageListDevices.Images.SetKeyName(22, "3WL10.png");
            this.imageListDevices.Images.SetKeyName(23, "ATC6300.png");
            this.imageListDevices.Images.SetKeyName(24, "sem3.png");
            this.imageListDevices.Images.SetKeyName(25, "PAC1600.png");
            this.imageListDevices.Images.SetKeyName(26, "Nconductor.png");
            this.imageListDevices.Images.SetKeyName(27, "3VA27.png");
            this.imageListDevices.Images.SetKeyName(28, "seo.png");
            this.imageListDevices.Images.SetKeyName(29, "TD400.png");
            this.imageListDevices.Images.SetKeyName(30, "ATC6500.png");
            this.imageListDevices.Images.SetKeyName(31, "3wt8.png");
            this.imageListDevices.Images.SetKeyName(32, "COM35.png");
            this.imageListDevices.Images.SetKeyName(33, "PAC3220.bmp");
            this.imageListDevices.Images.SetKeyName(34, "PAC3120..bmp");
            this.imageListDevices.Images.SetKeyName(35, "udc.png");
            this.imageListDevices.Images.SetKeyName(36, "ModbusDevice.png");
            this.imageListDevices.Images.SetKeyName(37, "3WA.png");
            this.imageListDevices.Images.SetKeyName(38, "CDC.png");
            this.imageListDevices.Images.SetKeyName(39, "AUXCOM.png");
            this.imageListDevices.Images.SetKeyName(40, "SMARTFUSE.png");
            this.imageListDevices.Images.SetKeyName(41, "MCBEM.png");
            this.imageListDevices.Images.SetKeyName(42, "MCBAFDDEM.png");
            // 
            // imageListViews
            // 
            this.imageListViews.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListViews.ImageStream")));
            this.imageListViews.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListViews.Images.SetKeyName(0, "Properties");
            this.imageListViews.Images.SetKeyName(1, "Communication");
            this.imageListViews.Images.SetKeyName(2, "OnlineValueMonitor");
            this.imageListViews.Images.SetKeyName(3, "Overview");
            this.imageListViews.Images.SetKeyName(4, "Voltage");
            this.imageListViews.Images.SetKeyName(5, "Current");
            this.imageListViews.Images.SetKeyName(6, "Power");
            this.imageListViews.Images.SetKeyName(7, "Trips");
            this.imageListViews.Images.SetKeyName(8, "Warnings");
            this.imageListViews.Images.SetKeyName(9, "Threshold");
            this.imageListViews.Images.SetKeyName(10, "MaintenanceAndStatistic");
            this.imageListViews.Images.SetKeyName(11, "SpectrumVoltage");
            this.imageListViews.Images.SetKeyName(12, "SpectrumCurrent");
            this.imageListViews.Images.SetKeyName(13, "Waveform");
            this.imageListViews.Images.SetKeyName(14, "TripLog");
            this.imageListViews.Images.SetKeyName(15, "Message");
            this.imageListViews.Images.SetKeyName(16, "BreakerTest");
            this.imageListViews.Images.SetKeyName(17, "TripCurve");
            this.imageListViews.Images.SetKeyName(18, "Status");
            this.imageListViews.Images.SetKeyName(19, "Energy");
            this.imageListViews.Images.SetKeyName(20, "LoadProfile");
            this.imageListViews.Images.SetKeyName(21, "InputOutput");
            this.imageListViews.Images.SetKeyName(22, "Security");
            this.imageListViews.Images.SetKeyName(23, "AggregationLog");
            this.imageListViews.Images.SetKeyName(24, "WebAdminintration");
            this.imageListViews.Images.SetKeyName(25, "DailyMonthlyEnergyCounter");
            this.imageListViews.Images.SetKeyName(26, "MeasureHistory");
            this.imageListViews.Images.SetKeyName(27, "Cloud");
            this.imageListViews.Images.SetKeyName(28, "ITICCurve");
            this.imageListViews.Images.SetKeyName(29, "Service");
            this.imageListViews.Images.SetKeyName(30, "PowerQuality");
            this.imageListViews.Images.SetKeyName(31, "Alarms");
            this.imageListViews.Images.SetKeyName(32, "Features");

        }

        /// <summary>
        /// Each constant must equal the position given to the matching key in InitializeComponent.
        /// For example, SEO = 28 matches "seo.png" and COM35 = 32 matches "COM35.png", so
        /// reordering the key names breaks these lookups.
        /// </summary>
        internal static class ImageIndices
        {
            #region Data members
            internal const int SEO = 28;
            internal const int PowerConfig = 17;
            internal const int COM060 = 18;
            internal const int NConductor = 26;
            internal const int COM35 = 32;
            #endregion
        }
    }
}
