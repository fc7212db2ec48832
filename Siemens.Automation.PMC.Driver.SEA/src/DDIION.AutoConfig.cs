/*
 * Finishes ION auto configuration. It marks which register packets the device reported as input,
 * setup or output handles, renames registers that were not reported, names a block of maximum and
 * minimum registers after their module's first input register, and then writes the configuration.
 * SetCustomNaming renames and rescales one register and also stores the change through Registers
 * when UseAEM_DB is set. The CheckRead helpers clear read flags in IONInfoRW once the matching
 * names or labels are present in IONInfo.
 */
using System;

using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using Siemens.Automation.PMC.Driver.SEA.Utils;


namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDIION : DDI
	{
        #region Ion Public Procedures
		/// <summary>
		/// This procedure should be called after receiving the xml packets from auto configuration so that
		/// the register names may be updated
		/// </summary>
        private void FinishAutoConfig()
		{
			// The return inside the try skips ConfigWrite when the info is incomplete, whereas a
			// caught exception still lets ConfigWrite run.
			try
			{
				//Only complete DDI if HIONCfg and XMLCfgStruct sent
                if (IONInfoComplete())
                {
                    // Calculate download time for debug
                    IONInfo.DownloadTime = System.DateTime.Now - IONInfo.DownloadStartTime;

                        // Avail is OR-ed per category: input sets 1, setup sets 2 and output sets
                        // 4. A handle listed as both input and setup therefore ends with Avail 3.
                        // Each handle is compared against the first 26137 packet entries.
                        for (int m = 0; m < IONInfo.HModule.Length; m++)
                    {
                        UInt32 h;
                        if (IONInfo.HInput[m] != null)
                        {
                            for (int j = 0; j < IONInfo.HInput[m].Length; j++)
                            {
                                h = IONInfo.HInput[m][j];
                                for (int n = 0; n < 26137; n++)
                                    if (((IONRegPktInfo)(RegPktInfos[n])).Handle == h)
                                        ((IONRegPktInfo)(RegPktInfos[n])).Avail |= 1;
                            }
                        }
                        if (IONInfo.HSetup[m] != null)
                        {
                            for (int j = 0; j < IONInfo.HSetup[m].Length; j++)
                            {
                                h = IONInfo.HSetup[m][j];
                                for (int n = 0; n < 26137; n++)
                                    if (((IONRegPktInfo)(RegPktInfos[n])).Handle == h)
                                        ((IONRegPktInfo)(RegPktInfos[n])).Avail |= 2;
                            }
                        }
                        if (IONInfo.HOutput[m] != null)
                        {
                            for (int j = 0; j < IONInfo.HOutput[m].Length; j++)
                            {
                                h = IONInfo.HOutput[m][j];
                                for (int n = 0; n < 26137; n++)
                                    if (((IONRegPktInfo)(RegPktInfos[n])).Handle == h)
                                        ((IONRegPktInfo)(RegPktInfos[n])).Avail |= 4;
                            }
                        }
                    }
                    //Update Available modules and regiters
                    for (int m = 0; m < 26137; m++)
                    {
                        // Only entries matched by no category are renamed, and DDEName, Size, Type
                        // and Category are carried over unchanged.
                        if (((IONRegPktInfo)(RegPktInfos[m])).Avail == 0)
                        {
                            string name = "Not available";
                            RegisterInfo ABC = new RegisterInfo(name, Regs[m].Info.DDEName, Regs[m].Info.Size, Regs[m].Info.Type, Regs[m].Info.Category);
							Regs[m].Info = ABC;
                        }
                    }
                }
                else
                    return;

				for(int m=2039; m<2249; m++)
				{
					// For packet entries 2039 to 2248, the entry's module type selects the first
					// matching HModule entry. That module's first input handle, if it has one,
					// becomes the handle to look up.
					UInt16 module_type = ((IONRegPktInfo)(RegPktInfos[m])).Module;
					UInt16 handle = 0;
					int n=0;
					for(int z=0; z<IONInfo.HModule.Length; z++)
						if(IONInfo.HModule[z]==module_type)
						{
							if (IONInfo.HInput[z] != null && IONInfo.HInput[z].Length > 0)
								handle = IONInfo.HInput[z][0];
							// Setting z past the end stops the search at the first matching
							// module.
							z=IONInfo.HModule.Length;//done
						}
					// A handle of 0 means no matching module or input handle was found, so the
					// register keeps its current name.
					if(handle!=0)
					{
						//For all registers in system
						for( ; n<NumRegs; n++)
						{
							//if matching handle name max or min = configured name
							if(((IONRegPktInfo)(RegPktInfos[n])).Handle == handle)
							{
                                string name;
                                // Entries 2039 to 2138 get "Maximum " and entries 2139 to 2248 get
                                // "Minimum ". For example, m of 2200 with a found register named
                                // Vln yields "Minimum Vln".
                                if (m < 2139)
                                    name = "Maximum " + Regs[n].Info.Name;
                                else
                                    name = "Minimum " + Regs[n].Info.Name;
								RegisterInfo ABC = new RegisterInfo(name, Regs[m].Info.DDEName, Regs[m].Info.Size, Regs[m].Info.Type, Regs[m].Info.Category);
								Regs[m].Info = ABC;
								// Setting n to NumRegs stops at the first register with that
								// handle.
								n=NumRegs;//done
							}
						}
					}
				}
            }

			catch(Exception e)
			{
				e.ToString();
			}

			ConfigWrite();
		}
		///	<summary>
		/// Sets a register with the new name, scale and offset. All other attributes remain unchanged. (changes config)
		/// </summary>
       public override void SetCustomNaming(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
        {
          
            // The new info is copied from RegInfos rather than from the register's current info,
            // so every attribute except the name comes from RegInfos. Scale and Offset are
            // narrowed to float.
            RegisterInfo ri = new RegisterInfo(RegInfos[RegID]);
            ri.Name = Name; 
            Regs[RegID].Info = ri;
            Regs[RegID].Scale = (float)Scale;
            Regs[RegID].Offset = (float)Offset;

            if (UseAEM_DB)
            {
                // Inside this block, Regs names the new Registers object rather than the field,
                // and it stores the name, scale and offset for this device.
                Registers Regs = new Registers();                
                Regs.SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float)Scale, (float)Offset);
            }   
        }
	
		#endregion Ion Public Procedures

        #region Ion Private Procedures
    private void CheckReadIReg(int m, int h)
        {
        // Clears the module-wide input read flag once the name at h is known, unlike the output
        // and setup checks, which clear one flag per h.
        if (IONInfo.HIRegNames[m][h] != null) IONInfoRW.ReadIReg[m]=false;
        }

    private void CheckReadOReg(int m, int h)
        {
        // Output register h stops being read only when both its name and its label are present.
        if (IONInfo.HORegNames[m][h] != null && IONInfo.HORegLabels[m][h]!=null) IONInfoRW.ReadOReg[m][h]=false;
        }
	private void CheckReadORegEnum(int m, int h)
	{
		// Enum read flags are cleared unconditionally.
		IONInfoRW.ReadORegEnum[m][h] = false;
	}
    private void CheckReadSReg(int m, int h)
        {
        // Setup registers follow the same rule as output registers: both the name and the label
        // must be present.
        if (IONInfo.HSRegNames[m][h] != null && IONInfo.HSRegLabels[m][h]!=null) IONInfoRW.ReadSReg[m][h]=false;
        }
	private void CheckReadSRegEnum(int m, int h)
	{
		IONInfoRW.ReadSRegEnum[m][h] = false;
	}
        #endregion
    }
}
