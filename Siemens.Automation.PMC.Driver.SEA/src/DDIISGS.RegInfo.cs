/*
 * Builds this device's register table: static register info is set up first, then, when the AEM
 * database is in use, registers listed there as nameable are flagged in the shared RegInfos, every
 * register is created, and custom registers from the database get their own name, scale and
 * offset.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDIISGS : DDI
    {
        /// <summary>
        /// Static, so it is shared by every instance of this class and indexed by the register
        /// index that the database returns.
        /// </summary>
        public static RegInfoList RegInfos;

        /// <summary>
        /// Any exception, including a database index outside the register arrays, stops the
        /// remaining setup and is only logged, never rethrown; registers not created yet are then
        /// created with the defaults.
        /// </summary>
        private void InitRegInfo()
        {
            int i;
            try
            {
                InitStaticRegInfo();

                // Declared outside the first database block so the second block can reuse them;
                // they stay null when UseAEM_DB is false.
                Registers regDAL = null;
                ClientSecPerms clientSecPerms = null;

                if (UseAEM_DB)
                {
                    clientSecPerms = new ClientSecPerms();
                    regDAL = new Registers();
                    SqlDataReader dr_nameable = regDAL.GetNameableRegisterList(clientSecPerms, DevID);

                    try
                    {
                        while (dr_nameable.Read())
                        {
                            int iIDX = dr_nameable.GetInt32(0);
                            RegInfos[iIDX].Nameable = true;
                        }
                    }
                    finally
                    {
                        // Closing in finally releases the reader even when an index outside
                        // RegInfos throws partway through the loop.
                        dr_nameable.Close();
                    }
                }

                // Runs after the nameable flags are set and before the custom pass, which needs
                // Regs[idx] to exist already.
                for (i = 0; i < NumRegs; i++)
                {
                    InitReg(i);
                }

                if (UseAEM_DB)
                {
                    SqlDataReader dr_custom = regDAL.GetCustomRegisterList(clientSecPerms, DevID);
                    try
                    {
                    while (dr_custom.Read())
                    {
                        int idx = dr_custom.GetInt32(0);
                        string name = dr_custom.GetString(1);
                        float scale = dr_custom.GetFloat(2);
                        float offset = dr_custom.GetFloat(3);

                        // The custom name goes on a new RegisterInfo built from the shared entry,
                        // so the static RegInfos entry is not renamed.
                        RegisterInfo newRegInfo = new RegisterInfo(RegInfos[idx]);
                        newRegInfo.Name = name;

                        Regs[idx].Info = newRegInfo;
                        Regs[idx].Scale = scale;
                        Regs[idx].Offset = offset;
                    }
                    }
                    finally
                    {
                        dr_custom.Close();
                    }
                }
            }
            catch (Exception e)
            {
                LogWriteEntry(DDI.LogLevel.ALWAYS, "Error in InitRegInfo. " + e.Message, System.Diagnostics.EventLogEntryType.Error);
                for (i = 0; i < NumRegs; i++)
                    if (Regs[i] == null)
                        InitReg(i);
            }
        }
    }
}
