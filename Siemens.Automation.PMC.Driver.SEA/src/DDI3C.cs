/*
 * Drives one breaker trip unit over the SBD protocol, modelled as 57 registers whose IDs are the
 * RegEnum values. Three static tables describe the device: RegInfos gives each register's name,
 * size, type and category; RegPktInfos maps each register to the packet and byte offset that
 * writes it and the packet and offset that reads it; PktInfos gives each packet's message type,
 * length and expected reply type. Poll turns pending register get and set requests into outgoing
 * packets, and Receive, bound as the send callback in the constructor, copies reply bytes back
 * into registers and fires their callbacks. The Sprintf and dValue overrides scale and decode the
 * device-specific data types, and two static methods write and verify the register list in the SQL
 * database.
 */
using System;
using System.Collections; // for ArrayList
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Resources;

using Siemens.Automation.PMC.Driver.SEA.DAL;

using Siemens.Automation.PMC.Driver.SEA.Utils;

using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver;
using Siemens.Automation.PMC.Base;

namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// DDI3C class
	/// </summary>	
	[Serializable]
	public class DDI3C : DDI
	{
		/// <summary>
		/// Register set for the 3C Breaker.
		/// </summary>
		public enum RegEnum
		{
			/// <summary>
			/// Each member's value is the register ID: it indexes RegInfos, RegPktInfos and Regs
			/// and is written as RegisterID to the database, so inserting or reordering members
			/// shifts every later ID, including the Regs[7] access in Receive.
			/// </summary>
			APhA_3C,   // RD
			APhB_3C,   // RD
			APhC_3C,   // RD
			AGnd_3C,   // RD
			Watchdog_3C,      // RD
			Pickup_3C,     // RD
			Target_3C,     // RD
			Brkr_3C,       // RD 
			PhCTRatio_3C,  // RD
			GndCTRatio_3C, // RD
			ComStat_3C,    // RD
			BrkrStat_3C,    // RD
			Hour_3C, 
			Minute_3C, // RW
			Second_3C, // RW
			Baud_3C,       // RW 
			Serial_3C,     // RW
			Addr_3C,       // RW
			Prot_AmpUnbal_3C,     // RW 
			Prot_AmpUnbalTime_3C,   // RW
			Prot_AmpUnbalEnable_3C,  // RW
			CmdTrip_3C,  
			CmdClose_3C, // W 
			ZIEnable_3C,
			ZIDisable_3C, //W
			ClearMinMax_3C, // W
			ClearTripLog_3C,  // W
			ClearTargets_3C,   // W
			MaxAPhA_3C, 
			MaxTAPhA_3C, // RD
			MaxAPhB_3C,
			MaxTAPhB_3C,
			MaxAPhC_3C,
			MaxTAPhC_3C,
			MaxAGnd_3C,
			MaxTAGnd_3C,
			MinAPhA_3C, // RD
			MinTAPhA_3C, // RD
			MinAPhB_3C,
			MinTAPhB_3C,
			MinAPhC_3C,
			MinTAPhC_3C,
			MinAGnd_3C,
			MinTAGnd_3C,
			TripAPhA_3C,  // RD
			TripAPhB_3C,  // RD
			TripAPhC_3C,  // RD
			TripAGnd_3C,   // RD
			TripWatchdog_3C,  // RD
			TripPickup_3C,  // RD 
			TripTarget_3C,  // RD
			TripBrkr_3C,  // RD
			Triph_3C,  // RD
			Tripm_3C,  // RD
			Trips_3C,  // RD
			Comm_3C,
			CommF_3C,
            /// <summary>
            /// Comm and CommF reuse the values 55 and 56, so they add no slots; NumRegs follows
            /// CommF and is 57.
            /// </summary>
            Comm=Comm_3C, // so #Comm registers name can be used for all types
            CommF=CommF_3C, // so #CommF registers name can be used for all types
            NumRegs,
		}

		/// <summary>
		/// Each value indexes PktInfos and Pkts and is the packet number stored in RegPktInfos;
		/// NumPkts is 21. Order matters in Receive, which takes the first entry whose reply type
		/// matches, so ReqTripLog_3C wins over ReqTripLogRst_3C and ReqMinMax_3C over
		/// ReqMinMaxRst_3C.
		/// </summary>
		public enum PktEnum : int
		{
			SetSensor_3C=0,
			SetBaud_3C,
			SetAddr_3C,
			SetTime_3C,
			SetSerial_3C,
			SetCalib_3C,
			SetProtAmpUnbal_3C,
			EnableZSI_3C,
			DisableZSI_3C,
			ArmTrip_3C,
			Trip_3C,
			ArmClose_3C,
			Close_3C,
			CmdReset_3C,
			ReqSetup_3C,
			ReqRealtime_3C,
			ReqTripLog_3C,
			ReqTripLogRst_3C,
			ReqMinMax_3C,
			ReqMinMaxRst_3C,
			ReqStatus_3C,
			NumPkts
		}

		/// <summary>
		/// The overrides below decode only the types from TTime_3C onward, and not all of those;
		/// any type not named in their switches goes to the base implementation.
		/// </summary>
		private enum DataTypes : ushort
		{
			Char=0,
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
			TTime_3C,
			TBrkrPosition_3C,
			TTarget_3C,
			TPickup_3C,
			TWatchdog_3C,
			TripEntry_3C,
			TEvent_3C,
			TPhAmp_3C,
			TGndAmp_3C,
			TPhRating_3C,
			TGndRating_3C
		}

		private const ushort DSTAR = 0x0004;
		private const ushort CUTAR = 0x0002;
		private const ushort VUTAR = 0x0008;
		private const ushort UVTAR = 0x0800;
		private const ushort OVTAR = 0x1000;
		private const ushort UFTAR = 0x2000;
		private const ushort OFTAR = 0x4000;
		private const ushort RPTAR = 0x8000;

		private const ushort LTPU  = 0x0001;
		private const ushort ZIN   = 0x0002;
		private const ushort ZOUT  = 0x0004;
		private const ushort PHWT  = 0x0008;
		private const ushort GTAR  = 0x0010;
		private const ushort NZTAR = 0x0020;
		private const ushort LTTAR = 0x0040;
		private const ushort WDTAR = 0x0080;

		private const ushort STRESET = 0x0100;
		private const ushort STTRIP  = 0x0200;
		private const ushort STITRIP = 0x0400;

		private const ushort BPOSITION = 0x01;
		private const ushort IN2       = 0x02;
		private const ushort CRESET    = 0x04;
		private const ushort CCLOSE    = 0x08;
		private const ushort CPHWT     = 0x10;
		private const ushort CZSI      = 0x20;
		private const ushort CTRIP     = 0x40;

		private const ushort TFAIL     = 0x80;

		private const ushort STMM      = 0x0100;
		private const ushort RTRIP     = 0x0200;

		/// <summary>
		/// These tables are static, so every instance shares them; the Init methods fill them and
		/// everything reads them by a RegEnum or PktEnum value.
		/// </summary>
		public static RegInfoList RegInfos;
		public static RegPktInfoList RegPktInfos;
		public static PktInfoList PktInfos;

		/// <summary>
		/// Creates the shared description of register R only when its slot is empty, so calls after
		/// the first keep the first definition. RegInfos must already be allocated.
		/// </summary>
		public static void InitStaticReg(string Name, string DDEName,int R,ushort Size, ushort Type, RegCategories Cat)
		{
			if (RegInfos[R]==null)
			{
				RegisterInfo	RI;

				RI = new RegisterInfo(Name,DDEName,Size,Type,Cat);
				RegInfos[R]=RI;
			}
		}

		/// <summary>
		/// Creates this instance's register object for ID R, linked to the shared info, and stores
		/// it in Regs, which must be allocated first; the constructor does this before InitRegInfo.
		/// </summary>
		public void InitReg(int R)
		{
			Register	Reg;

			Reg = new Register(RegInfos[R],this);
			Regs[R]=Reg;
			Reg.RegID = R;
		}


        /// <summary>
        /// Initialize the register info for each register on this device 
        /// </summary>
		public static void InitStaticRegInfo()
		{
			try
			{
                int NumRegs = (int)RegEnum.NumRegs;


				// The list is allocated once; since InitStaticReg skips filled slots, later calls
				// leave these entries as they are.
				if (RegInfos==null) RegInfos = new RegInfoList(NumRegs);

				// Read Only Registers
				InitStaticReg("Amps Phase A","APhA",(int)RegEnum.APhA_3C,2,(ushort)DataTypes.TPhAmp_3C, RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase B","APhB",(int)RegEnum.APhB_3C,2,(ushort)DataTypes.TPhAmp_3C, RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase C","APhC",(int)RegEnum.APhC_3C,2,(ushort)DataTypes.TPhAmp_3C, RegCategories.REG_REALTIME);
				InitStaticReg("Amps Ground","AGnd",(int)RegEnum.AGnd_3C,2,(ushort)DataTypes.TGndAmp_3C, RegCategories.REG_REALTIME);
				InitStaticReg("Watchdog","Watchdog",(int)RegEnum.Watchdog_3C,1,(ushort)DataTypes.TWatchdog_3C, RegCategories.REG_REALTIME);
				// Pickup, Target and Breaker Position are 4-byte views over the same realtime
				// bytes (offset 12 in InitRegPktInfo), each decoded differently.
				InitStaticReg("Pickup","Pickup",(int)RegEnum.Pickup_3C,4,(ushort)DataTypes.TPickup_3C, RegCategories.REG_REALTIME);
				InitStaticReg("Target","Target",(int)RegEnum.Target_3C,4,(ushort)DataTypes.TTarget_3C, RegCategories.REG_REALTIME);
				InitStaticReg("Breaker Position","Brkr",(int)RegEnum.Brkr_3C,4,(ushort)DataTypes.TBrkrPosition_3C,RegCategories.REG_REALTIME);
				// The two ratio registers are read from the realtime reply and are the multipliers
				// used when amps are scaled in Sprintf and dValue.
				InitStaticReg("Phase CT Ratio","PhCTRatio",(int)RegEnum.PhCTRatio_3C,2,(ushort)DataTypes.TPhRating_3C, RegCategories.REG_CONFIG);
				InitStaticReg("Ground CT Ratio","GndCTRatio",(int)RegEnum.GndCTRatio_3C,2,(ushort)DataTypes.TGndRating_3C, RegCategories.REG_CONFIG);
				InitStaticReg("Communication Status","ComStat",(int)RegEnum.ComStat_3C,2,(ushort)DataTypes.UShort, RegCategories.REG_REALTIME);
				InitStaticReg("Breaker Status","BrkrStat",(int)RegEnum.BrkrStat_3C,2,(ushort)DataTypes.UShort, RegCategories.REG_REALTIME);
				// Clock registers are one byte each, read from realtime bytes 16 to 18.
				InitStaticReg("Hour","Hour",(int)RegEnum.Hour_3C,1,(ushort)DataTypes.UChar, RegCategories.REG_REALTIME);
				InitStaticReg("Minute","Minute",(int)RegEnum.Minute_3C,1,(ushort)DataTypes.UChar, RegCategories.REG_REALTIME);
				InitStaticReg("Second","Second",(int)RegEnum.Second_3C,1,(ushort)DataTypes.UChar, RegCategories.REG_REALTIME);

				// Read/Write Registers

				InitStaticReg("Baud Rate","Baud",(int)RegEnum.Baud_3C,2,(ushort)DataTypes.UShort, RegCategories.REG_CONFIG);
				InitStaticReg("Serial","Serial",(int)RegEnum.Serial_3C,2,(ushort)DataTypes.UShort, RegCategories.REG_CONFIG);
				InitStaticReg("Address","Addr",(int)RegEnum.Addr_3C,1,(ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
				// The three protection settings are one byte each and are written together in
				// SetProtAmpUnbal_3C at bytes 0 to 2.
				InitStaticReg("Amp Unbal. %","Prot_AmpUnbal",(int)RegEnum.Prot_AmpUnbal_3C,1,(ushort)DataTypes.UChar, RegCategories.REG_PROT_SET);
				InitStaticReg("Amp Unbal. Delay","Prot_AmpUnbalTime",(int)RegEnum.Prot_AmpUnbalTime_3C,1,(ushort)DataTypes.UChar, RegCategories.REG_PROT_SET);
				InitStaticReg("Amp Unbal. Enable","Prot_AmpUnbalEnable",(int)RegEnum.Prot_AmpUnbalEnable_3C,1,(ushort)DataTypes.UChar, RegCategories.REG_PROT_SET);

				// Command Sensor Type Registers

                InitStaticReg("Trip Breaker","CmdTrip",(int)RegEnum.CmdTrip_3C,0,(ushort)DataTypes.Other, RegCategories.REG_COMMAND);
                // Command registers carry size 0 and type Other; setting one only marks its packet
                // for sending in Poll.
                InitStaticReg("Close Breaker","CmdClose",(int)RegEnum.CmdClose_3C,0,(ushort)DataTypes.Other, RegCategories.REG_COMMAND);
				InitStaticReg("Zone Interlock Enable","ZIEnable",(int)RegEnum.ZIEnable_3C,0,(ushort)DataTypes.Other, RegCategories.REG_CONFIG);
				InitStaticReg("Zone Interlock Disable","ZIDisable",(int)RegEnum.ZIDisable_3C,0,(ushort)DataTypes.Other, RegCategories.REG_CONFIG);
				InitStaticReg("Clear Min/Max","ClearMinMax",(int)RegEnum.ClearMinMax_3C,0,(ushort)DataTypes.Other, RegCategories.REG_COMMAND);
				InitStaticReg("Clear Trip Log","ClearTripLog",(int)RegEnum.ClearTripLog_3C,0,(ushort)DataTypes.Other, RegCategories.REG_COMMAND);
				InitStaticReg("Clear Targets","ClearTargets",(int)RegEnum.ClearTargets_3C,0,(ushort)DataTypes.Other, RegCategories.REG_COMMAND);

				// Min/Max Registers
				InitStaticReg("Maximum Amp Phase A","MaxAPhA",(int)RegEnum.MaxAPhA_3C,2,(ushort)DataTypes.TPhAmp_3C, RegCategories.REG_MINMAX);
				// Each time register is 3 bytes of type TTime_3C, which no override in this class
				// handles, so it is formatted by the base class.
				InitStaticReg("Maximum Amp Phase A Time","MaxTAPhA",(int)RegEnum.MaxTAPhA_3C,3,(ushort)DataTypes.TTime_3C, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp Phase B","MaxAPhB",(int)RegEnum.MaxAPhB_3C,2,(ushort)DataTypes.TPhAmp_3C, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp Phase B Time","MaxTAPhB",(int)RegEnum.MaxTAPhB_3C,3,(ushort)DataTypes.TTime_3C, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp Phase C","MaxAPhC",(int)RegEnum.MaxAPhC_3C,2,(ushort)DataTypes.TPhAmp_3C, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp Phase C Time","MaxTAPhC",(int)RegEnum.MaxTAPhC_3C,3,(ushort)DataTypes.TTime_3C, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp Ground","MaxAGnd",(int)RegEnum.MaxAGnd_3C,2,(ushort)DataTypes.TGndAmp_3C, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp Ground Time","MaxTAGnd",(int)RegEnum.MaxTAGnd_3C,3,(ushort)DataTypes.TTime_3C, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Amp Phase A","MinAPhA",(int)RegEnum.MinAPhA_3C,2,(ushort)DataTypes.TPhAmp_3C, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Amp Phase A Time","MinTAPhA",(int)RegEnum.MinTAPhA_3C,3,(ushort)DataTypes.TTime_3C, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Amp Phase B","MinAPhB",(int)RegEnum.MinAPhB_3C,2,(ushort)DataTypes.TPhAmp_3C, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Amp Phase B Time","MinTAPhB",(int)RegEnum.MinTAPhB_3C,3,(ushort)DataTypes.TTime_3C, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Amp Phase C","MinAPhC",(int)RegEnum.MinAPhC_3C,2,(ushort)DataTypes.TPhAmp_3C, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Amp Phase C Time","MinTAPhC",(int)RegEnum.MinTAPhC_3C,3,(ushort)DataTypes.TTime_3C, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Amp Ground","MinAGnd",(int)RegEnum.MinAGnd_3C,2,(ushort)DataTypes.TGndAmp_3C, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Amp Ground Time","MinTAGnd",(int)RegEnum.MinTAGnd_3C,3,(ushort)DataTypes.TTime_3C, RegCategories.REG_MINMAX);

				// Trip Log Registers
				InitStaticReg("Trip Amp Phase A","TripAPhA",(int)RegEnum.TripAPhA_3C,2,(ushort)DataTypes.TPhAmp_3C, RegCategories.REG_LOG);
				InitStaticReg("Trip Amp Phase B","TripAPhB",(int)RegEnum.TripAPhB_3C,2,(ushort)DataTypes.TPhAmp_3C, RegCategories.REG_LOG);
				InitStaticReg("Trip Amp Phase C","TripAPhC",(int)RegEnum.TripAPhC_3C,2,(ushort)DataTypes.TPhAmp_3C, RegCategories.REG_LOG);
				InitStaticReg("Trip Amp Ground","TripAGnd",(int)RegEnum.TripAGnd_3C,2,(ushort)DataTypes.TGndAmp_3C, RegCategories.REG_LOG);
				InitStaticReg("Trip Watchdog","TripWd",(int)RegEnum.TripWatchdog_3C,1,(ushort)DataTypes.TWatchdog_3C, RegCategories.REG_LOG);
				InitStaticReg("Trip Pickup","TripPu",(int)RegEnum.TripPickup_3C,4,(ushort)DataTypes.TPickup_3C, RegCategories.REG_LOG);
				InitStaticReg("Trip Target","TripTar",(int)RegEnum.TripTarget_3C,4,(ushort)DataTypes.TTarget_3C, RegCategories.REG_LOG);
				InitStaticReg("Trip Breaker Position","TripBrkr",(int)RegEnum.TripBrkr_3C,4,(ushort)DataTypes.TBrkrPosition_3C, RegCategories.REG_LOG);
				InitStaticReg("Trip Hour","Triph",(int)RegEnum.Triph_3C,1,(ushort)DataTypes.UChar, RegCategories.REG_LOG);
				InitStaticReg("Trip Minute","Tripm",(int)RegEnum.Tripm_3C,1,(ushort)DataTypes.UChar, RegCategories.REG_LOG);
				InitStaticReg("Trip Second","Trips",(int)RegEnum.Trips_3C,1,(ushort)DataTypes.UChar, RegCategories.REG_LOG);

				// Binary Status Registers
				InitStaticReg("Communications Status","Comm",(int)RegEnum.Comm_3C,1,(ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
				// Pairs the strings Ok and FAIL with values 1 and 0, both under mask 0x00ff.
				// Unlike entries made through InitStaticReg, these arrays are replaced on every
				// call.
				RegInfos[(int)RegEnum.Comm_3C].NumStrings = 2;
				RegInfos[(int)RegEnum.Comm_3C].Strings = new string[2];
				RegInfos[(int)RegEnum.Comm_3C].StrValues = new int[2];
				RegInfos[(int)RegEnum.Comm_3C].BitMasks = new UInt16[2];

				RegInfos[(int)RegEnum.Comm_3C].Strings[0] = "Ok";
				RegInfos[(int)RegEnum.Comm_3C].StrValues[0] = 1;
				RegInfos[(int)RegEnum.Comm_3C].BitMasks[0] = 0x00ff;
				RegInfos[(int)RegEnum.Comm_3C].Strings[1] = "FAIL";
				RegInfos[(int)RegEnum.Comm_3C].StrValues[1] = 0;
				RegInfos[(int)RegEnum.Comm_3C].BitMasks[1] = 0x00ff;

				// CommF gets the same two-entry table as Comm, but with type TFilter.
				InitStaticReg("Communications Status Filtered","CommF",(int)RegEnum.CommF_3C,1,(ushort)DataTypes.TFilter, RegCategories.REG_BINARY_STAT);
				RegInfos[(int)RegEnum.CommF_3C].NumStrings = 2;
				RegInfos[(int)RegEnum.CommF_3C].Strings = new string[2];
				RegInfos[(int)RegEnum.CommF_3C].StrValues = new int[2];
				RegInfos[(int)RegEnum.CommF_3C].BitMasks = new UInt16[2];

				RegInfos[(int)RegEnum.CommF_3C].Strings[0] = "Ok";
				RegInfos[(int)RegEnum.CommF_3C].StrValues[0] = 1;
				RegInfos[(int)RegEnum.CommF_3C].BitMasks[0] = 0x00ff;
				RegInfos[(int)RegEnum.CommF_3C].Strings[1] = "FAIL";
				RegInfos[(int)RegEnum.CommF_3C].StrValues[1] = 0;
				RegInfos[(int)RegEnum.CommF_3C].BitMasks[1] = 0x00ff;
			}
			catch (Exception e)
			{
				// Errors are written straight to the Application event log, and the method still
				// goes on to the completeness check below.
				EventLog Log = new EventLog("Application");

				Log.Source = "Access Energy Manager DDI";
				Log.WriteEntry("Error in InitStaticRegInfo. "+e.Message,EventLogEntryType.Error);
				Log.Dispose();
			}


			// Reports only the first register ID left without info and then returns; nothing is
			// thrown, so callers continue with a partial table.
			for (int i=0;i<(int)RegEnum.NumRegs;i++)
			{
				if (RegInfos[i] == null)
				{
					EventLog Log = new EventLog("Application");

					Log.Source = "Access Energy Manager DDI";
					Log.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: "+i,EventLogEntryType.Error);
					Log.Dispose();
                    return;
				}
			}
		}

		/// <summary>
		/// Builds this instance's registers in a fixed order: shared info first, then database
		/// nameable flags on that shared info, then one Register per ID, then per-register custom
		/// names, scales and offsets. Database steps run only when UseAEM_DB is set.
		/// </summary>
		private void InitRegInfo()
		{
			try
			{
				RegisterInfo	RI;

				InitStaticRegInfo();

				Registers objRegisters = null;
				ClientSecPerms	objClientSecPerms = null;
				if (UseAEM_DB)
				{
					objClientSecPerms = new ClientSecPerms();
					objRegisters = new Registers();
					SqlDataReader objDR = null;
					try
					{
						// Marks each returned register ID as nameable on the shared RegInfos, so
						// the flag is seen by every instance, not just this device. A failure
						// stops reading the rest but is only logged.
						objDR = objRegisters.GetNameableRegisterList(objClientSecPerms,(int)this.DevID);
						while (objDR.Read())
						{
							int iRegID = (int)(objDR.GetInt32(0));
							RegInfos[iRegID].Nameable	= true;
						}
					}
					catch (Exception e)
					{
						LogWriteEntry(DDI.LogLevel.ALWAYS,"Error in InitRegInfo. "+e.Message,EventLogEntryType.Error);
					}
					finally
					{
						// The reader is closed even when reading fails, before the registers are
						// created below.
						if (objDR != null) objDR.Close();
					}
				}

				// Registers must exist before the custom list is applied, since that loop writes
				// into Regs.
				for (int i=0;i<(int)RegEnum.NumRegs;i++)
				{
					InitReg(i);
				}

				if (UseAEM_DB)
				{
					// This query is outside the try, so its failure skips to the outer catch; the
					// registers created above stay in place.
					SqlDataReader objDR = objRegisters.GetCustomRegisterList(objClientSecPerms,(int)this.DevID);
					try
					{
						while (objDR.Read())
						{
							int iRegID				= (int)(objDR.GetInt32(0));
							String CustomName		=		(objDR.GetString(1));
							float fScale			=		(objDR.GetFloat(2));
							float fOffset			=		(objDR.GetFloat(3));
							// Copies the shared info before renaming, so the custom name applies
							// to this device's register only. The ID from the database indexes the
							// arrays directly; an ID outside 0 to 56 throws and ends the loop
							// through the outer catch.
							RI = new RegisterInfo(RegInfos[iRegID]);
							RI.Name	= CustomName;
							Regs[iRegID].Info		= RI;
							Regs[iRegID].Scale		= fScale;
							Regs[iRegID].Offset		= fOffset;
						}
					}
					finally
					{
						objDR.Close();
					}
				}
			}
			catch (Exception e)
			{
				LogWriteEntry(DDI.LogLevel.ALWAYS,"Error in InitRegInfo. "+e.Message,EventLogEntryType.Error);
			}
		}

        /// <summary>
        /// Describe incoming and outgoing RegisterPackets.
        /// Identify which communications transaction a given register will appear in, and what
        /// it's offset is within that packet.
        /// </summary>
		private void InitRegPktInfo()
		{
			try
			{
				// The mapping is built once per process and shared; any later call returns here,
				// whatever the table holds.
				if (RegPktInfos!=null) return;

				RegPktInfos = new RegPktInfoList((int)RegEnum.NumRegs);

				// Each entry lists a set packet and its byte offset, then a get packet and its
				// byte offset. A packet of -1 means Poll never sends or requests anything in that
				// direction, since it only marks packets numbered 0 or above.
				RegPktInfos[(int)RegEnum.APhA_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3C,0);
				RegPktInfos[(int)RegEnum.APhB_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3C,2);
				RegPktInfos[(int)RegEnum.APhC_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3C,4);
				RegPktInfos[(int)RegEnum.AGnd_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3C,6);
				// Several registers read overlapping bytes of the realtime reply: Pickup, Target,
				// Brkr and ComStat start at 12, and Watchdog and BrkrStat at 14.
				RegPktInfos[(int)RegEnum.Watchdog_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3C,14);
				RegPktInfos[(int)RegEnum.Pickup_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3C,12);
				RegPktInfos[(int)RegEnum.Target_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3C,12);
				RegPktInfos[(int)RegEnum.Brkr_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3C,12);
				// Set packet 0 is SetSensor_3C: both CT ratios are written into its 4 data bytes,
				// the phase ratio at 0 and the ground ratio at 2.
				RegPktInfos[(int)RegEnum.PhCTRatio_3C] = new RegPktInfo(0,0,(int)PktEnum.ReqRealtime_3C,8);
				RegPktInfos[(int)RegEnum.GndCTRatio_3C] = new RegPktInfo(0,2,(int)PktEnum.ReqRealtime_3C,10);
				RegPktInfos[(int)RegEnum.ComStat_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3C,12);
				RegPktInfos[(int)RegEnum.BrkrStat_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3C,14);
				// Hour, Minute and Second map to bytes 2 to 4 of SetTime_3C, the same bytes Poll
				// then fills from the local clock.
				RegPktInfos[(int)RegEnum.Hour_3C] = new RegPktInfo((int)PktEnum.SetTime_3C,2,(int)PktEnum.ReqRealtime_3C,16);
				RegPktInfos[(int)RegEnum.Minute_3C] = new RegPktInfo((int)PktEnum.SetTime_3C,3,(int)PktEnum.ReqRealtime_3C,17);
				RegPktInfos[(int)RegEnum.Second_3C] = new RegPktInfo((int)PktEnum.SetTime_3C,4,(int)PktEnum.ReqRealtime_3C,18);
				RegPktInfos[(int)RegEnum.Baud_3C] = new RegPktInfo((int)PktEnum.SetBaud_3C,0,(int)PktEnum.ReqSetup_3C,7);
				RegPktInfos[(int)RegEnum.Serial_3C] = new RegPktInfo((int)PktEnum.SetSerial_3C,2,(int)PktEnum.ReqSetup_3C,9);
				RegPktInfos[(int)RegEnum.Addr_3C] = new RegPktInfo((int)PktEnum.SetAddr_3C,0,(int)PktEnum.ReqSetup_3C,0);
				RegPktInfos[(int)RegEnum.Prot_AmpUnbal_3C] = new RegPktInfo((int)PktEnum.SetProtAmpUnbal_3C,0,(int)PktEnum.ReqSetup_3C,4);
				RegPktInfos[(int)RegEnum.Prot_AmpUnbalTime_3C] = new RegPktInfo((int)PktEnum.SetProtAmpUnbal_3C,1,(int)PktEnum.ReqSetup_3C,5);
				RegPktInfos[(int)RegEnum.Prot_AmpUnbalEnable_3C] = new RegPktInfo((int)PktEnum.SetProtAmpUnbal_3C,2,(int)PktEnum.ReqSetup_3C,6);
				// Command registers have no get packet. The three clear registers below all share
				// CmdReset_3C, and Poll chooses which one a send serves by setting the data byte.
				RegPktInfos[(int)RegEnum.CmdTrip_3C] = new RegPktInfo((int)PktEnum.Trip_3C,0,-1,0);
				RegPktInfos[(int)RegEnum.CmdClose_3C] = new RegPktInfo((int)PktEnum.Close_3C,0,-1,0);
				RegPktInfos[(int)RegEnum.ZIEnable_3C] = new RegPktInfo((int)PktEnum.EnableZSI_3C,0,-1,0);
				RegPktInfos[(int)RegEnum.ZIDisable_3C] = new RegPktInfo((int)PktEnum.DisableZSI_3C,0,-1,0);
				RegPktInfos[(int)RegEnum.ClearMinMax_3C] = new RegPktInfo((int)PktEnum.CmdReset_3C,0,-1,0);
				RegPktInfos[(int)RegEnum.ClearTripLog_3C] = new RegPktInfo((int)PktEnum.CmdReset_3C,0,-1,0);
				RegPktInfos[(int)RegEnum.ClearTargets_3C] = new RegPktInfo((int)PktEnum.CmdReset_3C,0,-1,0);
				// ReqMinMax
				RegPktInfos[(int)RegEnum.MaxAPhA_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqMinMax_3C,0);
				RegPktInfos[(int)RegEnum.MaxTAPhA_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqMinMax_3C,16);
				RegPktInfos[(int)RegEnum.MaxAPhB_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqMinMax_3C,2);
				RegPktInfos[(int)RegEnum.MaxTAPhB_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqMinMax_3C,19);
				RegPktInfos[(int)RegEnum.MaxAPhC_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqMinMax_3C,4);
				RegPktInfos[(int)RegEnum.MaxTAPhC_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqMinMax_3C,22);
				RegPktInfos[(int)RegEnum.MaxAGnd_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqMinMax_3C,6);
				RegPktInfos[(int)RegEnum.MaxTAGnd_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqMinMax_3C,25);
				RegPktInfos[(int)RegEnum.MinAPhA_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqMinMax_3C,8);
				RegPktInfos[(int)RegEnum.MinTAPhA_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqMinMax_3C,28);
				RegPktInfos[(int)RegEnum.MinAPhB_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqMinMax_3C,10);
				RegPktInfos[(int)RegEnum.MinTAPhB_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqMinMax_3C,31);
				RegPktInfos[(int)RegEnum.MinAPhC_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqMinMax_3C,12);
				RegPktInfos[(int)RegEnum.MinTAPhC_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqMinMax_3C,34);
				RegPktInfos[(int)RegEnum.MinAGnd_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqMinMax_3C,14);
				RegPktInfos[(int)RegEnum.MinTAGnd_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqMinMax_3C,37);
				// ReqTripLog
				RegPktInfos[(int)RegEnum.TripAPhA_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqTripLog_3C,0);
				RegPktInfos[(int)RegEnum.TripAPhB_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqTripLog_3C,2);
				RegPktInfos[(int)RegEnum.TripAPhC_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqTripLog_3C,4);
				RegPktInfos[(int)RegEnum.TripAGnd_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqTripLog_3C,6);
				RegPktInfos[(int)RegEnum.TripWatchdog_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqTripLog_3C,10);
				RegPktInfos[(int)RegEnum.TripPickup_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqTripLog_3C,8);
				RegPktInfos[(int)RegEnum.TripTarget_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqTripLog_3C,8);
				RegPktInfos[(int)RegEnum.TripBrkr_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqTripLog_3C,8);
				RegPktInfos[(int)RegEnum.Triph_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqTripLog_3C,12);
				RegPktInfos[(int)RegEnum.Tripm_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqTripLog_3C,13);
				RegPktInfos[(int)RegEnum.Trips_3C] = new RegPktInfo(-1,0,(int)PktEnum.ReqTripLog_3C,14);
				// Comm and CommF map to no packet in either direction, so Poll never sends
				// anything for them.
				RegPktInfos[(int)RegEnum.Comm_3C] = new RegPktInfo(-1,0,-1,0);
				RegPktInfos[(int)RegEnum.CommF_3C] = new RegPktInfo(-1,0,-1,0);

				// Make sure all RegPktInfos were updated
				for (int i=0;i<(int)RegEnum.NumRegs;i++)
				{
					// Only the first missing ID is logged; nothing is thrown.
					if (RegPktInfos[i] == null)
					{
						LogWriteEntry(DDI.LogLevel.ALWAYS,"InitRegPktInfo: Not all RegPktInfo classes initialized: "+i,EventLogEntryType.Error);
						return;
					}
				}
			}
			catch (Exception e)
			{
				LogWriteEntry(DDI.LogLevel.ALWAYS,"Error in InitRegPktInfo. "+e.Message,EventLogEntryType.Error);
			}
		}

        /// <summary>
        /// Describe packets to send and receive from device. 
        /// </summary>
		private void InitPktInfo()
		{
			// Unlike InitRegPktInfo, this refills the shared PktInfos entries on each
			// construction, with the same values every time.
			try
			{
				// SetSensors
				// 4 bytes of data
				if (PktInfos == null) PktInfos = new PktInfoList((int)PktEnum.NumPkts);
				if (Pkts == null) Pkts = new PacketList((int)PktEnum.NumPkts);

				// Arguments are the outgoing message type, data length in bytes and whether a
				// reply is expected. Set and command packets expect none, so Poll clears their
				// Send mark as soon as they are built.
				PktInfos[(int)PktEnum.SetSensor_3C] = new PktInfo(0xA0,4,false);
				PktInfos[(int)PktEnum.SetBaud_3C] = new PktInfo(0xA1,2,false);
				PktInfos[(int)PktEnum.SetAddr_3C] = new PktInfo(0xA2,1,false);
				PktInfos[(int)PktEnum.SetTime_3C] = new PktInfo(0xA3,5,false);
				PktInfos[(int)PktEnum.SetSerial_3C] = new PktInfo(0xA4,4,false);
				PktInfos[(int)PktEnum.SetCalib_3C] = new PktInfo(0xA5,2,false);
				PktInfos[(int)PktEnum.SetProtAmpUnbal_3C] = new PktInfo(0xA6,3,false);
				PktInfos[(int)PktEnum.EnableZSI_3C] = new PktInfo(0x5f,0,false);
				PktInfos[(int)PktEnum.DisableZSI_3C] = new PktInfo(0x5e,0,false);
				PktInfos[(int)PktEnum.ArmTrip_3C] = new PktInfo(0x5a,0,false);
				PktInfos[(int)PktEnum.Trip_3C] = new PktInfo(0x55,0,false);
				PktInfos[(int)PktEnum.ArmClose_3C] = new PktInfo(0x5d,0,false);
				PktInfos[(int)PktEnum.Close_3C] = new PktInfo(0x52,0,false);
				PktInfos[(int)PktEnum.CmdReset_3C] = new PktInfo(0x5c,2,false);

				// Request packets expect a reply; the fourth argument is the reply message type
				// that Receive matches to find which request was answered. The trip log pair and
				// the min/max pair share reply types.
				PktInfos[(int)PktEnum.ReqSetup_3C] = new PktInfo(0x2f,0,true,0x30);
				PktInfos[(int)PktEnum.ReqRealtime_3C] = new PktInfo(0x2e,1,true,0x31);
				PktInfos[(int)PktEnum.ReqTripLog_3C] = new PktInfo(0x2d,0,true,0x32);
				PktInfos[(int)PktEnum.ReqTripLogRst_3C] = new PktInfo(0x2c,0,true,0x32);
				PktInfos[(int)PktEnum.ReqMinMax_3C] = new PktInfo(0x2b,1,true,0x33);
				PktInfos[(int)PktEnum.ReqMinMaxRst_3C] = new PktInfo(0x2a,1,true,0x33);
				PktInfos[(int)PktEnum.ReqStatus_3C] = new PktInfo(0x29,0,true,0x34);

				// Gives each slot a fresh Packet holding this instance's Send mark; a missing info
				// stops the loop after creating that slot's Packet, leaving later slots empty.
				for (int i = 0; i < (int)PktEnum.NumPkts; i++)
				{
					Pkts[i] = new Packet();
					if (PktInfos[i] == null)
					{
						LogWriteEntry(DDI.LogLevel.ALWAYS,"InitPktInfo: Not all PktInfo classes initialized: "+i,EventLogEntryType.Error);
						return;
					}
				}



			}
			catch  (Exception e)
			{
				LogWriteEntry(DDI.LogLevel.ALWAYS,"Error in InitPktInfo. "+e.Message,EventLogEntryType.Error);
			}

		}


        /// <summary>
        /// Constructor for the 3C Breaker.
        /// </summary>
        /// <param name="Por">Port</param>
        /// <param name="A">Address</param>
        /// <param name="N">Name</param>
        /// <param name="DevID">Device ID</param>
        /// <param name="UseDB">Use SEADatabase or not.</param>
        public DDI3C(Port Por,int A,string N,int DevID,bool UseDB) 
		:base(Por,A,N,Siemens.Automation.PMC.Comm.DeviceTypes.DEVICE_TYPE_ST_III_TC, (int)DevID,UseDB)
		{
			TypeName = "ST III (Pre'91)";
			// S is the protocol object that Poll casts to SBDProtocol to send every packet.
			S = new SBDProtocol(Por);
			NumRegs = (int)RegEnum.NumRegs;
			NumPkts = (int)PktEnum.NumPkts;
			// Regs must exist before InitRegInfo fills it through InitReg; the packet tables
			// follow, and all of them must be ready before Poll or Receive runs.
			Regs = new RegisterList(NumRegs);
			InitRegInfo();
			InitRegPktInfo();
			InitPktInfo();

			// Receive is bound as the callback handed over with every packet Poll sends, so
			// replies for this device come back here.
			LCB = new LLICallback(Receive);
		}

        /// <summary>
        /// checks power up registers for pickup status.
        /// </summary>
		private void pu_print(short pu, short s, out String msg)
		{
			// Counts how many of three pickup bits are set: bit 0x20 of the status word s, and
			// bits 0x01 and 0x04 of the pickup word pu. None leaves Inactive, one gives a full
			// phrase, and two or more give short tags joined with leading spaces. Example: pu =
			// 0x05 and s = 0 give two flags and the text " LT ST/GF".
			msg="Inactive";
			short flags = 0;

			if (0!=(s&0x20)) ++flags;

			if (0!=(pu&0x01)) ++flags;

			if (0!=(pu&0x04)) ++flags;

			if (1==flags)
			{
				if (0!=(s&0x20))
				{
					msg="Current unbalance";
				}

				if (0!=(pu&0x01))
				{
					msg="Inttime";
				}

				if (0!=(pu&0x04))
				{
					msg="Short time/ground";
				}
			}
			else if (1<flags)
			{

				msg="";

				if (0!=(s&0x20))
				{
					msg=" Aunb";
				}

				if (0!=(pu&0x01))
				{
					msg=msg+" LT";
				}

				if (0!=(pu&0x04))
				{
					msg=msg+" ST/GF";
				}
			}
		}

        /// <summary>
        /// Checks target for trip status.
        /// </summary>
		private static void tar_print(short t, short s, out String msg)
		{
	    
			// Keeps the bits under mask 0xF87A; only a result equal to exactly one of 0x20, 0x40,
			// 0x02 or 0x10 names a cause, so a combination such as 0x60 yields an empty string.
			switch (t & 0xF87A)
			{
				case 0x20:
					msg="SHORT CIRCUIT";
					break;
				case 0x40:
					msg="OVERLOAD";
					break;
				case 0x02:
					msg="CURRENT UNBAL";
					break;
				case 0x10:
					msg="GROUND FAULT";
					break;

				case 0:
					// With no target bit set, the status word decides: REMOTE only when bit 0x200
					// is set and bit 0x04 is clear, so s = 0x0200 gives REMOTE and s = 0x0204
					// gives an empty string.
					switch (s & 0x204)
					{
						case 0x200:
							msg="REMOTE";
							break;
						default:
							msg="";
							break;
					}
					break;
				default:
					msg="";
					break;
			}
		}

        /// <summary>
        /// Describe in string format the various registers.
        /// </summary>
        /// <param name="R">Register</param>
        /// <param name="Buf">String to pass in and return string.</param>
		public override void Sprintf(Register R, out String Buf)
		{
			// Amps are scaled with the CT ratio register of this same device, so they mean
			// something only after a realtime reply has filled the ratio. The arithmetic is on
			// integers: raw 2048 with ratio raw 800 gives 2048*800/4096 = 400, and any remainder
			// is dropped.
			switch(R.Info.Type)
			{
				case (ushort)DataTypes.TPhAmp_3C: Buf = String.Format("{0}",R.shortValue()*Regs[(int)RegEnum.PhCTRatio_3C].shortValue()/4096); break;
				// Ground amps use the ground ratio and divide by 40960: raw 4096 with ratio raw
				// 100 gives 10.
				case (ushort)DataTypes.TGndAmp_3C: Buf = String.Format("{0}",R.shortValue()*Regs[(int)RegEnum.GndCTRatio_3C].shortValue()/40960); break;
				// Ratio raw values are halved with integer division, so raw 801 shows as 400.
				case (ushort)DataTypes.TPhRating_3C: Buf = String.Format("{0}",R.shortValue()/2); break;
				case (ushort)DataTypes.TGndRating_3C: Buf = String.Format("{0}",R.shortValue()/2); break;
				// Receive rewrites byte 0 of Breaker Position to 0, 1 or 2 after each realtime
				// reply; any other value shows as empty text.
				case (ushort)DataTypes.TBrkrPosition_3C: switch (R.Value[0])
						   {
							   case 0: Buf = "Closed"; break;
							   case 1: Buf = "Open"; break;
							   case 2: Buf = "Tripped"; break;
							   default: Buf = ""; break;
						   } break;
				// shortValue(2) is passed as the target or pickup word and shortValue() as the
				// status word, matching the parameter order of tar_print (t, s) and pu_print (pu,
				// s).
				case (ushort)DataTypes.TTarget_3C: tar_print(R.shortValue(2),R.shortValue(),out Buf); break;
				case (ushort)DataTypes.TPickup_3C: pu_print(R.shortValue(2),R.shortValue(),out Buf); break;
				// Watchdog shows Fail when bit 0x80 of its single byte is set, and Pass otherwise.
				case (ushort)DataTypes.TWatchdog_3C: if (0!=(R.Value[0]&0x80)) Buf = "Fail"; else Buf = "Pass"; break;
				default: base.Sprintf(R,out Buf); break;
			}
		}

        /// <summary>
        /// Describe in string format the various double values.
        /// </summary>
		public override void SprintfdValue(Register R, double V, out String Buf)
		{
			// Formats a value already produced by dValue, not the raw bytes. Amps are cut to whole
			// numbers by the cast to long, and target and pickup give empty text, since dValue
			// returns 0 for them.
			switch(R.Info.Type)
			{
				case (ushort)DataTypes.TPhAmp_3C: Buf = String.Format("{0}",(long)V); break;
				case (ushort)DataTypes.TGndAmp_3C: Buf = String.Format("{0}",(long)V); break;
				case (ushort)DataTypes.TBrkrPosition_3C: switch ((byte)V)
							 {
								 case 0: Buf = "Closed"; break;
								 case 1: Buf = "Open"; break;
								 case 2: Buf = "Tripped"; break;
								 default: Buf = ""; break;
							 } break;
				case (ushort)DataTypes.TTarget_3C: Buf = ""; break;
				case (ushort)DataTypes.TPickup_3C: Buf = ""; break;
				case (ushort)DataTypes.TWatchdog_3C: if (0!=((byte)V&0x80)) Buf = "Fail"; else Buf = "Pass"; break;
				default: base.SprintfdValue(R,V,out Buf); break;
			}
		}

        /// <summary>
        /// Returns a double for various registers.
        /// </summary>
		public override double dValue(Register R)
		{
			// Mirrors the scaling in Sprintf, still in integer arithmetic, so the double carries
			// no fraction: raw 1000 with phase ratio raw 1000 gives 1000000/4096 = 244. Types that
			// have only a text meaning return 0.
			switch(R.Info.Type)
			{
				case (ushort)DataTypes.TPhAmp_3C: return R.shortValue()*Regs[(int)RegEnum.PhCTRatio_3C].shortValue()/4096;
				case (ushort)DataTypes.TGndAmp_3C: return R.shortValue()*Regs[(int)RegEnum.GndCTRatio_3C].shortValue()/40960;
				case (ushort)DataTypes.TPhRating_3C: return R.shortValue()/2;
				case (ushort)DataTypes.TGndRating_3C: return R.shortValue()/2;
				case (ushort)DataTypes.TBrkrPosition_3C: return R.Value[0];
				case (ushort)DataTypes.TTarget_3C: return 0;
				case (ushort)DataTypes.TPickup_3C: return 0;
				case (ushort)DataTypes.TWatchdog_3C: return 0;
				default: return base.dValue(R);
			}
		}

        /// <summary>
        /// Sets for various registers.
        /// </summary>
		public override void Setd(Register R, double V)
		{
			// No device-specific write conversion exists; every type goes to the base Setd.
			switch(R.Info.Type)
			{
				default: base.Setd(R,V); break;
			}
		}

        /// <summary>
        /// Overrides original register info with custom naming and scales.
        /// </summary>
		public override void SetCustomNaming(ClientSecPerms objClientSecPerms, int RegID, String Name, double Scale, double Offset)
		{
			// Applies the same kind of override that InitRegInfo loads from the database: the
			// shared info is copied so the new name affects this register only. Scale and offset
			// are narrowed to float. The in-memory change is made first and stays even if the
			// database write then throws.
			RegisterInfo RI = new RegisterInfo (RegInfos[RegID]);
			RI.Name = Name;
			Regs[RegID].Info = RI;
			Regs[RegID].Scale = (float)Scale;
			Regs[RegID].Offset = (float)Offset;

			if (UseAEM_DB)
			{
				Registers objRegisters = new Registers();
				objRegisters.SetCustomRegister(objClientSecPerms,DevID,RegID,Name,(float)Scale,(float)Offset);
			}
		}

		/// <summary>
		/// periodically called during normal communications,
		/// it is the responsibility of this method to see to it that all register
		/// that have been flagged for a GET,SET,or CMD are transmitted to and 
		/// correctly acknowledged by the device.
		/// </summary>
		public override void Poll()
		{
			
			LogWriteEntry(DDI.LogLevel.DEBUG ,"Poll ()",EventLogEntryType.Information);

			try
			{
				int i;
				DateTime Now = DateTime.Now;

				// LastTimeSetTick holds the ticks of the last clock set; at 0 it means year 1, so
				// the first Poll always schedules SetTime_3C, and after that it is resent once the
				// last set is more than an hour old.
				DateTime LT = new DateTime(LastTimeSetTick);

				if (LT.AddHours(1)<Now)
				{
					Pkts[(int)PktEnum.SetTime_3C].Send = true;
				}

				// Marks packets from register flags: a pending set marks its set packet, and a
				// pending get or a positive ContinGet marks its get packet. The range checks skip
				// the -1 entries, and a packet marked by several registers is still sent once.
				for (i=0;i<NumRegs;i++)
				{
					if ((Regs[i].SetRequest)&&(RegPktInfos[i].SetPkt>=0)&&(RegPktInfos[i].SetPkt<NumPkts))
					{
						Pkts[RegPktInfos[i].SetPkt].Send=true;
					}
					if ((Regs[i].GetRequest)||(Regs[i].ContinGet>0))
					{
						if ((RegPktInfos[i].GetPkt>=0)&&(RegPktInfos[i].GetPkt<NumPkts))
						{
							Pkts[RegPktInfos[i].GetPkt].Send=true;
						}
					}
				}

				// Each marked packet is built fresh in a 255-byte buffer, with this device's
				// address and the type's message code and length.
				for (i=0;i<NumPkts;i++)
				{
					if (Pkts[i].Send)
					{
						SBDPacket	Pkt;

						Pkt = new SBDPacket();
						Pkt.Data = new byte[255];
						Pkt.MsgT = (byte)PktInfos[i].MsgT;
						Pkt.Len = (byte)PktInfos[i].Len;
						Pkt.Addr = (byte)Address;
						Pkt.Response = PktInfos[i].Response;
						Pkt.Name = Name;
						Pkt.DeviceType = DeviceTypes.DEVICE_TYPE_ST_III_TC;

						// Packets without a reply are unmarked now; request packets stay marked
						// until Receive matches their reply, so an unanswered request goes out
						// again on the next Poll.
						if (!Pkt.Response) Pkts[i].Send=false;

						// Copies the out value of every register mapped to this set packet,
						// requested or not, at its offset, then clears its SetRequest. CmdReset_3C
						// is left out of the clearing because its three registers share the packet
						// and the switch below serves one per send.
						for (int j=0;j<NumRegs;j++)
						{
							if (RegPktInfos[j].SetPkt==i)
							{
	 
								DDI.memcpy(ref Pkt.Data, (int)RegPktInfos[j].SetOffset, Regs[j].OutValue, (int)RegInfos[j].Size);

								if (i!=(int)PktEnum.CmdReset_3C) Regs[j].SetRequest=false;
							}
						}

						switch (i)
						{
							// Serves the first pending clear in this order: min/max (0x02), trip
							// log (0x04), then targets (0x08), and repeats the byte in data byte
							// 1. The others keep SetRequest, so the next Poll marks the packet
							// again and sends them one at a time.
							case (int)PktEnum.CmdReset_3C:
								if (Regs[(int)RegEnum.ClearMinMax_3C].SetRequest)
								{
									Regs[(int)RegEnum.ClearMinMax_3C].SetRequest=false;
									Pkt.Data[0] = 0x02;
								}
								else if (Regs[(int)RegEnum.ClearTripLog_3C].SetRequest)
								{
									Regs[(int)RegEnum.ClearTripLog_3C].SetRequest=false;
									Pkt.Data[0] = 0x04;
								}
								else if (Regs[(int)RegEnum.ClearTargets_3C].SetRequest)
								{
									Regs[(int)RegEnum.ClearTargets_3C].SetRequest=false;
									Pkt.Data[0] = 0x08;
								}
							Pkt.Data[1]=Pkt.Data[0];
							break;
							case (int)PktEnum.SetTime_3C:
							{
								// Overwrites bytes 0 to 4 with the local clock (day, 0, hour,
								// minute, second), replacing any values copied from the time
								// registers, and records the set time for the hourly check.
								Pkt.Data[0] = (byte)Now.Day;
								Pkt.Data[1] = 0;
								Pkt.Data[2] = (byte)Now.Hour;
								Pkt.Data[3] = (byte)Now.Minute;
								Pkt.Data[4] = (byte)Now.Second;
								LastTimeSetTick = Now.Ticks;
                                ((SBDProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);

								// After the set is sent, the same packet object is turned into a
								// realtime request with data byte 3 and sent; the shared send
								// after the switch then sends Pkt again as it now stands.
								Pkt.MsgT = (byte)PktInfos[(int)PktEnum.ReqRealtime_3C].MsgT;
								Pkt.Len = (byte)PktInfos[(int)PktEnum.ReqRealtime_3C].Len;
								Pkt.Addr = (byte)Address;
								Pkt.Response = PktInfos[(int)PktEnum.ReqRealtime_3C].Response;

								Pkt.Data[0] = 3;
                                ((SBDProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
							}
							break;
							// Sensor and protection settings are followed by a realtime request
							// with data byte 3 as well, built the same way in the same packet
							// object.
							case (int)PktEnum.SetSensor_3C:
							case (int)PktEnum.SetProtAmpUnbal_3C:
							{
                                ((SBDProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);

								Pkt.MsgT = (byte)PktInfos[(int)PktEnum.ReqRealtime_3C].MsgT;
								Pkt.Len = (byte)PktInfos[(int)PktEnum.ReqRealtime_3C].Len;
								Pkt.Addr = (byte)Address;
								Pkt.Response = PktInfos[(int)PktEnum.ReqRealtime_3C].Response;
								Pkt.Data[0] = 3;

                                ((SBDProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
							}
							break;
							// A trip goes out as two packets: first the arm message type with the
							// same header and data, then the header is restored to Trip_3C and the
							// shared send after the switch sends the trip itself.
							case (int)PktEnum.Trip_3C:
							{
								Pkts[i].Send=false;

								Pkt.MsgT = (byte)PktInfos[(int)PktEnum.ArmTrip_3C].MsgT;
                                ((SBDProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
								Pkt.MsgT = (byte)PktInfos[i].MsgT;
								Pkt.Len = (byte)PktInfos[i].Len;
								Pkt.Addr = (byte)Address;
								Pkt.Response = PktInfos[i].Response;
								Pkt.Name = Name;
							}
							break;
							// Close uses the same arm-then-act order with the close message types.
							case (int)PktEnum.Close_3C:
							{
								Pkts[i].Send=false;

								Pkt.MsgT = (byte)PktInfos[(int)PktEnum.ArmClose_3C].MsgT;
                                ((SBDProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
								Pkt.MsgT = (byte)PktInfos[i].MsgT;
								Pkt.Len = (byte)PktInfos[i].Len;
								Pkt.Addr = (byte)Address;
								Pkt.Response = PktInfos[i].Response;
								Pkt.Name = Name;
							}
							break;
							// A plain realtime request carries data byte 2, unlike the byte 3 used
							// after set commands.
							case (int)PktEnum.ReqRealtime_3C:
							{
								Pkt.Data[0] = 2;
							}
							break;
						}

                        ((SBDProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
					}
				}
			}
			catch (Exception e)
			{
				// Any exception ends this Poll; marks and requests still set are picked up on the
				// next call.
				LogWriteEntry(DDI.LogLevel.DEBUG,"Error in DDI4300.Poll "+e.Message,EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// this routine is called by the LLI function when a packet is 
		/// sent to this client
		/// </summary>
		public override void Receive(RawPacket Pkt, uint Err, object P1, object P2,Byte[] Frm)
		{
			LogWriteEntry(DDI.LogLevel.INFO ,"DDI4300: Receive called.  Err = "+Err+" Pkt.Len = "+Pkt.Len, EventLogEntryType.Information);
                

			// The base call runs first and may set Failed; in that case no register is touched.
			base.Receive(Pkt, Err, P1,P2,Frm);

			if (Failed) return;

			bool Found = false;
			int i = 0;
			// The loop increments i once more after the match before its condition stops it, hence
			// the i-- below. Example: a reply of type 0x31 matches ReqRealtime_3C at 15, the loop
			// leaves i at 16, and it is set back to 15. First match wins, so a 0x32 reply is
			// treated as ReqTripLog_3C.
			for (;(!Found)&&(i<NumPkts);i++)
			{
				if (PktInfos[i].RespMsgT == Pkt.MsgT)
				{
					Found = true;
				}
			}

			if (Found) i--;
			else 
			{
				// A reply that matches no request type marks the exchange failed and changes no
				// register.
				Failed = true;
				return;
			}
   
			// Every register read from this packet has its bytes copied from the reply at its
			// offset and is marked as holding a value; its get request is cleared either way.
			for (int j=0;j<NumRegs;j++)
			{
				if (RegPktInfos[j].GetPkt==i)
				{
					if (RegPktInfos[j].GetOffset!=-1)
					{
						Regs[j].Valuememcpy(Pkt.Data, (int)RegPktInfos[j].GetOffset, (int)Regs[j].Info.Size);
						Regs[j].ValueSet=true;
					}
					Regs[j].GetRequest=false;
				}
			}
   
			// Special cases
			if (i==(int)PktEnum.ReqRealtime_3C)
			{
				// Fix the breaker status
				if (0!=(Regs[7].Value[0] & 0x01))
				{
					Regs[(int)RegEnum.Brkr_3C].Value[0] = 0;
				}
				else if ((0!=(Regs[7].Value[2] & 0xFA))||
					(0!=(Regs[7].Value[3] & 0xF8)))
				{
					Regs[(int)RegEnum.Brkr_3C].Value[0] = 2;
				}
				else
				{
					Regs[(int)RegEnum.Brkr_3C].Value[0] = 1;
				}
				Regs[(int)RegEnum.Brkr_3C].Value[1] = 0;
				Regs[(int)RegEnum.Brkr_3C].Value[2] = 0;
				Regs[(int)RegEnum.Brkr_3C].Value[3] = 0;
			}
			if (i==(int)PktEnum.ReqSetup_3C)
			{
				// The address register is set from the reply's DevT field rather than from its
				// data bytes.
				Regs[(int)RegEnum.Addr_3C].Value[0] = Pkt.DevT;
			}
			// Clears the mark that Poll left on this request packet, so it is not sent again.
			Pkts[i].Send = false;

			// Callbacks run last, after the special cases, so they see the corrected breaker code
			// and address.
			for (int j=0;j<NumRegs;j++)
			{
				if (RegPktInfos[j].GetPkt==i)
				{
					Regs[j].DoCallBacks();
				}
			}
		}

		/// <summary>
		/// Export register information to db
		/// </summary>
		public static string DBRegAdd()
		{
			SqlCommand		Cmd;
			int				i;

			try
			{
				// Every path returns a message string rather than throwing; the connection comes
				// from the base helper and is opened here.
				SqlConnection Conn = DDI.GetAEM_DB_Static();
				if (null==Conn) return "Error opening database";

				int						DevTypeID;
				DevTypeID = (int)DeviceTypes.DEVICE_TYPE_ST_III_TC;
				InitStaticRegInfo();

				Conn.Open();
				try
				{
					Cmd = new SqlCommand();
					Cmd.Connection = Conn;

					// Make sure protocol exists
                    try
                    {
                        // Each of these seed inserts has its own try with an empty catch, so a
                        // failing insert is skipped and the rest still run.
                        Cmd.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (1, 'SEAbus');";
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                    }

					// Make sure connectivites exist
                    try
                    {
                        Cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                    }

                    try
                    {
                        Cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
				
					// Make sure Port info tables exist
                    try
                    {
                        Cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
				
                    try
                    {
                        Cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
				
					// Make sure ConnectionTypes exist
                    try
                    {
                        Cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (1, 1, 1, 1);";
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
				
                    try
                    {
                        Cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (2, 1, 2, 2);";
                        Cmd.ExecuteNonQuery();
                    }
					catch
					{
					}
				
					// Create the Device Type
                    try
                    {
                        // The device type row uses ID 2, and the two rows below link it to
                        // connection types 1 and 2.
                        Cmd.CommandText =   "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (2, 'ST III/C', 511);";
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
				
                    try
                    {
                        Cmd.CommandText =   "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (2, 1);";
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
				
                    try
                    {
                        Cmd.CommandText =   "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (2, 2);";
                        Cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
				
					// Export Register Info
					String		Q;

					// All register rows for this device type are deleted and written again, so the
					// table ends up matching the current list when every insert succeeds; this
					// delete is not in its own try, so its failure ends the export.
					Q =	"DELETE FROM SEA_DTRegisters WHERE DevTypeID = "+DevTypeID.ToString()+";";
					Cmd.CommandText = Q;
					Cmd.ExecuteNonQuery();

					for (i=0;i<(int)RegEnum.NumRegs;i++)
					{
						// One row per register ID 0 to 56; names go in as parameters while numbers
						// are concatenated. Category is mapped through DevMgr.RegCat2AEMCat, and
						// the data type column is always 8, which DBRegCheck expects.
						Q =	"INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (";
						Q +=	""+DevTypeID.ToString()+", ";
						Q +=			""+i.ToString()+", ";
						Q +=			"@Name, ";
						Q +=				DevMgr.RegCat2AEMCat((int)RegInfos[i].Category)+", ";
						Q +=			"@DDEName, ";
						Q +=			"8, ";
						Q +=			(int)RegInfos[i].RegType+");";

						Cmd.CommandText = Q;
						// Parameters are cleared on each pass because the same command object is
						// reused; null names are stored as empty strings.
						Cmd.Parameters.Clear();
						Cmd.Parameters.AddWithValue("@Name", RegInfos[i].Name ?? "");
						Cmd.Parameters.AddWithValue("@DDEName", RegInfos[i].DDEName ?? "");
						Cmd.ExecuteNonQuery();
					}

					Conn.Close();

					// On success the text is "57 registers OK".
					return (int)RegEnum.NumRegs+" registers OK";

				}
				catch (Exception e)
				{
					// Any failure after opening closes the connection and returns the exception
					// message; rows already written stay.
					Conn.Close();
					return e.Message;
				}
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		/// <summary>
		/// Check the register information stored in the db against the register information.
		/// </summary>
		public static string DBRegCheck()
		{
			SqlCommand		Cmd;
			SqlDataReader	RSR;
			int				i;

			try
			{
				SqlConnection Conn = DDI.GetAEM_DB_Static();
				if (null==Conn) return "Error opening database";

				int						DevTypeID;
				DevTypeID = (int)DeviceTypes.DEVICE_TYPE_ST_III_TC;
				InitStaticRegInfo();

				Conn.Open();
				try
				{
					Cmd = new SqlCommand();
					Cmd.Connection = Conn;

					// Get Register Info
					Cmd.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = "+DevTypeID.ToString()+" ORDER BY RegisterID";

					RSR = Cmd.ExecuteReader();

					// Compares every field of the k-th row with register k and stops at the first
					// difference. Fewer than 57 rows returns an out-of-rows message, and rows
					// beyond 57 are never read. A database null in a string column makes GetString
					// throw, and the catch returns that message.
					for (i=0;i<(int)RegEnum.NumRegs;i++)
					{
						if (RSR.Read())
						{
							int					R_DevTypeID;
							int					R_RegisterID;
							String				R_Name;
							int					R_AEMCatID;
							String				R_DDEName;
							int					R_DataType;
							int					R_RegTypeID;

							R_DevTypeID			= RSR.GetInt32(0);
							R_RegisterID		= RSR.GetInt32(1);
							R_Name				= RSR.GetString(2);
							R_AEMCatID			= RSR.GetInt32(3);
							R_DDEName			= RSR.GetString(4);
							R_DataType			= RSR.GetInt32(5);
							R_RegTypeID			= RSR.GetInt32(6);

							if ((R_DevTypeID==DevTypeID)&&
								(R_RegisterID==i)&&
								(R_RegTypeID==(int)RegInfos[i].RegType)&&
								(R_Name==RegInfos[i].Name)&&
								(R_AEMCatID==DevMgr.RegCat2AEMCat((int)RegInfos[i].Category))&&
								(R_DDEName==RegInfos[i].DDEName)&& 
								(R_DataType==8))
							{
							}
							else
							{
								Conn.Close();
								return "Register mismatch at RegID = "+i.ToString();
							}
						}
						else
						{
							Conn.Close();
							return "Ran out of database registry entries at RegID = "+i.ToString();
						}
					}
				}
				catch (Exception e)
				{
					Conn.Close();
					return e.Message;
				}

				Conn.Close();

				// Reaching here means all 57 rows matched.
				return (int)RegEnum.NumRegs+" registers OK";

			}
			catch (Exception e)
			{
				return e.Message;
			}
		}


        
	}
}
