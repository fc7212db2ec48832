// Stands in for the Janus WinForms controls: Janus.Windows.Common colour schemes and their manager.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.Common
{
	public enum VisualStyle { Standard, Office2003, Office2007 }

	public delegate void ColorSchemeChangedEventHandler(object sender, ColorSchemeChangedEventArgs e);

	public class ColorSchemeChangedEventArgs : EventArgs
	{
	}

	public class JanusColorScheme
	{
		public string Name { get; set; }

		public bool UseThemes { get; set; }

		public VisualStyle VisualStyle { get; set; }

		public Color ActiveCaptionColor { get; set; }

		public Color ActiveCaptionTextColor { get; set; }

		public Color ControlColor { get; set; }

		public Color ControlDarkColor { get; set; }

		public Color ControlTextColor { get; set; }

		public Color DisabledColor { get; set; }

		public Color GrayTextColor { get; set; }

		public Color HighlightColor { get; set; }

		public Color HighlightTextColor { get; set; }

		public Color MenuTextColor { get; set; }

		public Color WindowColor { get; set; }

		public Color WindowTextColor { get; set; }
	}

	public class VisualStyleManager : Component
	{
		public VisualStyleManager()
		{
		}

		public VisualStyleManager(IContainer container)
		{
			container?.Add(this);
		}

		public event ColorSchemeChangedEventHandler ColorSchemeChanged;

		public List<JanusColorScheme> ColorSchemes { get; } = new List<JanusColorScheme>();

		public string DefaultColorScheme { get; set; }

		public void AddControl(Control control, bool value)
		{
		}
	}
}
