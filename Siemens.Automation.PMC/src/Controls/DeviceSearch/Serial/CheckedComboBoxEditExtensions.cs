using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    /// <summary>
    /// A class that contains help functions for the Devexpres 'CheckedComboBox' control
    /// </summary>
    static class CheckedComboBoxEditExtensions
    {
        /// <summary>
        /// Checks if a item with the given value exists in the combobox 
        /// </summary>
        /// <typeparam name="T">the type of the given value</typeparam>
        /// <param name="checkedComboBoxEdit">The combobox (a.k.a. 'CheckedComboBox')</param>
        /// <param name="itemValue">a value of an element you want to check if exist</param>
        /// <returns>true if the value is found in the combobox, and false otherwise</returns>
        public static bool Contains<T>(this CheckedComboBoxEdit checkedComboBoxEdit, T itemValue)
        {
            // The cast throws if any item's value is not of type T, and a null value throws on
            // Equals.
            return checkedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Any(item => ((T)item.Value).Equals(itemValue));
        }

        /// <summary>
        /// Checks if a item with the given value exists in the combobox, and if it is in 'checked' state
        /// </summary>
        /// <typeparam name="T">the type of the given value</typeparam>
        /// <param name="checkedComboBoxEdit">The combobox (a.k.a. 'CheckedComboBox')</param>
        /// <param name="itemValue">a value of an element you want to check if 'selected'</param>
        /// <returns>true if the value is found in the combobox and it is 'checked', and false otherwise</returns>
        public static bool IsSelected<T>(this CheckedComboBoxEdit checkedComboBoxEdit, T itemValue)
        {
            // Same casting rule as Contains; a match must also be fully Checked, Indeterminate
            // does not count.
            return checkedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Any(item => ((T)item.Value).Equals(itemValue) && item.CheckState == System.Windows.Forms.CheckState.Checked);
        }

        /// <summary>
        /// Gets the value of an element in a given index from WITHIN a combobox list
        /// </summary>
        /// <typeparam name="T">the type of the value to get (what type was originally placed in the combobox)</typeparam>
        /// <param name="checkedComboBoxEdit">The combobox (a.k.a. 'CheckedComboBox')</param>
        /// <param name="index">the index of the element to get his value</param>
        /// <returns>the element's value in the given index, or 'default'(NULL) of the combobox's current list size is smaller than the given index</returns>
        public static T GetValue<T>(this CheckedComboBoxEdit checkedComboBoxEdit, int index)
        {
            // Out of range in either direction returns default(T) instead of throwing.
            if (index > checkedComboBoxEdit.Properties.Items.Count - 1 || index < 0)
            {
                return default(T);
            }
            // Throws InvalidCastException if the stored value is not a T.
            return (T)checkedComboBoxEdit.Properties.Items[index].Value;
        }

        /// <summary>
        /// Gets the values of all elements in the combobox (checked or uncheck, it is your choice). 
        /// The returned value is a dictionary of 'Description' -> 'Value'
        /// </summary>
        /// <typeparam name="T">the type of the value you want to get from the elements (what type was originally placed in the combobox)</typeparam>
        /// <param name="checkedComboBoxEdit">The combobox (a.k.a. 'CheckedComboBox')</param>
        /// <param name="selectedValuesOnly">a boolean determining if you want to get only 'checked' items, or all items in the combobox (default is 'true' to get only checked items)</param>
        /// <returns>a dictionary containing all values of the elements in the form of 'Description' -> 'Value'</returns>
        public static Dictionary<string, T> GetAllValues<T>(this CheckedComboBoxEdit checkedComboBoxEdit, bool selectedValuesOnly = true)
        {
            var res = new Dictionary<string, T>();
            foreach (CheckedListBoxItem cbi in checkedComboBoxEdit.Properties.Items)
            {
                if (!selectedValuesOnly || cbi.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    // Keyed by Description, so two items with the same description make Add throw
                    // ArgumentException.
                    res.Add(cbi.Description, (T)cbi.Value);
                }
            }
            return res;
        }

        /// <summary>
        /// Gets an element in the combobox according to it's value (exact match).
        /// The returned value is of type 'CheckedListBoxItem'
        /// </summary>
        /// <typeparam name="T">the type of the value to find (according to the type originally used when placing element to the combobox), and to return as well.</typeparam>
        /// <param name="checkedComboBoxEdit">The combobox (a.k.a. 'CheckedComboBox')</param>
        /// <param name="elementValue">the value of the element to get when performing the 'search' inside the combobox elements</param>
        /// <returns>the 'CheckedListBoxItem' element from the combobox, or NULL if not found</returns>
        public static CheckedListBoxItem GetElement<T>(this CheckedComboBoxEdit checkedComboBoxEdit, T elementValue)
        {
            foreach (CheckedListBoxItem cbi in checkedComboBoxEdit.Properties.Items)
            {
                // Compares with the stored value's Equals, so a null item value throws
                // NullReferenceException; the first match wins.
                if (cbi.Value.Equals(elementValue))
                {
                    return cbi;
                }
            }
            return null;
        }

        /// <summary>
        /// Refreshes the values in the given comboBox with a list of new values to place in. one can choose to leave the currently selected items selected, or all items are selected afterwards.
        /// There are 2 'mode' to function, either 'keep' previously selected items (based on Description), or 'all' items selected in the end.
        /// </summary>
        /// <typeparam name="T">The type of the custom value for the comboBox elements.</typeparam>
        /// <param name="comboBox">the comboBox to refresh the values of-</param>
        /// <param name="newValues">a list of value/description pairs to refresh the combobox with.</param>
        /// <param name="mode">the 'functionality' of the comboBox refresh: either 'keep' the previously selected items, or select 'all' of them afterwards.</param>
        public static void ComboBoxRefreshValues<T>(this CheckedComboBoxEdit comboBox,
            List<ValueDescriptionPair<T>> newValues, SelectionMode mode = SelectionMode.Keep)
        {
            //get current checked values
            var checkedValues = comboBox.GetCheckedValues<T>();

            //clear checkedComboBox
            comboBox.Clear();

            //add new values
            comboBox.AddRange<T>(newValues);
            //dispose
            comboBox.Properties.PopupControl = null;

            //save selection or not?
            switch (mode)
            {
                //keep
                case SelectionMode.Keep:
                    //mark prior checked (if still existing)
                    foreach (var checkedValue in checkedValues)
                    {
                        // Looked up by value, not by description, so a kept check follows the
                        // value even if its text changed.
                        var item = comboBox.GetElement(checkedValue.Value);
                        // Values no longer in the new list are silently dropped from the
                        // selection.
                        if (item != null)
                        {
                            item.CheckState = System.Windows.Forms.CheckState.Checked;
                        }
                    }
                    break;

                //all
                case SelectionMode.All:
                    // Marks every new item checked, discarding the previous selection.
                    foreach (CheckedListBoxItem item in comboBox.Properties.Items)
                    {
                        item.CheckState = System.Windows.Forms.CheckState.Checked;
                    }
                    break;

                //oops
                default:
                    // Only Keep and All are handled; any other cast enum value throws.
                    throw new System.ArgumentOutOfRangeException("mode");
            }

            //update valuelabel und redraw
            comboBox.RefreshEditValue();
            // RefreshEditValue comes first so the shown text reflects the new check states before
            // redraw.
            comboBox.Refresh();
        }

        /// <summary>
        /// Refresh the selecte items in the Combobox according to a selection made in another comboBox.
        /// </summary>
        /// <typeparam name="T">The type of the custom value for the comboBox elements.</typeparam>
        /// <param name="comboBox">the comboBox to refresh the values of</param>
        /// <param name="selectedElements">a list of selected value/description pairs</param>
        public static void ChangeSelection<T>(this CheckedComboBoxEdit comboBox,
            HashSet<T> selectedElements)
        {
            //get current checked values
            var checkedValues = comboBox.GetCheckedValues<T>();

            //dispose
            comboBox.Properties.PopupControl = null;

            //mark prior checked (if still existing)
            foreach (CheckedListBoxItem element in comboBox.Properties.Items)
            {
                // Every item is visited, so this can both check and uncheck items.
                var item = element;
                // A null value is skipped, because the cast to T and the Contains lookup would
                // fail on it.
                if (item != null && item.Value != null)
                {
                    // Items not in selectedElements become unchecked.
                    item.CheckState = selectedElements.Contains((T) item.Value)
                        ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
                }
            }

            //update valuelabel und redraw
            comboBox.RefreshEditValue();
            // Same order as in ComboBoxRefreshValues: update the value label, then redraw.
            comboBox.Refresh();
        }

        /// <summary>
        /// Add a value/description pair (or a list contain those) to a specific combobox.
        /// </summary>
        /// <typeparam name="T">The type of the custom value for the comboBox elements.</typeparam>
        /// <param name="checkedComboBoxEdit">the combobox to add the new values to.</param>
        /// <param name="elementValues">A list of the values and Desriptions to add to the combobox.</param>
        public static void AddRange<T>(this CheckedComboBoxEdit checkedComboBoxEdit, List<ValueDescriptionPair<T>> elementValues)
        {
            // Builds all items first and adds them in one call; the list must not be null.
            checkedComboBoxEdit.Properties.Items.AddRange(elementValues.Select(x => new CheckedListBoxItem(x.Value, x.Description)).ToArray());
        }

        /// <summary>
        /// Add a single value to a specific combobox, using 'default' description
        /// </summary>
        /// <typeparam name="T">The type of the custom value for the comboBox elements.</typeparam>
        /// <param name="checkedComboBoxEdit">the combobox to add the new value to.</param>
        /// <param name="elementValue">the value</param>
        public static void Add<T>(this CheckedComboBoxEdit checkedComboBoxEdit, T elementValue)
        {
            // No description is given, so the control shows its own default text for the value.
            checkedComboBoxEdit.Properties.Items.Add(new CheckedListBoxItem(elementValue));
        }

        /// <summary>
        /// Gets the number of elements in the combo box
        /// </summary>
        /// <param name="checkedComboBoxEdit">the combobox to count it's elements</param>
        /// <returns>the number of elements in the given combobox</returns>
        public static int Count(this CheckedComboBoxEdit checkedComboBoxEdit)
        {
            // Counts all items, checked or not.
            return checkedComboBoxEdit.Properties.Items.Count;
        }

        /// <summary>
        /// Gets a list of values and descriptions of all currently checked items in a specific combobox
        /// </summary>
        /// <typeparam name="T">The type of the custom value for the comboBox elements.</typeparam>
        /// <param name="checkedComboBoxEdit">a combobox to ge the checked values from.</param>
        /// <returns>A list of value+description of currently checked elements in the combobox</returns>
        public static List<ValueDescriptionPair<T>> GetCheckedValues<T>(this CheckedComboBoxEdit checkedComboBoxEdit)
        {
            // Order follows the item order in the combo box; Indeterminate items are left out.
            return checkedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Where(checkedListBoxItem => checkedListBoxItem.CheckState == System.Windows.Forms.CheckState.Checked).Select(checkedListBoxItem => new ValueDescriptionPair<T>(checkedListBoxItem.Description, (T)checkedListBoxItem.Value)).ToList();
        }

        /// <summary>
        /// Clear the given combobox from it's data
        /// </summary>
        /// <param name="checkedComboBoxEdit">the combobox to clear it's data from</param>
        public static void Clear(this CheckedComboBoxEdit checkedComboBoxEdit)
        {
            // Removes the items only; the cached popup control is reset separately by callers.
            checkedComboBoxEdit.Properties.Items.Clear();
        }

        /// <summary>
        /// used by 'ComboBoxRefreshValues' method to determine if to keep selection of all of only previously selected items
        /// </summary>
        public enum SelectionMode
        {
            /// <summary>
            /// keep selection of previous items selected (if still exist)
            /// </summary>
            Keep,
            /// <summary>
            /// send all to selected
            /// </summary>
            All
        };

    }
}
