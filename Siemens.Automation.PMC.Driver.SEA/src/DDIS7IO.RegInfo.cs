namespace Siemens.Automation.PMC.Driver.SEA
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Messaging;
    using System.Runtime.Remoting;
    using System.Runtime.Versioning;
    using System.Text;
    using System.Windows.Forms;
    using Siemens.Automation.PMC.Base.Datatypes;
    using Siemens.Automation.PMC.Base.Driver;
    using Siemens.Automation.PMC.Base.Util;
    using Siemens.Automation.PMC.Driver.SEA.DAL;
    using Siemens.Automation.PMC.Driver.SEA.Utils;

    public partial class DDIS7IO : DDI
    {
        /// <summary>
        /// Contains the register information (certain info that is stored on the server).
        /// Attempts to have this be static to save memory, but there are multiple types
        /// of getrequests - it is not 1 static list.
        /// </summary>
        public static RegInfoList RegInfos;

        /// <summary>
        /// Order matters: static info first, then nameable flags, then per-register init, then
        /// custom values.
        /// </summary>
        private void InitRegInfo()
        {
            try
            {
                InitStaticRegInfo();

                // Both stay null unless the database is used; the second database block relies on
                // the same flag to avoid using them.
                Registers registersDAL = null;
                ClientSecPerms clientSecPerms = null;

                //See if this instance is using the AEM database. If it is, then we need to
                //look for user configurations so connect to the AEM database and get
                //any user configurable registers.
                if (this.UseAEM_DB)
                {
                    clientSecPerms = new ClientSecPerms();
                    registersDAL = new Siemens.Automation.PMC.Driver.SEA.DAL.Registers();

                    //If there are user configuration nameable registers in the AEM database for this
                    //driver, then update our RegInfos with that new information.
                    System.Data.SqlClient.SqlDataReader namedRegReader 
                        = registersDAL.GetNameableRegisterList(clientSecPerms, DevID);
                    try
                    {
                    while (namedRegReader.Read())
                    {
                        //\/\/\/\/\/\/\/\/\/\/
                        //[0] = RegID
                        //[1] = DevType
                        //[2] = TotalActivationsLifetime
                        //[3] = TotalActivationsSinceReset
                        //[4] = SecondsSinceRefTimer
                        //[5] = Description
                        //[6] = Scale
                        //[7] = Offset
                        //[8] = RegBitmask
                        //[9] = RegDefBit
                        //[10] = RegDefByte
                        //[11] = ActReqType
                        //[12] = DiscreteReadGroupID_Ref
                        //[13] = DiscreteWriteGroupID_Ref
                        //[14] = DefFlags

                        int regID = namedRegReader.GetInt32(0);
                        // The flag is set on the shared static entry before InitReg runs, so every
                        // register built below sees it; an ID outside the list throws and ends the
                        // whole method.
                        RegInfos[regID].Nameable = true;
                    }
                    }
                    finally
                    {
                        namedRegReader.Close();
                    }
                }

                // Runs on both paths; without the database every register keeps its default info,
                // scale and offset.
                for (int i = 0; i < NumRegs; i++)
                {
                    InitReg(i);
                }

                //Get the rest of the user configurable data. 
                if (this.UseAEM_DB)
                {
                    // Custom values are applied only after InitReg has built every register,
                    // otherwise InitReg could overwrite them with defaults.
                    System.Data.SqlClient.SqlDataReader customRegReader
                        = registersDAL.GetCustomRegisterList(clientSecPerms, DevID);
                    try
                    {
                    while (customRegReader.Read())
                    {
                        //\/\/\/\/\/\/\/\/\/\/
                        //[0] = RegID
                        //[1] = Name 
                        //[2] = CustomScaling 
                        //[3] = CustomOffset
                        //[4] = DevId

                        int regID = customRegReader.GetInt32(0);
                        string name = customRegReader.GetString(1);
                        float customScaling = customRegReader.GetFloat(2);
                        float customOffset = customRegReader.GetFloat(3);
                        // A copy of the shared RegInfos entry is renamed, so the static list used
                        // by other instances keeps its default name.
                        RegisterInfo reg = new RegisterInfo(RegInfos[regID]);
                        reg.Name = name;
                        // Only this instance's register gets the renamed info, scale and offset.
                        this.Regs[regID].Info = reg;
                        this.Regs[regID].Scale = customScaling;
                        this.Regs[regID].Offset = customOffset;
                    }
                    }
                    finally
                    {
                        customRegReader.Close();
                    }
                }
            } 
            catch (Exception ex)
	        {
                // Any failure is only logged; registers not set up before the error are then
                // created with the defaults, and any open reader has already been closed.
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. " + ex.Message,
                    System.Diagnostics.EventLogEntryType.Error);
                for (int i = 0; i < NumRegs; i++)
                    if (Regs[i] == null)
                        InitReg(i);
	        }
        }
    }
}
