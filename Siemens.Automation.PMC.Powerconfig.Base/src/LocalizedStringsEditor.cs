using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
	/// <summary>
	/// Editor for localizedStrings property.
	/// </summary>
	internal class LocalizedStringsEditor : UITypeEditor
	{
		private IWindowsFormsEditorService editorService;

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// With a null context there is no property descriptor to key the value list, so the
			// base edit style is kept.
			if (context != null)
				return UITypeEditorEditStyle.DropDown;

			return base.GetEditStyle(context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			string[] valuesArray = new string[0];
			PropertyCollection.PropertySpecDescriptor propSpec;
			
            ListBox listBox = new ListBox();
            try
            {
			    propSpec = context.PropertyDescriptor as PropertyCollection.PropertySpecDescriptor;
				// Any failure here (null context, a descriptor of another type, or a key missing
				// from the dictionary) is swallowed and leaves the array empty.
				valuesArray = new string[ValuesContainer.LocalizedStringsValuesDictionary[propSpec.Key].Count];
				ValuesContainer.LocalizedStringsValuesDictionary[propSpec.Key].Values.CopyTo(valuesArray, 0);
			} catch {} // if context provides incorrect value, the list stays empty

			listBox.Items.AddRange(valuesArray);
			// Any selection closes the drop-down at once, so one click picks the value.
			listBox.SelectedValueChanged += new EventHandler(listBox_SelectedValueChanged); // Wire up the editor

			// DropDownControl blocks until the drop-down closes, so SelectedItem is read only
			// after the user has chosen or dismissed the list.
			editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			editorService.DropDownControl(listBox);			// Display the DropDown list
			// If nothing was selected, the old value is kept.
			if (listBox.SelectedItem != null)
				value = listBox.SelectedItem;           // get the selected value
			listBox.Dispose();

			return value;
		}

		private void listBox_SelectedValueChanged(object sender, EventArgs e)
		{
			if (editorService != null)
				editorService.CloseDropDown();
		}
	}
}
