/*
 * Builds this device's register information in stages. First the static defaults are set up. When
 * UseAEM_DB is set, one database query marks which registers can be named. Every register from 0
 * to NumRegs-1 is then initialised, and a second query sets a custom name, scale and offset on the
 * listed registers. RegInfos is static, but Regs belongs to this instance. Any exception is
 * logged, and any register still null is then initialised.
 */
using System;
using System.Diagnostics;
using System.Messaging;
using System.Data.SqlClient;
using log4net;
using log4net.Config;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDISQDCM : DDI
    {
        // static information about registers
        public static RegInfoList RegInfos;

        private void InitRegInfo()
        {
            try
            {
                // Must run first, because the Nameable loop below writes into RegInfos entries.
                InitStaticRegInfo();

                Registers regsAccess = null;
                ClientSecPerms perms = null;

                if (UseAEM_DB)
                {
                    // mark registers that can be given custom names
                    perms = new ClientSecPerms();
                    regsAccess = new Registers();
                    // regsAccess and perms are reused by the second query, which runs under the
                    // same UseAEM_DB test.
                    SqlDataReader rdr = regsAccess.GetNameableRegisterList(perms, this.DevID);
                    try
                    {
                        while (rdr.Read())
                        {
                            int reg = rdr.GetInt32(0);
                            RegInfos[reg].Nameable = true;
                        }
                    }
                    finally
                    {
                        // Closes the reader even if Read or the RegInfos index throws.
                        rdr.Close();
                    }
                }

                for (int reg = 0; reg < NumRegs; reg++)
                {
                    InitReg(reg);
                }

                if (UseAEM_DB)
                {
                    // update with custom information from REGISTERS table
                    SqlDataReader rdr = regsAccess.GetCustomRegisterList(perms, this.DevID);
                    try
                    {
                        while (rdr.Read())
                        {
                            int reg = rdr.GetInt32(0);
                            string name = rdr.GetString(1);
                            float scale = rdr.GetFloat(2);
                            float offs = rdr.GetFloat(3);
                            // The name is set on a new RegisterInfo built from the static entry,
                            // not on RegInfos[reg] itself.
                            RegisterInfo ri = new RegisterInfo(RegInfos[reg]);
                            ri.Name = name;
                            this.Regs[reg].Info = ri;
                            this.Regs[reg].Scale = scale;
                            this.Regs[reg].Offset = offs;
                        }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriteEntry(DDI.LogLevel.ALWAYS, "Error in InitRegInfo. " + ex.Message,
                    System.Diagnostics.EventLogEntryType.Error);
                // A failure partway through can leave some registers unset, so only null entries
                // are initialised and earlier ones are kept.
                for (int reg = 0; reg < NumRegs; reg++)
                {
                    if (Regs[reg] == null)
                    {
                        InitReg(reg);
                    }
                }
            }
        }
    }
}
