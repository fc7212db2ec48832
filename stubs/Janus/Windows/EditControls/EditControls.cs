// Stands in for the Janus WinForms controls: Janus.Windows.EditControls, plain Windows Forms buttons, boxes and bars.
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.Common;

namespace Janus.Windows.EditControls
{
	public enum ImageHorizontalAlignment { Center = 1 }

	public enum FrameStyle { None = 1, NoFrame }

	public enum BackgroundStyle { ControlGroupPanel = 1, ControlLight, Panel, PanelInformation }

	public enum ComboStyle { Combo, DropDownList }

	public class UIButton : Button
	{
		public bool ShowFocusRectangle { get; set; }

		public Janus.Windows.UI.VisualStyle VisualStyle { get; set; }
	}

	public class UIGroupBox : GroupBox, System.ComponentModel.ISupportInitialize
	{
		// the designer code brackets its setup with BeginInit/EndInit
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public BackgroundStyle BackgroundStyle { get; set; }

		public FrameStyle FrameStyle { get; set; }

		public Icon Icon { get; set; }

		public Image Image { get; set; }

		public Janus.Windows.UI.Dock.PanelVisualStyle VisualStyle { get; set; }
	}

	public class UICheckBox : CheckBox
	{
		public Icon Icon { get; set; }
	}

	public class UIRadioButton : RadioButton
	{
		public bool ShowFocusRectangle { get; set; }

		public ImageList ImageList { get; set; }

		public ImageHorizontalAlignment ImageAlignment { get; set; }

		public VisualStyleManager VisualStyleManager { get; set; }
	}

	public class UIComboBoxItem
	{
		public UIComboBoxItem(string text)
		{
			Text = text;
			Value = text;
		}

		public string Text { get; set; }

		public object Value { get; set; }

		public override string ToString()
		{
			return Text;
		}
	}

	public class UIComboBox : ComboBox
	{
		public ComboStyle ComboStyle
		{
			get { return DropDownStyle == ComboBoxStyle.DropDownList ? ComboStyle.DropDownList : ComboStyle.Combo; }
			set { DropDownStyle = value == ComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}

		public new UIComboBoxItem SelectedItem
		{
			get { return base.SelectedItem as UIComboBoxItem; }
			set { base.SelectedItem = value; }
		}

		public bool ReadOnly
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}
	}

	public class UIProgressBar : ProgressBar
	{
		public event System.EventHandler ValueChanged;

		public new int Value
		{
			get { return base.Value; }
			set
			{
				base.Value = value;
				ValueChanged?.Invoke(this, System.EventArgs.Empty);
			}
		}
	}
}
