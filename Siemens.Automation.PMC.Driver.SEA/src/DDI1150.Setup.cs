using System;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Base.Util;
using System.Diagnostics;
using log4net;

namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// Device specific Interface function derived class for the Digitrip 1150
	/// </summary>
	/// <param name="Por">Port object for device</param>
	/// <param name="A">Device Address</param>
	/// <param name="N">Device Name</param>
	/// <param name="DevID">Device ID used in Device Manager</param>
	public partial class DDI1150 : DDI
	{
		/// <summary>
		/// Static, so every DDI1150 instance shares this one table. Each constructor call rewrites
		/// the same 36 entries with identical values.
		/// </summary>
		public static PktInfoList PktInfos;

		/// <summary>
		///	Initialize the Packet table
		/// </summary>
		private void InitPktInfo()
		{
			int CirrusPkt;

			try
			{
				// The shared table is created only by the first instance, sized from that
				// instance's NumPkts. A later change to NumPkts would not resize it.
				if (PktInfos == null)
					PktInfos = new PktInfoList(NumPkts);

				if (Pkts == null)
					Pkts = new PacketList(NumPkts);

				//  0 - Live data
				PktInfos[0] = new DDI1150.CHPktInfo(1, 3, 0, 0);

				//  1 -  Setpoint file
				PktInfos[1] = new DDI1150.CHPktInfo(1, 3, 0, 2);

				//  2 - Operator ID
				PktInfos[2] = new DDI1150.CHPktInfo(1, 3, 0, 5);
				//  3 - Operator Response
				PktInfos[3] = new DDI1150.CHPktInfo(1, 3, 0, 6);
				//  4 - Operator Data
				PktInfos[4] = new DDI1150.CHPktInfo(1, 3, 0, 7);
				//  5 - Service option fetures
				PktInfos[5] = new DDI1150.CHPktInfo(1, 3, 0, 8);
				//  6 - Service option response
				PktInfos[6] = new DDI1150.CHPktInfo(1, 3, 0, 9);
				//  7 - Service option status
				PktInfos[7] = new DDI1150.CHPktInfo(1, 3, 0, 10);
				//  8 - Service option setpoints
				PktInfos[8] = new DDI1150.CHPktInfo(1, 3, 0, 11);
				//  9 - Service option set-up
				PktInfos[9] = new DDI1150.CHPktInfo(1, 3, 0, 12);

				//  10 - Display Tag, Oscilliograph
				PktInfos[10] = new DDI1150.CHPktInfo(1, 3, 0, 15, 0);
				//  11 - Display Trip Counter
				PktInfos[11] = new DDI1150.CHPktInfo(1, 3, 0, 15, 3);
				//  12 - Display Clear Timers
				PktInfos[12] = new DDI1150.CHPktInfo(1, 3, 0, 15, 6);
				//  13 - Display Configuration (in relation to service menu)
				PktInfos[13] = new DDI1150.CHPktInfo(1, 3, 0, 15, 11);
				//  14 - Display Clear ETT
				PktInfos[14] = new DDI1150.CHPktInfo(1, 3, 0, 15, 12);
				//  15 - Display Closer
				PktInfos[15] = new DDI1150.CHPktInfo(1, 3, 0, 15, 25);
				//  16 - Display Green LED Test
				PktInfos[16] = new DDI1150.CHPktInfo(1, 3, 0, 15, 41);
				//  17 - Display Red LED Test
				PktInfos[17] = new DDI1150.CHPktInfo(1, 3, 0, 15, 42);
				//  18 - Display LCL Green LED Test
				PktInfos[18] = new DDI1150.CHPktInfo(1, 3, 0, 15, 43);
				//  19 - Display LCL Red LED Test
				PktInfos[19] = new DDI1150.CHPktInfo(1, 3, 0, 15, 44);
				//  20 - LCD response
				PktInfos[20] = new DDI1150.CHPktInfo(1, 3, 0, 15, 1000);

				//  21 - Report command file
				PktInfos[21] = new DDI1150.CHPktInfo(1, 3, 10, 4);
				//  22 - Report response file
				PktInfos[22] = new DDI1150.CHPktInfo(1, 3, 10, 5);

				//  23 - Setpoint command file
				PktInfos[23] = new DDI1150.CHPktInfo(1, 3, 12, 8);
				//  24 - Setpoint xfer status file
				PktInfos[24] = new DDI1150.CHPktInfo(1, 3, 12, 9);
				//  25 - Setpoint cancel file
				PktInfos[25] = new DDI1150.CHPktInfo(1, 3, 12, 14);
				//  26 - Setpoint cancel status
				PktInfos[26] = new DDI1150.CHPktInfo(1, 3, 12, 15);

				//  27 - Waveform command file
				PktInfos[27] = new DDI1150.CHPktInfo(1, 3, 13, 0);
				//  28 - Waveform status file
				PktInfos[28] = new DDI1150.CHPktInfo(1, 3, 13, 8);
				//  29 - Waveform data file
				PktInfos[29] = new DDI1150.CHPktInfo(1, 3, 13, 9);

				//  30 - Test status file
				PktInfos[30] = new DDI1150.CHPktInfo(1, 3, 15, 9);

				//  31 - Time Synch
				PktInfos[31] = new DDI1150.CHPktInfo(1, 13, 0, 0);
				//  32 - Time Synch Repeat
				PktInfos[32] = new DDI1150.CHPktInfo(1, 13, 0, 1);
				//  33 - Force device poll network
				PktInfos[33] = new DDI1150.CHPktInfo(1, 13, 14, 2);
				//  34 - Change timing parameters
				PktInfos[34] = new DDI1150.CHPktInfo(1, 13, 0, 3);
				//  35 - Force buffer
				PktInfos[35] = new DDI1150.CHPktInfo(1, 13, 15, 15);

				// Every index from 0 to NumPkts-1 must be assigned above. With NumPkts = 36, that
				// covers indices 0 through 35. Adding a packet means raising NumPkts in the
				// constructor as well.
				for (CirrusPkt = 0; CirrusPkt < NumPkts; CirrusPkt++)
				{
					Pkts[CirrusPkt] = new Packet();

					// make sure current packet info is null terminated
					if (PktInfos[CirrusPkt] == null)
					{
						// On the first unassigned slot this logs and stops, so Pkts entries past
						// that index are never created.
						LogWriteEntry(LogLevel.ALWAYS, "InitPktInfo: Not all PktInfo classes initialized: " + CirrusPkt,
							EventLogEntryType.Error);
						return;
					}
				}
			}
			catch (Exception E)
			{
				// Exceptions are logged and swallowed, so construction continues even if the
				// packet table is incomplete.
				LogWriteEntry(LogLevel.ALWAYS, "Error in InitPktInfo. " + E.Message, EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// Only sets GetRequest on selected registers. Any register not listed here is not polled.
		/// Every index used must be below NumRegs (582) and must already exist from InitRegInfo.
		/// </summary>
		private void AEMSetup()
		{
			// Real Time Coil Data
			// Displayed in 'Diagnostics: Live Data'
			Regs[1].GetRequest = true;//A COIL
			Regs[2].GetRequest = true;//B COIL
			Regs[3].GetRequest = true;//C COIL
			Regs[4].GetRequest = true;//T COIL
			Regs[5].GetRequest = true;//G COIL
			Regs[78].GetRequest = true;//AB COIL
			Regs[79].GetRequest = true;//BC COIL
			Regs[80].GetRequest = true;//CA COIL

			// Real Time Voltage Data
			// Displayed in 'Diagnostics: Live Data'
			Regs[6].GetRequest = true;//AB VOLTAGE
			Regs[7].GetRequest = true;//BC VOLTAGE
			Regs[8].GetRequest = true;//CA VOLTAGE
			Regs[9].GetRequest = true;//AN VOLTAGE
			Regs[10].GetRequest = true;//BN VOLTAGE
			Regs[38].GetRequest = true;//CN VOLTAGE
			Regs[39].GetRequest = true;//AN VOLTAGE
			Regs[40].GetRequest = true;//BN VOLTAGE
			Regs[41].GetRequest = true;//CN VOLTAGE

			// Real Time Power and Energy Data
			// Displayed in 'Diagnostics: Live Data'
			Regs[11].GetRequest = true;//REAL POWER
			Regs[12].GetRequest = true;//REACTIVE POWER
			Regs[13].GetRequest = true;//APPARENT POWER
			Regs[14].GetRequest = true;//POWER FACTOR
			Regs[16].GetRequest = true;//POS WATTHOURS
			Regs[18].GetRequest = true;//NEGATIVE WATTHOURS
			Regs[85].GetRequest = true;//ENR+W_TRIP

			// Real Time Mechanical Data
			// Displayed in 'Diagnostics: Live Data'
			Regs[22].GetRequest = true;//TRIP OK-RESET
			Regs[24].GetRequest = true;//REMAIN LIFE
			Regs[25].GetRequest = true;//TRANS COUNT

			// Real Time Mechanical Data
			// Displayed in 'Diagnostics: Live Data'
			Regs[64].GetRequest = true;//CONTROL DUTY CURRENT
			Regs[66].GetRequest = true;//CONTROL POWER
			Regs[68].GetRequest = true;//OPERATING DELAY
			Regs[21].GetRequest = true;//TRIP CNT SINCE TRIP

			// Used for Basic Setpoint Entry
			// Displayed in 'Control Level & Trip Setting & Parameters' Screen
			Regs[81].GetRequest = true;//PHASE PICKUP
			Regs[82].GetRequest = true;//GND PICKUP
			Regs[83].GetRequest = true;//BREAKER RATING
		}

		/// <summary>
		/// Order matters here. NumRegs and NumPkts must be set before the lists they size are
		/// created. AEMSetup must run after InitRegInfo, because it indexes into Regs entries.
		/// </summary>
		public DDI1150(Port Por, int A, string N, int DevID, Boolean UseDB) : base(Por, A, N, DeviceTypes.DDT_1150, DevID, UseDB)
		{
			TypeName = "Digitrip 1150";
			S = new INCOMProtocol(Por);
			NumRegs = 582;
			NumPkts = 36;
  
			Regs = new RegisterList(NumRegs);
			InitRegInfo();
			InitRegPktInfo();
			InitPktInfo();
			AEMSetup();
			// The receive callback is created last, after the register and packet tables are
			// built.
			LCB = new LLICallback(Receive);
		}
	}
}
