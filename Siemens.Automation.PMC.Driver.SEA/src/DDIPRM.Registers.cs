/*
 * Builds the driver's register table from static register info and, when UseAEM_DB is set, from
 * database rows that flag nameable registers and supply custom names, scale and offset. Default
 * registers are created between the two queries, so the second pass has objects to update.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Data.SqlClient;

using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DOM;

using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Driver.SEA;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDIPRM : DDI
	{
        #region "Attributes"
        #endregion
		
        #region "Method"

        private void InitRegInfo()
		{
			// Any failure is logged and ends initialization; registers not created yet are then
			// created with the defaults.
			try
			{	InitStaticRegInfo();

                #region "Dynamic registers info"    

				DAL.Registers regs = null;
				Utils.ClientSecPerms clSecPerms = null;
				if (this.UseAEM_DB)
				{
					clSecPerms = new Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms();
					regs = new Siemens.Automation.PMC.Driver.SEA.DAL.Registers();
				
					// Column 0 of each row is a register ID, used directly as an index into
					// RegInfos.
					SqlDataReader rdr = regs.GetNameableRegisterList(clSecPerms, DevID);
					try
					{
					while(rdr.Read())
					{
						int SEARegRegID = rdr.GetInt32(0);
						RegInfos[SEARegRegID].Nameable = true;
					} 
					}
					finally
					{
						rdr.Close();
					}
				}

				// Runs after the nameable flags are set and before the custom pass, which writes
				// into Regs[regId].
				for(int I=0; I < NumRegs; I++)
				{
					InitReg(I);
				}

				// regs and clSecPerms are created only under this same flag, so they are non-null
				// here.
				if (this.UseAEM_DB)
				{
					SqlDataReader rdr = regs.GetCustomRegisterList(clSecPerms, DevID);
					try
					{
					
					while (rdr.Read()) 
					{
						int regId = rdr.GetInt32(0);
						string name = rdr.GetString(1);
						float scale = rdr.GetFloat(2);
						float offset = rdr.GetFloat(3);

						// The custom name goes on a new RegisterInfo built from the static entry,
						// not on RegInfos itself.
						RegisterInfo regInfo = new RegisterInfo(RegInfos[regId]);
						regInfo.Name = name;
						Regs[regId].Info = regInfo;
				
						Regs[regId].Scale = scale;
						Regs[regId].Offset = offset;
					} 
					}
					finally
					{
						rdr.Close();
					}
				}
                #endregion                  
			}
			catch (Exception exc)
			{
				LogWriteEntry(LogLevel.ALWAYS,"Error in InitRegInfo. " + exc.Message,EventLogEntryType.Error);
				for(int I=0; I < NumRegs; I++)
					if (Regs[I] == null)
						InitReg(I);
			}
		}
        #endregion
	}

	
}        
