/*
 * Drives a device type whose readings arrive through a wireless port as lists of energy values and
 * text timestamps. A static, shared table of register descriptions is built once and copied into
 * per-instance registers. These can be renamed and rescaled from a database. Poll hands a callback
 * to the port whenever any register wants reading or writing. The callback, WirelessReceive,
 * writes values and timestamps into paired registers, stamps the last-data time and derives demand
 * from the two newest readings. Two static helpers write the register table to the database and
 * check it there.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Text;
using System.Drawing;
using System.IO;
using System.Security;
using System.Security.Permissions;

using Siemens.Automation.PMC.Comm;

using Siemens.Automation.PMC.Driver.SEA.DAL;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA
{
	[Serializable]
    public class DDI9100 : DDI
    {
		/// <summary>
		/// Register indexes double as array positions in RegInfos and Regs, and WirelessReceive
		/// relies on this layout: kWh at 1 and its time at 2, then each previous interval as a
		/// value/time pair from 3 up to 20. NumRegs is the count, not a register.
		/// </summary>
		public enum RegEnum : int	
		{
			kWd_9100			    = 0,
			kWh_9100		        = 1,
			kWh_Time_9100			= 2,
			kWh_Prev1_9100		    = 3,
			kWh_Prev1_Time_9100	    = 4,
			kWh_Prev2_9100		    = 5,
			kWh_Prev2_Time_9100	    = 6,
			kWh_Prev3_9100		    = 7,
			kWh_Prev3_Time_9100	    = 8,
			kWh_Prev4_9100		    = 9,
			kWh_Prev4_Time_9100	    = 10,
			kWh_Prev5_9100		    = 11,
			kWh_Prev5_Time_9100	    = 12,
			kWh_Prev6_9100		    = 13,
			kWh_Prev6_Time_9100	    = 14,
			kWh_Prev7_9100		    = 15,
			kWh_Prev7_Time_9100	    = 16,
			kWh_Prev8_9100		    = 17,
			kWh_Prev8_Time_9100	    = 18,
			kWh_Prev9_9100		    = 19,
			kWh_Prev9_Time_9100	    = 20,
			LDR_9100			    = 21,
			Comm			        = 22,
			CommF			        = 23,
			NumRegs                 = 24
		}

		/// <summary>
		/// Numeric codes stored in RegisterInfo.Type and switched on by the formatting methods
		/// below. The two timestamp codes at the end are handled only in this class; the others
		/// fall through to the base class.
		/// </summary>
		private enum DataTypes : ushort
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
            TTimestamp_9100 = 15,
            TTimestamp2_9100 = 16
		}

        /// <summary>
        /// Bound to WirelessReceive in the constructor and handed to the port in Poll, so the port
        /// can deliver data to this instance.
        /// </summary>
        public WirelessPort.WirelessLLICallback wLCB;
        DateTime LastData;   // time we last received any data (could be in past)

        /// <summary>
        /// Shared by every instance of this class; filled by InitStaticRegInfo and copied per
        /// register in InitReg.
        /// </summary>
        public static RegInfoList RegInfos;

        /// <summary>
        /// Fills slot R only if it is still empty. Repeated calls to InitStaticRegInfo from each
        /// constructor and from the database helpers therefore keep the first description and any
        /// Nameable flag already set on it.
        /// </summary>
        public static void InitStaticReg(string Name,
			                   string DDEName, 
							   int R,
							   UInt16 Size,
							   UInt16 Type,
			                   RegCategories Cat)
		{
			if (RegInfos[R] == null)
			{
				RegisterInfo RegInfo = new RegisterInfo (Name, DDEName, Size, Type, Cat);				
				RegInfos[R] = RegInfo;
			}
		}

		/// <summary>
		/// Wraps the shared description for slot R in a new per-device Register and records its
		/// index. The constructor must allocate Regs first.
		/// </summary>
		public void InitReg(int R)
		{
			Register TheReg = new Register(RegInfos[R], this);

			Regs[R] = TheReg;
			TheReg.RegID = R;
		}

		/// <summary>
		/// Safe to call repeatedly: the list is created only once and existing slots are kept. Any
		/// exception is written to the Application event log rather than rethrown, and the loop
		/// after the catch then logs the first slot that is still null.
		/// </summary>
		public static void InitStaticRegInfo()	
        {
			int NReg = (int)RegEnum.NumRegs;

			try
			{
				if (RegInfos == null)
				{
					RegInfos = new RegInfoList (NReg);
				};

                // Value registers are 8-byte doubles. Timestamp registers hold 35 bytes of text,
                // which is enough for the string WirelessReceive builds.
                InitStaticReg("kW Demand (15-min)", "kWd", (int)RegEnum.kWd_9100, 8, (UInt16)DataTypes.Double, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh", "kWh", (int)RegEnum.kWh_9100, 8, (UInt16)DataTypes.Double, RegCategories.REG_REALTIME);								

				InitStaticReg ("kWh Time", "kWhT", (int)RegEnum.kWh_Time_9100, 35, (UInt16)DataTypes.TTimestamp_9100, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 1", "kWhP1", (int)RegEnum.kWh_Prev1_9100, 8, (UInt16)DataTypes.Double, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 1 Time", "kWhP1T", (int)RegEnum.kWh_Prev1_Time_9100, 35, (UInt16)DataTypes.TTimestamp_9100, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 2", "kWhP2", (int)RegEnum.kWh_Prev2_9100, 8, (UInt16)DataTypes.Double, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 2 Time", "kWhP2T", (int)RegEnum.kWh_Prev2_Time_9100, 35, (UInt16)DataTypes.TTimestamp_9100, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 3", "kWhP3", (int)RegEnum.kWh_Prev3_9100, 8, (UInt16)DataTypes.Double, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 3 Time", "kWhP3T", (int)RegEnum.kWh_Prev3_Time_9100, 35, (UInt16)DataTypes.TTimestamp_9100, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 4", "kWhP4", (int)RegEnum.kWh_Prev4_9100, 8, (UInt16)DataTypes.Double, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 4 Time", "kWhP4T", (int)RegEnum.kWh_Prev4_Time_9100, 35, (UInt16)DataTypes.TTimestamp_9100, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 5", "kWhP5", (int)RegEnum.kWh_Prev5_9100, 8, (UInt16)DataTypes.Double, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 5 Time", "kWhP5T", (int)RegEnum.kWh_Prev5_Time_9100, 35, (UInt16)DataTypes.TTimestamp_9100, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 6", "kWhP6", (int)RegEnum.kWh_Prev6_9100, 8, (UInt16)DataTypes.Double, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 6 Time", "kWhP6T", (int)RegEnum.kWh_Prev6_Time_9100, 35, (UInt16)DataTypes.TTimestamp_9100, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 7", "kWhP7", (int)RegEnum.kWh_Prev7_9100, 8, (UInt16)DataTypes.Double, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 7 Time", "kWhP7T", (int)RegEnum.kWh_Prev7_Time_9100, 35, (UInt16)DataTypes.TTimestamp_9100, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 8", "kWhP8", (int)RegEnum.kWh_Prev8_9100, 8, (UInt16)DataTypes.Double, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 8 Time", "kWhP8T", (int)RegEnum.kWh_Prev8_Time_9100, 35, (UInt16)DataTypes.TTimestamp_9100, RegCategories.REG_REALTIME);
				InitStaticReg ("kWh Previous Interval 9", "kWhP9", (int)RegEnum.kWh_Prev9_9100, 8, (UInt16)DataTypes.Double, RegCategories.REG_REALTIME);
                InitStaticReg("kWh Previous Interval 9 Time", "kWhP9T", (int)RegEnum.kWh_Prev9_Time_9100, 35, (UInt16)DataTypes.TTimestamp_9100, RegCategories.REG_REALTIME);
                InitStaticReg("Last Data Received At", "LDR", (int)RegEnum.LDR_9100, 35, (UInt16)DataTypes.TTimestamp2_9100, RegCategories.REG_REALTIME);
                InitStaticReg("Communications Status", "Comm", (int)RegEnum.Comm, 1, (UInt16)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                // Each status register gets two display states. A masked value of 1 shows "Ok" and
                // 0 shows "FAIL", both under mask 0x00FF. These arrays are reassigned on every
                // call, even when InitStaticReg kept an existing entry.
                RegInfos[(int)RegEnum.Comm].NumStrings = 2;
                RegInfos[(int)RegEnum.Comm].Strings = new string[2];
                RegInfos[(int)RegEnum.Comm].StrValues = new int[2];
                RegInfos[(int)RegEnum.Comm].BitMasks = new UInt16[2];
                RegInfos[(int)RegEnum.Comm].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.Comm].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Comm].BitMasks[0] = 0x00FF;
                RegInfos[(int)RegEnum.Comm].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.Comm].StrValues[1] = 0;
                RegInfos[(int)RegEnum.Comm].BitMasks[1] = 0x00FF;
                InitStaticReg("Communications Status Filtered", "CommF", (int)RegEnum.CommF, 1, (UInt16)DataTypes.TFilter, RegCategories.REG_BINARY_STAT);
                RegInfos[(int)RegEnum.CommF].NumStrings = 2;
                RegInfos[(int)RegEnum.CommF].Strings = new string[2];
                RegInfos[(int)RegEnum.CommF].StrValues = new int[2];
                RegInfos[(int)RegEnum.CommF].BitMasks = new UInt16[2];
                RegInfos[(int)RegEnum.CommF].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.CommF].StrValues[0] = 1;
                RegInfos[(int)RegEnum.CommF].BitMasks[0] = 0x00FF;
                RegInfos[(int)RegEnum.CommF].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.CommF].StrValues[1] = 0;
                RegInfos[(int)RegEnum.CommF].BitMasks[1] = 0x00FF;
            }
			catch (Exception e)
			{
				System.Diagnostics.EventLog EL = new System.Diagnostics.EventLog("Application");
				EL.Source = "Access Energy Manager DDI";
				EL.WriteEntry("Error in InitStaticRegInfo. " + e.Message, System.Diagnostics.EventLogEntryType.Error);
				EL.Dispose();
			}
			// Runs even after an exception, so a partly built table is reported with the first
			// missing index. The method returns at the first gap.
			for (int R=0; R<NReg; R++)
			{
				if (RegInfos[R] == null) 
				{
					System.Diagnostics.EventLog EL = new System.Diagnostics.EventLog("Application");
					EL.Source = "Access Energy Manager DDI";
					EL.WriteEntry ("InitStaticRegInfo: Not all RegInfo classes initialized: " + R, System.Diagnostics.EventLogEntryType.Error);
					EL.Dispose();
					return;
				}
			}
		}

		/// <summary>
		/// The order matters. Nameable flags are set on the shared descriptions before registers
		/// are created. Custom names then replace a register's Info with a copy, so a rename
		/// changes only this device.
		/// </summary>
		private void InitRegInfo ()
		{           
			try 
		    {
				int i;

		        // Ensure the Static registry list is initialized
		        InitStaticRegInfo();             
	    
	            // Both stay null when the database is off; the second database block reuses them,
	            // and that block is guarded by the same UseAEM_DB flag.
	            DAL.Registers Reg = null;
	            Utils.ClientSecPerms ClientSecPerms = null;
			
	            if (UseAEM_DB) 
		        {
		    	    ClientSecPerms = new Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms();
			        Reg = new DAL.Registers();
			        // Construct a list of Registers that can be renamed using the AEM client
			        SqlDataReader rdr = Reg.GetNameableRegisterList(ClientSecPerms, DevID);		   
			        try
			        {
			        while (rdr.Read()) 
			        {
				        int RegID = rdr.GetInt32(0);		    				
				        // Sets the flag on the shared static description, so it is seen by every
				        // instance of this class.
				        RegInfos[RegID].Nameable=true;
			        }
				    }
				    finally
				    {
				        rdr.Close();
				    }
	            }

				// Construct list of registers
				for (i = 0; i < NumRegs; i++)
					InitReg (i);	    

	            if (UseAEM_DB) 
		        {
		    	    SqlDataReader rdr = Reg.GetCustomRegisterList(ClientSecPerms, DevID);		    	
		    	    try
		    	    {
			        while (rdr.Read()) 
			        {
				        int RegID  = rdr.GetInt32(0);
				        string Name = rdr.GetString(1);
				        float  Scale = rdr.GetFloat(2);
				        float  Offset = rdr.GetFloat(3);											

				        // Copies the description before renaming, so other devices sharing
				        // RegInfos[RegID] keep the default name.
				        RegisterInfo RegInfo = new RegisterInfo(RegInfos[RegID]);
				        RegInfo.Name = Name;
				        Regs[RegID].Info = RegInfo;
				        Regs[RegID].Scale = Scale;
				        Regs[RegID].Offset = Offset;
			        }
				    }
				    finally
				    {
				        rdr.Close();
				    }
				}
		    }
            catch (Exception e) 
		    {
            	LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. "+e.Message, System.Diagnostics.EventLogEntryType.Error);
            	// After any failure, fills every slot still null with a default register, so later
            	// code indexing Regs never meets a null.
            	for (int i = 0; i < NumRegs; i++)
            		if (Regs[i] == null)
            			InitReg (i);
		    }
        }

		/// <summary>
		/// Flags every register before Comm for reading, 22 in all. The first Poll therefore finds
		/// GetReq true and registers the callback.
		/// </summary>
		private void AEMSetup()
		{
			Regs[(int)RegEnum.kWh_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Time_9100].GetRequest = true;
			Regs[(int)RegEnum.kWd_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev1_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev1_Time_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev2_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev2_Time_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev3_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev3_Time_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev4_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev4_Time_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev5_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev5_Time_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev6_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev6_Time_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev7_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev7_Time_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev8_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev8_Time_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev9_9100].GetRequest = true;
			Regs[(int)RegEnum.kWh_Prev9_Time_9100].GetRequest = true;			
			Regs[(int)RegEnum.LDR_9100].GetRequest = true;
		}
		
		/// <summary>
		/// NumRegs and Regs must be set before InitRegInfo, which fills Regs. LastData starts at
		/// construction, so the one-hour silence check in WirelessReceive is measured from here
		/// until the first data arrives.
		/// </summary>
		public DDI9100 (Port Por, int A, string N, int DevID, bool UseDB)			  
					   :base(Por, A, N, DeviceTypes.TYPE9100, DevID, UseDB)
		{			
			TypeName = "9100";
            NumRegs = (int)RegEnum.NumRegs;
			Regs = new RegisterList (NumRegs);

			InitRegInfo ();
            AEMSetup();
            wLCB = new WirelessPort.WirelessLLICallback (WirelessReceive);
            LastData = DateTime.Now;
		}
		
		/// <summary>
		/// Falls out of the switch only for the timestamp cases; those leave their text in SBuf,
		/// which starts as "Error". Other cases set Buf and return directly. Any exception becomes
		/// the message text.
		/// </summary>
		public override void Sprintf(Register R, out string Buf)
		{
            StringBuilder SBuf = new StringBuilder("Error");
			try 
			{
				switch (R.Info.Type)
				{
                    case (UInt16)DataTypes.Double:
                        // The offset is added before scaling. For example, scale 2, offset 1 and
                        // raw value 3 display as 8.
                        Buf = string.Format("{0:G}", (double)(R.Scale * (R.Offset + DDI.Double(R.Value))));
						return;

                    case (UInt16)DataTypes.TTimestamp_9100:
                        if (!R.ValueValid())
                        {
                            SBuf = new StringBuilder("None yet");
                        }
                        else
                        {
                            try
                            {
                                // Reads fixed character positions of text like yyyy-MM-ddTHH:mm:ss
                                // and subtracts 48, the code of '0', from each digit. For example,
                                // characters '1' and '2' at indexes 5 and 6 give month
                                // (49-48)*10+(50-48)=12.
                                int Year = ((R.Value[0] - 48) * 1000) + ((R.Value[1] - 48) * 100) + ((R.Value[2] - 48) * 10) + (R.Value[3] - 48);
                                int Month = ((R.Value[5] - 48) * 10) + (R.Value[6] - 48);
                                int Day = ((R.Value[8] - 48) * 10) + (R.Value[9] - 48);
                                int Hour = ((R.Value[11] - 48) * 10) + (R.Value[12] - 48);
                                int Min = ((R.Value[14] - 48) * 10) + (R.Value[15] - 48);
                                int Sec = ((R.Value[17] - 48) * 10) + (R.Value[18] - 48);
                                DateTime Date = new DateTime(Year, Month, Day, Hour, Min, Sec);
                                SBuf = new StringBuilder(Date.ToString("ddd MMM dd yyyy HH:mm:ss"));
                            }
                            catch (Exception)
                            {
                                // Out-of-range fields make the DateTime constructor throw; this is
                                // reported as "Invalid date" rather than the exception text.
                                Buf = "Invalid date";
                                return;
                            }
                        }
                        break;

                    case (UInt16)DataTypes.TTimestamp2_9100:
                        // Tests the marker byte that WirelessReceive writes into the last-data
                        // register while nothing has arrived, instead of ValueValid.
                        if (Regs[(int)RegEnum.LDR_9100].Value[4] == 78)
                        {
                            SBuf = new StringBuilder("Nothing yet");
                        }
                        else
                        {
                            int Year = ((R.Value[0] - 48) * 1000) + ((R.Value[1] - 48) * 100) + ((R.Value[2] - 48) * 10) + (R.Value[3] - 48);
                            int Month = ((R.Value[5] - 48) * 10) + (R.Value[6] - 48);
                            int Day = ((R.Value[8] - 48) * 10) + (R.Value[9] - 48);
                            int Hour = ((R.Value[11] - 48) * 10) + (R.Value[12] - 48);
                            int Min = ((R.Value[14] - 48) * 10) + (R.Value[15] - 48);
                            int Sec = ((R.Value[17] - 48) * 10) + (R.Value[18] - 48);
                            DateTime Date = new DateTime(Year, Month, Day, Hour, Min, Sec);
                            SBuf = new StringBuilder(Date.ToString("ddd MMM dd yyyy HH:mm:ss"));
                        }
                        break;

					default:
						// Unset registers show "None yet"; valid ones use the base class format.
						if (!R.ValueValid())
						{
							Buf = "None yet";
						}
						else
						{
							base.Sprintf(R, out Buf);
						}
						return;
				}
			}
			catch (Exception e)
			{
				Buf = e.Message;
				return;
			}
			Buf = SBuf.ToString();
		}

		public override void SprintfdValue(Register R, double V, out string Buf)
		{
			StringBuilder SBuf = new StringBuilder();
			switch (R.Info.Type)
			{
                case (UInt16)DataTypes.Double:
                    // The "F1" format shows the value with one decimal place.
                    Buf = String.Format("{0:F1}", V);
					return;

				// Every type other than Double is formatted by the base class.
				default:
					base.SprintfdValue(R, V, out Buf);
					return;
			}
		}

		/// <summary>
		/// Timestamp registers are turned into file-time ticks (100 ns units) as a double.
		/// WirelessReceive subtracts two of these to get the interval length for demand. Parsing
		/// follows Sprintf's fixed character positions.
		/// </summary>
		public override double dValue(Register R)
		{
			switch (R.Info.Type)
			{
                case (UInt16)DataTypes.TTimestamp_9100:
					int Year = ((R.Value[0]-48) * 1000) + ((R.Value[1]-48) * 100) + ((R.Value[2]-48) * 10) + (R.Value[3]-48);
					int Month = ((R.Value[5]-48) * 10) + (R.Value[6]-48);
					int Day = ((R.Value[8]-48) * 10) + (R.Value[9]-48);
					int Hour = ((R.Value[11]-48) * 10) + (R.Value[12]-48);
					int Min = ((R.Value[14]-48) * 10) + (R.Value[15]-48);
					int Sec = ((R.Value[17]-48) * 10) + (R.Value[18]-48);
					DateTime Date = new DateTime (Year, Month, Day, Hour, Min, Sec);
					return (Date.ToFileTimeUtc());
					
				default:
					return(base.dValue(R));
			}
		}

		/// <summary>
		/// Every type currently goes to the base class; the switch only gives a place for
		/// type-specific cases.
		/// </summary>
		public override void Setd(Register R, double V)
		{
			switch (R.Info.Type)
			{
				default:
					base.Setd(R, V);
					break;
			}
		}

		/// <summary>
		/// Updates the in-memory register first, then saves it when the database is in use. The
		/// copied description keeps the rename local to this device. Scale and offset are stored as
		/// float in both places.
		/// </summary>
		public override void SetCustomNaming(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
		{     
			RegisterInfo RegInfo = new RegisterInfo(RegInfos[RegID]);
			RegInfo.Name = Name;
			Regs[RegID].Info = RegInfo;
			Regs[RegID].Scale = (float)Scale;
			Regs[RegID].Offset = (float)Offset;
						
			if (UseAEM_DB)
			{
				DAL.Registers dalReg = new DAL.Registers();
				dalReg.SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float)Scale, (float)Offset);
			}
		}

		/// <summary>
		/// Does no I/O itself. If any register has a pending set, a pending get or a nonzero
		/// ContinGet, it queues wLCB on the wireless port for this device's address and subnet
		/// master. Data then arrives later through WirelessReceive. A port that is not a
		/// WirelessPort makes the cast throw, and this is only logged at debug level.
		/// </summary>
		public override void Poll ()
		{
			LogWriteEntry(LogLevel.DEBUG, "Poll ()" , System.Diagnostics.EventLogEntryType.Information);
			try
			{
				bool GetReq = false, SetReq = false;
				int R;

				// Compute GetReq.  If true, some regs need to be read
				for (R=0; R<NumRegs; R++)
				{	
					if (Regs[R].SetRequest)
					{
						SetReq = true;
					}
					if (Regs[R].GetRequest || Regs[R].ContinGet != 0)
					{
						GetReq = true;
					}
				}
				WirelessPort Por = (WirelessPort)P;

				if (GetReq || SetReq)
				{		
					Por.AddCallback (wLCB, (int)Address, (int)SubnetMasterAddress);
				}							
				return;
			}
			catch (Exception e) 
			{
				LogWriteEntry(LogLevel.DEBUG, "Error in DDI9100.Poll " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
		}
		
        /// <summary>
        /// Timestamps and Values are parallel lists, read from their ends. The last entry fills kWh
        /// and kWh Time, and the one before fills Previous Interval 1, and so on. Communication
        /// status is updated before any data, and processing stops if the device is then marked
        /// Failed.
        /// </summary>
        public void WirelessReceive (ArrayList Timestamps, ArrayList Values)
        {
			LogWriteEntry(LogLevel.DEBUG, "DDI9100: Receive called.  "+Values.Count+" data values returned", System.Diagnostics.EventLogEntryType.Information);
			if (Values.Count != 0)
			{
				// Only a non-empty delivery refreshes LastData; empty deliveries let the one-hour
				// timeout run out.
				LastData = DateTime.Now;
			}
			// Go not connected if wireless network has been unheard from in a long time
			if (LastData.AddHours(1) < DateTime.Now)
			{
				// The second argument tells Receive whether the device has gone quiet (1) or has
				// not (0). On a timeout the port's NoResponseCount is also read, incremented and
				// written back.
				RawPacket RP = new RawPacket();
				Receive ((RawPacket)RP, 1u, null, null, null);
				SEAbusStatus tStatus = P.Status;

				tStatus.NoResponseCount++;
				P.Status = tStatus;
			}
			else
			{
				RawPacket RP = new RawPacket();
				Receive ((RawPacket)RP, 0u, null, null, null);
			}
			if (Failed) return;

            try
            {
                DateTime Time;
                if (Values.Count > 0)
                {
                    // Get the current time on the PC
                    Time = DateTime.Now;

                    // Build up a string compatible with the timestamps in register 2
                    StringBuilder Tm = new StringBuilder(Time.Year.ToString() + "-" + Time.Month.ToString("00") + "-" + Time.Day.ToString("00") + "T" +
                        Time.Hour.ToString("00") + ":" + Time.Minute.ToString("00") + ":" + Time.Second.ToString("00") + ".0000000-07:00");

                    // Stamps the last-data register with the PC's current time in the same
                    // character layout the timestamp parser expects. The copy stops at the
                    // register's length, so longer text is cut off.
                    for (int i = 0; i < Tm.Length && i < Regs[(int)RegEnum.LDR_9100].Value.Length; i++)
                        Regs[(int)RegEnum.LDR_9100].Value[i] = (byte)Tm[i];
                }
                else if (!Regs[(int)RegEnum.LDR_9100].ValueSet)
                {
                    Regs[(int)RegEnum.LDR_9100].Value[4] = 78; // 'N' marks that no data has been received yet
                }
                // Set even when no data came, so after the first call the register counts as valid
                // and Sprintf can show the no-data marker.
                Regs[(int)RegEnum.LDR_9100].ValueSet = true;
                Regs[(int)RegEnum.LDR_9100].GetRequest = false;
                Regs[(int)RegEnum.LDR_9100].DoCallBacks();

                // Process the values in the arraylists
                for (int k = 0; k < Values.Count && 2 + k * 2 < (int)RegEnum.LDR_9100; k++)
                {
                    // Values[Count-1-k] walks the list from newest to oldest, assuming the port
                    // appends readings in time order.
                    Regs[1 + k * 2].ValueSetDouble(Convert.ToDouble(Values[Values.Count - 1 - k]));
                    Regs[1 + k * 2].ValueSet = true;
                    Regs[1 + k * 2].GetRequest = false;

                    // Get the date as string, then transfer it to the register
                    StringBuilder Tm = new StringBuilder((string)Timestamps[Timestamps.Count - 1 - k]);
                    // Timestamp text is copied byte by byte into the fixed-size register, cut off
                    // at its length.
                    for (int i = 0; i < Tm.Length && i < Regs[2 + k * 2].Value.Length; i++)
                        Regs[2 + k * 2].Value[i] = (byte)Tm[i];
                    Regs[2 + k * 2].ValueSet = true;
                    Regs[2 + k * 2].GetRequest = false;
                }
                // Process the demand
                if (Values.Count > 1)
                {
                    // Needs at least two readings, since demand is the energy difference between
                    // the newest and previous intervals over the time between their timestamps.
                    double Energy = Regs[(int)RegEnum.kWh_9100].dValue();
                    double PrevEnergy = Regs[(int)RegEnum.kWh_Prev1_9100].dValue();
                    // delta time in hours
                    double TimeDelta = (double)(Regs[(int)RegEnum.kWh_Time_9100].dValue() - Regs[(int)RegEnum.kWh_Prev1_Time_9100].dValue()) / 3600 / 1e7;
                    double Demand = (Energy - PrevEnergy) / TimeDelta;
                    // Rounds positive demand to one decimal by adding 0.05 and truncating. For
                    // example, 12.36 becomes 124.1, then 124, then 12.4, while 12.34 becomes 12.3.
                    Int64 Dmnd2 = (long)((Demand+0.05)*10); // 0.05 to overcome roundoff(?) problems
                    Demand = Dmnd2 / 10.0;
                    Regs[(int)RegEnum.kWd_9100].ValueSetDouble(Demand);
                    Regs[(int)RegEnum.kWd_9100].ValueSet = true;
                    Regs[(int)RegEnum.kWd_9100].GetRequest = false;
                    Regs[(int)RegEnum.kWd_9100].DoCallBacks();
                }
            }
			catch (Exception e)
			{
                String err = e.Message;
                LogWriteEntry(LogLevel.ALWAYS, "Error in DDI9100.WirelessReceive " + err, System.Diagnostics.EventLogEntryType.Error);
			}
            // Do callbacks on the data registers
            for (int R = 0; R < 21; R++)
            {
                Regs[R].DoCallBacks();
            }
			return;
		}

		/// <summary>
		/// Registers this device type in the database. It inserts lookup rows (ignoring failures),
		/// then removes and rewrites one SEA_DTRegisters row per register from the static table. It
		/// returns a status string instead of throwing.
		/// </summary>
		public static string DBRegAdd ()
		{	
			try 
			{
				SqlConnection Conn = DDI.GetAEM_DB_Static();
				if (Conn == null)
				{
					return ("Error opening database");
				}
				else
				{
					int DevTypeID = (int)DeviceTypes.TYPE9100;					
					InitStaticRegInfo ();

					Conn.Open();
					try 
					{
						SqlCommand Comm = new SqlCommand();
						Comm.Connection = Conn;
						
						// Some inserts may fail.  We are not too worried about that
						// at this point
						try 
						{
							Comm.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (4, 'Wireless');";
							Comm.ExecuteNonQuery();
						}
						catch {;}
						try 
						{
							Comm.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (3, 'File');";
							Comm.ExecuteNonQuery();
						}
						catch {;}
						try 
						{
							Comm.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (3, 'SEA_FilePortInfo');";
							Comm.ExecuteNonQuery();
						}
						catch {;}
						try 
						{
							Comm.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (7, 4, 3, 3);";
							Comm.ExecuteNonQuery();
						}
						catch {;}
						try 
						{
							Comm.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (1000, '9100', 18014398509482500);";
							Comm.ExecuteNonQuery();
						}
						catch {;}
						try 
						{
							Comm.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (1000, 7);";
							Comm.ExecuteNonQuery();
						}
						catch {;}
                        // Deleting first makes the following inserts a full replacement, so
                        // running this again does not produce duplicate rows.
                        Comm.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID + ";";
						Comm.ExecuteNonQuery();

						for (int R=0; R<(int)RegEnum.NumRegs; R++)
						{
							// DataTypeID is written as TDiscrete for every register, whatever its
							// real type; DBRegCheck expects exactly that. Category is mapped
							// through DevMgr.RegCat2AEMCat.
							Comm.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (" + DevTypeID + ", " + R + ", @Name, " + (int)DevMgr.RegCat2AEMCat((int)RegInfos[R].Category) + ", @DDEName, " + (int)DataTypes.TDiscrete + ", " + (int)RegInfos[R].RegType + ");";
							Comm.Parameters.Clear();
							// Name and DDEName go in as parameters, with null replaced by an empty
							// string.
							Comm.Parameters.AddWithValue("@Name", RegInfos[R].Name ?? "");
							Comm.Parameters.AddWithValue("@DDEName", RegInfos[R].DDEName ?? "");
							Comm.ExecuteNonQuery();
						}
						Conn.Close();
						return((int)RegEnum.NumRegs + " registers OK");
					}
					catch (Exception e)
					{
						Conn.Close();
						return(e.Message);
					}
				}                 
			}
			catch (Exception e) 
			{
				return(e.Message);
			}
		}

		/// <summary>
		/// Compares database rows for this device type, in RegisterID order, with the static table.
		/// It stops at the first difference or at the first missing row. Rows past NumRegs are not
		/// read, and database errors come back as the message text.
		/// </summary>
		public static string DBRegCheck ()
		{	
			try 
			{
				SqlConnection Conn = DDI.GetAEM_DB_Static();
				if (Conn == null)
				{
					return ("Error opening database");
				}
				else
				{			
					int DevTypeID = (int)DeviceTypes.TYPE9100;
					InitStaticRegInfo ();
					Conn.Open();
					try 
					{
						SqlCommand Comm = new SqlCommand();
						Comm.Connection = Conn;

                        Comm.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID + " ORDER BY RegisterID";
						SqlDataReader R = Comm.ExecuteReader();

						for (int i=0; i<(int)RegEnum.NumRegs; i++)
						{
							if (R.Read())
							{
								int DevID = R.GetInt32(0);
								int RegID = R.GetInt32(1);
								string Name = R.GetString(2);
								int CatID = R.GetInt32(3);
								string DDEName = R.GetString(4);
								int DataTypeID = R.GetInt32(5);
								int RegTypeID = R.GetInt32(6);

								// A row must match on every column, with the same category mapping
								// and fixed TDiscrete data type that DBRegAdd writes. Otherwise
								// the first mismatching index is reported.
								if (DevID != DevTypeID || RegID != i || RegTypeID != (int)RegInfos[i].RegType ||
									Name != RegInfos[i].Name || CatID != (int)DevMgr.RegCat2AEMCat((int)RegInfos[i].Category) ||
									DDEName != RegInfos[i].DDEName || DataTypeID != (int)DataTypes.TDiscrete)
								{
									Conn.Close();
									return ("Register mismatch at RegID = " + i);
								}
							}
							else
							{
								Conn.Close();
								return("Ran out of database registry entries at RegID = " + i);
							}
						}									
					}
					catch (Exception e)
					{
						Conn.Close();
						return(e.Message);
					}
					Conn.Close();
					return((int)RegEnum.NumRegs + " registers OK");
				}                 
			}
			catch (Exception e) 
			{
				return(e.Message);
			}
		}		
    }
}
