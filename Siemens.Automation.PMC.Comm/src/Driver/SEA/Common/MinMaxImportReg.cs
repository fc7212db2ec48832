using System;
using System.Collections;
using System.Xml.Serialization;

using Siemens.Automation.PMC.Driver.SEA.Utils;


namespace Siemens.Automation.PMC.Driver.SEA.Common
{
	/// <summary>
	///A Structure to store the Max and Min values along with the Timestamps from the connection strings
	///for a project
	/// </summary>
	[XmlRoot("MinMaxReg")]
	public class MinMaxImportReg
	{
		private RegType m_objMinReg;
		private RegType m_objMaxReg;
		private DateTime m_dtmMinReg;
		private DateTime m_dtmMaxReg;
    
		/// <summary>
		/// Constructor for MinMaxImportReg
		/// </summary>
		public MinMaxImportReg()
		{
		}

		/// <summary>
		/// Constructor for MinMaxImportReg
		/// </summary>
		/// <param name="objMinReg">register type </param>
		public MinMaxImportReg(RegType objMinReg, RegType objMaxReg, DateTime dtmMinReg, DateTime dtmMaxReg)
		{
			m_objMinReg = objMinReg;
			m_objMaxReg= objMaxReg;
			m_dtmMinReg= dtmMinReg;
			m_dtmMaxReg = dtmMaxReg;
		}

		/// <summary>
		/// Device ID for Max and Min register
		/// </summary>
		[XmlElement()]
		public int DeviceID
		{
			get
			{
				try
				{
					if ( null != m_objMinReg && 0 != m_objMinReg.DeviceID)
						return m_objMinReg.DeviceID;
					else if ( null != m_objMaxReg && 0 != m_objMaxReg.DeviceID)
						return m_objMaxReg.DeviceID;
					else
						return 0;
				}
				catch(Exception )
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// RegisterID of Min and Max value
		/// </summary>
		[XmlElement()]
		public int RegisterID
		{
			get
			{
				try
				{
					if ( null != m_objMinReg && 0 != m_objMinReg.RegisterID)
						return m_objMinReg.RegisterID;
					else if ( null != m_objMaxReg && 0 != m_objMaxReg.RegisterID)
						return m_objMaxReg.RegisterID;
					else
						return 0;
				}
				catch(Exception )
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// To get/set the minumum RegType value
		/// </summary>
		[XmlElement()]
		public RegType MinRegister
		{
			get { return m_objMinReg; }
			set { m_objMinReg = value;}
		}

		/// <summary>
		/// To get/set the max RegType value
		/// </summary>
		[XmlElement()]
		public RegType MaxRegister
		{
			get { return m_objMaxReg; }
			set { m_objMaxReg = value;}
		}

		/// <summary>
		/// To get/set the DateTime value of minimum value
		/// </summary>
		[XmlElement()]
		public DateTime MinDateTime
		{
			get { return m_dtmMinReg; }
			set { m_dtmMinReg = value;}
		}

		/// <summary>
		/// To get/set the DateTime value of maximum value
		/// </summary>
		[XmlElement()]
		public DateTime MaxDateTime
		{
			get { return m_dtmMaxReg; }
			set { m_dtmMaxReg = value;}
		}
	}

	public class MinMaxImportRegArray
	{
		public ArrayList aMinMaxImportRegs;
		public MinMaxImportRegArray()
		{
		}
	}
}
