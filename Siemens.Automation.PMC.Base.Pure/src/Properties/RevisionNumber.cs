using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using System.Xml.Schema;
using log4net;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Type converter for revision number properties.
	/// </summary>
	public class RevisionNumberTypeConverter : PropertyTypeConverter
	{
		#region RevisionNumberTypeConverter ctor...

		public RevisionNumberTypeConverter()
			: base()
		{
		}

		#endregion
	}

	/// <summary>
	/// Property holding a revision number shown as a prefix character followed by three numbers.
	/// </summary>
	[DataContract(Name = "RevisionNumber")]
	public class RevisionNumber : Property
	{
		#region TransportValue
		[XmlIgnore] // only for serializing
		[Browsable(false)] // only for testing
		public override ushort[] TransportValue
		{
			get { return this.TransportValueUInt32; }
			set { this.TransportValueUInt32 = value; }
		}
		#endregion

		#region Crumbs
		[XmlIgnore] // only for serializing
		[Browsable(false)] // only for testing
		public override byte[] Crumbs
		{
			get { return this.CrumbsUInt32; }
			set { this.CrumbsUInt32 = value; }
		}
		#endregion

		#region CrumbCount
		[XmlIgnore] // only for serializing
		[Browsable(false)] // only for testing
		public override int CrumbCount
		{
			// Four crumbs, one for each byte of the UInt32 value.
			get { return 4; }
		}
		#endregion

		#region protected methods init

		protected override void Init()
		{
			PropertyType = typeof(UInt32);             // 'real' value
			ColumnType = typeof(string);               // 'showed' value
		}

		#endregion

		#region methods converting

		/// <summary>
		/// B3 is printed as a character and B2, B1, B0 as decimal numbers. For example, bytes 86,
		/// 1, 2, 3 give "V1.2.3".
		/// </summary>
		public static string ConvertToVersionString(int value)
		{
			Union u = new Union();
			u.Int = value;
			string retVal = string.Format("{0}{1}.{2}.{3}", (char)u.B3, u.B2, u.B1, u.B0);

			return retVal;
		}
		public override string ConvertToString(object value)
		{
			return ConvertToVersionString(Convert.ToInt32(value));
		}

		public override object ConvertFromString(string text)
		{
			string myErrMsg = null;
			return ConvertFromString(text, out myErrMsg);
		}

		public override object ConvertFromString(string text, out string errMsg)
		{
			Union value = new Union();
			bool succeeded;
			// The expected text is one prefix character followed by three dot-separated numbers
			// from 0 to 255, e.g. "V1.2.3". A wrong dot count or a part that is empty, non-numeric
			// or out of range produces errMsg.
			string[] vs = text.Split(new char[] { '.' });
			if (vs.Length != 3)
			{
				succeeded = false;
			}
			else
			{
				try
				{
					value.B3 = Convert.ToByte(vs[0].Substring(0, 1)[0]);

					value.B2 = Convert.ToByte(vs[0].Substring(1));
					value.B1 = Convert.ToByte(vs[1]);
					value.B0 = Convert.ToByte(vs[2]);

					succeeded = true;
				}
				catch (FormatException)
				{
					succeeded = false;
				}
				catch (OverflowException)
				{
					succeeded = false;
				}
				catch (ArgumentOutOfRangeException)
				{
					succeeded = false;
				}
			}

			if (succeeded)
			{
				errMsg = null;
				return value.UInt;
			}
			else
			{
				errMsg = string.Format("Der Wert \"{0}\" ist falsch", text);
				return null;
			}
		}

		#endregion

		public RevisionNumber()
		{
		}
	}
}
