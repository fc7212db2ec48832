/*
 * Fills a table, indexed by register number, with one RegPktInfo per register the first time it
 * runs. It sets a few fixed entries keyed by enum values, a computed run of entries for registers
 * 8 to 1735, and fixed entries for 1736 to 1743. It then checks that no slot below NumRegs was
 * left empty, and it logs the first gap or any exception instead of throwing.
 */
using System;

namespace Siemens.Automation.PMC.Driver.SEA {
    public partial class DDIPRM : DDI {
        void InitRegPktInfo() {
            try {
                if (RegPktInfos != null) {
                    return;					// Already exists...calculated only once in CNCDDI lifetime, we don't need to recalc for every different DDI instance !!!
                }
                // RegPktInfos is assigned before any slot is filled. If filling throws or leaves a
                // gap, later calls still see a non-null list and return early without rebuilding
                // it.
                RegPktInfos = new RegPktInfoList(NumRegs);

                RegPktInfos[(int)PMCDeviceDriver.EnumPMCPRM.PMCReadArray] = new RegPktInfo((Int16)(-1), 0, 0, 1);
                RegPktInfos[(int)PMCDeviceDriver.EnumPMCPRM.PMCReadArrayMixed] = new RegPktInfo((Int16)(-1), 0, 0, 17);
                RegPktInfos[(int)PMCDeviceDriver.EnumPMCPRM.PMCReadArrayWord] = new RegPktInfo((Int16)(-1), 0, 0, 5);
                RegPktInfos[(int)PMCDeviceDriver.EnumPMCPRM.PMCReadArrayDWord] = new RegPktInfo((Int16)(-1), 0, 0, 9);
                RegPktInfos[(int)PMCDeviceDriver.EnumPMCPRM.PMCReadArrayQWord] = new RegPktInfo((Int16)(-1), 0, 0, 13);
                RegPktInfos[(int)PMCDeviceDriver.EnumPMCPRM.PMCReadArrayFloat] = new RegPktInfo((Int16)(-1), 0, 0, 21);
                RegPktInfos[(int)PMCDeviceDriver.EnumPMCPRM.PMCReadSymbolicValue] = new RegPktInfo((Int16)6, 0, 7, 1);
                RegPktInfos[(int)PMCDeviceDriver.EnumPMCPRM.PMCReadSymbolicValueNoStructs] = new RegPktInfo((Int16)8, 0, 9, 1);

                // Property table entries: even slots share one layout, odd slots step through the packet ids in blocks of 200
                for (int reg = 8; reg < 1736; reg++) {
                    if (reg % 2 == 0) {
                        RegPktInfos[reg] = new RegPktInfo((Int16)(-1), 0, 1, 11);
                    } else {
                        // Each block of 200 registers starts at 9, 209, 409 and so on, and step
                        // counts odd registers from that start, running from 0 to 99.
                        int step = ((reg - 9) % 200) / 2;
                        // For example, reg 9 gives step 0 and packet 14, and reg 11 gives step 1
                        // and packet 18. Reg 105 gives step 48 and packet 166, reg 123 gives step
                        // 57 and packet 202, and reg 125 gives step 58, which wraps back to 166.
                        int pkt = (step < 48) ? 14 + 4 * step : 166 + 4 * ((step - 48) % 10);
                        RegPktInfos[reg] = new RegPktInfo((Int16)(-1), 0, 1, (Int16)pkt);
                    }
                }

                RegPktInfos[1736] = new RegPktInfo((Int16)2, 0, (Int16)(-1), 0);
                RegPktInfos[1737] = new RegPktInfo((Int16)3, 0, (Int16)(-1), 0);
                RegPktInfos[1738] = new RegPktInfo((Int16)4, 0, 5, 1);
                RegPktInfos[1739] = new RegPktInfo((Int16)10, 0, (Int16)(-1), 0);
                RegPktInfos[1740] = new RegPktInfo((Int16)11, 0, 0, 0);
                RegPktInfos[1741] = new RegPktInfo((Int16)12, 0, 0, 0);
                RegPktInfos[(int)PMCDeviceDriver.EnumPMCPRM.PMCReadSymbolicValue] = new RegPktInfo((Int16)(-1), 0, 1, 3);
                RegPktInfos[1742] = new RegPktInfo((Int16)(-1), 0, (Int16)(-1), 0);
                RegPktInfos[1743] = new RegPktInfo((Int16)(-1), 0, (Int16)(-1), 0);

                // The scan stops at the first empty slot, so only that index is logged.
                for (int reg = 0; reg < NumRegs; reg++) {
                    if (RegPktInfos[reg] == null) {
                        LogWriteEntry(DDI.LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: " + reg, System.Diagnostics.EventLogEntryType.Error);
                        return;
                    }
                }
            } catch (Exception ex) {
                // Exceptions are logged rather than rethrown, so the caller gets no signal beyond
                // the log entry.
                LogWriteEntry(DDI.LogLevel.ALWAYS, "Error in InitRegPktInfo. " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }
    }
}
