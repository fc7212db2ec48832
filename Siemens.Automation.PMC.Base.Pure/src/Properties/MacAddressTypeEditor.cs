/*
 * Type editor for MAC address properties. It shows no editor UI when a descriptor context is
 * present and otherwise uses the base UITypeEditor style.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Type editor for MAC address properties.
	/// </summary>
	public class MacAddressTypeEditor : UITypeEditor
	{
		private bool escapePressed;

		public MacAddressTypeEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// UITypeEditorEditStyle.None tells the property grid to show no drop-down or dialog
			// button.
			if (context != null)
			{
				return UITypeEditorEditStyle.None;
			}
			else
				return base.GetEditStyle(context);
		}

		private void textBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				escapePressed = true;
			}
		}
	}
}
