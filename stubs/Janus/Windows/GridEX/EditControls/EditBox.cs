// Stands in for the Janus WinForms controls: Janus.Windows.GridEX.EditControls, text boxes.
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX.EditControls
{
	public class ControlStyle
	{
		public ButtonAppearance ButtonAppearance { get; set; }
	}

	public class EditBox : TextBox
	{
		public new BorderStyle BorderStyle { get; set; }

		public ControlStyle ControlStyle { get; } = new ControlStyle();

		public Image Image { get; set; }

		public TextAlignment TextAlignment
		{
			get { return TextAlign == HorizontalAlignment.Right ? TextAlignment.Far : TextAlign == HorizontalAlignment.Center ? TextAlignment.Center : TextAlignment.Near; }
			set { TextAlign = value == TextAlignment.Far ? HorizontalAlignment.Right : value == TextAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left; }
		}

		public VisualStyle VisualStyle { get; set; }
	}

	public class NumericEditBox : TextBox
	{
		public new BorderStyle BorderStyle { get; set; }

		public object Value
		{
			get { return decimal.TryParse(Text, out decimal result) ? result : 0m; }
			set { Text = value?.ToString(); }
		}
	}
}
