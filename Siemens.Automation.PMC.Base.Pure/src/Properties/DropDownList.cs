/*
 * Drop-down list properties hold an integer key whose display text comes from a shared item list
 * in the ParameterSet, looked up by the property's Type name. A type converter and a property-grid
 * editor connect these properties to the grid. The converter shows the display text for the
 * current key and takes no text back, while the editor lets the user pick an item from a list box
 * and returns that item's key. Conversions between key and text compare keys by their string form
 * and display texts exactly, and an unknown key shows as "---". Unit1000 adds nothing to the
 * byte-sized variant it derives from.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing;
using Siemens.Automation.PMC.Base.Util;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// TypeConverter für alle Properties, die über die DropDownList des Properties-Windows
    /// verändert werden können.
    /// </summary>
    public class DropDownListTypeConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Text comes only from a DropDownList found through a ParameterPropertyDescriptor. Any
            // other context gives an empty string rather than the value's own text.
            string retval = "";
            if (context != null)
            {
                DropDownList prop = null;
                if (context.PropertyDescriptor is ParameterPropertyDescriptor)
                {
                    ParameterPropertyDescriptor paramDesc = context.PropertyDescriptor as ParameterPropertyDescriptor;
                    prop = paramDesc.Property as DropDownList;
                }
                if (prop != null)
                {
                    return prop.ConvertToString(value);
                }
            }
            return retval;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // String conversion is claimed whenever a context exists, yet ConvertTo still returns
            // an empty string if that context holds no DropDownList.
            if ((context != null) &&
                (destinationType == typeof(string)))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // No source type is accepted, so this converter never turns text back into a key.
            return false;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return base.ConvertFrom(context, culture, value);
        }
    }

    public class DropDownListByteTypeConverter : DropDownListTypeConverter
    {
    }

    public class YesNoByteTypeConverter : DropDownListByteTypeConverter
    {
    }

    public class DropDownListTypeEditor : UITypeEditor
    {
        /// <summary>
        /// The service is kept in a field so that SelectedValueChanged can close the drop-down this
        /// editor opened.
        /// </summary>
        private IWindowsFormsEditorService editorService = null;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null)
            {
                // A context is required, because EditValue reads the property from its descriptor.
                return UITypeEditorEditStyle.DropDown;
            }
            return base.GetEditStyle(context);
        }

        /// <summary>
        /// Returns the unchanged value when the descriptor holds no DropDownList or when nothing is
        /// selected.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            DropDownList prop = null;
            if (context.PropertyDescriptor is ParameterPropertyDescriptor)
            {
                ParameterPropertyDescriptor paramDesc = context.PropertyDescriptor as ParameterPropertyDescriptor;
                prop = paramDesc.Property as DropDownList;
            }

            if (prop != null)
            {
                // The item whose key equals the current value becomes the initial selection. Keys
                // are matched with Equals on the boxed value, so the key and the value must be of
                // the same type to match.
                DropDownListItem selectedItem = null;
                ListBox ctrl = new ListBox();
                List<DropDownListItem> items = prop.Items;
                for (int idx = 0; idx < items.Count; idx++)
                {
                    DropDownListItem currentItem = items[idx];
                    ctrl.Items.Add(currentItem);
                    if (currentItem.ValueMember.Equals(value))
                    {
                        selectedItem = currentItem;
                    }
                }
                ctrl.Sorted = false;
                // At most ten rows are shown. For example, 4 items give a list 4 rows high, and 25
                // items give 10 rows with scrolling; 5 pixels are added either way.
                int size = 10;
                if (size > items.Count)
                    size = items.Count;
                ctrl.Size = new Size(ctrl.Width, ctrl.GetItemHeight(0) * size + 5);
                ctrl.DisplayMember = "DisplayMember";
                ctrl.ValueMember = "ValueMember";
                ctrl.SelectedItem = selectedItem;
                // The handler is hooked after the initial selection is set, so the preselection
                // does not close the drop-down. Picking an item then closes it at once.
                ctrl.SelectedValueChanged += new EventHandler(SelectedValueChanged);
                editorService =
                    (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                // This call blocks until the drop-down closes, and the list's selection then
                // decides the result.
                editorService.DropDownControl(ctrl);
                DropDownListItem chosenItem = ctrl.SelectedItem as DropDownListItem;
                if (chosenItem != null)
                {
                    return chosenItem.ValueMember;
                }
            }
            return value;
        }

        private void SelectedValueChanged(object sender, EventArgs e)
        {
            if (editorService != null)
            {
                editorService.CloseDropDown();
            }
        }
    }
    
    [DataContract(Name = "DropDownList")]
    public class DropDownList : Property
    {
        /// <summary>
        /// Holds the shared item list, which Items loads on first read; it is null until then.
        /// </summary>
        protected List<DropDownListItem> m_Items;

        [XmlIgnore, Browsable(false)]
        public override UInt16[] TransportValue
        {
            get
            {
                // The key is sent as two words through the inherited 32-bit integer form.
                return TransportValueInt;
            }
            set
            {
                TransportValueInt = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public override Byte[] Crumbs
        {
            get
            {
                return CrumbsInt;
            }
            set
            {
                CrumbsInt = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public override int CrumbCount
        {
            get
            {
                // The key occupies four crumbs, high byte first, through CrumbsInt.
                return 4;
            }
        }

        [XmlIgnore]
        public virtual List<DropDownListItem> Items
        {
            get
            {
                if (m_Items == null)
                {
                    // Loaded on first access and cached, and not reloaded if the dictionary changes
                    // later. A property read back from a project (the 2.0 converter's) has no
                    // ParameterSet and gets the empty list.
                    Dictionary<string, DropDownCollection> dicDropDowns = ParameterSet != null ? ParameterSet.DictionaryDropDown : null;
                    if (dicDropDowns != null && dicDropDowns.ContainsKey(Type))
                    {
                        DropDownCollection collection = dicDropDowns[Type];
                        m_Items = collection.Items;
                    }
                    else
                    {
                        m_Items = new List<DropDownListItem>();
                    }
                }
                return m_Items;
            }
        }

        [XmlIgnore]
        public Dictionary<object, string> Dictionary
        {
            get
            {
                // The dictionary is built anew on each read, and two items with the same key make
                // Add throw.
                Dictionary<object, string> dict = new Dictionary<object, string>();
                foreach (DropDownListItem item in Items)
                {
                    dict.Add(item.ValueMember, item.DisplayMember);
                }
                return dict;
            }
        }

        public DropDownList()
        {
            // Keys start at 0, which shows as "---" unless an item has key 0.
            Value = 0;
        }

        protected override void Init()
        {
            PropertyType = typeof(int);
            // The grid column holds the raw key, which ConvertToColumnContent passes through
            // unchanged.
            ColumnType = typeof(int);
        }

        /// <summary>
        /// Konvertiert den Wert in einen für Spread geeigneten ColumnTyp.
        /// </summary>
        /// <returns>Spread-kompatibles Objekt</returns>
        public override object ConvertToColumnContent()
        {
            return Value;
        }

        /// <summary>
        /// Konvertiert einen Enum-Wert aus Spread in einen als Value für unsere Anwendung geeigneten Objekttyp wie zum Beispiel string, int, double
        /// </summary>
        /// <param name="value">der zu konvertierende Enum-Wert</param>
        /// <returns>Initialisierter Objekttyp</returns>
        public override object ConvertFromColumnContent(object value)
        {
            // Text from the grid is treated as a display text and mapped to its key. Any other
            // value is taken as the key itself.
            if (value is string)
            {
                return ConvertFromString(value as string);
            }
            return value;
        }

        public override string ConvertToString(object value)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                DropDownListItem current = Items[i];
                // Keys are compared by their string forms, so a byte 3 and an int 3 match. A null
                // value throws here.
                if (current.ValueMember.ToString() == value.ToString())
                {
                    return current.DisplayMember;
                }
            }
            return "---";
        }

        public override string ConvertToString()
        {
            // Value is first converted to Int32, so byte-sized subclasses are looked up the same
            // way.
            return ConvertToString(Convert.ToInt32(Value));
        }

        public override object ConvertFromString(string text)
        {
            // Display texts must match exactly and case-sensitively, and the first matching item
            // wins. No match gives null.
            foreach (DropDownListItem item in Items)
            {
                if (item.DisplayMember == text)
                {
                    return item.ValueMember;
                }
            }
            return null;
        }

        public override object ConvertFromString(string text, out string errMsg)
        {
            object result = ConvertFromString(text);
            if (result == null)
            {
                // A null result is what marks the text as refused to callers.
                errMsg = string.Format("Der Wert \"{0}\" steht nicht zur Auswahl", text);
            }
            else
            {
                errMsg = null;
            }
            return result;
        }
    }

    /// <summary>
    /// Basis-Klasse für alle TypeConverter, die EnUnit, LUnit, VUnit usw. darstellen. Das sind die, die
    /// mit 1000 multipliziert werden müssen.
    /// </summary>
    public class Unit1000TypeConverter : DropDownListByteTypeConverter
    {
    }

    /// <summary>
    /// This editor adds nothing to DropDownListByteTypeEditor.
    /// </summary>
    public class Unit1000TypeEditor : DropDownListByteTypeEditor
    {
    }

    /// <summary>
    /// This behaves exactly as DropDownListByte; only its data contract name differs.
    /// </summary>
    [DataContract(Name = "Unit1000")]
    public class Unit1000 : DropDownListByte
    {
    }
}
