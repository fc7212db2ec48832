using System;
using System.Reflection;
using System.Globalization;
using System.Resources;
using System.Runtime.Serialization;
using log4net;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Base.Properties
{
		/// <summary>
		///     Implements the IProperty  interface. This implementation is used for
		///     properties with only one value.
		/// </summary>
		[KnownType(typeof(PropertyStateProvider))]
		[DataContract(Name = "ConfigProperty")]
		public class _Property : Property
	{
		/// <summary>
		/// One logger per declaring type; InitialiseFields reports a missing prototype through it.
		/// </summary>
		protected static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public const string UndefinedCategory = "[none]";

		public string ResourceKey { get => resourceKey;
			set => resourceKey = value;
		}

		#region member variables

		/// <summary>
		/// The DataMember names form the stored contract; renaming any of them stops older stored
		/// data from reading back into that field.
		/// </summary>
		[DataMember(Name = "ConfigPropertyName")]
		private string name;

		/// <summary>
		///     The localized name
		/// </summary>
		private string localizedName;

		/// <summary>
		///     The category.
		/// </summary>
		[DataMember(Name = "ConfigPropertyCategory")]
		private string category = string.Empty;

		/// <summary>
		///     The group.
		/// </summary>
		[DataMember(Name = "ConfigPropertyGroup")]
		private string localizedGroup = string.Empty;
		
		/// <summary>
		///     The localized description
		/// </summary>
		private string localizedDescription;

		/// <summary>
		///     the value
		/// </summary>
		[DataMember(Name = "ConfigPropertyValue")]
		private object propertyValue;

		/// <summary>
		/// Defaults to 0 and is not a data member, so it is neither serialized nor copied by Clone.
		/// </summary>
		private int size = 0;

		/// <summary>
		///     Shows if the property as "important"
		/// </summary>
		private bool isImportant;

		/// <summary>
		///     Type of the value of the property
		/// </summary>
		private Type propertyType;

		/// <summary>
		/// Set once in the constructor. propertyType itself is not a data member, so after
		/// deserialization only this name carries the type.
		/// </summary>
		[DataMember(Name = "ConfigPropertyTypeName")]
		private readonly string propertyTypeName; // Type name allows for a cleaner serialization... Type does not work (MSDN)

		/// <summary>
		///     Type code
		/// </summary>
		private TypeCode propertyTypeCode;

		/// <summary>
		///     Used for formatting and unformatting
		/// </summary>
		private IPropertyFormatProvider propertyFormatProvider = null;

		/// <summary>
		///     The state provider
		/// </summary>
		[DataMember(Name = "PropertyStateProvider")]
		private IPropertyStateProvider stateProvider = null;

		/// <summary>
		///     The object from which we get our properties
		/// </summary>
		private IPropertyFactory factory;

		/// <summary>
		///     The key for Strings in resource.
		/// </summary>
		private string resourceKey = null;

		/// <summary>
		/// Not data members and not copied by Clone; a clone or a deserialized instance starts with
		/// these as null.
		/// </summary>
		private string parent = null;
		private string typeConverterName = null;
		private string typeEditorName = null;

		/// <summary>
		/// Current culture.
		/// </summary>
		private CultureInfo cultureInfo = null;

		#endregion member variables

		/// <summary>
		///     Constructor
		/// </summary>
		public _Property(string name, string category, bool isImportant, object propertyValue, Type propertyType, IPropertyFactory factory)
		{
			this.name = name;
			this.propertyValue = propertyValue;
			this.category = category;
			this.isImportant = isImportant;
			this.propertyType = propertyType;
			// propertyType must not be null because it is dereferenced here. propertyTypeCode is
			// not set, so it stays TypeCode.Empty.
			this.propertyTypeName = propertyType.AssemblyQualifiedName;
			this.factory = factory;
		}

			/// <summary>
			/// Data-contract deserialization runs neither the constructor nor the field
			/// initializers. propertyType, factory, the format provider and the localized texts
			/// therefore come back null.
			/// </summary>
			[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
		}

		/// <summary>
		///     Clones this object
		/// </summary>
		public object Clone()
		{
			// The value object is passed as is, so a reference-type value is shared with the
			// clone. The localized group, size, parent, converter and editor names and culture are
			// not carried over.
			_Property newProperty = new _Property(name, category,
				isImportant, propertyValue, propertyType, factory);
			// The clone receives the same provider instances as this property, not copies.
			newProperty.stateProvider = this.stateProvider;
			newProperty.propertyFormatProvider = this.propertyFormatProvider;
			newProperty.resourceKey = this.resourceKey;
			return newProperty;
		}

		/// <summary>
		///     Get/Sets the factory
		/// </summary>
		public IPropertyFactory Factory
		{
			get
			{
				return factory;
			}
			set
			{
				// Assigned before InitialiseFields because that method reads this.factory. A null
				// factory fails there.
				factory = value;
				InitialiseFields();
			}
		}

		public CultureInfo CurrentCultureInfo
		{
			get
			{
				return cultureInfo;
			}
			set
			{
				cultureInfo = value;

				// Refresh localized resources
				localizedName = null;
				// Setting the culture nulls these caches so the getters rebuild them on their next
				// read.
				localizedCategory = null;
				localizedDescription = null;
			}
		}

		/// <summary>
		///     Gets the name of the object
		/// </summary>
		/// <value>The name of the property</value>
		public string Name
		{
			get
			{
				return name;
			}
		}

		/// <summary>
		///     Gets the localized name of the object.
		/// </summary>
		/// <value>The localized name of the property.</value>
		public string LocalizedName
		{
			get
			{
				// Cached on first read. Until the cache is cleared, the name itself is returned.
				if (null == localizedName)
				{
					// if no resource available, use property name.
					localizedName = name;
				}

				return localizedName;
			}
		}

		/// <summary>
		///     Gets or sets the group of the object
		/// </summary>
		/// <value>The group of the property</value>
		public string LocalizedGroup
		{
			get
			{
				return localizedGroup;
			}
			set
			{
				localizedGroup = value;
			}
		}

		/// <summary>
		///     Sets or gets the value of property
		/// </summary>
		/// <value>The value of the property</value>
		public object Value
		{
			get
			{
				return propertyValue;
			}
			set
			{
				propertyValue = value;
			}
		}

		/// <summary>
		///     Returns the name of the category to which the property belongs
		/// </summary>
		/// <value>The name of the category</value>
		public string Category
		{
			get
			{
				return category;
			}
			set
			{
				category = value;
			}
		}

		/// <summary>
		/// Localized category.
		/// </summary>
		private string localizedCategory = null;

		/// <summary>
		///     Gets the localized category to which the property belongs.
		/// </summary>
		public string LocalizedCategory
		{
			get
			{
				// Cached on first read. Once cached, later Category changes do not
				// show until the cache is cleared again.
				if (null == localizedCategory)
				{
					// if no resource available, use category.
					localizedCategory = category;
				}

				return localizedCategory;
			}
		}

		/// <summary>
		///     Returns a description of what the property does 
		/// </summary>
		/// <value>Description of the purpose of the property</value>
		public string LocalizedDescription
		{
			get
			{
				// Falls back to the name, not to a separate description text.
				if (null == localizedDescription)
				{
					// if no resource available, use property name.
					localizedDescription = name;
				}
				return localizedDescription;
			}
		}

		/// <summary>
		///     Returns the type for this property
		/// </summary>
		public Type PropertyType
		{
			get
			{
				return propertyType;
			}
		}

		/// <summary>
		///     Returns the type code for this property If the property is not initialised
		///     yet, this returns the TypeCode.Empty.
		/// </summary>
		public TypeCode PropertyTypeCode
		{
			get
			{
				return propertyTypeCode;
			}
		}

		/// <summary>
		///	Optionaler Grössenwert, falls der Gui Datentyp dies erlaubt 
		/// </summary>
		public int Size
		{
			get { return size; }
			set { size = value; }
		}

		/// <summary>
		///     Gets or sets the format provider for this property
		/// </summary>
		public IPropertyFormatProvider FormatProvider
		{
			set
			{
				propertyFormatProvider = value;
			}
			get
			{
				return propertyFormatProvider;
			}
		}

		/// <summary>
		///     Gets or sets the state provider
		/// </summary>
		public IPropertyStateProvider StateProvider
		{
			get
			{
				// Created on first read, so this getter never returns null. A provider set to null
				// is recreated on the next read.
				if (null == stateProvider)
				{
					stateProvider = new Siemens.Automation.PMC.Base.Properties.PropertyStateProvider(this);
				}

				return stateProvider;
			}
			set
			{
				stateProvider = value;
			}
		}

		/// <summary>
		///		Contolls if the property is important to the user
		/// </summary>
		public bool IsImportant
		{
			get
			{
				return this.isImportant;
			}
		}

		/// <summary>
		///     Converts this value to a string representation
		/// </summary>
		public string ConvertToString()
		{
			return "";
		}

		/// <summary>
		///     Initialises the value of this property from the text
		/// </summary>
		///
		public void ConvertFromString(string text)
		{
		}

		/// <summary>
		///     Event when the value is changed
		/// </summary>
		public event EventHandler<EventArgs> ValueChangedEvent;

		/// <summary>
		///	Updates the value and fires the value changed event.
		/// </summary>
		public void UpdateValue(object value)
		{
			// The value is stored before the event fires, so handlers read the new value.
			this.propertyValue = value;
			FireValueChangedEvent();
		}

		#region Functionality
		/// <summary>
		///     Initialises the fields of this property with details from prototype object
		/// </summary>
		protected void InitialiseFields()
		{
			// Requires a non-null factory. The prototype is looked up by this property's name, and
			// only a _Property prototype is used.
			object prototype = this.factory.GetPrototype(this.name);

			if(prototype != null && prototype is _Property) 
			{
				_Property prototypeProperty = (_Property)prototype;

				// Property type
				this.isImportant = prototypeProperty.IsImportant;

				// Formatter
				this.propertyFormatProvider = prototypeProperty.FormatProvider;
			}
			else
			{
				logger.Error("InitialiseFields: no prototype found.");
			}
		}

		/// <summary>
		///     Formats the current value
		/// </summary>
		protected string FormatValue()
		{
			return "blabla";
		}

		/// <summary>
		///     Fires a ValueChangedEvent
		/// </summary>
		private void FireValueChangedEvent()
		{
			if(ValueChangedEvent != null)
			{
				ValueChangedEvent(this, EventArgs.Empty);
			}
		}
		#endregion functionality

		#region additional properties

		public string Parent { get => parent;
			set => parent = value;
		}

		public string TypeConverterName { get => typeConverterName;
			set => typeConverterName = value;
		}

		public string TypeEditorName { get => typeEditorName;
			set => typeEditorName = value;
		}
		#endregion

		#region interface implementation
		/// <summary>
		/// Assigns through Value without raising ValueChangedEvent. UpdateValue is the path that
		/// notifies.
		/// </summary>
		public void SetValue(object value)
		{
			this.Value = value;
		}

		#endregion

	}
}
