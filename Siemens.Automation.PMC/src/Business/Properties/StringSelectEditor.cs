/*
 * Provides a property-grid drop-down editor that lets the user tick several strings from lists
 * held by the edited item's ParameterSet and stores the choice as one semicolon-separated string.
 * The lists offered come from the names in a StringArrayAttribute on the edited property, out of
 * SupportedTags, SupportedReadOnlyTags and SupportedFirmwareRevisions. EditValue pre-checks
 * entries that match a trimmed part of the current value, shows a CheckedListBox through the
 * IWindowsFormsEditorService, and after the drop-down closes joins the checked entries with a
 * semicolon and a space.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Siemens.Automation.PMC.Business.Properties
{
    public class StringSelectEditor : UITypeEditor
    {       
        private Dictionary<string, string> m_KnownNetworkTypes = new Dictionary<string,string>();



        public StringSelectEditor() 
		{
		}

        
        private IWindowsFormsEditorService editorService;

        /// <summary>
        /// Shows as a drop-down whenever a descriptor context exists; without one the base edit
        /// style applies.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null)
                return UITypeEditorEditStyle.DropDown;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            ParameterSet parameterSet = null;
            // The edited property must hold a string; a null value is treated as an empty
            // selection.
            string selectedItems = (string)value;
            if (selectedItems == null)
            {
                selectedItems = "";
            }
            // If the edited object is not a ParameterSetItem, no lists are available and the value
            // comes back unchanged, with null turned into an empty string.
            if (context.Instance is ParameterSetItem)
            {
                ParameterSetItem item = (ParameterSetItem)context.Instance;
                parameterSet = item.ParameterSet;
            }

            if(parameterSet != null)
            {             
                List<Entry> entries = new List<Entry>();

                // Parts are trimmed before matching below, so both A;B and A; B pre-check A and B.
                String[] arrSplit = selectedItems.Split(';');                

                foreach (object attribute in context.PropertyDescriptor.Attributes)
                {
                    if (attribute is StringArrayAttribute)
                    {
                        StringArrayAttribute attr = attribute as StringArrayAttribute;
                        // Names other than the three below add nothing, and a name given twice
                        // adds its entries twice.
                        foreach (String listname in attr.ItemStringArray)
                        {


                            if (listname == "SupportedTags")
                            {
                                foreach (var content in parameterSet.SupportedTags)
                                {
                                    entries.Add(new Entry(content, content));
                                }
                            }
                            else if (listname == "SupportedReadOnlyTags")
                            {
                                foreach (var content in parameterSet.SupportedReadOnlyTags)
                                {
                                    entries.Add(new Entry(content, content));
                                }

                            }
                            else if (listname == "SupportedFirmwareRevisions")
                            {
                                foreach (var content in parameterSet.SupportedFirmwareRevisions)
                                {
                                    entries.Add(new Entry(content, content));
                                }

                            }

                        }
                    }
                }

                CheckedListBox checkListBox = new CheckedListBox();                   

                foreach (Entry o in entries)
                {
                    bool checkboxState = false;

                    foreach (String s in arrSplit)
                    {
                        // Exact, case-sensitive match after trimming.
                        if (s.Trim() == o.K)
                        {
                            checkboxState = true;
                        }
                    }                   

                    checkListBox.Items.Add(o.K, checkboxState);                            
                }
                    
                

                // Leaving the list unsorted keeps each box index equal to the index in entries,
                // which the result loop below relies on.
                checkListBox.Sorted = false;

                // Height fits one row per entry plus one spare row: with 3 entries and an item
                // height of 13, (13 + 1) * 4 = 56 pixels.
                int iItemCount = entries.Count + 1;
                checkListBox.Size = new System.Drawing.Size(checkListBox.Width, (checkListBox.GetItemHeight(0) + 1) * iItemCount);

                checkListBox.SelectedValueChanged += new EventHandler(this.SelectedValueChanged);

                editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                // Blocks until the drop-down closes; the checked state is read only afterwards.
                editorService.DropDownControl(checkListBox);              


                selectedItems = "";

                if (checkListBox.CheckedIndices.Count > 0)
                {                    
                    // CheckedIndices come in ascending order, so checking rows 0 and 2 of A, B, C
                    // yields A; C whatever the click order.
                    selectedItems = entries[checkListBox.CheckedIndices[0]].K;

                    for (int i = 1; i < checkListBox.CheckedIndices.Count; i++)
                    {
                        selectedItems = selectedItems + "; " + entries[checkListBox.CheckedIndices[i]].K;
                    }
                }

                
            }

            return selectedItems;
        }


        private void SelectedValueChanged(object sender, EventArgs e)
        {
        }
    } 

	/// <summary>
	/// Marks a property with the names of the ParameterSet lists StringSelectEditor offers, e.g.
	/// [StringArray("SupportedTags", "SupportedFirmwareRevisions")].
	/// </summary>
	public class StringArrayAttribute : Attribute
	{
        public string[] ItemStringArray { get; set; }

		public StringArrayAttribute(params string[] itemStringArray)
		{
            this.ItemStringArray = itemStringArray;
		}
	}
}
