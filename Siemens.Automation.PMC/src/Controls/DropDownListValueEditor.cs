/*
 * A property-grid editor that shows a ParameterSetItem's named drop-down collection as a list box
 * and returns the chosen entry's Name. EditValue fills and sizes the list, then opens it through
 * the editor service. The SelectedValueChanged handler closes the drop-down as soon as the
 * selection changes, and that ends the blocking DropDownControl call.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls
{
    public class DropDownListValueEditor : UITypeEditor
    {
        IWindowsFormsEditorService editorService;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {                     
            return UITypeEditorEditStyle.DropDown;
        }


        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A null value becomes an empty string, which is also what comes back when the
            // instance is not a ParameterSetItem.
            string strValue = (string) value ?? "";
            ParameterSetItem pItem = context.Instance as ParameterSetItem;
            if (pItem == null)
                return strValue;

            DropDownCollection dropDownCollection = pItem.ParameterSet.GetDropDownCollection( ((TableCell)context.Instance).DropDownListName );
            Item selected = null;

            var editorControl = new ListBox();

            foreach (DropDownListItem item in dropDownCollection.Items)
            {
                editorControl.Items.Add(item);
                // Matching compares against the original value, so a null value selects nothing.
                if (item.Name != null && item.Name.Equals(value))
                {
                    selected = item;
                }
            }

            // dynamic size of dropdownlist based on count entries
            const int maxVisibleEntries = 10;
            int visibleEntries = maxVisibleEntries;
            // The height covers at most ten rows: with 3 items it is three row heights plus 5
            // pixels, and with 25 items it stays at ten rows.
            if (visibleEntries > editorControl.Items.Count)
                visibleEntries = editorControl.Items.Count;

            editorControl.Size = new System.Drawing.Size(editorControl.Width, editorControl.GetItemHeight(0) * visibleEntries + 5);
            editorControl.Sorted = false;
            editorControl.DisplayMember = "Name";
            editorControl.ValueMember = "Name";

            // The preset selection is made before the handler is attached, so setting it does not
            // close the drop-down at once.
            editorControl.SelectedItem = selected;
            editorControl.SelectedValueChanged += new System.EventHandler(SelectedValueChanged);

            editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));          
            editorService.DropDownControl(editorControl);

            Item selectedItem = editorControl.SelectedItem as Item;
            editorControl.Dispose();
            if (selectedItem != null)
            {
                return selectedItem.Name;
            }

            // The original value comes back when no selected entry is an Item.
            return value;           
        }

        /// <summary>
        /// Uses the service stored by the most recent EditValue call.
        /// </summary>
        void SelectedValueChanged(object sender, EventArgs e)
        {
            if (editorService != null)
            {
                editorService.CloseDropDown();
             }            
        }
    }
}
