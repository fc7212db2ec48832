// Written from its caller (PconfGridExPresenter.view_PconfPrintPreview): previews report A (the device's parameters,
// as PconfRTReportA lists them) before printing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Reporting.PconfReportA;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// Print preview of a device's parameters: one line per parameter (category, name, value).
    /// </summary>
    public class PrintPreview : Form
    {
        private PconfReportAConfig config;
        private List<PconfReportAData.ParamValue> parameters = new List<PconfReportAData.ParamValue>();
        private int nextLine;

        public PrintPreview(PconfReportAConfig config, IDeviceConfig devConfig)
        {
            this.config = config;
            PconfRTReportA.AddParameters(string.Empty, devConfig.ParameterProvider, ref parameters);
            this.Text = config.DeviceName;
            this.ClientSize = new Size(800, 600);
            PrintDocument document = new PrintDocument();
            document.BeginPrint += delegate { nextLine = 0; };
            document.PrintPage += new PrintPageEventHandler(document_PrintPage);
            PrintPreviewControl preview = new PrintPreviewControl();
            preview.Dock = DockStyle.Fill;
            preview.Document = document;
            this.Controls.Add(preview);
        }

        private void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            using (Font font = new Font(FontFamily.GenericSansSerif, 9f))
            {
                float y = e.MarginBounds.Top;
                float lineHeight = font.GetHeight(e.Graphics);
                if (nextLine == 0)
                {
                    e.Graphics.DrawString("Device: " + config.DeviceName, font, Brushes.Black, e.MarginBounds.Left, y);
                    y += 2 * lineHeight;
                }
                while (nextLine < parameters.Count && y + lineHeight <= e.MarginBounds.Bottom)
                {
                    PconfReportAData.ParamValue p = parameters[nextLine++];
                    e.Graphics.DrawString(p.Category, font, Brushes.Black, e.MarginBounds.Left, y);
                    e.Graphics.DrawString(p.Name, font, Brushes.Black, e.MarginBounds.Left + e.MarginBounds.Width / 3, y);
                    e.Graphics.DrawString(p.Value, font, Brushes.Black, e.MarginBounds.Left + 2 * e.MarginBounds.Width / 3, y);
                    y += lineHeight;
                }
                e.HasMorePages = nextLine < parameters.Count;
            }
        }
    }
}
