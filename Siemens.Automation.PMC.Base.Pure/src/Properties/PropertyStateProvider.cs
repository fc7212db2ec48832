using System;
using System.Collections;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.InterfacesPure;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// State and value range of one parameter. Without a range every value is valid; a simple
	/// range lists the allowed values, an interval range gives the lowest and the highest.
	/// </summary>
	[DataContract(Name = "PropertyStateProvider")]
	public class PropertyStateProvider : IPropertyStateProvider
	{
		[DataMember(Name = "Parameter")]
		private Property parameter;

		[DataMember(Name = "State")]
		private ParameterState state;

		[DataMember(Name = "Range")]
		private object[] range;

		[DataMember(Name = "RangeType")]
		private RangeType rangeType = RangeType.Interval;

		public PropertyStateProvider(Property parameter)
		{
			this.parameter = parameter;
		}

		public ParameterState State
		{
			get { return state; }
			set { state = value; }
		}

		public Property Parameter
		{
			get { return parameter; }
			set { parameter = value; }
		}

		public RangeType RangeType
		{
			get { return rangeType; }
			set { rangeType = value; }
		}

		public object[] Range
		{
			get { return range; }
		}

		public void SetRange(params object[] borders)
		{
			range = new object[borders.Length];
			borders.CopyTo(range, 0);
		}

		/// <summary>
		/// A cleared range accepts every value.
		/// </summary>
		public void ClearRange()
		{
			range = null;
		}

		/// <summary>
		/// The value is converted to the type of the range entries; a value that does not convert
		/// is out of range.
		/// </summary>
		public bool IsRangeValid()
		{
			if (range == null)
			{
				return true;
			}
			try
			{
				if (rangeType == RangeType.Simple)
				{
					foreach (object allowed in range)
					{
						if (allowed.Equals(Convert.ChangeType(parameter.Value, allowed.GetType())))
						{
							return true;
						}
					}
					return false;
				}
				object val = Convert.ChangeType(parameter.Value, range[0].GetType());
				return Comparer.Default.Compare(val, range[0]) >= 0 && Comparer.Default.Compare(val, range[1]) <= 0;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool IsTypeValid()
		{
			return IsTypeValid(false);
		}

		/// <summary>
		/// Strict: the value is of the parameter's type; otherwise it converts to it.
		/// </summary>
		public bool IsTypeValid(bool strict)
		{
			if (parameter.Value == null)
			{
				return false;
			}
			if (strict)
			{
				return parameter.Value.GetType() == parameter.PropertyType;
			}
			try
			{
				Convert.ChangeType(parameter.Value, parameter.PropertyType);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public object Clone()
		{
			PropertyStateProvider clone = (PropertyStateProvider)MemberwiseClone();
			if (range != null)
			{
				clone.range = (object[])range.Clone();
			}
			return clone;
		}
	}
}
