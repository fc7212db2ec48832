/*
 * Builds this device's register table: it loads the static register descriptions, then, when
 * UseAEM_DB is set, marks the registers the database lists as nameable, runs InitReg for every
 * index, and overlays custom names, scales and offsets from the database. If any step throws, the
 * error is logged and only registers still unset are initialised.
 */
using System;
using Siemens.Automation.PMC.Driver.SEA.Utils;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using System.Messaging;
using log4net;	



namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDINexus : DDI
    {
        /// <summary>
        /// Static, so it is shared by every DDINexus instance and indexed by register ID.
        /// </summary>
        public static RegInfoList RegInfos;

        private void InitRegInfo()
		{
			try
			{
				InitStaticRegInfo();

                //Database parser
                Registers reg = null;
                // Both stay null unless UseAEM_DB is true; the second database block reuses them
                // under the same condition.
                ClientSecPerms user = null;

                if (UseAEM_DB)
                {
                    user = new ClientSecPerms();
                    reg = new Registers();
                    System.Data.SqlClient.SqlDataReader registers = reg.GetNameableRegisterList(user, DevID);
                    try
                    {
                    while (registers.Read())
                    {
                        int regID = registers.GetInt32(0);
                        // This changes the shared RegInfos entry, not a per-device copy.
                        RegInfos[regID].Nameable = true;   
                    }
                    }
                    finally
                    {
                    registers.Close();
                    }
                }

                for (int i = 0; i < NumRegs; i++)
                {
                    InitReg(i);
                }

                if (UseAEM_DB)
                {
                    System.Data.SqlClient.SqlDataReader registers = reg.GetCustomRegisterList(user, DevID);
                    try
                    {
                    while (registers.Read())
                    {
                        int id = registers.GetInt32(0);
                        string name = registers.GetString(1);
                        float scale = registers.GetFloat(2);
                        float offset = registers.GetFloat(3);

                        // The custom name goes on a separate RegisterInfo built from the shared
                        // entry, and only Regs[id] points to it.
                        RegisterInfo regInfo = new RegisterInfo(RegInfos[id]);
                        regInfo.Name = name;
                        Regs[id].Info = regInfo;
                        Regs[id].Scale = scale;
                        Regs[id].Offset = offset;
                    }
                    }
                    finally
                    {
                    registers.Close();
                    }
                }
			}
			catch (Exception e)
			{
				LogWriteEntry(DDI.LogLevel.ALWAYS, "Error in InitRegInfo. " + e.Message, System.Diagnostics.EventLogEntryType.Error);
				// Entries that were set before the failure are kept.
				for (int i = 0; i < NumRegs; i++)
					if (Regs[i] == null)
						InitReg(i);
			}
		}
	}
}
