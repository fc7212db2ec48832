/*
 * Builds per-register metadata for the device, first from static tables and then, when UseAEM_DB
 * is set, from the database. Nameable flags are set on RegInfos before the InitReg loop, and
 * custom names, scale and offset are written to Regs after it, so InitReg runs before them. A
 * failure is logged and every register left null is still initialised.
 */
using System;
using System.Data;
using System.Diagnostics;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDISBEC : DDI
	{
		
		
		private void InitRegInfo()
		{
			try
			{
				InitStaticRegInfo();

                DAL.Registers reg_dal = null;
                Utils.ClientSecPerms client_sec_perms = null;
                if (UseAEM_DB)
                {
                    client_sec_perms = new Utils.ClientSecPerms();
                    reg_dal = new DAL.Registers();

                    // Column 0 holds a register id, used directly as an index into RegInfos.
                    IDataReader nameable_reader = reg_dal.GetNameableRegisterList(client_sec_perms, DevID);
                    try
                    {
                    while (nameable_reader.Read())
                    {
                        int reg_id = nameable_reader.GetInt32(0);
                        RegInfos[reg_id].Nameable = true;
                    }
                    }
                    finally
                    {
                    nameable_reader.Close();
                    }
                }

				for(int pos = 0; pos < NumRegs; pos++)
				{
					InitReg(pos);
				}

                if (UseAEM_DB)
                {
                    IDataReader custom_reader = reg_dal.GetCustomRegisterList(client_sec_perms, DevID);
                    try
                    {
                    while (custom_reader.Read())
                    {
                        int reg_id = custom_reader.GetInt32(0);
                        string name = custom_reader.GetString(1);
                        float scale = custom_reader.GetFloat(2);
                        float offset = custom_reader.GetFloat(3);

                        // The custom name goes on a new RegisterInfo built from the RegInfos
                        // entry, and only this register's Info is pointed at it.
                        RegisterInfo regInfo = new RegisterInfo(RegInfos[reg_id]);
                        regInfo.Name = name;
                        Regs[reg_id].Info = regInfo;
                        Regs[reg_id].Scale = scale;
                        Regs[reg_id].Offset = offset;
                    }
                    }
                    finally
                    {
                    custom_reader.Close();
                    }
                }
			}
			catch (Exception e)
			{
				LogWriteEntry ( DDI.LogLevel.ALWAYS, "Error in InitRegInfo. " + e.Message, EventLogEntryType.Error ) ;
				// Every register still null when the failure happened gets initialised here, while
				// database overrides not yet applied stay missing.
				for(int pos = 0; pos < NumRegs; pos++)
					if (Regs[pos] == null)
						InitReg(pos);
			}
		}	
	}
}
