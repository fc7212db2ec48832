/*
 * Defines the SBEC driver's private data-type codes and packet codes, plus two static routines
 * that keep this device type's register rows in the database in step with the in-memory list
 * RegInfos. DBRegAdd inserts protocol, connectivity, port-table, connection-type, device-type and
 * device-connection rows. It then replaces every register row for the device type with 495 rows
 * built from RegInfos. DBRegCheck reads those rows back in RegisterID order and compares each
 * field with the same list. Both get a connection from DDI.GetAEM_DB_Static, call
 * InitStaticRegInfo before touching RegInfos, and return their outcome as a string instead of
 * throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDISBEC : DDI {

		/// <summary>
		/// Each member takes the next integer after the one before it, starting at Char = 0, so
		/// inserting a member shifts the number of every member after it.
		/// </summary>
		private enum DataTypes : ushort {
			Char = 0,
			UChar,
			Short,
			UShort,
			Int,
			UInt,
			String,
			UString,
			TDiscrete,
			TFilter,
			Float,
			Double,
			TBitField,
			TimeType,
			Other,

			TUShortDiv100_SBEC,
			TPF_SBEC,
			TUShortDiv10_SBEC,
			TWattDir_SBEC,
			TWatt_SBEC,
			TTime6B_SBEC,

			TEventID_SBEC,
			TTripID_SBEC,
			TBrkrPos_SBEC,
			TAlarmStat_SBEC,
			TProtStat_SBEC,
			TSysErr_SBEC,
			TWave_SBEC,
			TEnabled_SBEC,
			TVer_SBEC,
			TModel_SBEC,
			TVoltMode_SBEC,
			TCT_SBEC,
			TZI_SBEC,
			TPW_SBEC,
			TSTType_SBEC,
			TEnabledFF_SBEC,

			TEvent_SBEC,
			TTrip_SBEC,
			TKWDTime_SBEC,
			TTHD_SBEC,
			TTime6BRT_SBEC,

			/// <summary>
			/// Five trip groups, numbered 0 to 4, each list five label members followed by five
			/// value members, so within a group value n sits five places after label n.
			/// </summary>
			Trip0Label1_SBEC,
			Trip0Label2_SBEC,
			Trip0Label3_SBEC,
			Trip0Label4_SBEC,
			Trip0Label5_SBEC,
			Trip0Value1_SBEC,
			Trip0Value2_SBEC,
			Trip0Value3_SBEC,
			Trip0Value4_SBEC,
			Trip0Value5_SBEC,

			Trip1Label1_SBEC,
			Trip1Label2_SBEC,
			Trip1Label3_SBEC,
			Trip1Label4_SBEC,
			Trip1Label5_SBEC,
			Trip1Value1_SBEC,
			Trip1Value2_SBEC,
			Trip1Value3_SBEC,
			Trip1Value4_SBEC,
			Trip1Value5_SBEC,

			Trip2Label1_SBEC,
			Trip2Label2_SBEC,
			Trip2Label3_SBEC,
			Trip2Label4_SBEC,
			Trip2Label5_SBEC,
			Trip2Value1_SBEC,
			Trip2Value2_SBEC,
			Trip2Value3_SBEC,
			Trip2Value4_SBEC,
			Trip2Value5_SBEC,

			Trip3Label1_SBEC,
			Trip3Label2_SBEC,
			Trip3Label3_SBEC,
			Trip3Label4_SBEC,
			Trip3Label5_SBEC,
			Trip3Value1_SBEC,
			Trip3Value2_SBEC,
			Trip3Value3_SBEC,
			Trip3Value4_SBEC,
			Trip3Value5_SBEC,

			Trip4Label1_SBEC,
			Trip4Label2_SBEC,
			Trip4Label3_SBEC,
			Trip4Label4_SBEC,
			Trip4Label5_SBEC,
			Trip4Value1_SBEC,
			Trip4Value2_SBEC,
			Trip4Value3_SBEC,
			Trip4Value4_SBEC,
			Trip4Value5_SBEC
		}

		/// <summary>
		/// Members take the consecutive values 0 to 99 noted beside them; inserting one shifts
		/// every later value and the trailing comments would no longer match.
		/// </summary>
		public enum PktEnum {
			ReqDevType_SBEC,	//	= 0
			ReqVersion1_SBEC,	//	= 1
			ReqCatNum_SBEC,		//	= 2
			ConfigDevType_SBEC,	//	= 3
			ConfigCatNum_SBEC,	//	= 4

			ReqRemOpStat_SBEC,	//	= 5
			OpenCmd_SBEC,		//	= 6
			CloseCmd_SBEC,		//	= 7

			ReqAddress_SBEC,	//	= 8
			SetAddress_SBEC,	//	= 9

			SetLSIOverCurSP_SBEC,//	= 10
			ReqLSIOverCurSP_SBEC,//	= 11
			SetGFSP_SBEC,		//	= 12
			ReqGFSP_SBEC,		//	= 13

			SetPhysConfig_SBEC,	//	= 14
			SetDmd_SBEC,		//	= 15
			SetClock1_SBEC,		//	= 16
			SetPW_SBEC,			//	= 17
			SetBaud232_SBEC,	//	= 18

			ReqPhysConfig_SBEC,	//	= 19
			ReqDmdSettings_SBEC,//	= 20
			ReqZI_SBEC,			//	= 21
			ReqClock_SBEC,		//	= 22
			ReqPW_SBEC,			//	= 23
			ReqBaud232_SBEC,	//	= 24

			SetOverCurAlarm_SBEC,//	= 25
			SetOverGndAlarm_SBEC,//	= 26
			SetOverADmdAlarm_SBEC,//	= 27
			SetOverkWAlarm_SBEC,//	= 28
			SetOverkWDAlarm_SBEC,//	= 29
			SetOverkVAAlarm_SBEC,//	= 30
			SetOverkVARAlarm_SBEC,//	= 31
			SetOverPFLdAlarm_SBEC,//	= 32
			SetUnderPFLgAlarm_SBEC,//	= 33
			SetTHDAlarm_SBEC,	//	= 34
			ReqOverCurAlarm_SBEC,//	= 35
			ReqOverGndAlarm_SBEC,//	= 36
			ReqOverADmdAlarm_SBEC,//	= 37
			ReqOverkWAlarm_SBEC,//	= 38
			ReqOverkWDAlarm_SBEC,//	= 39
			ReqOverkVAAlarm_SBEC,//	= 40
			ReqOverkVARAlarm_SBEC,//	= 41
			ReqOverPFLdAlarm_SBEC,//	= 42
			ReqUnderPFLgAlarm_SBEC,//	= 43
			ReqTHDAlarm_SBEC,	//	= 44

			SetNeuOverCurProt_SBEC,//	= 45
			SetCurUnbalProt_SBEC,//	= 46
			SetUnderVoltProt_SBEC,//	= 47 
			SetVoltUnbalProt_SBEC,//	= 48
			SetOverVoltProt_SBEC,//	= 49
			SetOverRevkWProt_SBEC,	//	= 50
			SetOverFreqProt_SBEC,	//	= 51
			SetUnderFreqProt_SBEC,	//	= 52
			ReqNeuOverCurProt_SBEC,//	= 53
			ReqCurUnbalProt_SBEC,//	= 54
			ReqUnderVoltProt_SBEC,//	= 55
			ReqVoltUnbalProt_SBEC,//	= 56
			ReqOverVoltProt_SBEC,//	= 57
			ReqOverRevkWProt_SBEC,	//	= 58
			ReqOverFreqProt_SBEC,	//	= 59
			ReqUnderFreqProt_SBEC,	//	= 60

			ClrEventLog_SBEC,	//	= 61
			ClrMinMaxLog_SBEC,	//	= 62
			ClrTripLog_SBEC,	//	= 63
			ClrEnergy_SBEC,		//	= 64
			ClrDmd_SBEC,		//	= 65

			SetBaud485_SBEC,	//	= 66
			ReqBaud485_SBEC,	//	= 67
			SetClock2_SBEC,		//	= 68
			ReqAmp_SBEC,		//	= 69
			ReqVolt_SBEC,		//	= 70
			ReqCF_SBEC,			//	= 71
			ReqPFFreq_SBEC,		//	= 72
			ReqDmdPwr_SBEC,		//	= 73
			ReqEnergy_SBEC,		//	= 74
			ReqAVBal_SBEC,		//	= 75
			ReqHD_SBEC,			//	= 76
			ReqPower_SBEC,		//	= 77
			ReqMega_SBEC,		//	= 78
			ReqMaxCF_SBEC,		//	= 79
			ReqMaxVolt_SBEC,	//	= 80
			ReqMaxFreq_SBEC,	//	= 81
			ReqMaxAmp_SBEC,		//	= 82
			ReqMaxPower_SBEC,	//	= 83
			ReqMaxDmd_SBEC,		//	= 84
			ReqMaxTHD_SBEC,		//	= 85
			ReqMinCF_SBEC,		//	= 86
			ReqMinVolt_SBEC,	//	= 87
			ReqMinFreq_SBEC,	//	= 88
			ReqMinPF_SBEC,		//	= 89
			ReqEventLog_SBEC,	//	= 90
			ReqTripLog_SBEC,	//	= 91
			ReqStatus_SBEC,		//	= 92

			ReqWave_SBEC,		//	= 93
			InitWaveCap_SBEC,	//	= 94

			SetSerial_SBEC,		//	= 95
			ReqSerial_SBEC,		//	= 96
			ReqMaintCtrs_SBEC,	//	= 97
			ClrMaintCtrs_SBEC,	//	= 98
			ReqVersion2_SBEC,	//	= 99

			/// <summary>
			/// NumPkts equals the count of the packet members before it (100), but only while it
			/// stays last.
			/// </summary>
			NumPkts,			// = 100
		}


		public static string DBRegAdd()
		{
			try {
				const int DevType = (int)Comm.DeviceTypes.SEASBEC;
				int i;
				SqlConnection DBConn = DDI.GetAEM_DB_Static();
				// A null connection returns at once, before InitStaticRegInfo runs or anything is
				// opened.
				if (DBConn == null) {return "Error opening database";}

				// Must run before the register loop, which reads RegInfos[0] through
				// RegInfos[494].
				InitStaticRegInfo();

				DBConn.Open();
				try {
					SqlCommand cmd = new SqlCommand();
					cmd.Connection = DBConn;
				
					// Make Protocol
					try {
						// Each seed insert has its own try with an empty catch, so any exception
						// from one is dropped and the next insert still runs.
						cmd.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (1, 'SEAbus');";
						cmd.ExecuteNonQuery();
					} catch {;}

					// Make Connectivities
					try {
						cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
						cmd.ExecuteNonQuery();
					} catch {;}
					try {
						cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
						cmd.ExecuteNonQuery();
					} catch {;}

					// Make EPortTableIDs
					try {
						cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
						cmd.ExecuteNonQuery();
					} catch {;}
					try {
						cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
						cmd.ExecuteNonQuery();
					} catch {;}

					// Make Connection Types
					try {
						// Connection type 1 pairs protocol 1 with connectivity 1 and port table 1,
						// and type 2 pairs protocol 1 with connectivity 2 and port table 2, using
						// the IDs inserted just above.
						cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (1, 1, 1, 1);";
						cmd.ExecuteNonQuery();
					} catch {;}
					try {
						cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (2, 1, 2, 2);";
						cmd.ExecuteNonQuery();
					} catch {;}

					// Make Device Type
					try {
						cmd.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (16, 'SBEC', 8232580118833267204);";
						cmd.ExecuteNonQuery();
					} catch {;}

					// Make Connection Records
					try {
						// Device type 16 gets one row for each connection type, 1 and 2.
						cmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (16, 1);";
						cmd.ExecuteNonQuery();
					} catch {;}
					try {
						cmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (16, 2);";
						cmd.ExecuteNonQuery();
					} catch {;}

					// Delete old registers
					cmd.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = @DevTypeID;";
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue("@DevTypeID", DevType);
					cmd.ExecuteNonQuery();

					// Insert all registers
					cmd.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (@DevTypeID, @RegisterID, @Name, @CategoryID, @DDEName, 8, @RegTypeID);";
					// RegisterID equals the loop index, so row i in the table comes from
					// RegInfos[i]. The count 495 must match the count DBRegCheck reads.
					for (i=0; i<495; i++)
					{
						// AddWithValue appends, so without this clear the second pass would add a
						// second @DevTypeID and the command would fail.
						cmd.Parameters.Clear();
						cmd.Parameters.AddWithValue("@DevTypeID", DevType);
						cmd.Parameters.AddWithValue("@RegisterID", i);
						// A null Name or DDEName is stored as an empty string.
						cmd.Parameters.AddWithValue("@Name", (object)RegInfos[i].Name ?? string.Empty);
						// The category is stored after conversion by DevMgr.RegCat2AEMCat, the
						// same conversion DBRegCheck applies before it compares.
						cmd.Parameters.AddWithValue("@CategoryID", DevMgr.RegCat2AEMCat((int)RegInfos[i].Category));
						cmd.Parameters.AddWithValue("@DDEName", (object)RegInfos[i].DDEName ?? string.Empty);
						cmd.Parameters.AddWithValue("@RegTypeID", (int)RegInfos[i].RegType);
						cmd.ExecuteNonQuery();
					}

					DBConn.Close();
					// The success message uses the fixed count, giving "495 registers OK".
					return (495).ToString()+" registers OK";
				} catch (Exception ex) {
					DBConn.Close();
					return ex.Message;
				}
			} catch (Exception ex) {
				// Reached for exceptions raised before the inner try, such as from
				// InitStaticRegInfo or DBConn.Open.
				return ex.Message;
			}
		}

		//
		// DBRegCheck()
		//
		public static string DBRegCheck()
		{
			try {
				const int DevType = (int)Comm.DeviceTypes.SEASBEC;
				int i;
				SqlConnection DBConn = DDI.GetAEM_DB_Static();
				if (DBConn == null) {return "Error opening database";}

				InitStaticRegInfo();

				DBConn.Open();
				try {
					SqlCommand cmd = new SqlCommand();
					SqlDataReader DBReader;

					// Verify registers
					cmd.Connection = DBConn;
					// Ordering by RegisterID lets the loop compare rows by position: the i-th row
					// read must carry RegisterID i.
					cmd.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = @DevTypeID ORDER BY RegisterID";
					cmd.Parameters.AddWithValue("@DevTypeID", DevType);
					DBReader = cmd.ExecuteReader();

					// Only the first 495 rows are examined, and any later rows are never read. If
					// the table holds 300 rows, rows 0 to 299 are compared; then Read returns
					// false at i = 300, giving "Ran out of database registry entries at RegID =
					// 300".
					for (i=0; i<495; i++)
					{
						int invDevType, invRegID, invCategoryID, invDataType, invRegType;
						string invName, invDDEName;
						if (DBReader.Read()) {
							invDevType = DBReader.GetInt32(0);
							invRegID = DBReader.GetInt32(1);
							// GetString and GetInt32 throw on a NULL column, which lands in the
							// catch below and returns the exception message.
							invName = DBReader.GetString(2);
							invCategoryID = DBReader.GetInt32(3);
							invDDEName = DBReader.GetString(4);
							invDataType = DBReader.GetInt32(5);
							invRegType = DBReader.GetInt32(6);

							// All seven fields must agree. If RegisterID 5 is absent, the row read
							// at i = 5 carries a later ID and the result is "Register mismatch at
							// RegID = 5".
							if (
								invDevType == DevType &&
								invRegID == i &&
								invRegType == (int)RegInfos[i].RegType &&
								invName == RegInfos[i].Name &&
								invCategoryID == DevMgr.RegCat2AEMCat((int)RegInfos[i].Category) &&
								invDDEName == RegInfos[i].DDEName &&
								invDataType == 8		)
							{
							} else {
								DBConn.Close();
								return "Register mismatch at RegID = "+i.ToString();
							}
						} else {
							DBConn.Close();
							return "Ran out of database registry entries at RegID = "+i.ToString();
						}
					}
				} catch (Exception ex) {
					DBConn.Close();
					return ex.Message;
				}

				// Reached only after all 495 rows matched; the return text is the same as
				// DBRegAdd's success message.
				DBConn.Close();
				return (495).ToString()+" registers OK";
			} catch (Exception ex) {
				return ex.Message;
			}
		}

	}
}
