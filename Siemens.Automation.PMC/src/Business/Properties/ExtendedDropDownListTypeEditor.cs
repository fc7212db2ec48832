/*
 * Property grid editor that lets a string property hold several choices from a named drop-down
 * list of the item's parameter set. GetEditStyle reads the DropDownListAttribute on the edited
 * property and keeps it in Settings. EditValue then uses that list name to fill a CheckedListBox
 * and ticks the entries already named in the current value. It shows the box as a drop-down and
 * returns the ticked entries joined by "; ".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Siemens.Automation.PMC.Business.Properties
{
    public class ExtendedDropDownListTypeEditor : UITypeEditor
    {
        /// <summary>
        /// Holds an empty list name until GetEditStyle finds a DropDownListAttribute on the edited
        /// property.
        /// </summary>
        private DropDownListAttribute _settings = new DropDownListAttribute("");
        private IWindowsFormsEditorService editorService;

        public DropDownListAttribute Settings
        {
            get
            {
                return _settings;
            }
            set
            {
                _settings = value;
            }
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null)
            {
                DropDownListAttribute ddatt = (DropDownListAttribute)context.PropertyDescriptor.Attributes[typeof(DropDownListAttribute)];

                // The found attribute replaces the stored settings, and EditValue reads the list
                // name only from them, so the list shown depends on the most recent GetEditStyle
                // call.
                if (ddatt != null)
                    _settings = ddatt;

                return UITypeEditorEditStyle.DropDown;
            }

            return base.GetEditStyle(context);
        }


        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context there is no instance to read the list from, so null is returned
            // instead of the incoming value.
            if (context == null)
                return null;

            List<Entry> dataCollection = new List<Entry>();

            String val;
            if (value == null)
                val = "";
            else
                val = (string)value;

            // The value is split on ';' and each part is trimmed before comparing, so "A; B" as
            // written by this editor matches entries A and B again.
            string[] SelectedValues = val.Split(';');

            // The context instance must be a ParameterSetItem whose parameter set has a drop-down
            // under Settings.ListName.
            foreach (DropDownListItem item in (((ParameterSetItem)context.Instance).ParameterSet.DictionaryDropDown[this._settings.ListName] as DropDownCollection).Items)
            {
                dataCollection.Add(new Entry(item.ValueMember, item.Name));
            }

            CheckedListBox checkedListBox = new CheckedListBox();
            // Add data to the CheckedListBox
            foreach (Entry entry in dataCollection)
            {
                bool isSelected = false;
                foreach (string s in SelectedValues)
                {
                    if (s.Trim() == entry.C)
                        isSelected = true;
                }

                checkedListBox.Items.Add(entry.C, isSelected);
            }


            checkedListBox.Sorted = false;
            // Size of the Control
            int iCount = dataCollection.Count + 1;
            // The height leaves one spare row: with an item height of 15 and three entries it is
            // (15 + 1) * 4 = 64.
            checkedListBox.Size = new System.Drawing.Size(checkedListBox.Width, (checkedListBox.GetItemHeight(0) + 1) * iCount);

            checkedListBox.SelectedValueChanged += new EventHandler(SelectedValueChanged);

            editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // DropDownControl returns only when the drop-down closes, so the ticked state read
            // below is the final choice.
            editorService.DropDownControl(checkedListBox);

            val = "";

            // Ticked entries are taken in list order: with entries A, B and C, and A and C ticked,
            // the result is "A; C"; with none ticked it is empty.
            if (checkedListBox.CheckedIndices.Count > 0)
            {
                val = dataCollection[checkedListBox.CheckedIndices[0]].C;
                for (int i = 1; i < checkedListBox.CheckedIndices.Count; i++)
                {
                    val = val + "; " + dataCollection[checkedListBox.CheckedIndices[i]].C;
                }
            }
            checkedListBox.Dispose();
            return val;
        }

        void SelectedValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Placed on a property to name the parameter set drop-down list that this editor offers.
        /// </summary>
        public class DropDownListAttribute : Attribute
        {
            private string _listName;

            public DropDownListAttribute(string listName)
            {
                _listName = listName;
            }

            public string ListName
            {
                get
                {
                    return _listName;
                }
                set
                {
                    _listName = value;
                }
            }
        }

    }
}
