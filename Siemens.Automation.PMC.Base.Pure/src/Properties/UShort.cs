using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// An unsigned 16-bit property: one word, two crumbs.
	/// </summary>
	[DataContract(Name = "UShort")]
	public class UShort : Property
	{
		public override ushort[] TransportValue
		{
			get { return TransportValueUShort; }
			set { TransportValueUShort = value; }
		}

		public override byte[] Crumbs
		{
			get { return CrumbsUShort; }
			set { CrumbsUShort = value; }
		}

		public override int CrumbCount
		{
			get { return 2; }
		}

		protected override void Init()
		{
			PropertyType = typeof(ushort);
			ColumnType = typeof(string);
		}

		public override object CrumbsToValue(byte[] crumbs)
		{
			return CrumbsToUShort(crumbs);
		}
	}

	/// <summary>
	/// The profile identifier of the I&amp;M 0 data.
	/// </summary>
	[DataContract(Name = "ProfileIdentifier")]
	public class ProfileIdentifier : UShort
	{
	}

	/// <summary>
	/// The version of the I&amp;M data.
	/// </summary>
	[DataContract(Name = "IMVersion")]
	public class IMVersion : UShort
	{
	}

	/// <summary>
	/// The I&amp;M records the device supports.
	/// </summary>
	[DataContract(Name = "IMSupportedData")]
	public class IMSupportedData : UShort
	{
	}
}
