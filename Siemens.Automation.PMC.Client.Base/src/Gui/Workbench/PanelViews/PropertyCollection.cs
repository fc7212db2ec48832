// Written from its callers (PropertyTable, PropView, 031 PconfPropertyTable/Entity and the 031 editors): a set of PropertySpecs
// that a PropertyGrid shows as the properties of one object; values are read and written through GetValue/SetValue.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Design;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// Property bag shown by a PropertyGrid.
    /// </summary>
    public class PropertyCollection : ICustomTypeDescriptor
    {
        /// <summary>The specs of a PropertyCollection, in display order.</summary>
        public class PropertySpecCollection : Collection<PropertySpec>
        {
            /// <summary>The callers insert at the spec's Index, which counts from 1 and has gaps: a spec goes
            /// before the first one with a higher Index, so the grid shows them in that order.</summary>
            public new void Insert(int index, PropertySpec item)
            {
                int i = 0;
                while (i < Count && this[i].Index <= item.Index)
                    i++;
                base.Insert(i, item);
            }

            /// <summary>Position of the spec with the given key, -1 when there is none.</summary>
            public int IndexOf(string key)
            {
                for (int i = 0; i < Count; i++)
                {
                    if (this[i].Key == key)
                        return i;
                }
                return -1;
            }
        }

        /// <summary>Presents one PropertySpec to the grid.</summary>
        public class PropertySpecDescriptor : PropertyDescriptor
        {
            private PropertyCollection bag;
            private PropertySpec item;

            public PropertySpecDescriptor(PropertySpec item, PropertyCollection bag, string name, Attribute[] attrs)
                : base(name, attrs)
            {
                this.bag = bag;
                this.item = item;
            }

            /// <summary>Key of the described spec.</summary>
            public string Key
            {
                get { return item.Key; }
            }

            public override Type ComponentType
            {
                get { return item.GetType(); }
            }

            public override bool IsReadOnly
            {
                get { return Attributes.Matches(ReadOnlyAttribute.Yes); }
            }

            /// <summary>A property with an editor of its own takes back what the editor returns, a value of the kind
            /// the table holds (the text shown for an enum or a bool, which the table's SetValue maps to its value):
            /// its type is then that of the held value, as the grid refuses a returned value of another type that
            /// the converter cannot convert.</summary>
            public override Type PropertyType
            {
                get
                {
                    Type type = Type.GetType(item.TypeName);
                    object value = item.EditorTypeName != null ? GetValue(null) : null;
                    if (type != null && value != null && !type.IsInstanceOfType(value))
                        return value.GetType();
                    return type;
                }
            }

            public override bool CanResetValue(object component)
            {
                if (item.DefaultValue == null)
                    return false;
                return !GetValue(component).Equals(item.DefaultValue);
            }

            public override object GetValue(object component)
            {
                PropertySpecEventArgs e = new PropertySpecEventArgs(item, null);
                bag.OnGetValue(e);
                return e.Value;
            }

            public override void ResetValue(object component)
            {
                SetValue(component, item.DefaultValue);
            }

            public override void SetValue(object component, object value)
            {
                item.PreviousValue = GetValue(component);
                PropertySpecEventArgs e = new PropertySpecEventArgs(item, value);
                bag.OnSetValue(e);
            }

            public override bool ShouldSerializeValue(object component)
            {
                object val = GetValue(component);
                if (item.DefaultValue == null && val == null)
                    return false;
                return val == null || !val.Equals(item.DefaultValue);
            }
        }

        private PropertySpecCollection properties = new PropertySpecCollection();

        /// <summary>Raised when the grid reads a value.</summary>
        public event PropertySpecEventHandler GetValue;

        /// <summary>Raised when the grid writes a value.</summary>
        public event PropertySpecEventHandler SetValue;

        public PropertySpecCollection Properties
        {
            get { return properties; }
        }

        protected virtual void OnGetValue(PropertySpecEventArgs e)
        {
            if (GetValue != null)
                GetValue(this, e);
        }

        protected virtual void OnSetValue(PropertySpecEventArgs e)
        {
            if (SetValue != null)
                SetValue(this, e);
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return properties.Count > 0 ? new PropertySpecDescriptor(properties[0], this, properties[0].Name, null) : null;
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            ArrayList props = new ArrayList();
            foreach (PropertySpec property in properties)
            {
                ArrayList attrs = new ArrayList();
                if (property.Category != null)
                    attrs.Add(new CategoryAttribute(property.Category));
                if (property.Description != null)
                    attrs.Add(new DescriptionAttribute(property.Description));
                if (property.EditorTypeName != null)
                    attrs.Add(new EditorAttribute(property.EditorTypeName, typeof(UITypeEditor)));
                if (property.ConverterTypeName != null)
                    attrs.Add(new TypeConverterAttribute(property.ConverterTypeName));
                attrs.AddRange(property.Attributes);
                Attribute[] attrArray = (Attribute[])attrs.ToArray(typeof(Attribute));
                props.Add(new PropertySpecDescriptor(property, this, property.Name, attrArray));
            }
            PropertyDescriptor[] propArray = (PropertyDescriptor[])props.ToArray(typeof(PropertyDescriptor));
            return new PropertyDescriptorCollection(propArray);
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
    }
}
