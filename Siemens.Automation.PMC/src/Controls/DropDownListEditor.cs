/*
 * Provides a drop-down editor for the property grid that lists Item objects by name and returns
 * the chosen name. EditValue picks its item source from the edited property's display name: the
 * parameter set's drop-down collections for "DropDownListName", or the owning Property's drop-down
 * items for "Default". It fills a ListBox, preselects the entry matching the current value and
 * shows it through the editor service kept in a field, so that SelectedValueChanged can close the
 * drop-down as soon as an entry is picked. Any other property, or a Property without a collection,
 * gets its value back unchanged.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// class to display dropdownlist in the propertygrid table
    /// </summary>
    public class DropDownListEditor : UITypeEditor
    {
        /// <summary>
        /// Assigned in EditValue just before the list is shown, so the selection handler can close
        /// the drop-down it belongs to.
        /// </summary>
        private IWindowsFormsEditorService editorService;

        /// <summary>
        /// DropDown makes the property grid show an arrow button that calls EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IEnumerator itemEnumerator = null;
            var count = 0;

            if (context.PropertyDescriptor.DisplayName == "DropDownListName")
            {
                var parameterSetItem = (ParameterSetItem) context.Instance;
                // Items implementing IExternalLink supply the parameter set through that
                // interface; all others use their own ParameterSet.
                var parameterSet = parameterSetItem as IExternalLink != null
                    ? ((IExternalLink) parameterSetItem).ParameterSet
                    : parameterSetItem.ParameterSet;
                var dropDownCollections = parameterSet.GetAllDropDownCollection();
                itemEnumerator = dropDownCollections.GetEnumerator();
                count = dropDownCollections.Count;
            }
            else if (context.PropertyDescriptor.DisplayName == "Default")
            {
                var dropDownCollection = ((Property) context.Instance).DropDownCollection;
                if (dropDownCollection != null)
                {
                    itemEnumerator = dropDownCollection.Items.GetEnumerator();
                    count = dropDownCollection.Items.Count;
                }
            }

            if (itemEnumerator != null)
            {
                Item selectedItem = null;
                var dropDownListBox = new ListBox();
                while (itemEnumerator.MoveNext())
                {
                    Item item = (Item) itemEnumerator.Current;
                    dropDownListBox.Items.Add(item);
                    // The current value is compared by Equals, so a value that is not the same
                    // name preselects nothing; if several items share the name, the last one wins.
                    if (item.Name.Equals(value))
                    {
                        selectedItem = item;
                    }
                }

                int numToShow = 10; // always display maximum 10 items
                // Caps the list height at ten rows, e.g. 25 items show 10 rows and 3 items show 3;
                // with an item height of 13 and ten rows the list is 135 pixels high.
                if (numToShow > count)
                {
                    numToShow = count;
                }

                dropDownListBox.Size = new Size(dropDownListBox.Width,
                    (dropDownListBox.GetItemHeight(0) * numToShow) + 5);
                dropDownListBox.Sorted = false;
                dropDownListBox.DisplayMember = "Name";
                dropDownListBox.ValueMember = "Name";
                // The preselection is made before the handler is attached, so it does not close
                // the drop-down at once.
                dropDownListBox.SelectedItem = selectedItem;

                dropDownListBox.SelectedValueChanged += SelectedValueChanged;

                editorService =
                    (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));
                // DropDownControl returns only after the drop-down closes, either from a selection
                // or from the user clicking elsewhere.
                editorService.DropDownControl(dropDownListBox);

                // The selection is read before the list box is disposed.
                var theItem = dropDownListBox.SelectedItem as Item;
                dropDownListBox.Dispose();
                if (theItem != null)
                {
                    // Returns the chosen name; closing the drop-down without a selection returns
                    // the original value.
                    return theItem.Name;
                }
            }

            return value;
        }

        /// <summary>
        /// Closing on a selection change makes a single click commit the choice.
        /// </summary>
        private void SelectedValueChanged(object sender, EventArgs e)
        {
            if (editorService != null)
            {
                editorService.CloseDropDown();
            }
        }
    }
}
