/*
 * Provides a per-instance property whose default, minimum and maximum are either fixed values or
 * expressions evaluated against the owning device's expression value provider. The constructor
 * snapshots both forms. Each getter evaluates the expression when a device exists and the
 * expression is non-empty, and otherwise returns the stored value. The Value is built lazily on
 * first read from the definition's default, converted by format and scale, and then cached;
 * setting Value replaces the cache. Writes through SetValue and SetDropDownValue are handed to the
 * device, and such a property is never updated cyclically.
 */
using System.Globalization;


using System.Text;

using System.Diagnostics;
using System.Xml.Serialization;
using JetBrains.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
	[DebuggerDisplay("{ParameterSetItem.Name}")]
	public class ParameterSetItemInstanceProperty : ParameterSetItemInstance, IProperty, ICockpitValueInfo
	{
		/// <summary>
		/// Cached value that stays null until GetValue builds it or Value is assigned.
		/// </summary>
		protected IParameterSetItemValue m_Value;

		private Property Property
		{
			get { return (Property) ParameterSetItem; }
		}


		private float m_MinValue;

		private float m_MaxValue;

		private string m_DefaultValue;

        /// <summary>
        /// Fixed values go into private fields and expressions into instance auto-properties, so
        /// each can be changed per instance without touching the definition.
        /// </summary>
        public ParameterSetItemInstanceProperty(ParameterSetInstances parameterSetInstances, Property property) : base(parameterSetInstances,property)
        {
            var me = this;
			m_DefaultValue = Property.Default;
			((IProperty) me).DefaultExpression = Property.DefaultExpression;
			m_MinValue = Property.MinValue;
			((IProperty) me).MinValueExpression = Property.MinValueExpression;
			m_MaxValue = Property.MaxValue;
			((IProperty) me).MaxValueExpression = Property.MaxValueExpression;
			((IProperty)me).PropertyByte = Property.PropertyByte;
        }
        
		#region IProperty Members

		string IProperty.ConformanceExpression => Property.ConformanceExpression;
	    ButtonType IProperty.Button1 => Property.Button1;

		string IProperty.Default
		{
			get
			{
				var me = (IProperty)this;
                // An expression takes priority only when a device exists. The result uses
                // invariant culture, so an evaluation of 2.5 returns "2.5" on any machine.
                if (me.ParameterSetInstances.Device != null && me.DefaultExpression.IsNotNullOrEmpty())
                    return ExpressionEvaluator.Evaluate(me.DefaultExpression, me.ParameterSetInstances.Device.ExpressionValueProvider).
				        ToString(CultureInfo.InvariantCulture);
				return m_DefaultValue;
			}
			set
			{
				m_DefaultValue = value;
			}
		}

		string IProperty.DefaultExpression { get;set; }

		DropDownCollection IProperty.DropDownCollection => Property.ParameterSet.GetDropDownCollection(Property.DropDownListName);

	    string IProperty.DropDownListName => Property.DropDownListName;

	    PropertyFormat IProperty.Format => Property.Format;

	    float IProperty.MinValue
		{
			get
			{
				var me = (IProperty)this;
				// The evaluated double is narrowed to float. Without a device or an expression,
				// the stored minimum is returned.
				if (me.ParameterSetInstances.Device != null && me.MinValueExpression.IsNotNullOrEmpty())
                    return (float)ExpressionEvaluator.Evaluate(me.MinValueExpression, me.ParameterSetInstances.Device.ExpressionValueProvider);
				return m_MinValue;
			}
			set
			{
				m_MinValue = value;
			}
		}

		string IProperty.MinValueExpression { get; set; }

	    float IProperty.MaxValue
		{
			get
			{
				var me = (IProperty)this;
                if (me.ParameterSetInstances.Device != null && me.MaxValueExpression.IsNotNullOrEmpty())
                    return (float)ExpressionEvaluator.Evaluate(me.MaxValueExpression, me.ParameterSetInstances.Device.ExpressionValueProvider);
				return m_MaxValue;
			}
			set
			{
				m_MaxValue = value;
			}
		}

		string IProperty.MaxValueExpression { get; set; }

		PropertyByteProperties IProperty.PropertyByte { get; set; }

		StorageId IProperty.StorageId
		{
			get { return Property.StorageId; }
		}

		string IProperty.Unit => Property.Unit;

		IParameterSetItemValue IProperty.Value
		{
			get { return GetValue(); }
			set { m_Value = value; }
		}

		#region internal methods
		/// <summary>
		/// Returns the cached value if there is one. Otherwise it builds the value from the
		/// definition's Default and DefaultExpression, not from the instance copies, and caches it,
		/// so later reads return the same object.
		/// </summary>
		protected virtual IParameterSetItemValue GetValue()
		{
			if (m_Value != null)
				return m_Value;
			string defaultValue = Property.Default;
			if (Property.DefaultExpression.IsNotNullOrEmpty())
			{
				double defaultValueAsDouble = ExpressionEvaluator.Evaluate(Property.DefaultExpression, ParameterSetInstances.Device.ExpressionValueProvider);
				// For example, a default expression that evaluates to 3.0 is converted using the
				// definition's format and scale before it is wrapped.
				m_Value = new ParameterSetItemValueInstance(this, Property.Format, ParameterSetItemValueInstance.Convert(defaultValueAsDouble, Property.Format, Property.GetScale(), null));
				return m_Value;
			}
			else
			{
				m_Value = new ParameterSetItemValueInstance(this, Property.Format, ParameterSetItemValueInstance.Convert(defaultValue, Property.Format, Property.GetScale(), null));
				return m_Value;
			}
		}
		#endregion

        /// <summary>
        /// The device performs the write, so this method does not touch m_Value directly.
        /// </summary>
        void IProperty.SetValue(object value)
        {
            ParameterSetInstances.Device.SetValue(this,value);
        }

        void IProperty.SetDropDownValue(string dropDownListItemName)
        {
            ParameterSetInstances.Device.SetValueDropDown(this, dropDownListItemName);
        }

		#endregion

        #region ICockpitValueInfo members
		// other than a ParameterSetItemInstance for a channel a simple property is 
		// only updated if the user explicitly reads the value - therefore the default isUpdatedCyclic is false

		bool ICockpitValueInfo.IsUpdatedCyclic => false;

		#endregion

		/// <summary>
		/// Reading Value here may trigger the lazy creation in GetValue. The display string is then
		/// converted by Property.ConvertToString, which is given this instance.
		/// </summary>
		protected override string GetDisplayValue()
		{
			var currentValue = ((IProperty) this).Value.ToDisplayString();
			return Business.Properties.Property.ConvertToString(this, currentValue);
		}
    }
}
