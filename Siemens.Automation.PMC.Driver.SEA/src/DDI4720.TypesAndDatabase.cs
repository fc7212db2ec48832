/*
 * Holds the 4720 driver's register packet descriptors, its data-type codes, the mapping from
 * waveform phase and type to a register number, and two static routines for the database's
 * register table. DBRegAdd seeds the lookup rows, then replaces the device type's register rows
 * with one row per entry of the static register table. DBRegCheck reads those rows back in
 * RegisterID order and compares them with the same table. Both routines call InitStaticRegInfo
 * before reading RegInfos, and both report their outcome as a string rather than throwing.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.ComponentModel; 
using System.Windows.Forms;
using System.Text;
using System.Messaging;
using System.Data;
using System.Data.SqlClient;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDI4720 : DDI
	{
		/// <summary>
		/// Three bytes that together identify one register packet; the constructor stores them as
		/// given.
		/// </summary>
		public class RegPktInfo
		{
			public byte ClassSubClass;
			public byte Instance;
			public byte Qualifier;

			public RegPktInfo(byte CSC, byte I, byte Q)
			{
				ClassSubClass = CSC;
				Instance = I;
				Qualifier = Q;
			}
		}

		public class RegPktInfoList
		{
			/// <summary>
			/// Fixed-size backing array, created once by the constructor and never resized.
			/// </summary>
			private RegPktInfo[] RegPktInfos;
			public int Length;

			/// <summary>
			/// The getter relies on the array's own bounds check, while the setter checks the index
			/// against Length and throws with a descriptive message.
			/// </summary>
			public RegPktInfo this[int index]
			{
				get
				{
					return RegPktInfos[index];
				}
				set
				{
					if ((index >= 0) && (index < this.Length))
					{
						RegPktInfos[index] = value;
					}
					else
					{
						throw new IndexOutOfRangeException("Attempt to add a RegPktInfo past the end of the list, at index " + index + " when list size is only " + this.Length);
					}
				}
			}

			public RegPktInfoList(int Length)
			{
				this.RegPktInfos = new RegPktInfo[Length];
				this.Length = Length;
			}
		}

		/// <summary>
		/// Codes 0 to 39 in one ushort-backed enum, with the 4720-specific types numbered after
		/// Other.
		/// </summary>
		private enum DataTypes : ushort
		{
			Char	= 0,
			UChar	= 1,
			Short	= 2,
			UShort	= 3,
			Int		= 4,
			UInt	= 5,
			String	= 6,
			UString	= 7,
			TDiscrete	= 8,
			TFilter		= 9,
			Float		= 10,
			Double		= 11,
			TBitField	= 12,
			TimeType	= 13,
			Other		= 14,
			TPF_4720 = 15,
			TFreq_4720 = 16,
			TDevType_4720 = 17,
			TSWRev_4720 = 18,
			TBaud_4720 = 19,
			TComMode_4720 = 20,
			TRTSMode_4720 = 21,
			TTimeout_4720 = 22,
			TLabels_4720 = 23,
			TNumeric_4720 = 24,
			TPanel_4720 = 25,
			TVMode_4720 = 26,
			TPRot_4720 = 27, 
			TNomFreq_4720 = 28,
			TDemPerLen_4720 = 29,
			TIOutRange_4720 = 30,
			TLogInput_4720 = 31,
			TRelayMode_4720 = 32,
			TRelayVal_4720 = 33,
			TTime_4720 = 34,
			THD_4720 = 35,
			TTimeS_4720 = 36,
			TEvent_4720 = 37,
			TEventLog_4720 = 38,
			TSnap_4720 = 39,
		};		

		/// <summary>
		/// Phases 1 to 3 map to 871, 873, 875 and phases 5 to 7 to 872, 874, 876, with 4 and 8 at
		/// the ends of the block. Phase values outside 1 to 8 match no case, so RegNum stays 0 and
		/// index 0 is used.
		/// </summary>
		public override int WaveGetRegNum(int Phase, int Type, int Buffer)
		{
			int RegNum = 0;

			// Type 1 picks from 871 to 878 and stores Buffer plus one, so Phase 2 with Buffer 0
			// returns 873 with OutValue[0] = 1.
			if (Type == 1)
			{
				switch (Phase)
				{
				case 1:
					RegNum = 871;
					break;
				case 2:
					RegNum = 873;
					break;
				case 3:
					RegNum = 875;
					break;
				case 4:
					RegNum = 878;
					break;
				case 5:
					RegNum = 872;
					break;
				case 6:
					RegNum = 874;
					break;
				case 7:
					RegNum = 876;
					break;
				case 8:
					RegNum = 877;
					break;
				}

				//Set Buffer:
				Regs[RegNum].OutValue[0] = (byte)(Buffer + 1);

				//Set Get Snap:
				Regs[871].OutValue[100] = 66;

				// The flag is cleared after the output bytes are written, so it covers the new
				// buffer value.
				Regs[RegNum].ValueSet = false;
			}
			else
			{
				// Other types pick from 879 to 886 and store Type minus one, so Phase 5 with Type
				// 3 returns 880 with OutValue[0] = 2.
				switch (Phase)
				{
				case 1:
					RegNum = 879;
					break;
				case 2:
					RegNum = 881;
					break;
				case 3:
					RegNum = 883;
					break;
				case 4:
					RegNum = 886;
					break;
				case 5:
					RegNum = 880;
					break;
				case 6:
					RegNum = 882;
					break;
				case 7:
					RegNum = 884;
					break;
				case 8:
					RegNum = 885;
					break;
				}

				//Set Mode:
				Regs[RegNum].OutValue[0] = (byte)(Type - 1);
				Regs[RegNum].ValueSet = false;
			}
			return RegNum;
		}
		

		/// <summary>
		/// Any failure before the inner try, such as opening the connection, is caught by the outer
		/// handler and returned as its message.
		/// </summary>
		public static string DBRegAdd()
		{
			try
			{
				int DevTypeID = (int)Comm.DeviceTypes.T9XX;

				SqlConnection cn = GetAEM_DB_Static();
				if (cn == null)
				{
					return "Error opening database";
				}

				// RegInfos is read in the loop below, so it must be filled first.
				DDI4720.InitStaticRegInfo();
             
				cn.Open();
				SqlCommand cmd;
              
				try
				{
					cmd = new SqlCommand();
					cmd.Connection = cn;
                
					// Each seed insert has its own empty catch, so a row that already exists or
					// fails to insert does not stop the others from running.
					try{cmd.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (1, 'SEAbus');"; cmd.ExecuteNonQuery();}catch{}
					try{cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');"; cmd.ExecuteNonQuery();}catch{}
					try{cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');"; cmd.ExecuteNonQuery();}catch{}				
					try{cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');"; cmd.ExecuteNonQuery();}catch{}				
					try{cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');"; cmd.ExecuteNonQuery();}catch{}				
					try{cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (1, 1, 1, 1);"; cmd.ExecuteNonQuery();}catch{}				
					try{cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (2, 1, 2, 2);"; cmd.ExecuteNonQuery();}catch{}				
				
					try{cmd.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (12, '4720', 3692951694443807236);"; cmd.ExecuteNonQuery();}catch{}				
					try{cmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (12, 1);"; cmd.ExecuteNonQuery();}catch{}				
					try{cmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (12, 2);"; cmd.ExecuteNonQuery();}catch{}				

					
					// Existing rows for this device type are removed first so that reruns do not
					// leave duplicates. No transaction wraps the delete and inserts, so a failure
					// partway leaves only the rows written so far.
					cmd.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID + ";";
					cmd.ExecuteNonQuery();

					for (int i = 0; i < 906; i++)
					{
						cmd.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (@DevTypeID, @RegisterID, @Name, @CategoryID, @DDEName, 8, @RegTypeID);";
						// The same command object is reused on each pass, so the previous row's
						// parameters must be cleared before the new ones are added.
						cmd.Parameters.Clear();
						cmd.Parameters.AddWithValue("@DevTypeID", DevTypeID);
						cmd.Parameters.AddWithValue("@RegisterID", i);
						// Null names are stored as empty strings. DBRegCheck applies the same
						// substitution when comparing.
						cmd.Parameters.AddWithValue("@Name", DDI4720.RegInfos[i].Name ?? "");
						// The category is stored in its converted form, and DBRegCheck compares
						// against the same conversion.
						cmd.Parameters.AddWithValue("@CategoryID", DevMgr.RegCat2AEMCat((int)DDI4720.RegInfos[i].Category));
						cmd.Parameters.AddWithValue("@DDEName", DDI4720.RegInfos[i].DDEName ?? "");
						cmd.Parameters.AddWithValue("@RegTypeID", (int)DDI4720.RegInfos[i].RegType);
						cmd.ExecuteNonQuery();
					}

					cn.Close();
					return (906).ToString() + " registers OK";
				}


				catch (Exception ex)
				{
					cn.Close();
					return ex.Message;
				}
			}

			catch (Exception ex)
			{
				return ex.Message;
			}
		}


		public static string DBRegCheck()
		{
			try
			{
				int DevTypeID = (int)Comm.DeviceTypes.T9XX;

				SqlConnection cn = GetAEM_DB_Static();
				if (cn == null)
				{
					return "Error opening database";
				}

				DDI4720.InitStaticRegInfo();


				cn.Open();
				SqlCommand cmd;

				try
				{
					cmd = new SqlCommand();
					cmd.Connection = cn;
					
					// Rows are ordered by RegisterID so that the i-th row read lines up with
					// RegInfos[i].
					cmd.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID + " ORDER BY RegisterID";
					SqlDataReader dr = cmd.ExecuteReader();
					// Only the first 906 rows are compared, so any extra rows after them are not
					// examined.
					for (int i = 0; i < 906; i++)
					{
						int dDevTypeID, dRegID, dCategoryID, dDataTypeID, dRegTypeID;
						string dName, dDDEName;

						if (dr.Read())
						{
							dDevTypeID = dr.GetInt32(0);
							dRegID = dr.GetInt32(1);
							dName = dr.GetString(2);
							dCategoryID = dr.GetInt32(3);
							dDDEName = dr.GetString(4);
							dDataTypeID = dr.GetInt32(5);
							dRegTypeID = dr.GetInt32(6);

							// Every column must match, including the fixed DataTypeID of 8 written
							// by DBRegAdd. The first mismatch ends the check and reports its
							// index.
							if (dDevTypeID != DevTypeID || 
								dRegID != i ||
								dRegTypeID != (int)DDI4720.RegInfos[i].RegType ||
								dName != (DDI4720.RegInfos[i].Name ?? "") ||
								dCategoryID != DevMgr.RegCat2AEMCat((int)DDI4720.RegInfos[i].Category) ||
								dDDEName != (DDI4720.RegInfos[i].DDEName ?? "") ||
								dDataTypeID != 8)
							{
								cn.Close();								
								return "Register mismatch at RegID = " + i;
							}
						}
						else
						{
							// Fewer than 906 rows ends the check at the first missing index.
							cn.Close();
							return "Ran out of database registry entries at RegID = " + i;
						}						
					}
					
				}
				catch (Exception ex)
				{
					cn.Close();
					return ex.Message;
				}

				cn.Close();
				return (906).ToString() + " registers OK";
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
		}
	}
}
