using System;

namespace Siemens.Automation.PMC.Driver.SEA.Common
{
	/// <summary>
	/// Represents register data of type int.
	/// </summary>
	[Serializable]
	public class RegInt : RegType
	{
		/// <summary>
		/// This member stores the device value. This object should be used to store the value
		/// of the device.
		/// </summary>
		protected int nValue;

		/// <summary>
		/// The default constructor.
		/// </summary>
		public RegInt() : base()
		{
			m_nRegTypeEnum	= RegTypeEnum.RegInt;
		}

		/// <summary>
		/// Parameterized constructor.
		/// </summary>
		/// <param name="nDeviceID">The device ID of the device to which this register belongs.</param>
		/// <param name="nRegisterID">The register ID of the register being specified.</param>
		/// <param name="nValue">The register value expressed as an int.</param>
		public RegInt(int nDeviceID, int nRegisterID, int nValue) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum	= RegTypeEnum.RegInt;
				this.nValue		= nValue;
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegInt register", ex);
			}
		}

		/// <summary>
		/// Accepts a string version of an int and converts it to a RegInt object.
		/// </summary>
		public RegInt(int nDeviceID, int nRegisterID, string strValue) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum	= RegTypeEnum.RegInt;
				// Convert.ToInt32 returns 0 for a null string rather than throwing. Text that is
				// not an integer, or is outside the int range (for example "2147483648"), throws
				// and is reported as RegisterCreationException.
				nValue			= Convert.ToInt32(strValue);
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegInt register", ex);
			}
		}

		/// <summary>
		/// Accepts a RegInt object and converts it to a RegInt object. This constructor would be useful for
		///	creating an enumeration value of a RegInt object. The actual values of the enumeration would be
		/// just stock RegInt objects with no device ID or register ID. The would just be passed along
		/// with the object to be used. This constructor would just create an object that would be assocated
		/// with an actual device and register.
		/// </summary>
		public RegInt(int nDeviceID, int nRegisterID, RegInt objReg) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum	= RegTypeEnum.RegInt;
				// Only the value is copied. The device and register IDs come from the constructor
				// arguments, so a stock template value can be bound to a real register. A null
				// objReg surfaces as RegisterCreationException.
				nValue			= objReg.nValue;
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegInt register", ex);
			}
		}

		public override System.Type GetEncapsulatedType()
		{
			// Returns typeof(int) regardless of the stored number, so all RegInt instances report
			// the same encapsulated type.
			return nValue.GetType();
		}

		public int Value
		{
			get {return nValue;}
			set {nValue = value;}
		}

		/// <summary>
		/// Required to remedy a .NET oddity.
		/// 
		/// It seems that C# has decided that the expression object.GetType() should return
		/// the type of the object that's being overridden along with anything that overrides
		/// it. Since RegInt is derived from RegType, this makes it impossible to distinguish between
		/// one RegType object and another in a switch statement.
		/// </summary>
		public override System.Type GetType()
		{
			// Returning the static type lets callers switch on the register kind. This means a
			// subclass that does not override GetType reports its parent's type.
			return typeof(RegInt);
		}

		/// <summary>
		/// Allows for a stream of this object during printing.
		/// </summary>
		/// <returns>A string representation of the int.</returns>
		public override string ToString()
		{
			return nValue.ToString();
		}

		/// <summary>
		/// Compares one RegInt object to another by comparing their values.
		/// </summary>
		public override int Compare(RegType rhs)
		{
			try
			{
				// The cast to RegInt below depends on CanCompare having accepted rhs. The explicit
				// throw in the else branch is caught by the catch block and wrapped a second time,
				// so the caller sees the comparison exception nested inside another.
				if (CanCompare(rhs))
					return nValue.CompareTo(((RegInt)rhs).nValue);
				else
					throw new InvalidRegisterComparisonException("An invalid register comparison was attempted");
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new InvalidRegisterComparisonException("An invalid register comparison was attempted", ex);
			}
		}

		/// <summary>
		/// Compares this RegInt object to a string version of an int by comparing their values.
		/// </summary>
		public override int Compare(string strValue)
		{
			try
			{
				// Device and register IDs are zero because the temporary exists only to parse and
				// compare. An unparsable string fails in the constructor as
				// RegisterCreationException, which is then wrapped again as
				// InvalidRegisterComparisonException.
				RegInt objReg = new RegInt(0, 0, strValue);
				return Compare(objReg);
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new InvalidRegisterComparisonException("An invalid register comparison was attempted", ex);
			}
		}
	}

	/// <summary>
	/// Represents register data of type long.
	/// </summary>
	[Serializable]
	public class RegLong : RegType
	{
		/// <summary>
		/// This member stores the device value. This object should be used to store the value
		/// of the device.
		/// </summary>
		protected long lValue;

		/// <summary>
		/// The default constructor.
		/// </summary>
		public RegLong() : base()
		{
			m_nRegTypeEnum	= RegTypeEnum.RegLong;
		}

		/// <summary>
		/// Parameterized constructor.
		/// </summary>
		/// <param name="nDeviceID">The device ID of the device to which this register belongs.</param>
		/// <param name="nRegisterID">The register ID of the register being specified.</param>
		/// <param name="lValue">The register value expressed as an long.</param>
		public RegLong(int nDeviceID, int nRegisterID, long lValue) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum	= RegTypeEnum.RegLong;
				this.lValue		= lValue;
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegLong register", ex);
			}
		}

		/// <summary>
		/// Accepts a string version of a long and converts it to a RegLong object.
		/// </summary>
		public RegLong(int nDeviceID, int nRegisterID, string strValue) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum	= RegTypeEnum.RegLong;
				// Convert.ToInt64 returns 0 for null. Non-numeric or out-of-range text, for
				// example "9223372036854775808", throws and is reported as
				// RegisterCreationException.
				lValue			= Convert.ToInt64(strValue);
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegLong register", ex);
			}
		}

		/// <summary>
		/// Accepts a RegLong object and converts it to a RegLong object. This constructor would be useful for
		///	creating an enumeration value of a RegLong object. The actual values of the enumeration would be
		/// just stock RegLong objects with no device ID or register ID. The would just be passed along
		/// with the object to be used. This constructor would just create an object that would be assocated
		/// with an actual device and register.
		/// </summary>
		public RegLong(int nDeviceID, int nRegisterID, RegLong objReg) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum	= RegTypeEnum.RegLong;
				lValue			= objReg.lValue;
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegLong register", ex);
			}
		}

		public override System.Type GetEncapsulatedType()
		{
			return lValue.GetType();
		}

		public long Value
		{
			get {return lValue;}
			set {lValue = value;}
		}

		/// <summary>
		/// Required to remedy a .NET oddity.
		/// 
		/// It seems that C# has decided that the expression object.GetType() should return
		/// the type of the object that's being overridden along with anything that overrides
		/// it. Since RegLong is derived from RegType, this makes it impossible to distinguish between
		/// one RegType object and another in a switch statement.
		/// </summary>
		public override System.Type GetType()
		{
			return typeof(RegLong);
		}

		/// <summary>
		/// Allows for a stream of this object during printing.
		/// </summary>
		/// <returns>A string representation of the long.</returns>
		public override string ToString()
		{
			return lValue.ToString();
		}

		/// <summary>
		/// Compares one RegLong object to another by comparing their values.
		/// </summary>
		public override int Compare(RegType rhs)
		{
			try
			{
				if (CanCompare(rhs))
					return lValue.CompareTo(((RegLong)rhs).lValue);
				else
					throw new InvalidRegisterComparisonException("An invalid register comparison was attempted");
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new InvalidRegisterComparisonException("An invalid register comparison was attempted", ex);
			}
		}

		/// <summary>
		/// Compares this RegLong object to a string version of a long by comparing their values.
		/// </summary>
		public override int Compare(string strValue)
		{
			try
			{
				// A temporary with zero IDs is used only for parsing, so unparsable text ends up
				// as a nested InvalidRegisterComparisonException.
				RegLong objReg = new RegLong(0, 0, strValue);
				return Compare(objReg);
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new InvalidRegisterComparisonException("An invalid register comparison was attempted", ex);
			}
		}
	}

	/// <summary>
	/// Represents register data of type double.
	/// </summary>
	[Serializable]
	public class RegDouble : RegType
	{
		/// <summary>
		/// The threshold at which this register is considered equal.
		/// </summary>
		private const double Epsilon			= 1e-7;
		
		/// <summary>
		/// This member stores the device value. This object should be used to store the value
		/// of the device.
		/// </summary>
		protected double dblValue;

		/// <summary>
		/// The default constructor.
		/// </summary>
		public RegDouble() : base()
		{
			m_nRegTypeEnum	= RegTypeEnum.RegDouble;
		}

		/// <summary>
		/// Parameterized constructor.
		/// </summary>
		/// <param name="nDeviceID">The device ID of the device to which this register belongs.</param>
		/// <param name="nRegisterID">The register ID of the register being specified.</param>
		/// <param name="dblValue">The register value expressed as an double.</param>
		public RegDouble(int nDeviceID, int nRegisterID, double dblValue) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum	= RegTypeEnum.RegDouble;
				this.dblValue	= dblValue;
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegDouble register", ex);
			}
		}

		/// <summary>
		/// Accepts a string version of a double and converts it to a RegDouble object.
		/// </summary>
		public RegDouble(int nDeviceID, int nRegisterID, string strValue) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum	= RegTypeEnum.RegDouble;
				dblValue		= Convert.ToDouble(strValue);
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegDouble register", ex);
			}
		}

		/// <summary>
		/// Accepts a RegDouble object and converts it to a RegDouble object. This constructor would be useful for
		///	creating an enumeration value of a RegDouble object. The actual values of the enumeration would be
		/// just stock RegDouble objects with no device ID or register ID. The would just be passed along
		/// with the object to be used. This constructor would just create an object that would be assocated
		/// with an actual device and register.
		/// </summary>
		public RegDouble(int nDeviceID, int nRegisterID, RegDouble objReg) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum	= RegTypeEnum.RegDouble;
				dblValue		= objReg.dblValue;
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegDouble register", ex);
			}
		}

		public override System.Type GetEncapsulatedType()
		{
			return dblValue.GetType();
		}

		public double Value
		{
			get {return dblValue;}
			set {dblValue = value;}
		}

		/// <summary>
		/// Required to remedy a .NET oddity.
		/// 
		/// It seems that C# has decided that the expression object.GetType() should return
		/// the type of the object that's being overridden along with anything that overrides
		/// it. Since RegDouble is derived from RegType, this makes it impossible to distinguish between
		/// one RegType object and another in a switch statement.
		/// </summary>
		public override System.Type GetType()
		{
			return typeof(RegDouble);
		}

		/// <summary>
		/// Allows for a stream of this object during printing.
		/// </summary>
		/// <returns>A string representation of the double.</returns>
		public override string ToString()
		{
			return dblValue.ToString();
		}

		/// <summary>
		/// Compares one RegDouble object to another by comparing their values.
		/// </summary>
		public override int Compare(RegType rhs)
		{
			try
			{
				if (CanCompare(rhs))
					return Math.Abs(dblValue - ((RegDouble)rhs).dblValue) <= Epsilon ? 0 : dblValue.CompareTo((double)((RegDouble)rhs).dblValue);
				else
					throw new InvalidRegisterComparisonException("An invalid register comparison was attempted");
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new InvalidRegisterComparisonException("An invalid register comparison was attempted", ex);
			}
		}

		/// <summary>
		/// Compares this RegDouble object to a string version of a double by comparing their values.
		/// </summary>
		public override int Compare(string strValue)
		{
			try
			{
				// The text is parsed with the current culture before comparing, so the string must
				// use this machine's decimal separator.
				RegDouble objReg = new RegDouble(0, 0, strValue);
				return Compare(objReg);
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new InvalidRegisterComparisonException("An invalid register comparison was attempted", ex);
			}
		}
	}

	/// <summary>
	/// Represents register data of type DateTime.
	/// </summary>
	[Serializable]
	public class RegDateTime : RegType
	{
		/// <summary>
		/// This member stores the device value. This object should be used to store the value
		/// of the device.
		/// </summary>
		protected DateTime dtmValue;

		/// <summary>
		/// The default constructor.
		/// </summary>
		public RegDateTime() : base()
		{
			m_nRegTypeEnum	= RegTypeEnum.RegDateTime;
		}

		/// <summary>
		/// Parameterized constructor.
		/// </summary>
		/// <param name="nDeviceID">The device ID of the device to which this register belongs.</param>
		/// <param name="nRegisterID">The register ID of the register being specified.</param>
		/// <param name="dtmValue">The register value expressed as an DateTime.</param>
		public RegDateTime(int nDeviceID, int nRegisterID, DateTime dtmValue) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum	= RegTypeEnum.RegDateTime;
				this.dtmValue	= dtmValue;
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegDateTime register", ex);
			}
		}

		/// <summary>
		/// Accepts a string version of a DateTime and converts it to a RegDateTime object.
		/// </summary>
		public RegDateTime(int nDeviceID, int nRegisterID, string strValue) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum	= RegTypeEnum.RegDateTime;
				// Convert.ToDateTime uses the current culture, so "01/02/2020" can mean either
				// January or February. Null gives DateTime.MinValue.
				dtmValue		= Convert.ToDateTime(strValue);
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegDateTime register", ex);
			}
		}

		/// <summary>
		/// Accepts a RegDateTime object and converts it to a RegDateTime object. This constructor would be useful for
		///	creating an enumeration value of a RegDateTime object. The actual values of the enumeration would be
		/// just stock RegDateTime objects with no device ID or register ID. The would just be passed along
		/// with the object to be used. This constructor would just create an object that would be assocated
		/// with an actual device and register.
		/// </summary>
		public RegDateTime(int nDeviceID, int nRegisterID, RegDateTime objReg) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum	= RegTypeEnum.RegDateTime;
				dtmValue		= objReg.dtmValue;
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegDateTime register", ex);
			}
		}

		public override System.Type GetEncapsulatedType()
		{
			return dtmValue.GetType();
		}

		public DateTime Value
		{
			get {return dtmValue;}
			set {dtmValue = value;}
		}

		/// <summary>
		/// Required to remedy a .NET oddity.
		/// </summary>
		public override System.Type GetType()
		{
			return typeof(RegDateTime);
		}

		/// <summary>
		/// Allows for a stream of this object during printing.
		/// </summary>
		/// <returns>A string representation of the DateTime.</returns>
		public override string ToString()
		{
			// The output format follows the current culture, so it may not parse back on a machine
			// with different settings.
			return dtmValue.ToString();
		}

		/// <summary>
		/// Compares one RegDateTime object to another by comparing their values.
		/// </summary>
		public override int Compare(RegType rhs)
		{
			try
			{
				if (CanCompare(rhs))
					return dtmValue.CompareTo(((RegDateTime)rhs).dtmValue);
				else
					throw new InvalidRegisterComparisonException("An invalid register comparison was attempted");
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new InvalidRegisterComparisonException("An invalid register comparison was attempted", ex);
			}
		}

		/// <summary>
		/// Compares this RegDateTime object to a string version of a DateTime by comparing their values.
		/// </summary>
		public override int Compare(string strValue)
		{
			try
			{
				RegDateTime objReg = new RegDateTime(0, 0, strValue);
				return Compare(objReg);
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new InvalidRegisterComparisonException("An invalid register comparison was attempted", ex);
			}
		}
	}

	/// <summary>
	/// Holds a register value as text. It has no string-parsing constructor because the value is
	/// already text.
	/// </summary>
	[Serializable]
	public class RegString : RegType
	{
		protected string strValue;

		public RegString() : base()
		{
			m_nRegTypeEnum	= RegTypeEnum.RegString;
		}

		public RegString(int nDeviceID, int nRegisterID, string strValue) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum	= RegTypeEnum.RegString;
				this.strValue	= strValue;
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegString register", ex);
			}
		}

		public RegString(int nDeviceID, int nRegisterID, RegString objReg) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum	= RegTypeEnum.RegString;
				strValue		= objReg.strValue;
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegString register", ex);
			}
		}

		public override System.Type GetEncapsulatedType()
		{
			// Throws NullReferenceException when the value is null, for example after the default
			// constructor.
			return strValue.GetType();
		}

		public string Value
		{
			get {return strValue;}
			set {strValue = value;}
		}

		public override System.Type GetType()
		{
			return typeof(RegString);
		}

		public override string ToString()
		{
			// Can return null when no value has been set.
			return strValue;
		}

		public override int Compare(RegType rhs)
		{
			try
			{
				if (CanCompare(rhs))
					return strValue.CompareTo(((RegString)rhs).strValue);
				else
					throw new InvalidRegisterComparisonException("An invalid register comparison was attempted");
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new InvalidRegisterComparisonException("An invalid register comparison was attempted", ex);
			}
		}

		public override int Compare(string strValue)
		{
			try
			{
				// The temporary keeps whatever text is given, including null. It is never parsed,
				// so only the comparison itself can fail.
				RegString objReg = new RegString(0, 0, strValue);
				return Compare(objReg);
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new InvalidRegisterComparisonException("An invalid register comparison was attempted", ex);
			}
		}
	}

	/// <summary>
	/// Holds a register flag. Its subclasses change only the displayed text.
	/// </summary>
	[Serializable]
	public class RegBool : RegType
	{
		protected bool bValue;

		public RegBool() : base()
		{
			m_nRegTypeEnum	= RegTypeEnum.RegBool;
		}

		public RegBool(int nDeviceID, int nRegisterID, bool bValue) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum		= RegTypeEnum.RegBool;
				this.bValue			= bValue;
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegBool register", ex);
			}
		}

		public RegBool(int nDeviceID, int nRegisterID, string strValue) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum		= RegTypeEnum.RegBool;
				// Convert.ToBoolean accepts only "True" or "False", ignoring case and surrounding
				// whitespace, and gives false for null. Text such as "1" or "On" throws.
				bValue				= Convert.ToBoolean(strValue);
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegBool register", ex);
			}
		}

		public RegBool(int nDeviceID, int nRegisterID, RegBool objReg) : base(nDeviceID, nRegisterID)
		{
			try
			{
				m_nRegTypeEnum		= RegTypeEnum.RegBool;
				bValue				= objReg.bValue;
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new RegisterCreationException("An error occurred creating a RegBool register", ex);
			}
		}

		public override System.Type GetEncapsulatedType()
		{
			return bValue.GetType();
		}

		public bool Value
		{
			get {return bValue;}
			set {bValue = value;}
		}

		public override System.Type GetType()
		{
			return typeof(RegBool);
		}

		public override string ToString()
		{
			return bValue.ToString();
		}

		public override int Compare(RegType rhs)
		{
			try
			{
				// Unlike the other types there is no CanCompare check. Any RegBool subclass casts
				// successfully, so an On/Off flag can be compared with an Active/Inactive one. A
				// non-bool register is wrapped as InvalidRegisterComparisonException through the
				// failed cast. false sorts before true.
				return bValue.CompareTo(((RegBool)rhs).bValue);
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new InvalidRegisterComparisonException("An invalid register comparison was attempted", ex);
			}
		}

		public override int Compare(string strValue)
		{
			try
			{
				// This temporary reuses this register's IDs, unlike the zero IDs used by the other
				// types.
				RegBool objReg = new RegBool(this.DeviceID, this.RegisterID, strValue);
				return Compare(objReg);
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new InvalidRegisterComparisonException("An invalid register comparison was attempted", ex);
			}
		}
	}

	/// <summary>
	/// A flag displayed as Active or Inactive. It has no string constructor, so the text it prints
	/// cannot be read back through this type.
	/// </summary>
	[Serializable]
	public class RegBoolActive : RegBool
	{
		public RegBoolActive(int nDeviceID, int nRegisterID, bool bValue) : base(nDeviceID, nRegisterID, bValue)
		{
			// Set after the base constructor, overwriting the RegBool kind the base stored.
			m_nRegTypeEnum	= RegTypeEnum.RegBoolActive;
		}

		public RegBoolActive(int nDeviceID, int nRegisterID, RegBoolActive objReg) : base(nDeviceID, nRegisterID, objReg.bValue)
		{
			m_nRegTypeEnum	= RegTypeEnum.RegBoolActive;
		}

		public override System.Type GetType()
		{
			return typeof(RegBoolActive);
		}

		public override string ToString()
		{
			return bValue == true ? "Active" : "Inactive";
		}
	}

	/// <summary>
	/// A flag displayed as On or Off. The string form "On" is not accepted by the inherited
	/// Compare(string), which parses with Convert.ToBoolean.
	/// </summary>
	[Serializable]
	public class RegBoolOnOff : RegBool
	{
		public RegBoolOnOff(int nDeviceID, int nRegisterID, bool bValue) : base(nDeviceID, nRegisterID, bValue)
		{
			// Overwrites the RegBool kind set by the base constructor.
			m_nRegTypeEnum	= RegTypeEnum.RegBoolOnOff;
		}

		public RegBoolOnOff(int nDeviceID, int nRegisterID, RegBoolOnOff objReg) : base(nDeviceID, nRegisterID, objReg.bValue)
		{
			m_nRegTypeEnum	= RegTypeEnum.RegBoolOnOff;
		}

		public override System.Type GetType()
		{
			return typeof(RegBoolOnOff);
		}

		public override string ToString()
		{
			return bValue == true ? "On" : "Off";
		}
	}

	/// <summary>
	/// Represents register data held as an array of objects.
	/// </summary>
	[Serializable]
	public class RegArray : RegType
	{
		/// <summary>
		/// This member stores the device value. The device array is represented as an
		/// object array to support primitives and complex types.
		/// </summary>
		protected object[] aValue;

		/// <summary>
		/// The parameterized constructor.
		/// </summary>
		/// <param name="nDeviceID">The device ID of the device to which this register belongs.</param>
		/// <param name="nRegisterID">The register ID of the register being specified.</param>
		/// <param name="objArray">The register value expressed as an object array.</param>
		public RegArray(int nDeviceID, int nRegisterID, object[] objArray) : base(nDeviceID, nRegisterID)
		{
			m_nRegTypeEnum	= RegTypeEnum.RegArray;
			// Stores the caller's array reference itself, so later changes to that array are
			// visible here.
			aValue			= objArray;
		}

		/// <summary>
		/// Accessor function to return the type of the encapsulated element associated
		/// with this object.
		/// </summary>
		public override System.Type GetEncapsulatedType()
		{
			// Reports the array's runtime type, for example object[] or int[]. Compare uses this
			// to tell arrays apart.
			return aValue.GetType();
		}

		/// <summary>
		/// Accessor function to return the register value to derived classes.
		/// </summary>
		public object[] Value
		{
			get {return aValue;}
			set {aValue = value;}
		}

		/// <summary>
		/// Compares two arrays of objects together to determine if they are equal or not. This operator
		/// will fail on arrays of complex types. The elements of the array are only compared via '!=' and
		/// will not call overloaded Equals methods.
		/// </summary>
		/// <param name="rhs">Register to compare this register with.</param>
		/// <returns>The comparison of the lengths when they differ, otherwise -1 for not equal, 0 for equal.</returns>
		public override int Compare(RegType rhs)
		{
			try
			{
				// When the element types differ but the lengths are equal, this returns -1, not
				// equal. The cast throws for a non-array rhs, which is wrapped.
				if (aValue.Length != ((RegArray)rhs).aValue.Length)
					return aValue.Length.CompareTo(((RegArray)rhs).aValue.Length);
				if (GetEncapsulatedType() != rhs.GetEncapsulatedType())
					return -1;
				for (int n = 0; n < aValue.Length; n++)
				{
					// The != compares object references, so boxed values are unequal even when
					// they hold the same number; boxed 5 and boxed 5 give -1. Only the same
					// instances or nulls match, and an unequal element always gives -1 whatever
					// the order.
					if (aValue.GetValue(n) != ((RegArray)rhs).aValue.GetValue(n))
						return -1;
				}
				return 0;
			}
			catch(Exception ex)
			{
				// Rethrow the exception.
				throw new InvalidRegisterComparisonException("An invalid register comparison was attempted", ex);
			}
		}

		/// <summary>
		/// Array registers cannot be compared with a string; this always throws.
		/// </summary>
		public override int Compare(string strValue)
		{
			throw new InvalidRegisterComparisonException("An invalid register comparison was attempted");
		}

		/// <summary>
		/// Required due to the fact that deriving from RegType causes .NET to not differentiate
		/// between RegType and its subclasses during run time type determination via GetType().
		/// </summary>
		/// <returns>The dynamial type of this object.</returns>
		public override System.Type GetType()
		{
			return typeof(RegArray);
		}
	}

	/// <summary>
	/// Defines an object to be used as a placeholder for registers that need to be
	/// represented by a Register specialization but have no device value associated
	/// with them. Useful when other object deserializing a Register object are
	/// able to find the type stored in the serialization stream.
	/// </summary>
	[Serializable]
	public class RegNotAvailable : RegType
	{
		/// <summary>
		/// The parameterized constructor.
		/// </summary>
		/// <param name="nDeviceID">The device ID of the device to which this register belongs.</param>
		/// <param name="nRegisterID">The register ID of the register being specified.</param>
		public RegNotAvailable(int nDeviceID, int nRegisterID) : base(nDeviceID, nRegisterID)
		{
			m_nRegTypeEnum	= RegTypeEnum.RegNotAvailable;
			// strLabel is inherited; the fixed text is set because this register has no real name.
			strLabel		= "Register name not available";
		}

		/// <summary>
		/// Compares this register with another register of the same type.
		/// </summary>
		/// <param name="rhs">Register to compare this register with.</param>
		/// <returns>0 for equal.</returns>
		public override int Compare(RegType rhs)
		{
			// Any two not-available registers are equal whatever their device or register IDs. A
			// null rhs throws NullReferenceException unwrapped.
			if (this.GetType() == rhs.GetType())
				return 0;
			else
				throw new InvalidRegisterComparisonException("An invalid register comparison was attempted");
		}

		/// <summary>
		/// Compares this register with the "N/A" string.
		/// </summary>
		/// <param name="strValue">String to compare this register with.</param>
		/// <returns>0 for equal.</returns>
		public override int Compare(string strValue)
		{
			// The match is exact and case-sensitive, so "n/a" throws rather than returning
			// nonzero.
			if (strValue == "N/A")
				return 0;
			else
				throw new InvalidRegisterComparisonException("An invalid register comparison was attempted");
		}

		/// <summary>
		/// Required due to the fact that deriving from RegType causes .NET to not differentiate
		/// between RegType and its subclasses during run time type determination via GetType().
		/// </summary>
		/// <returns>The dynamial type of this object.</returns>
		public override System.Type GetType()
		{
			return typeof(RegNotAvailable);
		}

		public override System.Type GetEncapsulatedType()
		{
			// Reports string because the only value it exposes is the "N/A" text.
			return typeof(string);
		}

		public string Value
		{
			get {return "N/A";}
		}

		public override string ToString()
		{
			return "N/A";
		}
	}
}
