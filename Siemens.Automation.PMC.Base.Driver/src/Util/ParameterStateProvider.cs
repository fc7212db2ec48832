/*
 * Holds the validation state of one device parameter: a state value, a range of bounds or allowed
 * values, and a range type. The checks read the parameter's Value, PropertyType and
 * PropertyTypeCode. SetRange stores the range that IsRangeValid checks against, and ClearRange
 * removes it. IsRangeValid picks the check: an enum property gets an interval check on its
 * underlying integer type. Any other property is checked against an allowed-values list or a
 * min/max pair, as the range type reported by the parameter's StateProvider says. IsTypeValid
 * checks only whether the value can be taken as the property's type, and does not look at the
 * range.
 */
using System;

using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Base.Driver.Util {
    /// <summary>
    /// Standard Implementation of IParameterStateProvider
    /// </summary>
    [Serializable]
    public class ParameterStateProvider : IParameterStateProvider {

        #region Fields

        /// <summary>
        /// The connected Parameter
        /// </summary>
        protected IDeviceParameter parameter;

        /// <summary>
        /// Current state
        /// </summary>
        protected ParameterState state;

        /// <summary>
        /// Current Value Range
        /// </summary>
        protected Object[] range;

        /// <summary>
        /// Type of current range
        /// </summary>
        protected RangeType rangeType = RangeType.Interval;

        #endregion Fields

        /// <summary>
        /// An instance built this way has no parameter, so any check that reaches the parameter
        /// throws or returns false.
        /// </summary>
        private ParameterStateProvider() {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parameter">Connected Parameter</param>
        public ParameterStateProvider(IDeviceParameter parameter) {
            // The parameter is not checked for null here. A null parameter only shows up once a
            // range is set and IsRangeValid runs.
            this.parameter = parameter;
        }

        #region Methods

        /// <summary>
        /// Checks if the value is a member of the valid range
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsRangeValidSimpleImpl() {
            // Any conversion failure becomes false. For example, the string "abc" for an Int32
            // property throws FormatException, and the method returns false.
            try {
                bool retVal = false;
                // Stays null for type codes not handled below, such as Decimal or Object, so the
                // loop never matches and the result is false.
                Object valToTest = null;
                // Converts the value to the exact CLR type of the property, because Equals on a
                // boxed number is false across types. With an Int16 property and Value as int 5,
                // the value becomes short 5. It then matches range {(short)1,(short)5} but not
                // range {1,5} made of ints.
                switch (this.parameter.PropertyTypeCode) {
                    case TypeCode.Boolean:
                        valToTest = Convert.ToBoolean(this.parameter.Value);
                        break;
                    case TypeCode.Byte:
                        valToTest = Convert.ToByte(this.parameter.Value);
                        break;
                    case TypeCode.Char:
                        valToTest = Convert.ToChar(this.parameter.Value);
                        break;
                    case TypeCode.DateTime:
                        valToTest = Convert.ToDateTime(this.parameter.Value);
                        break;
                    case TypeCode.Double:
                        valToTest = Convert.ToDouble(this.parameter.Value);
                        break;
                    case TypeCode.Int16:
                        valToTest = Convert.ToInt16(this.parameter.Value);
                        break;
                    case TypeCode.Int32:
                        valToTest = Convert.ToInt32(this.parameter.Value);
                        break;
                    case TypeCode.Int64:
                        valToTest = Convert.ToInt64(this.parameter.Value);
                        break;
                    case TypeCode.SByte:
                        valToTest = Convert.ToSByte(this.parameter.Value);
                        break;
                    case TypeCode.Single:
                        valToTest = Convert.ToSingle(this.parameter.Value);
                        break;
                    case TypeCode.String:
                        valToTest = Convert.ToString(this.parameter.Value);
                        break;
                    case TypeCode.UInt16:
                        valToTest = Convert.ToUInt16(this.parameter.Value);
                        break;
                    case TypeCode.UInt32:
                        valToTest = Convert.ToUInt32(this.parameter.Value);
                        break;
                    case TypeCode.UInt64:
                        valToTest = Convert.ToUInt64(this.parameter.Value);
                        break;
                    default:
                        break;
                }

                // An empty range gives false. A null element in the range throws
                // NullReferenceException inside Equals, and the catch turns that into false.
                for (int i = 0; i < this.range.Length; i++) {
                    if (valToTest != null) {
                        if (this.range[i].Equals(valToTest)) {
                            retVal = true;
                            break;
                        }
                    }
                }
                return retVal;
            } catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Checks if the value is part of the valid range
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsRangeValidIntervalImpl() {
            try {
                Object val = this.parameter.Value;
                // Only the first two entries are used, as min and max, and later entries are
                // ignored. A range with fewer than two entries throws IndexOutOfRangeException,
                // which is caught and gives false.
                Object min = this.range[0];
                Object max = this.range[1];

                // Each bound is unboxed with a direct cast, so it must be boxed as exactly the
                // property's type, while the value goes through Convert. Example: an Int32
                // property, range {0,100} and Value "42" gives 42, which lies within the bounds,
                // so the result is true. Range {0L,100L} throws InvalidCastException instead, and
                // the result is false.
                switch (this.parameter.PropertyTypeCode) {
                    // Booleans are ordered with false before true, so range {false, true} accepts
                    // both values.
                    case TypeCode.Boolean:
                        Boolean bMin = Convert.ToBoolean(min);
                        Boolean bMax = Convert.ToBoolean(max);
                        Boolean bVal = Convert.ToBoolean(val);
                        return (bVal.CompareTo(bMin) >= 0 && bVal.CompareTo(bMax) <= 0);
                    case TypeCode.Byte:
                        Byte bytMin = (Byte)min;
                        Byte bytMax = (Byte)max;
                        Byte bytVal = Convert.ToByte(val);
                        return ((bytVal >= bytMin) && (bytVal <= bytMax));
                    case TypeCode.Char:
                        Char chMin = (Char)min;
                        Char chMax = (Char)max;
                        Char chVal = Convert.ToChar(val);
                        // Characters are compared by their numeric code. For example, 'b' (98)
                        // lies within 'a' (97) and 'z' (122).
                        return (Convert.ToInt32(chVal) >= Convert.ToInt32(chMin) && Convert.ToInt32(chVal) <= Convert.ToInt32(chMax));
                    case TypeCode.DateTime:
                        DateTime dtMin = (DateTime)min;
                        DateTime dtMax = (DateTime)max;
                        DateTime dtVal = Convert.ToDateTime(val);
                        return (dtVal.CompareTo(dtMin) >= 0 && dtVal.CompareTo(dtMax) <= 0);
                    case TypeCode.Double:
                        Double dMin = (Double)min;
                        Double dMax = (Double)max;
                        Double dVal = Convert.ToDouble(val);
                        // A NaN value fails both comparisons, so it is never in range.
                        return (dVal >= dMin && dVal <= dMax);
                    case TypeCode.Int16:
                        Int16 i16Min = (Int16)min;
                        Int16 i16Max = (Int16)max;
                        Int16 i16Val = Convert.ToInt16(val);
                        return ((i16Val >= i16Min) && (i16Val <= i16Max));
                    case TypeCode.Int32:
                        Int32 i32Min = (Int32)min;
                        Int32 i32Max = (Int32)max;
                        Int32 i32Val = Convert.ToInt32(val);
                        return ((i32Val >= i32Min) && (i32Val <= i32Max));
                    case TypeCode.Int64:
                        Int64 i64Min = (Int64)min;
                        Int64 i64Max = (Int64)max;
                        Int64 i64Val = Convert.ToInt64(val);
                        return ((i64Val >= i64Min) && (i64Val <= i64Max));
                    case TypeCode.Single:
                        Single sniMin = (Single)min;
                        Single sniMax = (Single)max;
                        Single sniVal = Convert.ToSingle(val);
                        return (sniVal >= sniMin && sniVal <= sniMax);
                    case TypeCode.String:
                        String strMin = (String)min;
                        String strMax = (String)max;
                        String strVal = Convert.ToString(val);
                        // String.Compare with two arguments uses the current culture, so the
                        // ordering can depend on the culture of the thread. For example, "b" lies
                        // within {"a","c"}.
                        return (String.Compare(strVal, strMin) >= 0 && String.Compare(strVal, strMax) <= 0);
                    case TypeCode.UInt16:
                        UInt16 ui16Min = (UInt16)min;
                        UInt16 ui16Max = (UInt16)max;
                        UInt16 ui16Val = Convert.ToUInt16(val);
                        return ((ui16Val >= ui16Min) && (ui16Val <= ui16Max));
                    case TypeCode.UInt32:
                        UInt32 ui32Min = (UInt32)min;
                        UInt32 ui32Max = (UInt32)max;
                        UInt32 ui32Val = Convert.ToUInt32(val);
                        return ((ui32Val >= ui32Min) && (ui32Val <= ui32Max));
                    case TypeCode.UInt64:
                        UInt64 ui64Min = (UInt64)min;
                        UInt64 ui64Max = (UInt64)max;
                        UInt64 ui64Val = Convert.ToUInt64(val);
                        return ((ui64Val >= ui64Min) && (ui64Val <= ui64Max));
                    // Type codes such as Decimal or Object have no interval check and are always
                    // reported as out of range.
                    default:
                        return false;
                }
            } catch (InvalidCastException) {
                return false;
            } catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Checks if the value is a member of the valid range
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsEnumRangeValidImpl() {
            // Unlike the other two range checks, this one has no try/catch, so a failing
            // conversion or a short range throws to the caller of IsRangeValid.
            IDeviceParameter paramIntf = this.parameter;
            Type t = Enum.GetUnderlyingType(paramIntf.PropertyType);
            bool isInRange = false;
            // Only the enum's underlying integer type picks the branch, not the enum type itself.
            switch (Type.GetTypeCode(t)) {
                case TypeCode.Int16:
                case TypeCode.Int32:
                    // Int16 and Int32 use Convert, so the value and bounds may be enum members or
                    // any convertible number. Example: Value as an enum member with number 2 and
                    // range {0,3} gives 0 <= 2 <= 3, which is true.
                    Int32 test = Convert.ToInt32(paramIntf.Value);
                    Int32 min = Convert.ToInt32(this.range[0]);
                    Int32 max = Convert.ToInt32(this.range[1]);
                    isInRange = ((test >= min) && (test <= max));
                    break;
                case TypeCode.Int64:
                    // Int64, UInt32, UInt64 and Byte use direct unboxing. A value or bound boxed
                    // as a different integer type throws InvalidCastException to the caller.
                    Int64 test64 = (Int64)paramIntf.Value;
                    Int64 min64 = (Int64)this.range[0];
                    Int64 max64 = (Int64)this.range[1];
                    isInRange = ((test64 >= min64) && (test64 <= max64));
                    break;
                case TypeCode.UInt32:
                    UInt32 testUint32 = (UInt32)paramIntf.Value;
                    UInt32 minU32 = (UInt32)this.range[0];
                    UInt32 maxU32 = (UInt32)this.range[1];
                    isInRange = ((testUint32 >= minU32) && (testUint32 <= maxU32));
                    break;
                case TypeCode.UInt64:
                    UInt64 testUint64 = (UInt64)paramIntf.Value;
                    UInt64 minU64 = (UInt64)this.range[0];
                    UInt64 maxU64 = (UInt64)this.range[1];
                    isInRange = ((testUint64 >= minU64) && (testUint64 <= maxU64));
                    break;
                case TypeCode.Byte:
                    Byte testByte = (Byte)paramIntf.Value;
                    Byte minByte = (Byte)this.range[0];
                    Byte maxByte = (Byte)this.range[1];
                    isInRange = ((testByte >= minByte) && (testByte <= maxByte));
                    break;
                // Enums based on SByte or UInt16 land here and are always reported as out of
                // range.
                default:
                    break;
            }
            return isInRange;
        }

        /// <summary>
        /// Check if the Value is of the same type as the parameter type // or can be casted to the parameter type
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsTypeValidImpl(bool strict) {
            try {
                if (this.parameter.PropertyType.IsEnum) {
                    // Test if value is a member of the enum
                    if (strict) {
                        // With strict set, the runtime type must equal the enum type, so a plain
                        // int 2 fails even if 2 is a defined member. A null Value makes
                        // GetTypeArray throw, which the catch turns into false.
                        Type[] types = Type.GetTypeArray(new object[] { this.parameter.Value });
                        if (types[0].Equals(this.parameter.PropertyType) == false) {
                            return false;
                        }
                    }

                    // Enum.IsDefined accepts an enum value, a number of the underlying type, or a
                    // member name. A number of another integer type throws ArgumentException,
                    // which is caught and gives false.
                    bool isDefined = Enum.IsDefined(this.parameter.PropertyType, this.parameter.Value);
                    if (isDefined == false) {
                        // When IsDefined is false, the value is turned into text and parsed.
                        // Enum.Parse also accepts comma-separated names and numeric text, so "Red,
                        // Blue" or an undefined number such as 7 still returns true here.
                        String test = (String)Convert.ChangeType(this.parameter.Value, typeof(String));
                        Object parsed = Enum.Parse(this.parameter.PropertyType, test);
                        // Enum.Parse either returns a value or throws, so this is true whenever
                        // parsing succeeds.
                        return parsed != null;
                    }
                    return isDefined;
                } else {
                    // For a non-enum type, success is only whether ChangeType converts without
                    // throwing. For example, "12" to Int32 is true, "x" throws FormatException and
                    // gives false, and null to a value type throws InvalidCastException and gives
                    // false.
                    Object test = Convert.ChangeType(this.parameter.Value, this.parameter.PropertyType);
                    return true;
                }
            } catch (InvalidCastException) {
                return false;
            } catch (Exception) {
                return false;
            }
        }

        #endregion Methods

        #region IParameterStateProvider-Implementation

        /// <summary>
        /// Gets/Sets the current state
        /// </summary>
        public virtual ParameterState State {
            get { return state; }
            // Plain storage: setting the state does no checking and raises nothing.
            set { state = value; }
        }

        /// <summary>
        /// Sets the value range
        /// </summary>
        /// <param name="borders"></param>
        public virtual void SetRange(params Object[] borders) {
            // The bounds are copied, so later changes to the caller's array do not affect the
            // range. SetRange() with no arguments stores an empty array rather than null, so range
            // checks then return false instead of true. Passing a null array throws.
            this.range = new Object[borders.Length];
            borders.CopyTo(this.range, 0);
        }

        /// <summary>
        /// Clear the value range
        /// </summary>
        public virtual void ClearRange() {
            // With no range, IsRangeValid accepts every value.
            this.range = null;
        }

        /// <summary>
        /// Check if the current Value is a valid according to the range
        /// </summary>
        /// <returns></returns>
        public virtual bool IsRangeValid() {
            // A missing range means no limit, and the parameter is not touched.
            if (range == null) {
                return true;
            }

            // An enum property is checked as an interval whatever the range type says.
            bool test = this.parameter.PropertyType.IsEnum;
            if (test == false) {
                // The range type comes from the parameter's StateProvider, not from this
                // instance's rangeType field.
                switch (this.parameter.StateProvider.RangeType) {
                    case RangeType.Simple:
                    case RangeType.Explicit:
                        // Simple and Explicit both mean the value must equal one entry of the
                        // range.
                        return this.IsRangeValidSimpleImpl();
                    case RangeType.Interval:
                    case RangeType.Range:
                        // Interval and Range both mean range[0] <= value <= range[1].
                        return this.IsRangeValidIntervalImpl();
                    default:
                        return false;
                }
            } else if (test == true) {
                return this.IsEnumRangeValidImpl();
            } else {
                return false;
            }
        }

        /// <summary>
        /// Check if the Value is of the same type as the parameter type // or can be casted to the parameter type
        /// </summary>
        public virtual bool IsTypeValid() {
            // Non-strict: for enums, a value of another type passes if it names or numbers a
            // member.
            return this.IsTypeValidImpl(false);
        }

        /// <summary>
        /// Check if the Value is of the same type as the parameter type
        /// </summary>
        /// <param name="strict">if true, no cast is allowed</param>
        public virtual bool IsTypeValid(bool strict) {
            // With strict set, only enum properties get stricter, because non-enum properties
            // always go through ChangeType.
            return this.IsTypeValidImpl(strict);
        }

        /// <summary>
        /// The Range Type
        /// </summary>
        public virtual RangeType RangeType {
            // New instances start with Interval, so an unset range type means a min/max check.
            get { return rangeType; }
            set { rangeType = value; }
        }

        #endregion IParameterStateProvider-Implementation

        #region IParameterStateProvider-Properties

        /// <summary>
        /// Gets the range
        /// </summary>
        public virtual object[] Range {
            get {
                // Returns the stored array itself, not a copy, so changing its elements changes
                // the range used by later checks.
                return this.range;
            }
        }

        #endregion IParameterStateProvider-Properties
    }
}
