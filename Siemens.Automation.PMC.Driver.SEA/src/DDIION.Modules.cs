/*
 * Adds module management to the DDIION driver class: it looks up links between module inputs and
 * outputs in the IONInfo handle tables, adds and deletes modules by sending requests to manager
 * handles, rewrites a module's input handle list, and reports load progress. Every method that
 * changes configuration follows the same order: it writes a request through IONInfoRW, sets the
 * matching ReadMgr or ReadMod flag to true, clears ValueSet on registers 26138 to 26142, then
 * calls PollNow and P.HighPriority. LoadProgress reads the same tables and read flags, and treats
 * a set Regs[26139] as a finished load, so clearing that register makes progress start over.
 */
using System;
using Siemens.Automation.PMC.Driver;
using Siemens.Automation.PMC.Base;

namespace Siemens.Automation.PMC.Driver.SEA {
	[Serializable]
	public partial class DDIION : DDI 
	{


		/// <summary>
		/// Each Phase from 1 to 8 is mapped to a slot htime, and hget is always 25997 + 7*htime.
		/// For example, Phase 4 gives htime 6 and hget 26039, so dValue is called on 26040 and
		/// 26045 (hget+1 and hget+6). Buffer is then written into hget twice, once at the default
		/// position and once at position 4.
		/// </summary>
		public override int WaveGetRegNum(int Phase, int Type, int Buffer)
		{
			int hget = 0, htime;

			switch (Phase) 
			{
				case 1: hget = 25997; break;
				case 2: hget = 26004; break;
				case 3: hget = 26011; break;
				case 4: hget = 26039; break;
				case 5: hget = 26018; break;
				case 6: hget = 26025; break;
				case 7: hget = 26032; break;
				case 8: hget = 26046; break;
			}

			htime = 1;
			switch (Phase) 
			{
				case 1: htime = 0; break;
				case 2: htime = 1; break;
				case 3: htime = 2; break;
				case 4: htime = 6; break;
				case 5: htime = 3; break;
				case 6: htime = 4; break;
				case 7: htime = 5; break;
				case 8: htime = 7; break;
			}
			dValue(Regs[25998+htime*7]);
			dValue(Regs[26003+htime*7]);

			Regs[hget].OutValueSetUInt((uint)Buffer);
			Regs[hget].OutValueSetUInt(4,(uint)Buffer);

			return hget;  
		}

		/// <summary>
		/// Returns the number of input handles for the module, or -1 if the lookup throws (an index
		/// out of range or a null entry).
		/// </summary>
		public int InputRegCnt(int Module)
		{
			try	
			{
				return IONInfo.HInput[Module].Length;
			}
			catch (Exception) 
			{
				return -1;
			}
		}

		/// <summary>
		/// Reads the handle stored at HInput[Module][Input]. It then scans each module's output
		/// list in index order and returns the first module whose list holds the same handle, with
		/// Output set to its position. It returns -1 with Output -1 when there is no match or when
		/// any lookup throws.
		/// </summary>
		public int FindInputsOutput(int Module, int Input, out int Output)
		{
			Output = -1;
			try 
			{
				uint p = IONInfo.HInput[Module][Input];
				for (int i=0; i<IONInfo.HModule.Length; i++) 
				{
					for (int j=0; (IONInfo.HOutput[i] != null) && (j<IONInfo.HOutput[i].Length); j++) 
					{
						if (IONInfo.HOutput[i][j] == p) 
						{
							Output = j;
							return i;
						}
					}
				}
				return -1;
			}
			catch (Exception) 
			{
				return -1;
			}
		}

		/// <summary>
		/// Works the same way as FindInputsOutput in reverse: the handle comes from an output, and
		/// the search runs over every module's input list.
		/// </summary>
		public int FindOutputsInputs(int Module, int Output, out int Input)
		{
			Input = -1;
			try 
			{
				uint p = IONInfo.HOutput[Module][Output];
				for (int i=0; i<IONInfo.HModule.Length; i++) 
				{
					for (int j=0; (IONInfo.HInput[i] != null) && (j<IONInfo.HInput[i].Length); j++) 
					{
						if (IONInfo.HInput[i][j] == p) 
						{
							Input = j;
							return i;
						}
					}
				}
				return -1;
			}
			catch (Exception) 
			{
				return -1;
			}
		}

		/// <summary>
		/// Scans RegPktInfos entries 4544 to 4722 and casts each one to IONRegPktInfo to compare
		/// its Module. FindExtReg below runs the same scan but returns the first matching index
		/// instead of a flag.
		/// </summary>
		public bool IsExtern(int Module)
		{
			for (int i=4544; i<4723; i++) 
			{
				if (Module == ((IONRegPktInfo)RegPktInfos[i]).Module) 
				{
					return true;
				}
			}
			return false;
		}

		public int FindExtReg(int Module)
		{
			for (int i=4544; i<4723; i++) 
			{
				if (Module == ((IONRegPktInfo)RegPktInfos[i]).Module) 
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Sends request 1500 to each listed manager and marks each one for rereading. The shared
		/// register reset and poll run once, after the loop.
		/// </summary>
		public int AddModules(int[] MgrIndices)
		{
			foreach (int ii in MgrIndices)
			{
				IONInfoRW.WriteMgr((uint)IONInfo.HManager[ii], 1500);
				IONInfoRW.ReadMgr[ii] = true;
			}
			Regs[26138].ValueSet = false;
			Regs[26139].ValueSet = false;
			Regs[26140].ValueSet = false;
			Regs[26141].ValueSet = false;			
			Regs[26142].ValueSet = false;
			PollNow();
			P.HighPriority(this.Address);
			return 0;
		}
		public int AddModule(int MgrIndex)
		{
			IONInfoRW.WriteMgr((uint)IONInfo.HManager[MgrIndex], 1500);
			IONInfoRW.ReadMgr[MgrIndex] = true;
			Regs[26138].ValueSet = false;
			Regs[26139].ValueSet = false;
			Regs[26140].ValueSet = false;
			Regs[26141].ValueSet = false;			
			Regs[26142].ValueSet = false;
			PollNow();
			P.HighPriority(this.Address);		
			return 0;
		}
		/// <summary>
		/// Same as the single-index overload, except that ModName is passed along with the request.
		/// </summary>
		public int AddModule(int MgrIndex, string ModName)
		{
			IONInfoRW.WriteMgr((uint)IONInfo.HManager[MgrIndex], 1500, ModName);
			IONInfoRW.ReadMgr[MgrIndex] = true;
			Regs[26138].ValueSet = false;
			Regs[26139].ValueSet = false;
			Regs[26140].ValueSet = false;
			Regs[26141].ValueSet = false;			
			Regs[26142].ValueSet = false;
			PollNow();
			P.HighPriority(this.Address);		
			return 0;
		}

		/// <summary>
		/// Return codes: 1 for an index outside ModCnt, 2 when no manager owns the module number, 3
		/// when another module's input still points at one of this module's outputs or when
		/// anything throws, and 0 after request 1501 has been sent. The owner search does not
		/// break, so if several managers list the module, the last one wins.
		/// </summary>
		public int DelModule(int ModIndex)
		{
			try
			{
				if ((ModIndex < 0) || (ModIndex >= IONInfo.ModCnt))
				{
					return 1;
				}
				ushort modnum = IONInfo.HModule[ModIndex];
				int modmgr = -1;
				int i,j;
				for (i=0; i<IONInfo.MgrCnt; i++)
				{
					for (j=0; j<IONInfo.HMgrOwn[i].Length;j++)
					{
						if (IONInfo.HMgrOwn[i][j] == modnum)
						{
							modmgr = i;
						}
					}
				}
				if (modmgr<0)
				{
					return 2;
				}
				int modidx=0;
				int x,k;
				for (modidx=0;modidx<IONInfo.HOutput[ModIndex].Length;modidx++)
				{
					for (x=0;x<IONInfo.ModCnt;x++)
					{
						if (IONInfo.HInput[x] != null)
						{
							try
							{
								for (k=0;k<IONInfo.HInput[x].Length;k++)
								{
									// Output handles equal to zero are skipped, so an output that
									// is not connected never blocks the delete.
									if ((IONInfo.HOutput[ModIndex][modidx] != 0) &&
										(IONInfo.HInput[x][k] == IONInfo.HOutput[ModIndex][modidx]))
									{
										return 3;
									}
								}
								
							}
							catch (Exception excp)
							{
								string stmp;
								stmp = excp.StackTrace;
							}
						}
					}
				}
				IONInfoRW.WriteMgr((uint)IONInfo.HManager[modmgr], 1501, (uint)modnum);
				IONInfoRW.ReadMgr[modmgr] = true;
				Regs[26138].ValueSet = false;
				Regs[26139].ValueSet = false;
				Regs[26140].ValueSet = false;
				Regs[26141].ValueSet = false;			
				Regs[26142].ValueSet = false;
				PollNow();
				P.HighPriority(this.Address);
			}
			catch (Exception excp)
			{
				string stmp;
				stmp = excp.StackTrace;								
				return 3;
			}
			return 0;
		}

		/// <summary>
		/// Uses the same owner lookup as DelModule but skips its input-link check. Each bad index
		/// is skipped, and success keeps the code of the latest problem (1 out of range, 2 no
		/// owner, 4 exception). The register reset and poll happen once after the loop, even if no
		/// request was sent.
		/// </summary>
		public int DelModules(int[] ModIndices)
		{
			int success = 0;
			try
			{
				foreach (int modidx in ModIndices)
				{
					if ((modidx<0) || (modidx>=IONInfo.ModCnt))
					{
						success = 1;
						continue;
					}
					ushort modnum = IONInfo.HModule[modidx];
					int modmgr = -1;
					int i,j;
					for (i=0; i<IONInfo.MgrCnt; i++)
					{
						for (j=0; j<IONInfo.HMgrOwn[i].Length;j++)
						{
							if (IONInfo.HMgrOwn[i][j] == modnum)
							{
								modmgr = i;
							}
						}
					}
					if (modmgr<0)
					{
						success = 2;
						continue;
					}
					IONInfoRW.WriteMgr((uint)IONInfo.HManager[modmgr], 1501, (uint)modnum);
					IONInfoRW.ReadMgr[modmgr] = true;
				}
				Regs[26138].ValueSet = false;
				Regs[26139].ValueSet = false;
				Regs[26140].ValueSet = false;
				Regs[26141].ValueSet = false;			
				Regs[26142].ValueSet = false;
				PollNow();
				P.HighPriority(this.Address);
			}
			catch (Exception excp)
			{
				string stmp;
				stmp = excp.StackTrace;								
				success = 4;
			}
			return success;
		}	 

		/// <summary>
		/// Builds two bytes per input from the module's current handles, high byte first (handle
		/// 300 becomes 1 and 44). It then replaces the slot at InputIdx with OutputHandle and sends
		/// the whole list with request 1001. It returns false if any step throws, for example when
		/// InputIdx is out of range.
		/// </summary>
		public bool WriteInputHandle(int ModIdx, int InputIdx, uint OutputHandle)
		{
			try 
			{
				int incnt = IONInfo.HInput[ModIdx].Length;
				byte[] BBuff = new byte[incnt*2];
				for (int i=0; i<incnt; i++)
				{
					BBuff[i*2] = (byte)(IONInfo.HInput[ModIdx][i] / 256);
					BBuff[i*2+1] = (byte)(IONInfo.HInput[ModIdx][i] % 256);
				}
				BBuff[InputIdx*2] = (byte)(OutputHandle / 256);
				BBuff[InputIdx*2+1] = (byte)(OutputHandle % 256);
				IONInfoRW.WriteMod((uint)IONInfo.HModule[ModIdx], 1001, BBuff);
				PollNow();
				P.HighPriority(this.Address);
				Regs[26138].ValueSet = false;
				Regs[26139].ValueSet = false;
				Regs[26140].ValueSet = false;
				Regs[26141].ValueSet = false;			
				Regs[26142].ValueSet = false;
				IONInfoRW.ReadMod[ModIdx] = true;
				return true;			
			}
			catch (Exception excp) 
			{
				string s = excp.Message;
			}
			return false;
        }

		/// <summary>
		/// OutputHandles needs at least as many entries as the module has inputs; any extra entries
		/// are ignored, and a shorter array throws, which returns false.
		/// </summary>
		public bool WriteInputHandles(int ModIdx, uint[] OutputHandles)
		{
			try 
			{
				int incnt = IONInfo.HInput[ModIdx].Length;
				byte[] BBuff = new byte[incnt*2];
				for (int i=0; i<incnt; i++)
				{
					BBuff[i*2] = (byte)(OutputHandles[i] / 256);
					BBuff[i*2+1] = (byte)(OutputHandles[i] % 256);
				}
				IONInfoRW.WriteMod((uint)IONInfo.HModule[ModIdx], 1001, BBuff);
				PollNow();
				P.HighPriority(this.Address);
				Regs[26138].ValueSet = false;
				Regs[26139].ValueSet = false;
				Regs[26140].ValueSet = false;
				Regs[26141].ValueSet = false;			
				Regs[26142].ValueSet = false;
				IONInfoRW.ReadMod[ModIdx] = true;
				return true;			
			}
			catch (Exception excp) 
			{
				string s = excp.Message;
			}
			return false;
		}

		public int LoadProgress()
		{
			int MgrsSoFar, ModsSoFar, RegsSoFar, RegsTotal;
			return this.LoadProgress(out MgrsSoFar, out ModsSoFar,
				out RegsSoFar, out RegsTotal);
		}
		
		/// <summary>
		/// RegsTotal is the sum of the input, output and setup list lengths over all modules. The
		/// percentage is split into three stages: managers (0 to 2), modules (2 to 17) and
		/// registers (17 to 100). It is capped at 99 until the manager, module and register counts
		/// all equal their totals.
		/// </summary>
		public int LoadProgress(out int MgrsSoFar,out int ModsSoFar,
			out int RegsSoFar, out int RegsTotal)
		{
			MgrsSoFar = 0;
			ModsSoFar = 0;
			RegsSoFar = 0;
			RegsTotal = 0;

			if (IONInfo.ModCnt == 0)
			{
				return 0;
			}

			int tregstot = 0;
			int i;
			try
			{
				for (i=0; i<IONInfo.ModCnt; i++)
				{
					if (this.IONInfo.HInput[i] != null)
					{
						tregstot += this.IONInfo.HInput[i].Length;					
					}
					if (this.IONInfo.HOutput[i] != null)
					{
						tregstot += this.IONInfo.HOutput[i].Length;
					}
					if (this.IONInfo.HSetup[i] != null)
					{
						tregstot += this.IONInfo.HSetup[i].Length;
					}
				}
			}
			catch (Exception)
			{

			}
			RegsTotal = tregstot;

			if (Regs[26139].ValueSet)
			{
				MgrsSoFar = IONInfo.MgrCnt;
				ModsSoFar = IONInfo.ModCnt;
				RegsSoFar = RegsTotal;
				return 100;
			}

			int Progress = 0;

			int LastMgr = 0;
			for (i=0; i<IONInfo.MgrCnt; i++)
			{
				if (IONInfo.HMgrOwn[i] != null)
				{
					LastMgr = i;
				}
				else
				{
					// Setting i to MgrCnt ends the scan at the first manager that has no ownership
					// list, so only a run of loaded managers with no gaps is counted.
					i = IONInfo.MgrCnt;
				}
			}
			MgrsSoFar = LastMgr+1;

			int LastMod = 0;
			for (i=0; i<IONInfo.ModCnt; i++)
			{
				if (IONInfo.HSetup[i] != null)
				{
					LastMod = i;
				}
				else
				{
					// The same early stop is used for modules, based on the first null setup list.
					i = IONInfo.ModCnt;
				}
			}
			ModsSoFar = LastMod+1;
			

			int tregsso = 0;
			if (RegsTotal > 0)
			{
				for (int j=0;j<IONInfo.ModCnt; j++)
				{
					try
					{
						// A read flag that is still true means that set is waiting to be read, so
						// only registers with their flags cleared are counted. Inputs are counted
						// as a whole list, while outputs and setups are counted one register at a
						// time, and only when both the plain and the enum flags are clear.
						if ((this.IONInfo.HInput[j] != null) && !(this.IONInfoRW.ReadIReg[j]))
						{
							tregsso += this.IONInfo.HInput[j].Length;
						}
						if (this.IONInfo.HOutput[j] != null)
						{
							for (int k=0; k<this.IONInfo.HOutput[j].Length; k++)
							{
								if (!(this.IONInfoRW.ReadOReg[j][k]) && !(this.IONInfoRW.ReadORegEnum[j][k]))
								{
									tregsso++;
								}
							}
						}
						if (this.IONInfo.HSetup[j] != null)
						{
							for (int k=0; k<this.IONInfo.HSetup[j].Length; k++)
							{
								if (!(this.IONInfoRW.ReadSReg[j][k]) && !(this.IONInfoRW.ReadSRegEnum[j][k]))
								{
									tregsso++;
								}
							}
						}
					}
					catch (Exception excp)
					{
						string s = excp.Message;
					}
				}
				RegsSoFar = tregsso;
	
				if (IONInfo.MgrCnt > 0)
				{
					Progress = (2*LastMgr) / IONInfo.MgrCnt;
				}
				if (IONInfo.ModCnt > 0)
				{
					// Example: with ModCnt 10 and LastMod 4, progress is 2 + 60/10 = 8.
					Progress = 2 + (15*LastMod) / IONInfo.ModCnt;	// 15
					if (LastMod+1 == IONInfo.ModCnt)
					{
						// Once the last module is present, registers decide the result: 50 of 200
						// read gives 17 + 4150/200 = 37.
						Progress = 17 + (83*tregsso)/RegsTotal; // 17 + 83
					}
				}
			}
			
			if ((IONInfo.MgrCnt == MgrsSoFar) && (IONInfo.ModCnt == ModsSoFar) &&
				(RegsTotal == RegsSoFar))
			{
				return 100;
			}

			if (Progress >= 99)
			{
				Progress = 99;
			}
			return Progress;
		}	

	}
}
