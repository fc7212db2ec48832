using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraReports.UI;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Reports
{
    /// <summary>
    /// The properties of the given devices: per device its name, then each property that the Properties view
    /// shows, with its value, as the property grid shows them.
    /// </summary>
    public class CockpitAllPropertiesReport : CockpitReport
    {
        public CockpitAllPropertiesReport(List<IProjectItemHandle> handles, IFeedbackProgressToken progressToken)
        {
            Data = new CockpitReportData(handles.First().Index.Project, "");
            var devicesProperties = new List<ReportDataList>();
            foreach (IProjectItemHandle handle in handles)
            {
                devicesProperties.Add(GetDeviceProperties(handle));
                progressToken.Progress(1.0);
            }
            AddLines(new CockpitPropertiesReportData(devicesProperties));
        }

        protected CockpitAllPropertiesReport(WorkspaceControl workspaceControl)
        {
            Data = new CockpitReportData(workspaceControl);
            AddLines(new CockpitPropertiesReportData(new List<ReportDataList> { GetDeviceProperties(workspaceControl.SelectedItem.Handle) }));
        }

        private static ReportDataList GetDeviceProperties(IProjectItemHandle handle)
        {
            // the rows of the device's properties that the Properties view shows, built by the view's own container
            var itemNodeContainer = new ItemNodeContainer();
            itemNodeContainer.InitItemNodeLineTree(handle.GetBody<Device>().ParameterSetProperties.GetTree());
            return new ReportDataList
            {
                Name = handle.Name,
                Properties = GetProperties(itemNodeContainer.LineTree)
            };
        }

        private static List<AllPropertiesReportData> GetProperties(IEnumerable<ItemNodeLine> lines)
        {
            return lines.Select(x => new AllPropertiesReportData
            {
                Name = x.Text,
                Level = x.Level,
                Value = x[0].ParameterSetItem is IProperty ? x[0].ParameterSetItem.ToString() : string.Empty,
                Children = GetProperties(x.Children)
            }).ToList();
        }

        /// <summary>
        /// The header texts, then a line per property (its name indented by its level, its value),
        /// each device's lines under its name; the page's foot below them.
        /// </summary>
        private void AddLines(CockpitPropertiesReportData propertiesData)
        {
            xrLabelCockpitName.Text = Data.CockpitName;
            xrLabelDeviceName.Text = Data.DeviceName;
            float y = 200;
            string bookmark = null;
            foreach (CockpitPropertiesReportData.LineData line in propertiesData.Data)
            {
                if (line.Bookmark != bookmark)
                {
                    bookmark = line.Bookmark;
                    Controls.Add(new XRLabel { Text = bookmark, BoundsF = new RectangleF(50, y, 700, 20) });
                    y += 20;
                }
                Controls.Add(new XRLabel { Text = line.Name, BoundsF = new RectangleF(60 + line.Level * 15, y, 400, 20) });
                Controls.Add(new XRLabel { Text = line.Value1, BoundsF = new RectangleF(500, y, 250, 20) });
                y += 20;
            }
            // the page's foot (page number, timestamp) below the rows that reach it
            if (y > xrPageInfo.BoundsF.Top)
            {
                xrPageInfo.BoundsF = new RectangleF(new PointF(xrPageInfo.BoundsF.Left, y), xrPageInfo.BoundsF.Size);
                xrPageInfoDateTime.BoundsF = new RectangleF(new PointF(xrPageInfoDateTime.BoundsF.Left, y), xrPageInfoDateTime.BoundsF.Size);
            }
        }
    }

    /// <summary>
    /// Report of the Properties cockpit: the selected device's properties.
    /// </summary>
    public class PropertiesReport : CockpitAllPropertiesReport
    {
        public PropertiesReport(WorkspaceControl workspaceControl)
            : base(workspaceControl)
        {
        }
    }
}
