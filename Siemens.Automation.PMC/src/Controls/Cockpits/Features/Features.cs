using System.Windows.Forms;
using DevExpress.XtraGrid;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.Features
{
    /// <summary>
    /// Cockpit control of the "FeaturesCockpit" display: lists the device's features and licences
    /// through its FeaturesHandler.
    /// </summary>
    public class Features : DisplayControl
    {
        private readonly GridControl m_Grid = new GridControl { Dock = DockStyle.Fill };
        private FeaturesHandler m_FeaturesHandler;

        public Features(Display display, bool configurationMode)
            : base(display, configurationMode)
        {
            // a row per package and feature: its text and value
            var view = new DevExpress.XtraGrid.Views.Grid.GridView();
            view.Columns.AddRange(new[]
            {
                new DevExpress.XtraGrid.Columns.GridColumn { FieldName = "Text", Visible = true, VisibleIndex = 0 },
                new DevExpress.XtraGrid.Columns.GridColumn { FieldName = "Content", Visible = true, VisibleIndex = 1 },
            });
            m_Grid.MainView = view;
            Controls.Add(m_Grid);
        }

        public override void ShowItem(ProjectItem item)
        {
            Device device = item as Device;
            if (device == null)
            {
                return;
            }
            m_FeaturesHandler = new FeaturesHandler(device);
            m_Grid.DataSource = m_FeaturesHandler.GetCompleteFeatureList();
        }

        public override void RefreshData()
        {
            if (m_FeaturesHandler != null)
            {
                m_FeaturesHandler.RefreshLicenseAvailability();
                m_Grid.RefreshDataSource();
            }
            base.RefreshData();
        }
    }
}
