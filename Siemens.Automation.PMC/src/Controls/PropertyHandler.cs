/*
 * Describes values for a property grid. Each PropertyGridProperty is a PropertyDescriptor that
 * stores its own value instead of reading it from a component, and PropertyGridProperties is a
 * list of them that presents itself as an object whose properties are exactly its entries. The
 * grid reads through GetProperties and GetValue and writes through SetValue, which stores the new
 * value, runs any dependent action and raises ValueChanged. The old value is set only in the
 * constructor, so IsModified always compares against the value the property was created with.
 * Internal fluent setters change the display name, read-only state and value, and
 * CreateValueChangedDependency makes one property drive another's value.
 */
using System;
using System.ComponentModel;
using Siemens.Automation.PMC.Business.Properties;
using System.Diagnostics;
using System.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls {
  [DebuggerDisplay("Name = {Name} Value = {Value} OldValue = {OldValue}")]
  public class PropertyGridProperty : PropertyDescriptor {
    /// <summary>
    /// OldValue is the value the property was created with, not the value it held just before this
    /// change.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs {
      public object Value {
        get;
        set;
      }
      public object OldValue {
        get;
        set;
      }

      public ValueChangedEventArgs(object value, object oldValue) {
        Value = value;
        OldValue = oldValue;
      }
    }

    #region Properties

    private bool m_IsReadOnly;

    private object m_Value;
    private object m_OldValue;

    public object Value {
      get { return m_Value; }
    }

    public object OldValue {
      get { return m_OldValue; }
    }

    /// <summary>
    /// Defaults to -1 when the constructor is not given an index.
    /// </summary>
    public int Index {
      get;
      set;
    }

    /// <summary>
    /// Every instance names PropertyGridProperties as its owner type, which matches the list's
    /// GetPropertyOwner returning itself.
    /// </summary>
    public override Type ComponentType {
      get { return typeof(PropertyGridProperties); }
    }

    public bool IsModified {
      // For example, a property created with 5 and set to 7 reports true, and setting it back to 5
      // reports false.
      get { return !m_OldValue.Equals(m_Value); }
    }

    internal event EventHandler<ValueChangedEventArgs> ValueChanged;

    internal event EventHandler IsReadOnlyChanged;

    public override bool IsReadOnly {
      get { return m_IsReadOnly; }
    }

    public override Type PropertyType {
      // Taken from the current value's runtime type, so it follows whatever object SetValue last
      // stored.
      get { return m_Value.GetType(); }
    }

    private readonly string m_Editor;
    public string EditorFormat {
      get {
        return m_Editor;
      }
    }
    private readonly float m_MinValue;
    public float MinValue {
      get {
        return m_MinValue;
      }
    }
    private readonly float m_MaxValue;
    public float MaxValue {
      get {
        return m_MaxValue;
      }
    }

    #endregion Properties

    public PropertyGridProperty(string name, object value, string categoryText = null, int index = -1, string editorFormat = null
                                , float minValue = 0, float maxValue = 0)
      : base(Macro.RemoveSubSuperscriptTags(Macro.Expand(name)), new Attribute[] { new CategoryAttribute(categoryText.ToNotNull()) }) {
      m_Value = value;
      // The old and current values start equal, so a new property is not modified.
      m_OldValue = value;
      Index = index;
      m_IsReadOnly = false;
      m_Editor = editorFormat;
      m_MinValue = minValue;
      m_MaxValue = maxValue;
    }

    public override bool CanResetValue(object component) {
      return false;
    }

    /// <summary>
    /// The component argument is ignored because the value is held by the descriptor itself.
    /// </summary>
    public override object GetValue(object component) {
      return m_Value;
    }

    public override void ResetValue(object component) {
      if (CanResetValue(component))
        SetValue(m_OldValue);
    }

    public override void SetValue(object component, object value) {
      // Writes to a read-only property are dropped without notice.
      if (m_IsReadOnly) return;

      // object.Equals also compares nulls; an unchanged value raises nothing, so setting the same
      // value twice notifies only once.
      if (!object.Equals(m_Value, value)) {
        m_Value = value;
        // The dependent action runs before ValueChanged, so dependent properties are already
        // updated when listeners see the change.
        if (ValueChangedDependentAction != null) {
          ValueChangedDependentAction();
        }
        if (ValueChanged != null) {
          ValueChanged(this, new ValueChangedEventArgs(m_Value, m_OldValue));
        }
      }
    }

    public override bool ShouldSerializeValue(object component) {
      return false;
    }

    #region Delegates

    public PropertyGridProperties PropertyGridProperties {
      get;
      set;
    }

    internal PropertyGridProperty SetLocalizedName(string text) {
      // Removes any existing DisplayNameAttribute before adding the new one, so repeated calls
      // leave only the latest name.
      var attributes = AttributeArray.Where(x => x as DisplayNameAttribute == null).ToList();
      attributes.Add(new DisplayNameAttribute(text));
      AttributeArray = attributes.ToArray();
      return this;
    }

    internal PropertyGridProperty SetReadOnly(bool isReadOnly, bool triggerEvent = true) {
      if (m_IsReadOnly != isReadOnly) {
        m_IsReadOnly = isReadOnly;
        // With triggerEvent set to false, the flag changes without notifying anyone; nothing is
        // raised when the flag already has the requested value.
        if (IsReadOnlyChanged != null & triggerEvent) {
          IsReadOnlyChanged(this, EventArgs.Empty);
        }
      }
      return this;
    }

    /// <summary>
    /// Unlike the override, this overload stores the value directly, ignoring read-only and running
    /// no dependent action or event.
    /// </summary>
    internal PropertyGridProperty SetValue(object value) {
      m_Value = value;
      return this;
    }

    public System.Action ValueChangedDependentAction {
      get;
      set;
    }

    internal PropertyGridProperty CreateValueChangedDependency(PropertyGridProperty depender, string value) {
      // Each change of this property updates the depender. If this property again equals its
      // original string, the depender goes back to its own original value; otherwise it receives
      // the given value. Calls go through the public SetValue, so the depender's read-only flag
      // and events still apply.
      ValueChangedDependentAction += () => {
        if ((string)Value == (string)OldValue)
          depender.SetValue(PropertyGridProperties, depender.OldValue);
        else
          depender.SetValue(PropertyGridProperties, value);
      };
      return this;
    }

    #endregion Delegates
  }

  /// <summary>
  /// Because the list is its own type descriptor, a grid bound to it shows the entries as
  /// properties instead of BindingList's own members.
  /// </summary>
  public class PropertyGridProperties : BindingList<PropertyGridProperty>, ICustomTypeDescriptor {
    private readonly string m_Name;

    public PropertyGridProperties(string name) {
      m_Name = name;
    }

    public override string ToString() {
      return m_Name;
    }

    AttributeCollection ICustomTypeDescriptor.GetAttributes() {
      return AttributeCollection.Empty;
    }

    string ICustomTypeDescriptor.GetClassName() {
      return TypeDescriptor.GetClassName(this, true);
    }

    string ICustomTypeDescriptor.GetComponentName() {
      return TypeDescriptor.GetComponentName(this, true);
    }

    /// <summary>
    /// Offers no converter, default event or events; only properties are described.
    /// </summary>
    TypeConverter ICustomTypeDescriptor.GetConverter() {
      return null;
    }

    EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() {
      return null;
    }

    PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() {
      // The first entry, or null for an empty list.
      return this.OfType<PropertyDescriptor>().FirstOrDefault();
    }

    object ICustomTypeDescriptor.GetEditor(Type editorBaseType) {
      return TypeDescriptor.GetEditor(this, editorBaseType, true);
    }

    EventDescriptorCollection ICustomTypeDescriptor.GetEvents() {
      return null;
    }

    EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) {
      return null;
    }

    PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() {
      // Each call takes a snapshot of the current entries, so later additions show only on the
      // next call.
      var properties = this.ToArray();
      return new PropertyDescriptorCollection(properties);
    }

    PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) {
      // The attribute argument is not applied, so this returns the same entries as the overload
      // without attributes.
      var properties = this.ToArray();
      return new PropertyDescriptorCollection(properties);
    }

    object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) {
      return this;
    }

    public PropertyGridProperty GetPropertyByName(string name) {
      // Matches on the descriptor Name, which is the expanded, tag-stripped name from the
      // constructor, and returns the first match or null.
      return this.FirstOrDefault(p => p.Name == name);
    }
  }
}
