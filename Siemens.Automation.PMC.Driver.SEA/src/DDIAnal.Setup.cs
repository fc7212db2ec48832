/*
 * Sets up an analyzer device driver: the constructor fixes the register and packet counts, builds
 * the register list, fills the register and packet tables, flags startup reads and binds the
 * receive callback. InitPktInfo fills a static table of 54 packet descriptors shared by every
 * instance and pairs each one with an empty Packet. AEMSetup only raises read flags on registers,
 * so it must run after Regs is created. NumRegs and NumPkts must be assigned before these steps,
 * since they size the lists and bound the loops.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Messaging;
using System.Timers;
using log4net;
using log4net.Config;

using Siemens.Automation.PMC;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDIAnal : DDI
	{
		/// <summary>
		/// Static, so all instances share one table; each construction rewrites its entries in
		/// place.
		/// </summary>
		public static PktInfoList PktInfos;

		/// <summary>
		/// Initialize all the packet information.
		/// These packets are parsed into the register structures
		/// to break out the register values.  They are also constructed
		/// from the register structures with new values that are then sent
		/// out as outgoing packets.
		/// </summary>
		private void InitPktInfo()
		{
			try
			{
				// Allocated only when null, so a second instance reuses the list sized by the
				// first instance's NumPkts.
				if (PktInfos == null)
				{
					PktInfos = new PktInfoList(NumPkts);
				}
				if (Pkts == null)
				{
					Pkts = new PacketList(NumPkts);
				}

				// Each index is the packet slot that the register translators refer to, so
				// reordering these lines changes which packet a slot describes.
				PktInfos[0] = new CHPktInfo(1,3,0,0);
				PktInfos[1] = new CHPktInfo(1,3,0,3);
				PktInfos[2] = new CHPktInfo(1,3,0,5);
				PktInfos[3] = new CHPktInfo(1,3,0,6);
				PktInfos[4] = new CHPktInfo(1,3,0,7);
				PktInfos[5] = new CHPktInfo(1,3,0,8);
				PktInfos[6] = new CHPktInfo(1,3,0,9);
				PktInfos[7] = new CHPktInfo(1,3,0,10);				
				// Slots 8 to 31 keep the first four arguments at 1,3,0,15 and vary only the fifth,
				// from 1 up to 24.
				PktInfos[8] = new CHPktInfo(1,3,0,15,1);
				PktInfos[9] = new CHPktInfo(1,3,0,15,2);
				PktInfos[10] = new CHPktInfo(1,3,0,15,3);
				PktInfos[11] = new CHPktInfo(1,3,0,15,4);
				PktInfos[12] = new CHPktInfo(1,3,0,15,5);
				PktInfos[13] = new CHPktInfo(1,3,0,15,6);
				PktInfos[14] = new CHPktInfo(1,3,0,15,7);
                PktInfos[15] = new CHPktInfo(1, 3, 0, 15, 8);
				PktInfos[16] = new CHPktInfo(1,3,0,15,9);
				PktInfos[17] = new CHPktInfo(1,3,0,15,10);
				PktInfos[18] = new CHPktInfo(1,3,0,15,11);
				PktInfos[19] = new CHPktInfo(1,3,0,15,12);
				PktInfos[20] = new CHPktInfo(1,3,0,15,13);
				PktInfos[21] = new CHPktInfo(1,3,0,15,14);
				PktInfos[22] = new CHPktInfo(1,3,0,15,15);
				PktInfos[23] = new CHPktInfo(1,3,0,15,16);
				PktInfos[24] = new CHPktInfo(1,3,0,15,17);
				PktInfos[25] = new CHPktInfo(1,3,0,15,18);
				PktInfos[26] = new CHPktInfo(1,3,0,15,19);
				PktInfos[27] = new CHPktInfo(1,3,0,15,20);
				PktInfos[28] = new CHPktInfo(1,3,0,15,21);
				PktInfos[29] = new CHPktInfo(1,3,0,15,22);
				PktInfos[30] = new CHPktInfo(1,3,0,15,23);
				PktInfos[31] = new CHPktInfo(1,3,0,15,24);

                PktInfos[32] = new CHPktInfo(1, 3, 12, 8);
                PktInfos[33] = new CHPktInfo(1, 3, 12, 9);
                PktInfos[34] = new CHPktInfo(1, 3, 12, 10);
                PktInfos[35] = new CHPktInfo(1, 3, 12, 11);
                PktInfos[36] = new CHPktInfo(1, 3, 12, 12);
                PktInfos[37] = new CHPktInfo(1, 3, 12, 13);
                PktInfos[38] = new CHPktInfo(1, 3, 12, 14);
                PktInfos[39] = new CHPktInfo(1, 3, 12, 15);

                PktInfos[40] = new CHPktInfo(1, 3, 13, 0);
                PktInfos[41] = new CHPktInfo(1, 3, 13, 1);
                PktInfos[42] = new CHPktInfo(1, 3, 13, 8);
                PktInfos[43] = new CHPktInfo(1, 3, 13, 9);

                PktInfos[44] = new CHPktInfo(1, 3, 15, 8);
                PktInfos[45] = new CHPktInfo(1, 3, 15, 9);

                PktInfos[46] = new CHPktInfo(1, 13, 0, 0);
                PktInfos[47] = new CHPktInfo(1, 13, 0, 1);
                PktInfos[48] = new CHPktInfo(1, 13, 0, 2);
                PktInfos[49] = new CHPktInfo(1, 13, 0, 3);

                //New registers in FW 3.01
                //0x03 0x0A 0x03 0x00
                //0x03 0x0A 0x04 0x00
                //0x03 0x0A 0x05 0x00
                //0x03 0x0A 0x06 0x00
                PktInfos[50] = new CHPktInfo(1, 3, 10, 3);
                PktInfos[51] = new CHPktInfo(1, 3, 10, 4);
                PktInfos[52] = new CHPktInfo(1, 3, 10, 5);
                PktInfos[53] = new CHPktInfo(1, 3, 10, 6);

				// Each pass creates the Packet before checking the descriptor, so a gap still
				// leaves that packet set. For example, if NumPkts became 55 with no PktInfos[54],
				// the loop would create Pkts[54], log index 54 and return.
				for (int i = 0; i < NumPkts; i ++)
				{
					Pkts[i] = new Packet();
					if (PktInfos[i] == null)
					{
						LogWriteEntry(DDI.LogLevel.ALWAYS,"InitPktInfo: Not all PktInfo classes initialized: " + i,EventLogEntryType.Error);
						return;
					}
				}
			}
			catch(Exception e)
			{
				// Exceptions are logged and swallowed, so the constructor continues to AEMSetup
				// even with a partly filled table.
				LogWriteEntry(DDI.LogLevel.ALWAYS,"Error in InitPktInfo. " + e.Message,EventLogEntryType.Error);
			}
		}

		// Request the registers to be read at startup.
		private void AEMSetup() 
		{
			// The indices must stay below NumRegs (754). The order of these lines has no effect,
			// since each one only sets a flag.
			Regs[0].GetRequest = true;
			Regs[1].GetRequest = true;
			Regs[2].GetRequest = true;
			Regs[3].GetRequest = true;
			Regs[4].GetRequest = true;
			Regs[6].GetRequest = true;
			Regs[7].GetRequest = true;
			Regs[8].GetRequest = true;
			Regs[15].GetRequest = true;
			Regs[17].GetRequest = true;
			Regs[16].GetRequest = true;
			Regs[90].GetRequest = true;
			Regs[18].GetRequest = true;
			Regs[20].GetRequest = true;
			Regs[39].GetRequest = true;
			Regs[5].GetRequest = true;
			Regs[9].GetRequest = true;
			Regs[10].GetRequest = true;
			Regs[11].GetRequest = true;
			Regs[12].GetRequest = true;
			Regs[13].GetRequest = true;
			Regs[23].GetRequest = true;
			Regs[24].GetRequest = true;
			Regs[25].GetRequest = true;
			Regs[26].GetRequest = true;
			Regs[27].GetRequest = true;
			Regs[28].GetRequest = true;
			Regs[29].GetRequest = true;
			Regs[30].GetRequest = true;
			Regs[31].GetRequest = true;
			Regs[32].GetRequest = true;
			Regs[33].GetRequest = true;
			Regs[34].GetRequest = true;
			Regs[40].GetRequest = true;
			Regs[41].GetRequest = true;
			Regs[42].GetRequest = true;
			Regs[43].GetRequest = true;
			Regs[44].GetRequest = true;
			Regs[45].GetRequest = true;
			Regs[91].GetRequest = true;
			Regs[92].GetRequest = true;
		}

		/// <summary>
		/// The device type passed to the base constructor is always AnalyzerPort, whatever the
		/// caller supplies.
		/// </summary>
		public DDIAnal(Siemens.Automation.PMC.Comm.Port Por, int A, string N, int DevID, bool UseDB) : base(Por, A, N, Siemens.Automation.PMC.Comm.DeviceTypes.AnalyzerPort, DevID, UseDB)
		{		
			TypeName	= "IQ Analyzer";
			S			= new Siemens.Automation.PMC.Comm.INCOMProtocol(Por);
			NumRegs		= 754;
			NumPkts		= 54;

			// Regs must exist before the init calls below, since they fill it and AEMSetup indexes
			// into it.
			Regs		= new RegisterList(NumRegs);
			InitRegInfo();			// Initialize the base classes for registers.
			InitRegPktInfo();		// Set up the register<->packet translators
			// Runs after NumPkts is set, which sizes both tables and bounds the check loop.
			InitPktInfo();		// Initialize the header/footer information for outgoing packets
			AEMSetup();

			// Binds this instance's Receive method as the LLICallback delegate.
			LCB = new Siemens.Automation.PMC.Comm.LLICallback(Receive);

			// Index 604 is within the 754 registers; only the first OutValue byte is set here.
			Regs[604].OutValue[0] = 0xFF;
			// Register 38 is flagged here, outside the AEMSetup list.
			Regs[38].GetRequest = true;
		}
	}
}
