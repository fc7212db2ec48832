/*
 * Checks that the SEA9250 register table in the SQL database matches the driver's in-memory
 * register descriptions, and defines the types that this check and the rest of the partial class
 * use. DBRegCheck builds the static register info, reads the SEA_DTRegisters rows for the SEA9250
 * device type in RegisterID order, and compares each row with RegInfos at the same index. It stops
 * at the first difference and reports the result as a string rather than throwing. RegEnum sets
 * both the expected RegisterID of each row and, through NumRegs, how many rows are checked.
 */
using System;
using System.Data.SqlClient;
using Driver.LORVILIX;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDI9250 : DDI
	{
		/// <summary>
		/// Holds a register number, a read and a write function code, and a type code for one
		/// register.
		/// </summary>
		public class MBRegPktInfo : RegPktInfo
		{
			public UInt16 RegNum;
			public byte ReadFn;
			public byte WriteFn;
			public int Type;
			/// <summary>
			/// T arrives as Int16 and is widened into the int Type field, so negative values are
			/// kept as they are.
			/// </summary>
			public MBRegPktInfo(UInt16 RN, byte R, byte W, Int16 T)
			{
				RegNum = RN; ReadFn = R; WriteFn = W; Type = T;
			}
		}
		#region Data Types
		/// <summary>
		/// Every member has an explicit value, so adding or reordering members does not change the
		/// UInt16 codes of the existing ones.
		/// </summary>
		private enum DataTypes : UInt16
		{
			Char = 0,
			UChar = 1,
			Short = 2,
			UShort = 3,
			Int = 4,
			UInt = 5,
			String = 6,
			UString = 7,
			TDiscrete = 8,
			TFilter = 9,
			Float = 10,
			Double = 11,
			TBitField = 12,
			TimeType = 13,
			Other = 14,
			TMB_U16 = 15,
			TMB_U16_1 = 16,
			TMB_UI_4_9250 = 17,
			TMB_0VLIN3_9250 = 18,
			TMB_0ILIN3_9250 = 19,
			TMB_0PLIN3_9250 = 20,
			TMB_PPLIN3_9250 = 21,
			TMB_0300LIN3_9250 = 22,
			TMB_MILLILIN3_9250 = 23,
			TMB_01MILLILIN3_9250 = 24,
			TMB_2REG_9250 = 25,
			TMB_F1LIN3_9250 = 26,
			TMB_F2LIN3_9250 = 27,
			TMB_PD_9250 = 28,
			TMB_SETPOINTPARM_9250 = 29,
			TMB_SETPOINTACTION_9250 = 30,
			TMB_Limit = 31,
		}
		#endregion Data Types

		#region Register Description
		/// <summary>
		/// Members take sequential values from 0. Comm and CommF are aliases for Comm_9250 and
		/// CommF_9250, so NumRegs is CommF_9250 + 1 and counts only the distinct registers. Because
		/// DBRegCheck expects row n to have RegisterID n, inserting a member here shifts every
		/// later ID and requires matching database rows.
		/// </summary>
		public enum RegEnum
		{
			VPhA_9250, VPhB_9250, VPhC_9250, APhA_9250, APhB_9250, APhC_9250, kWPhA_9250, kWPhB_9250, kWPhC_9250, kvarPhA_9250, kvarPhB_9250, kvarPhC_9250, kVAPhA_9250, kVAPhB_9250, kVAPhC_9250, PFPhA_9250, PFPhB_9250, PFPhC_9250, PF_9250, kW_9250, kvar_9250, kVA_9250, NtCrrnt_9250, Frq_9250, MaxkWDmd_9250, AcckWDmd_9250, MinkVADmd_9250, AcckVADmd_9250, xMaxAPhADmd_9250, xMaxAPhBDmd_9250, xMaxAPhCDmd_9250, kWh_9250, kWhRev_9250, pvarh_9250, nvarh_9250, kvah_9250, kWDmd_9250, kVADmd_9250, PFkVADmd_9250, WireMode_9250, PTRatio_9250, CTPrimAmps_9250, PwrDmdPd_9250, VADmdPd_9250, AvgBufSz_9250, Rst10_9250, NumDmdPd_9250, NomFrq_9250, PCMode_9250, ERVal_9250, PHECMode_9250, Iface_9250, Addr_9250, Baud_9250, DataFmt_9250, ClrER_9250, ClrTMDR_9250, ClrETC_9250, ClrMinMax_9250, SyncPDInt_9250, InstrRst_9250, RlySts_9250, FWareRev_9250, InstrOp1_9250, V120Option_9250, V690Option_9250, AOR_9250, RltOp_9250, InstrOp2_9250, NumRlys_9250, xRlySts_9250, xSetpSts_9250, Setp1Sts_9250, Setp2Sts_9250, Setp3Sts_9250, Setp4Sts_9250, Setp5Sts_9250, Setp6Sts_9250, Setp7Sts_9250, Setp8Sts_9250, Setp9Sts_9250, Setp10Sts_9250, Setp11Sts_9250, Setp12Sts_9250, Setp13Sts_9250, Setp14Sts_9250, Setp15Sts_9250, Setp16Sts_9250, xLogSts_9250, xSetpAlSts_9250, SetpAl1Sts_9250, SetpAl2Sts_9250, SetpAl3Sts_9250, SetpAl4Sts_9250, SetpAl5Sts_9250, SetpAl6Sts_9250, SetpAl7Sts_9250, SetpAl8Sts_9250, SetpAl9Sts_9250, SetpAl10Sts_9250, SetpAl11Sts_9250, SetpAl12Sts_9250, SetpAl13Sts_9250, SetpAl14Sts_9250, SetpAl15Sts_9250, SetpAl16Sts_9250, xSCAlSts_9250, SCROM_9250, SCRAM_9250, SCWDog_9250, SCSamp_9250, SCOOC_9250, SCTim_9250, SCLOP_9250, SCXRst_9250, SCCfgCpt_9250, None_9250, xdRlySts_9250, Count1_9250, Count2_9250, Count3_9250, Count4_9250, xVPhA_9250, xVPhB_9250, xVPhC_9250, xAPhA_9250, xAPhB_9250, xAPhC_9250, xkWPhA_9250, xkWPhB_9250, xkWPhC_9250, xkvarPhA_9250, xkvarPhB_9250, xkvarPhC_9250, xkVAPhA_9250, xkVAPhB_9250, xkVAPhC_9250, xPFPhA_9250, xPFPhB_9250, xPFPhC_9250, xVPhAB_9250, xVPhBC_9250, xVPhCA_9250, xkW_9250, xkvar_9250, xkVA_9250, xPF_9250, AuxANt_9250, AuxFrq_9250, AuxVUnb_9250, AuxAUnb_9250, AvgVPhA_9250, AvgVPhB_9250, AvgVPhC_9250, AvgAPhA_9250, AvgAPhB_9250, AvgAPhC_9250, AvgkWPhA_9250, AvgkWPhB_9250, AvgkWPhC_9250, AvgkvarPhA_9250, AvgkvarPhB_9250, AvgkvarPhC_9250, AvgkVAPhA_9250, AvgkVAPhB_9250, AvgkVAPhC_9250, AvgPFPhA_9250, AvgPFPhB_9250, AvgPFPhC_9250, AvgVPhAB_9250, AvgVPhBC_9250, AvgVPhCA_9250, AvgkW_9250, Avgkvar_9250, AvgkVA_9250, AvgPF_9250, AvgAuxANt_9250, AvgAuxFrq_9250, AvgAuxVUnb_9250, AvgAuxAUnb_9250, VPhABDmd_9250, VPhBCDmd_9250, VPhCADmd_9250, APhABDmd_9250, APhBCDmd_9250, APhCADmd_9250, BkkWDmd_9250, BkkVADmd_9250, SWkWDmd_9250, SWkVADmd_9250, AkWDmdIn_9250, AkVADmdIn_9250, PSWkWDmd_9250, PSWkVADmd_9250, PFSWkVADmd_9250, kWhin_9250, kWhout_9250, kvarhin_9250, kvarhout_9250, kVAh_9250, kWhPhAin_9250, kWhPhBin_9250, kWhPhCin_9250, kvarhPhAin_9250, kvarhPhBin_9250, kvarhPhCin_9250, kVAhin_9250, kVBhin_9250, kVChin_9250, MinVPhA_9250, MinVPhB_9250, MinVPhC_9250, MinAPhA_9250, MinAPhB_9250, MinAPhC_9250, MinkW_9250, Minkvar_9250, MinkVA_9250, MinPF_9250, MinAuxANt_9250, MinAuxFrq_9250, MaxVPhA_9250, MaxVPhB_9250, MaxVPhC_9250, MaxAPhA_9250, MaxAPhB_9250, MaxAPhC_9250, MaxkW_9250, Maxkvar_9250, MaxkVA_9250, MaxPF_9250, MaxAuxANt_9250, MaxAuxFrq_9250, MaxVPhADmd_9250, MaxVPhBDmd_9250, MaxVPhCDmd_9250, MaxAPhADmd_9250, MaxAPhBDmd_9250, MaxAPhCDmd_9250, MaxSWkWD_9250, MAXSWkVAD_9250, S1TParmID_9250, S1Action_9250, S1OpDly_9250, S1RelDly_9250, S1OpLim_9250, S1RelLim_9250, S2TParmID_9250, S2Action_9250, S2OpDly_9250, S2RelDly_9250, S2OpLim_9250, S2RelLim_9250, S3TParmID_9250, S3Action_9250, S3OpDly_9250, S3RelDly_9250, S3OpLim_9250, S3RelLim_9250, S4TParmID_9250, S4Action_9250, S4OpDly_9250, S4RelDly_9250, S4OpLim_9250, S4RelLim_9250, S5TParmID_9250, S5Action_9250, S5OpDly_9250, S5RelDly_9250, S5OpLim_9250, S5RelLim_9250, S6TParmID_9250, S6Action_9250, S6OpDly_9250, S6RelDly_9250, S6OpLim_9250, S6RelLim_9250, S7TParmID_9250, S7Action_9250, S7OpDly_9250, S7RelDly_9250, S7OpLim_9250, S7RelLim_9250, S8TParmID_9250, S8Action_9250, S8OpDly_9250, S8RelDly_9250, S8OpLim_9250, S8RelLim_9250, S9TParmID_9250, S9Action_9250, S9OpDly_9250, S9RelDly_9250, S9OpLim_9250, S9RelLim_9250, S10TParmID_9250, S10Action_9250, S10OpDly_9250, S10RelDly_9250, S10OpLim_9250, S10RelLim_9250, S11TParmID_9250, S11Action_9250, S11OpDly_9250, S11RelDly_9250, S11OpLim_9250, S11RelLim_9250, S12TParmID_9250, S12Action_9250, S12OpDly_9250, S12RelDly_9250, S12OpLim_9250, S12RelLim_9250, S13TParmID_9250, S13Action_9250, S13OpDly_9250, S13RelDly_9250, S13OpLim_9250, S13RelLim_9250, S14TParmID_9250, S14Action_9250, S14OpDly_9250, S14RelDly_9250, S14OpLim_9250, S14RelLim_9250, S15TParmID_9250, S15Action_9250, S15OpDly_9250, S15RelDly_9250, S15OpLim_9250, S15RelLim_9250, S16TParmID_9250, S16Action_9250, S16OpDly_9250, S16RelDly_9250, S16OpLim_9250, S16RelLim_9250, OutParmID_9250, UHpPls_9250, RlyCtSts_9250, MM1Sec_9250, MM1Min_9250, MM1Hour_9250, MM1Day_9250, MM1Month_9250, MM1Year_9250, MM1Parm_9250, MM2Sec_9250, MM2Min_9250, MM2Hour_9250, MM2Day_9250, MM2Month_9250, MM2Year_9250, MM2Parm_9250, MM3Sec_9250, MM3Min_9250, MM3Hour_9250, MM3Day_9250, MM3Month_9250, MM3Year_9250, MM3Parm_9250, MM4Sec_9250, MM4Min_9250, MM4Hour_9250, MM4Day_9250, MM4Month_9250, MM4Year_9250, MM4Parm_9250, MM5Sec_9250, MM5Min_9250, MM5Hour_9250, MM5Day_9250, MM5Month_9250, MM5Year_9250, MM5Parm_9250, MM6Sec_9250, MM6Min_9250, MM6Hour_9250, MM6Day_9250, MM6Month_9250, MM6Year_9250, MM6Parm_9250, MM7Sec_9250, MM7Min_9250, MM7Hour_9250, MM7Day_9250, MM7Month_9250, MM7Year_9250, MM7Parm_9250, MM8Sec_9250, MM8Min_9250, MM8Hour_9250, MM8Day_9250, MM8Month_9250, MM8Year_9250, MM8Parm_9250, MM9Sec_9250, MM9Min_9250, MM9Hour_9250, MM9Day_9250, MM9Month_9250, MM9Year_9250, MM9Parm_9250, MM10Sec_9250, MM10Min_9250, MM10Hour_9250, MM10Day_9250, MM10Month_9250, MM10Year_9250, MM10Parm_9250, MM11Sec_9250, MM11Min_9250, MM11Hour_9250, MM11Day_9250, MM11Month_9250, MM11Year_9250, MM11Parm_9250, MM12Sec_9250, MM12Min_9250, MM12Hour_9250, MM12Day_9250, MM12Month_9250, MM12Year_9250, MM12Parm_9250, Command_Relay_Return_9250, Command_Relay_Operate_9250, Command_Relay_Release_9250, Comm_9250, CommF_9250, Comm = Comm_9250, CommF = CommF_9250, NumRegs
		}
		#endregion Register Description

		
		/// <summary>
		/// Reports success or the first problem as a message string. Any exception, including one
		/// from getting or opening the connection, is caught and returned as its Message.
		/// </summary>
		public static string DBRegCheck()
		{
			try
			{
				SqlConnection dbconn = GetAEM_DB_Static();
				// A null connection is reported before Open is called, since Open would fail on
				// it.
				if (dbconn == null) return "Error opening database";
				int devType = (int)Comm.DeviceTypes.SEA9250;
				// Must run before the loop, because every comparison reads RegInfos[ii].
				InitStaticRegInfo();
				dbconn.Open();
				SqlCommand cmd;
				SqlDataReader reader;

				try
				{
					cmd = new SqlCommand();
					cmd.Connection = dbconn;
					// devType is an int, so the query text is a plain number. ORDER BY RegisterID
					// lines up the nth row with RegEnum value n.
					cmd.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = " + devType + " ORDER BY RegisterID";
					reader = cmd.ExecuteReader();

					// Runs exactly NumRegs times. Rows beyond NumRegs are never read, so an
					// over-long table still passes.
					for (int ii = 0; ii < (int)DDI9250.RegEnum.NumRegs; ++ii)
					{
						// Read returns false when the table has fewer rows than NumRegs, which
						// leads to the "ran out" message at the first missing index.
						if (reader.Read())
						{
							// GetInt32 and GetString throw on a NULL or a column of another type.
							// The inner catch closes the connection and returns that exception's
							// message.
							int DevTypeID = reader.GetInt32(0);
							int RegisterID = reader.GetInt32(1);
							string Name = reader.GetString(2);
							int CategoryID = reader.GetInt32(3);
							string DDEName = reader.GetString(4);
							int DataTypeID = reader.GetInt32(5);
							int RegTypeID = reader.GetInt32(6);

							// Each row must carry the device type, its own index as RegisterID,
							// and RegInfos' register type, name and DDE name. Its category must
							// equal RegInfos' category after mapping through DevMgr.RegCat2AEMCat,
							// and DataTypeID must equal the literal 8 for every register. For
							// example, if the table skips ID 5, row index 5 holds RegisterID 6,
							// and the result is "Register mismatch at RegID = 5".
							if(DevTypeID != devType ||
								RegisterID != ii ||
								RegTypeID != (int)RegInfos[ii].RegType ||
								Name != RegInfos[ii].Name ||
								CategoryID != DevMgr.RegCat2AEMCat((int)RegInfos[ii].Category) ||
								DDEName != RegInfos[ii].DDEName ||
								DataTypeID != 8)
							{
								// The connection is closed before each early return, because this
								// path does not reach the close at the end.
								dbconn.Close(); return "Register mismatch at RegID = " + ii;
							}
							continue;
						}
						else
						{
							dbconn.Close(); return "Ran out of database registry entries at RegID = " + ii;
						}
					}
				}
				catch (Exception e) { dbconn.Close(); return e.Message; }
				// Reached only when all NumRegs rows matched. The message carries the count, for
				// example "N registers OK" where N is the value of NumRegs.
				dbconn.Close(); return ((int)DDI9250.RegEnum.NumRegs).ToString() + " registers OK";
			}
			catch(Exception e)
			{
				// Catches failures that happen outside the inner try, such as from
				// GetAEM_DB_Static, InitStaticRegInfo or Open.
				return e.Message;
			}
		}
	}
}
