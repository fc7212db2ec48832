// Written from its caller (GridEXView's colour cells): a borderless colour picker placed under the cell, like
// SpecialDateTimeDialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
	/// <summary>
	/// Shows a palette; a click on a colour closes with OK, Escape cancels.
	/// </summary>
	public class SpecialColorDialog : System.Windows.Forms.Form
	{
		private static readonly Color[] palette = new Color[] {
			Color.White, Color.Silver, Color.Gray, Color.Black, Color.Red, Color.Maroon, Color.Yellow, Color.Olive,
			Color.Lime, Color.Green, Color.Aqua, Color.Teal, Color.Blue, Color.Navy, Color.Fuchsia, Color.Purple };
		private Color color;

		public SpecialColorDialog()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.Manual;
			this.ShowInTaskbar = false;
			this.KeyPreview = true;
			this.ClientSize = new Size(8 * 20, 2 * 20);
			for (int i = 0; i < palette.Length; i++)
			{
				Button b = new Button();
				b.FlatStyle = FlatStyle.Flat;
				b.BackColor = palette[i];
				b.SetBounds((i % 8) * 20, (i / 8) * 20, 20, 20);
				b.Click += new EventHandler(color_Click);
				this.Controls.Add(b);
			}
		}

		public Color Color
		{
			get { return color; }
			set { color = value; }
		}

		private void color_Click(object sender, EventArgs e)
		{
			color = ((Button)sender).BackColor;
			this.DialogResult = DialogResult.OK;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.KeyChar == 27)
				DialogResult = DialogResult.Cancel;
		}
	}
}
