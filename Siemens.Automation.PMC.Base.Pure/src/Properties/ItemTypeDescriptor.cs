using System;
using System.ComponentModel;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Type descriptor whose properties are chosen by the derived class; everything else is the
	/// default description of the object itself.
	/// </summary>
	public abstract class ItemTypeDescriptor : ICustomTypeDescriptor
	{
		public abstract PropertyDescriptorCollection GetProperties(Attribute[] attributes);

		public abstract PropertyDescriptorCollection GetProperties();

		public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }

		public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }

		public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }

		public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }

		public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }

		public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }

		public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }

		public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }

		public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }

		public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
	}
}
