/*
 * Abstract base for registers identified by device and register ID, whose equality and ordering
 * are left to each subclass's Compare. Equals, ==, != and the relational operators all route
 * through Compare. Equals turns an InvalidRegisterComparisonException into false, while the
 * operators let any exception from Compare propagate.
 */
using System;

namespace Siemens.Automation.PMC.Driver.SEA.Common
{

	#region RegType Class
	/// <summary>
	/// Base class of all register types. Registers are compared by the type they encapsulate.
	/// </summary>
	[Serializable] public abstract class RegType
	{
		protected int nDeviceID;
		protected int nRegisterID;
		protected string strLabel;
		protected RegTypeEnum m_nRegTypeEnum;

		#region Abstract methods
		public abstract Type GetEncapsulatedType();
		public abstract int Compare(RegType rhs);
		public abstract int Compare(string strValue);
		/// <summary>
		/// Declared with new, this hides object.GetType: calls through a RegType reference reach
		/// the subclass override, but calls through an object reference still return the runtime
		/// type.
		/// </summary>
		public new abstract Type GetType();
		#endregion

		#region Constructors
		public RegType()
		{
		}
		public RegType(int nDeviceID, int nRegisterID)
		{
			try
			{
				this.nDeviceID = nDeviceID;
				this.nRegisterID = nRegisterID;
			}
			catch(Exception e)
			{
				throw new RegisterCreationException("An error occurred creating a RegType register", e);
			}
		}
		#endregion

		#region Object overrides
		public override int GetHashCode()
		{
			// Equality is defined by Compare, so no value-based hash is available at this level.
			return 0;
		}
		public override bool Equals(object obj)
		{
			RegType rhs = obj as RegType;
			// Casting to object skips the overloaded == operator, which would otherwise call
			// Compare on a null operand.
			if ((object)rhs == null)
				return false;
			try
			{
				// A register whose Compare rejects an incompatible register yields false here
				// rather than throwing.
				return (Compare(rhs) == 0);
			}
			catch(InvalidRegisterComparisonException)
			{
				return false;
			}
		}
		public override string ToString()
		{
			return "";
		}
		#endregion

		#region Comparision methods and operators
		/// <summary>
		/// Two registers can be compared if they encapsulate the same type.
		/// </summary>
		public virtual bool CanCompare(RegType objReg)
		{
			try
			{
				// Any exception raised here, including one from a null objReg, makes CanCompare
				// return false.
				if (GetEncapsulatedType() == objReg.GetEncapsulatedType())
					return true;
				return false;
			}
			catch(Exception)
			{
				return false;
			}
		}
		public static bool operator ==(RegType lhs, RegType rhs)
		{
			if (((object)lhs == null) || ((object)rhs == null))
			{
				// Two nulls count as equal, and a null against a non-null register counts as
				// unequal, without calling Compare.
				if ((object)lhs == (object)rhs)
					return true;
				return false;
			}
			return (lhs.Compare(rhs) == 0);
		}
		public static bool operator !=(RegType lhs, RegType rhs)
		{
			if (((object)lhs == null) || ((object)rhs == null))
			{
				if ((object)lhs == (object)rhs)
					return false;
				return true;
			}
			return !(lhs.Compare(rhs) == 0);
		}
		public static bool operator >(RegType lhs, RegType rhs)
		{
			// Unlike == and !=, the ordering operators have no null guard, so a null lhs fails on
			// the Compare call.
			return (lhs.Compare(rhs) > 0);
		}
		public static bool operator >=(RegType lhs, RegType rhs)
		{
			return (lhs.Compare(rhs) >= 0);
		}
		public static bool operator <(RegType lhs, RegType rhs)
		{
			return (lhs.Compare(rhs) < 0);
		}
		public static bool operator <=(RegType lhs, RegType rhs)
		{
			return (lhs.Compare(rhs) <= 0);
		}
		#endregion

		#region Properties
		public int DeviceID
		{
			get { return nDeviceID; }
			set { nDeviceID = value; }
		}
		public int RegisterID
		{
			get { return nRegisterID; }
			set { nRegisterID = value; }
		}
		public string Label
		{
			get { return strLabel; }
			set { strLabel = value; }
		}
		public RegTypeEnum RegTypeEnum
		{
			get { return m_nRegTypeEnum; }
			set { m_nRegTypeEnum = value; }
		}
		#endregion
	}
	#endregion
}
