/*
 * Shows a drop-down list of proposed values for a property-grid row and returns the picked item,
 * or the incoming value when nothing is picked. EditValue looks up the row's key in
 * ValuesContainer.ProposedValuesDictionary, fills a ListBox and hands it to the editor service.
 * Picking an item fires the handler, which closes the drop-down so that EditValue can resume. The
 * service is kept in a field so that the handler can reach it.
 */
using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
	///<summary>
	/// This UITypeEditor provides a dropdown list with the proposed Values for selection.
	///</summary> 
    internal class ProposedValuesEditor : UITypeEditor {
		private IWindowsFormsEditorService editorService;
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
        {
			if(context != null) 
            {
				return UITypeEditorEditStyle.DropDown;
			}
			return base.GetEditStyle(context);
		}
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			object[] choices = new object[0];
			
			// If the descriptor is not a Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyCollection.PropertySpecDescriptor or its key has no proposed values,
			// the list opens empty.
			try {
				var property = context.PropertyDescriptor as Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyCollection.PropertySpecDescriptor;
			    choices =new object[ValuesContainer.ProposedValuesDictionary[property.Key].Count];
                ValuesContainer.ProposedValuesDictionary[property.Key].CopyTo(choices,0);
			}
			catch {
			}
			ListBox listBox = new ListBox();
			listBox.Items.AddRange(choices);
			listBox.SelectedValueChanged += new EventHandler(listBox_SelectedValueChanged);
			editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			// DropDownControl blocks until the drop-down closes, so the selection is read
			// afterwards.
			editorService.DropDownControl(listBox);
			if(listBox.SelectedItem != null) {
				value = listBox.SelectedItem;
			}
			listBox.Dispose();
			return value;
		}

		private void listBox_SelectedValueChanged(object sender, EventArgs e) {
			if(editorService != null) {
				editorService.CloseDropDown();
			}
		}
	}

}
