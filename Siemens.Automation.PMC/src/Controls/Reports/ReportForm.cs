using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace Siemens.Automation.PMC.Controls.Reports
{
    /// <summary>
    /// Print preview of a cockpit report: the page, the report properties to edit (each change is
    /// put on its report control and marks the report modified) and a print button.
    /// </summary>
    public class ReportForm : Form
    {
        private readonly Panel m_Page = new Panel { Dock = DockStyle.Fill, BackColor = Color.White, AutoScroll = true };
        private readonly ListBox m_Properties = new ListBox { Dock = DockStyle.Top, Height = 150, DisplayMember = "Caption" };
        private readonly PropertyGrid m_PropertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly Button m_Print = new Button { Dock = DockStyle.Bottom, Text = "Print" };
        private CockpitReport m_Report;
        private ReportProperties m_ReportProperties;

        public ReportForm()
        {
            var side = new Panel { Dock = DockStyle.Left, Width = 260 };
            side.Controls.Add(m_PropertyGrid);
            side.Controls.Add(m_Properties);
            side.Controls.Add(m_Print);
            Controls.Add(m_Page);
            Controls.Add(side);
            Size = new Size(1000, 800);
            Text = Siemens.Automation.PMC.Business.Commands.Resources.CommandPrintPreview_Text;
            m_Page.Paint += (s, e) =>
            {
                if (m_Report != null)
                {
                    e.Graphics.TranslateTransform(m_Page.AutoScrollPosition.X, m_Page.AutoScrollPosition.Y);
                    m_Report.Draw(e.Graphics, 1);
                }
            };
            // the wheel goes to the focused control (Mono): the page takes the focus under the mouse
            m_Page.MouseEnter += (s, e) => m_Page.Focus();
            m_Properties.SelectedIndexChanged += (s, e) => m_PropertyGrid.SelectedObject = m_Properties.SelectedItem;
            m_Print.Click += (s, e) => { if (m_Report != null) new ReportPrintTool(m_Report).PrintDialog(); };
        }

        public void OpenReport(CockpitReport report, ReportProperties reportProperties)
        {
            m_Report = report;
            m_ReportProperties = reportProperties;
            // the page scrolls over the whole report
            m_Page.AutoScrollMinSize = Size.Ceiling(new SizeF(report.Controls.Max(x => x.BoundsF.Right), report.Controls.Max(x => x.BoundsF.Bottom)));
            m_Properties.Items.Clear();
            if (reportProperties != null)
            {
                foreach (ReportProperty reportProperty in reportProperties)
                {
                    Apply(reportProperty);
                    reportProperty.PropertyChanged += OnReportPropertyChanged;
                    m_Properties.Items.Add(reportProperty);
                }
            }
            m_Page.Invalidate();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (m_ReportProperties != null)
            {
                foreach (ReportProperty reportProperty in m_ReportProperties)
                {
                    reportProperty.PropertyChanged -= OnReportPropertyChanged;
                }
            }
            base.OnFormClosed(e);
        }

        private void OnReportPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Apply((ReportProperty)sender);
            m_Report.IsModified = true;
            m_Page.Invalidate();
        }

        private static void Apply(ReportProperty reportProperty)
        {
            XRControl control = reportProperty.Control;
            if (control == null)
            {
                return;
            }
            control.Visible = reportProperty.Visible;
            var text = reportProperty as ReportPropertyTextBase;
            if (text != null)
            {
                control.Font = text.Font.GetFont();
                control.ForeColor = text.FontColor;
            }
            var textProperty = reportProperty as ReportPropertyText;
            if (textProperty != null)
            {
                control.Text = textProperty.Text;
            }
            var image = reportProperty as ReportPropertyImage;
            if (image != null && control is XRPictureBox)
            {
                ((XRPictureBox)control).Image = image.Image;
            }
        }
    }
}
