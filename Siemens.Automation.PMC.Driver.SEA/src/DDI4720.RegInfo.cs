using System;

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// PMC Device Driver Interface for SEAWEED R17.
    /// </summary>
    public partial class DDI4720 : DDI
    {
        #region ----- Methods -----
        /// <summary>
        /// Any failure is logged and swallowed, so registers can be left partly initialised with no
        /// error reaching the caller.
        /// </summary>
        private void InitRegInfo()
        {
            try
            {
                //Setup all Register Parameter Arrays
                InitStaticRegInfo(); //initialize some info we hardcode for our machines

                // Both stay null unless UseAEM_DB is set, and both are used only inside UseAEM_DB
                // blocks.
                Siemens.Automation.PMC.Driver.SEA.DAL.Registers dalReg=null;
                Utils.ClientSecPerms cached_UserRole = null;
                //
                if (UseAEM_DB)
                {
                    cached_UserRole = new SEA.Utils.ClientSecPerms();

                    dalReg = new DAL.Registers();

                    // get list of IDs of NameableRegs and set that register's info to nameable
                    System.Data.SqlClient.SqlDataReader drNameable = dalReg.GetNameableRegisterList(cached_UserRole, this.DevID);
                    // Each ID read here must be below NumRegs, otherwise the indexer throws and
                    // the catch below skips every later step except creating the registers.
                    try
                    {
                    while (drNameable.Read())
                    {
                        //mark the register as nameable
                        int ID = drNameable.GetInt32 (0);
                        RegInfos[ID].Nameable = true;
                    }
                    }
                    finally
                    {
                    // Readers are closed in a finally block, so an exception while reading still
                    // closes the reader.
                    drNameable.Close();
                    }
                }

                //initialize every register from the hardcoded tables.
                for (int i = 0; i < NumRegs; i++) InitReg(i);
              

                // This pass runs after the InitReg loop so custom name, scale and offset overwrite
                // the defaults InitReg set; reversing the order would lose them.
                if (UseAEM_DB)
                {
                    //get the list of custom registers.
                    System.Data.SqlClient.SqlDataReader customRegsReader = dalReg.GetCustomRegisterList(cached_UserRole, this.DevID);

                    //Loop through all the customRegisters 
                    try
                    {
                    while (customRegsReader.Read())
                    {
                        //read the id and custom name from the custom register table
                        int ID = customRegsReader.GetInt32 (0);
                        String customName = customRegsReader.GetString(1);

                        //get the scale and offset from the custom register table
                        float customScale  = customRegsReader.GetFloat (2);
                        float customOffset = customRegsReader.GetFloat (3);

                        //keep the original reg info, and apply a custom name to it
                        RegisterInfo originalRegInfo = new RegisterInfo(RegInfos[ID]);

                        //apply all the changes to the original customer register info
                        originalRegInfo.Name = customName;
                        // The copy is built from RegInfos[ID], so the shared table entry keeps its
                        // hardcoded name and only this register's Info carries the custom name.
                        Regs[ID].Info = originalRegInfo;
                        Regs[ID].Scale  = customScale;
                        Regs[ID].Offset = customOffset;
                    }
                    }
                    finally
                    {
                    customRegsReader.Close();
                    }
                }//end of if using use_aem_db and fetching reginfo for only custom registers.
            }
            catch(Exception e)
            {
                //write an error log.
                this.LogWriteEntry(DDI.LogLevel.ALWAYS, "Error in InitRegInfo. " + e.Message, System.Diagnostics.EventLogEntryType.Error);
                for (int i = 0; i < NumRegs; i++)
                {
                    if (Regs[i] == null) InitReg(i);
                }
            }//end catch
        }
        #endregion
    }
}
