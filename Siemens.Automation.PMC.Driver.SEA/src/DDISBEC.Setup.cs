/*
 * Builds the setup for one SB EC device driver: the constructor sizes and creates the register
 * list, fills the shared packet table, marks registers for reading, and hooks up the receive
 * callback. InitPktInfo fills a static table of 100 packet descriptors and creates one Packet per
 * slot, while AEMSetup turns on GetRequest for a fixed set of registers. The trip helpers read
 * five trip records, each a type register plus five value registers, and turn each record into
 * label and value strings chosen by the type byte. Setup order matters: counts are set before the
 * lists are built, and lists exist before they are indexed.
 */
using System;
using Siemens.Automation.PMC.Comm;
using System.Diagnostics;

namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDISBEC : DDI
    {
        /// <summary>
        /// Static, so a single table is shared by every instance of this class; each constructor
        /// run refills all 100 slots with new PktInfo objects instead of building a table of its
        /// own.
        /// </summary>
        public static PktInfoList PktInfos;
        /// <summary>
        /// Holds the local time at which the instance was created, taken by the field initializer
        /// before the constructor body runs.
        /// </summary>
        DateTime TriggerTime = DateTime.Now;

        /// <summary>
        /// Creates the packet lists on first use, fills the descriptor table, then creates a Packet
        /// for each slot. It expects NumPkts to be at least 100, since it writes slots 0 to 99
        /// directly; the constructor sets NumPkts to 100 before calling it. Any exception is logged
        /// and swallowed, which can leave the table only partly filled.
        /// </summary>
        void InitPktInfo()
        {
            try
            {
                // Only allocated while still null, so a later instance reuses the table built for
                // the first one.
                if (PktInfos == null)
                    PktInfos = new PktInfoList(NumPkts);
                if (Pkts == null)
                    Pkts = new PacketList(NumPkts);

                // Each entry pairs a number, ascending from 1 to 255 down the list, with a second
                // number, and both go to PktInfo as given. Slot order follows list order, so
                // inserting an entry shifts every later slot, and the total must stay within
                // NumPkts.
                PktInfos[0] = new PktInfo(1, 0);
                PktInfos[1] = new PktInfo(2, 0);
                PktInfos[2] = new PktInfo(3, 0);
                PktInfos[3] = new PktInfo(4, 4);
                PktInfos[4] = new PktInfo(5, 15);
                PktInfos[5] = new PktInfo(10, 0);
                PktInfos[6] = new PktInfo(11, 2);
                PktInfos[7] = new PktInfo(12, 2);
                PktInfos[8] = new PktInfo(32, 0);
                PktInfos[9] = new PktInfo(33, 1);
                PktInfos[10] = new PktInfo(42, 13);
                PktInfos[11] = new PktInfo(43, 0);
                PktInfos[12] = new PktInfo(44, 5);
                PktInfos[13] = new PktInfo(45, 0);
                PktInfos[14] = new PktInfo(48, 5);
                PktInfos[15] = new PktInfo(49, 2);
                PktInfos[16] = new PktInfo(51, 6);
                PktInfos[17] = new PktInfo(52, 4);
                PktInfos[18] = new PktInfo(53, 2);
                PktInfos[19] = new PktInfo(64, 0);
                PktInfos[20] = new PktInfo(65, 0);
                PktInfos[21] = new PktInfo(66, 0);
                PktInfos[22] = new PktInfo(67, 0);
                PktInfos[23] = new PktInfo(68, 2);
                PktInfos[24] = new PktInfo(69, 0);
                PktInfos[25] = new PktInfo(80, 5);
                PktInfos[26] = new PktInfo(81, 5);
                PktInfos[27] = new PktInfo(82, 5);
                PktInfos[28] = new PktInfo(83, 5);
                PktInfos[29] = new PktInfo(84, 5);
                PktInfos[30] = new PktInfo(85, 5);
                PktInfos[31] = new PktInfo(86, 5);
                PktInfos[32] = new PktInfo(87, 5);
                PktInfos[33] = new PktInfo(88, 5);
                PktInfos[34] = new PktInfo(89, 5);
                PktInfos[35] = new PktInfo(96, 0);
                PktInfos[36] = new PktInfo(97, 0);
                PktInfos[37] = new PktInfo(98, 0);
                PktInfos[38] = new PktInfo(99, 0);
                PktInfos[39] = new PktInfo(100, 0);
                PktInfos[40] = new PktInfo(101, 0);
                PktInfos[41] = new PktInfo(102, 0);
                PktInfos[42] = new PktInfo(103, 0);
                PktInfos[43] = new PktInfo(104, 0);
                PktInfos[44] = new PktInfo(105, 0);
                PktInfos[45] = new PktInfo(112, 10);
                PktInfos[46] = new PktInfo(113, 10);
                PktInfos[47] = new PktInfo(114, 10);
                PktInfos[48] = new PktInfo(115, 10);
                PktInfos[49] = new PktInfo(116, 10);
                PktInfos[50] = new PktInfo(117, 10);
                PktInfos[51] = new PktInfo(118, 10);
                PktInfos[52] = new PktInfo(119, 10);
                PktInfos[53] = new PktInfo(128, 0);
                PktInfos[54] = new PktInfo(129, 0);
                PktInfos[55] = new PktInfo(130, 0);
                PktInfos[56] = new PktInfo(131, 0);
                PktInfos[57] = new PktInfo(132, 0);
                PktInfos[58] = new PktInfo(133, 0);
                PktInfos[59] = new PktInfo(134, 0);
                PktInfos[60] = new PktInfo(135, 0);
                PktInfos[61] = new PktInfo(144, 0);
                PktInfos[62] = new PktInfo(145, 0);
                PktInfos[63] = new PktInfo(146, 0);
                PktInfos[64] = new PktInfo(147, 0);
                PktInfos[65] = new PktInfo(148, 0);
                PktInfos[66] = new PktInfo(161, 2);
                PktInfos[67] = new PktInfo(162, 0);
                PktInfos[68] = new PktInfo(175, 5);
                PktInfos[69] = new PktInfo(176, 0);
                PktInfos[70] = new PktInfo(177, 0);
                PktInfos[71] = new PktInfo(178, 0);
                PktInfos[72] = new PktInfo(179, 0);
                PktInfos[73] = new PktInfo(180, 0);
                PktInfos[74] = new PktInfo(181, 0);
                PktInfos[75] = new PktInfo(182, 0);
                PktInfos[76] = new PktInfo(183, 0);
                PktInfos[77] = new PktInfo(184, 0);
                PktInfos[78] = new PktInfo(191, 0);
                PktInfos[79] = new PktInfo(192, 0);
                PktInfos[80] = new PktInfo(193, 0);
                PktInfos[81] = new PktInfo(194, 0);
                PktInfos[82] = new PktInfo(195, 0);
                PktInfos[83] = new PktInfo(196, 0);
                PktInfos[84] = new PktInfo(197, 0);
                PktInfos[85] = new PktInfo(198, 0);
                PktInfos[86] = new PktInfo(208, 0);
                PktInfos[87] = new PktInfo(209, 0);
                PktInfos[88] = new PktInfo(210, 0);
                PktInfos[89] = new PktInfo(215, 0);
                PktInfos[90] = new PktInfo(224, 1);
                PktInfos[91] = new PktInfo(225, 1);
                PktInfos[92] = new PktInfo(226, 0);
                PktInfos[93] = new PktInfo(227, 1);
                PktInfos[94] = new PktInfo(228, 0);
                PktInfos[95] = new PktInfo(240, 4);
                PktInfos[96] = new PktInfo(241, 0);
                PktInfos[97] = new PktInfo(242, 0);
                PktInfos[98] = new PktInfo(243, 0);
                PktInfos[99] = new PktInfo(255, 0);


                // Runs over NumPkts rather than the 100 literal entries, so any null slot in that
                // range is caught here. A Packet is created for each slot up to and including the
                // first null one, whose index is logged before the loop stops, leaving Packets
                // after that index uncreated.
                for (int i = 0; i < NumPkts; i++)
                {
                    Pkts[i] = new Packet();

                    if (PktInfos[i] == null)
                    {
                        LogWriteEntry(LogLevel.ALWAYS, "InitPktInfo: Not all PktInfo classes initialized: " + i, EventLogEntryType.Error);
                        break;
                    }
                }
            }
            catch (Exception e1)
            {
                // Logged at ALWAYS level and not rethrown, so the constructor carries on with
                // AEMSetup.
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitPktInfo. " + e1.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Marks a fixed set of registers so their values are requested; each line only sets the
        /// GetRequest flag, so the order among these lines has no effect. The highest index used,
        /// 485, stays below the NumRegs of 495. It indexes Regs directly, so it must run after the
        /// register list is created.
        /// </summary>
        void AEMSetup()
        {
            Regs[88].GetRequest = true;
            Regs[89].GetRequest = true;
            Regs[90].GetRequest = true;
            Regs[91].GetRequest = true;
            Regs[93].GetRequest = true;
            Regs[92].GetRequest = true;
            Regs[94].GetRequest = true;
            Regs[77].GetRequest = true;
            Regs[475].GetRequest = true;
            Regs[477].GetRequest = true;
            Regs[478].GetRequest = true;
            Regs[479].GetRequest = true;
            Regs[480].GetRequest = true;
            Regs[481].GetRequest = true;
            Regs[482].GetRequest = true;
            Regs[483].GetRequest = true;
            Regs[484].GetRequest = true;
            Regs[485].GetRequest = true;
            Regs[0].GetRequest = true;
            Regs[1].GetRequest = true;
            Regs[2].GetRequest = true;
            Regs[4].GetRequest = true;
            Regs[3].GetRequest = true;
            Regs[5].GetRequest = true;
            Regs[10].GetRequest = true;
            Regs[11].GetRequest = true;
            Regs[12].GetRequest = true;
            Regs[13].GetRequest = true;
            Regs[24].GetRequest = true;
            Regs[26].GetRequest = true;
            Regs[25].GetRequest = true;
            Regs[21].GetRequest = true;
            Regs[22].GetRequest = true;
            Regs[17].GetRequest = true;
            Regs[18].GetRequest = true;
            Regs[19].GetRequest = true;
            Regs[20].GetRequest = true;
            Regs[27].GetRequest = true;
            Regs[28].GetRequest = true;
            Regs[29].GetRequest = true;
            Regs[30].GetRequest = true;
            Regs[460].GetRequest = true;
            Regs[466].GetRequest = true;
            Regs[6].GetRequest = true;
            Regs[7].GetRequest = true;
            Regs[8].GetRequest = true;
            Regs[9].GetRequest = true;
            Regs[233].GetRequest = true;
            Regs[453].GetRequest = true;
            Regs[464].GetRequest = true;
    }

    /// <summary>
    /// Turns one trip record into up to five label and value pairs. The type byte, the first byte
    /// of R's value, decides the labels, how many slots are filled, and whether a value is read as
    /// signed.
    /// </summary>
    void GetTripLabelsAndValues(Register R, Register RVal1, Register RVal2, Register RVal3, Register RVal4,
      Register RVal5, out string Lbl1, out string Lbl2, out string Lbl3, out string Lbl4, out string Lbl5,
      out string Val1, out string Val2, out string Val3, out string Val4, out string Val5)
    {
      // All ten outputs start empty, so unused slots, and slots not reached before an exception,
      // come back as empty strings rather than null.
      Lbl1 = ""; Lbl2 = ""; Lbl3 = ""; Lbl4 = ""; Lbl5 = "";
      Val1 = ""; Val2 = ""; Val3 = ""; Val4 = ""; Val5 = "";
      try
      {
        byte TripUnit = R.Value[0];

        switch (TripUnit)  // Trip Unit Type
        {
          case 0:
          case 1:
          case 2:
          case 3:
          case 4:
          case 5:
          case 12:
            Lbl1 = "Amps Phase A"; Lbl2 = "Amps Phase B"; Lbl3 = "Amps Phase C"; Lbl4 = "Amps Neutral"; Lbl5 = "Amps Ground";
            // Scale*(Offset+raw)+0.5 cast to ushort rounds half up for non-negative results,
            // because the cast truncates: with Scale 0.5, Offset 0 and raw 7, 3.5+0.5 = 4.0 is
            // shown as 4; with raw 6, 3.0+0.5 = 3.5 is shown as 3.
            Val1 = string.Format("{0}", (ushort)(RVal1.Scale * (RVal1.Offset + RVal1.ushortValue()) + 0.5));
            Val2 = string.Format("{0}", (ushort)(RVal2.Scale * (RVal2.Offset + RVal2.ushortValue()) + 0.5));
            Val3 = string.Format("{0}", (ushort)(RVal3.Scale * (RVal3.Offset + RVal3.ushortValue()) + 0.5));
            Val4 = string.Format("{0}", (ushort)(RVal4.Scale * (RVal4.Offset + RVal4.ushortValue()) + 0.5));
            Val5 = string.Format("{0}", (ushort)(RVal5.Scale * (RVal5.Offset + RVal5.ushortValue()) + 0.5));
            break;
          case 6:
          case 7:
          case 8:
            // Only four slots are used for these types, so RVal5 is not read, and Lbl5 and Val5
            // stay empty.
            Lbl1 = "Volts Phase AB"; Lbl2 = "Volts Phase BC"; Lbl3 = "Volts Phase CA"; Lbl4 = "Volts Average";
            Val1 = string.Format("{0}", (ushort)(RVal1.Scale * (RVal1.Offset + RVal1.ushortValue()) + 0.5));
            Val2 = string.Format("{0}", (ushort)(RVal2.Scale * (RVal2.Offset + RVal2.ushortValue()) + 0.5));
            Val3 = string.Format("{0}", (ushort)(RVal3.Scale * (RVal3.Offset + RVal3.ushortValue()) + 0.5));
            Val4 = string.Format("{0}", (ushort)(RVal4.Scale * (RVal4.Offset + RVal4.ushortValue()) + 0.5));
            break;
          case 9:
            // Only three slots are used, so RVal4 and RVal5 are not read.
            Lbl1 = "kVA"; Lbl2 = "kW"; Lbl3 = "kVAR";
            Val1 = string.Format("{0}", (ushort)(RVal1.Scale * (RVal1.Offset + RVal1.ushortValue()) + 0.5));
            // kW is read and cast as signed, so a negative reading survives. Every other value
            // here goes through ushort. Flooring before the cast rounds negatives the same way, so
            // -12.7 + 0.5 = -12.2 shows as -13.
            Val2 = string.Format("{0}", (short)Math.Floor(RVal2.Scale * (RVal2.Offset + RVal2.shortValue()) + 0.5));
            Val3 = string.Format("{0}", (ushort)(RVal3.Scale * (RVal3.Offset + RVal3.ushortValue()) + 0.5));
            break;
          case 10:
          case 11:
            Lbl1 = "Frequency";
            Lbl2 = "Volts Phase AB";
            Lbl3 = "Volts Phase BC";
            Lbl4 = "Volts Phase CA";
            // Frequency is read as signed and kept in tenths, then split with integer division and
            // remainder: X = 601 gives 601/10 = 60 and 601%10 = 1, shown as 60.1. The cast here
            // truncates without Math.Floor, unlike the kW line.
            short X = (short)(RVal1.Scale * (RVal1.Offset + RVal1.shortValue()) + 0.5);
            Val1 = string.Format("{0}.{1}", X/10, X%10);
            Val2 = string.Format("{0}", (ushort)(RVal2.Scale * (RVal2.Offset + RVal2.ushortValue()) + 0.5));
            Val3 = string.Format("{0}", (ushort)(RVal3.Scale * (RVal3.Offset + RVal3.ushortValue()) + 0.5));
            Val4 = string.Format("{0}", (ushort)(RVal4.Scale * (RVal4.Offset + RVal4.ushortValue()) + 0.5));
            break;
          default:
            // Any other type byte falls back to generic labels and fills all five slots with the
            // unsigned formula.
            Lbl1 = "Register 1"; Lbl2 = "Register 2"; Lbl3 = "Register 3"; Lbl4 = "Register 4"; Lbl5 = "Register 5";
            Val1 = string.Format("{0}", (ushort)(RVal1.Scale * (RVal1.Offset + RVal1.ushortValue()) + 0.5));
            Val2 = string.Format("{0}", (ushort)(RVal2.Scale * (RVal2.Offset + RVal2.ushortValue()) + 0.5));
            Val3 = string.Format("{0}", (ushort)(RVal3.Scale * (RVal3.Offset + RVal3.ushortValue()) + 0.5));
            Val4 = string.Format("{0}", (ushort)(RVal4.Scale * (RVal4.Offset + RVal4.ushortValue()) + 0.5));
            Val5 = string.Format("{0}", (ushort)(RVal5.Scale * (RVal5.Offset + RVal5.ushortValue()) + 0.5));
            break;
        }
      }
      catch (Exception e)
      {
        // Only the message is logged. Outputs set before the failure keep their values, the rest
        // stay empty, and the caller receives no error.
        string temp = e.Message;
        LogWriteEntry(LogLevel.ALWAYS, "Error in GetTripLabelsAndValues. " + temp, EventLogEntryType.Error);
      }
    }

    /// <summary>
    /// Trip records sit 13 registers apart, starting at 395, 408, 421, 434 and 447. In each, the
    /// type register is at the base and the five values run from base+3 to base+7; for this record,
    /// that is 395 and then 398 to 402.
    /// </summary>
    void GetTrip0LabelsAndValues(out string Lbl1, out string Lbl2, out string Lbl3, out string Lbl4, out string Lbl5,
      out string Val1, out string Val2, out string Val3, out string Val4, out string Val5)
    {
      GetTripLabelsAndValues(Regs[395], Regs[398], Regs[399], Regs[400], Regs[401],
        Regs[402], out Lbl1, out Lbl2, out Lbl3, out Lbl4, out Lbl5, out Val1, out Val2, out Val3, out Val4, out Val5);
    }

    void GetTrip1LabelsAndValues(out string Lbl1, out string Lbl2, out string Lbl3, out string Lbl4, out string Lbl5,
      out string Val1, out string Val2, out string Val3, out string Val4, out string Val5)
    {
      GetTripLabelsAndValues(Regs[408], Regs[411], Regs[412], Regs[413], Regs[414],
        Regs[415], out Lbl1, out Lbl2, out Lbl3, out Lbl4, out Lbl5, out Val1, out Val2, out Val3, out Val4, out Val5);
    }

    void GetTrip2LabelsAndValues(out string Lbl1, out string Lbl2, out string Lbl3, out string Lbl4, out string Lbl5,
      out string Val1, out string Val2, out string Val3, out string Val4, out string Val5)
    {
      GetTripLabelsAndValues(Regs[421], Regs[424], Regs[425], Regs[426], Regs[427],
        Regs[428], out Lbl1, out Lbl2, out Lbl3, out Lbl4, out Lbl5, out Val1, out Val2, out Val3, out Val4, out Val5);
    }

    void GetTrip3LabelsAndValues(out string Lbl1, out string Lbl2, out string Lbl3, out string Lbl4, out string Lbl5,
      out string Val1, out string Val2, out string Val3, out string Val4, out string Val5)
    {
      GetTripLabelsAndValues(Regs[434], Regs[437], Regs[438], Regs[439], Regs[440],
        Regs[441], out Lbl1, out Lbl2, out Lbl3, out Lbl4, out Lbl5, out Val1, out Val2, out Val3, out Val4, out Val5);
    }

    void GetTrip4LabelsAndValues(out string Lbl1, out string Lbl2, out string Lbl3, out string Lbl4, out string Lbl5,
      out string Val1, out string Val2, out string Val3, out string Val4, out string Val5)
    {
      // Register 453, passed here as the fourth value, is also one of the registers AEMSetup marks
      // for GetRequest.
      GetTripLabelsAndValues(Regs[447], Regs[450], Regs[451], Regs[452], Regs[453],
        Regs[454], out Lbl1, out Lbl2, out Lbl3, out Lbl4, out Lbl5, out Val1, out Val2, out Val3, out Val4, out Val5);
    }

    /// <summary>
    /// Builds a driver instance on the given port and runs setup in a fixed order: counts first,
    /// then the register list, the register and packet tables, the request flags, and last the
    /// receive callback.
    /// </summary>
    public DDISBEC(Port Por, int A, string N, int DevID, bool UseDB):base(Por, A, N, DeviceTypes.SEASBEC, DevID, UseDB)
    {
      TypeName = "SB EC";
      // The protocol object is built on the same port that is passed to the base constructor.
      S = new SBPProtocol(Por);
      // Both counts must be set before the lists below are created and before InitPktInfo runs,
      // since it sizes its lists from NumPkts and writes slots 0 to 99.
      NumRegs = 495;
      NumPkts = 100;
      Regs = new RegisterList(NumRegs);
      InitRegInfo();
      InitRegPktInfo();
      InitPktInfo();
       AEMSetup();
      // Receive is wrapped as the callback only after all tables and request flags are in place.
      LCB = new LLICallback(Receive);  
    }
  }
}
