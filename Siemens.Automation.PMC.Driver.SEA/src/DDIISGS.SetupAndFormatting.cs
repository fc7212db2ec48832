/*
 * Configures a DDI driver for the ISGS device type that talks over an SBP protocol object and
 * turns raw register bytes into display strings. The constructor sets the register and packet
 * counts, builds the register list, fills the packet descriptor table through InitPktInfo, flags
 * registers for reading through AEMSetup and its own extra flags, and puts the record read cursors
 * at their starting values. Sprintf later switches on each register's Info.Type code. Several of
 * its cases read the CT and PT ratio registers the constructor flagged so that secondary readings
 * can be scaled to primary values. Codes not handled here go to the base DDI formatter.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDIISGS : DDI
    {
        /// <summary>
        /// Static, so one descriptor table is shared by every DDIISGS instance; each construction
        /// refills the same slots through InitPktInfo, and a list created for the first instance is
        /// reused by later ones.
        /// </summary>
        public static PktInfoList PktInfos;

        /* isgs specific variables */
        private byte TripRead;				// index from 0-7, 7 will be load profile
        private bool ReadingTrip;			// currently reading a fault record, causes polling to be interupted
        /// <summary>
        /// The constructor starts this cursor at 1, the top of its stated range.
        /// </summary>
        private byte WaveIRead;				// index from 0-1
        private bool ReadingWaveI;			// currently reading a current wavform record, causes polling to be interupted
        /// <summary>
        /// The constructor starts this cursor at 14, the top of its stated range.
        /// </summary>
        private byte WaveBRead;				// index from 0-14
        private bool ReadingWaveB;			// currently reading a binary wavform record, causes polling to be interupted


        /// <summary>
        /// Fills the packet descriptor table slot by slot, then gives every packet slot a new
        /// Packet while checking that each descriptor slot below NumPkts was filled. NumPkts must
        /// already be set, because both lists are sized from it and the loop runs to it. The
        /// constructor sets it to 94, which is the highest slot assigned here (93) plus one. Any
        /// exception is logged and swallowed, so a failure leaves the tables partly built and
        /// construction goes on.
        /// </summary>
        private void InitPktInfo()
        {
            try
            {
                // Created only when absent, so a later instance keeps the list built for the first
                // one, sized by that instance's NumPkts.
                if (PktInfos == null)
                {
                    PktInfos = new PktInfoList(NumPkts);
                }
                // Allocated only when absent; an existing list is kept and its slots are
                // overwritten by the loop below.
                if (Pkts == null)
                {
                    Pkts = new PacketList(NumPkts);
                }
                // The slot index is how a packet is addressed in Pkts, as the constructor's use of
                // Pkts[4] and Pkts[5] shows; the three constructor arguments are interpreted by
                // PktInfo itself, and every entry here passes true as the third.
                PktInfos[0] = new PktInfo(162, 1, true);   // Event Status
                PktInfos[1] = new PktInfo(32, 0, true);    // Relay Status
                PktInfos[2] = new PktInfo(161, 2, true);   // Relay Status(Ext)
                PktInfos[3] = new PktInfo(175, 6, true);   // Contact Status(Ext)
                PktInfos[4] = new PktInfo(255, 0, true);   // Breaker control status
                PktInfos[5] = new PktInfo(63, 0, true);	// Stop Motor Counter
                PktInfos[6] = new PktInfo(62, 0, true);	// DI Status

                PktInfos[7] = new PktInfo(49, 16, true);   // AD values
                PktInfos[8] = new PktInfo(50, 1, true);    // Logic Inputs
                PktInfos[9] = new PktInfo(60, 0, true);    // last operation control status
                PktInfos[10] = new PktInfo(61, 12, true);   // Set Point Values

                PktInfos[11] = new PktInfo(48, 4, true);   // Phase Currents
                PktInfos[12] = new PktInfo(52, 5, true);   // primary currents
                PktInfos[13] = new PktInfo(53, 1, true);   // Ground Current
                PktInfos[14] = new PktInfo(54, 4, true);   // primary Ground Current
                PktInfos[15] = new PktInfo(58, 11, true);   // Voltages
                // Slot 17 repeats the first argument of slot 9 (60) and slot 18 repeats that of
                // slot 10 (61); each slot still gets its own PktInfo object.
                PktInfos[16] = new PktInfo(59, 0, true);
                PktInfos[17] = new PktInfo(60, 2, true);
                PktInfos[18] = new PktInfo(61, 0, true);
                PktInfos[19] = new PktInfo(56, 3, true);   // Power Quantities

                PktInfos[20] = new PktInfo(57, 0, true);   // Power Quantities
                // Slots 21 to 46 form thirteen pairs: the first entry of each pair uses a value
                // from 112 to 124 and the second uses that value plus 16 with a second argument of
                // 4, e.g. 112 with 128 and 124 with 140.
                PktInfos[21] = new PktInfo(112, 10, true);   // Fault summary 1
                PktInfos[22] = new PktInfo(128, 4, true);
                PktInfos[23] = new PktInfo(113, 10, true);   // Fault summary 2
                PktInfos[24] = new PktInfo(129, 4, true);
                PktInfos[25] = new PktInfo(114, 9, true);   // Fault summary 3
                PktInfos[26] = new PktInfo(130, 4, true);

                PktInfos[27] = new PktInfo(115, 8, true);
                PktInfos[28] = new PktInfo(131, 4, true);
                PktInfos[29] = new PktInfo(116, 3, true);
                PktInfos[30] = new PktInfo(132, 4, true);
                PktInfos[31] = new PktInfo(117, 10, true);
                PktInfos[32] = new PktInfo(133, 4, true);
                PktInfos[33] = new PktInfo(118, 10, true);

                PktInfos[34] = new PktInfo(134, 4, true);
                PktInfos[35] = new PktInfo(119, 10, true);
                PktInfos[36] = new PktInfo(135, 4, true);
                PktInfos[37] = new PktInfo(120, 10, true);
                PktInfos[38] = new PktInfo(136, 4, true);
                PktInfos[39] = new PktInfo(121, 5, true);
                PktInfos[40] = new PktInfo(137, 4, true);
                PktInfos[41] = new PktInfo(122, 10, true);
                PktInfos[42] = new PktInfo(138, 4, true);
                PktInfos[43] = new PktInfo(123, 7, true);
                PktInfos[44] = new PktInfo(139, 4, true);
                PktInfos[45] = new PktInfo(124, 7, true);
                PktInfos[46] = new PktInfo(140, 4, true);

                // Slots 47 to 50 use consecutive first arguments 16 to 19, alternating second
                // arguments 5 and 4.
                PktInfos[47] = new PktInfo(16, 5, true);   // Load profile
                PktInfos[48] = new PktInfo(17, 4, true);
                PktInfos[49] = new PktInfo(18, 5, true);
                PktInfos[50] = new PktInfo(19, 4, true);
                PktInfos[51] = new PktInfo(127, 0, true);   // Load profile control status
                // Slots 52 and 53 carry a second argument of 240, which together with 140 at slot
                // 93 are the largest in the table.
                PktInfos[52] = new PktInfo(125, 240, true);
                PktInfos[53] = new PktInfo(126, 240, true);
                PktInfos[54] = new PktInfo(176, 3, true);   // Trip & close coil counter
                PktInfos[55] = new PktInfo(177, 45, true);   // event records 1-9
                PktInfos[56] = new PktInfo(178, 12, true);   // event records 10
                PktInfos[57] = new PktInfo(191, 0, true);   // MCBF register
                PktInfos[58] = new PktInfo(179, 15, true);   // protection settings snapshot
                PktInfos[59] = new PktInfo(180, 0, true);   // initial settings check

                // Slots 60 to 70 cover the password and access level entries; several trailing
                // labels repeat for different first arguments, such as 66 and 69 both labelled
                // transmit password.
                PktInfos[60] = new PktInfo(209, 0, true);   // change password
                PktInfos[61] = new PktInfo(210, 0, true);   // settings check password
                PktInfos[62] = new PktInfo(64, 0, true);   // change access level 1 password
                PktInfos[63] = new PktInfo(65, 0, true);   // change access level 2 password
                PktInfos[64] = new PktInfo(66, 1, true);   // change access level 1 & 2 passwords
                PktInfos[65] = new PktInfo(67, 3, true);   // change access levels
                PktInfos[66] = new PktInfo(81, 1, true);   // transmit password
                PktInfos[67] = new PktInfo(82, 1, true);   // change access level 1 passwords
                PktInfos[68] = new PktInfo(83, 1, true);   // change access level 1 & 2 passwords
                PktInfos[69] = new PktInfo(84, 1, true);   // transmit password

                PktInfos[70] = new PktInfo(85, 1, true);   // change access levels
                PktInfos[71] = new PktInfo(87, 10, true);   // Manual control requests
                PktInfos[72] = new PktInfo(88, 0, true);   // front interface clock operations
                PktInfos[73] = new PktInfo(90, 1, true);   // time sync
                PktInfos[74] = new PktInfo(92, 0, true);   // one day time sync broadcast
                PktInfos[75] = new PktInfo(93, 8, true);   // Set IRIG_B control register

                // byte 0 of PktInfo for Register 144 overlaps the Device type/behaviour, therefore this packet
                // is never read from the ISGS. (The first part of the packet is populated as part of the normal
                // ISGS scan by register 33 - See S201 ICN r21 si 04-2004).
                PktInfos[77] = new PktInfo(144, 0, true);   // Peak demand
                PktInfos[78] = new PktInfo(145, 0, true);   // Demand levels
                PktInfos[79] = new PktInfo(146, 8, true);   // Reset demand
                PktInfos[80] = new PktInfo(147, 0, true);   // Demand clock status

                PktInfos[81] = new PktInfo(158, 1, true);   // Execute Special Control
                PktInfos[82] = new PktInfo(159, 5, true);   // report status of Special Control Request

                PktInfos[83] = new PktInfo(106, 0, true);   // Units of Measure Control status

                PktInfos[84] = new PktInfo(96, 0, true);   // Phase Current 1 second peaks
                PktInfos[85] = new PktInfo(97, 0, true);   // Ground Current 1 second peaks
                PktInfos[86] = new PktInfo(98, 0, true);   // Phase Current 1 sec peak timestamps
                PktInfos[87] = new PktInfo(99, 1, true);   // Ground Current 1 sec peak timestamps
                PktInfos[88] = new PktInfo(102, 0, true);   // Reset current peak timestamps
                PktInfos[89] = new PktInfo(105, 14, true);   // Set current peak timestamps register

                PktInfos[90] = new PktInfo(107, 0, true);   // battery status
                PktInfos[91] = new PktInfo(108, 0, true);   // flash diagnostics
                PktInfos[92] = new PktInfo(109, 0, true);   // memory operation control status
                PktInfos[93] = new PktInfo(110, 140, true);   // memory operation data

                // Slot 76 is filled last; the order of these assignments has no effect on the
                // check below, which only looks at the finished table, but skipping any slot under
                // NumPkts makes that check fail.
                PktInfos[76] = new PktInfo(95, 0, true);   // IED comm status

                // populate the device independent elements of the array
                for (Int32 PH = 0; PH < NumPkts; PH++)
                {
                    // The Packet is created before the descriptor check, so when slot PH is empty,
                    // Pkts slots 0 to PH hold new Packets and later slots keep whatever they held
                    // before.
                    Pkts[PH] = new Packet();
                    // The first empty slot is logged with its index and the method returns, so at
                    // most one missing slot is reported per call.
                    if (PktInfos[PH] == null)
                    {
                        LogWriteEntry(LogLevel.ALWAYS, string.Concat("InitPktInfo: Not all PktInfo classes initialized: ", PH),
                                      EventLogEntryType.Error);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as an index past the end of a list, ends the method here;
                // only its message is logged and nothing is rethrown to the constructor.
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitPktInfo. " + ex.Message,
                              EventLogEntryType.Error);
            }
        }


        /// <summary>
        /// Sets GetRequest on a fixed set of register indexes. Regs must already exist, which is
        /// why the constructor calls it after creating the RegisterList, and every index must lie
        /// below NumRegs (758); the largest used here is 385. The constructor afterwards sets 46,
        /// 48 and 50 again and adds 47, 49, 51 and 52 next to them.
        /// </summary>
        private void AEMSetup()
        {
            // Registers 46, 48 and 50 are the ratio registers that Sprintf cases 59, 60 and 61
            // read when scaling to primary values.
            Regs[46].GetRequest = true;
            Regs[48].GetRequest = true;
            Regs[50].GetRequest = true;
            Regs[210].GetRequest = true;
            Regs[211].GetRequest = true;
            Regs[212].GetRequest = true;
            Regs[69].GetRequest = true;
            Regs[70].GetRequest = true;
            Regs[74].GetRequest = true;
            Regs[71].GetRequest = true;
            Regs[72].GetRequest = true;
            Regs[75].GetRequest = true;
            Regs[73].GetRequest = true;
            Regs[76].GetRequest = true;
            Regs[77].GetRequest = true;
            Regs[55].GetRequest = true;
            Regs[53].GetRequest = true;
            Regs[54].GetRequest = true;
            Regs[56].GetRequest = true;
            Regs[59].GetRequest = true;
            Regs[265].GetRequest = true;
            Regs[266].GetRequest = true;
            // Registers 0 to 24 are requested as a run, followed by a scattered set up to 42 and
            // then 299 and 385.
            Regs[0].GetRequest = true;
            Regs[1].GetRequest = true;
            Regs[2].GetRequest = true;
            Regs[3].GetRequest = true;
            Regs[4].GetRequest = true;
            Regs[5].GetRequest = true;
            Regs[6].GetRequest = true;
            Regs[7].GetRequest = true;
            Regs[8].GetRequest = true;
            Regs[9].GetRequest = true;
            Regs[10].GetRequest = true;
            Regs[11].GetRequest = true;
            Regs[12].GetRequest = true;
            Regs[13].GetRequest = true;
            Regs[14].GetRequest = true;
            Regs[15].GetRequest = true;
            Regs[16].GetRequest = true;
            Regs[17].GetRequest = true;
            Regs[18].GetRequest = true;
            Regs[19].GetRequest = true;
            Regs[20].GetRequest = true;
            Regs[21].GetRequest = true;
            Regs[22].GetRequest = true;
            Regs[23].GetRequest = true;
            Regs[24].GetRequest = true;
            Regs[27].GetRequest = true;
            Regs[31].GetRequest = true;
            Regs[32].GetRequest = true;
            Regs[33].GetRequest = true;
            Regs[34].GetRequest = true;
            Regs[36].GetRequest = true;
            Regs[37].GetRequest = true;
            Regs[38].GetRequest = true;
            Regs[39].GetRequest = true;
            Regs[40].GetRequest = true;
            Regs[41].GetRequest = true;
            Regs[42].GetRequest = true;
            Regs[299].GetRequest = true;
            Regs[385].GetRequest = true;
        }


        // constructor
        public DDIISGS(Comm.Port Por, // serial port, if using serial
                               int A, // address, if using serial
                           string N, // name of this device
                            int DevID, // remote address for modbus protocol
                             bool UseDB)
            : base(Por, A, N, Comm.DeviceTypes.ISGS, DevID, UseDB)
        {
            // The type name and the SBP protocol are set up before any table is built; the
            // protocol object is created on the same port handed to the base constructor.
            TypeName = "ISGS";
            S = new Comm.SBPProtocol(Por);
            // Both counts must be set before the lists below are built, because RegisterList and
            // InitPktInfo size their lists from them.
            NumRegs = 758;
            NumPkts = 94;
            // Regs is created before InitRegInfo and AEMSetup, which index into it; the three
            // initialisers and AEMSetup run in this order on every construction.
            Regs = new RegisterList(NumRegs);
            InitRegInfo();
            InitRegPktInfo();
            InitPktInfo();
            AEMSetup();
            // Receive is attached only after the register and packet tables are in place.
            LCB = Receive;
            // The three record cursors start at the top of their ranges (7 of 0 to 7, 1 of 0 to 1,
            // 14 of 0 to 14), each with its reading flag cleared.
            TripRead = 7;
            ReadingTrip = false;
            WaveIRead = 1;
            ReadingWaveI = false;
            WaveBRead = 14;
            ReadingWaveB = false;
            // Pkts slots 4 and 5 exist only if InitPktInfo got past them; they match descriptor
            // slots 4 and 5 labelled in InitPktInfo.
            Pkts[4].Send = true; // breaker control status
            Pkts[5].Send = true; // stop motor counter
            // Registers 47, 49, 51 and 52 are added to the ones AEMSetup flagged; Sprintf uses 47
            // and 49 to pick the CT divisor of 5 or 1, and 51 and 52 to pick the voltage divisor.
            Regs[46].GetRequest = true; // phase CT ratio
            Regs[47].GetRequest = true;
            Regs[48].GetRequest = true; // ground CT ratio
            Regs[49].GetRequest = true;
            Regs[50].GetRequest = true; // PT ratio
            Regs[51].GetRequest = true; // nominal voltages
            Regs[52].GetRequest = true;
        }


        // sprintf - use the formatting information and raw data to make a string for display
        public override void Sprintf(Register R, out string Buf)
        {
            // identify the interpretion data type, and use that information to interpret raw data
            switch (R.Info.Type)
            {
                // Buf is assigned on every branch of the switch, so the out parameter is set for
                // every type code; unlisted codes go to base.Sprintf. For codes 4 and 5 the 32-bit
                // raw value 0x7FFFFFFF, the largest Int32, is shown as Overflow, and every other
                // value, zero included, is formatted by the base class.
                case 4:						// time interval in 10's of milliseconds
                case 5:					// time interval in milliseconds
                    if (R.intValue() == 0x7FFFFFFF)
                    {
                        Buf = "Overflow";
                    }
                    else
                    {
                        base.Sprintf(R, out Buf);
                    }
                    break;

                // For codes 2 and 3 the value is read as a 16-bit signed number, and only 32767,
                // the largest Int16, becomes Overflow.
                case 2:							// time interval in cycles
                case 3:						// sighed value in cycles
                    if (R.shortValue() == 32767)
                    {
                        Buf = "Overflow";
                    }
                    else
                    {
                        base.Sprintf(R, out Buf);
                    }
                    break;

                // The bit cases that follow each test one bit of the first raw byte only; other
                // bits and bytes have no effect. Code 34 uses bit 0: a byte of 0x03 shows Open and
                // 0x02 shows Closed.
                case 34:				// Open/Closed (48)
                    if ((R.Value[0] & 1) != 0)
                    {
                        Buf = "Open";
                    }
                    else
                    {
                        Buf = "Closed";
                    }
                    break;

                // Codes 35 to 37 test bits 1, 2 and 3 of the same byte: a byte of 0x05 gives OK
                // for 35, Failed for 36 and OK for 37.
                case 35:				// Failed/OK (48)
                    if ((R.Value[0] & 2) != 0)
                    {
                        Buf = "Failed";
                    }
                    else
                    {
                        Buf = "OK";
                    }
                    break;

                case 36:				// Failed/OK (48)
                    if ((R.Value[0] & 4) != 0)
                    {
                        Buf = "Failed";
                    }
                    else
                    {
                        Buf = "OK";
                    }
                    break;

                case 37:				// Failed/OK (48)
                    if ((R.Value[0] & 8) != 0)
                    {
                        Buf = "Failed";
                    }
                    else
                    {
                        Buf = "OK";
                    }
                    break;

                // Codes 43 to 46 test the upper bits 4 to 7: a byte of 0xA0 gives Inactive for 43,
                // Active for 44, Inactive for 45 and Active for 46.
                case 43:				// Active/Inactive (24)
                    if ((R.Value[0] & 16) != 0)
                    {
                        Buf = "Active";
                    }
                    else
                    {
                        Buf = "Inactive";
                    }
                    break;

                case 44:				// Active/Inactive (24)
                    if ((R.Value[0] & 32) != 0)
                    {
                        Buf = "Active";
                    }
                    else
                    {
                        Buf = "Inactive";
                    }
                    break;

                case 45:				// Active/Inactive (24)
                    if ((R.Value[0] & 64) != 0)
                    {
                        Buf = "Active";
                    }
                    else
                    {
                        Buf = "Inactive";
                    }
                    break;

                case 46:				// Active/Inactive (24)
                    if ((R.Value[0] & 128) != 0)
                    {
                        Buf = "Active";
                    }
                    else
                    {
                        Buf = "Inactive";
                    }
                    break;

                // Codes 38, 39, 47, 48, 49, 50, 51 and 52 walk the masks 1, 2, 4, 8, 16, 32, 64
                // and 128 in that order, so one status byte can feed eight separate displays.
                case 38:				// Failed/OK (16)
                    if ((R.Value[0] & 1) != 0)
                    {
                        Buf = "Failed";
                    }
                    else
                    {
                        Buf = "OK";
                    }
                    break;

                case 39:				// Active/Not Active (16)
                    if ((R.Value[0] & 2) != 0)
                    {
                        Buf = "Active";
                    }
                    else
                    {
                        Buf = "Inactive";
                    }
                    break;

                case 47:					// On/Off (16)
                    if ((R.Value[0] & 4) != 0)
                    {
                        Buf = "On";
                    }
                    else
                    {
                        Buf = "Off";
                    }
                    break;

                case 48:				// Active/Not Active (16)
                    if ((R.Value[0] & 8) != 0)
                    {
                        Buf = "Active";
                    }
                    else
                    {
                        Buf = "Inactive";
                    }
                    break;

                case 49:				// Active/Not Active (16)
                    if ((R.Value[0] & 16) != 0)
                    {
                        Buf = "Active";
                    }
                    else
                    {
                        Buf = "Inactive";
                    }
                    break;

                case 50:				// Active/Not Active (16)
                    if ((R.Value[0] & 32) != 0)
                    {
                        Buf = "Active";
                    }
                    else
                    {
                        Buf = "Inactive";
                    }
                    break;

                case 51:				// Active/Not Active (16)
                    if ((R.Value[0] & 64) != 0)
                    {
                        Buf = "Active";
                    }
                    else
                    {
                        Buf = "Inactive";
                    }
                    break;

                case 52:				// Active/Not Active (16)
                    if ((R.Value[0] & 128) != 0)
                    {
                        Buf = "Active";
                    }
                    else
                    {
                        Buf = "Inactive";
                    }
                    break;

                // Codes 40 to 42 test masks 1, 2 and 4, giving Yes when the bit is set.
                case 40:					// Yes/No (16)
                    if ((R.Value[0] & 1) != 0)
                    {
                        Buf = "Yes";
                    }
                    else
                    {
                        Buf = "No";
                    }
                    break;

                case 41:				// Yes/No (16)
                    if ((R.Value[0] & 2) != 0)
                    {
                        Buf = "Yes";
                    }
                    else
                    {
                        Buf = "No";
                    }
                    break;

                case 42:				// Yes/No (16)
                    if ((R.Value[0] & 4) != 0)
                    {
                        Buf = "Yes";
                    }
                    else
                    {
                        Buf = "No";
                    }
                    break;

                // Any nonzero first byte shows ACB, not only 1; zero alone shows ABC.
                case 15:				// phase rotation
                    if (R.Value[0] != 0)
                    {
                        Buf = "ACB";
                    }
                    else
                    {
                        Buf = "ABC";
                    }
                    break;

                // The argument pairs (0,4), (4,4), (8,3), (11,3) and (14,2) each start where the
                // previous one ends, covering positions 0 to 15, and the five pieces are joined
                // with hyphens.
                case 19:				// dip current
                    Buf = string.Format("{0}-{1}-{2}-{3}-{4}", R.stringValue(0, 4), R.stringValue(4, 4),
                                        R.stringValue(8, 3), R.stringValue(11, 3), R.stringValue(14, 2));
                    break;

                case 22:			// different length packed strings
                    // Makes the same stringValue(0, 16) call as code 53.
                    Buf = R.stringValue(0, 16);
                    break;

                // Like phase rotation, any nonzero first byte selects the first label, here Wye;
                // code 17 below splits Reverse from Normal the same way.
                case 16:				// wye or delta (15)
                    if (R.Value[0] != 0)
                    {
                        Buf = "Wye";
                    }
                    else
                    {
                        Buf = "Delta";
                    }
                    break;

                case 17:				// polarity
                    if (R.Value[0] != 0)
                    {
                        Buf = "Reverse";
                    }
                    else
                    {
                        Buf = "Normal";
                    }
                    break;

                // Values 1 to 6 name pole combinations; 0 and anything above 6 fall to the
                // default, so both 0 and 7 show TRIP1.
                case 21:				// trip poles
                    switch (R.Value[0])
                    {
                        case 1:
                            Buf = "TRIP2";
                            break;

                        case 2:
                            Buf = "TRIP3";
                            break;

                        case 3:
                            Buf = "TRIP1&2";
                            break;

                        case 4:
                            Buf = "TRIP1&3";
                            break;

                        case 5:
                            Buf = "TRIP2&3";
                            break;

                        case 6:
                            Buf = "TRIP1&2&3";
                            break;

                        default:
                            Buf = "TRIP1";
                            break;
                    }
                    break;

                // Zero shows 50 Hz and any nonzero byte shows 60 Hz.
                case 28: // nominal frequency is 60Hz
                    if (R.Value[0] != 0)
                    {
                        Buf = "60 Hz";
                    }
                    else
                    {
                        Buf = "50 Hz";
                    }
                    break;

                // Zero shows 1 A and any nonzero byte shows 5 A; cases 59 and 60 split registers
                // 47 and 49 the same way to divide the CT ratio by 1 or by 5.
                case 29:
                    if (R.Value[0] != 0)
                    {
                        Buf = "5 A";
                    }
                    else
                    {
                        Buf = "1 A";
                    }
                    break;

                // Codes 0 to 3 map to labels and any other byte yields an empty string rather than
                // base formatting; case 61 reads register 51 with the same 1, 2 and 3 values when
                // choosing a 115, 120 or custom voltage divisor.
                case 30:
                    switch (R.Value[0])
                    {
                        case 0:
                            Buf = "None";
                            break;

                        case 1:
                            Buf = "115";
                            break;

                        case 2:
                            Buf = "120";
                            break;

                        case 3:
                            Buf = "Installed";
                            break;

                        default:
                            Buf = "";
                            break;
                    }
                    break;

                case 26:				// power factor
                    // Exactly 100 shows as 100; otherwise the byte is read as signed, so 0xF6
                    // (-10) shows Lead 10 and 85 shows Lag 85. A raw 0 shows Lag 0.
                    if (R.Value[0] == 100)
                    {
                        Buf = "100";
                    }
                    else if (((sbyte)(R.Value[0])) < 0)
                    {
                        Buf = string.Format("Lead {0:F0}", (double)(-((sbyte)(R.Value[0]))));
                    }
                    else
                    {
                        Buf = string.Format("Lag {0:F0}", (double)((sbyte)(R.Value[0])));
                    }
                    break;

                case 27:				// values in tenths
                    // Divides the signed 16-bit value by 10.0 and keeps one decimal: -125 shows
                    // -12.5 and 42 shows 4.2.
                    Buf = string.Format("{0:F1}", R.shortValue() / 10.0);
                    break;

                case 31:				// values in hundreths
                    // Uses integer quotient and remainder instead of floating point, so 1234 shows
                    // 12.34 and 5 shows 0.05 with the remainder padded to two digits.
                    Buf = string.Format("{0:D1}.{1:D2}", R.shortValue() / 100, R.shortValue() % 100);
                    break;

                case 20:					// three byte date
                    // Six bytes are read: Value[1] prints unpadded, Value[2] padded to two digits,
                    // Value[0] reduced to its last two digits so a byte of 107 prints 07, then
                    // Value[3] to Value[5] as two-digit fields joined by colons.
                    Buf = string.Format("{0}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", R.Value[1], R.Value[2],
                                        R.Value[0] % 100, R.Value[3], R.Value[4], R.Value[5]);
                    break;

                case 25:				// date in seconds since 1-1-96
                    // 86400 is the number of seconds in a day, so raw values up to one day, and
                    // values with the top bit set, show NULL without being converted.
                    if ((R.uintValue() > 86400) && (R.uintValue() < 0x80000000))
                    {
                        try
                        {
                            // The converted time is shifted to universal time before formatting;
                            // an exception from the conversion or formatting also yields NULL
                            // below.
                            Buf = UIntToDateTime(R.uintValue()).ToUniversalTime().ToString("ddd MMM dd, yyyy HH:mm:ss");
                        }
                        catch
                        {
                            Buf = "NULL";
                        }
                    }
                    else
                    {
                        Buf = "NULL";
                    }
                    break;

                case 32:
                    {
                        // Value[2] picks the protection function name and Value[7] the phase set;
                        // an unmatched code leaves its part empty, so Value[2] of 20 gives just PF
                        // before the phase text.
                        string abuf = "";
                        string bbuf = "";
                        switch (R.Value[2])
                        {
                            case 0:
                                abuf = "51";
                                break;

                            case 1:
                                abuf = "51N";
                                break;

                            case 2:
                                abuf = "50";
                                break;

                            case 3:
                                abuf = "50N";
                                break;

                            case 4:
                                abuf = "67";
                                break;

                            case 5:
                                abuf = "67N";
                                break;

                            case 6:
                                abuf = "27";
                                break;

                            case 7:
                                abuf = "59";
                                break;

                            case 8:
                                abuf = "47";
                                break;

                            case 9:
                                abuf = "50BF";
                                break;

                            case 10:
                                abuf = "47N";
                                break;

                            case 11:
                                abuf = "81O";
                                break;

                            case 12:
                                abuf = "81U";
                                break;

                            case 13:
                                abuf = "50HS";
                                break;

                            case 14:
                                abuf = "50HSG";
                                break;
                        }
                        // Value[7] works as a bit set with 1 for A, 2 for B, 4 for C and 8 for N,
                        // so 5 gives Ph AC and 15 gives Ph ABCN; values above 15 add nothing.
                        switch (R.Value[7])
                        {
                            case 0:
                                bbuf = "";
                                break;

                            case 1:
                                bbuf = "Ph A ";
                                break;

                            case 2:
                                bbuf = "Ph B ";
                                break;

                            case 3:
                                bbuf = "Ph AB ";
                                break;

                            case 4:
                                bbuf = "Ph C ";
                                break;

                            case 5:
                                bbuf = "Ph AC ";
                                break;

                            case 6:
                                bbuf = "Ph BC ";
                                break;

                            case 7:
                                bbuf = "Ph ABC ";
                                break;

                            case 8:
                                bbuf = "Ph N ";
                                break;

                            case 9:
                                bbuf = "Ph AN ";
                                break;

                            case 10:
                                bbuf = "Ph BN ";
                                break;

                            case 11:
                                bbuf = "Ph ABN ";
                                break;

                            case 12:
                                bbuf = "Ph CN ";
                                break;

                            case 13:
                                bbuf = "Ph ACN ";
                                break;

                            case 14:
                                bbuf = "Ph BCN ";
                                break;

                            case 15:
                                bbuf = "Ph ABCN ";
                                break;
                        }
                        // The time comes from uintValue(3) and passes the same one-day and top-bit
                        // check as code 25; when it fails, the labels are dropped too and the
                        // whole result is NULL. Example: Value[2] of 9 and Value[7] of 5 with a
                        // valid time give PF50BF Ph AC followed by the time.
                        if ((R.uintValue(3) > 86400) && (R.uintValue(3) < 0x80000000))
                        {
                            try
                            {
                                Buf = string.Format("PF{0} {1}{2}", abuf, bbuf,
                                                    UIntToDateTime(R.uintValue(3)).ToUniversalTime().ToString("ddd MMM dd HH:mm:ss yyyy"));
                            }
                            catch
                            {
                                Buf = "NULL";
                            }
                        }
                        else
                        {
                            Buf = "NULL";
                        }
                    }
                    break;

                case 33:
                    {
                        // Starting with an empty Buf means a known event whose Value[3] is neither
                        // 0 nor 1 displays as an empty string.
                        Buf = "";
                        // Event numbers below 0 or above 205 are printed as a bare number; only
                        // numbers from 0 to 205 reach the EventNames lookup further down.
                        if ((R.shortValue(1) < 0) || (R.ushortValue(1) > 205))
                        {
                            // The IsStep3 form splits the time into a clock part and a year so the
                            // value from ushortValue(12) can sit between them as a three-digit
                            // fraction, e.g. a value of 7 prints .007.
                            if (IsStep3())
                            {
                                string t, y;
                                // The time at uintValue(4) is range checked like code 25; when it
                                // fails or converting throws, both parts become NULL, giving
                                // output such as Event 300 NULL.007 NULL.
                                if ((R.uintValue(4) > 86400) && (R.uintValue(4) < 0x80000000))
                                {
                                    try
                                    {
                                        DateTime time = UIntToDateTime(R.uintValue(4));
                                        t = time.ToUniversalTime().ToString("ddd MMM dd HH:mm:ss");
                                        y = time.ToUniversalTime().ToString("yyyy");
                                    }
                                    catch
                                    {
                                        t = "NULL";
                                        y = "NULL";
                                    }
                                }
                                else
                                {
                                    t = "NULL";
                                    y = "NULL";
                                }
                                Buf = string.Format("Event {0} {1}.{2:D3} {3}", R.shortValue(1), t, R.ushortValue(12), y);
                            }
                            else
                            {
                                // Without IsStep3 the time is printed whole with its year at the
                                // end and no fractional part.
                                if ((R.uintValue(4) > 86400) && (R.uintValue(4) < 0x80000000))
                                {
                                    try
                                    {
                                        Buf = string.Format("Event {0} {1}", R.shortValue(1), UIntToDateTime(R.uintValue(4)).ToUniversalTime().ToString("ddd MMM dd HH:mm:ss yyyy"));
                                    }
                                    catch
                                    {
                                        Buf = string.Format("Event {0} {1}", R.shortValue(1), "NULL");
                                    }
                                }
                                else
                                {
                                    Buf = string.Format("Event {0} {1}", R.shortValue(1), "NULL");
                                }
                            }
                        }
                        else
                        {
                            // Value[3] selects the direction text: 0 uses the event's going_name
                            // and 1 its coming_name.
                            switch (R.Value[3])
                            {
                                case 0:
                                    if (IsStep3())
                                    {
                                        string t, y;
                                        if ((R.uintValue(4) > 86400) && (R.uintValue(4) < 0x80000000))
                                        {
                                            try
                                            {
                                                DateTime time = UIntToDateTime(R.uintValue(4));
                                                t = time.ToUniversalTime().ToString("ddd MMM dd HH:mm:ss");
                                                y = time.ToUniversalTime().ToString("yyyy");
                                            }
                                            catch
                                            {
                                                t = "NULL";
                                                y = "NULL";
                                            }
                                        }
                                        else
                                        {
                                            t = "NULL";
                                            y = "NULL";
                                        }
                                        // The event number from shortValue(1), already limited to
                                        // 0 to 205, indexes EventNames; the millisecond-style
                                        // field is again padded to three digits.
                                        Buf = string.Format("{0} {1}.{2:D3} {3}", EventNames[R.shortValue(1)].going_name,
                                                            t, R.ushortValue(12), y);
                                    }
                                    else
                                    {
                                        if ((R.uintValue(4) > 86400) && (R.uintValue(4) < 0x80000000))
                                        {
                                            try
                                            {
                                                Buf = string.Format("{0} {1}", EventNames[R.shortValue(1)].going_name,
                                                                    UIntToDateTime(R.uintValue(4)).ToUniversalTime().ToString("ddd MMM dd HH:mm:ss yyyy"));
                                            }
                                            catch
                                            {
                                                Buf = string.Format("{0} {1}", EventNames[R.shortValue(1)].going_name, "NULL");
                                            }
                                        }
                                        else
                                        {
                                            Buf = string.Format("{0} {1}", EventNames[R.shortValue(1)].going_name, "NULL");
                                        }
                                    }
                                    break;

                                case 1:
                                    if (IsStep3())
                                    {
                                        string t, y;
                                        if ((R.uintValue(4) > 86400) && (R.uintValue(4) < 0x80000000))
                                        {
                                            try
                                            {
                                                DateTime time = UIntToDateTime(R.uintValue(4));
                                                t = time.ToUniversalTime().ToString("ddd MMM dd HH:mm:ss");
                                                y = time.ToUniversalTime().ToString("yyyy");
                                            }
                                            catch
                                            {
                                                t = "NULL";
                                                y = "NULL";
                                            }
                                        }
                                        else
                                        {
                                            t = "NULL";
                                            y = "NULL";
                                        }
                                        // Same layout as the going case, but with the coming name
                                        // of the entry.
                                        Buf = string.Format("{0} {1}.{2:D3} {3}", EventNames[R.shortValue(1)].coming_name,
                                                            t, R.ushortValue(12), y);
                                    }
                                    else
                                    {
                                        if ((R.uintValue(4) > 86400) && (R.uintValue(4) < 0x80000000))
                                        {
                                            try
                                            {
                                                Buf = string.Format("{0} {1}", EventNames[R.shortValue(1)].coming_name,
                                                                    UIntToDateTime(R.uintValue(4)).ToUniversalTime().ToString("ddd MMM dd HH:mm:ss yyyy"));
                                            }
                                            catch
                                            {
                                                Buf = string.Format("{0} {1}", EventNames[R.shortValue(1)].coming_name, "NULL");
                                            }
                                        }
                                        else
                                        {
                                            Buf = string.Format("{0} {1}", EventNames[R.shortValue(1)].coming_name, "NULL");
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    break;

                case 24:
                    // Shows a preview of five signed 16-bit values from shortValue() and
                    // shortValue(2), (4), (6) and (8), followed by an ellipsis.
                    Buf = string.Format("{0} {1} {2} {3} {4}...", R.shortValue(),
                                                                  R.shortValue(2),
                                                                  R.shortValue(4),
                                                                  R.shortValue(6),
                                                                  R.shortValue(8));
                    break;

                case 53:			// breaker oparations
                    Buf = R.stringValue(0, 16);
                    break;

                case 58:		// tenths of secondary secs
                    // Integer quotient and remainder of the 32-bit value by 10: 1234 shows 123.4.
                    Buf = string.Format("{0}.{1:D1}", R.uintValue() / 10, R.uintValue() % 10);
                    break;

                case 57:		// tenths of secondary secs
                    // Same split on the 16-bit unsigned value: 65535 shows 6553.5.
                    Buf = string.Format("{0}.{1:D1}", R.ushortValue() / 10, R.ushortValue() % 10);
                    break;

                case 59:				// Phase Currents
                    {
                        float x = 1; // set equal to one to avoid div by zero

                        // Both the ratio and its secondary selector must be valid; if either is
                        // not, x stays 1 and the raw reading is only divided by 10, so 42 shows
                        // 4.2.
                        if (Regs[46].ValueValid() && Regs[47].ValueValid()) // if we have CT ratios
                        {
                            // A nonzero first byte of register 47 divides the ratio by 5, zero
                            // divides it by 1.
                            if (Regs[47].Value[0] != 0)
                            {
                                // Dividing by 5f gives a float, so a ratio of 7 yields 1.4 instead
                                // of truncating to 1.
                                x = Regs[46].ushortValue() / 5f;
                            }
                            else
                            {
                                x = Regs[46].ushortValue() / 1f;
                            }
                        }

                        // Example: register 46 at 600 with register 47 nonzero gives x = 120, and
                        // a raw reading of 42 gives 120 * 42 / 10 = 504, shown as 504.0.
                        float PrimaryCurrents = x * R.ushortValue() / 10f;
                        Buf = String.Format("{0:F1}", PrimaryCurrents);
                    }
                    break;

                case 60:				// Ground Current
                    {
                        // Mirrors the phase case with registers 48 and 49: ratio 50 with register
                        // 49 zero gives x = 50, so a raw 12 shows 60.0.
                        float x = 1; // set equal to one to avoid div by zero

                        if (Regs[48].ValueValid() && Regs[49].ValueValid()) // if we have CT ratios
                        {
                            if (Regs[49].Value[0] != 0)
                            {
                                x = Regs[48].ushortValue() / 5f;
                            }
                            else
                            {
                                x = Regs[48].ushortValue() / 1f;
                            }
                        }

                        float PrimaryGndCurrents = x * R.ushortValue() / 10f;
                        Buf = String.Format("{0:F1}", PrimaryGndCurrents);
                    }
                    break;

                case 61:				// Voltages
                    {
                        float x = 1; // set equal to one to avoid div by zero

                        // Once register 50 is valid the divisor defaults to 120; register 51 then
                        // may change it, and any value other than 1, 2 or 3 keeps 120.
                        if (Regs[50].ValueValid()) // if we have PT ratios
                        {
                            x = (float)Regs[50].uintValue() / 120f;
                            if (Regs[51].ValueValid())
                            {
                                switch (Regs[51].Value[0])
                                {
                                    case 1:
                                        x = (float)Regs[50].uintValue() / 115f;
                                        break;

                                    case 2:
                                        x = (float)Regs[50].uintValue() / 120f;
                                        break;

                                    case 3:
                                        // Only a valid, nonzero first byte of register 52 becomes
                                        // the divisor, limiting it to 1 to 255; otherwise x keeps
                                        // the 120 divisor set above.
                                        if (Regs[52].ValueValid() && Regs[52].Value[0] != 0)
                                        {
                                            x = (float)Regs[50].uintValue() / Regs[52].Value[0];
                                        }
                                        break;
                                }
                            }
                        }

                        // Example: register 50 at 12000 with register 51 at 2 gives x = 100, so a
                        // raw 1200 shows 12000.0; with register 51 at 3 and register 52 at 100, x
                        // = 120 and the same reading shows 14400.0.
                        float PrimaryVoltage = x * (float)R.uintValue() / 10f;
                        Buf = String.Format("{0:F1}", PrimaryVoltage);
                    }
                    break;

                case 62:				// Event type (UINT16)
                    // Only the first byte is read; codes 0 to 14 map to PF names and any other
                    // byte shows None.
                    switch (R.Value[0])
                    {

                        case 0:
                            Buf = "PF51";
                            break;

                        case 1:
                            Buf = "PF51N";
                            break;

                        case 2:
                            Buf = "PF50";
                            break;

                        case 3:
                            Buf = "PF50N";
                            break;

                        case 4:
                            Buf = "PF67";
                            break;

                        case 5:
                            Buf = "PF67N";
                            break;

                        case 6:
                            Buf = "PF27";
                            break;

                        case 7:
                            Buf = "PF59";
                            break;

                        case 8:
                            Buf = "PF47";
                            break;

                        case 9:
                            Buf = "PF50BF";
                            break;

                        case 10:
                            Buf = "PF47N";
                            break;

                        case 11:
                            Buf = "PF81O";
                            break;

                        case 12:
                            Buf = "PF81U";
                            break;

                        case 13:
                            Buf = "PF51HS";
                            break;

                        case 14:
                            Buf = "PF51HSG";
                            break;

                        default:
                            Buf = "None";
                            break;
                    }
                    break;

                case 63:				// Which phases failed
                    // Only the low four bits count, as a set with 1 for A, 2 for B, 4 for C and 8
                    // for neutral: 0x1B masks to 11 and shows Phases A, B and Neu, while 0x10
                    // masks to 0 and shows None.
                    switch (R.Value[0] & 0x0F)
                    {
                        case 1:
                            Buf = "Phase A";
                            break;

                        case 2:
                            Buf = "Phase B";
                            break;

                        case 3:
                            Buf = "Phases A and B";
                            break;

                        case 4:
                            Buf = "Phase  C";
                            break;

                        case 5:
                            Buf = "Phases A and C";
                            break;

                        case 6:
                            Buf = "Phases B and C";
                            break;

                        case 7:
                            Buf = "Phases A, B and C";
                            break;

                        case 8:
                            Buf = "Neutral";
                            break;

                        case 9:
                            Buf = "Phases A and Neu";
                            break;

                        case 10:
                            Buf = "Phases B and Neu";
                            break;

                        case 11:
                            Buf = "Phases A, B and Neu";
                            break;

                        case 12:
                            Buf = "Phases C and Neu";
                            break;

                        case 13:
                            Buf = "Phases A, C and Neu";
                            break;

                        case 14:
                            Buf = "Phases B, C and Neu";
                            break;

                        case 15:
                            Buf = "Phases A, B, C and Neu";
                            break;

                        default:
                            Buf = "None";
                            break;
                    }
                    break;

                default:
                    // Every type code not matched above, including ones in the gaps between listed
                    // codes, is formatted by the base class.
                    base.Sprintf(R, out Buf);
                    break;
            }
        }
    }
}
