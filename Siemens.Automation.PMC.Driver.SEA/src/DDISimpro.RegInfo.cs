/*
 * Sets up the registers of a DDISimpro instance, with extra values from the AEM database when
 * UseAEM_DB is set. InitRegInfo first prepares the static RegInfos table and marks the registers
 * the database lists as nameable. It then runs InitReg for every register index and applies custom
 * names, scales and offsets to the created registers.
 */
using System;
using System.Text;
using Siemens.Automation.PMC.Base.Driver;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Diagnostics;
using System.Timers;
using System.Data;
using System.Data.SqlClient;
using Siemens.Automation.PMC.Base.Datatypes;
using System.Messaging;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using Siemens.Automation.PMC.Driver.SEA.Utils;
namespace Siemens.Automation.PMC.Driver.SEA
{
    [Serializable]
    public partial class DDISimpro : DDI
    {
        /// <summary>
        /// Static, so one table is shared by every DDISimpro instance, and flags set on its entries
        /// are seen by all of them.
        /// </summary>
        public static RegInfoList RegInfos;

        private void InitRegInfo()
        {
            try
            {
                InitStaticRegInfo();

                // These stay null when UseAEM_DB is false; they are only used inside the UseAEM_DB
                // branches, so the second query reuses the objects created here.
                Registers reg=null;
                ClientSecPerms perms=null;

                if (this.UseAEM_DB)
                {
                    perms = new ClientSecPerms();
                    reg = new Registers();
                    SqlDataReader RegRead = reg.GetNameableRegisterList(perms, this.DevID);
                    try
                    {
                        while (RegRead.Read())
                        {
                            int RegID = RegRead.GetInt32(0);
                            // Column 0 holds the register index, which is used directly as a
                            // position in RegInfos.
                            RegInfos[RegID].Nameable = true;
                        }
                    }
                    finally
                    {
                        RegRead.Close();
                    }
                }

                // Runs after the nameable flags are set, and before the custom values are applied,
                // because that step writes into the Regs entries filled here.
                for (int i = 0; i < NumRegs; i++)
                {
                    InitReg(i);
                }
                if (this.UseAEM_DB)
                {

                    SqlDataReader RegRead = reg.GetCustomRegisterList(perms, this.DevID);
                    try
                    {
                        while (RegRead.Read())
                        {
                            int RegID = RegRead.GetInt32(0);
                            string RegName = RegRead.GetString(1);
                            // Columns 1 to 3 hold the custom name, scale and offset, with scale
                            // and offset read as floats.
                            float RegScale = RegRead.GetFloat(2);
                            float RegOffset = RegRead.GetFloat(3);

                            // The shared entry is copied before renaming, so the custom name
                            // applies only to this device's register and RegInfos keeps its
                            // default name.
                            RegisterInfo tRegInfo = new RegisterInfo(RegInfos[RegID]);
                            tRegInfo.Name = RegName;
                            this.Regs[RegID].Info = tRegInfo;
                            this.Regs[RegID].Scale = RegScale;
                            this.Regs[RegID].Offset = RegOffset;
                        }
                    }
                    finally
                    {
                        RegRead.Close();
                    }
                }
            }
            catch (Exception eInitRegInfo)
            {
                // Errors are logged; registers already set keep their values, and any register
                // not yet created is created with the defaults.
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. " + eInitRegInfo.Message, EventLogEntryType.Error);
                for (int i = 0; i < NumRegs; i++)
                {
                    if (Regs[i] == null)
                    {
                        InitReg(i);
                    }
                }
            }
        }
    }
}
