/*
 * Builds the register information for this device: static defaults come first. When the AEM
 * database is in use, registers it lists as nameable are flagged, and its custom names, scales and
 * offsets are applied to the registers. On any exception the error is logged and any register
 * still null is created.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDI1150 : DDI
	{
		/// <summary>
		/// Indexed by register ID, which comes from the first column of each database row.
		/// </summary>
		public static RegInfoList RegInfos;

		private void InitRegInfo()
		{
			try{   
				InitStaticRegInfo();
				Registers reg = null;
			
				ClientSecPerms perms = null;
				if (UseAEM_DB)
				{
					perms = new ClientSecPerms();
					reg = new Registers();
					// Get a list of Nameable registers
					SqlDataReader drList = reg.GetNameableRegisterList(perms, DevID);					
					try
					{
					while (drList.Read()) 
					{
						int regID = drList.GetInt32(0);
						RegInfos[regID].Nameable = true;              
					}
					}
					finally
					{
						drList.Close();
					}
				}
			
				//Initialize the Registers array   
				for (int i=0; i<NumRegs; i++)
					InitReg(i);

				// Runs after the InitReg loop because it writes into Regs[regID], which must
				// already exist.
				if (UseAEM_DB)
				{
					// Read the customized DD Info if applicable
					SqlDataReader drCust = reg.GetCustomRegisterList(perms, DevID);
					try
					{
					while (drCust.Read()) 
					{
						int regID = drCust.GetInt32(0);					
						string name = drCust.GetString(1);
						float scale = drCust.GetFloat(2);
						float offset = drCust.GetFloat(3);

						RegisterInfo rinfo = new RegisterInfo(RegInfos[regID]);
						rinfo.Name = name;
						Regs[regID].Info = rinfo;
						Regs[regID].Scale = scale;
						Regs[regID].Offset = offset;						
					}
					}
					finally
					{
						drCust.Close();
					}
				}
			}
			catch(Exception err)
			{
				LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. "+err.Message, EventLogEntryType.Error);				
				// Fills only the registers still null, so any partial database failure still
				// leaves every register initialised.
				for (int i=0; i<NumRegs; i++)
					if (Regs[i] == null)
						InitReg(i);
			}
		}
	}
}
