/*
 * Adapts a Property to the component-model PropertyDescriptor so a property grid or tree view can
 * show and edit it. Name, type, text, description and category all come from the wrapped Property.
 * GetValue and SetValue pass straight through to it and ignore the component argument.
 */
using System;
using System.ComponentModel;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Properties;

namespace Siemens.Automation.PMC.Base.Properties
{
	public class ParameterPropertyDescriptor : PropertyDescriptor
	{
		private Property property;

		public Property Property
		{
			get { return property; }
			set { property = value; }
		}

		/// <summary>
		/// property must not be null, because its Name is read for the base constructor before the
		/// body runs.
		/// </summary>
		public ParameterPropertyDescriptor(Property property, string name, Attribute[] attrs ): base(property.Name, attrs)
		{
			this.Property = property;
		}

		public override bool CanResetValue(object component)
		{
			return true;
		}

		public override Type ComponentType
		{
			get
			{
				// Reports the value type of the wrapped property, so ComponentType and
				// PropertyType always agree.
				return this.Property.PropertyType;
			}
		}		

		public override string DisplayName // spalten header in TreeView
		{
		    get
		    { 
				return this.Property.Text;
			}		    
		}

		public override string Description
		{
			get
			{
				return this.Property.Description;
			}
		}

		public override string Category
		{
			get
			{ 
				return this.Property.CategoryText;
			}
		}

		public string OrgDisplayName
		{
			get
			{
				return "OrgDisplayName";
			}
		}
		
		public override object GetValue(object component)
		{
		 	return this.Property.GetValue();
		}

		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public override string Name
		{
			get
			{ 
				return this.Property.Name;
			}
		}

		public override Type PropertyType
		{
			get
			{
				return this.Property.PropertyType;
			}
		}

		public override void ResetValue(object component)
		{
			
		}

		public override bool ShouldSerializeValue(object component)
		{
			// Returning false tells designers the value never needs persisting or highlighting as
			// changed.
			return false;
		}

		public override void SetValue(object component, object value)
		{
			this.Property.SetValue(value);
		}
	}
}
