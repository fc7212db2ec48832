// Written from its caller (GridEXView.PrintPreview): shows a print document in a preview window.
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
	/// <summary>
	/// Print preview window owned by the calling form.
	/// </summary>
	public class frmPrintPreview : System.Windows.Forms.Form
	{
		private PrintPreviewControl preview = new PrintPreviewControl();

		public frmPrintPreview()
		{
			this.Text = "Print preview";
			this.ClientSize = new System.Drawing.Size(800, 600);
			preview.Dock = DockStyle.Fill;
			this.Controls.Add(preview);
		}

		public void Show(PrintDocument document, Form owner)
		{
			preview.Document = document;
			this.Show(owner);
		}
	}
}
