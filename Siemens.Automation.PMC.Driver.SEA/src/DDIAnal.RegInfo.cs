/*
 * Builds the per-register information for a device. Static register info is loaded first. When the
 * AEM database is used, one query marks registers as nameable, then every register is created. A
 * second query then gives chosen registers their own info with a custom name, plus a scale and an
 * offset. That order matters because the last step writes into register entries that only exist
 * after creation.
 */
using System;
using System.Text;
using System.Xml.XPath;

using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Contexts;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.DOM;

using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDIAnal : DDI
    {
        /// <summary>
        /// Static, so every instance shares it; the Nameable flags set below are written into this
        /// shared list.
        /// </summary>
        public static RegInfoList RegInfos;

        private void InitRegInfo()
        {
            try
            {
                InitStaticRegInfo();

                // Both stay null unless UseAEM_DB is set; the later database block reuses them and
                // checks the same flag.
                Registers lRegs = null;
                ClientSecPerms lPerms = null;
                if (UseAEM_DB)
                {
                    lPerms = new ClientSecPerms();
                    lRegs = new Registers();
                    using (System.Data.SqlClient.SqlDataReader lDR = lRegs.GetNameableRegisterList(lPerms, DevID))
                    {
                        while (lDR.Read())
                        {
                            // Column 0 is used directly as a register index into RegInfos.
                            int Index = lDR.GetInt32(0);
                            RegInfos[Index].Nameable = true;
                        }
                        lDR.Close();
                    }
                }

                // Creates every register after the nameable flags are set and before custom values
                // are applied.
                for (int i = 0; i < NumRegs; i++)
                {
                    InitReg(i);
                }

                if (UseAEM_DB)
                {
                    using (System.Data.SqlClient.SqlDataReader lDR = lRegs.GetCustomRegisterList(lPerms, DevID))
                    {
                        while (lDR.Read())
                        {
                            int Index = lDR.GetInt32(0);
                            string lName = lDR.GetString(1);
                            float lScale = lDR.GetFloat(2);
                            float lOffset = lDR.GetFloat(3);
                            // Builds a new info from the shared entry, so the custom name is set
                            // on this register's own object rather than on the RegInfos entry.
                            RegisterInfo lRegInfo = new RegisterInfo(RegInfos[Index]);
                            lRegInfo.Name = lName;
                            Regs[Index].Info = lRegInfo;
                            Regs[Index].Scale = lScale;
                            Regs[Index].Offset = lOffset;
                        }
                        lDR.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure ends initialization at that point and is only logged; registers not
                // created yet are then created without their custom values.
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. " + e.Message, EventLogEntryType.Error);
                // Registers that already exist are skipped, so those created before the failure
                // keep whatever was set on them.
                for (int i = 0; i < NumRegs; i++)
                {
                    if (Regs[i] == null)
                        InitReg(i);
                }
            }
        }
    }
}
