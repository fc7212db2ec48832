using System;
using System.Diagnostics;
using log4net;

namespace Siemens.Automation.PMC.Driver.SEA
{
/// <summary>
/// ION meter device driver.
/// </summary>
public partial class DDIION : DDI
{
	/// <summary>
	/// Data-setting method on read of 'Module Linkage Information' sub-item.
	/// </summary>
	private void IONReadingDone()
	{
		// Register index of sub-element that contains the ModCnt
		Regs[26139].ValueSetUShort((UInt16) IONInfo.ModCnt);

		// Silently fake a read of this sub-element
		Regs[26139].ValueSet = true;
		// Marks the value as present without a meter request, so callers waiting on 26139 via
		// ValueValid or callbacks proceed.
		Regs[26139].GetRequest = false;
		Regs[26139].DoCallBacks();
	}

	/// <summary>
	/// Returns the meter model.
	/// </summary>
	public override String Model()
	{
		// Register index of 'Meter Model input (50BA)'
		if (!Regs[2757].ValueValid())
		{
			// Until that has been read use
			return "ION";
		}
		else
		{
			// Falls back to "ION" whenever the model register cannot be formatted.
			String Retval = "ION";
			try {
				this.Sprintf(Regs[2757], out Retval);
			}
			catch (System.Exception) { Retval = "ION"; }
			return Retval;
		}
	}

	/// <summary>
	/// External Pulse.
	/// </summary>
	/// <param name="Handle"></param>
	public bool ExtPulse(UInt16 Handle)
	{
		// Find the External Pulse module with this handle and pulse the
		//		register linked to its first output.

		int		i, k;
		ushort	shOut;

		try
		{
			if (Handle == 0)
				return false;

			for (i=0; i < IONInfo.HModule.Length; i++)
			{
				// The handle must also belong to the External Pulse class. Only its first output
				// is pulsed.
				if (IONInfo.HModule[i] == Handle && IONInfo.ModClass[i] == 0x220)	// External Pulse class-ID
				{
					shOut = IONInfo.HOutput[i][0];
					for (k = 4596; k <= 4723 && k < NumRegs; k++)
					{
						IONRegPktInfo irpi = (IONRegPktInfo)RegPktInfos[k];
						if (irpi.Handle == shOut)
						{
							Setd(Regs[k], 0);
							PollNow();
							P.HighPriority(Address);
							return true;
						}
					}
				}
			}
		}
		catch(System.Exception e) { e.ToString(); }
		return false;
	}

	/// <summary>
	/// Pulse.
	/// </summary>
	/// <param name="Handle"></param>
	/// <param name="InputNumber"></param>
	public bool Pulse(UInt16 Handle, int InputNumber)
	{
		// To pulse an ION meter for manual operation that drives a schema logic input,
		//		the meter has to be pre-set up with logic in schema that will
		//		generate a pulse on its output.

		int i, ii;
		short	shIn;

		try{
			if (Handle == 0)
				return false;

			for (i=0; i < IONInfo.HModule.Length; i++)
			{
				if (IONInfo.HModule[i] == Handle)
				{
					// When InputNumber is out of range, -1 is looked up as a handle, so the match
					// depends on no register having handle -1.
					shIn = -1;		// Value :: controls if we DO or DONT have an explicit input
					if (InputNumber-1 >= 0 && InputNumber -1 < IONInfo.HInput[i].Length)
						shIn = (short) IONInfo.HInput[i][InputNumber-1];

					for (ii = 4596; ii <= 4723 && ii < NumRegs; ii++)
					{
						IONRegPktInfo irpi =(IONRegPktInfo)RegPktInfos[ii];
						if (irpi.Handle == shIn)
						{
							Setd(Regs[ii], 0);

							PollNow();
							P.HighPriority(Address);
							return true;
						}
					}
				}
			}
		}
		catch(System.Exception e) { e.ToString(); }
		return false;
	}

	/// <summary>
	/// GetModuleIndex.
	/// </summary>
	/// <param name="Handle"></param>
	private short GetModuleIndex(UInt16 Handle)
	{
		// Register 26139 becomes valid only in IONReadingDone, after the linkage tables are
		// filled.
		if (!Regs[26139].ValueValid())
		{
			// We need this download to find the output pointers,
			//		after all it has the linkage info!
			throw new Exception("ION Module linkage information hasn't all been downloaded yet.\nPlease wait a minute and try again.");
		}
		for (int i=0; i < IONInfo.HModule.Length; i++)
			if (IONInfo.HModule[i] == Handle)
				return (short) i;
		return -1;
	}

	/// <summary>
	/// DigitalOutputOn.
	/// </summary>
	/// <param name="Output"></param>
	public void DigitalOutputOn(UInt16 Output)
	{
		// Physically, on an ION, the Digital Outputs are module inputs.
		// We depend on the meter being pre-programmed with a module that
		//		can drive that input (e.g. a Pulse Merge or External Pulse module).

		try
		{
			// PulseMergePulse rethrows its exceptions, so this fallback runs when it fails.
			// Input 2 of the module drives on, input 3 drives off.
			PulseMergePulse((UInt16)(0x300 + Output - 1), 2);
		}
		catch (System.Exception)
		{
			// Indeed, just see if raw boolean set is possible..
			IONSetBool((UInt16) (0x300 + Output - 1), 1, 1);
		}
	}

	/// <summary>
	/// DigitalOutputOff.
	/// </summary>
	/// <param name="Output"></param>
	public void DigitalOutputOff(UInt16 Output)
	{
		try
		{
			PulseMergePulse((UInt16)(0x300 + Output - 1), 3);
		}
		catch (System.Exception)
		{
			// Indeed, just see if raw boolean set is possible..
			IONSetBool((UInt16) (0x300 + Output - 1), 1, 0);
		}
	}

	/// <summary>
	/// Schedule a boolean type to the value obtained.
	/// </summary>
	/// <param name="Handle"></param>
	/// <param name="InputNumber"></param>
	/// <param name="Val"></param>
	private void IONSetBool(UInt16 Handle, int InputNumber, int Val)
	{
		int i, ii;
		short	shIn;

		try{
			if (Handle == 0)
				throw new System.Exception("Error, can't set null ION handle.");

			for (i=0; i< IONInfo.HModule.Length; i++)
				if (IONInfo.HModule[i] == Handle)
				{
					shIn = -1;		// Value :: controls if we DO or DONT have an explicit input
					if (InputNumber-1 >= 0 && InputNumber -1 < IONInfo.HInput[i].Length)
						shIn = (short) IONInfo.HInput[i][InputNumber-1];

					// External Boolean registers occupy 4544..4575, External Numeric 4576..4595,
					// and External Pulse 4596..4723. Every range is capped at NumRegs.
					for (ii = 4544; ii < ( (4575+1) < NumRegs ? 4575+1 : NumRegs); ii++)
					{
						IONRegPktInfo irpi =((IONRegPktInfo)RegPktInfos[ii]);
						if (irpi.Handle == shIn)
						{
							Setd(Regs[ii], Val);

							PollNow();
							P.HighPriority(Address);
							return;
						}
					}
				}
			// This is rethrown just below, so callers of IONSetBool see the failure.
			throw new System.Exception("Meter's module is not configured to allow manual operation.\nNo apporpriately linked External Boolean or External Pulse module found.\nCheck meter programming.");
		}
		catch(System.Exception e) { e.ToString(); throw; }
	}

	/// <summary>
	/// PulseMergePulse.
	/// </summary>
	/// <param name="Handle"></param>
	/// <param name="InputNumber"></param>
	public void PulseMergePulse(UInt16 Handle, int InputNumber)
	{
		UInt16 modIdx;
		short shIn;

		try
		{
			// First, we find what the meter needs to drive via external logic,
			//		i.e what the meter physically outputs..
			modIdx = (UInt16) GetModuleIndex(Handle);

			// GetModuleIndex returns -1 for an unknown handle, and the cast to UInt16 turns that
			// into 65535, which fails the upper-bound test. The < 0 test can never be true.
			if (modIdx < 0 || modIdx > IONInfo.ModCnt)
				throw new Exception("Meter's module not found.\nCheck meter programming.");

			shIn = -1;		// Value :: controls if we DO or DONT have an explicit input
			if (InputNumber-1 >= 0 && InputNumber -1 < IONInfo.HInput[modIdx].Length)
				shIn = (short) IONInfo.HInput[modIdx][InputNumber-1];

			if (shIn == -1)
			{
				throw new Exception("Meter's module is not configured to allow manual operation.\nNothing is configured for the specified input " +
					InputNumber + " of the specified module " + IONInfo.ModNames[modIdx] + " (Handle " + Handle + ")\nCheck meter programming.");
			}

			// Next, we find the backdoor module available to drive
			//		that input -- there may not be one..

			UInt16 altModHandle;
			int altModIdx;
			int k, k1;

			altModHandle = 0;
			altModIdx = -1;
			for (k=0; k < IONInfo.HModule.Length; k++)
				for (k1=0; (IONInfo.HOutput[k] != null) && (k1 < IONInfo.HOutput[k].Length); k1++)
				{
					if (IONInfo.HOutput[k][k1] == shIn)
					{
						altModHandle = IONInfo.HModule[k];
						altModIdx = k;
					}
				}

			// altModIdx stays -1 when no module output feeds shIn. The index then throws, and the
			// catch below rethrows it.
			if (DDI.strstr(IONInfo.ModNames[altModIdx], "Pulse Merge") != -1)
			{
				// The Pulse calls short-circuit, so the first input that pulses successfully is
				// used.
				if (!Pulse(altModHandle, 1) && !Pulse(altModHandle, 2) && !Pulse(altModHandle, 3) &&
					!Pulse(altModHandle, 4) && !Pulse(altModHandle, 5) && !Pulse(altModHandle, 6) &&
					!Pulse(altModHandle, 7) && !Pulse(altModHandle, 8) )
					throw new Exception("Meter's module is not configured to allow this operation.\nNo appropriate Pulse module found.\nCheck meter programming.");
			}
			else if (DDI.strstr(IONInfo.ModNames[altModIdx], "Pulse") != -1)
			{
				for (int ia = 4596; ia <= (4723) && ia < NumRegs; ia++)
					if (((IONRegPktInfo)RegPktInfos[ia]).Handle == shIn)
					{
						Setd(Regs[ia], 0);
						PollNow();
						P.HighPriority(Address);
						return;
					}
			}
			else
			{
				throw new Exception("Meter's module is not configured to allow manual operation.\nNo appropriate External Pulse or Pulse Merge module found.\nCheck meter programming.");
			}
		}
		catch (System.Exception e) { e.ToString(); throw; }
	}

	/// <summary>
	/// AnalogOutputSet.
	/// </summary>
	/// <param name="Output"></param>
	/// <param name="Val"></param>
	public void AnalogOutputSet(UInt16 Output, float Val)
	{
		// Physically, on an ION, Analog Outputs are module inputs.
		// We depend on the meter being pre-programmed with an External Numeric
		//		module that drives that input.

		IONSet((UInt16)(0x200 + Output-1), 1, Val);
	}

	/// <summary>
	/// Schedule a numeric type to the value obtained.
	/// </summary>
	/// <param name="Handle"></param>
	/// <param name="InputNumber"></param>
	/// <param name="Val"></param>
	private void IONSet(UInt16 Handle, int InputNumber, Single Val)
	{
		int i, ii;
		short shIn;

		if (Handle == 0)
			throw new System.Exception("Error, can't set null ION handle.");

		for (i=0; i< IONInfo.HModule.Length; i++)
			if (IONInfo.HModule[i] == Handle)
			{
				shIn = -1;		// Value :: controls if we DO or DONT have an explicit input
				if (InputNumber-1 >= 0 && InputNumber -1 < IONInfo.HInput[i].Length)
					shIn = (short) IONInfo.HInput[i][InputNumber-1];

				for (ii = 4576; ii < ( (4595+1) < NumRegs ? 4595+1 : NumRegs) ; ii++)
				{
					IONRegPktInfo irpi = ((IONRegPktInfo)RegPktInfos[ii]);
					if (irpi.Handle == shIn)
					{
						Setd(Regs[ii], Val);

						PollNow();
						P.HighPriority(Address);
						return;
					}
				}
			}
		// Like IONSetBool, this throws to the caller, and AnalogOutputSet passes it on.
		throw new System.Exception("Meter's module is not configured to allow manual operation.\nNo apporpriately linked External Numeric module found.\nCheck meter programming.");
	}

	/// <summary>
	/// Clear.
	/// </summary>
	/// <param name="Handle"></param>
	public bool Clear(UInt32 Handle)
	{
		try { this.PulseMergePulse((UInt16) Handle, 3); }
		catch (System.Exception) { return(false); }
		return(true);
	}

	/// <summary>Return TRUE because ION supports event system snapshot logs.</summary>
	public override bool SSInterface()
	{
		return true;
	}

	/// <summary>Determine how many event system snapshot logs there are in the meter.</summary>
	public override int SSLogs()
	{
		int DataRecManIdx;
		int i;

		try
		{
			if (Regs[26139].ValueValid())
			{
				// Figure out which module manager is the Data Rec Modules one.
				DataRecManIdx = -1;
				for (i=0; i < IONInfo.MgrNames.Length; i++)
				{
					if (IONInfo.MgrNames[i] == "Data Rec Modules")
					{
						DataRecManIdx = i;
						break;
					}
					if (IONInfo.MgrLabels[i] == "Data Rec Modules")
					{
						DataRecManIdx = i;
						break;
					}
				}
				if (DataRecManIdx == -1)
				{
					return 0;
				}

				// Return the number of modules the module manager owns
				int Result = IONInfo.HMgrOwn[DataRecManIdx].Length;
				// The per-log request lists are created once and kept, while the timer slots are
				// reset on every call.
				if (this.SSRecNs == null)
				{
					this.SSRecNs = new System.Collections.ArrayList[MaxSSLogs];
					for(i = 0; i < MaxSSLogs; i++)
					{
						this.SSRecNs[i] = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList());
					}
				}

				// Reset to -1, meaning no timer interval read is pending for any log.
				SSLogTimerNum = new int[MaxSSLogs];
				for (i = 0; i < MaxSSLogs; i++)
				{
					SSLogTimerNum[i] = -1;
				}
				LogWriteEntry(DDI.LogLevel.DEBUG, "SSLogs, returning " + Result,
					System.Diagnostics.EventLogEntryType.Information);
				return Result;
			}
			else
			{
				// Most likely the device is busy replying to some use level requests,
				// or supporting a monitoring request.  There's no point in waiting
				// around.
				LogWriteEntry(DDI.LogLevel.DEBUG, "SSLogs, count not known yet, so returning 0",
					System.Diagnostics.EventLogEntryType.Information);
				return 0;
			}
		}
		catch(Exception e)
		{
			string Temp = e.Message;
			LogWriteEntry(DDI.LogLevel.DEBUG, "SSLogs, error.  " + Temp,
				System.Diagnostics.EventLogEntryType.Information);
			return 0;
		}
	}

	/// <summary>
	/// DDISSCfgCB.
	/// </summary>
	/// <param name="RegClass"></param>
	/// <param name="ea"></param>
	private void DDISSCfgCB(object RegClass, EventArgs ea)
	{
		Register TheReg = (Register)RegClass;
		int DataRecManIdx;
		int i;
		int HandleOffset, TimerNum;
		UInt16 Module;
		int ModIdx;

		TheReg.CallBack -= new DDICallback(this.DDISSCfgCB);

		// Figure out which module manager is the Data Rec Modules one.
		DataRecManIdx = -1;
		for (i=0; i < IONInfo.MgrNames.Length; i++)
		{
			if (IONInfo.MgrNames[i] == "Data Rec Modules")
			{
				DataRecManIdx = i;
				break;
			}
			if (IONInfo.MgrLabels[i] == "Data Rec Modules")
			{
				DataRecManIdx = i;
				break;
			}
		}

		HandleOffset = 3;
		for (TimerNum = 0; TimerNum < MaxTimers; TimerNum++)
		{
			// This loop is assumed to match. If no timer register equals TheReg, TimerNum ends at
			// MaxTimers and no log matches it.
			if (this.Regs[4733 + HandleOffset*TimerNum] == TheReg)
			{
				// Remember this is the timer interval value they are waiting for
				break;
			}
		}

		for (i=0; i < MaxSSLogs; i++)
		{
			if (this.SSLogTimerNum[i] == TimerNum)
			{
				// If anything goes awry with our calling for the config,
				// just erase the SSLogTimerNum variable and don't call the callback
				this.SSLogTimerNum[i] = -1;

				// Now retreive the data we need to call the callback chain
				Module = IONInfo.HMgrOwn[DataRecManIdx][i];
				ModIdx = -1;
				for (int ia = 0; ia < IONInfo.ModCnt; ia++)
				{
					if (IONInfo.HModule[ia] == Module)
					{
						ModIdx = ia;
						break;
					}
				}
				// DataRecManIdx is checked only after it was already used to index HMgrOwn. A -1
				// there throws before reaching this cancel.
				if (DataRecManIdx == -1 || ModIdx == -1)
				{
					// Cancel the config event
					SSCfgEvt_Fire(i, null, 0);
					return;
				}

				int[] Rgs;
				int Intv;
				SSCfg(DataRecManIdx, ModIdx, i, out Rgs, out Intv);
				if (Rgs == null)
				{
					// Cancel the config event
					SSCfgEvt_Fire(i, null, 0);
					return;
				}

				// Fire the configuration event
				LogWriteEntry(DDI.LogLevel.DEBUG, "SSCfgEvt for timer snapshot is firing.  Log=" + i + "  Rgs.Length=" + Rgs.Length + "  Intv=" + Intv,
					System.Diagnostics.EventLogEntryType.Information);
				SSCfgEvt_Fire(i, Rgs, Intv);
			}
		}
	}

	/// <summary>
	/// Figure out which registers will have the data we are interested in when we ask for it,
	/// triggered by SSGetCfg.
	/// </summary>
	public override void SSGetCfg(int Log)
	{
		int DataRecManIdx;
		UInt16 Module;
		int i, ModIdx;
		UInt16 TimerModHandle;        // The 2nd to last Handle in the list for a timer snapshot
		int TimerRegIdx;              // The Timer interval register (if Log is a timer snapshot)
		int[] Rgs;
		int Intv;

		try
		{
			// Figure out which module manager is the Data Rec Modules one.
			DataRecManIdx = -1;
			for (i=0; i < IONInfo.MgrNames.Length; i++)
			{
				if (IONInfo.MgrNames[i] == "Data Rec Modules")
				{
					DataRecManIdx = i;
					break;
				}
				if (IONInfo.MgrLabels[i] == "Data Rec Modules")
				{
					DataRecManIdx = i;
					break;
				}
			}
			if (DataRecManIdx == -1)
			{
				// Cancel the config event
				SSCfgEvt_Fire(Log, null, 0);
				return;
			}

			// Find the module with the particular handle
			Module = IONInfo.HMgrOwn[DataRecManIdx][Log];
			ModIdx = -1;
			for (i=0; i < IONInfo.ModCnt; i++)
			{
				if (IONInfo.HModule[i] == Module)
				{
					ModIdx = i;
					break;
				}
			}

			// Cancel the config event
			if (ModIdx == -1)
			{
				SSCfgEvt_Fire(Log, null, 0);
				return;
			}

			// Determine if the Log is a timer snapshot by looking at the 2nd to last handle.
			// If it is, read the timer interval first and let DDISSCfgCB
			// handle things.  Otherwise, just figure out which registers have the data
			// we are interested in and create a config event.
			TimerModHandle = IONInfo.HInput[ModIdx][IONInfo.HInput[ModIdx].Length-2];
			TimerRegIdx = -1;
			// Timer handle registers are spaced every 3 entries from 4735 to 4792, matching
			// HandleOffset below.
			for (i=4735; i <= 4792; i+=3)
			{
				if (((IONRegPktInfo)RegPktInfos[i]).Handle == TimerModHandle)
				{
					TimerRegIdx = i;
					break;
				}
			}
			int HandleOffset = 3;
			// The timer number comes from the register index. Example: MaxTimers 20 and
			// TimerRegIdx 4738 give 20 - (4795 - 4738) / 3 = 20 - 19 = 1. When no timer register
			// is found (-1), this still stores a value, but it is never matched against a real
			// timer because no poll is started.
			this.SSLogTimerNum[Log] = MaxTimers - (4735 + MaxTimers*HandleOffset - TimerRegIdx) / HandleOffset;
			if (TimerRegIdx != -1)
			{
				LogWriteEntry(DDI.LogLevel.DEBUG, "SSGetCfg: Log=" + Log + "  is a timer snapshot, so we must read the timer interval first before firing the callback event...",
					System.Diagnostics.EventLogEntryType.Information);
				// The interval register sits two indices below the handle register. DDISSCfgCB
				// removes itself once the value arrives, so each SSGetCfg adds exactly one
				// handler.
				Regs[TimerRegIdx - 2].CallBack += new DDICallback(DDISSCfgCB);
				Regs[TimerRegIdx - 2].Poll();
			}
			else
			{
				SSCfg(DataRecManIdx, ModIdx, Log, out Rgs, out Intv);
				if (Rgs == null)
				{
					// Cancel the config event
					SSCfgEvt_Fire(Log, null, 0);
					return;
				}
				LogWriteEntry(DDI.LogLevel.DEBUG, "SSCfgEvt for non-timer snapshot, is firing now.  Log=" + Log + "  Rgs.Length=" + Rgs.Length + "  Intv=" + Intv,
					System.Diagnostics.EventLogEntryType.Information);
				SSCfgEvt_Fire(Log, Rgs, Intv);
			}
		}
		catch(Exception e)
		{
			string Temp = e.Message;
		}
	}

	/// <summary>
	/// Do the real work of figuring out which registers we will read, given the
	/// index into the Data Rec Modules manager and the index into the module
	/// list for that manager.
	/// </summary>
	/// <param name="DataRecMgrIdx"></param>
	/// <param name="ModIdx"></param>
	/// <param name="Log"></param>
	/// <param name="Rgs"></param>
	/// <param name="Intv"></param>
	/// <returns></returns>
	private int SSCfg(int DataRecMgrIdx, int ModIdx, int Log, out int[] Rgs, out int Intv)
	{
		int i;
		int j;
		UInt16 Module;
		int RegIdx;

		Intv = 0;
		Rgs = null;
		try
		{
			// Subtract out handle and the Days and Seconds columns
			int NumChnls = IONInfo.HInput[ModIdx].Length - 2 - 2;
			if (NumChnls <= 0)
			{
				// There could conceivably be a log with no channels
				return 0;
			}

			// Count the non-zero channels so we can allocate an exact size array
			j = 0;
			for (i=0; i < NumChnls; i++)
			{
				if (IONInfo.HInput[ModIdx][i] != 0)
				{
					j++;
				}
			}

			Rgs = new int[j];
			
			// Figure out the registers that we will need to read to fetch the data
			j = 0;
			for (i=0; i < NumChnls; i++)
			{
				Rgs[j] = -1;
				Module = 0;
				Module = IONInfo.HInput[ModIdx][i];
				if (Module != 0)
				{
					// The search stops before 26137, so it never reaches the linkage register
					// 26139.
					for (RegIdx = 0; RegIdx < 26137; RegIdx++)
					{
						if (((IONRegPktInfo)RegPktInfos[RegIdx]).Handle == Module)
						{
							Rgs[j] = RegIdx;
							break;
						}
					}
					if (Rgs[j] == -1)
					{
						throw new Exception("Couldn't find register (handle = " + Module + ") being logged");
					}
					// Point to the next spot in the return array
					if (++j >= Rgs.Length)
					{
						break;
					}
				}
			}

			// Set Intv by reading the time interval for this log (if this log is a timer snapshot)
			UInt16 TimerModHandle = IONInfo.HInput[ModIdx][IONInfo.HInput[ModIdx].Length-2];
			int TimerRegIdx = -1;
			for (i=4735; i <= 4792; i+=3)
			{
				if (((IONRegPktInfo)RegPktInfos[i]).Handle == TimerModHandle)
				{
					TimerRegIdx = i;
					break;
				}
			}
			if (TimerRegIdx != -1)
			{
				Intv = (int) Regs[TimerRegIdx-2].dValue();
			}
			return Rgs.Length;
		}
		catch(Exception e)
		{
			string Temp = e.Message;
			Rgs = null;
			return 0;
		}
	}

	/// <summary>
	/// DDISSCntCB.
	/// </summary>
	/// <param name="RegClass"></param>
	/// <param name="ea"></param>
	private void DDISSCntCB(object RegClass, EventArgs ea)
	{
		try
		{
			Register TheReg = (Register)RegClass;
			TheReg.CallBack -= new DDICallback(DDISSCntCB);

			int j;
			int i;
			int Log;

			Log = -1;
			// Determine which of the registers it is by comparing against each
			// of the possible ones
			j = 2;
			for (i = 4083; i < 4083 + j*MaxSSLogs; i+= j)
			{
				if (this.Regs[i] == TheReg)
				{
					// Count registers are spaced 2 apart per log and depth registers 4 apart, so
					// the log number is the offset divided by the spacing.
					Log = (i-4083) / j;
					break;
				}
			}
			if (Log == -1)
			{
				j = 4;
				for (i = 3882; i < 3882 + j*MaxSSLogs; i+= j)
				{
					if (this.Regs[i] == TheReg)
					{
						Log = (i-3882) / j;
						break;
					}
				}
			}

			// Check to be sure the other register has is
			j = 2;
			// Fire only once both the index and the depth for this log have arrived. Whichever
			// callback comes second does the work.
			if (!this.Regs[4083 + j*Log].ValueSet)
			{
				return;
			}
			j = 4;
			if (!this.Regs[3882 + j*Log].ValueSet)
			{
				return;
			}

			// Now do the work, fetching both values and actually making the call
			j = 2;
			uint regValue4083 = (uint) this.Regs[4083 + j*Log].dValue();
			j = 4;
			uint regValue3882 = (uint) this.Regs[3882 + j*Log].dValue();
			// This computation handles roll-over
			SSActualOldest[Log] = regValue4083 - regValue3882 + 1u;
			SSActualOldestSet[Log] = true;
			LogWriteEntry(DDI.LogLevel.DEBUG, "SSCntEvt firing.  Log=" + Log + "  Depth=" + regValue3882 + "  Idx=" + regValue4083 + " SSActualOldest=" + SSActualOldest[Log],
				System.Diagnostics.EventLogEntryType.Information);
			SSCntEvt_Fire(Log, regValue3882, regValue4083);
		}
		catch(Exception e)
		{
			string Temp = e.Message;
		}
	}
 
	/// <summary>
	/// Fetch the current index and depth.
	/// </summary>
	/// <param name="Log"></param>
	public override void SSGetCount(int Log)
	{
		SSActualOldestSet[Log] = false;
		LogWriteEntry(DDI.LogLevel.DEBUG, "SSGetCnt requesting log position index and depth.  Log=" + Log,
				System.Diagnostics.EventLogEntryType.Information);
		int j;
		j = 2;
		// Clearing ValueSet forces a fresh index. The depth is only requested when it is not
		// already held, because a depth held from an earlier read is reused.
		Regs[4083 + j*Log].ValueSet = false;
		Regs[4083 + j*Log].CallBack += new DDICallback(DDISSCntCB);
		Regs[4083 + j*Log].GetRequest = true;
		// Since they may be doing a get count just to determine oldest, we
		// needed to fetch both values here and make the call exactly when
		// they are both available
		j = 4;
		if (! Regs[3882 + j*Log].ValueSet)
		{
			Regs[3882 + j*Log].CallBack += new DDICallback(DDISSCntCB);
			Regs[3882 + j*Log].GetRequest = true;
		}
	}

	/// <summary>
	/// SSGetData.
	/// </summary>
	/// <param name="Log"></param>
	/// <param name="RecN"></param>
	public override bool SSGetData(int Log, uint RecN)
	{
		try
		{
			// First, check if it's even within reason.  In this first
			// test to see if it is way too low.
			if (SSActualOldestSet[Log])
			{
				// Unsigned wraparound: the test is true when RecN is within 10000 below
				// SSActualOldest. Example: oldest 500, RecN 499 gives 0, so it is rejected; RecN
				// 500 wraps to a huge value and passes.
				if (SSActualOldest[Log] - 1ul - RecN < 10000ul)
				{
					return false;
				}
			}

			// Next, check if it's too recent
			int j;
			uint regValue4083;
			j = 2;
			if (this.Regs[4083 + j*Log].ValueSet)
			{
				regValue4083 = (uint) this.Regs[4083 + j*Log].dValue();
				// Unsigned wraparound again: rejects RecN from the current index up to 9999 beyond
				// it. Example: index 1000, RecN 1005 gives 5, so it is rejected; RecN 999 wraps
				// and passes.
				if (RecN - regValue4083 < 10000u)
				{
					// Just ignore it.  Those too recent will have to be re-requested later.
					return false;
				}
			}

			// It is in range, so make the read request asynchronously, but keep track
			// of all outstanding read requests until the device has fulfilled them.
			if (!this.SSRecNs[Log].Contains(RecN))
			{
				this.SSRecNs[Log].Add(RecN);
				LogWriteEntry(DDI.LogLevel.DEBUG, "SSGetData flagging read request.  Log=" + Log + "  RecN=" + RecN,
					System.Diagnostics.EventLogEntryType.Information);
				// Request all the way back to the meter
				j = 4;
				this.Regs[3884 + j*Log].GetRequest = true;
			}
			else
			{
				// The request is already outstanding; don't make it twice.
				LogWriteEntry(DDI.LogLevel.DEBUG, "SSGetData read request already flagged.  Log=" + Log + "  RecN=" + RecN,
					System.Diagnostics.EventLogEntryType.Information);
			}
		}
		catch(Exception e)
		{
			string Temp = e.Message;
		}
		return true;
	}

	/// <summary>
	/// SSDataRcvd.
	/// </summary>
	/// <param name="Log"></param>
	/// <param name="Record"></param>
	/// <param name="Values"></param>
	/// <param name="LenUsed"></param>
	/// <param name="NotAvail"></param>
	/// <param name="ActualOldest"></param>
	private void SSDataRcvd(int Log, UInt64 Record, byte[] Values, int LenUsed, bool NotAvail, uint ActualOldest)
	{
		if (NotAvail)
		{
			LogWriteEntry(DDI.LogLevel.DEBUG, "SSDataRcvd calling back with 'Not Available' exception.  Log=" + Log + "  Record=" + Record,
				System.Diagnostics.EventLogEntryType.Information);
			SSDataEvt_Fire(Log, (uint) Record, "Not Available", null, DateTime.Now, 0, ActualOldest);
		}
		else
		{
			UInt32 Subseconds;
			string Stuff;
			DateTime Timestamp;
			string DiagStr;
			int NVal;
			int i;
			string strData;
			double[] Data;
			
			// The fraction field is taken modulo 2^31-1, then divided by 2147.483648 to give
			// microseconds (0..999999). Example: 1073741824 gives 500000.
			Subseconds = (UInt32) (DDI.UInt(Values, 8) % 2147483647u / 2147.483648);
			Stuff = "";
			Timestamp = UIntToLocalDateTime(DDI.UInt(Values, 4));
			DiagStr = Timestamp.ToString("ddd MMM dd HH:mm:ss yyyy");
			Stuff = String.Format("at {0}.{1:D6}", DiagStr, Subseconds);

			// A record is a 12-byte header (including the seconds at offset 4 and the fraction at
			// offset 8) followed by 4-byte floats. Example: LenUsed 20 gives 2 values.
			NVal = (LenUsed - 12) / 4;

			strData = "";
			Data = new Double[NVal];
			for (i=0; i < NVal; i++)
			{
				float val = Float(Values, 12 + 4*i);
				if (i != 0)
				{
					strData += ", ";
				}
				// Up to 5 sig figs
				if		(val > 9999)	strData += String.Format("{0:F0}", val);
				else if (val >  999)	strData += String.Format("{0:F1}", val);
				else if (val >   99)	strData += String.Format("{0:F2}", val);
				else if (val >    9)	strData += String.Format("{0:F3}", val);
				else					strData += String.Format("{0:F4}", val);
				Data[i] = val;
			}

			// Issue the callback only if the one we got is still asked for
			if (SSRecNs[Log].Contains((UInt32) Record))
			{
				SSRecNs[Log].Remove((UInt32) Record);
				// strData == "1.2345, 2.7156"
				LogWriteEntry(DDI.LogLevel.DEBUG, "SSDataRcvd calling back with data.  Log=" + Log + "  Record=" + Record +
					"  strData=" + strData + "  " + Stuff, System.Diagnostics.EventLogEntryType.Information);
				SSDataEvt_Fire(Log, (uint) Record, strData, Data, Timestamp, Subseconds, ActualOldest);
			}
		}
	}

	/* PMC Waveform Specific Methods */

	/// <summary>WaveInterface.</summary>
	public override bool WaveInterface()
	{
		return(true);
	}

	/// <summary>WaveSetup.</summary>
	public override void WaveSetup()
	{
		// Setup all sub-items that contain useful waveform information 
		//		so we get them all
		Regs[25998].GetRequest = true;	// AQBD1BufferCount
		Regs[26005].GetRequest = true;	// Va buffer
		Regs[26012].GetRequest = true;	// Vb buffer
		Regs[26019].GetRequest = true;	// Vc buffer
		Regs[26026].GetRequest = true;	// Ia buffer
		Regs[26033].GetRequest = true;	// Ib buffer
		Regs[26040].GetRequest = true;	// Ic buffer
		Regs[26047].GetRequest = true;	// Vn buffer
		Regs[26003].GetRequest = true;	// Logged Time Stamp
		Regs[26010].GetRequest = true;
		Regs[26017].GetRequest = true;
		Regs[26024].GetRequest = true;
		Regs[26031].GetRequest = true;
		Regs[26038].GetRequest = true;
		Regs[26045].GetRequest = true;
		Regs[26052].GetRequest = true;
		Regs[26000].GetRequest = true;	// Phase Mask for Va
		Regs[26007].GetRequest = true;
		Regs[26014].GetRequest = true;
		Regs[26021].GetRequest = true;
		Regs[26028].GetRequest = true;
		Regs[26035].GetRequest = true;
		Regs[26042].GetRequest = true;
		Regs[26049].GetRequest = true;
	}

	/// <summary>WaveDateAxis.</summary>
	public override bool WaveDateAxis()
	{
		return false;
	}

	/// <summary>WavePhaseAvail.</summary>
	public override bool WavePhaseAvail(int Phase)
	{
		return true;
	}

	/// <summary>WaveBufferCount.</summary>
	public override int WaveBufferCount()
	{
		if (Regs[25998].ValueValid())
		{
			return (int)Regs[25998].dValue();
		}
		else
		{
			// Used as a placeholder count until register 25998 has been read.
			return 10;
		}
	}

	/// <summary>WaveSampleCnt.</summary>
	/// <param name="Type"></param>
	/// <param name="Phase"></param>
	public override int WaveSampleCnt(int Type, int Phase)
	{
		int ionPhase;

		ionPhase = 1;
		switch (Phase)
		{
		case PHASE.NONE:
			ionPhase = 0;
			break;
		case PHASE.NEUTRAL:
			ionPhase = 0;
			break;
		case PHASE.A:
			ionPhase = 1;
			break;
		case PHASE.B:
			ionPhase = 2;
			break;
		case PHASE.AB:
			ionPhase = 6;
			break;
		case PHASE.C:
			ionPhase =  3;
			break;
		case PHASE.AC:
			ionPhase = 4;
			break;
		case PHASE.BC:
			ionPhase = 5;
			break;
		case PHASE.ABC:
			ionPhase = 7;
			break;
		}

		// The last 4 bytes of the buffer hold its byte length. The 32-byte header is subtracted
		// and the rest is 16-bit samples. Example: 1056 bytes gives 512 samples.
		return (int) (Regs[25997 + ionPhase*7].uintValue(Regs[25997 + ionPhase*7].Info.Size - 4) - 32) / 2;
	}

	/// <summary>WaveData.</summary>
	/// <param name="Type"></param>
	/// <param name="Phase"></param>
	public override double[] WaveData(int Type, int Phase)
	{
		int ionPhase;
		int wantedSample;
		double[] thisData;
		float scalingOffset, scalingMultiplier;
		byte[] dataPt = new byte[2];
		int i;

		try
		{
			wantedSample = 5000;

			ionPhase = 0;
			switch (Phase)
			{
			case PHASE.NONE:
				break;
			case PHASE.NEUTRAL:
				ionPhase = 0;
				break;
			case PHASE.A:
				ionPhase = 1;
				break;
			case PHASE.B:
				ionPhase = 2;
				break;
			case PHASE.AB:
				ionPhase = 6;
				break;
			case PHASE.C:
				ionPhase = 3;
				break;
			case PHASE.AC:
				ionPhase = 4;
				break;
			case PHASE.BC:
				ionPhase = 5;
				break;
			case PHASE.ABC:
				ionPhase = 7;
				break;
			}

			int cnt = (int) (Regs[25997 + ionPhase*7].uintValue(Regs[25997+ionPhase*7].Info.Size-4) - 32) / 2;
			if (cnt < 0)
				return null;

			// allocate array to return
			thisData = new double[cnt];

			scalingOffset = Regs[25997 + ionPhase*7].floatValueSwap(16);
			scalingMultiplier = Regs[25997 + ionPhase*7].floatValueSwap(20);
			// When the first byte of register 2765 is 'D', the buffer is left unscaled.
			if (Regs[2765].Value[0] == (byte)'D')
				scalingMultiplier = 1f;
			for (i=0;  i < wantedSample && i < cnt; i++)
			{
				if ( (33 + i*2) < Regs[25997 + ionPhase*7].Info.Size)
				{
					// Samples are big-endian 16-bit values starting at offset 32, so the MSB comes
					// first.
					dataPt[0] = Regs[25997 + ionPhase*7].Value[33 + i*2];	// LSB of value
					dataPt[1] = Regs[25997 + ionPhase*7].Value[32 + i*2];	// MSB of value

					// The value is truncated back to Int16 after scaling, so results outside
					// -32768..32767 wrap.
					thisData[i] = (Int16) ( (dataPt[0] + dataPt[1]*256 + scalingOffset) * scalingMultiplier);
				}
			}

			// The wave time methods read the timestamp from the buffer of the phase read last, so
			// WaveData must run before them.
			LastPhaseRead = ionPhase;
			return thisData;
		}
		catch(Exception e) { e.ToString(); }
		return null;
	}

	/// <summary>WaveStartTime.</summary>
	/// <param name="Buffer"></param>
	public override double WaveStartTime(Int32 Buffer)
	{
		try
		{
			int i;
			uint oldestseconds;
			int oldestnsecs;
			System.DateTime oldest;

			i = LastPhaseRead;
			// The seconds field counts 2-second units, and its low bit is carried as the high bit
			// of the fraction word. Example: 100 with the bit set gives 201 seconds.
			oldestseconds = Regs[25997 + i*7].uintValue(12) * 2;
			// High bit indicates odd number of seconds, hence + 1
			if ( (Regs[25997 + i*7].uintValue(16) & 0x80000000) != 0)
				oldestseconds++;

			oldestnsecs = (int) (Regs[25997 + i*7].uintValue(16) %
									2147483647 / 2147.483648);

			oldest = UIntToDateTime(oldestseconds);
			// Return converted to unix format (time_t, i.e. seconds since 1970/1/1)
			double startTime;
			startTime = DateTimeToUInt(oldest.ToLocalTime()) + oldestnsecs/1000000.0;
			string diagOldest = oldest.ToString("ddd MMM dd yyyy HH:mm:ss") +
				String.Format(".{0:D6}", oldestnsecs);
			return startTime;
		}
		catch(Exception e)
		{
			LogMsg("DDIION: WaveStartTime exception\r\n" +
				"LastPhaseRead = " + LastPhaseRead +
				"\r\n" +
				"uintValue [0x0C] = " + Regs[25997 + LastPhaseRead*7].uintValue(12) +
				"\r\n" +
				"Exception: " + e.Message + " - " +
				e.StackTrace, LogType.Waveforms);
			// On failure this returns the current time, so callers always receive a timestamp.
			return DateTimeToUInt(DateTime.Now.ToLocalTime());
		}
	}

	/// <summary>WaveEndTime.</summary>
	/// <param name="Buffer"></param>
	public override double WaveEndTime(Int32 Buffer)
	{
		int i;
		double previousTime;
		uint oldestseconds;
		int oldestnsecs;
		System.DateTime oldest;
		double srate;
		int points;

		try
		{
			i = LastPhaseRead;
			oldestseconds = Regs[25997 + i*7].uintValue(12) * 2;
			// High bit indicates odd number of seconds, hence + 1
			if ( (Regs[25997 + i*7].uintValue(16) & 0x80000000) != 0)
				oldestseconds++;

			oldestnsecs = (int) (Regs[25997 + i*7].uintValue(16) %
				2147483647 / 2147.483648);

			// Get a look at the sample rate and count
			srate = Regs[25997 + i*7].floatValue(0);
			// This always uses the neutral buffer's count, whatever phase was read last.
			points = WaveSampleCnt(0, 0);

			oldest = UIntToDateTime(oldestseconds);
			// Return converted to unix format (time_t, i.e. seconds since 1970/1/1)
			previousTime = DateTimeToUInt(oldest.ToLocalTime()) + oldestnsecs/1000000.0;
			string diagOldest = oldest.ToString("ddd MMM dd yyyy HH:mm:ss") +
				String.Format(".{0:D6}", oldestnsecs);
			return previousTime;
		}
		catch(Exception e)
		{
			LogMsg("DDIION: WaveEndTime exception\r\n" +
				"LastPhaseRead = " + LastPhaseRead +
				"\r\n" +
				"uintValue [0x0C] = " + Regs[25997 + LastPhaseRead*7].uintValue(12) +
				"\r\n" +
				"Exception: " + e.Message + " - " +
				e.StackTrace, LogType.Waveforms);
			return DateTimeToUInt(DateTime.Now.ToLocalTime());
		}
	}

	/// <summary>WaveTriggerTime.</summary>
	/// <param name="Buffer"></param>
	public override double WaveTriggerTime(Int32 Buffer)
	{
		uint oldestseconds;
		int oldestnsecs;
		System.DateTime oldest;
		int i;

		try
		{
			i = LastPhaseRead;
			oldestseconds = Regs[25997 + i*7].uintValue(12) * 2;
			// High bit indicates odd number of seconds, hence + 1
			if ( (Regs[25997 + i*7].uintValue(16) & 0x80000000) != 0)
				oldestseconds++;

			oldestnsecs = (int) (Regs[25997 + i*7].uintValue(16) %
				2147483647 / 2147.483648);

			oldest = UIntToDateTime(oldestseconds);
			double startTime;
			startTime = DateTimeToUInt(oldest.ToLocalTime()) + oldestnsecs/1000000.0;
			string diagOldest = oldest.ToString("ddd MMM dd yyyy HH:mm:ss") +
				String.Format(".{0:D6}", oldestnsecs);
			return startTime;
		}
		catch(Exception e)
		{
			LogMsg("DDIION: WaveTriggerTime exception\r\n" +
				"LastPhaseRead = " + LastPhaseRead +
				"\r\n" +
				"uintValue [0x0C] = " + Regs[25997 + LastPhaseRead*7].uintValue(12) +
				"\r\n" +
				"Exception: " + e.Message + " - " +
				e.StackTrace, LogType.Waveforms);
			return DateTimeToUInt(DateTime.Now.ToLocalTime());
		}
	}

	/// <summary>WaveTriggerSupported.</summary>
	public override bool WaveTriggerSupported()
	{
		return true;
	}

	/// <summary>WaveTrigger.</summary>
	/// <param name="Buffer"></param>
	/// <param name="Type"></param>
	public override void WaveTrigger(Int32 Buffer, Int32 Type)
	{
		// Errors from PulseMergePulse are ignored here, so this polls even when no pulse was sent.
		try { PulseMergePulse(0x880, 3); }
		catch (System.Exception) { }
		PollNow();
		P.HighPriority(Address);
	}

	/// <summary>
	/// WaveRearmSupported.
	/// </summary>
	public override bool WaveRearmSupported()
	{
		return(true);
	}

	/// <summary>
	/// WaveRearm.
	/// </summary>
	/// <param name="Buffer"></param>
	/// <param name="Type"></param>
	public override void WaveRearm(Int32 Buffer, Int32 Type)
	{
		if (!Regs[26139].ValueSet)
			throw new Exception("ION linkage download not yet complete.  Wait 1 minute and try again.");

		// Stops at the first recorder that fails, so the ones after it are left unarmed.
		if (Pulse(0x880 /* 2176 */, 4) &&
			Pulse(0x881 /* 2177 */, 4) &&
			Pulse(0x882 /* 2178 */, 4) &&
			Pulse(0x883 /* 2179 */, 4) &&
			Pulse(0x884 /* 2180 */, 4) &&
			Pulse(0x885 /* 2181 */, 4))
			return;

		throw new Exception("Could not re-arm all waveform recorders.");
	}
}
}
