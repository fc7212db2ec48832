using System.Drawing;
using DevExpress.XtraReports.UI;

namespace Siemens.Automation.PMC.Controls.Reports
{
    /// <summary>
    /// Base of the cockpit reports: the page header (cockpit, device, project texts, page number,
    /// timestamp, logo) that ReportProperties binds, and the data the report prints.
    /// </summary>
    public class CockpitReport : XtraReport
    {
        public XRLabel xrLabelCockpitName;
        public XRLabel xrLabelDeviceName;
        public XRLabel xrLabelProjectName;
        public XRLabel xrLabelProjectFileName;
        public XRLabel xrLabelProjectFileNameFolder;
        public XRLabel xrLabelProjectDescription;
        public XRLabel xrLabelProjectVersion;
        public XRPageInfo xrPageInfo;
        public XRPageInfo xrPageInfoDateTime;
        public XRPictureBox xrPictureBoxLogo;

        public CockpitReport()
        {
            xrLabelCockpitName = AddLabel(0);
            xrLabelDeviceName = AddLabel(1);
            xrLabelProjectName = AddLabel(2);
            xrLabelProjectFileName = AddLabel(3);
            xrLabelProjectFileNameFolder = AddLabel(4);
            xrLabelProjectDescription = AddLabel(5);
            xrLabelProjectVersion = AddLabel(6);
            xrPageInfo = new XRPageInfo { Name = "xrPageInfo", BoundsF = new RectangleF(650, 1050, 100, 20) };
            xrPageInfoDateTime = new XRPageInfo { Name = "xrPageInfoDateTime", BoundsF = new RectangleF(50, 1050, 200, 20), PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime };
            xrPictureBoxLogo = new XRPictureBox { Name = "xrPictureBoxLogo", BoundsF = new RectangleF(600, 30, 150, 50) };
            Controls.Add(xrPageInfo);
            Controls.Add(xrPageInfoDateTime);
            Controls.Add(xrPictureBoxLogo);
        }

        /// <summary>
        /// The texts of the page header; null when the report has none.
        /// </summary>
        public CockpitReportData Data { get; protected set; }

        /// <summary>
        /// Set when the user changed the report properties in the preview.
        /// </summary>
        public bool IsModified { get; set; }

        private XRLabel AddLabel(int row)
        {
            var label = new XRLabel { BoundsF = new RectangleF(50, 30 + row * 20, 500, 20) };
            Controls.Add(label);
            return label;
        }
    }
}
