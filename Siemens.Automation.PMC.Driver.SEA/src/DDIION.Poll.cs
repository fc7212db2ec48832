/*
 * Builds and sends every request packet for one poll cycle of a device driver, in a fixed order.
 * The order is a clock and daylight-saving write at most once an hour, the offline demo module
 * setup, draining the three write queues, manager and module information reads, per-module
 * register reads, log reads, and then the general pass that writes and reads each register. Every
 * section appends big-endian bytes at packet.Len into one shared packet. When a section's
 * threshold is passed, the packet is closed, sent through the protocol object and replaced with a
 * fresh one from GetPacket. The plen shift, the autoConfigFinished flag and LastTimeSetTick carry
 * state between sections or between polls.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Diagnostics;
using System.Reflection;
using System.Globalization;

using Siemens.Automation.PMC.Driver;
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Driver.SEA
{
#pragma warning disable 1591
    public partial class DDIION : DDI
    {
        /// <summary>
        /// Builds request packets for one poll cycle and sends them. Commands are appended to one
        /// packet; whenever it grows past a threshold (mostly 200 bytes) it is closed, sent, and
        /// replaced by a fresh packet from GetPacket. Closing always means adding 4 correction
        /// bytes, then writing the record length (Len - 25 - plen) big-endian into the two header
        /// bytes at 19 + plen and 20 + plen. Example: Len 40 after the 4
        /// bytes with plen 0 gives 15, so 0x00 then 0x0F.
        /// </summary>
        public override void Poll()
        {
            // Logged before any packet work, so every cycle leaves an entry even when an exception
            // ends it early.
            LogMsg("DDIION: Poll ()", LogType.PacketIO);
            // This outer try wraps the whole cycle. The queue and per-module sections have their
            // own catches, so one bad entry or module only skips itself, while any other exception
            // ends the rest of the cycle.
            try
            {
                #region Declarations and Init
                // Set deep inside the per-module read loops whenever a read flag is dropped for a
                // zero handle, and tested only at the very end to call FinishAutoConfig.
                bool autoConfigFinished = false; //Scope must extend beyond getting ion packet
                // plen is the header shift for password-enabled packets. Every record-length write
                // uses 19 + plen and 20 + plen, and the length base is 25 + plen. With PWEn true,
                // the length bytes land at 21 and 22.
                int plen = 0;
                if (PWEn)
                    plen = 2;

                // Each later section appends at packet.Len, so the length GetPacket leaves in a
                // fresh packet is where commands start. The variable is reassigned after every
                // send, so appends never touch a packet already handed to SendPacket.
                IONPacket packet = GetPacket(Address, Name, PWEn, PW); //packet is also used below in read/write sections
                #endregion

                #region Time Setting Routine
                // Captured once. It is both the time compared against the last clock set and the
                // value stored back as the new mark, so time spent sending does not shift the next
                // hourly check.
                DateTime dt = DateTime.Now;
                // LastTimeSetTick holds raw ticks. A value of 0 rebuilds to the year 1, so the
                // first poll after start always takes the clock branch.
                DateTime dttemp = new DateTime(LastTimeSetTick);

                // Example: a clock set at 10:00 is skipped by polls at 10:30 and 10:59. It runs
                // again on the first poll after 11:00, and LastTimeSetTick then moves to that
                // poll's time.
                if ((dttemp.AddHours(1)) < dt) //If it has been more than an hour re-write the clock
                {
                    LogMsg("DDIION: Poll setting clock'", LogType.PacketIO);
                    // Unlike the other sections, the time-set request is built by writing fixed
                    // indexes rather than appending, so the opcode overwrites whatever GetPacket
                    // placed at index 2.
                    packet.Data[2] = 0x19; //opcode
                    // Only this packet has its Response flag cleared; every appended packet keeps
                    // the value GetPacket gave it.
                    packet.Response = false;

                    // i is reused as the field shift: 0 without a password and 2 with one, so the
                    // profile byte moves from 12 to 14 and the time bytes from 13..16 to 15..18.
                    int i = 0;
                    if (PWEn)
                    {
                        i = 2;
                        // With a password, bit 0x02 is ORed into the opcode and the password is
                        // stored starting at index 11, before the shifted fields.
                        packet.Data[2] |= 0x02;
						DDI.SetUShort(ref packet.Data, 11, (ushort)PW);
                    }

                    packet.Data[12 + i] = 17; //Profile ID
                    DateTime DT = DateTime.Now;
                    // The local time is packed into a uint and stored most significant byte first.
                    // A value of 0x01020304 gives the bytes 0x01, 0x02, 0x03, 0x04.
                    uint utc = DateTimeToUInt(DT);

                    packet.Data[13 + i] = (byte)(utc / 0x1000000); //MSB
                    packet.Data[14 + i] = (byte)(utc / 0x10000 % 0x100);
                    packet.Data[15 + i] = (byte)(utc / 0x100 % 0x100);
                    packet.Data[16 + i] = (byte)(utc % 0x100); //LSB
					// Len is assigned outright, not incremented, because the fields were written
					// by index. This packet is sent without the record-length step that every
					// appended packet goes through.
					packet.Len = (short)(21 + i);

                    ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                    // A fresh packet replaces the one just sent, so the clock configuration below
                    // starts from an empty body.
                    packet = GetPacket(Address, Name, PWEn, PW);

                    #region Ascii write clock config
                    //Double check that we have a clock installed
                    bool missingconfigs = false;
                    // Only modules whose name contains "Clock" count. missingconfigs is set when
                    // such a module has fewer setup handles than 20, which triggers the
                    // daylight-saving write below.
                    bool ClockExists = false;
                    // i is reset and reused as the module index. Every module whose name contains
                    // "Clock" (a case-sensitive substring match) sets ClockExists. A clock module
                    // with fewer than 20 setup handles also sets missingconfigs.
                    for (i = 0; i < IONInfo.ModCnt; i++)
                    {
                        if (IONInfo.ModNames[i].IndexOf("Clock") > -1)
                        {
                            ClockExists = true;
                            if (IONInfo.HSetup[i].Length < 20)
                                missingconfigs = true;
                        }
                    }

                    // The clock configuration uses the sandwich that every register write below
                    // also uses. First comes an opener (module handle, 0xFF 0x84 0x07 0xF1), then
                    // the register handle, the 0x96 marker, a type byte and the value, and finally
                    // a closer that ends in 0xF2 instead of 0xF1.
                    if (ClockExists)
                    {
                        // Module and register handles for register 4724 are looked up by register
                        // number and split into two bytes with /256 and %256. A module handle of
                        // 0x0123 gives 0x01 then 0x23.
                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[4724]).Module / 256);
                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[4724]).Module % 256);
                        packet.Data[packet.Len++] = 0xFF; //Change command
                        packet.Data[packet.Len++] = 0x84; //Ascii Method
                        packet.Data[packet.Len++] = 0x07; //7 character string
                        packet.Data[packet.Len++] = 0xF1; //Offset
                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[4724]).Handle / 256); //Reg Handle
                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[4724]).Handle % 256); //Reg Handle
                        packet.Data[packet.Len++] = 0x96; //IONTYPE_Enum NOTE: Different than most other packets
                        packet.Data[packet.Len++] = 0x44;

                        //Get time zone data to send with clock change
                        DaylightTime cur_timezone = TimeZone.CurrentTimeZone.GetDaylightChanges(DateTime.Now.Year);
                        // Delta is this year's daylight-saving shift, negated into seconds. With
                        // no shift the offset is 0 and all four value bytes are zero; with a shift
                        // the value is negative before it is split into bytes.
                        int utcoffset = -(int)cur_timezone.Delta.TotalSeconds;

                        packet.Data[packet.Len++] = (byte)(utcoffset / 0x1000000 % 0x100); //MSB
                        packet.Data[packet.Len++] = (byte)(utcoffset / 0x10000 % 0x100);
                        packet.Data[packet.Len++] = (byte)(utcoffset / 0x100 % 0x100);
                        packet.Data[packet.Len++] = (byte)(utcoffset % 0x100); //LSB
                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[4724]).Module / 256); //Module Handle
                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[4724]).Module % 256); //Module Handle
                        packet.Data[packet.Len++] = 0xFF; //Change command
                        packet.Data[packet.Len++] = 0x84; //Ascii Method
                        packet.Data[packet.Len++] = 0x07; //7 character string
                        packet.Data[packet.Len++] = 0xF2; //Offset

                        // The clock record goes out in a packet of its own, so the daylight record
                        // below and the later sections start from a fresh packet.
                        packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                        // Example: with plen 0, a Len of 60 after the extra 4 bytes gives 35, so
                        // 0x00 then 0x23 go into bytes 19 and 20.
                        packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                        packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100); 

                        ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                        packet = GetPacket(Address, Name, PWEn, PW);
                    }

                    // missingconfigs can only be true when a clock module was found. The daylight
                    // record is therefore always sent after the clock record, never on its own.
                    if (missingconfigs)
                    {
                        #region Write Daylightsavings config

                        // The start and end of this year's daylight-saving period are each
                        // converted with DateTimeToUInt and written as four bytes, most
                        // significant first, after the 100 descriptor byte.
                        DaylightTime dlsav = TimeZone.CurrentTimeZone.GetDaylightChanges(DateTime.Now.Year);

                        // The whole record sits under register 4725's module: 4725's handle
                        // carries the start time and register 4726's handle carries the end time,
                        // inside one opener and closer pair.
                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[4725]).Module / 256);
                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[4725]).Module % 256);
                        packet.Data[packet.Len++] = 0xFF; //Change command
                        packet.Data[packet.Len++] = 0x84; //Ascii Method
                        packet.Data[packet.Len++] = 0x07; //7 character string
                        packet.Data[packet.Len++] = 0xF1; //Offset
                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[4725]).Handle / 256); //Reg Handle
                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[4725]).Handle % 256); //Reg Handle
                        packet.Data[packet.Len++] = 0x96; //IONTYPE_Enum NOTE: Different than most other packets
                        packet.Data[packet.Len++] = 100; //Starting time

                        uint utcstart = DateTimeToUInt(dlsav.Start);

                        packet.Data[packet.Len++] = (byte)(utcstart / 0x1000000); //MSB
                        packet.Data[packet.Len++] = (byte)(utcstart / 0x10000 % 0x100);
                        packet.Data[packet.Len++] = (byte)(utcstart / 0x100 % 0x100);
                        packet.Data[packet.Len++] = (byte)(utcstart % 0x100); //LSB

                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[4726]).Handle / 256); //Reg Handle
                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[4726]).Handle % 256); //Reg Handle
                        packet.Data[packet.Len++] = 0x96; //IONTYPE_Enum NOTE: Different than most other packets
                        packet.Data[packet.Len++] = 100; //Ending time

                        uint utcend = DateTimeToUInt(dlsav.End);

                        packet.Data[packet.Len++] = (byte)(utcend / 0x1000000); //MSB
                        packet.Data[packet.Len++] = (byte)(utcend / 0x10000 % 0x100);
                        packet.Data[packet.Len++] = (byte)(utcend / 0x100 % 0x100);
                        packet.Data[packet.Len++] = (byte)(utcend % 0x100); //LSB

                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[4725]).Module / 256);
                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[4725]).Module % 256);
                        packet.Data[packet.Len++] = 0xFF; //Change command
                        packet.Data[packet.Len++] = 0x84; //Ascii Method
                        packet.Data[packet.Len++] = 0x07; //7 character string
                        packet.Data[packet.Len++] = 0xF2; //Offset

                        packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                        packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                        packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                        ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                        packet = GetPacket(Address, Name, PWEn, PW);
                        #endregion
                    }
                    #endregion

                    // Reached only inside the hourly branch. It stores dt, taken at the start of
                    // the poll, so the next clock set happens on the first poll at least one hour
                    // after this one began.
                    LastTimeSetTick = dt.Ticks; //Reset the timer
                }
                #endregion

                #region Offline Routines
                // Each later section tests P_Config.Mode on its own. In offline mode the queue,
                // manager, module, per-module and log-data sections append nothing, while the log
                // and register read requests still do.
                SEAbusConfig P_Config = this.P.Config; //Use a local version of the offline flag.

                // Offline mode replaces the module table with one fixed demo module. Once ModCnt
                // is 1 this branch does nothing, so the rebuild happens once per switch into
                // offline mode.
                if (P_Config.Mode == (int)Mode.Offline)
                {
                    if (this.IONInfo.ModCnt != 1) //This will let us force an ION type specification and update
                    {
                        // ReloadConfig runs first so that its reload cannot overwrite the
                        // one-module values assigned right after it.
                        this.ReloadConfig(); //Reload in case toggled to new type.
                        // Register 26139 is marked as answered with the value 1 and its GetRequest
                        // is cleared. The custom-string check at the end of Poll needs both
                        // GetRequest and ValueSet, so it does not fire its callbacks for this
                        // local value.
                        this.Regs[26139].ValueSetUShort((ushort)1); //Tell it we have one module now.
                        this.Regs[26139].ValueSet = true;
                        this.Regs[26139].GetRequest = false;
                        this.IONInfo.ModCnt = 1;
                        // Every per-module array is replaced with a one-element array, so any loop
                        // bounded by ModCnt indexes only element 0 and stays in range.
                        this.IONInfo.HModule = new ushort[1];
                        this.IONInfo.ModNames = new string[1];
                        this.IONInfo.ModLabels = new string[1];
                        this.IONInfo.ModSetupCtr = new int[1];
                        this.IONInfo.HInput = new ushort[1][];
                        this.IONInfo.HOutput = new ushort[1][];
                        this.IONInfo.HSetup = new ushort[1][];
                        this.IONInfo.ModClass = new int[1];
                        this.IONInfo.ModOnline = new bool[1];
                        // The handle 3988 is the marker the branch below uses to recognise this
                        // demo table after leaving offline mode.
                        this.IONInfo.HModule[0] = 3988; //Module 0x0F94
                        this.IONInfo.ModNames[0] = "Wave1";
                        this.IONInfo.ModLabels[0] = "Wave1";
                        this.IONInfo.ModSetupCtr[0] = 0;
                        // Null handle lists make the per-module read section skip output and setup
                        // reads for this module. The clock scan is not affected, because the name
                        // "Wave1" does not contain "Clock".
                        this.IONInfo.HInput[0] = null;
                        this.IONInfo.HOutput[0] = null;
                        this.IONInfo.HSetup[0] = null;
                        this.IONInfo.ModClass[0] = 0;
                        this.IONInfo.ModOnline[0] = true;

                        // Clearing 26137 is also part of how the demo table is recognised below.
                        // Clearing 26143 stops the manager-list request, which is itself only
                        // built when not offline.
                        this.Regs[26137].GetRequest = false; //Stop the default demo stuff
                        this.Regs[26143].GetRequest = false; //Stop the default demo stuff
                    }
                }
                else if (this.IONInfo.ModCnt == 1 && !this.Regs[26137].GetRequest && this.IONInfo.HModule[0] == 3988)
                {
                    // Runs when not offline but the table still has the demo shape: one module,
                    // handle 3988 and no pending 26137 request. Because ModCnt == 1 is tested
                    // first, HModule[0] is known to be in range.
                    this.ReloadConfig(); //Reload in case toggled away from demo that was created by switching from real mode
                }
                #endregion

                #region Write Registry String
                //Write ASCII for each module
                bool writepacket = false;
                // The queues are drained only when not offline. In offline mode their entries stay
                // queued until the mode changes.
                if (P_Config.Mode != (int)Mode.Offline)
                {
                    WriteMgrEntry entry;
                    // The queue is drained completely in one poll. Unlike the module and registry
                    // queues, there is no per-entry catch, so an exception here ends the whole
                    // cycle through the outer handler, and the entry already dequeued is dropped.
                    while (IONInfoRW.WriteMgrQueue.Count > 0)
                    {
                        entry = (WriteMgrEntry)IONInfoRW.WriteMgrQueue.Dequeue();

                        packet.Data[packet.Len++] = (byte)(entry.Handle / 0x100); //Module Handle
                        packet.Data[packet.Len++] = (byte)(entry.Handle % 0x100); //Module Handle
                        packet.Data[packet.Len++] = 0xFF; //Change command
                        // The method is sent as two bytes: its high byte with 0x80 added, then its
                        // low byte. The one exception is Method 1500 with no string, which omits
                        // the 0x80. For example, 0x5DD gives 0x85 0xDD, and 1500 with a null
                        // string gives 0x05 0xDC.
                        if (entry.Method == 1500 && entry.strParm == null)
                            packet.Data[packet.Len++] = (byte)((int)(entry.Method / 0x100));
                        else
                            packet.Data[packet.Len++] = (byte)(0x80 + (int)(entry.Method / 0x100));
                        packet.Data[packet.Len++] = (byte)(entry.Method % 0x100);

                        // Method 0x80 has a high byte of 0, so its two method bytes are 0x80 0x80,
                        // followed by the string.
                        if (entry.Method == 0x80) //WRITE LAYOUT TO MANAGER LCB
                        {
                            packet.Data[packet.Len++] = 0xFA; //Len next three are always hardcoded
                            // next counts the string plus its terminating zero. For "ABC", next is
                            // 4, and the bytes are 0xFA, 0xE0, 0x4D (13 + 16*4), 0x04, then 'A',
                            // 'B', 'C', 0x00. For 20 characters, next is 21, giving 0xE1, 0x5D,
                            // 0x15.
                            int next = entry.strParm.Length + 1;
                            // Length descriptor is the prefix 0xFA, then two bytes that split next
                            // into a quotient and remainder of 16, then the length
                            // byte itself.
                            packet.Data[packet.Len++] = (byte)(0xE0 + next / 16); //See SEAProtocol.xls for details
                            packet.Data[packet.Len++] = (byte)(13 + 16 * (next % 16));
                            packet.Data[packet.Len++] = (byte)next;
                            // Each char is cast to a byte, so only its low eight bits reach the
                            // packet. The explicit zero then writes the terminator that next
                            // counted.
                            for (int i = 0; i < next - 1; i++)
                                packet.Data[packet.Len++] = (byte)entry.strParm[i];
                            packet.Data[packet.Len++] = 0x00;
                        }
                        else if (entry.Method == 0x5DC && entry.strParm != null) //String specific
                        {
                            // This case is the same string encoding for method 0x5DC when a string
                            // is present. With a null string, the entry ends right after the two
                            // method bytes, matching the 0x05 0xDC form chosen above.
                            packet.Data[packet.Len++] = 0xFA; //Len next three are always hardcoded
                            int next = entry.strParm.Length + 1;
                            packet.Data[packet.Len++] = (byte)(0xE0 + next / 16); //See SEAProtocol.xls for details
                            packet.Data[packet.Len++] = (byte)(13 + 16 * (next % 16));
                            packet.Data[packet.Len++] = (byte)next;
                            for (int i = 0; i < next - 1; i++)
                                packet.Data[packet.Len++] = (byte)entry.strParm[i];
                            packet.Data[packet.Len++] = 0x00;
                        }
                        else if (entry.Method == 0x5DD)
                        {
                            // For 0x5DD, nParm follows as a two-byte big-endian short, so an nParm
                            // of 300 gives 0x01 0x2C. Any other method adds nothing after its two
                            // method bytes.
                            packet.Data[packet.Len++] = 0x62; //Parm descriptor for a normal short int.
                            packet.Data[packet.Len++] = (byte)(entry.nParm / 0x100);
                            packet.Data[packet.Len++] = (byte)(entry.nParm % 0x100);
                        }

                        // The size is checked only after a whole entry has been appended, so a
                        // packet can pass 200 bytes by up to one entry before it is closed.
                        // writepacket is set, but the while loop does not test it, so draining
                        // continues into the fresh packet.
                        if (packet.Len > 200)
                        {
                            writepacket = true;
                            packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                            packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                            packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                            ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                            packet = GetPacket(Address, Name, PWEn, PW);
                        }
                    }
                }
                #endregion

                #region Write Module Strings
                //Write ASCII for each module
                writepacket = false;
                if (P_Config.Mode != (int)Mode.Offline)
                {
                    // The loop drains the queue fully. Because each entry is dequeued inside the
                    // try, an entry that throws is logged and lost, and the loop moves on to the
                    // next one.
                    while (IONInfoRW.WriteModQueue.Count > 0)
                    {
                        try
                        {
                            WriteModEntry entry = (WriteModEntry)IONInfoRW.WriteModQueue.Dequeue();

                            // Method 0x407 splits the opener and closer across separate entries.
                            // When nParm is 0, the entry emits only the opener; when nParm is
                            // non-zero, it emits only the closer. Any other method emits the
                            // opener, its body and the closer together.
                            if (entry.Method != 0x407 || entry.nParm == 0)
                            {
                                packet.Data[packet.Len++] = (byte)(entry.Handle / 0x100); //Module Handle
                                packet.Data[packet.Len++] = (byte)(entry.Handle % 0x100); //Module Handle
                                packet.Data[packet.Len++] = 0xFF; //Change command
                                packet.Data[packet.Len++] = 0x84; //Ascii Method
                                packet.Data[packet.Len++] = 0x07; //7 char string
                                packet.Data[packet.Len++] = 0xF1; //Offset

                                // Bodies are built only for methods 128 and 0x3E9; the switch has
                                // no default case.
                                if (entry.Method != 0x407)
                                {
                                    packet.Data[packet.Len++] = (byte)(entry.Handle / 0x100); //Module Handle
                                    packet.Data[packet.Len++] = (byte)(entry.Handle % 0x100); //Module Handle
                                    switch (entry.Method)
                                    {
                                        // Method 128 uses the same terminated-string encoding as
                                        // the manager queue, with 0x80 0x80 as its method bytes.
                                        case 128:	//Sync Connected Clients
                                            packet.Data[packet.Len++] = 0xFF; //Change command
                                            packet.Data[packet.Len++] = (byte)(0x80 + ((int)entry.Method / 0x100));
                                            packet.Data[packet.Len++] = (byte)(entry.Method % 0x100);
                                            packet.Data[packet.Len++] = 0xFA; //Len next three are always hardcoded
                                            int next = entry.strParm.Length + 1;
                                            packet.Data[packet.Len++] = (byte)(0xE0 + next / 16);
                                            packet.Data[packet.Len++] = (byte)(13 + 16 * (next % 16));
                                            packet.Data[packet.Len++] = (byte)next;
                                            for (int i = 0; i < next - 1; i++)
                                                packet.Data[packet.Len++] = (byte)entry.strParm[i];
                                            packet.Data[packet.Len++] = 0x00;
                                            break;
                                        // Method 0x3E9 sends binary data: 0x83 0xE9, then 0xFE and
                                        // a three-byte descriptor. For a Parm of 10 bytes,
                                        // numbytes is 5, giving 0xE0, 0x5D, 0x0A, followed by the
                                        // 10 copied bytes. With an odd length, the last byte is
                                        // left out by the division.
                                        case 0x3E9:	//AddCollection 
                                            packet.Data[packet.Len++] = 0xFF; //Change command
                                            packet.Data[packet.Len++] = (byte)(0x80 + ((int)entry.Method / 0x100));
                                            packet.Data[packet.Len++] = (byte)(entry.Method % 0x100);
                                            packet.Data[packet.Len++] = 0xFE; //Len next two are always hardcoded (in record length)
                                            int numbytes = (int)(entry.Parm.Length / 2);
                                            packet.Data[packet.Len++] = (byte)(0xE0 + numbytes / 16); //See SEAProtocol.xls for details
                                            packet.Data[packet.Len++] = (byte)(numbytes % 16 * 16 + 13);
                                            packet.Data[packet.Len++] = (byte)(numbytes * 2);
                                            DDI.memcpy(ref packet.Data, packet.Len, entry.Parm, numbytes*2);
                                            // memcpy writes at packet.Len without moving it, so
                                            // Len is advanced by the copied count afterwards, and
                                            // the closer lands after the data.
                                            packet.Len += (byte)(numbytes * 2);
                                            break;
                                    }
                                }
                            }
                            // The closer carries the same module handle as the opener, which
                            // frames whatever was appended between them.
                            if (entry.Method != 0x407 || entry.nParm != 0)
                            {
                                packet.Data[packet.Len++] = (byte)(entry.Handle / 0x100); //Module Handle
                                packet.Data[packet.Len++] = (byte)(entry.Handle % 0x100); //Module Handle
                                packet.Data[packet.Len++] = 0xFF; //Change command
                                packet.Data[packet.Len++] = 0x84; //Ascii Method
                                packet.Data[packet.Len++] = (byte)0x07; //7 char string
                                packet.Data[packet.Len++] = 0xF2; //Offset
                            }

                            // Same closing rule as the manager queue: the size is checked after
                            // each entry, and draining continues into the fresh packet.
                            if (packet.Len > 200)
                            {
                                writepacket = true;
                                packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                                packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                                packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                                ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                                packet = GetPacket(Address, Name, PWEn, PW);
                            }
                        }
                        catch (Exception x)
                        {
                            // Only the exception text is logged; the dequeued entry is not
                            // requeued.
                            LogMsg(x.ToString(), LogType.PacketIO);
                        }
                    }
                }
                #endregion

                #region  Write Registry Value
                //Write registry value for each registry
                writepacket = false;
                if (P_Config.Mode != (int)Mode.Offline)
                {
                    // The registry-value queue is also drained completely, with a per-entry catch
                    // like the module queue.
                    while (IONInfoRW.WriteRegQueue.Count > 0)
                    {
                        try
                        {
                            WriteRegEntry entry = (WriteRegEntry)IONInfoRW.WriteRegQueue.Dequeue();

                            packet.Data[packet.Len++] = (byte)(entry.Handle / 0x100); //Module Handle
                            packet.Data[packet.Len++] = (byte)(entry.Handle % 0x100); //Module Handle
                            switch (entry.Method)
                            {
                                // Methods 128, 0x1F4 and 0x1F5 send strLabel as a terminated
                                // string, so 0x1F4 gives the method bytes 0x81 0xF4. Any other
                                // method leaves only the two handle bytes for that entry.
                                case 128: //Add Clients (Manager only)
                                case 0x1F4:
                                case 0x1F5:
                                    packet.Data[packet.Len++] = 0xFF; //Change command
                                    packet.Data[packet.Len++] = (byte)(0x80 + ((int)entry.Method / 0x100));
                                    packet.Data[packet.Len++] = (byte)(entry.Method % 0x100);
                                    packet.Data[packet.Len++] = 0xFA; //Len next three are always hardcoded
                                    int next = entry.strLabel.Length + 1;
                                    packet.Data[packet.Len++] = (byte)(0xE0 + next / 16);
                                    packet.Data[packet.Len++] = (byte)(13 + 16 * (next % 16));
                                    packet.Data[packet.Len++] = (byte)next;
                                    for (int i = 0; i < next - 1; i++)
                                        packet.Data[packet.Len++] = (byte)entry.strLabel[i];
                                    packet.Data[packet.Len++] = 0x00;
                                    break;
                            }

                            // Closes and sends the packet once it passes 200 bytes, continuing the
                            // drain in a fresh packet.
                            if (packet.Len > 200)
                            {
                                writepacket = true;
                                packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                                packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                                packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                                ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                                packet = GetPacket(Address, Name, PWEn, PW);
                            }
                        }
                        catch (Exception x)
                        {
                            LogMsg(x.ToString(), LogType.PacketIO);
                        }
                    }
                }
                #endregion

                #region ManagerRead Manager's Features
                //Get Features for Each Connected Manager
                if (P_Config.Mode != (int)Mode.Offline)
                {
                    // Nothing in Poll clears ReadFeatureMgr, so while it stays true this feature
                    // request goes out on every poll, each time in a packet of its own.
                    if (IONInfoRW.ReadFeatureMgr == true) //Happens when mgr_config_property (Registry 143.  Type 2 feature info) comes back
                    {
                        // The request is sent immediately rather than left to share the packet, so
                        // the manager-list and per-manager requests below start from a fresh
                        // packet.
                        packet.Data[packet.Len++] = 0x00; //Current Module handle relative to something we already have
                        packet.Data[packet.Len++] = 0x02; //'Manager' Info Command ID / Number of Commands
                        packet.Data[packet.Len++] = 0xFF; //Change command
                        packet.Data[packet.Len++] = 0x03; //Read Features from current mgr

                        packet.Data[packet.Len++] = 0xEC; //But the registry should've been updated when comes back,
                        packet.Len = (short)(packet.Len + 4);
                        packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                        packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);
						((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);

						packet = GetPacket(Address, Name, PWEn, PW);
                    }
                    // This repeats the enclosing mode test.
                    if (P_Config.Mode != (int)Mode.Offline) //Only get if already connected or a driver is available
                    {
                        // 26143's GetRequest is not cleared here, so the manager-list request
                        // repeats on each poll while it stays set. The offline setup clears it.
                        if (Regs[26143].GetRequest) //Manager's list update
                        {
                            packet.Data[packet.Len++] = 0x00; //Current Module handle relative to something we already have
                            packet.Data[packet.Len++] = 0x02; //'Manager' Info Command ID / Number of Commands
                            packet.Data[packet.Len++] = 100;
                            // Like the feature request, the list request is closed and sent on its
                            // own immediately.
                            packet.Len = (short)(packet.Len + 4);
                            packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                            packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);
							((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);

							packet = GetPacket(Address, Name, PWEn, PW);
                        }
                    }
                    // writepacket is the stop condition for this loop: after the first flush, the
                    // remaining managers wait for a later poll. ReadMgr[i] is only read here, so
                    // each flagged manager is requested again on every poll while its flag stays
                    // set.
                    writepacket = false;
                    for (int i = 0; i < IONInfo.MgrCnt && !writepacket; i++)
                    {
                        if (IONInfoRW.ReadMgr[i])
                        {
                            // Each flagged manager adds exactly 24 bytes: its handle before each
                            // command group, then property, features, extended-list,
                            // synchronized-sites and features requests. Starting from a Len of 25,
                            // the eighth manager brings Len to 217 and triggers the flush.
                            packet.Data[packet.Len++] = (byte)(IONInfo.HManager[i] / 0x100); //Current Manager handle given in product info
                            packet.Data[packet.Len++] = (byte)(IONInfo.HManager[i] % 0x100);
                            packet.Data[packet.Len++] = 0x02; //'Manager' Info Command ID / Number of Commands
                            packet.Data[packet.Len++] = (byte)(IONInfo.HManager[i] / 0x100); //'Module' set at manager since address is relatively set
                            packet.Data[packet.Len++] = (byte)(IONInfo.HManager[i] % 0x100);
                            packet.Data[packet.Len++] = 0x03; //Read Features command
                            packet.Data[packet.Len++] = (byte)(IONInfo.HManager[i] / 0x100); //Module address (a 2nd time)
                            packet.Data[packet.Len++] = (byte)(IONInfo.HManager[i] % 0x100);
                            packet.Data[packet.Len++] = 100;
                            packet.Data[packet.Len++] = (byte)(IONInfo.HManager[i] / 0x100); //'Module' set at manager since address is relatively set
                            packet.Data[packet.Len++] = (byte)(IONInfo.HManager[i] % 0x100);
                            packet.Data[packet.Len++] = 0xFF; //Change command
                            packet.Data[packet.Len++] = 0x05; //Read Extended Registry
                            packet.Data[packet.Len++] = 0xDE; //De = extended list handle
                            packet.Data[packet.Len++] = (byte)(IONInfo.HManager[i] / 0x100); //'Module' set at manager since address is relatively set
                            packet.Data[packet.Len++] = (byte)(IONInfo.HManager[i] % 0x100);
                            packet.Data[packet.Len++] = 0xFF; //Change command
                            packet.Data[packet.Len++] = 0x05; //Read Extended Registry
                            packet.Data[packet.Len++] = 0xE2; //E2 (226) = synchronized client/peer sites handle
                            packet.Data[packet.Len++] = (byte)(IONInfo.HManager[i] / 0x100); //'Module' set at manager since address is relatively set
                            packet.Data[packet.Len++] = (byte)(IONInfo.HManager[i] % 0x100);
                            packet.Data[packet.Len++] = 0xFF; //Change command
                            packet.Data[packet.Len++] = 0x03; //Read Features stuff here again from current manager
                            packet.Data[packet.Len++] = 0xEC; //But the registry should've been updated when comes back,

                            // The extra ION.LOG line is written only when logging is enabled for
                            // the WINPM_LOG_ION key, and it records the handle in four hex digits.
                            if (LoggingEnabled("WINPM_LOG_ION"))
                            {
                                StringBuilder msg = new StringBuilder();
                                msg.AppendFormat("Requesting manager 0x{0:X4} info. (total {1})\n", IONInfo.HManager[i], IONInfo.MgrCnt);
                                AppendLog("ION.LOG", msg.ToString());
                            }

                            // Setting writepacket here also ends the manager loop, because its
                            // condition tests !writepacket.
                            if (packet.Len > 200)
                            {
                                writepacket = true;
                                packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                                packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                                packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                                ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                                packet = GetPacket(Address, Name, PWEn, PW);
                            }
                        }
                    }
                }

                #endregion

                #region ManagerRead Master Modules
                //Get Info for Each Module Master module to get remaining info
                writepacket = false;
                // The module information reads follow the same one-packet-per-poll rule. Each
                // module with ReadMod[i] set adds 32 bytes, so starting from a Len of 25, the
                // sixth module (Len 217) causes the flush and ends the loop.
                if (P_Config.Mode != (int)Mode.Offline)
                {
                    for (int i = 0; i < IONInfo.ModCnt && !writepacket; i++)
                    {
                        if (IONInfoRW.ReadMod[i])
                        {
                            // HModule[i] is repeated before each command group because each group
                            // starts with the handle it is aimed at.
                            packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] / 0x100); //Current Module handle given in product info
                            packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] % 0x100);
                            packet.Data[packet.Len++] = 0x01; //'Property' Info Command ID
                            packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] / 0x100); //'Module' set at manager since address is relatively set
                            packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] % 0x100);

                            packet.Data[packet.Len++] = 0x02; //'Module' Info Command ID
                            packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] / 0x100); //'Module' set at manager since address is relatively set
                            packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] % 0x100);

                            packet.Data[packet.Len++] = 0x03; //'Listing' Info Command ID
                            packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] / 0x100); //'Module' set at manager since address is relatively set
                            packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] % 0x100);

                            packet.Data[packet.Len++] = 0x50; //'Offset 80' Info Command ID
                            packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] / 0x100); //'Module' set at module since address is relatively set
                            packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] % 0x100);

                            packet.Data[packet.Len++] = 0xFF; //Change Command stuff
                            packet.Data[packet.Len++] = 0x03; // # of commands
                            packet.Data[packet.Len++] = 0xE8; //'Commands' Info Command ID

                            packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] / 0x100); //'Module' set at manager since address is relatively set
                            packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] % 0x100);
                            packet.Data[packet.Len++] = 0xFF; //Change Command stuff
                            packet.Data[packet.Len++] = 0x03; // # of commands
                            packet.Data[packet.Len++] = 0xEB; //'Input Values' Info Command ID

                            packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] / 0x100); //'Module' set at manager since address is relatively set
                            packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] % 0x100);
                            packet.Data[packet.Len++] = 0xFF; //Change Command stuff
                            packet.Data[packet.Len++] = 0x04; // # of commands
                            packet.Data[packet.Len++] = 0x06; //'Add Registration Holding Queue(Result)' Info Command ID

                            packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] / 0x100); //'Module' set at manager since address is relatively set
                            packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] % 0x100);
                            packet.Data[packet.Len++] = 0xFF; //Change Command stuff
                            packet.Data[packet.Len++] = 0x03; // # of commands
                            packet.Data[packet.Len++] = 0xEC; //'Add Registration Holding Queue(Result)' Info Command ID
                            // This logs to ION.LOG only when the WINPM_LOG_ION key is enabled, as
                            // for managers.
                            if (LoggingEnabled("WINPM_LOG_ION"))
                            {
                                StringBuilder msg = new StringBuilder();
                                msg.AppendFormat("Requesting module 0x{0:X4} info. (total {1})\n", IONInfo.HModule[i], IONInfo.ModCnt);
                                AppendLog("ION.LOG", msg.ToString());
                            }

                            if (packet.Len > 200)
                            {
                                writepacket = true;
                                packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                                packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                                packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                                ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                                packet = GetPacket(Address, Name, PWEn, PW);
                            }
                        }
                    }
                }
                #endregion

                #region ReadRegistries/Modules

                // This section reads per module. The !writepacket test stops the outer module loop
                // after a flush, but the remaining output and setup passes of the current module
                // still run and fill the fresh packet.
                writepacket = false;
                if (P_Config.Mode != (int)Mode.Offline)
                {
                    for (int i = 0; i < IONInfo.ModCnt && !writepacket; i++)
                    {
                        // This per-module try logs an exception and continues with the next module
                        // index. Flags already cleared for the failing module stay cleared.
                        try
                        {
                            #region  Reads Module Level Registry (IREG)

                            // The module-level registry request is 10 bytes. It and the standard
                            // output and setup reads flush at 50 bytes, so only a few requests
                            // share a packet, while the setup enum reads use 200.
                            if (IONInfoRW.ReadIReg[i])
                            {
                                packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] / 0x100); //Current Module handle given in product info
                                packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] % 0x100);
                                packet.Data[packet.Len++] = 0xFF; //Change Command
                                packet.Data[packet.Len++] = 0x03; // # of commands
                                packet.Data[packet.Len++] = 0xEF; //General 'IREG Extension' Info Command ID
                                packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] / 0x100); //'Module' set at manager since address is relatively set
                                packet.Data[packet.Len++] = (byte)(IONInfo.HModule[i] % 0x100);
                                packet.Data[packet.Len++] = 0xFF; //general change command thing
                                packet.Data[packet.Len++] = 0x03;
                                packet.Data[packet.Len++] = 0xEA; //general change command
                                // This section flushes when the packet passes 50 bytes rather
                                // than 200 bytes.
                                if (packet.Len > 50)
                                {
                                    // Setting writepacket here ends the outer module loop once
                                    // this module's remaining passes finish.
                                    writepacket = true;
                                    packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                                    packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                                    packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);
                                    ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                                    packet = GetPacket(Address, Name, PWEn, PW);
                                }
                            }

                            #endregion

                            #region Reads Output


                            // Both the outer array and this module's entry may be null, as in the
                            // offline demo table. Then output reads are skipped for the module.
                            if (IONInfo.HOutput != null && IONInfo.HOutput[i] != null)
                            {
                                #region Reads Per Submodule

                                for (int j = 0; j < IONInfo.HOutput[i].Length; j++)
                                {
                                    #region Reads Per Output Standard Output Reg
                                    // ReadOReg[i] is indexed in parallel with HOutput[i], so it
                                    // needs at least as many entries as this module has output
                                    // handles.
                                    if (IONInfoRW.ReadOReg[i][j])
                                    {
                                        // A non-zero handle gets a 9-byte standard read: the
                                        // handle, then 0x01, 0x02 and 0x03, each preceded by the
                                        // handle again. A zero handle has nothing to read, so the
                                        // else branch drops the flag and marks auto-configuration
                                        // as finished.
                                        if (IONInfo.HOutput[i][j] != 0)
                                        {
                                            packet.Data[packet.Len++] = (byte)(IONInfo.HOutput[i][j] / 0x100); //Current Reg handle
                                            packet.Data[packet.Len++] = (byte)(IONInfo.HOutput[i][j] % 0x100);
                                            packet.Data[packet.Len++] = 0x01; //'Property' Info Command ID
                                            packet.Data[packet.Len++] = (byte)(IONInfo.HOutput[i][j] / 0x100); //'Module' set at manager since address is relatively set
                                            packet.Data[packet.Len++] = (byte)(IONInfo.HOutput[i][j] % 0x100);

                                            packet.Data[packet.Len++] = 0x02; //'Module' Info Command ID
                                            packet.Data[packet.Len++] = (byte)(IONInfo.HOutput[i][j] / 0x100); //'Module' set at manager since address is relatively set
                                            packet.Data[packet.Len++] = (byte)(IONInfo.HOutput[i][j] % 0x100);

                                            packet.Data[packet.Len++] = 0x03; //Change value command
                                            // Checked after every appended register, so a packet
                                            // passes 50 bytes by at most 9 bytes before it is
                                            // sent.
                                            if (packet.Len > 50)
                                            {
                                                writepacket = true;
                                                packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                                                packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                                                packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                                                ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                                                packet = GetPacket(Address, Name, PWEn, PW);
                                            }
                                        }
                                        else if (IONInfoRW.ReadOReg[i][j])
                                        {
                                            IONInfoRW.ReadOReg[i][j] = false;
                                            // A zero output handle only stops further requests for
                                            // it; FinishAutoConfig itself runs once, at the end of
                                            // Poll.
                                            autoConfigFinished = true;
                                        }
                                    }
                                    #endregion
                                    // Enumeration reads are built only for class 0x15, as 12 bytes
                                    // covering choices, text values, numeric descriptions and the
                                    // range count. For any other class, the flag is dropped and
                                    // auto-configuration is marked as finished.
                                    if (IONInfoRW.ReadORegEnum[i][j])
                                    {
                                        if (IONInfo.HOutput[i][j] != 0)
                                        {
                                            //Easier way but less future compatible (requires enum registry handle)
                                            if (IONInfo.HORegClass[i][j] == 0x15)
                                            {
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HOutput[i][j] / 0x100); //Current Reg handle
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HOutput[i][j] % 0x100);
                                                packet.Data[packet.Len++] = 0x1C; //From module custom reg info command to the custom choices
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HOutput[i][j] / 0x100); //'Module' set at manager since address is relatively set
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HOutput[i][j] % 0x100);
                                                packet.Data[packet.Len++] = 0x1D; //Read Text Based Enumeration Values,
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HOutput[i][j] / 0x100); //'Module' set at manager since address is relatively set
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HOutput[i][j] % 0x100);
                                                packet.Data[packet.Len++] = 0x1E; //Read Numerical Based Enumeration Descriptions and,
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HOutput[i][j] / 0x100); //'Module' set at manager since address is relatively set
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HOutput[i][j] % 0x100);
                                                packet.Data[packet.Len++] = 0x1F; //Read Number of Choices In Dynamic Range
                                            }
                                            else if (IONInfoRW.ReadORegEnum[i][j])
                                            {
                                                IONInfoRW.ReadORegEnum[i][j] = false;
                                                autoConfigFinished = true;
                                            }

                                            // This size check also runs when nothing was appended,
                                            // so a packet already over 50 bytes is flushed here
                                            // too.
                                            if (packet.Len > 50)
                                            {
                                                writepacket = true;
                                                packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                                                packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                                                packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                                                ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                                                packet = GetPacket(Address, Name, PWEn, PW);
                                            }
                                        }
                                        else if (IONInfoRW.ReadORegEnum[i][j])
                                        {
                                            IONInfoRW.ReadORegEnum[i][j] = false;
                                            autoConfigFinished = true;
                                        }
                                    }
                                }
                                #endregion
                            }
                            #endregion

                            #region Reads Setup
                            // The setup handles are read like the outputs, except that the setup
                            // enumeration pass handles three register classes instead of one.
                            if (IONInfo.HSetup != null && IONInfo.HSetup[i] != null)
                            {
                                #region Reads Per Setup
                                for (int j = 0; j < IONInfo.HSetup[i].Length; j++)
                                {
                                    #region Reads Per Standard Setup Reg
                                    // This is the same 9-byte standard read and 50-byte flush rule
                                    // as for outputs. A zero setup handle drops its flag and marks
                                    // auto-configuration as finished.
                                    if (IONInfoRW.ReadSReg[i][j])
                                    {
                                        if (IONInfo.HSetup[i][j] != 0)
                                        {
                                            packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] / 0x100); //Current Reg handle
                                            packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] % 0x100);
                                            packet.Data[packet.Len++] = 0x01; //'Property' Info Command ID
                                            packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] / 0x100); //'Module' set at manager since address is relatively set
                                            packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] % 0x100);

                                            packet.Data[packet.Len++] = 0x02; //'Module' Info Command ID
                                            packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] / 0x100); //'Module' set at manager since address is relatively set
                                            packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] % 0x100);

                                            packet.Data[packet.Len++] = 0x03; //Change value command
                                            if (packet.Len > 50)
                                            {
                                                writepacket = true;
                                                packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                                                packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                                                packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                                                ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                                                packet = GetPacket(Address, Name, PWEn, PW);
                                            }
                                        }
                                        else if (IONInfoRW.ReadSReg[i][j])
                                        {
                                            IONInfoRW.ReadSReg[i][j] = false;
                                            autoConfigFinished = true;
                                        }
                                    }
                                    #endregion

                                    // Class 0x15 gets the same 12-byte enumeration read as
                                    // outputs. Classes 0x16 and 0x18 get a short 5-byte form that
                                    // differs only in its last byte, 0x08 or 0x1C. Any other class
                                    // drops the flag and marks auto-configuration as finished.
                                    if (IONInfoRW.ReadSRegEnum[i][j])
                                    {
                                        if (IONInfo.HSetup[i][j] != 0)
                                        {
                                            //Easier way but less future compatible (requires enum registry handle)
                                            if (IONInfo.HSRegClass[i][j] == 0x15)
                                            {
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] / 0x100); //Current Reg handle
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] % 0x100);
                                                packet.Data[packet.Len++] = 0x1C; //From module custom reg info command to the custom choices
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] / 0x100); //'Module' set at manager since address is relatively set
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] % 0x100);
                                                packet.Data[packet.Len++] = 0x1D; //Read Text Based Enumeration Values,
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] / 0x100); //'Module' set at manager since address is relatively set
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] % 0x100);
                                                packet.Data[packet.Len++] = 0x1E; //Read Numerical Based Enumeration Descriptions and,
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] / 0x100); //'Module' set at manager since address is relatively set
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] % 0x100);
                                                packet.Data[packet.Len++] = 0x1F; //Read Number of Choices In Dynamic Range
                                            }
                                            else if (IONInfo.HSRegClass[i][j] == 0x16)
                                            {
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] / 0x100); //Current Reg handle
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] % 0x100);
                                                packet.Data[packet.Len++] = 0xFF; //'Property' Info Command ID
                                                packet.Data[packet.Len++] = 0x02; //'Module' Info Command ID
                                                packet.Data[packet.Len++] = 0x08;
                                            }
                                            else if (IONInfo.HSRegClass[i][j] == 0x18)
                                            {
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] / 0x100); //Current Reg handle
                                                packet.Data[packet.Len++] = (byte)(IONInfo.HSetup[i][j] % 0x100);
                                                packet.Data[packet.Len++] = 0xFF; //'Property' Info Command ID
                                                packet.Data[packet.Len++] = 0x02; //'Module' Info Command ID
                                                packet.Data[packet.Len++] = 0x1C;
                                            }
                                            else
                                            {
                                                IONInfoRW.ReadSRegEnum[i][j] = false;
                                                autoConfigFinished = true;
                                            }

                                            // Setup enumeration reads flush at 200 bytes, unlike
                                            // the 50-byte limit used for output enumerations.
                                            if (packet.Len > 200)
                                            {
                                                writepacket = true;
                                                packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                                                packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                                                packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                                                ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                                                packet = GetPacket(Address, Name, PWEn, PW);
                                            }
                                        }
                                        else if (IONInfoRW.ReadSRegEnum[i][j])
                                        {
                                            IONInfoRW.ReadSRegEnum[i][j] = false;
                                            autoConfigFinished = true;
                                        }
                                    }
                                }
                                #endregion
                            }
                            #endregion
                        }
                        catch (Exception x)
                        {
                            LogMsg(x.ToString(), LogType.PacketIO);
                        }
                    }
                }
                #endregion

                #region Read Log
                // The loop visits 14 log registers, 25997, 26004, up to 26088, and adds a 3-byte
                // 0x28 request for each pending one. This section has no offline test and no size
                // check. The general register loop below skips these same indexes.
                for (int i = 25997; i <= 26094; i+=7) //Log reg list here
                {
                    if (this.Regs[i].GetRequest)
                    {
                        LogMsg("LogReg_read_position for " + this.Regs[i].Info.Name, LogType.Waveforms);
                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[i]).Handle / 0x100);
                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[i]).Handle % 0x100);
                        packet.Data[packet.Len++] = 0x28;
                    }
                }

                // Register 2860 is requested here the same way and is likewise skipped by the
                // general register loop.
                if (this.Regs[2860].GetRequest) //Log directory
                {
                    packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[2860]).Handle / 0x100);
                    packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[2860]).Handle % 0x100);
                    packet.Data[packet.Len++] = 0x28;
                }
                #endregion
                #region Read Log Data

                // Each log's request register is 3884 + 4*i and its index-pointer register is 4083
                // + 2*i. The general loop skips both ranges so they are only requested from here.
                if (P_Config.Mode != (int)Mode.Offline)
                {
                    for (int i = 0; i < MaxSSLogs; i++)
                    {
                        int j = 4;
                        // Any pending record number forces the log's request flag on, so queued
                        // records are fetched even if no caller asked for them.
                        if (SSRecNs != null && SSRecNs[i].Count > 0)
                            Regs[3884 + j * i].GetRequest = true;

                        if (Regs[3884 + j * i].GetRequest && SSRecNs!=null && SSRecNs[i].Count > 0)
                        {
                            // The lock is held on the whole SSRecNs collection while this log's
                            // record list is read. Records are only read here, never removed.
                            lock (SSRecNs)
                            {
                                for (int count = 0; count < SSRecNs[i].Count; count++)
                                {
                                    //Data
                                    uint dataindex = (uint)SSRecNs[i][count];
                                    // Log status handle: 0xF80 + i for the first 20 logs,
                                    // then 0xFA2 + (i - 20) onward.
                                    ushort statusindex = (ushort)(0xF80 + i);
                                    if (i >= 20)
                                    {
                                        statusindex = (ushort)(0xFA2 + i - 20);
                                    }

                                    // Each record adds 15 bytes: the log handle, 0x95 0x74, the
                                    // record index twice as four big-endian bytes (each after a
                                    // 100 descriptor), and 0xF3. Record 258 gives 0x00 0x00 0x01
                                    // 0x02.
                                    packet.Data[packet.Len++] = (byte)(statusindex / 0x100); //Log Registry handle
                                    packet.Data[packet.Len++] = (byte)(statusindex % 0x100);
                                    packet.Data[packet.Len++] = 0x95; //PWrite
                                    packet.Data[packet.Len++] = 0x74; //Data

                                    packet.Data[packet.Len++] = 100; //Record Index
                                    packet.Data[packet.Len++] = (byte)(dataindex / 0x1000000 % 0x100);
                                    packet.Data[packet.Len++] = (byte)(dataindex / 0x10000 % 0x100);
                                    packet.Data[packet.Len++] = (byte)(dataindex / 0x100 % 0x100);
                                    packet.Data[packet.Len++] = (byte)(dataindex % 0x100);

                                    packet.Data[packet.Len++] = 100; //Record Index
                                    packet.Data[packet.Len++] = (byte)(dataindex / 0x1000000 % 0x100);
                                    packet.Data[packet.Len++] = (byte)(dataindex / 0x10000 % 0x100);
                                    packet.Data[packet.Len++] = (byte)(dataindex / 0x100 % 0x100);
                                    packet.Data[packet.Len++] = (byte)(dataindex % 0x100);

                                    packet.Data[packet.Len++] = 0xF3; //Register Index

                                    int a = 1;
                                    // This diagnostic entry is written for every record requested,
                                    // at log level 1.
                                    Object[] args = new Object[4];
                                    args[0] = "SSI Reading data records.  Log=";
                                    args[1] = i;
                                    args[2] = "  Reading record with index ";
                                    args[3] = dataindex;
                                    this.LogWriteEntry((DDI.LogLevel)a, String.Concat(args), System.Diagnostics.EventLogEntryType.Information);
                                    // writepacket is not involved here, so all of a log's pending
                                    // records go out in this poll, spread over as many packets as
                                    // needed.
                                    if (packet.Len > 200)
                                    {
                                        #region Update packet length
                                        packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                                        packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                                        packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);
                                        #endregion

                                        this.LogWriteEntry(DDI.LogLevel.DEBUG, "SSI Sending out request packet for last several read req\tuests.  Log=" + i, EventLogEntryType.Information);
                                        ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                                        packet = GetPacket(Address, Name, PWEn, PW);
                                    }

                                }
                            }
                        }

                        int r = 2;
                        // The current-pointer request uses the same log-handle mapping as the
                        // record reads, followed by the 0x28 method byte.
                        if (Regs[4083 + r * i].GetRequest)
                        {
                            int a = 1;
                            Object[] args1 = new Object[5];
                            args1[0] = "SSI Reading current index pointer.  Log=";
                            args1[1] = i;
                            args1[2] = " Handle=";
                            args1[3] = string.Format("{0:X4}", 0xF80 + i);
                            args1[4] = "  Method=40";
                            this.LogWriteEntry((DDI.LogLevel)a, String.Concat(args1), System.Diagnostics.EventLogEntryType.Information);
                            // Example: log 3 asks handle 0xF83, and log 22 asks handle 0xFA4.
                            ushort offset = (ushort)(0xF80 + i);
                            if (i >= 20)
                                offset = (ushort)(0xFA2 + i - 20);

                            packet.Data[packet.Len++] = (byte)(offset / 0x100);
                            packet.Data[packet.Len++] = (byte)(offset % 0x100);
                            packet.Data[packet.Len++] = 0x28;
                        }
                    }
                }
                #endregion
                #region Write Registries

                // Any exception in the general register pass ends only this pass. The catch is
                // inside the outer try, so the final send and the callbacks after it still run.
                try
                {
                    // Each register index from 0 to 26136 can add a write when SetRequest is set
                    // and a read when GetRequest is set, in that order.
                    for (int i = 0; i < 26137; i++)
                    {
                        //Log registries are requested by the log sections above
                        if (i == 2860 || (i >= 25997 && i <= 26088 && (i - 25997) % 7 == 0) || (i >= 3884 && i <= 4080 && (i - 3884) % 4 == 0))
                            i++;
                        // A listed index is skipped by one step before the body runs, so index
                        // 2860 is handled as 2861 in that pass. The pointer block 4082 to 4181 is
                        // jumped over entirely.
                        if (i >= 4082 && i < 4182)
                            i = 4182;
                        
                        // A write needs a non-zero handle and module and is never built offline.
                        // SetRequest stays set after the write except for IONType 11, so a request
                        // repeats on each poll until it is cleared elsewhere.
                        if (P_Config.Mode != (int)Mode.Offline && ((IONRegPktInfo)RegPktInfos[i]).Handle != 0 && ((IONRegPktInfo)RegPktInfos[i]).Module != 0 && Regs[i].SetRequest)
                        {
                            StringBuilder tmpString = new StringBuilder("DDIION: Poll writing '" + Regs[i].Info.Name + "' Handle ");
                            tmpString.AppendFormat("{0:X4}", ((IONRegPktInfo)RegPktInfos[i]).Handle);
                            LogMsg(tmpString.ToString(), LogType.PacketIO);

                            // Every write starts with the same opener and register prefix as the
                            // clock record: module handle, 0xFF 0x84 0x07 0xF1, register handle,
                            // then 0x96. The IONType case then writes the value.
                            packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[i]).Module / 0x100); //Module Handle
                            packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[i]).Module % 0x100); //Module Handle
                            packet.Data[packet.Len++] = 0xFF; //Change command
                            packet.Data[packet.Len++] = 0x84; //Ascii Method
                            packet.Data[packet.Len++] = 0x07; //7 character string
                            packet.Data[packet.Len++] = 0xF1; //Offset
                            packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[i]).Handle / 0x100); //Reg Handle
                            packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[i]).Handle % 0x100); //Reg Handle
                            packet.Data[packet.Len++] = 0x96; //IONTYPE_Enum NOTE: Different than most other packets
                            switch (((IONRegPktInfo)RegPktInfos[i]).IONType)
                            {
                                // Type 2 carries one byte: 0xF2 when OutValue[0] is non-zero, 0xF1
                                // when it is zero.
                                case 2:
                                    if (Regs[i].OutValue[0] != 0)
                                        packet.Data[packet.Len++] = 0xF2; //Offset
                                    else
                                        packet.Data[packet.Len++] = 0xF1; //Offset
                                    break;

                                // Type 3 first sends everything built so far, closing it with a
                                // one-byte step and the record length. It then builds a large
                                // standalone record in a fresh packet. After the break, the shared
                                // closer is appended to yet another fresh packet.
                                case 3:
                                    // Update the packet for every line written. This is needed for things like the homescreen editor
                                    // that send a lot of writes.
                                    packet.Len++;
                                    packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                                    packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                                    ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                                    packet = GetPacket(Address, Name, PWEn, PW);

                                    packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[i]).Handle / 0x100); //Current Reg handle
                                    packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[i]).Handle % 0x100);
                                    packet.Data[packet.Len++] = 0xFF; //'Property' Info Command ID
                                    packet.Data[packet.Len++] = 0x82; //Ascii Method
                                    packet.Data[packet.Len++] = 0x5A;
                                    packet.Data[packet.Len++] = 0x7B;
                                    packet.Data[packet.Len++] = 0x7A;
                                    packet.Data[packet.Len++] = 0x62;
                                    // The value fields come from fixed OutValue positions: bytes 1
                                    // and 0 after 0x62 form a two-byte value, high byte first, and
                                    // bytes 4 and 8 each follow a 0x61.
                                    packet.Data[packet.Len++] = Regs[i].OutValue[1];
                                    packet.Data[packet.Len++] = Regs[i].OutValue[0];
                                    packet.Data[packet.Len++] = 0x61;
                                    packet.Data[packet.Len++] = Regs[i].OutValue[4];
                                    packet.Data[packet.Len++] = 0x61;
                                    packet.Data[packet.Len++] = Regs[i].OutValue[8];
                                    packet.Data[packet.Len++] = 0xF3;
                                    packet.Data[packet.Len++] = 0xFE; //Add message header and comamnd
                                    packet.Data[packet.Len++] = 0xF0;
                                    packet.Data[packet.Len++] = 0x00;
                                    packet.Data[packet.Len++] = 0x00;
                                    packet.Data[packet.Len++] = 0x2D;
                                    packet.Data[packet.Len++] = 0xAE;
                                    packet.Data[packet.Len++] = 0x00;
                                    packet.Data[packet.Len++] = 0x00;
                                    packet.Data[packet.Len++] = 11;
                                    packet.Data[packet.Len++] = 0x68;
                                    // This copies 2920 bytes starting at OutValue index 12, so
                                    // OutValue must hold at least 2932 bytes. Otherwise Array.Copy
                                    // throws and the catch ends the register pass.
                                    Array.Copy(Regs[i].OutValue, 12, packet.Data, packet.Len, 2920);
                                    packet.Len = (short)(packet.Len + 2920);
                                    packet.Data[packet.Len++] = 0xF3;

                                    packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                                    packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                                    packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                                    ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                                    packet = GetPacket(Address, Name, PWEn, PW);
                                    break;

                                // Types 4 and 13 send OutValue as a zero-terminated string. strLen
                                // counts the bytes before the first zero plus one for the
                                // terminator: "AB" then a zero gives strLen 3 and the bytes 0xFA
                                // 0xE0 0x3D 0x03 'A' 'B' 0x00.
                                case 4:
                                case 13:
                                    int strLen = 0;
                                    while (strLen < Regs[i].OutValue.Length && Regs[i].OutValue[strLen] != 0)
                                        strLen++;
                                    strLen++;

                                    packet.Data[packet.Len++] = 0xFA; //Len next three are always hardcoded
                                    packet.Data[packet.Len++] = (byte)(0xE0 + strLen / 16);
                                    packet.Data[packet.Len++] = (byte)(strLen % 16 * 16 + 13);
                                    packet.Data[packet.Len++] = (byte)strLen;
                                    // The text bytes are written at Len + j without moving Len.
                                    // The terminator goes at the last counted slot, and Len moves
                                    // past the whole string in one step.
                                    for (int j = 0; j < Regs[i].OutValue.Length && Regs[i].OutValue[j] != 0; j++)
                                        packet.Data[packet.Len + j] = Regs[i].OutValue[j];
                                    packet.Data[packet.Len + strLen - 1] = 0x00;
                                    packet.Len += (byte)strLen;
                                    break;

                                // Type 11 writes only the 0xF8 byte and is the only case in this
                                // method that clears SetRequest right after building its write.
                                case 11:
                                    packet.Data[packet.Len++] = 0xF8;
                                    Regs[i].SetRequest = false;
                                    break;

                                case 18:
                                    // Moving Len back one byte drops the 0x96 marker just written,
                                    // so this case replaces it with its own method header.
                                    packet.Len--; //Always 4
                                    packet.Data[packet.Len++] = 0xFF; //Change command
                                    packet.Data[packet.Len++] = 0x82; //Ascii Method
                                    packet.Data[packet.Len++] = 0x5E;
                                    packet.Data[packet.Len++] = 0x7F; //Method 127
                                    packet.Data[packet.Len++] = 0x05; //BinWrite Method

                                    string[] strs = new string[120];

                                    int numstrs = 0;
                                    int curpos = 0;
                                    // OutValue is split into strings at each zero byte, up to
                                    // Info.Size or 120 strings. For a Size of 5 holding "A", 0,
                                    // "BC", 0, this gives "A" and "BC". Two zeros in a row give an
                                    // empty string.
                                    while (curpos < Regs[i].Info.Size)
                                    {
                                        string tempstr = "";
                                        while (curpos < Regs[i].Info.Size && Regs[i].OutValue[curpos] != 0)
                                            tempstr += (char)Regs[i].OutValue[curpos++];

                                        curpos++;
                                        strs[numstrs++] = tempstr;
                                        if (numstrs >= 120)
                                            break;
                                    }

                                    // Unused slots in the 120-entry array stay null, so the first
                                    // null ends the list.
                                    foreach (string s in strs)
                                    {
                                        if (s == null)
                                            break;
                                        packet.Data[packet.Len++] = 0xFA; //Len next three are always hardcoded
                                        int len = s.Length + 1;
                                        // Lengths of up to 13 use a one-byte descriptor: "AB" (len
                                        // 3) gives 0x33. Longer ones use three bytes: a
                                        // 14-character string (len 15) gives 0xE0, 0xFD, 0x0F.
                                        if (len <= 13)
                                        {
                                          packet.Data[packet.Len++] = (byte)(len * 16 + len);
                                        }
                                        else
                                        {
                                            packet.Data[packet.Len++] = (byte)(0xE0 + len / 16);
                                            packet.Data[packet.Len++] = (byte)(len % 16 * 16 + 13);
                                            packet.Data[packet.Len++] = (byte)len;
                                        }

                                        for (int j = 0; j < s.Length; j++)
                                            packet.Data[packet.Len++] = (byte)s[j];

                                        packet.Data[packet.Len++] = 0x00;
                                    }
                                    // 0xF3 closes the string list, and then the shared closer is
                                    // appended.
                                    packet.Data[packet.Len++] = 0xF3;
                                    break;

                                case 17: //Set layout
                                    // Like type 18, this drops the 0x96 marker before writing its
                                    // own header.
                                    packet.Len = (short)(packet.Len - 1);
                                    packet.Data[packet.Len++] = 0xFF; //Change command
                                    packet.Data[packet.Len++] = 0x82; //Ascii Method
                                    packet.Data[packet.Len++] = 0x5C; //Method 92
                                    packet.Data[packet.Len++] = 0x7C; //Method 124
                                    packet.Data[packet.Len++] = 0xFE; //Len next three are always hardcoded
                                    packet.Data[packet.Len++] = 0xE3; //Binary Data
                                    packet.Data[packet.Len++] = 0xCD; //Update Layout command!!!
                                    packet.Data[packet.Len++] = 0xF0;

                                    // The first 240 bytes of OutValue are a table of 120 two-byte
                                    // entries and are sent as they are.
                                    Array.Copy(Regs[i].OutValue, 0, packet.Data, packet.Len, 240); //Writes the layout
                                    packet.Len = (short)(packet.Len + 240);

                                    int maxindex = 0;
                                    for (int j = 0; j < 120; j++)
                                    {
                                        // Each table entry is read high byte first, so 0x00 0x05
                                        // gives 5. The value 0xFFFF is never counted as the
                                        // largest index.
                                        int curim = Regs[i].OutValue[j * 2] * 0x100 + Regs[i].OutValue[j * 2 + 1];
                                        if (curim != 0xFFFF && curim > maxindex)
                                            maxindex = curim;
                                    }
                                    // Starting from the largest index, the scan walks through the
                                    // 4-byte records after the table until one has bit 0x80 set in
                                    // its first byte or Info.Size is reached. The final increment
                                    // turns the last index into a record count. Example: largest
                                    // index 2, and record 2 has the bit, so the count is 3 and 12
                                    // bytes follow.
                                    while (240 + maxindex * 4 < Regs[i].Info.Size)
                                    {
                                        if ((Regs[i].OutValue[240 + maxindex * 4] & 0x80) != 0) //End of layout
                                            break;

                                        maxindex++;
                                    }
                                    maxindex++;

                                    packet.Data[packet.Len++] = 0xFE;

                                    // A count of 3 or less uses one descriptor byte: 3 gives 0x3C.
                                    // Larger counts use three bytes. A count of 5 gives 0xE0,
                                    // 0x5D, 0x14. A count of 20 gives 0xE1, 0x4D, 0x50, because
                                    // the middle value 333 keeps only its low byte.
                                    if (maxindex <= 3)
                                    {
                                      packet.Data[packet.Len++] = (byte) (maxindex * 16 + maxindex*4);
                                    }
                                    else
                                    {
                                      packet.Data[packet.Len++] = (byte) (0xE0 + maxindex / 16);
                                      packet.Data[packet.Len++] = (byte) (maxindex * 16 + 13);
                                      packet.Data[packet.Len++] = (byte) (maxindex*4);
                                    }

                                    // This copies count*4 record bytes starting right after the
                                    // 240-byte table.
                                    Array.Copy(Regs[i].OutValue, 240, packet.Data, packet.Len, maxindex*4);
                                    packet.Len = (short)(packet.Len + (short)(maxindex * 4));
                                    packet.Data[packet.Len++] = 0xf3; // endig
                                    break;
                                default:
                                    // The default case picks the type byte from Info.Type: 0x34
                                    // for types 10 and 20, 100 for type 5, and 0x44 otherwise. It
                                    // then reverses OutValue[0..3], so the stored bytes 0x10 0x27
                                    // 0x00 0x00 (10000) go out as 0x00 0x00 0x27 0x10.
                                    if (Regs[i].Info.Type == 10 || Regs[i].Info.Type == 20)
                                        packet.Data[packet.Len++] = 0x34; //4 byte signed integer writing
                                    else if (Regs[i].Info.Type == 5)
                                        packet.Data[packet.Len++] = 100;
                                    else
                                        packet.Data[packet.Len++] = 0x44; //1 byte signed integer writing

                                    packet.Data[packet.Len++] = Regs[i].OutValue[3];
                                    packet.Data[packet.Len++] = Regs[i].OutValue[2];
                                    packet.Data[packet.Len++] = Regs[i].OutValue[1];
                                    packet.Data[packet.Len++] = Regs[i].OutValue[0];
                                    break;
                            }

                            // Every write ends with the closer, even type 3, whose closer lands in
                            // the fresh packet created after its standalone send.
                            packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[i]).Module / 0x100); //Module Handle
                            packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[i]).Module % 0x100); //Module Handle
                            packet.Data[packet.Len++] = 0xFF; //Change command
                            packet.Data[packet.Len++] = 0x84; //Ascii Method
                            packet.Data[packet.Len++] = 0x07; //7 character string
                            packet.Data[packet.Len++] = 0xF2; //Offset

                            // writepacket is not used here, so the register pass runs through
                            // every index, however many packets it fills. A default-type write
                            // adds 20 bytes.
                            if (packet.Len > 200)
                            {
                                packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                                packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                                packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                                ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                                packet = GetPacket(Address, Name, PWEn, PW);
                            }
                        }

                        // Reads need only a non-zero handle; neither the module nor offline mode
                        // is checked. Registers named "Not available" are answered locally instead
                        // of being requested from the device.
                        if (((IONRegPktInfo)RegPktInfos[i]).Handle != 0 && Regs[i].GetRequest)
                        {
                            if (Regs[i].Info.Name != "Not available")
                            {
                                StringBuilder readString = new StringBuilder("DDIION: Poll reading '" + Regs[i].Info.Name + "' Handle ");
                                readString.AppendFormat("{0:X4}", ((IONRegPktInfo)RegPktInfos[i]).Handle);
                                LogMsg(readString.ToString(), LogType.PacketIO);

                                packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[i]).Handle / 0x100); //Reg Handle
                                packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[i]).Handle % 0x100); //Reg Handle
                                // Default read method 0x15. Registers 25970 to 25977 use 0x28
                                // instead, and 2249 to 2603 use 20 as the method byte.
                                packet.Data[packet.Len++] = 0x15;

                                // The default 0x15 method byte is replaced in place: 0x28 for
                                // 25970 to 25977 and 20 for 2249 to 2603.
                                if (i >= 25970 && i <= 25977)
                                    packet.Data[packet.Len - 1] = 0x28;

                                if (i >= 2249 && i <= 2603)
                                    packet.Data[packet.Len - 1] = 20;

                                // Registers 6381 to 6391 go out in a packet of their own, as a
                                // 0xFF 0x02 0x59 request. When Len already exceeds 22 + plen, the
                                // current packet is sent first and the handle is written again in
                                // a fresh one. Otherwise the method byte just written is turned
                                // into 0xFF in place.
                                if (i >= 6381 && i <= 6391)
                                {
                                    if (packet.Len > 22 + plen)
                                    {
                                        packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                                        packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                                        packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                                        ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                                        packet = GetPacket(Address, Name, PWEn, PW);

                                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[i]).Handle / 0x100); //Reg Handle
                                        packet.Data[packet.Len++] = (byte)(((IONRegPktInfo)RegPktInfos[i]).Handle % 0x100); //Reg Handle
                                        packet.Data[packet.Len++] = 0xFF;
                                    }
                                    else
                                    {
                                        packet.Data[packet.Len - 1] = 0xFF;
                                    }
                                    packet.Data[packet.Len++] = 0x02;
                                    packet.Data[packet.Len++] = 0x59;

                                    packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                                    packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                                    packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                                    ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                                    packet = GetPacket(Address, Name, PWEn, PW);
                                }

                                // The three blocks of 11 registers starting at 6392 replace the
                                // method byte with 0xFF 0x02 and then 0x5B, 0x5D or 0x5F. Unlike
                                // the 6381 block, they stay in the shared packet.
                                if (i >= 6392 && i <= 6402)
                                {
                                    packet.Data[packet.Len - 1] = 0xFF;
                                    packet.Data[packet.Len++] = 0x02;
                                    packet.Data[packet.Len++] = 0x5B;
                                }

                                if (i >= 6403 && i <= 6413)
                                {
                                    packet.Data[packet.Len - 1] = 0xFF;
                                    packet.Data[packet.Len++] = 0x02;
                                    packet.Data[packet.Len++] = 0x5D;
                                }

                                if (i >= 6414 && i <= 6424)
                                {
                                    packet.Data[packet.Len - 1] = 0xFF;
                                    packet.Data[packet.Len++] = 0x02;
                                    packet.Data[packet.Len++] = 0x5F;
                                }

                                // Read requests are 3 or 5 bytes, so the packet is checked after
                                // each one and sent once past 200.
                                if (packet.Len > 200)
                                {
                                    packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                                    packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                                    packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                                    ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                                    packet = GetPacket(Address, Name, PWEn, PW);
                                }
                            }
                            else
                            {
                                // A multi-byte value is set to a ushort 0, and a one-byte value to
                                // 0. The register is then marked as answered and its callbacks run
                                // in this same poll, so it never waits for a device reply.
                                if (Regs[i].Value.Length > 1)
                                    Regs[i].ValueSetUShort((ushort)0);
                                else
                                    Regs[i].Value[0] = 0;
                                Regs[i].ValueSet = true;
                                Regs[i].GetRequest = false;
                                Regs[i].DoCallBacks();
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    string xxx = exc.Message;
                    string str1 = exc.StackTrace;
                    // Only the full exception text is logged; the message and stack trace copied
                    // into locals above are not used.
                    LogMsg(exc.ToString(), LogType.PacketIO);
                }

                #endregion

                #region Send Read Registries
                // Whatever is left is sent only when Len has reached 25. This last packet is not
                // replaced afterwards, because no further section appends to it.
                if (packet.Len >= 25)
                {
                    packet.Len = (short)(packet.Len + 4); //The 4 correction bytes at the end.
                    packet.Data[19 + plen] = (byte)((packet.Len - 25 - plen) / 0x100); //Record Length
                    packet.Data[20 + plen] = (byte)((packet.Len - 25 - plen) % 0x100);

                    ((IONProtocol)S).SendPacket(packet, LCB, this, packet, TypeName);
                }
                #endregion

                #region Check For CustomStringLoad
                // The custom-string load finishes once 26139 has both a pending request and a
                // value. Its request is cleared before the callbacks, so they run once per
                // completion.
                if (Regs[26139].GetRequest && Regs[26139].ValueSet) //Update Modules Strings (if it's been executed
                {
                    Regs[26139].GetRequest = false;
                    Regs[26139].DoCallBacks();
                }

                // FinishAutoConfig runs after all packets of this poll have been sent, and only if
                // at least one read flag was dropped for a zero handle or an unsupported class
                // during this cycle.
                if (autoConfigFinished) //When we've got all the ascii we need for configuration
                    this.FinishAutoConfig();
                #endregion
            }
            catch (Exception e)
            {
                // Only the message is logged, at DEBUG level with the Error entry type. Packets
                // already sent remain sent, and the sections after the failure are skipped until
                // the next poll.
                LogWriteEntry(DDI.LogLevel.DEBUG, "Error in DDIION.Poll " + e.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }
    }
#pragma warning restore 1591
}
