// Written from its callers (PropertyDictionary, PropView, PropertyTable, 031 Entity): one property shown in a property grid.
using System;
using System.Collections;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// Describes one property of a PropertyCollection.
    /// </summary>
    public class PropertySpec
    {
        private ArrayList attributes = new ArrayList();
        private string key;
        private string name;
        private string typeName;
        private string category;
        private string description;
        private object defaultValue;
        private object previousValue;
        private string editorTypeName;
        private string converterTypeName;
        private int index;

        public PropertySpec(string key, string name, Type type, string category, string description)
        {
            this.key = key;
            this.name = name;
            this.typeName = type.AssemblyQualifiedName;
            this.category = category;
            this.description = description;
        }

        public PropertySpec(string key, string name, Type type, string category, string description, object defaultValue, object previousValue, string editorTypeName, Type typeConverter)
            : this(key, name, type, category, description)
        {
            this.defaultValue = defaultValue;
            this.previousValue = previousValue;
            if (!string.IsNullOrEmpty(editorTypeName))
                this.editorTypeName = editorTypeName;
            if (typeConverter != null)
                this.converterTypeName = typeConverter.AssemblyQualifiedName;
        }

        public PropertySpec(string key, string name, Type type, string category, string description, object defaultValue, object previousValue, Type editor, Type typeConverter)
            : this(key, name, type, category, description, defaultValue, previousValue, editor == null ? null : editor.AssemblyQualifiedName, typeConverter)
        {
        }

        /// <summary>Attributes handed to the grid (ReadOnlyAttribute and the like).</summary>
        public ArrayList Attributes
        {
            get { return attributes; }
            set { attributes = value; }
        }

        public string Key
        {
            get { return key; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string TypeName
        {
            get { return typeName; }
        }

        public string Category
        {
            get { return category; }
        }

        public string Description
        {
            get { return description; }
        }

        public object DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        /// <summary>The value the property had before the last edit.</summary>
        public object PreviousValue
        {
            get { return previousValue; }
            set { previousValue = value; }
        }

        public string EditorTypeName
        {
            get { return editorTypeName; }
            set { editorTypeName = value; }
        }

        public string ConverterTypeName
        {
            get { return converterTypeName; }
            set { converterTypeName = value; }
        }

        /// <summary>Position of the property in its table.</summary>
        public int Index
        {
            get { return index; }
            set { index = value; }
        }
    }
}
