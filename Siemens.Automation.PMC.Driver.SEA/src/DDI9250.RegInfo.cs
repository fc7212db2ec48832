using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Resources;

namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// Device Driver Interface for Drive 9250.
	/// </summary>
	public partial class DDI9250 : DDI
	{
		#region Properties
        public static RegInfoList RegInfos;
		
		#endregion
		

		/// <summary>
		/// Initialize register infos and apply custom register settings
		/// </summary>
		#region InitStaticRegInfo

		private void InitRegInfo()
		{
			// Any exception is logged at ALWAYS level and swallowed; registers not created yet
			// are then created without custom settings, and no error is raised to the caller.
			try
			{
				InitStaticRegInfo();
				Siemens.Automation.PMC.Driver.SEA.DAL.Registers registers = null;
				Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms CLPerms = null;
								
				if (UseAEM_DB)
				{
    				CLPerms = new Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms();
					registers = new Siemens.Automation.PMC.Driver.SEA.DAL.Registers();
				
					System.Data.SqlClient.SqlDataReader sqlDReader = registers.GetNameableRegisterList(CLPerms,this.DevID);
					try
					{

					while(sqlDReader.Read())
					{
						int iID = sqlDReader.GetInt32(0);
                        // RegInfos is static, so the Nameable flag is shared by every DDI9250
                        // instance, not just this device.
                        RegInfos[iID].Nameable = true;

					}
					}
					finally
					{
						sqlDReader.Close();
					}
				}
				
				//Init reg infos
				for (int i=0;i<NumRegs;i++)
				{
					// Runs after the nameable pass and before custom names, so the stored names,
					// scales and offsets below override the defaults InitReg sets.
					InitReg(i);
				}
				//Populate registers
				if (UseAEM_DB)
				{
					System.Data.SqlClient.SqlDataReader sqlDReader = registers.GetCustomRegisterList(CLPerms, this.DevID);
					try
					{

					while(sqlDReader.Read())
					{
						int iID = sqlDReader.GetInt32(0);
						string sRegisterName = sqlDReader.GetString(1);
						float dScale = sqlDReader.GetFloat(2);
						float dOffset = sqlDReader.GetFloat(3);
						// Copies the shared static info so renaming one device's register leaves
						// RegInfos untouched.
						RegisterInfo ri=new RegisterInfo(RegInfos[iID]);
						ri.Name=sRegisterName;
						Regs[iID].Info=ri;
						Regs[iID].Scale=dScale;
						Regs[iID].Offset=dOffset;
					}
					}
					finally
					{
						sqlDReader.Close();
					}
				}
			}
			catch(Exception e)
			{
				LogWriteEntry(LogLevel.ALWAYS,"Error in InitRegInfo. " + e.Message,EventLogEntryType.Error);
				for (int i=0;i<NumRegs;i++)
					if (Regs[i]==null)
						InitReg(i);
			}
		}
        

		#endregion

	}
}
